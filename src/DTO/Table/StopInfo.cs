namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// 停留所情報
	/// </summary>
	public class StopInfo
	{
		public string StopId { get; set; }
		public string StopName { get; set; }
		public string StopSequence { get; set; }
		public string ZoneId { get; set; }
	}
}
