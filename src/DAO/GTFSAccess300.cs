/*
 * Collects, for one route, every scheduled call at a stop that has a parent station. Each row
 * carries the stop's id and name, the parent station's name, the arrival time and sequence, the
 * route's short and long names, and the trip's service id. It runs one parameterised query on the
 * connection taken from BaseConnection, logs it when Utils.IsWriteDebug is set, and fills a
 * SchedulePrint for each row through Utils.ConvertToEntity.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;

using GTFSApp.Base;
using GTFSApp.DTO;
using GTFSApp.Utility;
using log4net;
using System.Reflection;

namespace GTFSApp.DAO
{
    class GTFSAccess300
    {
        private readonly SQLiteConnection _conn;
        /// <summary>
        /// Logger named after this class; written to only when Utils.IsWriteDebug is true.
        /// </summary>
        ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn">DBコネクション</param>
        public GTFSAccess300(BaseConnection conn)
        {
            _conn = conn.Connection;
        }

        /// <summary>
        /// 停留所の時刻表を出力する際に使用する情報の取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="routeId">経路ID</param>
        /// <returns></returns>
        public List<SchedulePrint> GetSchedulePrint(string timetableId, string routeId)
        {
            try
            {
                List<SchedulePrint> result = new List<SchedulePrint>();

                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    
                    // PillarId and PillarName are the boarding stop itself; StopName comes from
                    // its parent row s_parent. These are inner joins, so stops with no
                    // parent_station, or whose parent is missing from the timetable, do not
                    // appear.
                    sb.Append("SELECT ");
                    sb.Append("  s.stop_id AS PillarId ");
                    sb.Append("  , s.stop_name AS PillarName ");
                    sb.Append("  , s_parent.stop_name AS StopName ");
                    sb.Append("  , st.arrival_time AS ArrivalTime ");
                    sb.Append("  , st.stop_sequence AS StopSequence ");
                    sb.Append("  , r.route_short_name AS RouteShortName ");
                    sb.Append("  , r.route_long_name AS RouteLongName ");
                    sb.Append("  , t.service_id AS ServiceId ");
                    sb.Append("FROM ");
                    sb.Append("  t_stops s ");
                    sb.Append("  , t_stops s_parent ");
                    sb.Append("  , t_stop_times st ");
                    sb.Append("  , t_trips t ");
                    sb.Append("  , t_routes r ");
                    sb.Append("WHERE ");
                    sb.Append("  s.timetable_id = s_parent.timetable_id ");
                    sb.Append("  AND s.parent_station = s_parent.stop_id ");
                    sb.Append("  AND s.timetable_id = st.timetable_id ");
                    sb.Append("  AND s.stop_id = st.stop_id ");
                    sb.Append("  AND st.timetable_id = t.timetable_id ");
                    sb.Append("  AND st.trip_id = t.trip_id ");
                    sb.Append("  AND t.timetable_id = r.timetable_id ");
                    sb.Append("  AND t.route_id = r.route_id ");
                    sb.Append("  AND r.timetable_id = @TimetableId ");
                    sb.Append("  AND r.route_id = @RouteId ");
                    // Rows are grouped by stop id and then ordered by arrival_time compared as
                    // text, which is time order for zero-padded HH:MM:SS values. Trips of all
                    // service ids are interleaved in this order, and ServiceId is returned so they
                    // can be told apart.
                    sb.Append("ORDER BY ");
                    sb.Append("  s.stop_id ");
                    sb.Append("  , st.arrival_time ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        // An unknown route or timetable gives an empty list, not null.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                SchedulePrint row = new SchedulePrint();

                                Utils.ConvertToEntity<SchedulePrint>(reader, row);

                                result.Add(row);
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
