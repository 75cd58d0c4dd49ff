/*
 * Reads and writes rows of the t_stop_times SQLite table through the SQLiteConnection taken from a
 * BaseConnection. Each method builds its SQL in a StringBuilder, binds every value as a named
 * SQLite parameter, writes the SQL and its parameters to the debug log when Utils.IsWriteDebug is
 * set, and then runs the command. The query methods turn each result row into a TStopTimes through
 * Utils.ConvertToEntity, using the PascalCase column aliases the SQL gives. The write methods
 * stamp updated_datetime, and on insert also created_datetime, with local time as text. No method
 * here opens, closes or disposes the connection or starts a transaction, so the caller keeps
 * control of both.
 */
using GTFSApp.Base;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using System.Text;

namespace GTFSApp.DAO.Table
{
    /// <summary>
    /// T_停車時刻テーブルアクセスクラス
    /// </summary>
    class TStopTimesAccess
    {
        #region メンバ変数

        /// <summary>
        /// DBコネクション
        /// </summary>
        private readonly SQLiteConnection _conn;
        /// <summary>
        /// The logger is named after the declaring type. It carries the SQL dumps when
        /// Utils.IsWriteDebug is set, and Insert, Update and Delete also use it to log the failing
        /// entity.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn">DBコネクション</param>
        public TStopTimesAccess(BaseConnection conn)
        {
            // Only the underlying SQLiteConnection is kept, read once here. If the BaseConnection
            // later switches to a different connection, this instance keeps using the one it read
            // at construction.
            this._conn = conn.Connection;
        }



        /// <summary>
        /// 検索
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="tripId">便ID</param>
        /// <param name="stopId">停留所ID</param>
        /// <returns>T_停留所時刻情報</returns>
        public List<TStopTimes> Select(string timetableId = null, string tripId = null, string stopId = null)
        {
            try
            {
                // 戻り値
                var result = new List<TStopTimes>();

                // Each call creates and disposes its own command, so parameters added here never
                // carry over into another call.
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();

                    sql.Append("SELECT ");
                    // Every column is aliased to a PascalCase name, and those aliases are the
                    // column names the reader passes on to Utils.ConvertToEntity.
                    sql.Append("  timetable_id AS TimetableId ");
                    sql.Append("  , trip_id AS TripId ");
                    sql.Append("  , stop_id AS StopId ");
                    sql.Append("  , stop_sequence AS StopSequence ");
                    sql.Append("  , stop_headsign AS StopHeadsign ");
                    sql.Append("  , arrival_time AS ArrivalTime ");
                    sql.Append("  , departure_time AS DepartureTime ");
                    sql.Append("  , pickup_type AS PickupType ");
                    sql.Append("  , drop_off_type AS DropOffType ");
                    sql.Append("FROM ");
                    sql.Append("  t_stop_times ");

                    // A null filter and an empty-string filter are treated the same, as "no
                    // filter". With no arguments the WHERE clause is left out and every row of the
                    // table is returned, so this method cannot search for rows whose id is empty.
                    if (!string.IsNullOrEmpty(timetableId) ||
                        !string.IsNullOrEmpty(tripId) ||
                        !string.IsNullOrEmpty(stopId))
                    {
                        sql.Append("WHERE ");

                        // 検索条件
                        var where = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            where.Add("  timetable_id = @TimetableId ");
                            command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(tripId))
                        {
                            where.Add("  trip_id = @TripId ");
                            command.Parameters.Add(new SQLiteParameter("@TripId", tripId));
                        }
                        if (!string.IsNullOrEmpty(stopId))
                        {
                            where.Add("  stop_id = @StopId ");
                            command.Parameters.Add(new SQLiteParameter("@StopId", stopId));
                        }

                        // Each fragment ends in a space, so joining them with "AND " gives valid
                        // SQL. For example, timetableId "T1" with stopId "S5" produces "WHERE
                        // timetable_id = @TimetableId AND   stop_id = @StopId ". The trailing
                        // space also keeps the ORDER BY that follows apart from the last
                        // condition.
                        sql.Append(string.Join("AND ", where));
                    }

                    // Rows come back grouped by timetable and then by trip, with each trip's stops
                    // ordered by stop_sequence.
                    sql.Append("ORDER BY timetable_id,trip_id,stop_sequence ");

                    // The command text can be set after the parameters were added, because
                    // parameters are matched by name when the command runs.
                    command.CommandText = sql.ToString();

                    // デバッグ用
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (SQLiteDataReader dr = command.ExecuteReader())
                    {
                        // When nothing matches, the loop never runs and the caller gets an empty
                        // list, never null.
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                var resultItem = new TStopTimes();
                                // A fresh entity is created for each row, so the entries in the
                                // list never share state.
                                Utils.ConvertToEntity(dr, resultItem);
                                result.Add(resultItem);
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
        /// 路線１便時刻表取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="routeId">路線ID</param>
        /// <returns>T_停車時刻情報</returns>
        public List<TStopTimes> SelectRouteOneTrip(string timetableId, string routeId)
        {
            try
            {
                // 戻り値
                var result = new List<TStopTimes>();

                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();

                    // Returns the stop times of a single trip of the given route within the given
                    // timetable. Only six columns are read, so StopHeadsign, PickupType and
                    // DropOffType are left at whatever value a new TStopTimes holds.
                    sql.Append("SELECT ");
                    sql.Append("    TST.timetable_id AS TimetableId ");
                    sql.Append("   ,TST.trip_id AS TripId ");
                    sql.Append("   ,TST.stop_id AS StopId ");
                    sql.Append("   ,TST.stop_sequence AS StopSequence ");
                    sql.Append("   ,TST.arrival_time AS ArrivalTime ");
                    sql.Append("   ,TST.departure_time AS DepartureTime ");
                    sql.Append("FROM t_stop_times TST ");
                    // The subquery picks one trip with LIMIT 1. Because it has no ORDER BY, SQLite
                    // decides which of the route's trips is picked. If the route has no trips in
                    // that timetable, the join yields nothing and the list is empty.
                    sql.Append("INNER JOIN ( ");
                    sql.Append("    SELECT timetable_id, trip_id ");
                    sql.Append("    FROM t_trips ");
                    sql.Append("    WHERE timetable_id = @TimetableId AND route_id = @RouteId ");
                    sql.Append("    LIMIT 1 ");
                    sql.Append(") TT ON TST.timetable_id = TT.timetable_id AND TST.trip_id = TT.trip_id ");
                    // This ORDER BY uses the result aliases rather than the table columns, but it
                    // sorts the same values as Select does.
                    sql.Append("ORDER BY TimetableId,TripId,StopSequence ");

                    // Both values are always bound, because the subquery needs both of them.
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    command.Parameters.Add(new SQLiteParameter("@RouteId", routeId));

                    // sqlを実行
                    command.CommandText = sql.ToString();

                    // デバッグ用
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (SQLiteDataReader dr = command.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                var resultItem = new TStopTimes();
                                Utils.ConvertToEntity(dr, resultItem);
                                result.Add(resultItem);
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
        /// 登録
        /// </summary>
        /// <param name="entity">T_停留所時刻情報</param>
        /// <returns>登録件数</returns>
        public int Insert(TStopTimes entity)
        {
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();

                    // Writes one row containing all nine data columns plus the two timestamps. The
                    // values come from the entity exactly as they are, with no checks on them
                    // here.
                    sql.Append("INSERT ");
                    sql.Append("INTO t_stop_times ");
                    sql.Append("  ( ");
                    sql.Append("      timetable_id ");
                    sql.Append("    , trip_id ");
                    sql.Append("    , stop_id ");
                    sql.Append("    , stop_sequence ");
                    sql.Append("    , stop_headsign ");
                    sql.Append("    , arrival_time ");
                    sql.Append("    , departure_time ");
                    sql.Append("    , pickup_type ");
                    sql.Append("    , drop_off_type ");
                    sql.Append("    , updated_datetime ");
                    sql.Append("    , created_datetime ");
                    sql.Append("  ) ");
                    sql.Append("VALUES ( ");
                    sql.Append("      @TimetableId ");
                    sql.Append("    , @TripId ");
                    sql.Append("    , @StopId ");
                    sql.Append("    , @StopSequence ");
                    sql.Append("    , @StopHeadsign ");
                    sql.Append("    , @ArrivalTime ");
                    sql.Append("    , @DepartureTime ");
                    sql.Append("    , @PickupType ");
                    sql.Append("    , @DropOffType ");
                    sql.Append("    , @UpdatedDatetime ");
                    sql.Append("    , @CreatedDatetime ");
                    sql.Append(") ");

                    // sqlを実行
                    command.CommandText = sql.ToString();
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    command.Parameters.Add(new SQLiteParameter("@TripId", entity.TripId));
                    command.Parameters.Add(new SQLiteParameter("@StopId", entity.StopId));
                    command.Parameters.Add(new SQLiteParameter("@StopSequence", entity.StopSequence));
                    command.Parameters.Add(new SQLiteParameter("@StopHeadsign", entity.StopHeadsign));
                    command.Parameters.Add(new SQLiteParameter("@ArrivalTime", entity.ArrivalTime));
                    command.Parameters.Add(new SQLiteParameter("@DepartureTime", entity.DepartureTime));
                    command.Parameters.Add(new SQLiteParameter("@PickupType", entity.PickupType));
                    command.Parameters.Add(new SQLiteParameter("@DropOffType", entity.DropOffType));
                    // DateTime.Now is read separately for the two stamps, so updated_datetime and
                    // created_datetime can differ if the clock passes a second boundary between
                    // the two calls. In a .NET custom format, "/" is the current culture's date
                    // separator, so the stored text follows the culture the program runs under.
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    // デバッグ用
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // Returns the number of rows inserted, which is 1 when the insert succeeds.
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The entity's field values are logged before the exception is passed on, so the
                // row that failed can be identified from the log.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }

        /// <summary>
        /// 登録(時刻表コピー用)
        /// </summary>
        /// <param name="fromTimetableId">コピー元時刻表ID</param>
        /// <param name="toTimetableId">コピー先時刻表ID</param>
        /// <returns>登録件数</returns>
        public int Copy(string fromTimetableId, string toTimetableId)
        {
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {

                    var sql = new StringBuilder();

                    // INSERT ... SELECT copies every row of the source timetable into the target
                    // timetable in one statement. Trip, stop, sequence, headsign, times, pickup
                    // and drop-off values are copied unchanged, and fresh timestamps are added. If
                    // the source timetable has no rows, nothing is inserted and 0 is returned.
                    sql.Append("INSERT ");
                    sql.Append("INTO t_stop_times ");
                    sql.Append("  ( ");
                    sql.Append("      timetable_id ");
                    sql.Append("    , trip_id ");
                    sql.Append("    , stop_id ");
                    sql.Append("    , stop_sequence ");
                    sql.Append("    , stop_headsign ");
                    sql.Append("    , arrival_time ");
                    sql.Append("    , departure_time ");
                    sql.Append("    , pickup_type ");
                    sql.Append("    , drop_off_type ");
                    sql.Append("    , updated_datetime ");
                    sql.Append("    , created_datetime ");
                    sql.Append("  ) ");
                    sql.Append("SELECT ");
                    // The target id is a constant in the select list, so every copied row gets it
                    // in place of the source timetable_id.
                    sql.Append("      @ToTimetableId ");
                    sql.Append("    , trip_id ");
                    sql.Append("    , stop_id ");
                    sql.Append("    , stop_sequence ");
                    sql.Append("    , stop_headsign ");
                    sql.Append("    , arrival_time ");
                    sql.Append("    , departure_time ");
                    sql.Append("    , pickup_type ");
                    sql.Append("    , drop_off_type ");
                    sql.Append("    , @UpdatedDatetime ");
                    sql.Append("    , @CreatedDatetime ");
                    sql.Append("FROM ");
                    sql.Append("  t_stop_times ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @FromTimetableId ");

                    // sqlを実行
                    command.CommandText = sql.ToString();
                    // The parameters are added in a different order than they appear in the SQL.
                    // This works because they are bound by name.
                    command.Parameters.Add(new SQLiteParameter("@ToTimetableId", toTimetableId));
                    // Each timestamp parameter is evaluated once for the whole statement, so all
                    // copied rows share the same stamps. For example, copying 120 rows from "A" to
                    // "B" returns 120, and all 120 new rows carry identical created_datetime
                    // values.
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));

                    // デバッグ用
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // The return value is the number of rows copied, which equals the number of
                    // rows the source timetable had when the statement ran.
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="entity">T_停留所時刻情報</param>
        /// <returns>更新件数</returns>
        public int Update(TStopTimes entity)
        {
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();

                    // Only arrival_time, stop_headsign, departure_time and updated_datetime are
                    // changed. pickup_type, drop_off_type and created_datetime keep their stored
                    // values, even when the entity holds different ones.
                    sql.Append("UPDATE t_stop_times ");
                    sql.Append("SET ");
                    sql.Append("  arrival_time = @ArrivalTime ");
                    sql.Append("  , stop_headsign = @StopHeadsign ");
                    sql.Append("  , departure_time = @DepartureTime ");
                    sql.Append("  , updated_datetime = @UpdatedDatetime ");
                    sql.Append("WHERE ");
                    // The row is found by all four of timetable_id, trip_id, stop_id and
                    // stop_sequence. Changing any of these in the entity points the update at a
                    // different row instead of changing the key of the existing one.
                    sql.Append("  timetable_id = @TimetableId ");
                    sql.Append("  AND trip_id = @TripId ");
                    sql.Append("  AND stop_id = @StopId ");
                    sql.Append("  AND stop_sequence = @StopSequence ");

                    // sqlを実行
                    command.CommandText = sql.ToString();
                    // The key parameters come from the entity passed in, so it must carry the
                    // stored key values of the row to update.
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    command.Parameters.Add(new SQLiteParameter("@TripId", entity.TripId));
                    command.Parameters.Add(new SQLiteParameter("@StopId", entity.StopId));
                    command.Parameters.Add(new SQLiteParameter("@StopSequence", entity.StopSequence));
                    command.Parameters.Add(new SQLiteParameter("@StopHeadsign", entity.StopHeadsign));
                    command.Parameters.Add(new SQLiteParameter("@ArrivalTime", entity.ArrivalTime));
                    command.Parameters.Add(new SQLiteParameter("@DepartureTime", entity.DepartureTime));
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    // デバッグ用
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // Returns 0, without throwing, when no row has that key, so callers that need
                    // to know whether the row existed must check the count.
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The entity is logged before the exception is passed on, so the key and values
                // that failed can be seen in the log.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="entity">T_停留所時刻情報</param>
        /// <returns>削除件数</returns>
        public int Delete(TStopTimes entity)
        {
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();

                    // Deletes the rows that match all four key columns. The entity's headsign,
                    // times, pickup and drop-off values play no part in the match.
                    sql.Append("DELETE ");
                    sql.Append("FROM ");
                    sql.Append("  t_stop_times ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    sql.Append("  AND trip_id = @TripId ");
                    sql.Append("  AND stop_id = @StopId ");
                    sql.Append("  AND stop_sequence = @StopSequence ");

                    // sqlを実行
                    command.CommandText = sql.ToString();
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    command.Parameters.Add(new SQLiteParameter("@TripId", entity.TripId));
                    command.Parameters.Add(new SQLiteParameter("@StopId", entity.StopId));
                    command.Parameters.Add(new SQLiteParameter("@StopSequence", entity.StopSequence));

                    // デバッグ用
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // Returns the number of rows removed, or 0 when no row had that key, without
                    // throwing.
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // As in Insert and Update, the entity is logged before the exception is passed on.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }


        /// <summary>
        /// 検索(時刻表マルチエクスポート用)
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="tripId">便ID</param>
        /// <param name="stopId">停留所ID</param>
        /// <returns>T_停留所時刻情報</returns>
        public List<TStopTimes> SelectForMultiExport(string timetableId = null, string tripId = null, string stopId = null)
        {
            try
            {
                // 戻り値
                var result = new List<TStopTimes>();

                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();

                    sql.Append("SELECT ");
                    sql.Append("  timetable_id AS TimetableId ");
                    // Trip and stop ids are suffixed with "__" and the timetable id so that they
                    // stay distinct when several timetables are exported together. For example,
                    // trip_id "T1" in timetable "2" becomes "T1__2". A null or empty id comes out
                    // as '' instead of a bare "__2".
                    sql.Append("  , CASE WHEN trip_id IS NULL OR trip_id = '' THEN '' ");
                    sql.Append("    ELSE trip_id || '__' || timetable_id END AS TripId ");
                    sql.Append("  , CASE WHEN stop_id IS NULL OR stop_id = '' THEN '' ");
                    sql.Append("    ELSE stop_id || '__' || timetable_id END AS StopId ");
                    sql.Append("  , stop_sequence AS StopSequence ");
                    sql.Append("  , stop_headsign AS StopHeadsign ");
                    sql.Append("  , arrival_time AS ArrivalTime ");
                    sql.Append("  , departure_time AS DepartureTime ");
                    sql.Append("FROM ");
                    sql.Append("  t_stop_times ");

                    // The filters compare the raw trip_id and stop_id columns, not the suffixed
                    // values, so callers pass ids exactly as they are stored. Null and empty
                    // filters are left out, as in Select.
                    if (!string.IsNullOrEmpty(timetableId) ||
                        !string.IsNullOrEmpty(tripId) ||
                        !string.IsNullOrEmpty(stopId))
                    {
                        sql.Append("WHERE ");

                        // 検索条件
                        var where = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            where.Add("  timetable_id = @TimetableId ");
                            command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(tripId))
                        {
                            where.Add("  trip_id = @TripId ");
                            command.Parameters.Add(new SQLiteParameter("@TripId", tripId));
                        }
                        if (!string.IsNullOrEmpty(stopId))
                        {
                            where.Add("  stop_id = @StopId ");
                            command.Parameters.Add(new SQLiteParameter("@StopId", stopId));
                        }

                        // Fragments are joined with "AND " here too, and each fragment's trailing
                        // space keeps the clause valid.
                        sql.Append(string.Join("AND ", where));
                    }

                    // Sorting uses the raw trip_id column, so rows come out in the same order
                    // Select would return them, only with the suffixed ids.
                    sql.Append("ORDER BY timetable_id,trip_id,stop_sequence ");

                    command.CommandText = sql.ToString();

                    // デバッグ用
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (SQLiteDataReader dr = command.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                var resultItem = new TStopTimes();
                                // PickupType and DropOffType are not selected by this query, so
                                // they stay at their defaults in the exported entities.
                                Utils.ConvertToEntity(dr, resultItem);
                                result.Add(resultItem);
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
