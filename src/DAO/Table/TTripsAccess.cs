/*
 * Reads and writes rows of the SQLite table t_trips and maps each row to or from a TTrips entity.
 * Every method builds its SQL text with a StringBuilder and binds values as named SQLiteParameter
 * objects. When Utils.IsWriteDebug is set, it logs the SQL and its parameters. It then runs the
 * statement on a command created from the single connection taken in the constructor. The select
 * methods fill a new list through Utils.ConvertToEntity. Insert, copy, update and delete return
 * the affected-row count from ExecuteNonQuery and stamp updated_datetime, plus created_datetime on
 * insert and copy, with the current local time.
 */
using GTFSApp.Base;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using System.Text;

namespace GTFSApp.DAO.Table
{
    /// <summary>
    /// 便情報データのアクセスクラス
    /// </summary>
    internal class TTripsAccess
    {
        #region プロパティ

        /// <summary>
        /// SQLite接続オブジェクト
        /// </summary>
        private readonly SQLiteConnection _conn;

        /// <summary>
        /// ログ出力用クラス
        /// </summary>
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn"></param>
        public TTripsAccess(BaseConnection conn)
        {
            // Only the underlying SQLiteConnection is kept, and no method here opens, closes or
            // disposes it, so the caller must keep the BaseConnection open for as long as this
            // object is used.
            this._conn = conn.Connection;
        }
        #endregion

        #region public メソッド

        /// <summary>
        /// PKを条件にレコードを取得
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="tripId"></param>
        /// <param name="routeId"></param>
        /// <returns></returns>
        public List<TTrips> Select(
            string timetableId = null,
            string tripId = null,
            string routeId = null
            )
        {
            // Errors from building or running the query are rethrown to the caller without being
            // logged, unlike in Insert, Update and Delete.
            try
            {
                // 返却用のリスト
                List<TTrips> resultList = new List<TTrips>();

                // The command is disposed at the end of this using block, but the shared
                // connection stays open for later calls.
                using (var cmd = this._conn.CreateCommand())
                {
                    // SQL文
                    var sql = new StringBuilder();
                    // Each column is aliased to the TTrips property name that Insert reads
                    // (TimetableId, TripId and so on), and these aliases are the column names the
                    // reader hands to Utils.ConvertToEntity.
                    sql.Append("SELECT ");
                    sql.Append("  timetable_id AS TimetableId ");
                    sql.Append("  , trip_id AS TripId ");
                    sql.Append("  , trip_headsign AS TripHeadsign ");
                    sql.Append("  , route_id AS RouteId ");
                    sql.Append("  , direction_id AS DirectionId ");
                    sql.Append("  , block_id AS BlockId ");
                    sql.Append("  , shape_id AS ShapeId ");
                    sql.Append("  , service_id AS ServiceId ");
                    sql.Append("  , jp_pattern_id AS JpPatternId ");
                    sql.Append("FROM ");
                    sql.Append("  t_trips ");

                    // WHERE条件
                    if (!string.IsNullOrEmpty(timetableId)
                        || !string.IsNullOrEmpty(tripId)
                        || !string.IsNullOrEmpty(routeId))
                    {
                        // A filter is added only for an argument that is neither null nor empty,
                        // and when all three are empty no WHERE clause is written, so the whole
                        // table is returned.
                        sql.Append("WHERE ");
                        var wheres = new List<string>();

                        // Each filter adds its condition text and its parameter together, so every
                        // placeholder in the final SQL has a bound value.
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            wheres.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }

                        if (!string.IsNullOrEmpty(tripId))
                        {
                            wheres.Add("  trip_id = @TripId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TripId", tripId));
                        }

                        if (!string.IsNullOrEmpty(routeId))
                        {
                            wheres.Add("  route_id = @RouteId ");
                            cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                        }
                        // The conditions are joined with AND. For timetableId "1" and routeId "R2"
                        // with no tripId, the clause becomes "  timetable_id = @TimetableId AND
                        // route_id = @RouteId ", and the spaces around each piece keep the
                        // keywords apart.
                        sql.Append(string.Join("AND ", wheres));
                    }

                    // No ORDER BY is added, so rows come back in whatever order SQLite produces
                    // them.
                    cmd.CommandText = sql.ToString();

                    // The SQL text and the bound parameter values are written at Debug level only
                    // when this flag is set, and the query runs the same way in either case.
                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        // When nothing matches, the loop is skipped and an empty list is returned
                        // rather than null.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // A new TTrips is created for every row, so the list never holds
                                // one instance twice.
                                var entity = new TTrips();
                                Utils.ConvertToEntity(reader, entity);
                                resultList.Add(entity);
                            }
                        }
                    }
                }
                // The list is fully built before it is returned, and the reader and command are
                // already closed by then.
                return resultList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PKを条件にレコードを取得
        /// stop_timesのarrival_time == "dummy" のレコードを除く
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="tripId"></param>
        /// <param name="routeId"></param>
        /// <returns></returns>
        public List<TTrips> SelectExceptStopTimesDummy(
            string timetableId = null,
            string tripId = null,
            string routeId = null
            )
        {
            try
            {
                // 返却用のリスト
                List<TTrips> resultList = new List<TTrips>();

                using (var cmd = this._conn.CreateCommand())
                {
                    // SQL文
                    var sql = new StringBuilder();
                    sql.Append("SELECT ");
                    sql.Append("  timetable_id AS TimetableId ");
                    sql.Append("  , trip_id AS TripId ");
                    sql.Append("  , trip_headsign AS TripHeadsign ");
                    sql.Append("  , route_id AS RouteId ");
                    sql.Append("  , direction_id AS DirectionId ");
                    sql.Append("  , block_id AS BlockId ");
                    sql.Append("  , shape_id AS ShapeId ");
                    sql.Append("  , service_id AS ServiceId ");
                    sql.Append("  , jp_pattern_id AS JpPatternId ");
                    sql.Append("FROM ");
                    sql.Append("  t_trips ");

                    // This WHERE clause is always present. It drops every trip that has at least
                    // one t_stop_times row whose arrival_time is the text "dummy", and the
                    // optional filters are appended after it with AND.
                    sql.Append("WHERE ");
                    sql.Append("  trip_id NOT IN ( ");
                    // The subquery matches on trip_id alone and does not look at timetable_id.
                    sql.Append("    SELECT DISTINCT trip_id ");
                    sql.Append("    FROM t_stop_times ");
                    // In SQLite, == is the same equality operator as =.
                    sql.Append("    WHERE arrival_time == @StopTimesDummy ");
                    sql.Append("  ) ");

                    if (!string.IsNullOrEmpty(timetableId)
                        || !string.IsNullOrEmpty(tripId)
                        || !string.IsNullOrEmpty(routeId))
                    {
                        // AND links the optional filters to the NOT IN condition. For tripId "T5"
                        // alone, the tail reads ")   AND   trip_id = @TripId ".
                        sql.Append("AND ");

                        var wheres = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            wheres.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }

                        if (!string.IsNullOrEmpty(tripId))
                        {
                            wheres.Add("  trip_id = @TripId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TripId", tripId));
                        }

                        if (!string.IsNullOrEmpty(routeId))
                        {
                            wheres.Add("  route_id = @RouteId ");
                            cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                        }
                        sql.Append(string.Join("AND ", wheres));
                    }

                    cmd.CommandText = sql.ToString();

                    // The marker is bound after CommandText is set, which is fine because
                    // parameters are matched by name when the command runs, not by the order of
                    // the Add calls.
                    cmd.Parameters.Add(new SQLiteParameter("@StopTimesDummy", "dummy"));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entity = new TTrips();
                                Utils.ConvertToEntity(reader, entity);
                                resultList.Add(entity);
                            }
                        }
                    }
                }
                return resultList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PKを条件にレコードを取得
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="routeId"></param>
        /// <returns></returns>
        public List<TTrips> SelectForRouteId(
            string timetableId,
            string routeId
            )
        {
            // Unlike Select, both arguments are always bound even when null or empty. An empty
            // string matches only columns holding the empty string, and a null argument matches no
            // row because SQL equality with NULL is never true.
            try
            {
                // 返却用のリスト
                List<TTrips> resultList = new List<TTrips>();

                using (var cmd = this._conn.CreateCommand())
                {
                    // SQL文
                    var sql = new StringBuilder();
                    sql.Append("SELECT ");
                    sql.Append("  timetable_id AS TimetableId ");
                    sql.Append("  , trip_id AS TripId ");
                    sql.Append("  , trip_headsign AS TripHeadsign ");
                    sql.Append("  , route_id AS RouteId ");
                    sql.Append("  , direction_id AS DirectionId ");
                    sql.Append("  , block_id AS BlockId ");
                    sql.Append("  , shape_id AS ShapeId ");
                    sql.Append("  , service_id AS ServiceId ");
                    sql.Append("  , jp_pattern_id AS JpPatternId ");
                    sql.Append("FROM ");
                    sql.Append("  t_trips ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    sql.Append("  AND route_id = @RouteId ");
                    // Rows are sorted by timetable_id and then trip_id, and since timetable_id is
                    // fixed by the filter, the result is in trip_id order.
                    sql.Append("ORDER BY ");
                    sql.Append("  timetable_id ");
                    sql.Append("  , trip_id ");

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));

                    cmd.CommandText = sql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        // If the route has no trips in that timetable, an empty list is returned.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entity = new TTrips();
                                Utils.ConvertToEntity(reader, entity);
                                resultList.Add(entity);
                            }
                        }
                    }
                }
                return resultList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 登録
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int Insert(TTrips entity)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // SQL文
                    var sql = new StringBuilder();
                    // The column list and the VALUES list are kept in the same order, so a new
                    // column must be added to both and bound below.
                    sql.Append("INSERT ");
                    sql.Append("INTO t_trips ");
                    sql.Append("  ( ");
                    sql.Append("      timetable_id ");
                    sql.Append("    , trip_id ");
                    sql.Append("    , trip_headsign ");
                    sql.Append("    , route_id ");
                    sql.Append("    , direction_id ");
                    sql.Append("    , block_id ");
                    sql.Append("    , shape_id ");
                    sql.Append("    , service_id ");
                    sql.Append("    , jp_pattern_id ");
                    sql.Append("    , updated_datetime ");
                    sql.Append("    , created_datetime ");
                    sql.Append("  ) ");
                    sql.Append("VALUES ( ");
                    sql.Append("      @TimetableId ");
                    sql.Append("    , @TripId ");
                    sql.Append("    , @TripHeadsign ");
                    sql.Append("    , @RouteId ");
                    sql.Append("    , @DirectionId ");
                    sql.Append("    , @BlockId ");
                    sql.Append("    , @ShapeId ");
                    sql.Append("    , @ServiceId ");
                    sql.Append("    , @JpPatternId ");
                    sql.Append("    , @UpdatedDatetime ");
                    sql.Append("    , @CreatedDatetime ");
                    sql.Append(") ");

                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@TripId", entity.TripId));
                    cmd.Parameters.Add(new SQLiteParameter("@TripHeadsign", entity.TripHeadsign));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", entity.RouteId));
                    cmd.Parameters.Add(new SQLiteParameter("@DirectionId", entity.DirectionId));
                    cmd.Parameters.Add(new SQLiteParameter("@BlockId", entity.BlockId));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapeId", entity.ShapeId));
                    cmd.Parameters.Add(new SQLiteParameter("@ServiceId", entity.ServiceId));
                    // A null JpPatternId is stored as the empty string rather than NULL, and the
                    // empty-pattern match in UpdateForRouteId accepts both forms.
                    cmd.Parameters.Add(new SQLiteParameter("@JpPatternId", entity.JpPatternId == null ? string.Empty : entity.JpPatternId));
                    // Both timestamps are local time formatted as fixed-width text with a 24-hour
                    // clock, and each is formatted by its own DateTime.Now call.
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns the number of rows written, and any error raised by SQLite, such as
                    // a table constraint failure, propagates as an exception.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The entity's values are logged at Error level before rethrowing, so the failing
                // row can be identified in the log.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// コピー登録
        /// </summary>
        /// <param name="fromTimetableId"></param>
        /// <param name="toTimetableId"></param>
        /// <returns></returns>
        public int Copy(string fromTimetableId, string toTimetableId)
        {
            // A single INSERT ... SELECT statement duplicates every t_trips row of fromTimetableId
            // under toTimetableId, keeping trip_id and all other data columns but giving the
            // copies fresh timestamps.
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // SQL文
                    var sql = new StringBuilder();
                    sql.Append("INSERT ");
                    sql.Append("INTO t_trips ");
                    sql.Append("  ( ");
                    sql.Append("      timetable_id ");
                    sql.Append("    , trip_id ");
                    sql.Append("    , trip_headsign ");
                    sql.Append("    , route_id ");
                    sql.Append("    , direction_id ");
                    sql.Append("    , block_id ");
                    sql.Append("    , shape_id ");
                    sql.Append("    , service_id ");
                    sql.Append("    , jp_pattern_id ");
                    sql.Append("    , updated_datetime ");
                    sql.Append("    , created_datetime ");
                    sql.Append("  ) ");
                    sql.Append("SELECT ");
                    // The target timetable id replaces timetable_id in each copied row, and the
                    // other columns are read from the source row.
                    sql.Append("      @ToTimetableId ");
                    sql.Append("    , trip_id ");
                    sql.Append("    , trip_headsign ");
                    sql.Append("    , route_id ");
                    sql.Append("    , direction_id ");
                    sql.Append("    , block_id ");
                    sql.Append("    , shape_id ");
                    sql.Append("    , service_id ");
                    sql.Append("    , jp_pattern_id ");
                    sql.Append("    , @UpdatedDatetime ");
                    sql.Append("    , @CreatedDatetime ");
                    sql.Append("FROM ");
                    sql.Append("  t_trips ");
                    sql.Append("WHERE ");
                    // If the source timetable has no trips, nothing is inserted and 0 is returned,
                    // and the source rows are never changed.
                    sql.Append("  timetable_id = @FromTimetableId ");

                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@ToTimetableId", toTimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns the number of rows copied, for example 12 when the source timetable
                    // holds 12 trips.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int Update(TTrips entity)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // SQL文
                    var sql = new StringBuilder();
                    // Every non-key column is overwritten from the entity, so the caller must pass
                    // a fully populated TTrips, while created_datetime keeps its old value.
                    sql.Append("UPDATE t_trips ");
                    sql.Append("SET ");
                    sql.Append("  route_id = @RouteId ");
                    sql.Append("  , trip_headsign = @TripHeadsign ");
                    sql.Append("  , direction_id = @DirectionId ");
                    sql.Append("  , block_id = @BlockId ");
                    sql.Append("  , shape_id = @ShapeId ");
                    sql.Append("  , service_id = @ServiceId ");
                    // Unlike Insert, a null JpPatternId is bound as is rather than converted to
                    // the empty string.
                    sql.Append("  , jp_pattern_id = @JpPatternId ");
                    sql.Append("  , updated_datetime = @UpdatedDatetime ");
                    sql.Append("WHERE ");
                    // The row is found by the pair timetable_id and trip_id, and because route_id
                    // is in the SET list, this method can move a trip to another route.
                    sql.Append("  timetable_id = @TimetableId ");
                    sql.Append("  AND trip_id = @TripId ");

                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@TripId", entity.TripId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", entity.RouteId));
                    cmd.Parameters.Add(new SQLiteParameter("@TripHeadsign", entity.TripHeadsign));
                    cmd.Parameters.Add(new SQLiteParameter("@DirectionId", entity.DirectionId));
                    cmd.Parameters.Add(new SQLiteParameter("@BlockId", entity.BlockId));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapeId", entity.ShapeId));
                    cmd.Parameters.Add(new SQLiteParameter("@ServiceId", entity.ServiceId));
                    cmd.Parameters.Add(new SQLiteParameter("@JpPatternId", entity.JpPatternId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    // Returns 0 when no row has that key, and that case is not treated as an error
                    // here.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// 更新（サービスIDをもとに）
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="oldServiceId"></param>
        /// <param name="newServiceId"></param>
        /// <returns></returns>
        public int UpdateForServiceId(decimal timetableId, string oldServiceId, string newServiceId)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // SQL文
                    var sql = new StringBuilder();
                    // Replaces oldServiceId with newServiceId on every trip of one timetable. For
                    // example, all trips using "WKD" in timetable 3 switch to "WEEK", and trips in
                    // other timetables are left as they are.
                    sql.Append("UPDATE t_trips ");
                    sql.Append("SET ");
                    sql.Append("  service_id = @NewServiceId ");
                    sql.Append("  , updated_datetime = @UpdatedDatetime ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    sql.Append("  AND service_id = @OldServiceId ");

                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@OldServiceId", oldServiceId));
                    cmd.Parameters.Add(new SQLiteParameter("@NewServiceId", newServiceId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    // Returns the number of trips changed, which may be zero or many.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // All three arguments are logged together with the exception before it is
                // rethrown.
                logger.Error($"timetableId:{timetableId}, oldServiceId:{oldServiceId}, newServiceId:{newServiceId}", e);
                throw e;
            }
        }

        /// <summary>
        /// 更新（経路IDをもとに）
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int UpdateForRouteId(TTrips entity)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // SQL文
                    var sql = new StringBuilder();
                    // Sets one shape_id on every trip in the timetable that shares the entity's
                    // route and pattern, and only ShapeId, TimetableId, RouteId and JpPatternId
                    // are read from the entity.
                    sql.Append("UPDATE t_trips ");
                    sql.Append("SET ");
                    sql.Append("   shape_id = @ShapeId ");
                    sql.Append("  , updated_datetime = @UpdatedDatetime ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    sql.Append("  AND route_id = @RouteId ");
                    // A null or empty pattern matches rows whose jp_pattern_id is either '' or
                    // NULL, since an equality test alone never matches NULL, while a non-empty
                    // pattern is compared exactly.
                    if (string.IsNullOrEmpty(entity.JpPatternId))
                    {
                        sql.Append("  AND ( jp_pattern_id = '' OR jp_pattern_id IS NULL ) ");
                    }
                    else
                    {
                        sql.Append("  AND jp_pattern_id = @JpPatternId ");
                    }

                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", entity.RouteId));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapeId", entity.ShapeId));
                    cmd.Parameters.Add(new SQLiteParameter("@JpPatternId", entity.JpPatternId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    // Returns the number of trips whose shape_id was set, which is 0 when the
                    // route and pattern have no trips in that timetable.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int Delete(TTrips entity)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // SQL文
                    var sql = new StringBuilder();
                    // Removes the rows whose timetable_id and trip_id match the entity, and no
                    // other table is changed by this statement.
                    sql.Append("DELETE ");
                    sql.Append("FROM ");
                    sql.Append("  t_trips ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    sql.Append("  AND trip_id = @TripId ");

                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@TripId", entity.TripId));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    // Returns 0 when no such trip exists.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The entity's values are logged before rethrowing, as in Insert and Update.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// PKを条件にレコードを取得
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="tripId"></param>
        /// <returns></returns>
        public List<TTrips> SelectForMultiExport(
            string timetableId = null,
            string tripId = null
            )
        {
            try
            {
                // 返却用のリスト
                List<TTrips> resultList = new List<TTrips>();

                using (var cmd = this._conn.CreateCommand())
                {
                    // SQL文
                    var sql = new StringBuilder();
                    // Every id that points at a trip, route, shape or pattern is suffixed with two
                    // underscores and the timetable id. This makes the same trip_id in two
                    // timetables come out as two different values.
                    sql.Append("SELECT ");
                    sql.Append("  timetable_id AS TimetableId ");
                    // With trip_id "T1" and timetable_id "3", TripId becomes "T1__3", and RouteId
                    // is built the same way from route_id.
                    sql.Append("  , trip_id || '__' || timetable_id AS TripId ");
                    sql.Append("  , trip_headsign AS TripHeadsign ");
                    sql.Append("  , route_id || '__' || timetable_id AS RouteId ");
                    sql.Append("  , direction_id AS DirectionId ");
                    sql.Append("  , block_id AS BlockId ");
                    // An empty or NULL shape_id is returned as '' instead of "__3", so a trip
                    // without a shape still reads as having none, and JpPatternId below follows
                    // the same rule.
                    sql.Append("  , CASE WHEN shape_id IS NULL OR shape_id = '' THEN '' ");
                    sql.Append("    ELSE shape_id || '__' || timetable_id END AS ShapeId ");
                    // service_id and block_id are returned without the suffix.
                    sql.Append("  , service_id AS ServiceId ");
                    sql.Append("  , CASE WHEN jp_pattern_id IS NULL OR jp_pattern_id = '' THEN '' ");
                    sql.Append("    ELSE jp_pattern_id || '__' || timetable_id END AS JpPatternId ");
                    sql.Append("FROM ");
                    sql.Append("  t_trips ");

                    // WHERE条件
                    if (!string.IsNullOrEmpty(timetableId)
                        || !string.IsNullOrEmpty(tripId))
                    {
                        // Only timetableId and tripId can filter here, and with both empty, every
                        // trip of every timetable is returned.
                        sql.Append("WHERE ");
                        var wheres = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            wheres.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }

                        if (!string.IsNullOrEmpty(tripId))
                        {
                            wheres.Add("  trip_id = @TripId ");
                            // tripId is compared with the stored trip_id, not with the suffixed
                            // value returned in TripId, so a caller must pass "T1" rather than
                            // "T1__3".
                            cmd.Parameters.Add(new SQLiteParameter("@TripId", tripId));
                        }
                        sql.Append(string.Join("AND ", wheres));
                    }

                    cmd.CommandText = sql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entity = new TTrips();
                                Utils.ConvertToEntity(reader, entity);
                                resultList.Add(entity);
                            }
                        }
                    }
                }
                // As in Select, no ORDER BY is applied, and an empty list is returned when nothing
                // matches.
                return resultList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

    }
}
