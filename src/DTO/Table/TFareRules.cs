namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_fare_rulesテーブル(fare_rules.txt)
	/// </summary>
	public class TFareRules
	{
		public decimal TimetableId { get; set; }
		public string FareId { get; set; }
		public string RouteId { get; set; }
		public string OriginId { get; set; }
		public string DestinationId { get; set; }
	}
}
