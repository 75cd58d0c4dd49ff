/*
 * Reads, inserts and deletes rows of the SQLite table t_fare_area, where each row pairs a
 * timetable_id with a fare_area_id and carries updated and created timestamps. One connection is
 * taken from a BaseConnection at construction, and each call creates and disposes its own command.
 * Each method builds its SQL in a StringBuilder with named parameters, logs the SQL and parameters
 * when debug output is on, and runs it. Insert and Delete log the entity before passing an
 * exception on, while Select passes it on directly.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;
using GTFSApp.Base;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;

namespace GTFSApp.DAO.Table
{
    /// <summary>
    /// Keeps only the connection and the logger between calls.
    /// </summary>
    class TFareAreaAccess
    {
		/// <summary>
		/// All commands run on this connection; opening and closing it is left to the code that
		/// owns the BaseConnection.
		/// </summary>
		private readonly SQLiteConnection _conn;
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// インスタンスを初期化
        /// </summary>
        /// <param name="conn">SQLiteのコネクションオブジェクト</param>
        public TFareAreaAccess(BaseConnection conn)
        {
			_conn = conn.Connection;
        }

        /// <summary>
        /// 抽出
        /// </summary>
        public List<TFareArea> Select(string timetableId = null, string fareAreaId = null)
        {
			try
            {
                var list = new List<TFareArea>();
                using (var cmd = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();
                    sql.Append("SELECT ");
                    sql.Append("  timetable_id AS TimetableId ");
                    sql.Append("  , fare_area_id AS FareAreaId ");
                    // Unlike the calendar-dates query, this one also reads both timestamp columns,
                    // under the aliases UpdatedDatetime and CreatedDatetime.
                    sql.Append("  , updated_datetime AS UpdatedDatetime ");
                    sql.Append("  , created_datetime AS CreatedDatetime ");
                    sql.Append("FROM ");
                    sql.Append("  t_fare_area ");

                    // Null or empty arguments add no condition; when neither is given, every row
                    // is returned.
                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(fareAreaId))
                    {
                        sql.Append("WHERE ");

                        var list2 = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            list2.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(fareAreaId))
                        {
                            list2.Add("  fare_area_id = @FareAreaId ");
                            cmd.Parameters.Add(new SQLiteParameter("@FareAreaId", fareAreaId));
                        }

                        // Each fragment ends in a space, so joining on "AND " gives "timetable_id
                        // = @TimetableId AND fare_area_id = @FareAreaId" when both filters are
                        // set, and a single condition otherwise.
                        sql.Append(string.Join("AND ", list2.ToArray()));
                    }

                    cmd.CommandText = sql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {                                
                                // Each row fills a new TFareArea; the list comes back empty, not
                                // null, when nothing matches.
                                TFareArea fareArea = new TFareArea();
                                Utils.ConvertToEntity(reader, fareArea);
                                list.Add(fareArea);
                            }
                        }
                    }
                }
                return list;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

		/// <summary>
        /// データ追加
        /// </summary>
        public int Insert(TFareArea entity)
        {
			try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();
                    sql.Append("INSERT ");
                    sql.Append("INTO t_fare_area ");
                    sql.Append("  ( ");
                    sql.Append("      timetable_id ");
                    sql.Append("    , fare_area_id ");
                    sql.Append("    , updated_datetime ");
                    sql.Append("    , created_datetime ");
                    sql.Append("  ) ");
                    sql.Append("VALUES ( ");
                    sql.Append("      @TimetableId ");
                    sql.Append("    , @FareAreaId ");
                    sql.Append("    , @UpdatedDatetime ");
                    sql.Append("    , @CreatedDatetime ");
                    sql.Append(") ");

                    cmd.CommandText = sql.ToString();
                    
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@FareAreaId", entity.FareAreaId));
                    // Both timestamps are the local time as yyyy/MM/dd HH:mm:ss text, set here
                    // instead of being taken from the entity.
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns the count of rows inserted, which is 1 for this single VALUES row.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // Logs the entity that failed to insert, then passes the exception on.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// データ削除
        /// </summary>
        public int Delete(TFareArea entity)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();
                    sql.Append("DELETE ");
                    sql.Append("FROM ");
                    sql.Append("  t_fare_area ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    // Both key columns must match, so only rows for this one timetable and fare
                    // area pair are removed; the entity's timestamps are not used.
                    sql.Append("  AND fare_area_id = @FareAreaId ");


                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@FareAreaId", entity.FareAreaId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns the number of rows deleted, or 0 when no row matched.
                    return cmd.ExecuteNonQuery();
                }
            }            
            catch (Exception e)
            {
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }
    }    
}
