/*
 * Turns the current row of a SQLite reader into a RouteName object.
 */
using GTFSApp.DTO;
using System.Data.SQLite;

namespace GTFSApp.DAO
{
	class GTFSConverter
	{

		public static RouteName RouteNameFrom(SQLiteDataReader src)
		{
			// These default column names match the aliases used by route queries such as
			// GetCalendarRoutes.
			return RouteNameFrom(src, "RouteId", "RouteShortName", "RouteLongName");
		}

		public static RouteName RouteNameFrom(SQLiteDataReader src, string routeIdField,
			string routeShortNameField, string routeLongNameField)
		{
			// Each column goes through ToString, so a NULL column yields an empty string, not
			// null.
			string routeId = src[routeIdField].ToString();
			string routeShortName = src[routeShortNameField].ToString();
			string routeLongName = src[routeLongNameField].ToString();
			RouteName routeName = new RouteName(routeId, routeShortName, routeLongName);

			return routeName;
		}
	}
}
