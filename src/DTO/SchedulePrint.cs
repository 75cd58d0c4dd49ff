namespace GTFSApp.DTO
{
	/// <summary>
	/// 時刻表印刷情報
	/// </summary>
	public class SchedulePrint
	{
		public string PillarId { get; set; }
		public string PillarName { get; set; }
		public string StopName { get; set; }
		public string ArrivalTime { get; set; }
		public string StopSequence { get; set; }
		public string RouteShortName { get; set; }
		public string RouteLongName { get; set; }
		public string ServiceId { get; set; }
		public string StopNameEndPoint { get; set; }
	}
}
