namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// stops.txtの1行
	/// </summary>
	public class Stops
	{
		public string StopId { get; set; }
		public string StopCode { get; set; }
		public string StopName { get; set; }
		public string StopLat { get; set; }
		public string StopLon { get; set; }
		public string ZoneId { get; set; }
		public string LocationType { get; set; }
		public string ParentStation { get; set; }
	}
}
