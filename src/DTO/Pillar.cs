namespace GTFSApp.DTO
{
	/// <summary>
	/// 標柱
	/// </summary>
	public class Pillar
	{
		public string StopId { get; set; }
		public string StopName { get; set; }
		public string ParentStationId { get; set; }
		public string ParentStationName { get; set; }
		public string ZoneId { get; set; }
		public string StopLat { get; set; }
		public string StopLon { get; set; }
	}
}
