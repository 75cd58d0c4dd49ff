/*
 * Reads and writes rows of the t_transfers SQLite table through a connection taken from a
 * BaseConnection when the object is built. Each method builds its SQL in a StringBuilder, binds
 * values as named SQLite parameters, and runs the SQL on a new command that is disposed after use.
 * When Utils.IsWriteDebug is set, each method also logs the SQL text and the parameter info. A row
 * is identified by timetable_id, from_stop_id and to_stop_id together, and Update and Delete match
 * on all three. The read methods alias each column to the matching TTransfers property name before
 * passing the reader to Utils.ConvertToEntity, and the export variant adds the timetable ID to the
 * end of each stop ID.
 */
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
    /// 乗換テーブルアクセスのクラス
    /// </summary>
    class TTransfersAccess
    {
        /// <summary>
        /// SQLiteのコネクション
        /// </summary>
        private readonly SQLiteConnection _conn;

        /// <summary>
        /// ロガー
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn">データベースのコネクション</param>
        public TTransfersAccess(Base.BaseConnection conn)
        {
            // Only the underlying connection is kept. This class creates commands from it but
            // never opens or closes it, so the caller must keep the BaseConnection open for as
            // long as this object is used.
            _conn = conn.Connection;
        }

        /// <summary>
        /// 乗換テーブルのデータを取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="fromStopId">出発バス停ID</param>
        /// <param name="toStopId">到着バス停ID</param>
        /// <returns>乗換テーブルのデータ</returns>
        public List<TTransfers> Select(string timetableId = null, string fromStopId = null, string toStopId = null)
        {
            // Each of the three filters is optional. Null and empty string are treated the same
            // and drop that condition, so Select() with no arguments returns every row in the
            // table.
            try
            {
                List<TTransfers> list = new List<TTransfers>();

                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder query = new StringBuilder();
                    query.Append("SELECT ");
                    query.Append("  timetable_id AS TimetableId ");
                    query.Append("  , from_stop_id AS FromStopId ");
                    query.Append("  , to_stop_id AS ToStopId ");
                    query.Append("  , transfer_type AS TransferType ");
                    query.Append("  , min_transfer_time AS MinTransferTime ");
                    query.Append("FROM ");
                    query.Append("  t_transfers ");

                    // WHERE is appended only when at least one filter is present, because a bare
                    // WHERE with no condition after it would be invalid SQL.
                    if (!string.IsNullOrEmpty(timetableId) ||
                        !string.IsNullOrEmpty(fromStopId) ||
                        !string.IsNullOrEmpty(toStopId))
                    {
                        query.Append("WHERE ");
                        List<string> where = new List<string>();
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            where.Add("  timetable_id = @TimetableId ");
                            // Each parameter is added in the same branch as its placeholder, so
                            // the command never carries a parameter whose placeholder is missing
                            // from the text, or the reverse.
                            command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                            
                        if (!string.IsNullOrEmpty(fromStopId))
                        {
                            where.Add("  from_stop_id = @FromStopId ");
                            command.Parameters.Add(new SQLiteParameter("@FromStopId", fromStopId));
                        }
                            
                        if (!string.IsNullOrEmpty(toStopId))
                        {
                            where.Add("  to_stop_id = @ToStopId ");
                            command.Parameters.Add(new SQLiteParameter("@ToStopId", toStopId));
                        }

                        // Each condition string ends in a space, so joining with "AND " gives
                        // valid SQL. For example, timetable and from-stop filters become "
                        // timetable_id = @TimetableId AND   from_stop_id = @FromStopId ", while a
                        // single filter gets no AND at all.
                        query.Append(string.Join("AND ", where));
                    }

                    command.CommandText = query.ToString();

                    // Logging happens here, after every filter parameter has been bound, so the
                    // parameter info includes the filter values.
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(query.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // When the reader has no rows, the loop is skipped and the caller gets an
                        // empty list, not null.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TTransfers entity = new TTransfers();
                                // The column aliases in the query above (TimetableId, FromStopId,
                                // ToStopId, TransferType, MinTransferTime) are the TTransfers
                                // property names that this call receives the values under.
                                Utils.ConvertToEntity(reader, entity);
                                list.Add(entity);
                            }
                        }
                    }
                }

                return list;
            }
            catch (Exception e)
            {
                // Errors in reading are passed on to the caller without being logged here, unlike
                // Insert, Update and Delete, which log the entity first.
                throw e;
            }
        }

        /// <summary>
        /// 乗換テーブルにデータを新規登録
        /// </summary>
        /// <param name="entity">登録情報</param>
        /// <returns>テーブルの件数</returns>
        public int Insert(TTransfers entity)
        {
            // Adds one row from the entity and returns the affected-row count from
            // ExecuteNonQuery, which is 1 when the insert succeeds. The caller supplies all three
            // key columns, and this method does not check whether a row with the same key already
            // exists.
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder query = new StringBuilder();
                    query.Append("INSERT ");
                    query.Append("INTO t_transfers ");
                    query.Append("  ( ");
                    query.Append("      timetable_id ");
                    query.Append("    , from_stop_id ");
                    query.Append("    , to_stop_id ");
                    query.Append("    , transfer_type ");
                    query.Append("    , min_transfer_time ");
                    query.Append("    , updated_datetime ");
                    query.Append("    , created_datetime ");
                    query.Append("  ) ");
                    query.Append("VALUES ( ");
                    query.Append("      @TimetableId ");
                    query.Append("    , @FromStopId ");
                    query.Append("    , @ToStopId ");
                    query.Append("    , @TransferType ");
                    query.Append("    , @MinTransferTime ");
                    query.Append("    , @UpdatedDatetime ");
                    query.Append("    , @CreatedDatetime ");
                    query.Append(") ");

                    command.CommandText = query.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(query.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // The parameter names must match the @ placeholders in the VALUES list above.
                    // A placeholder with no bound parameter would be sent without a value.
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    command.Parameters.Add(new SQLiteParameter("@FromStopId", entity.FromStopId));
                    command.Parameters.Add(new SQLiteParameter("@ToStopId", entity.ToStopId));
                    command.Parameters.Add(new SQLiteParameter("@TransferType", entity.TransferType));
                    command.Parameters.Add(new SQLiteParameter("@MinTransferTime", entity.MinTransferTime));
                    // Both timestamps are stored as local-time text in the "yyyy/MM/dd HH:mm:ss"
                    // format. DateTime.Now is read twice, so the updated and created values can
                    // differ by a second if a second boundary falls between the two calls.
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // Writes the failing entity's values to the error log before passing the exception
                // on, so the row that caused the failure can be found in the log.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// 指定した乗換テーブルのデータをコピー
        /// </summary>
        /// <param name="fromTimetableId">時刻表ID(コピー元)</param>
        /// <param name="toTimetableId">時刻表ID(コピー先)</param>
        /// <returns>テーブルの件数</returns>
        public int Copy(string fromTimetableId, string toTimetableId)
        {
            // Copies every transfer row of one timetable into another timetable ID with a single
            // INSERT ... SELECT. Stop IDs, transfer type and minimum transfer time are kept, and
            // new timestamps are set. The return value is the number of rows copied, for example 3
            // when the source timetable has three transfers, or 0 when it has none.
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder query = new StringBuilder();
                    query.Append("INSERT ");
                    query.Append("INTO t_transfers ");
                    query.Append("  ( ");
                    query.Append("      timetable_id ");
                    query.Append("    , from_stop_id ");
                    query.Append("    , to_stop_id ");
                    query.Append("    , transfer_type ");
                    query.Append("    , min_transfer_time ");
                    query.Append("    , updated_datetime ");
                    query.Append("    , created_datetime ");
                    query.Append("  ) ");
                    query.Append("SELECT ");
                    // Puts a bound constant in place of the timetable_id column, so every copied
                    // row gets the target ID while the other data columns come from the source
                    // row.
                    query.Append("      @ToTimetableId ");
                    query.Append("    , from_stop_id ");
                    query.Append("    , to_stop_id ");
                    query.Append("    , transfer_type ");
                    query.Append("    , min_transfer_time ");
                    query.Append("    , @UpdatedDatetime ");
                    query.Append("    , @CreatedDatetime ");
                    query.Append("FROM ");
                    query.Append("  t_transfers ");
                    query.Append("WHERE ");
                    // Only rows of the source timetable are selected, so transfers of other
                    // timetables are left untouched.
                    query.Append("  timetable_id = @FromTimetableId ");

                    command.CommandText = query.ToString();
                    // Unlike Insert, Update and Delete, this method binds all parameters before
                    // logging, so the debug output shows the source and target IDs.
                    command.Parameters.Add(new SQLiteParameter("@ToTimetableId", toTimetableId));
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(query.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 乗換テーブルのデータを更新
        /// </summary>
        /// <param name="entity">更新情報</param>
        /// <returns>テーブルの件数</returns>
        public int Update(TTransfers entity)
        {
            // Changes only transfer_type, min_transfer_time and updated_datetime on the row
            // matching all three key columns. created_datetime and the key columns are never
            // changed. The method returns 0 when no row has that key, and it does not throw in
            // that case.
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder query = new StringBuilder();
                    query.Append("UPDATE t_transfers ");
                    query.Append("SET ");
                    query.Append("  transfer_type = @TransferType ");
                    query.Append("  , min_transfer_time = @MinTransferTime ");
                    query.Append("  , updated_datetime = @UpdatedDatetime ");
                    query.Append("WHERE ");
                    // The key is matched on all three columns. Matching on timetable_id alone
                    // would update every transfer of the timetable.
                    query.Append("  timetable_id = @TimetableId ");
                    query.Append("  AND from_stop_id = @FromStopId ");
                    query.Append("  AND to_stop_id = @ToStopId ");

                    command.CommandText = query.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(query.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    command.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    command.Parameters.Add(new SQLiteParameter("@FromStopId", entity.FromStopId));
                    command.Parameters.Add(new SQLiteParameter("@ToStopId", entity.ToStopId));
                    command.Parameters.Add(new SQLiteParameter("@TransferType", entity.TransferType));
                    command.Parameters.Add(new SQLiteParameter("@MinTransferTime", entity.MinTransferTime));
                    // Only updated_datetime is refreshed, in the same text format that Insert
                    // uses, so the two timestamp columns stay comparable as strings.
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // On failure, logs the entity values before passing the exception on, in the same
                // way as Insert.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// 乗換テーブルのデータを削除
        /// </summary>
        /// <param name="entity">検索条件</param>
        /// <returns>テーブルの件数</returns>
        public int Delete(TTransfers entity)
        {
            // Removes the single row whose timetable, from-stop and to-stop IDs all match the
            // entity. Transfer type and minimum transfer time are ignored. The method returns the
            // number of rows deleted, which is 0 when nothing matched.
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder query = new StringBuilder();
                    query.Append("DELETE ");
                    query.Append("FROM ");
                    query.Append("  t_transfers ");
                    query.Append("WHERE ");
                    query.Append("  timetable_id = @TimetableId ");
                    query.Append("  AND from_stop_id = @FromStopId ");
                    query.Append("  AND to_stop_id = @ToStopId ");

                    command.CommandText = query.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(query.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // All three key values are bound even when some are null or empty. Because the
                    // query does not handle null, a null key value matches no row, so nothing is
                    // deleted.
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    command.Parameters.Add(new SQLiteParameter("@FromStopId", entity.FromStopId));
                    command.Parameters.Add(new SQLiteParameter("@ToStopId", entity.ToStopId));

                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // Logs the key values that failed to delete before passing the exception on.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// 乗換テーブルのデータを取得(複数時刻表エクスポート用)
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="fromStopId">出発バス停ID</param>
        /// <param name="toStopId">到着バス停ID</param>
        /// <returns>乗換テーブルのデータ</returns>
        public List<TTransfers> SelectForMultiExport(string timetableId = null, string fromStopId = null, string toStopId = null)
        {
            // Filters in the same way as Select, but returns each stop ID with "__" and the
            // timetable ID added to the end. For example, from_stop_id "S1" in timetable "T2"
            // comes back as "S1__T2", so the same stop ID in two timetables gives two distinct
            // values.
            try
            {
                List<TTransfers> list = new List<TTransfers>();

                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder query = new StringBuilder();
                    query.Append("SELECT ");
                    query.Append("  timetable_id AS TimetableId ");
                    // A null or empty stop ID is returned as '' with no suffix. Without the CASE,
                    // SQLite's || operator would turn a NULL stop into NULL and an empty one into
                    // "__T2".
                    query.Append("  , CASE WHEN from_stop_id IS NULL OR from_stop_id = '' THEN '' ");
                    query.Append("    ELSE from_stop_id || '__' || timetable_id END AS FromStopId ");
                    query.Append("  , CASE WHEN to_stop_id IS NULL OR to_stop_id = '' THEN '' ");
                    query.Append("    ELSE to_stop_id || '__' || timetable_id END AS ToStopId ");
                    query.Append("  , transfer_type AS TransferType ");
                    query.Append("  , min_transfer_time AS MinTransferTime ");
                    query.Append("FROM ");
                    query.Append("  t_transfers ");

                    // The filters compare against the raw stored columns, not the suffixed
                    // aliases, so callers must pass plain stop IDs such as "S1", not "S1__T2".
                    if (!string.IsNullOrEmpty(timetableId) ||
                        !string.IsNullOrEmpty(fromStopId) ||
                        !string.IsNullOrEmpty(toStopId))
                    {
                        query.Append("WHERE ");
                        List<string> where = new List<string>();
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            where.Add("  timetable_id = @TimetableId ");
                            command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }

                        if (!string.IsNullOrEmpty(fromStopId))
                        {
                            where.Add("  from_stop_id = @FromStopId ");
                            command.Parameters.Add(new SQLiteParameter("@FromStopId", fromStopId));
                        }

                        if (!string.IsNullOrEmpty(toStopId))
                        {
                            where.Add("  to_stop_id = @ToStopId ");
                            command.Parameters.Add(new SQLiteParameter("@ToStopId", toStopId));
                        }

                        // The conditions are joined with "AND " in the same way as in Select, so
                        // one filter yields a single condition and several filters are all
                        // required to match.
                        query.Append(string.Join("AND ", where));
                    }

                    command.CommandText = query.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(query.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TTransfers entity = new TTransfers();
                                // The suffixed values arrive under the aliases FromStopId and
                                // ToStopId, so the entities carry the changed IDs and not the
                                // stored ones.
                                Utils.ConvertToEntity(reader, entity);
                                list.Add(entity);
                            }
                        }
                    }
                }

                return list;
            }
            catch (Exception e)
            {
                // Errors are passed on without logging, as in Select.
                throw e;
            }
        }
    }
}
