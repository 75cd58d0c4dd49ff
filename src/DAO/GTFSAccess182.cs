/*
 * Looks up how one stop is served within a timetable. SelectUseRoute walks from the stop through
 * its stop times and trips to the distinct routes that call there. SelectJpPatternId then takes
 * one of those routes and finds the jp_pattern_id of its trips that serve the stop. Both bind the
 * timetable and ids as parameters and log the SQL when debug writing is on.
 */
using GTFSApp.Base;
using GTFSApp.DTO;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Text;

namespace GTFSApp.DAO
{
	class GTFSAccess182
	{
		private readonly SQLiteConnection _conn;
		private readonly ILog logger;

		public GTFSAccess182(BaseConnection conn)
		{
			this._conn = conn.Connection;
			this.logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		}

		/// <summary>
		/// Returns one StopRouteDto per route calling at the stop, with the stop's id and name as
		/// PillarId and PillarName. A stop that is unknown or has no trips gives an empty list.
		/// </summary>
		public List<StopRouteDto> SelectUseRoute(decimal timetableId, string stopId)
		{
			try
			{
				List<StopRouteDto> resultList = new List<StopRouteDto>();

				using(SQLiteCommand command = _conn.CreateCommand())
				{
					StringBuilder sql = new StringBuilder();

					sql.Append("SELECT DISTINCT ");
					sql.Append("    S.stop_id AS PillarId ");
					sql.Append("   ,S.stop_name AS PillarName ");
					sql.Append("   ,R.route_id AS RouteId ");
					sql.Append("   ,R.route_short_name AS RouteShortName ");
					sql.Append("   ,R.route_long_name AS RouteLongName ");
					sql.Append("FROM t_stops AS S ");
					sql.Append("INNER JOIN t_stop_times AS ST ON ST.timetable_id = S.timetable_id AND ST.stop_id = S.stop_id ");
					sql.Append("INNER JOIN t_trips AS T ON T.timetable_id = ST.timetable_id AND T.trip_id = ST.trip_id ");
					sql.Append("INNER JOIN t_routes AS R ON R.timetable_id = T.timetable_id AND R.route_id = T.route_id ");
					sql.Append("WHERE S.timetable_id = @TimetableId AND S.stop_id = @StopId ");
					// DISTINCT removes the repeats produced by every trip and stop time of the
					// same route. RouteId + 0 sorts route ids numerically, for example "2" before
					// "10".
					sql.Append("ORDER BY PillarId , RouteId + 0 ");

					command.CommandText = sql.ToString();
					command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
					command.Parameters.Add(new SQLiteParameter("@StopId", stopId));

					if (Utils.IsWriteDebug)
					{
						logger.Debug(sql.ToString());
						logger.Debug(Utils.GetSQLiteParameterInfo(command));
					}

					using(var reader = command.ExecuteReader())
					{
						if (!reader.HasRows)
						{
							return resultList;
						}

						while (reader.Read())
						{
							var routeModel = new StopRouteDto();
							Utils.ConvertToEntity(reader, routeModel);

							resultList.Add(routeModel);
						}
					}
				}

				return resultList;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public string SelectJpPatternId(decimal timetableId, string stopId, string routeId)
		{
			try
			{
				// Stays null, and is returned as null, when no trip of the route serves the stop.
				string jpPatternId = null;

				using(SQLiteCommand command = _conn.CreateCommand())
				{
					StringBuilder sql = new StringBuilder();

					sql.Append("SELECT DISTINCT ");
					sql.Append("    T.jp_pattern_id AS JpPatternId ");
					sql.Append("FROM t_stop_times AS ST ");
					sql.Append("INNER JOIN t_trips AS T ON T.timetable_id = ST.timetable_id AND T.trip_id = ST.trip_id ");
					sql.Append("INNER JOIN t_routes AS R ON R.timetable_id = T.timetable_id AND R.route_id = T.route_id ");
					sql.Append("WHERE ST.timetable_id = @TimetableId AND ST.stop_id = @StopId AND R.route_id = @RouteId ");

					command.CommandText = sql.ToString();
					command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
					command.Parameters.Add(new SQLiteParameter("@StopId", stopId));
					command.Parameters.Add(new SQLiteParameter("@RouteId", routeId));

					if (Utils.IsWriteDebug)
					{
						logger.Debug(sql.ToString());
						logger.Debug(Utils.GetSQLiteParameterInfo(command));
					}

					using(var reader = command.ExecuteReader())
					{
						if (!reader.HasRows)
						{
							return jpPatternId;
						}

						// Each row overwrites jpPatternId. If trips of the route at this stop have
						// several distinct pattern ids, only the value from the last row read is
						// returned, and a NULL column becomes an empty string through DBNull's
						// ToString.
						while (reader.Read())
						{
							jpPatternId = reader[0].ToString();
						}
					}
				}

				return jpPatternId;
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
