namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_timetableテーブル（公開期間）
	/// </summary>
	public class TTimetable
	{
		public decimal TimetableId { get; set; }
		public string FeedVersion { get; set; }
		public string RepresentationId { get; set; }
		public string StartDate { get; set; }
		public string EndDate { get; set; }
		public string UpdatedDatetime { get; set; }
		public string CreatedDatetime { get; set; }

		public TTimetable(decimal timetableId, string feedVersion, string representationId, string startDate, string endDate, string updatedDatetime = null, string createdDatetime = null)
		{
			this.TimetableId = timetableId;
			this.FeedVersion = feedVersion;
			this.RepresentationId = representationId;
			this.StartDate = startDate;
			this.EndDate = endDate;
			this.UpdatedDatetime = updatedDatetime;
			this.CreatedDatetime = createdDatetime;
		}

		public TTimetable()
		{

		}
	}
}
