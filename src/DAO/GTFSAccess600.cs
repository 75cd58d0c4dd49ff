/*
 * Reads and writes GTFS trip data over one borrowed SQLite connection, using SQL text with named
 * parameters built per call. SelectForRouteId joins trips to their stop times for one route and
 * maps each row into a TStopTimes. InsertNotExistsPatternJp copies each distinct non-empty pattern
 * id found in t_trips into t_pattern_jp when it is not already there. Both methods log the SQL and
 * its parameters only when Utils.IsWriteDebug is set, and both rethrow any failure to the caller.
 */
using GTFSApp.Base;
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
    /// <summary>
    /// GTFS用DAOクラス
    /// </summary>
    class GTFSAccess600
    {
        /// <summary>
        /// Taken from the BaseConnection at construction; no code in this class opens or closes it,
        /// so it stays the caller's to manage.
        /// </summary>
        private readonly SQLiteConnection _conn;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only keeps a reference to the connection, so the connection must be usable before any
        /// method runs.
        /// </summary>
        public GTFSAccess600(BaseConnection conn)
        {
            this._conn = conn.Connection;
        }

        /// <summary>
        /// ルート用停留所を取得
        /// </summary>
        /// <param name="timetableId">データID</param>
        /// <param name="routeId">路線ID</param>
        /// <returns>抽出データ</returns>
        public List<TStopTimes> SelectForRouteId(string timetableId, string routeId)
        {
            try
            {
                // The list starts empty and is returned as is when nothing matches, so callers get
                // an empty list and never null.
                List<TStopTimes> list = new List<TStopTimes>();
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT ");
                    sb.Append("  st.timetable_id AS TimetableId ");
                    sb.Append("  , st.trip_id AS TripId ");
                    sb.Append("  , st.stop_id AS StopId ");
                    sb.Append("  , st.arrival_time AS ArrivalTime ");
                    sb.Append("  , st.departure_time AS DepartureTime ");
                    sb.Append("  , st.stop_sequence AS StopSequence ");
                    sb.Append("FROM ");
                    // The comma join and the two equality conditions pair each trip of the route
                    // with every stop_times row that shares its timetable_id and trip_id. Because
                    // there is no ORDER BY, rows may come back in any order, and callers must sort
                    // by TripId and StopSequence themselves.
                    sb.Append("  t_trips t ");
                    sb.Append("  , t_stop_times st ");
                    sb.Append("WHERE ");
                    sb.Append("  t.timetable_id = @TimetableId ");
                    sb.Append("  AND t.route_id = @RouteId ");
                    sb.Append("  AND t.timetable_id = st.timetable_id ");
                    sb.Append("  AND t.trip_id = st.trip_id ");

                    // Both values are passed as parameters rather than pasted into the SQL, so
                    // quotes in an id do not change the query.
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    command.Parameters.Add(new SQLiteParameter("@RouteId", routeId));

                    command.CommandText = sb.ToString();
                    // The SQL and its parameter values are written to the debug log only while
                    // this flag is on, and this happens before the query runs.
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (var reader = command.ExecuteReader())
                    {
                        // When no row matches, the loop is skipped and the empty list from above
                        // is returned.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TStopTimes tStopTimes = new TStopTimes();
                                Utils.ConvertToEntity(reader, tStopTimes);

                                list.Add(tStopTimes);
                            }
                        }
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Works over every timetable at once, because t_trips is not filtered by timetable_id. For
        /// example, if t_trips holds patterns A, A, B and '' and t_pattern_jp already holds A, only
        /// B is inserted and the method returns 1.
        /// </summary>
        public int InsertNotExistsPatternJp()
        {
            try
            {
                using (var command = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("INSERT INTO ");
                    sb.Append("  t_pattern_jp ");
                    sb.Append("  ( ");
                    sb.Append("      timetable_id ");
                    sb.Append("    , jp_pattern_id ");
                    sb.Append("    , updated_datetime ");
                    sb.Append("    , created_datetime ");
                    sb.Append("  ) ");
                    sb.Append("SELECT ");
                    sb.Append("  timetable_id ");
                    sb.Append("  , jp_pattern_id ");
                    sb.Append("  , @UpdatedDatetime ");
                    sb.Append("  , @CreatedDatetime ");
                    sb.Append("FROM ");
                    sb.Append("  t_trips t ");
                    sb.Append("WHERE ");
                    sb.Append("  NOT EXISTS ");
                    sb.Append("    ( ");
                    sb.Append("      SELECT ");
                    sb.Append("        tp.timetable_id ");
                    sb.Append("        , tp.jp_pattern_id ");
                    sb.Append("      FROM ");
                    sb.Append("        t_pattern_jp tp ");
                    sb.Append("      WHERE ");
                    sb.Append("        tp.timetable_id = t.timetable_id ");
                    sb.Append("        AND tp.jp_pattern_id = t.jp_pattern_id ");
                    sb.Append("    ) ");
                    // An empty pattern id is skipped. A NULL one also fails this test in SQL, so
                    // neither gets a t_pattern_jp row.
                    sb.Append("  AND jp_pattern_id <> '' ");
                    // Grouping collapses the many trips that share one pattern into a single
                    // inserted row per timetable_id and jp_pattern_id pair.
                    sb.Append("GROUP BY ");
                    sb.Append("  timetable_id ");
                    sb.Append("  , jp_pattern_id ");
                    command.CommandText = sb.ToString();

                    // Both timestamps are stored as text in yyyy/MM/dd HH:mm:ss form, taken from
                    // the local clock at the time the call is made.
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // Returns the number of rows inserted, which is 0 when every pattern already
                    // exists.
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
