/*
 * Reads and writes the t_routes table over one shared SQLite connection, taken from a
 * BaseConnection when the object is built. Each method builds its SQL text in a StringBuilder,
 * binds the values as named parameters, and writes the SQL and parameters to the debug log when
 * Utils.IsWriteDebug is set. The three search methods map each row into a TRoutes through
 * Utils.ConvertToEntity, using the column aliases that match the property names. The write methods
 * return the affected row count and stamp update times themselves. GetNextRouteId picks a free
 * numeric route id within one timetable.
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
    /// Data access for t_routes, keyed by timetable_id plus route_id; the rows of one timetable can
    /// be duplicated to another (Copy) or read back for export with ids made distinct across
    /// timetables (SelectForMultiExport).
    /// </summary>
    class TRoutesAccess
    {
        /// <summary>
        /// Connection used by every command; this class creates commands on it but never opens,
        /// closes or disposes it, so the caller owns its lifetime and any transaction around these
        /// calls.
        /// </summary>
        private readonly SQLiteConnection _conn;

        /// <summary>
        /// 重複防止用ID追加値
        /// <para>※この数値を利用した剰余が≒0であることを確認して重複確認している</para>
        /// </summary>
        private const int ADDTIONAL_NUMBER = 10;

        /// <summary>
        /// ロガー
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn">BaseConnectionを実装したもの</param>
        public TRoutesAccess(BaseConnection conn)
        {
            // Only the connection is kept, not the BaseConnection wrapper, so every later call
            // goes straight to the same SQLiteConnection instance.
            _conn = conn.Connection;
        }

        /// <summary>
        /// 検索
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="routeId">経路ID</param>
        /// <param name="agencyId">事業者ID</param>
        /// <returns>異常終了なら例外、正常終了なら検索結果</returns>
        public List<TRoutes> Select(string timetableId = null, string routeId = null, string agencyId = null)
        {
            // Builds a SELECT with an optional WHERE clause made only from the filters that are
            // non-empty; a null or empty argument means no filter on that column, so calling with
            // no arguments returns every row of t_routes.
            try
            {
                // Stays empty when nothing matches, so the caller gets an empty list rather than
                // null.
                List<TRoutes> list = new List<TRoutes>();

                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder buf = new StringBuilder();
                    // Each column is aliased to the TRoutes property name, which is what lets
                    // Utils.ConvertToEntity fill the entity from the reader.
                    buf.Append("SELECT ");
                    buf.Append("  timetable_id AS TimetableId ");
                    buf.Append("  , route_id AS RouteId ");
                    buf.Append("  , agency_id AS AgencyId ");
                    buf.Append("  , route_short_name AS RouteShortName ");
                    buf.Append("  , route_long_name AS RouteLongName ");
                    buf.Append("  , route_type AS RouteType ");
                    buf.Append("  , route_color AS RouteColor ");
                    buf.Append("  , route_text_color AS RouteTextColor ");
                    buf.Append("  , jp_parent_route_id AS JpParentRouteId ");
                    buf.Append("FROM ");
                    buf.Append("  t_routes ");

                    // WHERE is written only when at least one filter is present, so the query
                    // never ends in a bare WHERE.
                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(routeId) || !string.IsNullOrEmpty(agencyId))
                    {
                        buf.Append("WHERE ");

                        // Each fragment starts and ends with spaces, so joining with "AND " yields
                        // valid SQL; for timetableId "1" and agencyId "A" the tail becomes "WHERE
                        // timetable_id = @TimetableId AND   agency_id = @AgencyId ".
                        List<string> argList = new List<string>();
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            argList.Add("  timetable_id = @TimetableId ");
                            // The value goes in as a parameter and only the fixed placeholder text
                            // enters the SQL string, so each parameter name matches the fragment
                            // added just above.
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(routeId))
                        {
                            argList.Add("  route_id = @RouteId ");
                            cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                        }
                        if (!string.IsNullOrEmpty(agencyId))
                        {
                            argList.Add("  agency_id = @AgencyId ");
                            cmd.Parameters.Add(new SQLiteParameter("@AgencyId", agencyId));
                        }

                        // With one filter the join adds no AND; with three, two AND separators are
                        // inserted.
                        buf.Append(string.Join("AND ", argList));
                    }

                    cmd.CommandText = buf.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(buf.ToString());
                        // The parameter values are logged separately because the SQL text holds
                        // only the placeholders.
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        // HasRows is checked first, but Read on an empty reader would also just
                        // return false, so the result is the same empty list either way.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entity = new TRoutes();
                                // Fills the new entity from the current row; one new TRoutes per
                                // row, added in the order the reader returns them.
                                Utils.ConvertToEntity(reader, entity);
                                list.Add(entity);
                            }
                        }
                    }
                }

                return list;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown to the caller without logging here, unlike Insert,
                // Update and Delete which log the entity first.
                throw ex;
            }
        }

        /// <summary>
        /// 検索（ダミー停車時刻の便のみの経路を除く）
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="routeId">経路ID</param>
        /// <param name="agencyId">事業者ID</param>
        /// <returns>異常終了なら例外、正常終了なら検索結果</returns>
        public List<TRoutes> SelectExceptStopTimesDummy(string timetableId = null, string routeId = null, string agencyId = null)
        {
            // Same columns and optional filters as Select, but keeps only routes that have at
            // least one trip in the same timetable whose stop times contain no arrival_time equal
            // to the literal "dummy".
            try
            {
                List<TRoutes> list = new List<TRoutes>();

                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder buf = new StringBuilder();
                    buf.Append("SELECT ");
                    buf.Append("  timetable_id AS TimetableId ");
                    buf.Append("  , route_id AS RouteId ");
                    buf.Append("  , agency_id AS AgencyId ");
                    buf.Append("  , route_short_name AS RouteShortName ");
                    buf.Append("  , route_long_name AS RouteLongName ");
                    buf.Append("  , route_type AS RouteType ");
                    buf.Append("  , route_color AS RouteColor ");
                    buf.Append("  , route_text_color AS RouteTextColor ");
                    buf.Append("  , jp_parent_route_id AS JpParentRouteId ");
                    buf.Append("FROM ");
                    buf.Append("  t_routes ");
                    // The base query always has a WHERE, so the optional filters below are
                    // attached with AND instead of WHERE.
                    buf.Append("WHERE ");
                    // Reading the subqueries inside out: collect trips that have any stop time
                    // marked "dummy", take the trips of this route's timetable not in that set,
                    // and keep the route if its id appears among those trips. A route whose every
                    // trip is marked, or that has no trips at all, is left out.
                    buf.Append("  route_id IN ( ");
                    buf.Append("    SELECT route_id ");
                    buf.Append("    FROM t_trips ");
                    // Both subqueries are correlated on timetable_id, so a trip or stop time from
                    // another timetable with the same id does not affect this row.
                    buf.Append("    WHERE t_trips.timetable_id = t_routes.timetable_id AND trip_id NOT IN ( ");
                    buf.Append("      SELECT DISTINCT trip_id ");
                    buf.Append("      FROM t_stop_times ");
                    buf.Append("      WHERE t_stop_times.timetable_id = t_trips.timetable_id AND arrival_time == @StopTimesDummy ");
                    buf.Append("    ) ");
                    buf.Append("  ) ");

                    // Filters are optional as in Select; for routeId "10" alone the SQL ends with
                    // "...  ) AND   route_id = @RouteId ".
                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(routeId) || !string.IsNullOrEmpty(agencyId))
                    {
                        buf.Append("AND ");

                        List<string> argList = new List<string>();
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            argList.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(routeId))
                        {
                            argList.Add("  route_id = @RouteId ");
                            cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                        }
                        if (!string.IsNullOrEmpty(agencyId))
                        {
                            argList.Add("  agency_id = @AgencyId ");
                            cmd.Parameters.Add(new SQLiteParameter("@AgencyId", agencyId));
                        }

                        buf.Append(string.Join("AND ", argList));
                    }

                    cmd.CommandText = buf.ToString();
                    // Added after CommandText is set; SQLite binds named parameters when the
                    // command runs, so the order of adding does not matter.
                    cmd.Parameters.Add(new SQLiteParameter("@StopTimesDummy", "dummy"));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(buf.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entity = new TRoutes();
                                Utils.ConvertToEntity(reader, entity);
                                list.Add(entity);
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
        /// 新規挿入
        /// </summary>
        /// <param name="entity">TRoutes</param>
        /// <returns>異常終了なら例外、正常終了なら影響を受けた行数</returns>
        public int Insert(TRoutes entity)
        {
            // Inserts one row from the entity, filling both timestamp columns with the current
            // local time as text; returns 1 on success.
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder buf = new StringBuilder();
                    buf.Append("INSERT ");
                    buf.Append("INTO t_routes ");
                    buf.Append("  ( ");
                    buf.Append("      timetable_id ");
                    buf.Append("    , route_id ");
                    buf.Append("    , agency_id ");
                    buf.Append("    , route_short_name ");
                    buf.Append("    , route_long_name ");
                    buf.Append("    , route_type ");
                    buf.Append("    , route_color ");
                    buf.Append("    , route_text_color ");
                    buf.Append("    , jp_parent_route_id ");
                    buf.Append("    , updated_datetime ");
                    buf.Append("    , created_datetime ");
                    buf.Append("  ) ");
                    buf.Append("VALUES ( ");
                    buf.Append("      @TimetableId ");
                    buf.Append("    , @RouteId ");
                    buf.Append("    , @AgencyId ");
                    buf.Append("    , @RouteShortName ");
                    buf.Append("    , @RouteLongName ");
                    buf.Append("    , @RouteType ");
                    buf.Append("    , @RouteColor ");
                    buf.Append("    , @RouteTextColor ");
                    buf.Append("    , @JpParentRouteId ");
                    buf.Append("    , @UpdatedDatetime ");
                    buf.Append("    , @CreatedDatetime ");
                    buf.Append(") ");

                    cmd.CommandText = buf.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", entity.RouteId));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyId", entity.AgencyId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteShortName", entity.RouteShortName));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteLongName", entity.RouteLongName));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteType", entity.RouteType));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteColor", entity.RouteColor));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteTextColor", entity.RouteTextColor));
                    cmd.Parameters.Add(new SQLiteParameter("@JpParentRouteId", entity.JpParentRouteId));
                    // Each timestamp comes from its own DateTime.Now call, formatted with the
                    // "yyyy/MM/dd HH:mm:ss" pattern used by every write in this class.
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(buf.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // A constraint or type error from SQLite surfaces here as an exception and
                    // goes to the catch below.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The entity's contents are logged before rethrowing so the failing row can be
                // identified from the log.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }

        /// <summary>
        /// 時刻表IDのコピー
        /// </summary>
        /// <param name="fromTimetableId">コピー元時刻表ID</param>
        /// <param name="toTimetableId">コピー先時刻表ID</param>
        /// <returns>異常終了時は例外、正常終了時は影響を受けた行数</returns>
        public int Copy(string fromTimetableId, string toTimetableId)
        {
            // Copies every route row of the source timetable into the target timetable in one
            // INSERT ... SELECT, keeping route_id and all other columns and giving the copies
            // fresh timestamps.
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder buf = new StringBuilder();
                    buf.Append("INSERT ");
                    buf.Append("INTO t_routes ");
                    buf.Append("  ( ");
                    buf.Append("      timetable_id ");
                    buf.Append("    , route_id ");
                    buf.Append("    , agency_id ");
                    buf.Append("    , route_short_name ");
                    buf.Append("    , route_long_name ");
                    buf.Append("    , route_type ");
                    buf.Append("    , route_color ");
                    buf.Append("    , route_text_color ");
                    buf.Append("    , jp_parent_route_id ");
                    buf.Append("    , updated_datetime ");
                    buf.Append("    , created_datetime ");
                    buf.Append("  ) ");
                    buf.Append("SELECT ");
                    // The target timetable id is selected as a constant, so each copied row gets
                    // it in place of the source id; route_id is kept as is, so the copies share
                    // ids with the source rows in a different timetable.
                    buf.Append("      @ToTimetableId ");
                    buf.Append("    , route_id ");
                    buf.Append("    , agency_id ");
                    buf.Append("    , route_short_name ");
                    buf.Append("    , route_long_name ");
                    buf.Append("    , route_type ");
                    buf.Append("    , route_color ");
                    buf.Append("    , route_text_color ");
                    buf.Append("    , jp_parent_route_id ");
                    buf.Append("    , @UpdatedDatetime ");
                    buf.Append("    , @CreatedDatetime ");
                    buf.Append("FROM ");
                    buf.Append("  t_routes ");
                    buf.Append("WHERE ");
                    // Only rows of the source timetable are read; if it has none, nothing is
                    // inserted and the method returns 0.
                    buf.Append("  timetable_id = @FromTimetableId ");

                    cmd.CommandText = buf.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@ToTimetableId", toTimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(buf.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns the number of rows inserted, which equals the number of routes in
                    // the source timetable.
                    return cmd.ExecuteNonQuery();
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
        /// <param name="entity">TRoutes</param>
        /// <returns>異常終了時は例外、正常終了時は影響を受けた行数</returns>
        public int Update(TRoutes entity)
        {
            // Updates every non-key column of the row identified by the entity's timetable id and
            // route id; created_datetime is left untouched and updated_datetime is set to now.
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder buf = new StringBuilder();
                    buf.Append("UPDATE t_routes ");
                    buf.Append("SET ");
                    buf.Append("  agency_id = @AgencyId ");
                    buf.Append("  , route_short_name = @RouteShortName ");
                    buf.Append("  , route_long_name = @RouteLongName ");
                    buf.Append("  , route_type = @RouteType ");
                    buf.Append("  , route_color = @RouteColor ");
                    buf.Append("  , route_text_color = @RouteTextColor ");
                    buf.Append("  , jp_parent_route_id = @JpParentRouteId ");
                    buf.Append("  , updated_datetime = @UpdatedDatetime ");
                    buf.Append("WHERE ");
                    // The key columns are used only to find the row and are never changed here;
                    // changing a route's id or timetable needs a delete and insert instead.
                    buf.Append("  timetable_id = @TimetableId ");
                    buf.Append("  AND route_id = @RouteId ");

                    cmd.CommandText = buf.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", entity.RouteId));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyId", entity.AgencyId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteShortName", entity.RouteShortName));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteLongName", entity.RouteLongName));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteType", entity.RouteType));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteColor", entity.RouteColor));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteTextColor", entity.RouteTextColor));
                    cmd.Parameters.Add(new SQLiteParameter("@JpParentRouteId", entity.JpParentRouteId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(buf.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns 0 rather than throwing when no row has that timetable id and route
                    // id.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // As in Insert, the entity is logged before the exception is passed on.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }

        /// <summary>
        /// 事業者IDの一括変更
        /// </summary>
        /// <param name="prevAgencyId">変更前事業者ID</param>
        /// <param name="updateAgencyId">変更後事業者ID</param>
        /// <returns>異常終了時は例外、正常終了時は影響を受けた行数</returns>
        public int UpdateAgencyId(string prevAgencyId, string updateAgencyId)
        {
            // Replaces one agency id with another across all rows of t_routes, in every timetable,
            // and refreshes updated_datetime on each changed row.
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder buf = new StringBuilder();
                    buf.Append("UPDATE t_routes ");
                    buf.Append("SET ");
                    buf.Append("  agency_id = @UpdateAgencyId ");
                    buf.Append("  , updated_datetime = @UpdatedDatetime ");
                    buf.Append("WHERE ");
                    // Matches on the old id only; no timetable filter is applied, so routes of all
                    // timetables that use that agency are changed together.
                    buf.Append("  agency_id = @PrevAgencyId ");

                    cmd.CommandText = buf.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@UpdateAgencyId", updateAgencyId));
                    cmd.Parameters.Add(new SQLiteParameter("@PrevAgencyId", prevAgencyId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(buf.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns how many routes were moved to the new agency; 0 if none used the old
                    // id.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="entity">TRoutes</param>
        /// <returns>異常終了時は例外、正常終了時は影響を受けた行数</returns>
        public int Delete(TRoutes entity)
        {
            // Deletes the single row keyed by the entity's timetable id and route id; the other
            // entity fields are ignored.
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder buf = new StringBuilder();
                    buf.Append("DELETE ");
                    buf.Append("FROM ");
                    buf.Append("  t_routes ");
                    buf.Append("WHERE ");
                    buf.Append("  timetable_id = @TimetableId ");
                    buf.Append("  AND route_id = @RouteId ");

                    cmd.CommandText = buf.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    // Only the two key values are bound; the entity's other properties are not
                    // read here.
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", entity.RouteId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(buf.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns 0 when no row matched, so a missing route is not treated as an
                    // error.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Logs the entity on failure before rethrowing, matching Insert and Update.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }

        /// <summary>
        /// Returns, as a string, the smallest multiple-of-ten route id one step above an existing
        /// multiple-of-ten id in the timetable that is not yet taken, or "10" when no such
        /// candidate exists. For ids 10, 20 and 40 the candidates are 20, 30 and 50; 20 is already
        /// used, so the result is "30".
        /// </summary>
        public string GetNextRouteId(string timetableId)
        {
            try
            {
                // Starting value returned when the query yields NULL, as it does for a timetable
                // with no routes or no route ids divisible by ten.
                decimal nextId = new decimal(ADDTIONAL_NUMBER);

                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder buf = new StringBuilder();
                    buf.Append("SELECT ");
                    // route_id + 10 is computed with SQLite arithmetic, so route ids stored as
                    // numeric text are compared as numbers here.
                    buf.Append(string.Format("  MIN(route_id + {0}) AS NextId ", ADDTIONAL_NUMBER));
                    buf.Append("FROM ");
                    buf.Append("  t_routes ");
                    buf.Append("WHERE ");
                    buf.Append("  timetable_id = @TimetableId ");
                    // Only ids on the step grid are used as starting points; an id such as 15 is
                    // ignored as a base but still blocks a candidate if it equals one.
                    buf.Append(string.Format("  AND (route_id % {0}) = 0 ", ADDTIONAL_NUMBER));
                    // Excludes any candidate that already exists as a route id in the same
                    // timetable, so the result is the first gap after a used id rather than simply
                    // the maximum plus ten.
                    buf.Append(string.Format("  AND (route_id + {0}) NOT IN ( ", ADDTIONAL_NUMBER));
                    buf.Append("    SELECT ");
                    // Adding 0 turns each route_id into a number, so the NOT IN test compares
                    // number to number; without it a text id "30" might not match the candidate
                    // value 30.
                    buf.Append("      route_id + 0 AS routeId");
                    buf.Append("    FROM ");
                    buf.Append("      t_routes ");
                    buf.Append("    WHERE ");
                    buf.Append("      timetable_id = @TimetableId ");
                    // Grouping on the converted value collapses duplicates; it does not change
                    // which values the NOT IN check sees.
                    buf.Append("    GROUP BY ");
                    buf.Append("      routeId ");
                    buf.Append("  ) ");

                    // The same @TimetableId parameter is used twice in the SQL, once for the outer
                    // query and once for the subquery, so a single binding serves both.
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.CommandText = buf.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(buf.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        // MIN over an empty set still returns one row whose value is NULL; that
                        // gives an empty string here and leaves nextId at its start value.
                        if (reader.HasRows && reader.Read())
                        {
                            var value = reader["NextId"].ToString();
                            if (!string.IsNullOrEmpty(value))
                            {
                                // Parsing as decimal keeps the numeric value from the reader
                                // before it is turned back into a string for the caller.
                                nextId = decimal.Parse(value);
                            }
                        }
                    }
                }

                return nextId.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 複数時刻表出力用の検索
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="routeId">経路ID</param>
        /// <returns>異常終了なら例外、正常終了なら検索結果</returns>
        public List<TRoutes> SelectForMultiExport(string timetableId = null, string routeId = null)
        {
            // Same as Select without the agency filter, except that RouteId comes back combined
            // with its timetable id, so routes from several timetables can be written together
            // without their ids clashing.
            try
            {
                List<TRoutes> list = new List<TRoutes>();

                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder buf = new StringBuilder();
                    buf.Append("SELECT ");
                    buf.Append("  timetable_id AS TimetableId ");
                    // Builds RouteId as route_id, two underscores and timetable_id; route "10" in
                    // timetable "3" is returned as "10__3", so the returned RouteId no longer
                    // matches the stored key.
                    buf.Append("  , route_id || '__' || timetable_id AS RouteId ");
                    buf.Append("  , agency_id AS AgencyId ");
                    buf.Append("  , route_short_name AS RouteShortName ");
                    buf.Append("  , route_long_name AS RouteLongName ");
                    buf.Append("  , route_type AS RouteType ");
                    buf.Append("  , route_color AS RouteColor ");
                    buf.Append("  , route_text_color AS RouteTextColor ");
                    buf.Append("  , jp_parent_route_id AS JpParentRouteId ");
                    buf.Append("FROM ");
                    buf.Append("  t_routes ");

                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(routeId))
                    {
                        buf.Append("WHERE ");

                        List<string> argList = new List<string>();
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            argList.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(routeId))
                        {
                            // The routeId filter is compared with the raw route_id column, not the
                            // combined value, so callers pass the plain id such as "10", not
                            // "10__3".
                            argList.Add("  route_id = @RouteId ");
                            cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
                        }

                        // Same joining as in Select: one filter gives a single condition, two give
                        // one AND between them.
                        buf.Append(string.Join("AND ", argList));
                    }

                    cmd.CommandText = buf.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(buf.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entity = new TRoutes();
                                // ConvertToEntity stores the combined string in TRoutes.RouteId,
                                // so passing these entities to Update or Delete would not find the
                                // stored rows.
                                Utils.ConvertToEntity(reader, entity);
                                list.Add(entity);
                            }
                        }
                    }
                }

                return list;
            }
            catch (Exception ex)
            {
                // Rethrown without logging, like the other read methods.
                throw ex;
            }
        }
    }
}
