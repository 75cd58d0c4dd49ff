namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// routes.txtの1行
	/// </summary>
	public class Routes
	{
		public string RouteId { get; set; }
		public string AgencyId { get; set; }
		public string RouteShortName { get; set; }
		public string RouteLongName { get; set; }
		public string RouteType { get; set; }
		public string RouteColor { get; set; }
		public string RouteTextColor { get; set; }
		public string JpParentRouteId { get; set; }
	}
}
