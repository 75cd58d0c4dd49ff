namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// calendar_dates.txtの1行
	/// </summary>
	public class CalendarDates
	{
		public string ServiceId { get; set; }
		public string Date { get; set; }
		public string ExceptionType { get; set; }
	}
}
