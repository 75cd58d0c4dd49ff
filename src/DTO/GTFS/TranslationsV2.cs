namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// translations.txtの1行（V2形式）
	/// </summary>
	public class TranslationsV2
	{
		public string TransId { get; set; }
		public string Lang { get; set; }
		public string Translation { get; set; }
	}
}
