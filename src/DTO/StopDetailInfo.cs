namespace GTFSApp.DTO
{
	/// <summary>
	/// 停留所詳細情報
	/// </summary>
	public class StopDetailInfo
	{
		public string StopId { get; set; }
		public string StopCode { get; set; }
		public string StopName { get; set; }
		public string StopLat { get; set; }
		public string StopLon { get; set; }
		public string ZoneId { get; set; }
		public string LocationType { get; set; }
		public string ParentStation { get; set; }
		public string DisplayUsed { get; set; }
	}
}
