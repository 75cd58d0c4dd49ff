namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// feed_info.txtの1行
	/// </summary>
	public class FeedInfo
	{
		public string FeedPublisherName { get; set; }
		public string FeedPublisherUrl { get; set; }
		public string FeedLang { get; set; }
		public string FeedStartDate { get; set; }
		public string FeedEndDate { get; set; }
		public string FeedVersion { get; set; }
	}
}
