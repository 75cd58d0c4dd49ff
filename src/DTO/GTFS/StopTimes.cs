namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// stop_times.txtの1行
	/// </summary>
	public class StopTimes
	{
		public string TripId { get; set; }
		public string ArrivalTime { get; set; }
		public string DepartureTime { get; set; }
		public string StopId { get; set; }
		public string StopSequence { get; set; }
		public string StopHeadsign { get; set; }
		public string PickupType { get; set; }
		public string DropOffType { get; set; }
	}
}
