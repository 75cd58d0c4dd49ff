/*
 * Reads and writes rows of the SQLite table t_calendar_dates, where each row holds a timetable_id,
 * a service_id, a date and an exception_type. Each method creates its own command on one
 * connection taken from a BaseConnection at construction. It builds the SQL in a StringBuilder,
 * binds values as named parameters, logs the SQL and parameters when debug output is on, and runs
 * the statement. Select and SelectForMultiExport build the same filtered query and map each row
 * into a TCalendarDates. Insert, Update and Delete act on one entity, while Copy and
 * DeleteOutOfBoundData act on a whole timetable split at a start date; all of them pass failures
 * on to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using GTFSApp.Base;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;

namespace GTFSApp.DAO.Table
{
    /// <summary>
    /// Holds no state besides the connection and the logger, so one instance can run its methods in
    /// any order.
    /// </summary>
    class TCalendarDatesAccess
    {
        /// <summary>
        /// Every command this class creates runs on this connection; no method here opens or closes
        /// it, so it must already be open when a method is called.
        /// </summary>
        private readonly SQLiteConnection _conn;
        /// <summary>
        /// Logger named after this class, found through reflection on the declaring type of the
        /// running method.
        /// </summary>
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// インスタンスを初期化
        /// </summary>
        /// <param name="conn">SQLiteのコネクションオブジェクト</param>
        public TCalendarDatesAccess(BaseConnection conn)
        {
            // Only the inner SQLiteConnection is kept; the BaseConnection itself is not referenced
            // again.
            _conn = conn.Connection;
        }

        /// <summary>
        /// 抽出
        /// </summary>
        public List<TCalendarDates> Select(string timetableId = null, string serviceId = null)
        {            
            try
            {
                // Returned empty, not null, when no row matches.
                var list = new List<TCalendarDates>();
                using (var cmd = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();
                    sql.Append("SELECT ");
                    // The AS aliases turn the snake_case columns into the names TimetableId,
                    // ServiceId, Date and ExceptionType that the reader offers to
                    // Utils.ConvertToEntity; updated_datetime and created_datetime are not read
                    // here.
                    sql.Append("  timetable_id AS TimetableId ");
                    sql.Append("  , service_id AS ServiceId ");
                    sql.Append("  , date AS Date ");
                    sql.Append("  , exception_type AS ExceptionType ");
                    sql.Append("FROM ");
                    sql.Append("  t_calendar_dates ");

                    // A null or empty argument means no filter on that column; when both are
                    // missing, no WHERE is added and every row in the table is returned.
                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(serviceId))
                    {
                        sql.Append("WHERE ");

                        var list2 = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            list2.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(serviceId))
                        {
                            list2.Add("  service_id = @ServiceId ");
                            cmd.Parameters.Add(new SQLiteParameter("@ServiceId", serviceId));
                        }

                        // Each fragment ends in a space, so joining with "AND " gives valid SQL:
                        // with both filters the tail reads "WHERE timetable_id = @TimetableId AND
                        // service_id = @ServiceId", and with one filter there is no AND at all.
                        sql.Append(string.Join("AND ", list2.ToArray()));
                    }

                    cmd.CommandText = sql.ToString();

                    // Runs after CommandText and every parameter are set, so the debug output
                    // shows the exact statement and values that will execute.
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
                                // A new entity is made for each row, so no two list entries share
                                // an object.
                                TCalendarDates calendarDates = new TCalendarDates();
                                Utils.ConvertToEntity(reader, calendarDates);
                                list.Add(calendarDates);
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
        public int Insert(TCalendarDates entity)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();
                    sql.Append("INSERT ");
                    sql.Append("INTO t_calendar_dates ");
                    sql.Append("  ( ");
                    sql.Append("      timetable_id ");
                    sql.Append("    , service_id ");
                    sql.Append("    , date ");
                    sql.Append("    , exception_type ");
                    sql.Append("    , updated_datetime ");
                    sql.Append("    , created_datetime ");
                    sql.Append("  ) ");
                    sql.Append("VALUES ( ");
                    sql.Append("      @TimetableId ");
                    sql.Append("    , @ServiceId ");
                    sql.Append("    , @Date ");
                    sql.Append("    , @ExceptionType ");
                    sql.Append("    , @UpdatedDatetime ");
                    sql.Append("    , @CreatedDatetime ");
                    sql.Append(") ");

                    cmd.CommandText = sql.ToString();
                    
                    // The entity's values are bound as parameters instead of being pasted into the
                    // SQL text, so quotes or other characters in them reach SQLite as plain data.
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@ServiceId", entity.ServiceId));
                    cmd.Parameters.Add(new SQLiteParameter("@Date", entity.Date));
                    cmd.Parameters.Add(new SQLiteParameter("@ExceptionType", entity.ExceptionType));
                    // Both timestamps come from the local clock as text in yyyy/MM/dd HH:mm:ss
                    // form and are set here instead of being read from the entity.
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
                // The failing entity is written to the error log before the exception goes on to
                // the caller.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }
    
        /// <summary>
        /// コピー
        /// </summary>
        public int Copy(string fromTimetableId, string toTimetableId, string startDate)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();
                    // INSERT ... SELECT copies the rows inside SQLite in one statement. Each
                    // source row keeps its service_id, date and exception_type, takes
                    // toTimetableId as its timetable_id, and gets new timestamps.
                    sql.Append("INSERT ");
                    sql.Append("INTO t_calendar_dates( ");
                    sql.Append("  timetable_id ");
                    sql.Append("  , service_id ");
                    sql.Append("  , date ");
                    sql.Append("  , exception_type ");
                    sql.Append("  , updated_datetime ");
                    sql.Append("  , created_datetime ");
                    sql.Append(") ");
                    sql.Append("SELECT ");
                    sql.Append("  @ToTimetableId ");
                    sql.Append("  , service_id ");
                    sql.Append("  , date ");
                    sql.Append("  , exception_type ");
                    sql.Append("  , @UpdatedDatetime ");
                    sql.Append("  , @CreatedDatetime ");
                    sql.Append("FROM ");
                    sql.Append("  t_calendar_dates ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @FromTimetableId ");
                    sql.Append("AND ");
                    // Copies rows dated on or after startDate. This is the opposite of the date <
                    // @StartDate test in DeleteOutOfBoundData, so a row dated exactly on startDate
                    // is copied and never deleted. The comparison follows SQLite's ordering of the
                    // stored values, so startDate must use the same form as the date column.
                    sql.Append("  @StartDate <= date ");

                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@ToTimetableId", toTimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StartDate", startDate));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns how many rows were copied, or 0 when the source timetable has no
                    // rows from startDate on.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// データ更新
        /// </summary>
        public int Update(TCalendarDates entity)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();
                    sql.Append("UPDATE t_calendar_dates ");
                    sql.Append("SET ");
                    // @Date is both written here and matched in the WHERE clause, so a matched row
                    // keeps its date; only exception_type and updated_datetime change, and
                    // created_datetime is left as it was.
                    sql.Append("  date = @Date ");
                    sql.Append("  , exception_type = @ExceptionType ");
                    sql.Append("  , updated_datetime = @UpdatedDatetime ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    sql.Append("  AND service_id = @ServiceId ");
                    sql.Append("  AND date = @Date ");

                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@ServiceId", entity.ServiceId));
                    cmd.Parameters.Add(new SQLiteParameter("@Date", entity.Date));
                    cmd.Parameters.Add(new SQLiteParameter("@ExceptionType", entity.ExceptionType));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns the count of matched rows; 0 means no row had this timetable,
                    // service and date, and no row is added in that case.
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
        /// データ削除
        /// </summary>
        public int Delete(TCalendarDates entity)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();
                    sql.Append("DELETE ");
                    sql.Append("FROM ");
                    sql.Append("  t_calendar_dates ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    // Only timetable_id and service_id are matched, so every date row for that
                    // service in the timetable is removed at once; the entity's Date and
                    // ExceptionType play no part.
                    sql.Append("  AND service_id = @ServiceId ");


                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@ServiceId", entity.ServiceId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns the number of rows removed, which can be 0 or more than 1.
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
        /// 開始日付より過去のデータを削除
        /// </summary>
        public int DeleteOutOfBoundData(string timetableId, string startDate)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    var sql = new StringBuilder();
                    sql.Append("DELETE ");
                    sql.Append("FROM ");
                    sql.Append("  t_calendar_dates ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    // The test is strictly "less than", so rows dated on startDate stay, and rows
                    // of other timetables are never touched.
                    sql.Append("  AND date < @StartDate");

                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StartDate", startDate));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // Returns how many rows were removed.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 抽出（マルチエクスポート用）
        /// </summary>
        public List<TCalendarDates> SelectForMultiExport(string timetableId = null, string serviceId = null)
        {
            try
            {
                var list = new List<TCalendarDates>();
                using (var cmd = _conn.CreateCommand())
                {
                    // Builds the same query, filters and row mapping as Select, so for the same
                    // arguments both methods return the same rows.
                    var sql = new StringBuilder();
                    sql.Append("SELECT ");
                    sql.Append("  timetable_id AS TimetableId ");
                    sql.Append("  , service_id AS ServiceId ");
                    sql.Append("  , date AS Date ");
                    sql.Append("  , exception_type AS ExceptionType ");
                    sql.Append("FROM ");
                    sql.Append("  t_calendar_dates ");

                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(serviceId))
                    {
                        sql.Append("WHERE ");

                        var list2 = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            list2.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(serviceId))
                        {
                            list2.Add("  service_id = @ServiceId ");
                            cmd.Parameters.Add(new SQLiteParameter("@ServiceId", serviceId));
                        }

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
                                TCalendarDates calendarDates = new TCalendarDates();
                                Utils.ConvertToEntity(reader, calendarDates);
                                list.Add(calendarDates);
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
    }    
}
