/*
 * Reads and writes rows of the SQLite table t_fare_rules, where each row ties a timetable ID to a
 * fare ID, a route ID and an origin and destination ID. Every method borrows the connection given
 * to the constructor, builds one parameterized SQL statement in a StringBuilder, logs the SQL and
 * its parameters when Utils.IsWriteDebug is set, and runs it on a command that is disposed
 * afterwards. Reads turn each result row into a TFareRules through Utils.ConvertToEntity, while
 * writes return the affected row count from ExecuteNonQuery. Insert and both copy methods stamp
 * both timestamps, and Update stamps only updated_datetime, as local time text in yyyy/MM/dd
 * HH:mm:ss form. No single key column is used: Update and Delete(TFareRules) find a row by
 * matching all five ID columns.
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
using System.Windows.Forms;

namespace GTFSApp.DAO.Table
{
    /// <summary>
    /// Data-access class for t_fare_rules that keeps no row data between calls; its only state is
    /// the borrowed connection and the logger.
    /// </summary>
    class TFareRulesAccess
    {
        /// <summary>
        /// Taken from the BaseConnection; the methods here never open, close or dispose it, so the
        /// connection's lifetime belongs to the caller.
        /// </summary>
        readonly SQLiteConnection _conn;

        /// <summary>
        /// log4net logger named after this class; it receives the SQL debug output and, when
        /// Insert, Update or Delete(TFareRules) fails, the entity involved.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TFareRulesAccess(BaseConnection conn)
        {
            // Only the underlying SQLiteConnection is kept; the BaseConnection itself is not
            // stored.
            _conn = conn.Connection;
        }

        /// <summary>
        /// 指定した時刻表IDの情報でt_fare_rulesマスタテーブルよりデータを取得する
        /// </summary>
        /// <returns>取得情報</returns>
        public List<TFareRules> Select(
            string timetableId = null,
            string fareId = null,
            string routeId = null,
            string originId= null,
            string destinationId = null)
        {
            // All five filters are optional and combine with AND. A null or empty argument drops
            // that filter, so a call with no arguments returns every row of the table, and a
            // filter can't be used to ask for rows whose column is empty.
            try
            {
                // The list is returned empty, never null, when nothing matches.
                List<TFareRules> results = new List<TFareRules>();

                // A fresh command on each call means parameters from one query never carry into
                // another.
                using (SQLiteCommand comm = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();

                    // The aliases use the same spelling as the TFareRules properties used
                    // elsewhere in this class, such as entity.TimetableId, and the reader rows are
                    // handed to Utils.ConvertToEntity with these column names.
                    sql.Append("SELECT ");
                    sql.Append("  timetable_id AS TimetableId ");
                    sql.Append("  , fare_id AS FareId ");
                    sql.Append("  , route_id AS RouteId ");
                    sql.Append("  , origin_id AS OriginId ");
                    sql.Append("  , destination_id AS DestinationId ");
                    sql.Append("FROM ");
                    sql.Append("  t_fare_rules ");

                    // WHERE is added only when at least one filter is present; without this guard
                    // an empty condition list would leave a bare WHERE at the end and the
                    // statement would not parse.
                    if (
                        !string.IsNullOrEmpty(timetableId) ||
                        !string.IsNullOrEmpty(fareId) ||
                        !string.IsNullOrEmpty(routeId) ||
                        !string.IsNullOrEmpty(originId) ||
                        !string.IsNullOrEmpty(destinationId)
                    )
                    {
                        sql.Append("WHERE ");
                        // Each present filter adds its condition text and its parameter together,
                        // so the placeholders in the SQL and the bound parameters stay in step.
                        List<string> conditions = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            conditions.Add("  timetable_id = @TimetableId ");
                            comm.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                            
                        if (!string.IsNullOrEmpty(fareId))
                        {
                            conditions.Add("  fare_id = @FareId ");
                            comm.Parameters.Add(new SQLiteParameter("@FareId", fareId));
                        }
                            
                        if (!string.IsNullOrEmpty(routeId))
                        {
                            conditions.Add("  route_id = @RouteId ");
                            comm.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                        }
                            
                        if (!string.IsNullOrEmpty(originId))
                        {
                            conditions.Add("  origin_id = @OriginId ");
                            comm.Parameters.Add(new SQLiteParameter("@OriginId", originId));
                        }
                            
                        if (!string.IsNullOrEmpty(destinationId))
                        {
                            conditions.Add("  destination_id = @DestinationId ");
                            comm.Parameters.Add(new SQLiteParameter("@DestinationId", destinationId));
                        }
                            
                        // Joining with "AND " works because every condition ends in a space; for
                        // example timetableId "T1" with routeId "R1" gives "WHERE   timetable_id =
                        // @TimetableId AND   route_id = @RouteId ". A single condition gets no AND
                        // at all.
                        sql.Append(string.Join("AND ", conditions));
                    }

                    comm.CommandText = sql.ToString();

                    // The SQL and then its bound parameters are logged before the statement runs,
                    // so a statement that fails still shows up in the debug log.
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(comm));
                    }

                    using (SQLiteDataReader reader = comm.ExecuteReader())
                    {
                        // 取得した値をリストに格納
                        if (reader.HasRows)
                        {
                            // One entity per row, in whatever order SQLite returns them, since the
                            // query has no ORDER BY.
                            while (reader.Read())
                            {
                                // wk is passed to Utils.ConvertToEntity and then added, so each
                                // row gets its own instance.
                                TFareRules wk = new TFareRules();

                                Utils.ConvertToEntity(reader, wk);

                                results.Add(wk);
                            }
                        }
                    }
                }

                return results;
            }
            catch (Exception ex)
            {
                // Any database error goes on to the caller; apart from the debug output nothing is
                // logged here.
                throw ex;
            }
        }

        /// <summary>
        /// 指定した時刻表IDの情報でt_fare_rulesマスタテーブルより
        /// 運賃区間データの件数を取得する
        /// </summary>
        /// <returns>取得情報</returns>
        public int SelectCountSectionFare(string timetableId, string routeId = null)
        {
            // Counts the rows of one timetable that have both an origin and a destination, as
            // opposed to rules whose origin or destination is empty; a non-empty routeId narrows
            // the count to that route.
            try
            {
                int result = 0;

                using (SQLiteCommand comm = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();

                    sql.Append("SELECT ");;
                    sql.Append("  COUNT(timetable_id) AS Cnt ");
                    sql.Append("FROM ");
                    sql.Append("  t_fare_rules ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    // Under SQL comparison rules a NULL origin_id or destination_id makes the !=
                    // test unknown, so such rows are left out just like empty-string ones.
                    // Example: rows with (O1, D1), (O1, '') and (NULL, D2) in the timetable count
                    // as 1.
                    sql.Append("  AND origin_id != '' ");
                    sql.Append("  AND destination_id != '' ");

                    // The route parameter is added before @TimetableId; the order of
                    // Parameters.Add doesn't matter because parameters are matched by name.
                    if (!string.IsNullOrEmpty(routeId))
                    {
                        sql.Append("  AND route_id = @RouteId ");
                        comm.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                    }

                    // timetableId is always bound, even when null or empty; it is not checked
                    // here.
                    comm.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));

                    comm.CommandText = sql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(comm));
                    }

                    using (SQLiteDataReader reader = comm.ExecuteReader())
                    {
                        // 取得した値をリストに格納
                        if (reader.HasRows)
                        {
                            // COUNT yields exactly one row even when nothing matches, so the value
                            // is normally read here; the HasRows check leaves 0 as the fallback.
                            if(reader.Read())
                            {
                                // The count is read through its text form and int.Parse; a count
                                // above int.MaxValue would make Parse throw.
                                result = int.Parse(reader["Cnt"].ToString());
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
        /// 指定された情報でt_fare_rulesマスタテーブルにデータを登録する
        /// </summary>
        public int Insert(TFareRules entity)
        {
            // Adds one row from entity and returns the number of rows inserted, 1 on success. No
            // existence check is made, so whether a duplicate is rejected is up to the table's own
            // constraints.
            try
            {
                using (SQLiteCommand comm = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();

                    sql.Append("INSERT ");
                    sql.Append("INTO t_fare_rules ");
                    sql.Append("  ( ");
                    sql.Append("      timetable_id ");
                    sql.Append("    , fare_id ");
                    sql.Append("    , route_id ");
                    sql.Append("    , origin_id ");
                    sql.Append("    , destination_id ");
                    sql.Append("    , updated_datetime ");
                    sql.Append("    , created_datetime ");
                    sql.Append("  ) ");
                    sql.Append("VALUES ( ");
                    sql.Append("      @TimetableId ");
                    sql.Append("    , @FareId ");
                    sql.Append("    , @RouteId ");
                    sql.Append("    , @OriginId ");
                    sql.Append("    , @DestinationId ");
                    sql.Append("    , @UpdatedDatetime ");
                    sql.Append("    , @CreatedDatetime ");
                    sql.Append(") ");

                    comm.CommandText = sql.ToString();

                    // All five ID values are bound as given, including null or empty ones; nothing
                    // is validated here.
                    comm.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    comm.Parameters.Add(new SQLiteParameter("@FareId", entity.FareId));
                    comm.Parameters.Add(new SQLiteParameter("@RouteId", entity.RouteId));
                    comm.Parameters.Add(new SQLiteParameter("@OriginId", entity.OriginId));
                    comm.Parameters.Add(new SQLiteParameter("@DestinationId", entity.DestinationId));

                    // Both timestamps come from the local clock at this point, so any values set
                    // on the entity play no part. The format has fixed width and runs from year
                    // down to second, so the text sorts in time order.
                    comm.Parameters.Add(new SQLiteParameter("@UpdatedDatetime",
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    comm.Parameters.Add(new SQLiteParameter("@CreatedDatetime",
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(comm));
                    }

                    return comm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The entity is logged before the rethrow so that the failing values show up in
                // the error log.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }

        /// <summary>
        /// 指定された情報でt_fare_rulesマスタテーブルにデータをコピーする
        /// </summary>
        public int Copy(string fromTimetableId, string toTimetableId)
        {
            // Duplicates every row of fromTimetableId under toTimetableId in one INSERT ...
            // SELECT, keeping fare, route, origin and destination and giving the copies fresh
            // timestamps. Returns the number of rows copied, 0 if the source timetable has no
            // rules. Rows already under toTimetableId are not removed first.
            try
            {
                using (SQLiteCommand comm = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();

                    sql.Append("INSERT ");
                    sql.Append("INTO t_fare_rules ");
                    // This column list matches Insert and the other Copy, so a column added to the
                    // table has to be added to all three statements.
                    sql.Append("  ( ");
                    sql.Append("      timetable_id ");
                    sql.Append("    , fare_id ");
                    sql.Append("    , route_id ");
                    sql.Append("    , origin_id ");
                    sql.Append("    , destination_id ");
                    sql.Append("    , updated_datetime ");
                    sql.Append("    , created_datetime ");
                    sql.Append("  ) ");
                    sql.Append("SELECT ");
                    // The target ID is a bound parameter in the select list, so every copied row
                    // gets the same constant value.
                    sql.Append("      @ToTimetableId ");
                    sql.Append("    , fare_id ");
                    sql.Append("    , route_id ");
                    sql.Append("    , origin_id ");
                    sql.Append("    , destination_id ");
                    sql.Append("    , @UpdatedDatetime ");
                    sql.Append("    , @CreatedDatetime ");
                    sql.Append("FROM ");
                    sql.Append("  t_fare_rules ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @FromTimetableId ");

                    comm.CommandText = sql.ToString();

                    comm.Parameters.Add(new SQLiteParameter("@ToTimetableId", toTimetableId));
                    comm.Parameters.Add(new SQLiteParameter("@UpdatedDatetime",
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    comm.Parameters.Add(new SQLiteParameter("@CreatedDatetime",
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    comm.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(comm));
                    }

                    return comm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        ///  指定された情報をもとに、新規路線コードで登録する
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="routeId"></param>
        /// <param name="newRouteId"></param>
        /// <returns></returns>
        public int Copy(string timetableId, string routeId, string newRouteId)
        {
            // Within one timetable, clones every rule of routeId as a rule of newRouteId and
            // leaves the originals in place. Example: rows (T1, F1, R1, O1, D1) and (T1, F2, R1,
            // O2, D2) with newRouteId R9 add (T1, F1, R9, O1, D1) and (T1, F2, R9, O2, D2), and
            // the return value is 2.
            try
            {
                using (SQLiteCommand comm = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();

                    sql.Append("INSERT ");
                    sql.Append("INTO t_fare_rules( ");
                    sql.Append("  timetable_id ");
                    sql.Append("  , fare_id ");
                    sql.Append("  , route_id ");
                    sql.Append("  , origin_id ");
                    sql.Append("  , destination_id ");
                    sql.Append("  , updated_datetime ");
                    sql.Append("  , created_datetime ");
                    sql.Append(") ");
                    sql.Append("SELECT ");
                    sql.Append("  fr.timetable_id ");
                    sql.Append("  , fr.fare_id ");
                    // Only route_id is replaced; timetable_id comes from the source row, which the
                    // WHERE clause limits to @TimetableId.
                    sql.Append("  , @NewRouteId ");
                    sql.Append("  , fr.origin_id ");
                    sql.Append("  , fr.destination_id ");
                    sql.Append("  , @UpdatedDatetime ");
                    sql.Append("  , @CreatedDatetime ");
                    sql.Append("FROM ");
                    sql.Append("  t_fare_rules fr ");
                    sql.Append("WHERE ");
                    sql.Append("  fr.timetable_id = @TimetableId ");
                    sql.Append("  AND fr.route_id = @RouteId ");

                    comm.CommandText = sql.ToString();

                    comm.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    comm.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                    comm.Parameters.Add(new SQLiteParameter("@NewRouteId", newRouteId));
                    comm.Parameters.Add(new SQLiteParameter("@UpdatedDatetime",
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    comm.Parameters.Add(new SQLiteParameter("@CreatedDatetime",
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(comm));
                    }

                    return comm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 指定された情報でt_fare_rulesマスタテーブルを更新する
        /// </summary>
        /// <param name="src"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int Update(TFareRules src, TFareRules entity)
        {
            // src holds the row's current values and entity the new ones. The row is found by
            // matching all five columns of src, so src must hold what is stored, not what was
            // edited. Returns the number of rows changed, 0 if no row matches.
            try
            {
                using (SQLiteCommand comm = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();

                    sql.Append("UPDATE t_fare_rules ");
                    sql.Append("SET ");
                    // The SET list writes the fare, route and zones taken from entity.
                    sql.Append("  fare_id = @FareId ");
                    sql.Append("  , route_id = @RouteId ");
                    sql.Append("  , origin_id = @OriginId ");
                    sql.Append("  , destination_id = @DestinationId ");
                    // created_datetime is not in the SET list, so it keeps its original value.
                    sql.Append("  , updated_datetime = @UpdatedDatetime ");
                    sql.Append("WHERE ");
                    // entity.TimetableId is never read, so an update can't move a rule to another
                    // timetable.
                    sql.Append("  timetable_id = @SrcTimetableId ");
                    sql.Append("  AND route_id = @SrcRouteId ");
                    sql.Append("  AND fare_id = @SrcFareId ");
                    sql.Append("  AND origin_id = @SrcOriginId ");
                    // Because every column must match, two identical rows would both be updated
                    // together.
                    sql.Append("  AND destination_id = @SrcDestinationId ");

                    comm.CommandText = sql.ToString();

                    comm.Parameters.Add(new SQLiteParameter("@FareId", entity.FareId));
                    comm.Parameters.Add(new SQLiteParameter("@RouteId", entity.RouteId));
                    comm.Parameters.Add(new SQLiteParameter("@OriginId", entity.OriginId));
                    comm.Parameters.Add(new SQLiteParameter("@DestinationId", entity.DestinationId));

                    comm.Parameters.Add(new SQLiteParameter("@SrcTimetableId", src.TimetableId));
                    comm.Parameters.Add(new SQLiteParameter("@SrcFareId", src.FareId));
                    comm.Parameters.Add(new SQLiteParameter("@SrcRouteId", src.RouteId));
                    comm.Parameters.Add(new SQLiteParameter("@SrcOriginId", src.OriginId));
                    comm.Parameters.Add(new SQLiteParameter("@SrcDestinationId", src.DestinationId));

                    comm.Parameters.Add(new SQLiteParameter("@UpdatedDatetime",
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(comm));
                    }

                    return comm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Only the new values are logged on failure, not src.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }

        }

        /// <summary>
        /// 指定した情報のデータをt_fare_rulesマスタテーブルから削除する
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int Delete(TFareRules entity)
        {
            // Removes the rows whose five ID columns all equal those of entity. Returns the number
            // deleted: 0 if none matched, more than 1 if identical rows exist.
            try
            {
                using (SQLiteCommand comm = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();

                    sql.Append("DELETE ");
                    sql.Append("FROM ");
                    sql.Append("  t_fare_rules ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    sql.Append("  AND route_id = @RouteId ");
                    sql.Append("  AND fare_id = @FareId ");
                    sql.Append("  AND origin_id = @OriginId ");
                    sql.Append("  AND destination_id = @DestinationId ");

                    comm.CommandText = sql.ToString();

                    comm.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    comm.Parameters.Add(new SQLiteParameter("@FareId", entity.FareId));
                    comm.Parameters.Add(new SQLiteParameter("@RouteId", entity.RouteId));
                    comm.Parameters.Add(new SQLiteParameter("@OriginId", entity.OriginId));
                    comm.Parameters.Add(new SQLiteParameter("@DestinationId", entity.DestinationId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(comm));
                    }

                    return comm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // As in Insert, the entity is logged before the error is rethrown.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }

        /// <summary>
        /// 指定した情報のデータをt_fare_rulesマスタテーブルから削除する
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="routeId"></param>
        /// <returns></returns>
        public int Delete(string timetableId, string routeId = null)
        {
            // Bulk delete: with routeId null or empty every rule of the timetable is removed,
            // otherwise only that route's rules in it. Returns the number of rows removed.
            try
            {
                using (SQLiteCommand comm = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();

                    sql.Append("DELETE ");
                    sql.Append("FROM ");
                    sql.Append("  t_fare_rules ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");

                    if (!String.IsNullOrEmpty(routeId))
                    {
                        // This fragment has no trailing space, so it has to stay the last text
                        // appended to the statement.
                        sql.Append("  AND route_id = @RouteId");
                        comm.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                    }

                    comm.CommandText = sql.ToString();

                    comm.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(comm));
                    }

                    return comm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// t_fare_rulesマスタテーブルから取得する
        /// （一括エクスポート用　ID合成）
        /// </summary>
        /// <returns>取得情報</returns>
        public List<TFareRules> SelectForMultiExport(
            string timetableId = null,
            string fareId = null,
            string routeId = null,
            string originId = null,
            string destinationId = null)
        {
            // Filters like Select, but each non-empty fare, route, origin and destination ID comes
            // back with "__" and the row's timetable ID appended, so equal IDs from different
            // timetables become distinct values.
            try
            {
                List<TFareRules> results = new List<TFareRules>();

                using (SQLiteCommand comm = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();

                    sql.Append("SELECT ");
                    // The timetable ID itself is returned unchanged.
                    sql.Append("  timetable_id AS TimetableId ");
                    // Example: fare_id F1 in timetable T2 becomes F1__T2, while a NULL or empty
                    // fare_id becomes '' rather than "__T2", so a missing reference stays empty.
                    sql.Append("  , CASE WHEN fare_id IS NULL OR fare_id = '' THEN '' ");
                    sql.Append("    ELSE fare_id || '__' || timetable_id END AS FareId ");

                    sql.Append("  , CASE WHEN route_id IS NULL OR route_id = '' THEN '' ");
                    sql.Append("    ELSE route_id || '__' || timetable_id END AS RouteId ");

                    sql.Append("  , CASE WHEN origin_id IS NULL OR origin_id = '' THEN '' ");
                    sql.Append("    ELSE origin_id || '__' || timetable_id END AS OriginId ");

                    sql.Append("  , CASE WHEN destination_id IS NULL OR destination_id = '' THEN '' ");
                    sql.Append("    ELSE destination_id || '__' || timetable_id END AS DestinationId ");

                    sql.Append("FROM ");
                    sql.Append("  t_fare_rules ");

                    // The filters compare the stored columns without the suffix, so callers pass
                    // plain IDs such as F1, not F1__T2.
                    if (
                        !string.IsNullOrEmpty(timetableId) ||
                        !string.IsNullOrEmpty(fareId) ||
                        !string.IsNullOrEmpty(routeId) ||
                        !string.IsNullOrEmpty(originId) ||
                        !string.IsNullOrEmpty(destinationId)
                    )
                    {
                        sql.Append("WHERE ");
                        List<string> conditions = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            conditions.Add("  timetable_id = @TimetableId ");
                            comm.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }

                        if (!string.IsNullOrEmpty(fareId))
                        {
                            conditions.Add("  fare_id = @FareId ");
                            comm.Parameters.Add(new SQLiteParameter("@FareId", fareId));
                        }

                        if (!string.IsNullOrEmpty(routeId))
                        {
                            conditions.Add("  route_id = @RouteId ");
                            comm.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                        }

                        if (!string.IsNullOrEmpty(originId))
                        {
                            conditions.Add("  origin_id = @OriginId ");
                            comm.Parameters.Add(new SQLiteParameter("@OriginId", originId));
                        }

                        if (!string.IsNullOrEmpty(destinationId))
                        {
                            conditions.Add("  destination_id = @DestinationId ");
                            comm.Parameters.Add(new SQLiteParameter("@DestinationId", destinationId));
                        }

                        sql.Append(string.Join("AND ", conditions));
                    }

                    comm.CommandText = sql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(comm));
                    }

                    // Rows are read as in Select: one entity per row, in no set order.
                    using (SQLiteDataReader reader = comm.ExecuteReader())
                    {
                        // 取得した値をリストに格納
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TFareRules wk = new TFareRules();

                                // The suffixed values fill FareId, RouteId, OriginId and
                                // DestinationId, so these entities don't hold the stored IDs;
                                // passed to Update or Delete(TFareRules), they would normally
                                // match no row.
                                Utils.ConvertToEntity(reader, wk);

                                results.Add(wk);
                            }
                        }
                    }
                }

                return results;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
