namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_fare_areaテーブル
	/// </summary>
	public class TFareArea
	{
		public decimal TimetableId { get; set; }
		public string FareAreaId { get; set; }
		public string UpdatedDatetime { get; set; }
		public string CreatedDatetime { get; set; }
	}
}
