namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_fare_attributesテーブル(fare_attributes.txt)
	/// </summary>
	public class TFareAttributes
	{
		public decimal TimetableId { get; set; }
		public string FareId { get; set; }
		public decimal Price { get; set; }
		public string PaymentMethod { get; set; }
		public string Transfers { get; set; }
		public string TransferDuration { get; set; }
	}
}
