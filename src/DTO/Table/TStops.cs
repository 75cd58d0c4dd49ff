namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_stopsテーブル(stops.txt)
	/// </summary>
	public class TStops
	{
		public decimal TimetableId { get; set; }
		public string StopId { get; set; }
		public string StopCode { get; set; }
		public string StopName { get; set; }
		public decimal StopLat { get; set; }
		public decimal StopLon { get; set; }
		public string ZoneId { get; set; }
		public string LocationType { get; set; }
		public string ParentStation { get; set; }
	}
}
