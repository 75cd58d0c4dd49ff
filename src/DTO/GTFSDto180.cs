namespace GTFSApp.DTO
{
	/// <summary>
	/// 停留所一覧の行
	/// </summary>
	public class GTFSDto180
	{
		public string StopId { get; set; }
		public string StopName { get; set; }
		public string ParentStation { get; set; }
		public string RouteUseCount { get; set; }
		public string LocationType { get; set; }
	}
}
