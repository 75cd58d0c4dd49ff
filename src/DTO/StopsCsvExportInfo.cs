namespace GTFSApp.DTO
{
	/// <summary>
	/// 停留所ファイル出力情報
	/// </summary>
	public class StopsCsvExportInfo
	{
		public string StopId { get; set; }
		public string PillarId { get; set; }
		public string StopCode { get; set; }
		public string StopName { get; set; }
		public string PillarName { get; set; }
		public string StopLat { get; set; }
		public string StopLon { get; set; }
		public string ShortName { get; set; }
		public string EnglishName { get; set; }
		public string KanaName { get; set; }
	}
}
