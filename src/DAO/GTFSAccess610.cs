/*
 * Finds the routes of one timetable that have a stop zone no fare rule covers. The query takes one
 * trip per route and collects the zone_id of every stop that trip calls at. It keeps a route when
 * any such zone is neither the origin nor the destination of a fare rule for that route, unless
 * the route has a rule with both origin and destination blank. Each result row becomes a RouteName
 * through GTFSConverter.RouteNameFrom.
 */
using GTFSApp.Base;
using GTFSApp.DTO;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using System.Text;

namespace GTFSApp.DAO
{
    class GTFSAccess610
    {
        private readonly SQLiteConnection _conn;
        ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn">DBコネクション</param>
        public GTFSAccess610(BaseConnection conn)
        {
            _conn = conn.Connection;
        }

        /// <summary>
        /// 運賃マスタ未設定の経路情報を取得します
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <returns></returns>
        public List<RouteName> SelectRouteNotSettedFare(decimal timetableId)
        {
            try
            {
                List<RouteName> result = new List<RouteName>();

                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    // DISTINCT reduces the result to one row per route, however many uncovered
                    // zones that route has.
                    sb.Append("SELECT DISTINCT ");
                    sb.Append("    fare_area.route_id AS RouteId ");
                    sb.Append("    , fare_area.route_short_name AS RouteShortName ");
                    sb.Append("    , fare_area.route_long_name AS RouteLongName ");
                    sb.Append("FROM ");
                    sb.Append("    ( ");
                    sb.Append("        SELECT DISTINCT ");
                    sb.Append("            trip_once.timetable_id ");
                    sb.Append("            , trip_once.route_id ");
                    sb.Append("            , trip_once.route_short_name ");
                    sb.Append("            , trip_once.route_long_name ");
                    sb.Append("            , s.zone_id ");
                    sb.Append("        FROM ");
                    sb.Append("            ( ");
                    sb.Append("                SELECT ");
                    sb.Append("                    r.timetable_id ");
                    sb.Append("                    , r.route_id ");
                    sb.Append("                    , r.route_short_name ");
                    sb.Append("                    , r.route_long_name ");
                    sb.Append("                    , t.trip_id ");
                    sb.Append("                FROM ");
                    sb.Append("                    t_routes r ");
                    // The LEFT JOIN keeps routes that have no trips; their trip_id, and so their
                    // zone_id, come out NULL.
                    sb.Append("                    LEFT JOIN t_trips t ");
                    sb.Append("                        ON t.timetable_id = r.timetable_id ");
                    sb.Append("                        AND t.route_id = r.route_id ");
                    sb.Append("                WHERE ");
                    sb.Append("                    r.timetable_id = @TimetableId ");
                    // Grouping by the route columns while selecting the bare t.trip_id makes
                    // SQLite keep one trip_id per route, taken from an arbitrary row of the group.
                    // Zones are therefore read from that one trip only, and a stop served only by
                    // the route's other trips is not checked.
                    sb.Append("                GROUP BY ");
                    sb.Append("                    r.timetable_id ");
                    sb.Append("                    , r.route_id ");
                    sb.Append("                    , r.route_short_name ");
                    sb.Append("                    , r.route_long_name ");
                    sb.Append("            ) trip_once ");
                    sb.Append("            LEFT JOIN t_stop_times st ");
                    sb.Append("                ON trip_once.timetable_id = st.timetable_id ");
                    sb.Append("                AND trip_once.trip_id = st.trip_id ");
                    sb.Append("            LEFT JOIN t_stops s ");
                    sb.Append("                ON st.timetable_id = s.timetable_id ");
                    sb.Append("                AND st.stop_id = s.stop_id ");
                    sb.Append("    ) fare_area ");
                    sb.Append("WHERE ");
                    sb.Append("    NOT EXISTS ( ");
                    sb.Append("        SELECT ");
                    sb.Append("            1 ");
                    sb.Append("        FROM ");
                    sb.Append("            t_fare_rules fr ");
                    sb.Append("        WHERE ");
                    sb.Append("            fare_area.timetable_id = fr.timetable_id ");
                    sb.Append("            AND fare_area.route_id = fr.route_id ");
                    // A rule covers a zone when the zone is its origin or its destination, and a
                    // rule with both ends blank covers the whole route. For example, a trip
                    // through zones A and B with only a rule from A to C leaves B uncovered, so
                    // the route is returned. A NULL zone equals no origin or destination, so such
                    // a route is returned unless it has a whole-route rule.
                    sb.Append("            AND ( ");
                    sb.Append("                (fare_area.zone_id = fr.origin_id OR fare_area.zone_id = fr.destination_id ) ");
                    sb.Append("                OR ((fr.origin_id IS NULL OR fr.origin_id = '') AND (fr.destination_id IS NULL OR fr.destination_id = '')) ");
                    sb.Append("            ) ");
                    sb.Append("    ) ");
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.CommandText = sb.ToString();
                    
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // Each row is turned into a RouteName by
                                // GTFSConverter.RouteNameFrom rather than Utils.ConvertToEntity.
                                result.Add(GTFSConverter.RouteNameFrom(reader));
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
    }
}
