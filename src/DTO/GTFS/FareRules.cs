namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// fare_rules.txtの1行
	/// </summary>
	public class FareRules
	{
		public string FareId { get; set; }
		public string RouteId { get; set; }
		public string OriginId { get; set; }
		public string DestinationId { get; set; }
	}
}
