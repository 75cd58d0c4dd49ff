namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// m_calendarテーブル（運行日マスタ）
	/// </summary>
	public class MCalendar
	{
		public string ServiceId { get; set; }
		public string Monday { get; set; }
		public string Tuesday { get; set; }
		public string Wednesday { get; set; }
		public string Thursday { get; set; }
		public string Friday { get; set; }
		public string Saturday { get; set; }
		public string Sunday { get; set; }
	}
}
