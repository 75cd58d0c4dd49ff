namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// fare_attributes.txtの1行
	/// </summary>
	public class FareAttributes
	{
		public string FareId { get; set; }
		public string Price { get; set; }
		public string PaymentMethod { get; set; }
		public string Transfers { get; set; }
		public string TransferDuration { get; set; }
	}
}
