namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_pattern_jpテーブル(pattern_jp.txt)
	/// </summary>
	public class TPatternJp
	{
		public decimal TimetableId { get; set; }
		public string JpPatternId { get; set; }
		public string RouteUpdateDate { get; set; }
		public string OriginStop { get; set; }
		public string ViaStop { get; set; }
		public string DestinationStop { get; set; }
	}
}
