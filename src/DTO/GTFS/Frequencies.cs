namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// frequencies.txtの1行
	/// </summary>
	public class Frequencies
	{
		public string TripId { get; set; }
		public string StartTime { get; set; }
		public string EndTime { get; set; }
		public string HeadwaySecs { get; set; }
	}
}
