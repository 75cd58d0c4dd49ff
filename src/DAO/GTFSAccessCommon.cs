/*
 * Holds SQLite operations that apply to more than one GTFS table, using a connection borrowed from
 * BaseConnection. Delete clears every row of one timetable from the table named by a
 * GTFSEnums.GtfsTable value. CopyToTRoute builds a new t_routes row from an existing route, adding
 * to its names the first and last stop of the trips already assigned to the new route id. Each
 * method writes its SQL to the debug log when Utils.IsWriteDebug is set, returns the affected row
 * count and rethrows failures.
 */
using GTFSApp.Base;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using log4net;
using System;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Text;

namespace GTFSApp.DAO
{
    /// <summary>
    /// GTFS用DAOクラス
    /// </summary>
    public class GTFSAccessCommon
    {
        private readonly SQLiteConnection _conn;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public GTFSAccessCommon(BaseConnection conn)
        {
            // Only the connection is stored. Opening it, closing it and handling transactions stay
            // with the caller.
            this._conn = conn.Connection;
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="tableName">物理GTFSファイル名</param>
        /// <param name="timetableId">データID</param>
        /// <returns>実行件数</returns>
        public int Delete(GTFSEnums.GtfsTable tableName, decimal timetableId)
        {
            try
            {
                using (var command = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("DELETE ");
                    sb.Append("FROM ");
                    // A table name cannot be a SQL parameter, so the name comes from the enum
                    // value's GetDescription() text and is placed straight into the statement.
                    sb.Append("  " + tableName.GetDescription() + " ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");

                    command.CommandText = sb.ToString();

                    // Unlike the string ids used elsewhere in these classes, the timetable id is
                    // passed here as a decimal.
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // Returns the number of rows deleted, which is 0 when the timetable has no
                    // rows in that table.
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// routeのコピー登録用 Insert
        /// </summary>
        /// <param name="timetableId">データID</param>
        /// <param name="routeId">路線ID</param>
        /// <param name="newRouteId">新路線ID</param>
        /// <returns>実行件数</returns>
        public int CopyToTRoute(string timetableId, string routeId, string newRouteId)
        {
            try
            {
                using (var command = _conn.CreateCommand())
                {
                    // Only one statement runs: INSERT ... SELECT reads the source route and writes
                    // the copy. If the source route_id does not exist in that timetable, nothing
                    // is inserted and 0 is returned.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("INSERT ");
                    sb.Append("INTO t_routes( ");
                    sb.Append("  timetable_id ");
                    sb.Append("  , route_id ");
                    sb.Append("  , agency_id ");
                    sb.Append("  , route_short_name ");
                    sb.Append("  , route_long_name ");
                    sb.Append("  , route_type ");
                    sb.Append("  , route_color ");
                    sb.Append("  , route_text_color ");
                    sb.Append("  , jp_parent_route_id ");
                    sb.Append("  , updated_datetime ");
                    sb.Append("  , created_datetime ");
                    sb.Append(") ");
                    sb.Append("SELECT ");
                    sb.Append("  r.timetable_id ");
                    // The copy keeps every column of the source route except route_id, which
                    // becomes newRouteId, and the two names and timestamps.
                    sb.Append("  , @NewRouteId ");
                    sb.Append("  , r.agency_id ");
                    // For example, short name X with first stop A and last stop B becomes X(A～B).
                    // In SQLite a NULL joined with || makes the whole name NULL.
                    sb.Append("  , r.route_short_name || '(' || s_stop.stop_name || '～' || e_stop.stop_name || ')' ");
                    sb.Append("  , r.route_long_name || '(' || s_stop.stop_name || '～' || e_stop.stop_name || ')' ");
                    sb.Append("  , r.route_type ");
                    sb.Append("  , r.route_color ");
                    sb.Append("  , r.route_text_color ");
                    sb.Append("  , r.jp_parent_route_id ");
                    sb.Append("  , @UpdatedDatetime ");
                    sb.Append("  , @CreatedDatetime ");
                    sb.Append("FROM ");
                    sb.Append("  t_routes r ");
                    sb.Append("  , ( ");
                    // MIN has no GROUP BY, so this subquery always returns exactly one row. In
                    // SQLite, the bare stop_name column then comes from a row that holds the
                    // lowest stop_sequence. The MAX subquery below does the same for the highest
                    // stop_sequence, giving the last stop. If no rows match, stop_name is NULL.
                    sb.Append("    SELECT ");
                    sb.Append("      MIN(st.stop_sequence) ");
                    sb.Append("      , s.stop_name ");
                    sb.Append("    FROM ");
                    sb.Append("      t_trips t ");
                    sb.Append("      , t_stop_times st ");
                    sb.Append("      , t_stops s ");
                    sb.Append("    WHERE ");
                    sb.Append("      t.timetable_id = @TimetableId ");
                    // Stop names are looked up from trips whose route_id is already newRouteId,
                    // not routeId. The trips must therefore be reassigned before this call, or
                    // both names end up NULL.
                    sb.Append("      AND t.route_id = @NewRouteId ");
                    sb.Append("      AND t.timetable_id = st.timetable_id ");
                    sb.Append("      AND t.trip_id = st.trip_id ");
                    sb.Append("      AND st.timetable_id = s.timetable_id ");
                    sb.Append("      AND st.stop_id = s.stop_id ");
                    sb.Append("  ) s_stop ");
                    sb.Append("  , ( ");
                    sb.Append("    SELECT ");
                    sb.Append("      MAX(st.stop_sequence) ");
                    sb.Append("      , s.stop_name ");
                    sb.Append("    FROM ");
                    sb.Append("      t_trips t ");
                    sb.Append("      , t_stop_times st ");
                    sb.Append("      , t_stops s ");
                    sb.Append("    WHERE ");
                    sb.Append("      t.timetable_id = @TimetableId ");
                    sb.Append("      AND t.route_id = @NewRouteId ");
                    sb.Append("      AND t.timetable_id = st.timetable_id ");
                    sb.Append("      AND t.trip_id = st.trip_id ");
                    sb.Append("      AND st.timetable_id = s.timetable_id ");
                    sb.Append("      AND st.stop_id = s.stop_id ");
                    sb.Append("  ) e_stop ");
                    sb.Append("WHERE ");
                    // Picks the one source route. Because each subquery yields one row, the cross
                    // join adds no extra rows.
                    sb.Append("  r.timetable_id = @TimetableId ");
                    sb.Append("  AND r.route_id = @RouteId ");

                    command.CommandText = sb.ToString();

                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    command.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                    command.Parameters.Add(new SQLiteParameter("@NewRouteId", newRouteId));
                    // Both timestamps are local time stored as yyyy/MM/dd HH:mm:ss text.
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // Returns 1 when the source route exists and 0 when it does not.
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
