namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_agency_jpテーブル(agency_jp.txt)
	/// </summary>
	public class TAgencyJp
	{
		public string AgencyId { get; set; }
		public string AgencyOfficialName { get; set; }
		public string AgencyZipNumber { get; set; }
		public string AgencyAddress { get; set; }
		public string AgencyPresidentPos { get; set; }
		public string AgencyPresidentName { get; set; }
		public string UpdatedDatetime { get; set; }
		public string CreatedDatetime { get; set; }

		public TAgencyJp(string AgencyId, string AgencyOfficialName, string AgencyZipNumber, string AgencyAddress, string AgencyPresidentPos, string AgencyPresidentName, string UpdatedDatetime, string CreatedDatetime)
		{
			this.AgencyId = AgencyId;
			this.AgencyOfficialName = AgencyOfficialName;
			this.AgencyZipNumber = AgencyZipNumber;
			this.AgencyAddress = AgencyAddress;
			this.AgencyPresidentPos = AgencyPresidentPos;
			this.AgencyPresidentName = AgencyPresidentName;
			this.UpdatedDatetime = UpdatedDatetime;
			this.CreatedDatetime = CreatedDatetime;
		}

		public TAgencyJp()
		{

		}
	}
}
