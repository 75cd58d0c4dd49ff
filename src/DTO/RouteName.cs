namespace GTFSApp.DTO
{
	/// <summary>
	/// 経路名
	/// </summary>
	public class RouteName
	{
		public string RouteId { get; set; }
		public string RouteShortName { get; set; }
		public string RouteLongName { get; set; }

		/// <summary>
		/// 表示名（経路名、無い場合は略称）
		/// </summary>
		public string Name
		{
			get { return string.IsNullOrEmpty(RouteLongName) ? RouteShortName : RouteLongName; }
		}

		public RouteName(string RouteId, string RouteShortName, string RouteLongName)
		{
			this.RouteId = RouteId;
			this.RouteShortName = RouteShortName;
			this.RouteLongName = RouteLongName;
		}
	}
}
