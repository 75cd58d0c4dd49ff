namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// agency.txtの1行
	/// </summary>
	public class Agency
	{
		public string AgencyId { get; set; }
		public string AgencyName { get; set; }
		public string AgencyUrl { get; set; }
		public string AgencyTimezone { get; set; }
		public string AgencyLang { get; set; }
		public string AgencyPhone { get; set; }
		public string AgencyFareUrl { get; set; }
		public string AgencyEmail { get; set; }
	}
}
