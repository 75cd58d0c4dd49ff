namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// translations.txtの1行（V3形式）
	/// </summary>
	public class TranslationsV3
	{
		public string TableName { get; set; }
		public string FieldName { get; set; }
		public string Language { get; set; }
		public string Translation { get; set; }
		public string RecordId { get; set; }
		public string RecordSubId { get; set; }
		public string FieldValue { get; set; }
	}
}
