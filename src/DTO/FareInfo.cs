namespace GTFSApp.DTO
{
	/// <summary>
	/// 運賃情報
	/// </summary>
	public class FareInfo
	{
		public decimal Price { get; set; }
	}
}
