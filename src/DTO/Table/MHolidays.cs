namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// m_holidaysテーブル（祝日マスタ）
	/// </summary>
	public class MHolidays
	{
		public string Date { get; set; }
		public string Name { get; set; }
	}
}
