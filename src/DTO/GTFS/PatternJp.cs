namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// pattern_jp.txtの1行
	/// </summary>
	public class PatternJp
	{
		public string JpPatternId { get; set; }
		public string RouteUpdateDate { get; set; }
		public string OriginStop { get; set; }
		public string ViaStop { get; set; }
		public string DestinationStop { get; set; }
	}
}
