namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_routesテーブル(routes.txt)
	/// </summary>
	public class TRoutes
	{
		public decimal TimetableId { get; set; }
		public string RouteId { get; set; }
		public string AgencyId { get; set; }
		public string RouteShortName { get; set; }
		public string RouteLongName { get; set; }
		public string RouteType { get; set; }
		public string RouteColor { get; set; }
		public string RouteTextColor { get; set; }
		public string JpParentRouteId { get; set; }
		public string UpdatedDatetime { get; set; }
		public string CreatedDatetime { get; set; }

		public TRoutes(decimal TimetableId, string RouteId, string AgencyId, string RouteShortName, string RouteLongName, string RouteType, string RouteColor, string RouteTextColor, string JpParentRouteId, string UpdatedDatetime, string CreatedDatetime)
		{
			this.TimetableId = TimetableId;
			this.RouteId = RouteId;
			this.AgencyId = AgencyId;
			this.RouteShortName = RouteShortName;
			this.RouteLongName = RouteLongName;
			this.RouteType = RouteType;
			this.RouteColor = RouteColor;
			this.RouteTextColor = RouteTextColor;
			this.JpParentRouteId = JpParentRouteId;
			this.UpdatedDatetime = UpdatedDatetime;
			this.CreatedDatetime = CreatedDatetime;
		}

		public TRoutes()
		{

		}
	}
}
