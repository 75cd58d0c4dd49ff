namespace GTFSApp.DTO
{
	/// <summary>
	/// 停留所を使用する経路
	/// </summary>
	public class StopRouteDto
	{
		public string PillarId { get; set; }
		public string PillarName { get; set; }
		public string RouteId { get; set; }
		public string RouteShortName { get; set; }
		public string RouteLongName { get; set; }
	}
}
