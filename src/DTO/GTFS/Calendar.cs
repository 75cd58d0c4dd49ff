namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// calendar.txtの1行
	/// </summary>
	public class Calendar
	{
		public string ServiceId { get; set; }
		public string Monday { get; set; }
		public string Tuesday { get; set; }
		public string Wednesday { get; set; }
		public string Thursday { get; set; }
		public string Friday { get; set; }
		public string Saturday { get; set; }
		public string Sunday { get; set; }
		public string StartDate { get; set; }
		public string EndDate { get; set; }
	}
}
