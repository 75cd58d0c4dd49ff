/*
 * Reads and rewrites GTFS trip data held in SQLite tables keyed by timetable_id. It covers
 * stop-by-stop schedules for a route and pattern, station and platform lookups, a route's shape
 * id, a trip's first arrival time, and moving or deleting trips together with their stop times.
 * Every method builds its SQL in a StringBuilder, binds values as SQLite parameters, and runs a
 * fresh command on the one connection taken from BaseConnection at construction. Trips and stop
 * times are linked only by (timetable_id, trip_id), so the move and delete methods come in pairs
 * that must be run together. A query that finds nothing returns an empty list or an empty string,
 * never null.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;

using GTFSApp.Base;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using log4net;
using System.Reflection;

namespace GTFSApp.DAO
{
    /// <summary>
    /// Besides the connection it keeps only a logger, so one instance can serve many calls; each
    /// method disposes its own command and reader before returning.
    /// </summary>
    class GTFSAccess190
    {
        /// <summary>
        /// Taken from the BaseConnection given to the constructor; nothing in this class opens,
        /// closes or disposes it, so its lifetime and any transaction around the writes are managed
        /// outside this class.
        /// </summary>
        private readonly SQLiteConnection _conn;
        /// <summary>
        /// Logger named after this class; in this class it is written to only when
        /// Utils.IsWriteDebug is true.
        /// </summary>
        ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn">DBコネクション</param>
        public GTFSAccess190(BaseConnection conn)
        {
            // Only the underlying SQLiteConnection is kept; the BaseConnection wrapper itself is
            // not stored.
            _conn = conn.Connection;
        }

        /// <summary>
        /// スケジュールの取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="routeId">経路ID</param>
        /// <param name="jpPatternId">系統ID</param>
        /// <returns></returns>
        public List<Schedules> GetSchedules(string timetableId, string routeId, string jpPatternId)
        {
            try
            {

                List<Schedules> result = new List<Schedules>();

                // A new command per call keeps one query's parameters out of the next, and the
                // using block disposes it even when the query throws.
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    // Returns one row per stop of each matching trip, with the stop's name.
                    // Through the LEFT JOIN to t_stops aliased sp, it also returns the parent
                    // station's id and name, which stay NULL for stops without a parent_station.
                    // The comma-joined t_calendar adds no columns; it only drops trips whose
                    // service_id has no calendar row in the same timetable.
                    sb.Append(
@"SELECT
                        st.trip_id AS TripId
                        , st.stop_sequence AS StopSequence
                        , st.stop_id AS StopId
                        , s.stop_name AS StopName
                        , st.arrival_time AS ArrivalTime
                        , st.pickup_type AS PickupType
                        , st.drop_off_type AS DropOffType
                        , st.stop_headsign AS StopHeadsign
                        , sp.stop_id AS ParentStationId
                        , sp.stop_name AS ParentStationName
                        , t.service_id AS ServiceId
                    FROM
                        t_trips t
                        , t_stop_times st
                        , t_calendar c
                        , t_stops s
                    LEFT JOIN(
                        SELECT
                            S.timetable_id
                            , S.stop_name
                            , S.stop_id
                        FROM t_stops AS S
                    ) AS sp ON s.parent_station = sp.stop_id AND s.timetable_id = sp.timetable_id
                    WHERE
                        t.timetable_id = @TimetableId
                        AND t.route_id = @RouteId ");

                    // A null pattern id selects trips whose jp_pattern_id is blank or NULL; any
                    // other value, including an empty string, is compared for equality through
                    // @JpPatternId.
                    if (jpPatternId == null)
                    {
                        sb.Append(" AND ( t.jp_pattern_id = '' OR t.jp_pattern_id IS NULL ) ");
                    }
                    else
                    {
                        sb.Append(" AND t.jp_pattern_id = @JpPatternId ");
                    }

                    // The + 0 turns stop_sequence into a number before sorting, so a trip's stops
                    // come out as 1, 2, 10 rather than the text order 1, 10, 2. Sorting by trip_id
                    // first keeps each trip's stops together in consecutive rows.
                    sb.Append(
"   AND t.timetable_id = st.timetable_id  AND t.trip_id = st.trip_id  AND t.timetable_id = c.timetable_id  AND t.service_id = c.service_id  AND st.timetable_id = s.timetable_id  AND st.stop_id = s.stop_id  ORDER BY  st.trip_id , st.stop_sequence + 0 "
);

                    cmd.CommandText = sb.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                    cmd.Parameters.Add(new SQLiteParameter("@JpPatternId", jpPatternId));

                    // Logs the SQL text and the bound parameters before the command runs, so a
                    // failing statement is already in the log when the exception propagates.
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        // When no trip matches, the list stays empty and is still returned.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                Schedules row = new Schedules();

                                // Utils.ConvertToEntity fills the new Schedules from the current
                                // reader row; the aliases in the SELECT above are the column names
                                // the reader exposes.
                                Utils.ConvertToEntity<Schedules>(reader, row);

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

        /// <summary>
        /// 時刻表IDと停留所名から停留所IDを返す
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="stopName"></param>
        /// <returns></returns>
        public string SelectStopIdFromStopName(string timetableId, string stopName)
        {
            
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    // Matches the exact name among location_type '1' rows, which in GTFS are
                    // stations (the parents of boarding stops) rather than the stops themselves.
                    sb.Append("SELECT ");
                    sb.Append("  stop_id AS StopId ");
                    sb.Append("FROM ");
                    sb.Append("  t_stops ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");
                    sb.Append("  AND stop_name = @StopName ");
                    sb.Append("  AND location_type = '1' ");

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StopName", stopName));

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
                            // Only the first row is read; with no ORDER BY, if several stations in
                            // one timetable share the name, the query does not fix which stop_id
                            // comes back.
                            if (reader.Read())
                            {
                                // Returning here still disposes the reader and the command,
                                // because the using blocks end as control leaves them.
                                return reader["StopId"].ToString();
                            }
                        }
                    }

                }

                // A name with no matching station gives an empty string, not null, so a null check
                // cannot detect the miss.
                return string.Empty;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 親の停留所から子の停留所をを取る
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="parentStation"></param>
        /// <returns></returns>
        public List<TStops> SelectPillars(string timetableId, params string[] parentStation)
        {
            try
            {
                List<TStops> result = new List<TStops>();

                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("SELECT ");
                    sb.Append("  timetable_id AS TimetableId ");
                    sb.Append("  , stop_id AS StopId ");
                    sb.Append("  , stop_code AS StopCode ");
                    // Prefixes the name with the stop code in parentheses when one exists. For
                    // example, stop_code '3' and stop_name 'Station' give '(3)Station', while a
                    // NULL or empty code leaves the name unchanged.
                    sb.Append("  , CASE WHEN stop_code IS NULL OR stop_code = '' THEN stop_name ELSE '(' || stop_code || ')' || stop_name END AS StopName ");
                    sb.Append("  , stop_lat AS StopLat ");
                    sb.Append("  , stop_lon AS StopLon ");
                    sb.Append("  , zone_id AS ZoneId ");
                    sb.Append("  , location_type AS LocationType ");
                    sb.Append("  , parent_station AS ParentStation ");
                    sb.Append("FROM ");
                    sb.Append("  t_stops ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");
                    // location_type '0' keeps only boarding stops, the child rows, and the IN list
                    // ties them to the given parent stations.
                    sb.Append("  AND location_type = '0' ");
                    sb.Append("  AND parent_station IN ( ");

                    // Writes one placeholder per parent id, separated by commas, so two ids give
                    // IN ( @param0,@param1 ). An empty array leaves nothing between the
                    // parentheses.
                    for (int i = 0; i < parentStation.Length; i++)
                    {
                        sb.Append("@param" + i);

                        // カンマを挿入
                        if (i < parentStation.Length - 1)
                        {
                            sb.Append(",");
                        }
                    }

                    sb.Append(" ) ");

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));

                    string[] arrays = new string[parentStation.Length];
                    // Binds each placeholder to the id at the same index, so these names must
                    // match the ones written into the IN list above.
                    for (int i = 0; i < parentStation.Length; i++)
                    {
                        arrays[i] = ("@param" + i);
                        cmd.Parameters.Add(new SQLiteParameter("@param" + i, parentStation[i]));
                    }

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
                            // The query has no ORDER BY, so rows are added in whatever order
                            // SQLite returns them.
                            while (reader.Read())
                            {
                                TStops row = new TStops();

                                Utils.ConvertToEntity<TStops>(reader, row);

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

        /// <summary>
        /// 経路Idから Shape_Id　取得
        /// </summary>
        /// <param name="timetableId">時刻表Id</param>
        /// <param name="routeId">経路Id</param>
        /// <param name="jpPatternId">系統Id</param>
        /// <returns></returns>
        public string GetShapesIdForRouteId(string timetableId, string routeId, string jpPatternId)
        {
            try
            {
                string result = string.Empty;

                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    // Joining t_routes means a route id missing from t_routes yields no shape,
                    // even if trips reference it.
                    sb.Append("SELECT ");
                    sb.Append("  t.shape_id AS ShapeId ");
                    sb.Append("FROM ");
                    sb.Append("  t_trips t ");
                    sb.Append("  , t_routes r ");
                    sb.Append("WHERE ");
                    sb.Append("  r.timetable_id = @TimetableId ");
                    sb.Append("  AND r.route_id = @RouteId ");

                    // Here both null and empty pattern ids select trips whose jp_pattern_id is
                    // blank or NULL; any other value must match exactly.
                    if (string.IsNullOrEmpty(jpPatternId))
                    {
                        sb.Append("  AND ( t.jp_pattern_id IS NULL OR  t.jp_pattern_id = '' ) ");
                    }
                    else
                    {
                        sb.Append("  AND t.jp_pattern_id = @JpPatternId ");
                    }

                    sb.Append("  AND t.timetable_id = r.timetable_id ");
                    sb.Append("  AND t.route_id = r.route_id ");
                    // LIMIT 1 without ORDER BY takes the shape_id of whichever matching trip
                    // SQLite returns first. If trips of the route and pattern differ in shape_id,
                    // only one of them is returned.
                    sb.Append("LIMIT ");
                    sb.Append("  1 ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                    cmd.Parameters.Add(new SQLiteParameter("@JpPatternId", jpPatternId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            // result stays empty when no trip matches. A NULL shape_id also reads
                            // back as an empty string, because DBNull.ToString() returns
                            // String.Empty.
                            if (reader.Read())
                            {
                                result = reader["ShapeId"].ToString();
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
        /// 乗入トリップの最初発の停留所の到着時刻を取得
        /// </summary>
        /// <param name="timetableId">時刻表Id</param>
        /// <param name="tripId">トリップId</param>
        /// <returns></returns>
        public string GetFirstArrivalTime(string timetableId, string tripId)
        {
            try
            {
                string result = string.Empty;

                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("SELECT ");
                    sb.Append("  st.arrival_time AS ArrivalTime ");
                    sb.Append("FROM ");
                    sb.Append("  t_stop_times st ");
                    sb.Append("WHERE ");
                    sb.Append("  st.timetable_id = @TimetableId ");
                    sb.Append("  AND st.trip_id = @TripId ");
                    sb.Append("ORDER BY ");
                    // Sorts numerically by stop_sequence so the first row is the trip's first
                    // stop; for example, sequence 1 comes before 10.
                    sb.Append("  st.stop_sequence + 0 ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@TripId", tripId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            // Only that first row is read, and the rest are dropped when the
                            // reader is disposed. A trip with no stop times returns an empty
                            // string.
                            if (reader.Read())
                            {
                                result = reader["ArrivalTime"].ToString();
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
        /// トリップ情報の配置
        /// </summary>
        /// <param name="timetableId">時刻表Id</param>
        /// <param name="tripId">トリップId</param>
        /// <param name="entity">移動先の情報</param>
        /// <returns></returns>
        public int ReallocationTrip(string timetableId, string tripId, TTrips entity)
        {
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    // Changes one trip's id, route and shape in place. @SrcTripId names the row as
                    // it is now and @TripId gives its new id, so the id can change in the same
                    // statement.
                    sb.Append("UPDATE t_trips ");
                    sb.Append("SET ");
                    sb.Append("  trip_id = @TripId ");
                    sb.Append("  , route_id = @RouteId ");
                    sb.Append("  , shape_id = @ShapeId ");
                    sb.Append("  , updated_datetime = @UpdatedDatetime ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");
                    sb.Append("  AND trip_id = @SrcTripId ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@SrcTripId", tripId));
                    cmd.Parameters.Add(new SQLiteParameter("@TripId", entity.TripId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", entity.RouteId));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapeId", entity.ShapeId));
                    // The timestamp is local time stored as text with zero-padded fields, so
                    // stored values sort in time order when compared as text.
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns the number of rows changed, which is 0 when the source trip does not
                    // exist. Its stop times still carry the old trip_id until
                    // ReallocationStopTimes is run with the same source and target ids.
                    return cmd.ExecuteNonQuery();

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 発着時刻情報の配置
        /// </summary>
        /// <param name="timetableId">時刻表Id</param>
        /// <param name="srcTripId">移動元のトリップId</param>
        /// <param name="dstTripId">移動先のトリップId</param>
        /// <returns></returns>
        public int ReallocationStopTimes(string timetableId, string srcTripId, string dstTripId)
        {
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    // Moves every stop-time row of the source trip to the target trip id, leaving
                    // their sequence and times unchanged; only rows under the given timetable_id
                    // are touched.
                    sb.Append("UPDATE t_stop_times ");
                    sb.Append("SET ");
                    sb.Append("  trip_id = @TripId ");
                    sb.Append("  , updated_datetime = @UpdatedDatetime ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");
                    sb.Append("  AND trip_id = @SrcTripId ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@SrcTripId", srcTripId));
                    cmd.Parameters.Add(new SQLiteParameter("@TripId", dstTripId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns how many stop-time rows were moved, which is 0 if the source trip
                    // had none.
                    return cmd.ExecuteNonQuery();

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 経路idと系統IDからトリップ情報を削除
        /// </summary>
        /// <param name="timetableId">時刻表Id</param>
        /// <param name="routeId">経路Id</param>
        /// <param name="jpPatternId">系統Id</param>
        /// <returns></returns>
        public int DeleteTripForRouteId(string timetableId, string routeId, string jpPatternId)
        {
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("DELETE ");
                    sb.Append("FROM ");
                    sb.Append("  t_trips ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");
                    sb.Append("  AND route_id = @RouteId ");
                    // Uses the same pattern rule as GetShapesIdForRouteId: a null or empty id
                    // removes the trips with a blank or NULL jp_pattern_id.
                    if (string.IsNullOrEmpty(jpPatternId))
                    {
                        sb.Append("  AND ( jp_pattern_id IS NULL OR jp_pattern_id = '' ) ");
                    }
                    else
                    {
                        sb.Append("  AND jp_pattern_id = @JpPatternId ");
                    }
                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                    cmd.Parameters.Add(new SQLiteParameter("@JpPatternId", jpPatternId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns the number of trips removed. Once these rows are gone,
                    // DeleteStopTimesForRouteId can no longer find their stop times, so that
                    // delete must run before this one.
                    return cmd.ExecuteNonQuery();

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 路線と系統IDから発着時刻情報を削除
        /// </summary>
        /// <param name="timetableId">時刻表Id</param>
        /// <param name="routeId">経路Id</param>
        /// <param name="jpPatternId">系統Id</param>
        /// <returns></returns>
        public int DeleteStopTimesForRouteId(string timetableId, string routeId, string jpPatternId)
        {
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("DELETE ");
                    sb.Append("FROM ");
                    sb.Append("  t_stop_times ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");
                    // Finds the stop times to remove through t_trips, by route and pattern within
                    // the same timetable; the trips themselves are left in place.
                    sb.Append("  AND trip_id IN ( ");
                    sb.Append("    SELECT ");
                    sb.Append("      t.trip_id ");
                    sb.Append("    FROM ");
                    sb.Append("      t_trips t ");
                    sb.Append("    WHERE ");
                    sb.Append("      t.timetable_id = @TimetableId ");
                    sb.Append("      AND t.route_id = @RouteId ");
                    if (string.IsNullOrEmpty(jpPatternId))
                    {
                        sb.Append("  AND ( t.jp_pattern_id IS NULL OR  t.jp_pattern_id = '' ) ");
                    }
                    else
                    {
                        sb.Append("  AND t.jp_pattern_id = @JpPatternId ");
                    }
                    sb.Append("  ) ");

                    cmd.CommandText = sb.ToString();

                    // @TimetableId is bound once and used both in the outer WHERE and inside the
                    // subquery.
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                    cmd.Parameters.Add(new SQLiteParameter("@JpPatternId", jpPatternId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns the number of stop-time rows deleted, including any from several
                    // trips of the route.
                    return cmd.ExecuteNonQuery();

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }



    }


}
