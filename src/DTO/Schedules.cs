namespace GTFSApp.DTO
{
	/// <summary>
	/// 時刻表
	/// </summary>
	public class Schedules
	{
		public string TripId { get; set; }
		public string StopSequence { get; set; }
		public string StopId { get; set; }
		public string StopName { get; set; }
		public string ArrivalTime { get; set; }
		public string PickupType { get; set; }
		public string DropOffType { get; set; }
		public string StopHeadsign { get; set; }
		public string ParentStationId { get; set; }
		public string ParentStationName { get; set; }
		public string ServiceId { get; set; }
	}
}
