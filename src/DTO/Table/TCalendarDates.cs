namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_calendar_datesテーブル(calendar_dates.txt)
	/// </summary>
	public class TCalendarDates
	{
		public decimal TimetableId { get; set; }
		public string ServiceId { get; set; }
		public string Date { get; set; }
		public string ExceptionType { get; set; }
	}
}
