/*
 * Reads and writes rows of the SQLite table t_translations, where each row holds one translated
 * string for a timetable. A row is keyed by source table name, field name and language, plus
 * either a record id (with a sub id for stop_times) or the literal field value being translated.
 * Each method that runs SQL builds it in a StringBuilder, binds values as named parameters on a
 * new command from the shared connection, optionally logs the SQL and parameters, then executes
 * and disposes the command. Insert and UpdateTranslation choose the record-keyed or value-keyed
 * form from whether FieldValue is empty, while Delete and DeleteByValue each handle one form.
 * SelectTranslationsEachTable joins translations back to their source rows to recover the original
 * text, SelectV2 merges its per-table results, and DeleteIfUnused gates DeleteByValue on
 * ReferenceCount.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Text;
using GTFSApp.Base;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;

namespace GTFSApp.DAO.Table
{
    /// <summary>
    /// Keeps one connection taken from a BaseConnection and never closes it; only the per-call
    /// commands and readers are disposed here, and no method opens a transaction, so the caller
    /// owns the connection's lifetime.
    /// </summary>
    class TTranslationsAccess
    {
        /// <summary>
        /// Set once in the constructor; every command in this class is created from it.
        /// </summary>
        private SQLiteConnection _conn { get; set; }

        /// <summary>
        /// ロガー
        /// </summary>
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Source table names as stored in t_translations.table_name; ReferenceCount and
        /// SelectTranslationsEachTable prefix them with "t_" to reach the matching source table, so
        /// "stops" becomes t_stops.
        /// </summary>
        public static class TableName
        {
            public static readonly string Agency = "agency";
            public static readonly string Stops = "stops";
            public static readonly string Routes = "routes";
            public static readonly string Trips = "trips";
            public static readonly string StopTimes = "stop_times";
            public static readonly string FeedInfo = "feed_info";
            public static readonly string Pathways = "pathways";
            public static readonly string Levels = "levels";
            public static readonly string Attributions = "attributions";

            /// <summary>
            /// Maps a table name to the column holding its record id; filled once by the static
            /// constructor and only read afterwards. FeedInfo has no entry.
            /// </summary>
            private static readonly Dictionary<string, string> _fieldNameTable = new Dictionary<string, string>();

            /// <summary>
            /// stop_times maps to trip_id because a stop_times row is identified by trip_id
            /// together with stop_sequence, which SelectSubIdField supplies.
            /// </summary>
            static TableName()
            {
                _fieldNameTable[Agency] = "agency_id";
                _fieldNameTable[Stops] = "stop_id";
                _fieldNameTable[Routes] = "route_id";
                _fieldNameTable[Trips] = "trip_id";
                _fieldNameTable[StopTimes] = "trip_id";
                _fieldNameTable[Pathways] = "pathway_id";
                _fieldNameTable[Levels] = "level_id";
                _fieldNameTable[Attributions] = "attribution_id";
            }

            /// <summary>
            /// Returns null for any name without an entry, such as "feed_info" or an unknown
            /// string, instead of throwing; a null tableName makes ContainsKey throw
            /// ArgumentNullException.
            /// </summary>
            public static string SelectIdField(string tableName)
            {
                if (!_fieldNameTable.ContainsKey(tableName))
                    return null;

                return _fieldNameTable[tableName];
            }

            /// <summary>
            /// The result is non-null exactly for "stop_times" and null for anything else,
            /// including null; Insert and UpdateTranslation use that test to decide whether
            /// record_sub_id is part of the key.
            /// </summary>
            public static string SelectSubIdField(string tableName)
            {
                if (!(tableName == StopTimes))
                    return null;

                return "stop_sequence";
            }

        }

        /// <summary>
        /// Column names stored in t_translations.field_name; SelectV2 pairs five of them with their
        /// source tables.
        /// </summary>
        public static class FieldName
        {
            public static readonly string AgencyName = "agency_name";
            public static readonly string RouteLongName = "route_long_name";
            public static readonly string RouteShortName = "route_short_name";
            public static readonly string StopHeadsign = "stop_headsign";
            public static readonly string TripHeadsign = "trip_headsign";
            public static readonly string StopName = "stop_name";
        }

        /// <summary>
        /// Column list shared by SelectV3 and SelectByValue, ending in a space so "FROM" can follow
        /// directly. The aliases are the column names the reader hands to Utils.ConvertToEntity for
        /// TTranslationsV3. The CASE turns a stored record_sub_id of 'NONE' into an empty string in
        /// the result only; WHERE clauses still compare the stored value.
        /// </summary>
        private readonly string _selectSqlStringV3 =
            "SELECT\r\n" +
            "  id AS Id \r\n" +
            "  , timetable_id AS TimetableId \r\n" +
            "  , table_name AS TableName \r\n" +
            "  , field_name AS FieldName \r\n" +
            "  , language AS Language \r\n" +
            "  , translation AS Translation \r\n" +
            "  , record_id AS RecordId \r\n" +
            "  , CASE WHEN record_sub_id = 'NONE' THEN ''\r\n" +
            "        ELSE record_sub_id END AS RecordSubId \r\n" +
            "  , field_value AS FieldValue ";

        /// <summary>
        /// Only the Connection of the BaseConnection is kept.
        /// </summary>
        public TTranslationsAccess(BaseConnection conn)
        {
            _conn = conn.Connection;
        }

        #region Select
        /// <summary>
        /// Returns the translations of one timetable, narrowed by each optional filter that is
        /// non-empty; null and "" both mean no filter, so rows cannot be selected by an empty
        /// record_id or record_sub_id. Example: SelectV3(5, "stop_times", null, "T1") returns the
        /// rows for trip T1 of timetable 5 in every field, language and stop sequence.
        /// </summary>
        public List<TTranslationsV3> SelectV3(decimal timetableId, string tableName = null, string translationField = null, string recordId = null, string recordSubId = null)
        {
            try
            {
                List<TTranslationsV3> listTranslation = new List<TTranslationsV3>();

                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder sqlBuilder = new StringBuilder(_selectSqlStringV3);
                    sqlBuilder.Append("FROM ");
                    sqlBuilder.Append("  t_translations ");

                    // The timetable condition is always added, so the list is never empty and the
                    // WHERE clause is always emitted.
                    List<string> listWhere = new List<string>();
                    listWhere.Add("  timetable_id = @TimetableId ");
                    // Parameters are bound by name, so the order they are added in need not follow
                    // the SQL.
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));

                    if (!string.IsNullOrEmpty(tableName))
                    {
                        listWhere.Add("  table_name = @TableName ");
                        command.Parameters.Add(new SQLiteParameter("@TableName", tableName));
                    }

                    if (!string.IsNullOrEmpty(translationField))
                    {
                        listWhere.Add("  field_name = @FieldName ");
                        command.Parameters.Add(new SQLiteParameter("@FieldName", translationField));
                    }

                    if (!string.IsNullOrEmpty(recordId))
                    {
                        listWhere.Add("  record_id = @RecordId ");
                        command.Parameters.Add(new SQLiteParameter("@RecordId", recordId));
                    }

                    // Compares the stored record_sub_id, so passing "NONE" matches rows that the
                    // SELECT list reports with an empty RecordSubId.
                    if (!string.IsNullOrEmpty(recordSubId))
                    {
                        listWhere.Add("  record_sub_id = @RecordSubId ");
                        command.Parameters.Add(new SQLiteParameter("@RecordSubId", recordSubId));
                    }

                    if (0 < listWhere.Count)
                    {
                        sqlBuilder.Append("WHERE ");
                        // Each condition starts with spaces and ends with a space, so joining with
                        // "AND " yields "  timetable_id = @TimetableId AND   table_name =
                        // @TableName " and so on.
                        sqlBuilder.Append(string.Join("AND ", listWhere));
                    }

                    command.CommandText = sqlBuilder.ToString();

                    // Only when Utils.IsWriteDebug is set are the finished SQL text and the bound
                    // parameters logged at debug level; the query itself is the same either way.
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sqlBuilder.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // When nothing matches, the method returns the empty list created above, not
                    // null.
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TTranslationsV3 resultRow = new TTranslationsV3();
                                Utils.ConvertToEntity(reader, resultRow);
                                listTranslation.Add(resultRow);
                            }
                        }
                    }
                }

                return listTranslation;
            }
            catch (Exception ex)
            {
                // 例外はcatchしたところでスローしておく
                throw ex;
            }
        }

        /// <summary>
        /// Builds flat entities from six queries. Five join a fixed column (agency_name, stop_name,
        /// route_long_name, trip_headsign, stop_headsign) to its source row to read the original
        /// text, and the sixth takes value-keyed rows where field_value already is the original
        /// text. No table name or record id is carried into the result.
        /// </summary>
        public List<TTranslationsV2> SelectV2(decimal timetableId)
        {
            try
            {
                List<TTranslationsV2> result = new List<TTranslationsV2>();

                // The first call creates the list and each later call appends to it, so results
                // keep this table order.
                List<TranslationsEachTable> listTranslationsEach = SelectTranslationsEachTable(timetableId, TableName.Agency, FieldName.AgencyName);
                listTranslationsEach.AddRange(SelectTranslationsEachTable(timetableId, TableName.Stops, FieldName.StopName));
                listTranslationsEach.AddRange(SelectTranslationsEachTable(timetableId, TableName.Routes, FieldName.RouteLongName));
                listTranslationsEach.AddRange(SelectTranslationsEachTable(timetableId, TableName.Trips, FieldName.TripHeadsign));
                listTranslationsEach.AddRange(SelectTranslationsEachTable(timetableId, TableName.StopTimes, FieldName.StopHeadsign));
                // With no table name, SelectTranslationsEachTable reads only rows with a non-empty
                // field_value, uses field_value as TranslationField, and applies no join and no
                // table or field filter.
                listTranslationsEach.AddRange(SelectTranslationsEachTable(timetableId));


                // Distinct drops entries equal under TranslationsEachTable's equality before
                // conversion, so repeats that compare equal yield one entity.
                foreach (TranslationsEachTable each in listTranslationsEach.Distinct())
                {
                    // Only the timetable id, the original text, the language and the translation
                    // are passed; the other constructor slots get null.
                    TTranslationsV2 entity = new TTranslationsV2(timetableId, null, each.TranslationField, each.Language, each.Translation, null, null);
                    result.Add(entity);
                }

                return result;
            }
            catch (Exception ex)
            {
                // 例外はcatchしたところでスローしておく
                throw ex;
            }
        }

        /// <summary>
        /// 対象テーブルのIDに紐づく行が、指定した値でSELECTしてくる
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="tableName"></param>
        /// <param name="translationField"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public List<TTranslationsV3> SelectByValue(decimal timetableId, string tableName, string translationField, string fieldValue)
        {
            // Returns value-keyed translations of one original text. All four conditions are
            // required, so ("stops","stop_name","Central") finds every language's translation of
            // "Central" stored by value, but not record-keyed rows, which Insert stores with
            // field_value "".
            try
            {
                List<TTranslationsV3> listTranslation = new List<TTranslationsV3>();

                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder sqlBuilder = new StringBuilder(_selectSqlStringV3);
                    sqlBuilder.Append("FROM ");
                    sqlBuilder.Append("  t_translations ");
                    sqlBuilder.Append("WHERE ");
                    sqlBuilder.Append("  timetable_id = @TimetableId ");
                    sqlBuilder.Append("  AND table_name = @TableName ");
                    sqlBuilder.Append("  AND field_name = @FieldName ");
                    sqlBuilder.Append("  AND field_value = @FieldValue ");

                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    command.Parameters.Add(new SQLiteParameter("@TableName", tableName));
                    command.Parameters.Add(new SQLiteParameter("@FieldValue", fieldValue));
                    command.Parameters.Add(new SQLiteParameter("@FieldName", translationField));

                    command.CommandText = sqlBuilder.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sqlBuilder.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TTranslationsV3 resultRow = new TTranslationsV3();
                                Utils.ConvertToEntity(reader, resultRow);
                                listTranslation.Add(resultRow);
                            }
                        }
                    }
                }

                return listTranslation;
            }
            catch (Exception ex)
            {
                // 例外はcatchしたところでスローしておく
                throw ex;
            }
        }

        #endregion

        #region Insert
        /// <summary>
        /// 翻訳の登録
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int Insert(TTranslationsV3 entity)
        {
            // Inserts one row and returns the affected-row count from ExecuteNonQuery. When
            // FieldValue is null or empty the row is record-keyed; otherwise it is value-keyed and
            // record_id and record_sub_id are stored as empty strings. id is not in the column
            // list, so its value comes from the table.
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder sqlBuilder = new StringBuilder();

                    sqlBuilder.Append("INSERT ");
                    sqlBuilder.Append("INTO t_translations ");
                    sqlBuilder.Append("  ( ");
                    sqlBuilder.Append("      timetable_id ");
                    sqlBuilder.Append("    , table_name ");
                    sqlBuilder.Append("    , field_name ");
                    sqlBuilder.Append("    , language ");
                    sqlBuilder.Append("    , translation ");
                    sqlBuilder.Append("    , record_id ");
                    sqlBuilder.Append("    , record_sub_id ");
                    sqlBuilder.Append("    , field_value ");
                    sqlBuilder.Append("    , updated_datetime ");
                    sqlBuilder.Append("    , created_datetime ");
                    sqlBuilder.Append("  ) ");
                    sqlBuilder.Append("VALUES ( ");
                    sqlBuilder.Append("      @TimetableId ");
                    sqlBuilder.Append("    , @TableName ");
                    sqlBuilder.Append("    , @FieldName ");
                    sqlBuilder.Append("    , @Language ");
                    sqlBuilder.Append("    , @Translation ");
                    sqlBuilder.Append("    , @RecordId ");
                    sqlBuilder.Append("    , @RecordSubId ");
                    sqlBuilder.Append("    , @FieldValue ");
                    sqlBuilder.Append("    , @UpdatedDatetime ");
                    sqlBuilder.Append("    , @CreatedDatetime ");
                    sqlBuilder.Append(") ");

                    command.CommandText = sqlBuilder.ToString();

                    command.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    command.Parameters.Add(new SQLiteParameter("@TableName", entity.TableName));
                    command.Parameters.Add(new SQLiteParameter("@FieldName", entity.FieldName));
                    command.Parameters.Add(new SQLiteParameter("@Language", entity.Language));
                    command.Parameters.Add(new SQLiteParameter("@Translation", entity.Translation));
                    // Both timestamps are local time as text in "yyyy/MM/dd HH:mm:ss"; each reads
                    // DateTime.Now separately, so they can differ when the second changes between
                    // the two reads.
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    // Example: TableName "stop_times", RecordId "T1", RecordSubId "3", FieldValue
                    // "" stores "T1", "3", "". The same entity with TableName "stops" stores
                    // record_sub_id "" because only stop_times uses a sub id. With FieldValue
                    // "Central" it stores "", "", "Central" whatever the record ids hold.
                    if (string.IsNullOrEmpty(entity.FieldValue))
                    {
                        bool subIdRequired = TTranslationsAccess.TableName.SelectSubIdField(entity.TableName) != null;

                        command.Parameters.Add(new SQLiteParameter("@RecordId", entity.RecordId));
                        command.Parameters.Add(new SQLiteParameter("@RecordSubId", subIdRequired ? entity.RecordSubId : ""));
                        command.Parameters.Add(new SQLiteParameter("@FieldValue", ""));
                    }
                    else
                    {
                        command.Parameters.Add(new SQLiteParameter("@RecordId", ""));
                        command.Parameters.Add(new SQLiteParameter("@RecordSubId", ""));
                        command.Parameters.Add(new SQLiteParameter("@FieldValue", entity.FieldValue));
                    }

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sqlBuilder.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // 実行Query(execute)を受け取って、実行結果を返します
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The entity is logged before rethrowing so the failing values appear in the error
                // log.
                logger.Error(Utils.GetEntityToString(entity));

                // 例外はcatchしたところでスローしておく
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// 対象のTimetableのデータを全件コピー
        /// ※前提：対象データが存在しないこと
        /// </summary>
        /// <param name="fromTimetableId">コピー元のTimetableId</param>
        /// <param name="toTimetableId">コピー先のTimetableId</param>
        /// <returns>Insert件数</returns>
        public int Copy(string fromTimetableId, string toTimetableId)
        {
            // Copies every translation row of one timetable to another in a single INSERT ...
            // SELECT and returns how many rows were inserted, zero when the source has none.
            // Content columns are copied as stored; only timetable_id and both timestamps are
            // replaced, and id is left to the table.
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder sqlBuilder = new StringBuilder();

                    sqlBuilder.Append("INSERT ");
                    sqlBuilder.Append("INTO t_translations ");
                    sqlBuilder.Append("  ( ");
                    sqlBuilder.Append("      timetable_id ");
                    sqlBuilder.Append("    , table_name ");
                    sqlBuilder.Append("    , field_name ");
                    sqlBuilder.Append("    , language ");
                    sqlBuilder.Append("    , translation ");
                    sqlBuilder.Append("    , record_id ");
                    sqlBuilder.Append("    , record_sub_id ");
                    sqlBuilder.Append("    , field_value ");
                    sqlBuilder.Append("    , updated_datetime ");
                    sqlBuilder.Append("    , created_datetime ");
                    sqlBuilder.Append("  ) ");
                    sqlBuilder.Append("SELECT ");
                    // The target id is selected as a constant, so every copied row receives it.
                    sqlBuilder.Append("      @ToTimetableId ");
                    sqlBuilder.Append("    , table_name ");
                    sqlBuilder.Append("    , field_name ");
                    sqlBuilder.Append("    , language ");
                    sqlBuilder.Append("    , translation ");
                    sqlBuilder.Append("    , record_id ");
                    sqlBuilder.Append("    , record_sub_id ");
                    sqlBuilder.Append("    , field_value ");
                    sqlBuilder.Append("    , @UpdatedDatetime ");
                    sqlBuilder.Append("    , @CreatedDatetime ");
                    sqlBuilder.Append("FROM ");
                    sqlBuilder.Append("  t_translations ");
                    sqlBuilder.Append("WHERE ");
                    sqlBuilder.Append("  timetable_id = @FromTimetableId ");

                    command.CommandText = sqlBuilder.ToString();

                    // Unlike the other methods, both timetable ids are bound here as strings.
                    command.Parameters.Add(new SQLiteParameter("@ToTimetableId", toTimetableId));
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    command.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sqlBuilder.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // 例外はcatchしたところでスローしておく
                throw ex;
            }
        }

        #region Delete

        /// <summary>
        /// Changes only translation and updated_datetime on rows matching timetable, table, field,
        /// language and the same key form Insert uses. Returns the number of rows changed, 0 when
        /// nothing matches; it never inserts a missing row.
        /// </summary>
        public int UpdateTranslation(TTranslationsV3 entity)
        {
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder sqlBuilder = new StringBuilder();

                    sqlBuilder.Append("UPDATE t_translations ");
                    sqlBuilder.Append("SET ");
                    sqlBuilder.Append("  translation = @Translation ");
                    sqlBuilder.Append("  , updated_datetime = @UpdatedDatetime ");
                    sqlBuilder.Append("WHERE ");
                    sqlBuilder.Append("  timetable_id = @TimetableId ");
                    sqlBuilder.Append("  AND table_name = @TableName ");
                    sqlBuilder.Append("  AND field_name = @FieldName ");
                    sqlBuilder.Append("  AND language = @Language ");

                    command.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    command.Parameters.Add(new SQLiteParameter("@TableName", entity.TableName));
                    command.Parameters.Add(new SQLiteParameter("@FieldName", entity.FieldName));
                    command.Parameters.Add(new SQLiteParameter("@Language", entity.Language));
                    command.Parameters.Add(new SQLiteParameter("@Translation", entity.Translation));
                    command.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    // Record-keyed when FieldValue is empty: record_id must match, and
                    // record_sub_id must match only for stop_times; for other tables record_sub_id
                    // is not compared at all.
                    if (string.IsNullOrEmpty(entity.FieldValue))
                    {
                        sqlBuilder.Append("  AND record_id = @RecordId ");
                        command.Parameters.Add(new SQLiteParameter("@RecordId", entity.RecordId));

                        bool subIdRequired = TTranslationsAccess.TableName.SelectSubIdField(entity.TableName) != null;

                        if (subIdRequired)
                        {
                            sqlBuilder.Append("  AND record_sub_id = @RecordSubId ");
                            command.Parameters.Add(new SQLiteParameter("@RecordSubId", entity.RecordSubId));
                        }
                    }
                    else
                    {
                        // Value-keyed: record_id and record_sub_id are not compared.
                        sqlBuilder.Append("  AND field_value = @FieldValue ");
                        command.Parameters.Add(new SQLiteParameter("@FieldValue", entity.FieldValue));
                    }

                    command.CommandText = sqlBuilder.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sqlBuilder.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // 実行Query(execute)を受け取って、実行結果を返します
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                logger.Error(Utils.GetEntityToString(entity));

                // 例外はcatchしたところでスローしておく
                throw ex;
            }
        }

        /// <summary>
        /// Deletes record-keyed translations in every language and returns the count removed. When
        /// recordSubId is null or empty, all sub ids of the record go, so Delete(tt, "stop_times",
        /// "stop_headsign", "T1") removes the stop_headsign translations for every stop sequence of
        /// trip T1.
        /// </summary>
        public int Delete(decimal timetableId, string tableName, string fieldName, string recordId, string recordSubId = null)
        {
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder sqlBuilder = new StringBuilder();

                    sqlBuilder.Append("DELETE ");
                    sqlBuilder.Append("FROM ");
                    sqlBuilder.Append("  t_translations ");
                    sqlBuilder.Append("WHERE ");
                    sqlBuilder.Append("  timetable_id = @TimetableId ");
                    sqlBuilder.Append("  AND table_name = @TableName ");
                    sqlBuilder.Append("  AND field_name = @FieldName ");
                    sqlBuilder.Append("  AND record_id = @RecordId ");

                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    command.Parameters.Add(new SQLiteParameter("@TableName", tableName));
                    command.Parameters.Add(new SQLiteParameter("@FieldName", fieldName));
                    command.Parameters.Add(new SQLiteParameter("@RecordId", recordId));

                    if (!string.IsNullOrEmpty(recordSubId))
                    {
                        sqlBuilder.Append("  AND record_sub_id = @RecordSubId ");
                        command.Parameters.Add(new SQLiteParameter("@RecordSubId", recordSubId));
                    }

                    command.CommandText = sqlBuilder.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sqlBuilder.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // 実行Query(execute)を受け取って、実行結果を返します
                    return command.ExecuteNonQuery();

                }
            }
            catch (Exception ex)
            {
                // Logs the arguments before rethrowing, since this method has no entity to log.
                logger.Error(String.Format("timetableId: {0}, tableName: {1}, fieldName: {2}, recordId: {3}, recordSubId: {4}"
                    , timetableId, tableName, fieldName, recordId, recordSubId));

                throw ex;
            }
        }

        /// <summary>
        /// Deletes every value-keyed translation of one original text in one field, across all
        /// languages, and returns the count removed.
        /// </summary>
        public int DeleteByValue(decimal timetableId, string tableName, string fieldName, string fieldValue)
        {
            try
            {
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder sqlBuilder = new StringBuilder();

                    sqlBuilder.Append("DELETE ");
                    sqlBuilder.Append("FROM ");
                    sqlBuilder.Append("  t_translations ");
                    sqlBuilder.Append("WHERE ");
                    sqlBuilder.Append("  timetable_id = @TimetableId ");
                    sqlBuilder.Append("  AND table_name = @TableName ");
                    sqlBuilder.Append("  AND field_name = @FieldName ");
                    sqlBuilder.Append("  AND field_value = @FieldValue ");

                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    command.Parameters.Add(new SQLiteParameter("@TableName", tableName));
                    command.Parameters.Add(new SQLiteParameter("@FieldName", fieldName));
                    command.Parameters.Add(new SQLiteParameter("@FieldValue", fieldValue));

                    command.CommandText = sqlBuilder.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sqlBuilder.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // 実行Query(execute)を受け取って、実行結果を返します
                    return command.ExecuteNonQuery();

                }
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("timetableId: {0}, tableName: {1}, fieldName: {2}, fieldValue: {3}"
                    , timetableId, tableName, fieldName, fieldValue));

                throw ex;
            }
        }

        /// <summary>
        /// Removes value-keyed translations of fieldValue only when ReferenceCount finds no
        /// t_&lt;tableName&gt; row in this timetable whose fieldName column still holds it;
        /// otherwise returns 0. The count and the delete are two separate commands. Example: two
        /// t_stops rows named "Central" give a count of 2, so nothing is deleted.
        /// </summary>
        public int DeleteIfUnused(decimal timetableId, string tableName, string fieldName, string fieldValue)
        {
            if (ReferenceCount(timetableId, tableName, fieldName, fieldValue) == 0)
                return DeleteByValue(timetableId, tableName, fieldName, fieldValue);
            else
                return 0;
        }

        /// <summary>
        /// Counts rows of t_&lt;tableName&gt; in this timetable whose fieldName column equals
        /// fieldValue. Table and column names cannot be bound as parameters, so they are inserted
        /// as quoted identifiers, while the timetable id and value are bound.
        /// </summary>
        public int ReferenceCount(decimal timetableId, string tableName, string fieldName, string fieldValue)
        {
            try
            {

                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    // Example: ("stops", "stop_name") yields FROM "t_stops" WHERE timetable_id =
                    // @TimetableId AND "stop_name" = @FieldValue.
                    StringBuilder sqlBuilder = new StringBuilder(
                        "SELECT \r\n" +
                        "  COUNT(timetable_id) AS RefCount \r\n" +
                        "FROM \r\n" +
                        "  " + QuoteIdentifier("t_" + tableName) + " \r\n" +
                        "WHERE \r\n" +
                        "  timetable_id = @TimetableId \r\n" +
                        "  AND " + QuoteIdentifier(fieldName) + " = @FieldValue ");

                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    command.Parameters.Add(new SQLiteParameter("@FieldValue", fieldValue));

                    command.CommandText = sqlBuilder.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sqlBuilder.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (SQLiteDataReader resultSet = command.ExecuteReader())
                    {
                        // COUNT returns a single row, so the fallback 0 applies only if the reader
                        // yields none; the value passes through its string form to int.Parse.
                        if (resultSet.HasRows && resultSet.Read())
                            return int.Parse(resultSet[0].ToString());

                        return 0;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("timetableId: {0}, tableName: {1}, fieldName: {2}, fieldValue: {3}"
                    , timetableId, tableName, fieldName, fieldValue));

                throw ex;
            }
        }

        /// <summary>
        /// Wraps a name in double quotes and doubles any quote inside, so SQLite reads it as one
        /// identifier: a"b becomes "a""b". A null name is treated as empty.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }
        #endregion

        /// <summary>
        /// Returns translations along with the original text they translate. With no tableName,
        /// value-keyed rows are read and field_value is the original text. With a table name,
        /// t_translations is inner-joined to t_&lt;tableName&gt; on its key columns and the mapped
        /// column becomes TranslationField, so translations without a matching source row are left
        /// out.
        /// </summary>
        public List<TranslationsEachTable> SelectTranslationsEachTable(decimal timetableId, string tableName = null, string fieldName = null)
        {
            try
            {
                List<TranslationsEachTable> listTranslations = new List<TranslationsEachTable>();

                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    string translationField = null;

                    List<string> listJoin = new List<string>();
                    List<string> listWhere = new List<string>();

                    if (string.IsNullOrEmpty(tableName))
                    {
                        // The non-empty test excludes record-keyed rows, which Insert stores with
                        // field_value "".
                        translationField = "t_translations.field_value";
                        listWhere.Add("  t_translations.field_value != '' ");
                    }
                    else
                    {
                        // Agency joins only on record_id = agency_id; the other four tables also
                        // match timetable_id.
                        if (TTranslationsAccess.TableName.Agency.Equals(tableName))
                        {
                            translationField = "t_agency.agency_name";
                            listJoin.Add("  t_translations.record_id = t_agency.agency_id ");
                        }
                        else if (TTranslationsAccess.TableName.Stops.Equals(tableName))
                        {
                            translationField = "t_stops.stop_name";
                            listJoin.Add("  t_translations.timetable_id = t_stops.timetable_id ");
                            listJoin.Add("  t_translations.record_id = t_stops.stop_id ");
                        }
                        else if (TTranslationsAccess.TableName.Routes.Equals(tableName))
                        {
                            translationField = "t_routes.route_long_name";
                            listJoin.Add("  t_translations.timetable_id = t_routes.timetable_id ");
                            listJoin.Add("  t_translations.record_id = t_routes.route_id ");
                        }
                        else if (TTranslationsAccess.TableName.Trips.Equals(tableName))
                        {
                            translationField = "t_trips.trip_headsign";
                            listJoin.Add("  t_translations.timetable_id = t_trips.timetable_id ");
                            listJoin.Add("  t_translations.record_id = t_trips.trip_id ");
                        }
                        else if (TTranslationsAccess.TableName.StopTimes.Equals(tableName))
                        {
                            // stop_times rows are keyed by trip and stop sequence, so both
                            // record_id and record_sub_id must match.
                            translationField = "t_stop_times.stop_headsign";
                            listJoin.Add("  t_translations.timetable_id = t_stop_times.timetable_id ");
                            listJoin.Add("  t_translations.record_id = t_stop_times.trip_id ");
                            listJoin.Add("  t_translations.record_sub_id = t_stop_times.stop_sequence ");
                        }

                        // Filtering on table_name keeps rows of other tables whose record_id
                        // happens to equal a joined key out of the result.
                        listWhere.Add("  t_translations.table_name = @TableName ");
                        command.Parameters.Add(new SQLiteParameter("@TableName", tableName));
                    }

                    StringBuilder sqlBuilder = new StringBuilder();
                    sqlBuilder.Append("SELECT ");
                    sqlBuilder.Append("  t_translations.id AS Id ");
                    // The chosen column, or field_value, is aliased TranslationField, the name the
                    // reader gives Utils.ConvertToEntity.
                    sqlBuilder.Append("  ," + translationField + " AS TranslationField ");
                    sqlBuilder.Append("  , t_translations.language AS Language ");
                    sqlBuilder.Append("  , t_translations.translation AS Translation ");
                    sqlBuilder.Append("FROM ");
                    sqlBuilder.Append("  t_translations ");

                    // A join is added only when one of the five branches above set join
                    // conditions.
                    if (0 < listJoin.Count)
                    {
                        sqlBuilder.Append("INNER JOIN ");
                        // The joined table name is the argument with a "t_" prefix, appended as
                        // given, and must be the same table whose columns the branch above named.
                        sqlBuilder.Append("  t_" + tableName + " ");
                        sqlBuilder.Append("ON ");
                        sqlBuilder.Append(string.Join("AND ", listJoin));
                    }

                    // fieldName filters on t_translations.field_name independently of which source
                    // column is read; SelectV2 passes the name that matches that column.
                    if (!string.IsNullOrEmpty(fieldName))
                    {
                        listWhere.Add("  t_translations.field_name = @FieldName ");
                        command.Parameters.Add(new SQLiteParameter("@FieldName", fieldName));
                    }

                    sqlBuilder.Append("WHERE ");
                    // The timetable condition is added last and always, so WHERE has at least one
                    // condition. For stop_times with stop_headsign the clause reads table_name =
                    // @TableName AND field_name = @FieldName AND timetable_id = @TimetableId.
                    listWhere.Add("  t_translations.timetable_id = @TimetableId ");
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    sqlBuilder.Append(string.Join("AND ", listWhere));

                    command.CommandText = sqlBuilder.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sqlBuilder.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (SQLiteDataReader resultSet = command.ExecuteReader())
                    {
                        if (resultSet.HasRows)
                        {
                            while (resultSet.Read())
                            {
                                TranslationsEachTable resultRow = new TranslationsEachTable();
                                Utils.ConvertToEntity(resultSet, resultRow);
                                listTranslations.Add(resultRow);
                            }
                        }
                    }
                }

                return listTranslations;
            }
            catch (Exception ex)
            {
                // 例外はcatchしたところでスローしておく
                throw ex;
            }
        }

    }

}
