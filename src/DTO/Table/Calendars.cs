/*
 * Holds one row of calendar data as read by GetCalendarList, with every field kept as text.
 */
namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// calendar.txtの内容
	/// </summary>
	public class Calendars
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
		/// <summary>
		/// Filled from a column that is NULL when the service has no rows in t_calendar_dates.
		/// </summary>
		public string ExceptionExists { get; set; }
	}
}
