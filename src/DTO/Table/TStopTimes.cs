namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_stop_timesテーブル(stop_times.txt)
	/// </summary>
	public class TStopTimes
	{
		public decimal TimetableId { get; set; }
		public string TripId { get; set; }
		public string StopId { get; set; }
		public decimal StopSequence { get; set; }
		public string StopHeadsign { get; set; }
		public string ArrivalTime { get; set; }
		public string DepartureTime { get; set; }
		public string PickupType { get; set; }
		public string DropOffType { get; set; }
	}
}
