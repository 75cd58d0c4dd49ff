namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_translationsテーブル(translations.txt 新形式)
	/// </summary>
	public class TTranslationsV3
	{
		public decimal TimetableId { get; set; }
		public string TableName { get; set; }
		public string FieldName { get; set; }
		public string Language { get; set; }
		public string Translation { get; set; }
		public string RecordId { get; set; }
		public string RecordSubId { get; set; }
		public string FieldValue { get; set; }
	}
}
