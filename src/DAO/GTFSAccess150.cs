/*
 * Reads calendar and route data for one timetable from the SQLite database behind a
 * BaseConnection. GetCalendarList returns the timetable's calendar rows, can leave out service ids
 * already chosen, and flags which rows have exception dates. GetCalendarRoutes then lists the
 * routes that run on one service id. Each method builds its SQL, binds named parameters, logs the
 * SQL and parameters when debug writing is on, and maps each result row into a new DTO.
 */
using GTFSApp.Base;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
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
	class GTFSAccess150
	{
		/// <summary>
		/// Taken from BaseConnection in the constructor; this class neither opens nor disposes it,
		/// so the caller must keep it open for every query.
		/// </summary>
		private readonly SQLiteConnection _conn;
		private readonly ILog logger;

		public GTFSAccess150(BaseConnection conn)
		{
			this._conn = conn.Connection;
			this.logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		}

        /// <summary>
        /// B01_001_01:カレンダー表_表内容取得
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="selectedServiceIds"></param>
        /// <returns></returns>
		public List<Calendars> GetCalendarList(decimal timetableId, List<string> selectedServiceIds = null)
		{
			try
			{
				// Returns the timetable's calendar rows in creation order, leaving out any service
				// id in selectedServiceIds; a null or empty list applies no filter. Any exception
				// from the query is rethrown unchanged to the caller.
				List<Calendars> CalendarList = new List<Calendars>();

				using(SQLiteCommand command = _conn.CreateCommand())
				{
					StringBuilder sql = new StringBuilder();

					sql.Append("select ");
					sql.Append("    c.service_id AS ServiceId ");
					sql.Append("    , c.monday AS Monday ");
					sql.Append("    , c.tuesday AS Tuesday ");
					sql.Append("    , c.wednesday AS Wednesday ");
					sql.Append("    , c.thursday AS Thursday ");
					sql.Append("    , c.friday AS Friday ");
					sql.Append("    , c.saturday AS Saturday ");
					sql.Append("    , c.sunday AS Sunday ");
					sql.Append("    , c.start_date AS StartDate ");
					sql.Append("    , c.end_date AS EndDate ");
					// ExceptionExists takes cd.timetable_id, which is NULL unless t_calendar_dates
					// holds at least one row for this timetable and service.
					sql.Append("    , cd.timetable_id AS ExceptionExists ");
					sql.Append("from ");
					sql.Append("    t_calendar c ");
					// The subquery groups by timetable and service, so each service joins at most
					// one row. A calendar therefore appears once, however many exception dates it
					// has.
					sql.Append("    left join ( ");
					sql.Append("        select ");
					sql.Append("            timetable_id ");
					sql.Append("            , service_id ");
					sql.Append("        from ");
					sql.Append("            t_calendar_dates ");
					sql.Append("        where ");
					sql.Append("            timetable_id = @TimetableId ");
					sql.Append("        group by ");
					sql.Append("            timetable_id ");
					sql.Append("            , service_id ");
					sql.Append("    )  cd ");
					sql.Append("        on c.timetable_id = cd.timetable_id ");
					sql.Append("        and c.service_id = cd.service_id ");
					sql.Append("where ");
					sql.Append("    c.timetable_id = @TimetableId ");

                    if (selectedServiceIds != null && selectedServiceIds.Count > 0)
                    {
                        // {0} is a placeholder that string.Format fills below with one parameter
                        // name per excluded id.
                        sql.Append("    AND c.service_id NOT IN ( {0} ) ");
                    }


					sql.Append("order by ");
					sql.Append("    c.created_datetime ");


                    if (selectedServiceIds != null && selectedServiceIds.Count > 0)
                    {
                        // For example, ids ["A","B"] give "@ServiceId0,@ServiceId1". The clause
                        // becomes NOT IN ( @ServiceId0,@ServiceId1 ), and each name is bound to
                        // its id, so no value is written into the SQL text.
                        string[] inSql = selectedServiceIds.Select((x, i) => "@ServiceId" + i).ToArray();
                        command.CommandText = string.Format(sql.ToString(), string.Join(",", inSql));
                        for (int i = 0; i < selectedServiceIds.Count; i++)
                        {
                            command.Parameters.Add(new SQLiteParameter("@ServiceId" + i, selectedServiceIds[i]));
                        }
                    }
					else {
                        command.CommandText = sql.ToString();
                    }

					command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));

					if (Utils.IsWriteDebug)
					{
						logger.Debug(sql.ToString());
						logger.Debug(Utils.GetSQLiteParameterInfo(command));
					}

					// An empty result returns the empty list early. Otherwise each row is mapped
					// onto a new Calendars object, whose property names match the column aliases.
					using (var reader = command.ExecuteReader())
					{
						if (!reader.HasRows)
						{
							return CalendarList;
						}

						while (reader.Read())
						{
							var calendar = new Calendars();
							Utils.ConvertToEntity(reader, calendar);
							CalendarList.Add(calendar);
						}
					}
				}

				return CalendarList;
			}
			catch (Exception)
			{
				throw;
			}
		}
        /// <summary>
        /// B01_001_02:系統リスト表_表内容取得
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="serviceId"></param>
        /// <returns></returns>
		public List<RouteName> GetCalendarRoutes(decimal timetableId, string serviceId)
		{
			try
			{
				// Lists each route that has at least one trip with the given service id in this
				// timetable. DISTINCT collapses the many trips of one route into a single row, and
				// with no ORDER BY the row order is left to SQLite.
				List<RouteName> routeNameList = new List<RouteName>();

				using(SQLiteCommand command = _conn.CreateCommand())
				{
					StringBuilder sql = new StringBuilder();

					sql.Append("SELECT DISTINCT ");
					sql.Append("    r.route_id AS RouteId ");
					sql.Append("    , r.route_short_name AS RouteShortName ");
					sql.Append("    , r.route_long_name  AS RouteLongName ");
					sql.Append("FROM ");
					sql.Append("    t_routes r ");
					sql.Append("    INNER JOIN t_trips t ");
					sql.Append("        ON r.timetable_id = t.timetable_id ");
					sql.Append("        AND r.route_id = t.route_id ");
					sql.Append("WHERE ");
					sql.Append("    t.timetable_id = @TimetableId ");
					sql.Append("    AND t.service_id = @ServiceId ");

					command.CommandText = sql.ToString();
					command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
					command.Parameters.Add(new SQLiteParameter("@ServiceId", serviceId));

					if (Utils.IsWriteDebug)
					{
						logger.Debug(sql.ToString());
						logger.Debug(Utils.GetSQLiteParameterInfo(command));
					}

					using (var reader = command.ExecuteReader())
					{
						if (!reader.HasRows)
						{
							return routeNameList;
						}

						while (reader.Read())
						{
							// The aliases RouteId, RouteShortName and RouteLongName are the
							// default column names that GTFSConverter.RouteNameFrom reads.
							routeNameList.Add(GTFSConverter.RouteNameFrom(reader));
						}
					}
				}

				return routeNameList;
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
