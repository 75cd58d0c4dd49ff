namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// trips.txtの1行
	/// </summary>
	public class Trips
	{
		public string RouteId { get; set; }
		public string ServiceId { get; set; }
		public string TripId { get; set; }
		public string TripHeadsign { get; set; }
		public string DirectionId { get; set; }
		public string BlockId { get; set; }
		public string ShapeId { get; set; }
		public string JpPatternId { get; set; }
	}
}
