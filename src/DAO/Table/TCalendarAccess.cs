/*
 * Reads, inserts, copies, updates and deletes rows of t_calendar, where each row is keyed by
 * timetable_id and service_id and holds seven weekday values plus a start and end date. Each
 * method builds its SQL in a StringBuilder, binds the values as named SQLiteParameters, writes the
 * statement and parameters to the debug log when Utils.IsWriteDebug is set, and then runs it on
 * the shared connection. Copy duplicates every calendar row of one timetable under another
 * timetable ID with a new date range, and UpdatePeriod sets a single date range on all rows of a
 * timetable. The entity overload of Delete forwards to the key-based overload, so both paths share
 * one statement and one error log.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using System.Text;

using GTFSApp.Base;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;

namespace GTFSApp.DAO.Table
{
    class TCalendarAccess
    {
        /// <summary>
        /// Logger named after this class through reflection; it carries the SQL debug trace and the
        /// error dumps.
        /// </summary>
        readonly log4net.ILog logger =
            log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Connection owned by the BaseConnection; each method disposes only the command it creates
        /// on it, and opening, closing and transactions are left to the owner.
        /// </summary>
        readonly SQLiteConnection _conn;
        public TCalendarAccess(BaseConnection conn)
        {
            this._conn = conn.Connection;
        }

        /// <summary>
        /// T_CALENDAR を取得する
        /// </summary>
        /// <param name="timetableId">運賃体系ID</param>
        /// <param name="serviceId">運行日種別ID</param>
        /// <returns>T_CALENDARリスト</returns>
        public List<TCalendar> Select(string timetableId = null, string serviceId = null)
        {
            try
            {
                // An empty result returns this empty list rather than null.
                var entities = new List<TCalendar>();
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append("SELECT ");
                    sbSQL.Append("  timetable_id AS TimetableId ");
                    sbSQL.Append("  , service_id AS ServiceId ");
                    sbSQL.Append("  , monday AS Monday ");
                    sbSQL.Append("  , tuesday AS Tuesday ");
                    sbSQL.Append("  , wednesday AS Wednesday ");
                    sbSQL.Append("  , thursday AS Thursday ");
                    sbSQL.Append("  , friday AS Friday ");
                    sbSQL.Append("  , saturday AS Saturday ");
                    sbSQL.Append("  , sunday AS Sunday ");
                    sbSQL.Append("  , start_date AS StartDate ");
                    sbSQL.Append("  , end_date AS EndDate ");
                    sbSQL.Append("FROM ");
                    sbSQL.Append("  t_calendar ");

                    // Each filter is used only when it is not null or empty. With neither filter,
                    // the WHERE keyword is left out and every row is returned. With one filter,
                    // only that condition is applied. With both, rows must match both.
                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(serviceId))
                    {
                        sbSQL.Append("WHERE ");
                        var wheres = new System.Collections.Generic.List<string>();
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            wheres.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(serviceId))
                        {
                            wheres.Add("  service_id = @ServiceId ");
                            cmd.Parameters.Add(new SQLiteParameter("@ServiceId", serviceId));
                        }
                        // The conditions are joined by "AND ". For example, with both IDs the text
                        // becomes "WHERE   timetable_id = @TimetableId AND   service_id =
                        // @ServiceId ", and the trailing space on each condition keeps the
                        // keywords apart.
                        sbSQL.Append(String.Join("AND ", wheres));
                    }
                    cmd.CommandText = sbSQL.ToString();

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        // Rows are read in query order, and each one becomes a new TCalendar
                        // filled by Utils.ConvertToEntity from the aliased columns above.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entitiy = new TCalendar();
                                Utils.ConvertToEntity(reader, entitiy);
                                entities.Add(entitiy);
                            }
                        }
                    }
                }
                return entities;
            }
            catch (Exception e)
            {
                // Select adds no log entry; the exception passes to the caller as it is.
                throw e;
            }
        }

        /// <summary>
        /// T_CALENDAR 挿入処理
        /// </summary>
        /// <param name="entity">T_CALENDAR</param>
        /// <returns>更新件数</returns>
        public int Insert(TCalendar entity)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append("INSERT ");
                    sbSQL.Append("INTO t_calendar ");
                    sbSQL.Append("  ( ");
                    sbSQL.Append("      timetable_id ");
                    sbSQL.Append("    , service_id ");
                    sbSQL.Append("    , monday ");
                    sbSQL.Append("    , tuesday ");
                    sbSQL.Append("    , wednesday ");
                    sbSQL.Append("    , thursday ");
                    sbSQL.Append("    , friday ");
                    sbSQL.Append("    , saturday ");
                    sbSQL.Append("    , sunday ");
                    sbSQL.Append("    , start_date ");
                    sbSQL.Append("    , end_date ");
                    // The two timestamp columns have no entity fields and are filled from the
                    // clock below.
                    sbSQL.Append("    , updated_datetime ");
                    sbSQL.Append("    , created_datetime ");
                    sbSQL.Append("  ) ");
                    sbSQL.Append("VALUES ( ");
                    sbSQL.Append("      @TimetableId ");
                    sbSQL.Append("    , @ServiceId ");
                    sbSQL.Append("    , @Monday ");
                    sbSQL.Append("    , @Tuesday ");
                    sbSQL.Append("    , @Wednesday ");
                    sbSQL.Append("    , @Thursday ");
                    sbSQL.Append("    , @Friday ");
                    sbSQL.Append("    , @Saturday ");
                    sbSQL.Append("    , @Sunday ");
                    sbSQL.Append("    , @StartDate ");
                    sbSQL.Append("    , @EndDate ");
                    sbSQL.Append("    , @UpdatedDatetime ");
                    sbSQL.Append("    , @CreatedDatetime ");
                    sbSQL.Append(") ");

                    cmd.CommandText = sbSQL.ToString();
                    // Every entity field is bound as it is, with no check or conversion here, so
                    // the weekday and date values reach the table in whatever form the entity
                    // holds them.
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@ServiceId", entity.ServiceId));
                    cmd.Parameters.Add(new SQLiteParameter("@Monday", entity.Monday));
                    cmd.Parameters.Add(new SQLiteParameter("@Tuesday", entity.Tuesday));
                    cmd.Parameters.Add(new SQLiteParameter("@Wednesday", entity.Wednesday));
                    cmd.Parameters.Add(new SQLiteParameter("@Thursday", entity.Thursday));
                    cmd.Parameters.Add(new SQLiteParameter("@Friday", entity.Friday));
                    cmd.Parameters.Add(new SQLiteParameter("@Saturday", entity.Saturday));
                    cmd.Parameters.Add(new SQLiteParameter("@Sunday", entity.Sunday));
                    cmd.Parameters.Add(new SQLiteParameter("@StartDate", entity.StartDate));
                    cmd.Parameters.Add(new SQLiteParameter("@EndDate", entity.EndDate));
                    // Both stamps are local time formatted as yyyy/MM/dd HH:mm:ss, each from its
                    // own DateTime.Now read.
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The entity is logged through Utils.GetEntityToString before the rethrow, so the
                // failing row can be identified.
                this.logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// T_CALENDAR 複写処理
        /// </summary>
        /// <param name="fromTimetableId">複写元運賃体系ID</param>
        /// <param name="toTimetableId">複写先運賃体系ID</param>
        /// <param name="startDate">日付（開始）</param>
        /// <param name="endDate">日付（終了）</param>
        /// <returns>更新件数</returns>
        public int Copy(string fromTimetableId, string toTimetableId, string startDate, string endDate)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    // INSERT ... SELECT adds one new row for each t_calendar row of
                    // fromTimetableId in a single statement. The return value is the number of
                    // rows copied, and 0 when the source timetable has none.
                    sbSQL.Append("INSERT ");
                    sbSQL.Append("INTO t_calendar ");
                    sbSQL.Append("  ( ");
                    sbSQL.Append("      timetable_id ");
                    sbSQL.Append("    , service_id ");
                    sbSQL.Append("    , monday ");
                    sbSQL.Append("    , tuesday ");
                    sbSQL.Append("    , wednesday ");
                    sbSQL.Append("    , thursday ");
                    sbSQL.Append("    , friday ");
                    sbSQL.Append("    , saturday ");
                    sbSQL.Append("    , sunday ");
                    sbSQL.Append("    , start_date ");
                    sbSQL.Append("    , end_date ");
                    sbSQL.Append("    , updated_datetime ");
                    sbSQL.Append("    , created_datetime ");
                    sbSQL.Append("  ) ");
                    sbSQL.Append("SELECT ");
                    // timetable_id is replaced by @ToTimetableId, and the dates and timestamps are
                    // replaced by parameters. service_id and the seven weekday values are copied
                    // from the source row. For example, a source timetable with service IDs S1 and
                    // S2 gives two new rows S1 and S2 under toTimetableId, both with startDate and
                    // endDate.
                    sbSQL.Append("      @ToTimetableId ");
                    sbSQL.Append("    , service_id ");
                    sbSQL.Append("    , monday ");
                    sbSQL.Append("    , tuesday ");
                    sbSQL.Append("    , wednesday ");
                    sbSQL.Append("    , thursday ");
                    sbSQL.Append("    , friday ");
                    sbSQL.Append("    , saturday ");
                    sbSQL.Append("    , sunday ");
                    sbSQL.Append("    , @StartDate ");
                    sbSQL.Append("    , @EndDate ");
                    sbSQL.Append("    , @UpdatedDatetime ");
                    sbSQL.Append("    , @CreatedDatetime ");
                    sbSQL.Append("FROM ");
                    sbSQL.Append("  t_calendar ");
                    sbSQL.Append("WHERE ");
                    sbSQL.Append("  timetable_id = @FromTimetableId ");

                    cmd.CommandText = sbSQL.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@ToTimetableId", toTimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StartDate", startDate));
                    cmd.Parameters.Add(new SQLiteParameter("@EndDate", endDate));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    // Named parameters are matched by name, so the order in which they are added
                    // does not need to follow their order in the SQL.
                    cmd.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// T_CALENDAR 更新処理
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>更新件数</returns>
        public int Update(TCalendar entity)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append("UPDATE t_calendar ");
                    sbSQL.Append("SET ");
                    // timetable_id and service_id are not in the SET list, so this update can
                    // never change a row's key. A different key needs Delete followed by Insert.
                    sbSQL.Append("  monday = @Monday ");
                    sbSQL.Append("  , tuesday = @Tuesday ");
                    sbSQL.Append("  , wednesday = @Wednesday ");
                    sbSQL.Append("  , thursday = @Thursday ");
                    sbSQL.Append("  , friday = @Friday ");
                    sbSQL.Append("  , saturday = @Saturday ");
                    sbSQL.Append("  , sunday = @Sunday ");
                    sbSQL.Append("  , start_date = @StartDate ");
                    sbSQL.Append("  , end_date = @EndDate ");
                    sbSQL.Append("  , updated_datetime = @UpdatedDatetime ");
                    sbSQL.Append("WHERE ");
                    // The row is matched on both keys. The return value is 0 when that pair does
                    // not exist, and no row is added.
                    sbSQL.Append("  timetable_id = @TimetableId ");
                    sbSQL.Append("  AND service_id = @ServiceId ");

                    cmd.CommandText = sbSQL.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@ServiceId", entity.ServiceId));
                    cmd.Parameters.Add(new SQLiteParameter("@Monday", entity.Monday));
                    cmd.Parameters.Add(new SQLiteParameter("@Tuesday", entity.Tuesday));
                    cmd.Parameters.Add(new SQLiteParameter("@Wednesday", entity.Wednesday));
                    cmd.Parameters.Add(new SQLiteParameter("@Thursday", entity.Thursday));
                    cmd.Parameters.Add(new SQLiteParameter("@Friday", entity.Friday));
                    cmd.Parameters.Add(new SQLiteParameter("@Saturday", entity.Saturday));
                    cmd.Parameters.Add(new SQLiteParameter("@Sunday", entity.Sunday));
                    cmd.Parameters.Add(new SQLiteParameter("@StartDate", entity.StartDate));
                    cmd.Parameters.Add(new SQLiteParameter("@EndDate", entity.EndDate));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                this.logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// T_CALENDAR 開始日、終了日更新処理
        /// </summary>
        /// <param name="timetableId">運賃体系ID</param>
        /// <param name="startDate">日付（開始）</param>
        /// <param name="endDate">日付（終了）</param>
        /// <returns>更新件数</returns>
        public int UpdatePeriod(string timetableId, string startDate, string endDate)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append("UPDATE t_calendar ");
                    sbSQL.Append("SET ");
                    // All calendar rows of the timetable get the same start and end dates,
                    // whatever their service_id. The weekday values are not changed.
                    sbSQL.Append("  start_date = @StartDate ");
                    sbSQL.Append("  , end_date = @EndDate ");
                    sbSQL.Append("  , updated_datetime = @UpdatedDatetime ");
                    sbSQL.Append("WHERE ");
                    sbSQL.Append("  timetable_id = @TimetableId ");

                    cmd.CommandText = sbSQL.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StartDate", startDate));
                    cmd.Parameters.Add(new SQLiteParameter("@EndDate", endDate));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// T_CALENDAR 削除処理
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>削除件数</returns>
        public int Delete(TCalendar entity)
        {
            // Forwards the entity's two key fields to the key-based overload, and the entity's
            // other fields are ignored.
            return this.Delete(entity.TimetableId, entity.ServiceId);
        }

        /// <summary>
        /// T_CALENDAR 削除処理
        /// </summary>
        /// <param name="timetableId">運賃体系ID</param>
        /// <param name="serviceId">運行日種別ID</param>
        /// <returns>削除件数</returns>
        public int Delete(decimal timetableId, string serviceId)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append("DELETE ");
                    sbSQL.Append("FROM ");
                    sbSQL.Append("  t_calendar ");
                    sbSQL.Append("WHERE ");
                    sbSQL.Append("  timetable_id = @TimetableId ");
                    // Both keys must match, so at most the rows of that single timetable and
                    // service pair are removed, and the result is 0 when none exist.
                    sbSQL.Append("  AND service_id = @ServiceId ");

                    cmd.CommandText = sbSQL.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@ServiceId", serviceId));

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // Unlike the entity-based logs, this one records the two key values together with
                // the exception object, and then rethrows it.
                this.logger.Error(string.Format("timetableId:{0}, serviceId:{1}", timetableId, serviceId), e);
                throw e;
            }
        }

        /// <summary>
        /// T_CALENDAR を取得する(複数路線一括エクスポート用)
        /// </summary>
        public List<TCalendar> SelectForMultiExport(string timetableId = null, string serviceId = null)
        {
            // Builds the same columns, the same optional filters and the same mapping as Select,
            // so for the same arguments both return the same rows.
            try
            {
                var entities = new List<TCalendar>();
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append("SELECT ");
                    sbSQL.Append("  timetable_id AS TimetableId ");
                    sbSQL.Append("  , service_id AS ServiceId ");
                    sbSQL.Append("  , monday AS Monday ");
                    sbSQL.Append("  , tuesday AS Tuesday ");
                    sbSQL.Append("  , wednesday AS Wednesday ");
                    sbSQL.Append("  , thursday AS Thursday ");
                    sbSQL.Append("  , friday AS Friday ");
                    sbSQL.Append("  , saturday AS Saturday ");
                    sbSQL.Append("  , sunday AS Sunday ");
                    sbSQL.Append("  , start_date AS StartDate ");
                    sbSQL.Append("  , end_date AS EndDate ");
                    sbSQL.Append("FROM ");
                    sbSQL.Append("  t_calendar ");

                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(serviceId))
                    {
                        sbSQL.Append("WHERE ");
                        var wheres = new System.Collections.Generic.List<string>();
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            wheres.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(serviceId))
                        {
                            wheres.Add("  service_id = @ServiceId ");
                            cmd.Parameters.Add(new SQLiteParameter("@ServiceId", serviceId));
                        }
                        // Joined the same way as in Select: both filters give two conditions
                        // separated by "AND ", one filter gives just that condition.
                        sbSQL.Append(String.Join("AND ", wheres));
                    }
                    cmd.CommandText = sbSQL.ToString();

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entitiy = new TCalendar();
                                Utils.ConvertToEntity(reader, entitiy);
                                entities.Add(entitiy);
                            }
                        }
                    }
                }
                return entities;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
