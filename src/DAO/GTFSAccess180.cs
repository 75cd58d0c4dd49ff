/*
 * Queries the stops of one timetable through the SQLite connection taken at construction. Select
 * lists every stop, optionally narrowed by part of its name. Each stop carries the number of
 * distinct routes whose trips call at it, and rows are mapped into GTFSDto180 objects in numeric
 * stop-ID order. GetRelatedRoutesName returns route IDs and names for the stop-time rows at a
 * given stop or at its child stops, converting each row through GTFSConverter.
 */
using GTFSApp.Base;
using GTFSApp.DTO;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Data.SQLite;

namespace GTFSApp.DAO
{
    /// <summary>
    /// GTF-Sアクセスクラス
    /// </summary>
    /// <remarks>2019.07 時刻表データと要件の見直し Version 0.9対応</remarks>
    internal class GTFSAccess180
    {
        /// <summary> The log </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary> connection </summary>
        private readonly SQLiteConnection _conn;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        public GTFSAccess180(BaseConnection conn)
        {
            _conn = conn.Connection;
        }

        /// <summary>
        /// 時刻表Listを取得する
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="stopName">停留所名</param>
        /// <returns>停留所データ情報列挙型</returns>
        public List<GTFSDto180> Select(decimal timetableId, string stopName)
        {
            try
            {
                List<GTFSDto180> result = new List<GTFSDto180>();
                // 実行SQL取得
                using (var command = _conn.CreateCommand())
                {
                    // TMP groups stop times by stop and route, giving one row per route that calls
                    // at a stop. use_route then counts those rows, so RouteUseCount is distinct
                    // routes, not trips: a stop served by routes 1 and 2 with ten trips each gets
                    // 2. Stops no trip calls at have no use_route row and show 0 through IFNULL.
                    // TMP already filters on @TimetableId, which is why the outer join needs only
                    // stop_id.
                    StringBuilder sql = new StringBuilder();
                    //2020.09 時刻表データと要件の見直し Version 1.0対応 Start
                    sql.Append("SELECT \r\n" +
                        "    stop.stop_id AS StopId \r\n" +
                        "   ,stop.stop_name AS StopName \r\n" +
                        "   ,stop.parent_station AS ParentStation\r\n" +
                        "   ,IFNULL(use_route.use_count, 0) AS RouteUseCount \r\n" +
                        "   ,stop.location_type AS LocationType \r\n" +
                        "FROM t_stops stop \r\n" +
                        "LEFT JOIN ( \r\n" +
                        "    SELECT \r\n" +
                        "        S.timetable_id \r\n" +
                        "       ,S.stop_id \r\n" +
                        "       ,COUNT() AS use_count \r\n" +
                        "    FROM t_stops AS S \r\n" +
                        "    INNER JOIN ( \r\n" +
                        "        SELECT ST.timetable_id, ST.stop_id ,T.route_id \r\n" +
                        "        FROM t_stop_times AS ST \r\n" +
                        "        INNER JOIN t_trips AS T ON ST.timetable_id = T.timetable_id AND ST.trip_id = T.trip_id \r\n" +
                        "        WHERE ST.timetable_id = @TimetableId \r\n" +
                        "        GROUP BY ST.stop_id, T.route_id \r\n" +
                        "    ) AS TMP ON TMP.timetable_id = S.timetable_id AND TMP.stop_id = S.stop_id \r\n" +
                        "    GROUP BY S.timetable_id, S.stop_id \r\n" +
                        ") AS use_route ON use_route.stop_id = stop.stop_id\r\n" +
                        "WHERE stop.timetable_id = @TimetableId ");
                    //2020.09 時刻表データと要件の見直し Version 1.0対応 End

                    //停留所名フィルタ
                    if (!string.IsNullOrEmpty(stopName))
                    {
                        // This is appended after the WHERE text, which ends with a space, and
                        // before ORDER BY, so the filter joins the same WHERE clause.
                        sql.Append("  AND stop.stop_name like @StopName ");
                        // The surrounding % makes this a substring match, and a % or _ typed
                        // inside stopName also acts as a wildcard. SQLite's LIKE ignores case only
                        // for ASCII letters.
                        command.Parameters.Add(new SQLiteParameter("@StopName", "%" + stopName + "%"));
                    }

                    sql.Append("ORDER BY  ");
                    // Adding 0 sorts stop IDs by numeric value, so "10" follows "9".
                    sql.Append("  StopId + 0 ");

                    // One named parameter serves both places where @TimetableId appears in the
                    // SQL.
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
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
                                GTFSDto180 item = new GTFSDto180();
                                Utils.ConvertToEntity(reader, item);
                                result.Add(item);
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 系統名を取得する
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="stopId">停留所ID</param>
        /// <returns>関連系統名リスト</returns>
        public List<RouteName> GetRelatedRoutesName(decimal timetableId, string stopId)
        {
            try
            {
                // The list stays empty when no stop-time row matches the stop or its child stops.
                List<RouteName> result = new List<RouteName>();
                using (var command = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();

                    //2020.09 時刻表データと要件の見直し Version 1.0対応 Start
                    sql.Append("SELECT ");
                    sql.Append("  r.route_id AS RouteId ");
                    sql.Append("  , r.route_short_name AS RouteShortName ");
                    sql.Append("  , r.route_long_name AS RouteLongName ");
                    sql.Append("FROM ");
                    sql.Append("  t_routes r ");
                    sql.Append("  INNER JOIN t_trips t ");
                    sql.Append("    ON r.timetable_id = t.timetable_id ");
                    sql.Append("    AND r.route_id = t.route_id ");
                    sql.Append("  INNER JOIN t_stop_times st ");
                    sql.Append("    ON t.timetable_id = st.timetable_id ");
                    sql.Append("    AND t.trip_id = st.trip_id ");
                    sql.Append("  INNER JOIN t_stops stp ");
                    sql.Append("    ON st.timetable_id = stp.timetable_id ");
                    sql.Append("    AND st.stop_id = stp.stop_id ");
                    sql.Append("WHERE ");
                    sql.Append("  stp.timetable_id = @TimetableId ");
                    // This matches the stop itself (a pole) or its child stops through
                    // parent_station (a station). A route is listed once for every stop-time row
                    // at those stops, so repeated rows are expected.
                    sql.Append("  AND (stp.parent_station = @StopId OR stp.stop_id = @StopId) ");
                    //2020.09 時刻表データと要件の見直し Version 1.0対応 End
             
            
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    // The same stopId is tested against both parent_station and stop_id.
                    command.Parameters.Add(new SQLiteParameter("@StopId", stopId));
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
                                // Rows come in whatever order SQLite returns them, because the
                                // query has no ORDER BY.
                                result.Add(GTFSConverter.RouteNameFrom(reader));
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
