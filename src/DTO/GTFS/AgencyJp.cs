namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// agency_jp.txtの1行
	/// </summary>
	public class AgencyJp
	{
		public string AgencyId { get; set; }
		public string AgencyOfficialName { get; set; }
		public string AgencyZipNumber { get; set; }
		public string AgencyAddress { get; set; }
		public string AgencyPresidentPos { get; set; }
		public string AgencyPresidentName { get; set; }
	}
}
