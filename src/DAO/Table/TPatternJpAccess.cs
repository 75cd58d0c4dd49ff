/*
 * Reads, inserts and deletes rows of the SQLite table t_pattern_jp through the connection of a
 * BaseConnection passed to the constructor. Each method builds its SQL in a StringBuilder, binds
 * values as named parameters, writes the SQL and parameters to the debug log when
 * Utils.IsWriteDebug is on, and runs the command. Select and SelectForMultiExport share the same
 * optional filtering and turn rows into TPatternJp entities through Utils.ConvertToEntity.
 * SelectForMultiExport differs only in returning a pattern id combined with the timetable id.
 * Failures are rethrown to the caller; Insert and Delete first log the values they were working
 * on.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Data.SQLite;
using GTFSApp.Base;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;

namespace GTFSApp.DAO.Table
{
    /// <summary>
    /// t_pattern_jp台帳アクセスクラス
    /// </summary>
    internal class TPatternJpAccess
    {
        /// <summary>
        /// Connection taken from the BaseConnection; this class creates commands on it but never
        /// opens, closes or disposes it, so the caller must keep it open for every call.
        /// </summary>
        private readonly SQLiteConnection _conn;
        /// <summary>
        /// Logger named after the declaring type, found through reflection at field initialisation.
        /// </summary>
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn">BaseConnectionインスタンス</param>
        public TPatternJpAccess(BaseConnection conn)
        {
            _conn = conn.Connection;
        }

        /// <summary>
        /// SELECT実行
        /// </summary>
        /// <returns>SQLSELECT文実行結果</returns>
        public List<TPatternJp> Select(string timetableId = null, string jpPatternId = null)
        {

            try
            {
                List<TPatternJp> result = new List<TPatternJp>();

                using (var command = _conn.CreateCommand())
                {
                    var sb = new StringBuilder();

                    sb.Append("SELECT ");
                    sb.Append("  timetable_id AS TimetableId ");
                    sb.Append("  , jp_pattern_id AS JpPatternId ");
                    sb.Append("  , route_update_date AS RouteUpdateDate ");
                    sb.Append("  , origin_stop AS OriginStop ");
                    sb.Append("  , via_stop AS ViaStop ");
                    sb.Append("  , destination_stop AS DestinationStop ");
                    sb.Append("FROM ");
                    sb.Append("  t_pattern_jp ");

                    // A null or empty argument means no filter on that column, so calling with no
                    // arguments leaves out WHERE and returns every row.
                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(jpPatternId))
                    {
                        sb.Append("WHERE ");

                        var whereList = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            whereList.Add("  timetable_id = @TimetableId ");
                            // The parameter is bound in the same branch that adds its placeholder,
                            // so the SQL text and the parameter collection always match.
                            command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }

                        if (!string.IsNullOrEmpty(jpPatternId))
                        {
                            whereList.Add("  jp_pattern_id = @JpPatternId ");
                            command.Parameters.Add(new SQLiteParameter("@JpPatternId", jpPatternId));
                        }

                        // Each clause ends with a space, so joining with "AND " gives, for both
                        // filters, "timetable_id = @TimetableId AND   jp_pattern_id = @JpPatternId
                        // "; with one filter, no AND is emitted.
                        sb.Append(string.Join("AND ", whereList));
                    }
                    command.CommandText = sb.ToString();

                    // Logged after CommandText is set and all parameters are bound, so the dump
                    // shows the exact statement that runs.
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (var reader = command.ExecuteReader())
                    {
                        // With no matching rows the loop is skipped and an empty list is returned,
                        // never null.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entity = new TPatternJp();
                                // The column aliases in the SELECT use the same names as the
                                // TPatternJp properties seen in Insert; each row is handed to
                                // ConvertToEntity to fill a fresh entity.
                                Utils.ConvertToEntity(reader, entity);

                                result.Add(entity);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions from building or running the query go to the caller unchanged in
                // type, with nothing logged here.
                throw ex;
            }
        }

        /// <summary>
        /// INSERT実行
        /// </summary>
        /// <param name="entity">TPatternJpエンティティ</param>
        /// <returns>SQLINSERT文実行結果</returns>
        public int Insert(TPatternJp entity)
        {

            try
            {
                using (var command = _conn.CreateCommand())
                {
                    var sb = new StringBuilder();

                    sb.Append("INSERT ");
                    sb.Append("INTO t_pattern_jp ");
                    sb.Append("  ( ");
                    sb.Append("      timetable_id ");
                    sb.Append("    , jp_pattern_id ");
                    sb.Append("    , route_update_date ");
                    sb.Append("    , origin_stop ");
                    sb.Append("    , via_stop ");
                    sb.Append("    , destination_stop ");
                    sb.Append("    , updated_datetime ");
                    sb.Append("    , created_datetime ");
                    sb.Append("  ) ");
                    sb.Append("VALUES ( ");
                    sb.Append("      @TimetableId ");
                    sb.Append("    , @JpPatternId ");
                    sb.Append("    , @RouteUpdateDate ");
                    sb.Append("    , @OriginStop ");
                    sb.Append("    , @ViaStop ");
                    sb.Append("    , @DestinationStop ");
                    sb.Append("    , @UpdatedDatetime ");
                    sb.Append("    , @CreatedDatetime ");
                    sb.Append(") ");
                    command.CommandText = sb.ToString();

                    // Each entity property goes into the placeholder with the same name. A null
                    // property value is bound as SQL NULL.
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    command.Parameters.Add(new SQLiteParameter("@JpPatternId", entity.JpPatternId));
                    command.Parameters.Add(new SQLiteParameter("@RouteUpdateDate", entity.RouteUpdateDate));
                    command.Parameters.Add(new SQLiteParameter("@OriginStop", entity.OriginStop));
                    command.Parameters.Add(new SQLiteParameter("@ViaStop", entity.ViaStop));
                    command.Parameters.Add(new SQLiteParameter("@DestinationStop", entity.DestinationStop));
                    // Both timestamps are text of the form yyyy/MM/dd HH:mm:ss in local time.
                    // Because the width is fixed, comparing them as strings follows time order.
                    // Each one reads DateTime.Now separately.
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }
                    // Returns the number of rows affected, which is 1 when the insert succeeds.
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Logs the entity's contents so the failing row can be identified before the
                // exception goes on to the caller.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }


        /// <summary>
        /// DELETE実行
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="jpPatternId">パターンID</param>
        /// <returns>SQLDELETE文実行結果</returns>
        public int Delete(string timetableId, string jpPatternId)
        {

            try
            {
                using (var command = _conn.CreateCommand())
                {
                    var sb = new StringBuilder();

                    sb.Append("DELETE ");
                    sb.Append("FROM ");
                    sb.Append("  t_pattern_jp ");
                    sb.Append("WHERE ");
                    // Both key columns are required. A null argument is bound as NULL, and "=
                    // NULL" is never true in SQL, so such a call deletes nothing and returns 0.
                    sb.Append("  timetable_id = @TimetableId ");
                    sb.Append("  AND jp_pattern_id = @JpPatternId ");

                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    command.Parameters.Add(new SQLiteParameter("@JpPatternId", jpPatternId));

                    command.CommandText = sb.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }
                    // Returns how many rows were removed, 0 when no row matches the pair.
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Records the key pair that failed before passing the exception on.
                logger.Error($"timetableId: {timetableId}, jpPatternId: {jpPatternId}");
                throw ex;
            }
        }

        /// <summary>
        /// 複数選択エクスポート用のSELECT
        /// </summary>
        public List<TPatternJp> SelectForMultiExport(string timetableId = null, string jpPatternId = null)
        {
            try
            {
                List<TPatternJp> result = new List<TPatternJp>();

                using (var command = _conn.CreateCommand())
                {
                    var sb = new StringBuilder();

                    sb.Append("SELECT ");
                    sb.Append("  timetable_id AS TimetableId ");
                    // Makes the pattern id unique across timetables by appending two underscores
                    // and the timetable id. For example, pattern "P1" in timetable "T2" becomes
                    // "P1__T2". In SQLite, || yields NULL if either column is NULL.
                    sb.Append("  , jp_pattern_id || '__' || timetable_id AS JpPatternId ");
                    sb.Append("  , route_update_date AS RouteUpdateDate ");
                    sb.Append("  , origin_stop AS OriginStop ");
                    sb.Append("  , via_stop AS ViaStop ");
                    sb.Append("  , destination_stop AS DestinationStop ");
                    sb.Append("FROM ");
                    sb.Append("  t_pattern_jp ");

                    // Filters work as in Select. The jpPatternId filter matches the stored
                    // jp_pattern_id column, not the combined value, so callers pass the plain
                    // pattern id.
                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(jpPatternId))
                    {
                        sb.Append("WHERE ");

                        var whereList = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            whereList.Add("  timetable_id = @TimetableId ");
                            command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }

                        if (!string.IsNullOrEmpty(jpPatternId))
                        {
                            whereList.Add("  jp_pattern_id = @JpPatternId ");
                            command.Parameters.Add(new SQLiteParameter("@JpPatternId", jpPatternId));
                        }

                        sb.Append(string.Join("AND ", whereList));
                    }
                    command.CommandText = sb.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entity = new TPatternJp();
                                // ConvertToEntity receives the combined id under the JpPatternId
                                // alias, so the entity's JpPatternId holds the suffixed form and
                                // not the stored value.
                                Utils.ConvertToEntity(reader, entity);

                                result.Add(entity);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Passes failures to the caller as Select does, without logging.
                throw ex;
            }
        }
    }
}
