/*
 * Runs read-only queries over the route, trip, stop-time, stop and fare-rule tables of one
 * timetable, using the SQLite connection taken at construction. SelectRouteList returns a
 * DataTable with one row per route and trip pattern. It joins grouped subqueries for stop counts,
 * start time, service IDs, trip and shape counts and fare-rule counts. Stop times holding the
 * marker text bound as @StopTimesDummy are left out of the start time, and trips carrying it are
 * taken off the trip count. IsRegistedStopTimes and IsRegistedZoneId give yes/no answers for one
 * route: the first counts joined stop times, and the second scans the zone of every stop served.
 */
using GTFSApp.Base;
using GTFSApp.Utility;
using log4net;
using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Data.SQLite;

namespace GTFSApp.DAO
{
    /// <summary>
    /// GTF-Sアクセスクラス
    /// </summary>
    /// <remarks>2020.07 時刻表データと要件の見直し Version 0.9対応</remarks>
    internal class GTFSAccess110
    {
        /// <summary> The log </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary> connection </summary>
        private readonly SQLiteConnection _conn;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        public GTFSAccess110(BaseConnection conn)
        {
            // All three queries run on this connection and expect it to be open.
            _conn = conn.Connection;
        }
        /// <summary>
        /// Routeを検索する
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="agencyId">事業者ID</param>
        /// <returns>Route情報</returns>
        public DataTable SelectRouteList(decimal timetableId, string agencyId)
        {
            try
            {
                // The adapter below fills this table with one column per result column, named by
                // the AS aliases such as RouteId and TripsCnt, so callers read values by those
                // names.
                var dataTable = new DataTable();
                //実行SQL取得
                using (var command = _conn.CreateCommand())
                {
                    //2020.09 時刻表データと要件の見直し Version 1.0対応 Start
                    StringBuilder sql = new StringBuilder();
                    sql.Append(" SELECT ");
                    sql.Append("      TR.route_id AS RouteId ");
                    sql.Append("     ,TR.route_short_name AS RouteShortName ");
                    sql.Append("     ,TR.route_long_name AS RouteLongName ");
                    sql.Append("     ,TR.jp_parent_route_id AS JpParentRouteId ");
                    // A route with no trips in this timetable gets no LJ_TS row. Its Direction
                    // then falls back to 1, and StartTime, JpPatternId and TripHeadsign are NULL.
                    sql.Append("     ,IFNULL(LJ_TS.direction_id, 1) AS Direction ");
                    sql.Append("     ,LJ_TS.StartTime ");
                    sql.Append("     ,LJ_TS.jp_pattern_id AS JpPatternId ");
                    sql.Append("     ,LJ_TS.trip_headsign AS TripHeadsign ");
                    // ServiceId is the comma-joined list from LJ_TC with a trailing comma, so
                    // services A and B give "A,B,". The query does not fix the order inside the
                    // list.
                    sql.Append("     ,LJ_TC.service_names AS ServiceId ");
                    // This is all trips of the pattern minus the trips carrying the marker
                    // arrival: 8 trips with 2 marked gives 6.
                    sql.Append("     ,IFNULL(LJ_TT.TripsCnt,0) - IFNULL(LJ_TSD.StopTimesDummyCnt,0) AS TripsCnt ");
                    sql.Append("     ,IFNULL(LJ_TT.ShapesCnt,0) AS ShapesCnt ");
                    sql.Append("     ,IFNULL(LJ_TF.FareCnt,0) AS FareCnt ");
                    // AllFareCnt is n(n-1)/2 for n stops per trip, which is the number of
                    // unordered origin and destination pairs; 5 stops gives 10. When the route has
                    // no fare rules, or none of its rules has an origin or destination ID, the value
                    // falls back to 1.
                    sql.Append("     ,CASE WHEN (IFNULL(LJ_TF.CHK, 0)) = 0 THEN 1 ELSE (IFNULL(LJ_TCnt.BusStop, 0) - 1) * IFNULL(LJ_TCnt.BusStop, 0) / 2 END AS AllFareCnt ");
                    // Each TR row repeats once per LJ_TS row, which is one per route and
                    // jp_pattern_id. A route with three patterns appears three times, and a route
                    // with no trips appears once.
                    sql.Append(" FROM t_routes TR ");
                    sql.Append(" LEFT JOIN ( ");
                    sql.Append("     SELECT ");
                    sql.Append("          TT.timetable_id ");
                    sql.Append("         ,TT.route_id ");
                    // Stop-time rows divided by distinct trips is the average number of stops per
                    // trip, rounded down by integer division. For example, 16 rows over 3 trips
                    // gives 5. This value feeds AllFareCnt.
                    sql.Append("         ,COUNT(TS.stop_id) / COUNT(DISTINCT TS.trip_id) AS BusStop ");
                    sql.Append("     FROM t_trips TT ");
                    sql.Append("     INNER JOIN t_stop_times TS ON TS.timetable_id = TT.timetable_id AND TS.trip_id = TT.trip_id ");
                    sql.Append("     WHERE TT.timetable_id = @TimetableId ");
                    sql.Append("     GROUP BY TT.timetable_id, TT.route_id ");
                    sql.Append(" ) LJ_TCnt ON LJ_TCnt.timetable_id = TR.timetable_id AND LJ_TCnt.route_id = TR.route_id ");
                    sql.Append(" LEFT JOIN ( ");
                    sql.Append("     SELECT ");
                    sql.Append("          TT.timetable_id ");
                    sql.Append("         ,TT.route_id ");
                    // trip_headsign is neither grouped nor aggregated, so SQLite takes it from one
                    // row of the group. When trips of one pattern differ, only one headsign shows.
                    sql.Append("         ,TT.trip_headsign ");
                    sql.Append("         ,TT.jp_pattern_id ");
                    // The CASE yields NULL for marker departures and MIN skips NULLs, so StartTime
                    // is the earliest real departure in text order. If every departure in the
                    // pattern is the marker, StartTime is NULL.
                    sql.Append("         ,MIN(CASE WHEN TS.departure_time != @StopTimesDummy THEN TS.departure_time END) AS StartTime ");
                    // One direction_id per pattern; when trips in the pattern differ, the larger
                    // value is kept.
                    sql.Append("         ,MAX(TT.direction_id) AS direction_id  ");
                    sql.Append("     FROM t_trips TT ");
                    sql.Append("     INNER JOIN t_stop_times TS ON TS.timetable_id = TT.timetable_id AND TS.trip_id = TT.trip_id ");
                    sql.Append("     WHERE TT.timetable_id = @TimetableId ");
                    sql.Append("     GROUP BY TT.timetable_id, TT.route_id, TT.jp_pattern_id ");
                    sql.Append(" ) LJ_TS ON LJ_TS.timetable_id = TR.timetable_id AND LJ_TS.route_id = TR.route_id ");
                    sql.Append(" LEFT JOIN ( ");
                    sql.Append("     SELECT ");
                    sql.Append("          TT.timetable_id ");
                    sql.Append("         ,TT.route_id ");
                    sql.Append("         ,TT.jp_pattern_id ");
                    sql.Append("         ,COUNT(TS.StopTimesDummyCnt) AS StopTimesDummyCnt ");
                    sql.Append("     FROM t_trips TT ");
                    sql.Append("     INNER JOIN ( ");
                    sql.Append("         SELECT ");
                    sql.Append("             timetable_id ");
                    sql.Append("             ,trip_id ");
                    // For each trip this is 1 when any of its stop times has the marker arrival,
                    // and NULL otherwise. The outer COUNT skips NULLs, so it counts marked trips,
                    // not marked stop times.
                    sql.Append("             ,MAX(CASE WHEN arrival_time == @StopTimesDummy THEN 1 END) AS StopTimesDummyCnt");
                    sql.Append("         FROM t_stop_times ");
                    sql.Append("         GROUP BY timetable_id, trip_id");
                    sql.Append("     ) TS ON TS.timetable_id = TT.timetable_id AND TS.trip_id = TT.trip_id ");
                    sql.Append("     WHERE TT.timetable_id = @TimetableId ");
                    sql.Append("     GROUP BY TT.timetable_id, TT.route_id, TT.jp_pattern_id ");
                    // IS is used instead of = so that a NULL jp_pattern_id matches a NULL pattern
                    // in LJ_TS. Trips without a pattern are still subtracted within their own row.
                    sql.Append(" ) LJ_TSD ON LJ_TSD.timetable_id = TR.timetable_id AND LJ_TSD.route_id = TR.route_id AND LJ_TSD.jp_pattern_id IS LJ_TS.jp_pattern_id ");
                    sql.Append(" LEFT JOIN ( ");
                    sql.Append("     SELECT timetable_id, route_id, group_concat(service_id ) || ',' AS service_names ");
                    // DISTINCT runs first, so each service ID appears once per route however many
                    // trips use it.
                    sql.Append("     FROM (SELECT DISTINCT timetable_id, route_id, service_id FROM t_trips WHERE timetable_id = @TimetableId) ");
                    sql.Append("     GROUP BY timetable_id, route_id ");
                    sql.Append(" ) LJ_TC ON LJ_TC.timetable_id = TR.timetable_id AND LJ_TC.route_id = TR.route_id ");
                    sql.Append(" LEFT JOIN( ");
                    // TripsCnt counts every trip of the pattern, marked or not. ShapesCnt counts
                    // only trips whose shape_id is neither NULL nor empty.
                    sql.Append("     SELECT timetable_id,route_id,jp_pattern_id,COUNT(*) AS TripsCnt ,SUM(CASE WHEN shape_id IS NULL OR shape_id = '' THEN 0 ELSE 1 END) AS ShapesCnt ");
                    sql.Append("      FROM t_trips ");
                    sql.Append("      WHERE timetable_id = @TimetableId ");
                    sql.Append("      GROUP BY timetable_id, route_id, jp_pattern_id ");
                    // This joins on LJ_TS rather than TR, so the counts belong to the pattern of
                    // the same result row. When LJ_TS is NULL nothing matches, and both counts
                    // become 0 through IFNULL.
                    sql.Append(" ) LJ_TT ON LJ_TT.timetable_id = LJ_TS.timetable_id AND LJ_TT.route_id = LJ_TS.route_id AND LJ_TT.jp_pattern_id IS LJ_TS.jp_pattern_id ");
                    sql.Append(" LEFT JOIN( ");
                    sql.Append("     SELECT ");
                    sql.Append("         timetable_id ");
                    sql.Append("         ,route_id ");
                    sql.Append("         ,route_id ");
                    sql.Append("         ,COUNT(*) AS FareCnt ");
                    // NULLIF turns empty strings into NULL so COUNT skips them. CHK is the number
                    // of non-empty origin IDs plus non-empty destination IDs across the route's
                    // rules, and a CHK of 0 makes AllFareCnt 1.
                    sql.Append("         ,COUNT(NULLIF(origin_id, '')) + COUNT(NULLIF(destination_id, '')) AS CHK ");
                    sql.Append("      FROM t_fare_rules ");
                    sql.Append("      WHERE timetable_id = @TimetableId ");
                    sql.Append("      GROUP BY route_id ");
                    sql.Append(" ) LJ_TF ON LJ_TF.timetable_id = TR.timetable_id AND LJ_TF.route_id = TR.route_id ");
                    sql.Append(" WHERE TR.timetable_id = @TimetableId ");
                    sql.Append(" AND TR.agency_id = @AgencyId ");
                    // Adding 0 makes SQLite sort route IDs by numeric value, so "10" follows "9".
                    // IDs without leading digits count as 0 and come first.
                    sql.Append(" ORDER BY TR.route_id + 0 ");
                    //2020.09 時刻表データと要件の見直し Version 1.0対応 End
                    command.CommandText = sql.ToString();
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    command.Parameters.Add(new SQLiteParameter("@AgencyId", agencyId));
                    // The same marker is compared with departure_time in LJ_TS and with
                    // arrival_time in LJ_TSD.
                    command.Parameters.Add(new SQLiteParameter("@StopTimesDummy", "dummy"));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                    adapter.SelectCommand = command;
                    // Fill runs the command and copies every result row into dataTable.
                    adapter.Fill(dataTable);
                }

                return dataTable;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// StopTimesが登録されているか
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="routeId">停車系統ID</param>
        /// <returns></returns>
        public bool IsRegistedStopTimes(string timetableId, string routeId)
        {
            try
            {
                int resultCnt = 0;
                // 実行SQL取得
                using (var command = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    // The comma join with the timetable and trip conditions acts as an inner join.
                    // The count is therefore every stop-time row across all trips of the route,
                    // and trips with no stop times add nothing.
                    sql.Append("SELECT ");
                    sql.Append("  COUNT(1) AS Cnt ");
                    sql.Append("FROM ");
                    sql.Append("  t_trips t ");
                    sql.Append("  , t_stop_times st ");
                    sql.Append("WHERE ");
                    sql.Append("  t.timetable_id = @TimetableId ");
                    sql.Append("  AND t.route_id = @RouteId ");
                    sql.Append("  AND t.timetable_id = st.timetable_id ");
                    sql.Append("  AND t.trip_id = st.trip_id ");

                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    command.Parameters.Add(new SQLiteParameter("@RouteId", routeId));

                    command.CommandText = sql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.HasRows && reader.Read())
                        {
                            // COUNT always returns exactly one row. The method returns true when
                            // at least one stop time exists for the route.
                            resultCnt = int.Parse(reader["Cnt"].ToString());
                        }
                    }
                }

                return resultCnt > 0;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    

    /// <summary>
    /// ZoneIdが登録されているか
    /// </summary>
    /// <param name="timetableId">時刻表ID</param>
    /// <param name="routeId">停車系統ID</param>
    /// <returns></returns>
    public bool IsRegistedZoneId(string timetableId, string routeId)
    {
        try
        {
            // 実行SQL取得
            using (var command = _conn.CreateCommand())
            {
                StringBuilder sql = new StringBuilder();
                // Every stop-time row of the route's trips is joined to its stop, so a stop
                // visited by many trips is checked many times.
                sql.Append("SELECT ");
                sql.Append("  s.zone_id AS ZoneId ");
                sql.Append("FROM ");
                sql.Append("  t_trips t ");
                sql.Append("  , t_stop_times st ");
                sql.Append("  , t_stops s ");
                sql.Append("WHERE ");
                sql.Append("  t.timetable_id = @TimetableId ");
                sql.Append("  AND t.route_id = @RouteId ");
                sql.Append("  AND t.timetable_id = st.timetable_id ");
                sql.Append("  AND t.trip_id = st.trip_id ");
                sql.Append("  AND st.timetable_id = s.timetable_id ");
                sql.Append("  AND st.stop_id = s.stop_id ");

                command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                command.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                command.CommandText = sql.ToString();

                if (Utils.IsWriteDebug)
                {
                    logger.Debug(sql.ToString());
                    logger.Debug(Utils.GetSQLiteParameterInfo(command));
                }

                using (var reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // A NULL zone_id comes back as DBNull, whose ToString is empty, so
                            // NULL and empty text both fail. The first such stop returns false at
                            // once, and the using blocks still dispose the reader and command.
                            if (string.IsNullOrEmpty(reader["ZoneId"].ToString()))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            // This is also reached when the route has no trips or stop times at all, so an
            // unserved route counts as having zone IDs.
            return true;
        }
        catch (Exception e)
        {
            throw e;
        }
    }
}
}
