namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// routes_jp.txtの1行
	/// </summary>
	public class RoutesJp
	{
		public string RouteId { get; set; }
	}
}
