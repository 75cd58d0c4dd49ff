namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// office_jp.txtの1行
	/// </summary>
	public class OfficeJp
	{
		public string OfficeId { get; set; }
		public string OfficeName { get; set; }
	}
}
