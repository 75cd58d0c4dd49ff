/*
 * Reads, inserts and updates rows of m_calendar, the table of weekday flags for each service_id,
 * over a borrowed SQLite connection. Select returns every row, or only one service's rows when an
 * id is given, and maps each row into an MCalendar. Insert and Update each write all seven weekday
 * columns from one entity, keyed by ServiceId. When a write fails, the entity's contents are
 * logged at error level before the exception is rethrown. When Utils.IsWriteDebug is on, every
 * statement and its parameters go to the debug log first.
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
    /// m_calendar用DAOクラス
    /// </summary>
    class MCalendarAccess
    {
        /// <summary>
        /// Borrowed from BaseConnection in the constructor. This class never opens, closes or
        /// disposes it.
        /// </summary>
        private readonly SQLiteConnection _conn;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Stores the connection only, so nothing reaches the database until a method is called.
        /// </summary>
        public MCalendarAccess(BaseConnection conn)
        {
            this._conn = conn.Connection;
        }

        /// <summary>
        /// 選択
        /// </summary>
        /// <param name="serviceId">サービスID</param>
        /// <returns>抽出データ</returns>
        public List<MCalendar> Select(string serviceId = null)
        {
            try
            {
                // Always returned, and stays empty when no row matches, so the result is never
                // null.
                List<MCalendar> list = new List<MCalendar>();
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT ");
                    sb.Append("  service_id AS ServiceId ");
                    sb.Append("  , monday AS Monday ");
                    sb.Append("  , tuesday AS Tuesday ");
                    sb.Append("  , wednesday AS Wednesday ");
                    sb.Append("  , thursday AS Thursday ");
                    sb.Append("  , friday AS Friday ");
                    sb.Append("  , saturday AS Saturday ");
                    sb.Append("  , sunday AS Sunday ");
                    sb.Append("FROM ");
                    sb.Append("  m_calendar ");

                    // A null or empty serviceId adds no WHERE clause, so the whole table is
                    // returned. Any other value limits the result to that service_id.
                    if (!string.IsNullOrEmpty(serviceId))
                    {
                        sb.Append("WHERE ");
                        sb.Append("  service_id = @ServiceId ");

                        // The parameter is added only together with the WHERE clause that uses it,
                        // so an unfiltered query has no parameters.
                        command.Parameters.Add(new SQLiteParameter("@ServiceId", serviceId));
                    }

                    command.CommandText = sb.ToString();
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // The AS aliases in the SELECT set the column names that the reader hands to
                    // Utils.ConvertToEntity for each row.
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                MCalendar mCalendar = new MCalendar();
                                Utils.ConvertToEntity(reader, mCalendar);

                                list.Add(mCalendar);
                            }
                        }
                    }
                }
                // No ORDER BY is used, so the order of the list is whatever SQLite returns.
                return list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 挿入
        /// </summary>
        /// <param name="entity">m_calendarエンティティクラス</param>
        /// <returns>実行された件数</returns>
        public int Insert(MCalendar entity)
        {
            try
            {
                using (var command = _conn.CreateCommand())
                {
                    // Every column is written from the entity, with no check for an existing
                    // service_id. Any constraint error from the table comes back as an exception.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("INSERT ");
                    sb.Append("INTO m_calendar ");
                    sb.Append("  ( ");
                    sb.Append("      service_id ");
                    sb.Append("    , monday ");
                    sb.Append("    , tuesday ");
                    sb.Append("    , wednesday ");
                    sb.Append("    , thursday ");
                    sb.Append("    , friday ");
                    sb.Append("    , saturday ");
                    sb.Append("    , sunday ");
                    sb.Append("  ) ");
                    sb.Append("VALUES ( ");
                    sb.Append("      @ServiceId ");
                    sb.Append("    , @Monday ");
                    sb.Append("    , @Tuesday ");
                    sb.Append("    , @Wednesday ");
                    sb.Append("    , @Thursday ");
                    sb.Append("    , @Friday ");
                    sb.Append("    , @Saturday ");
                    sb.Append("    , @Sunday ");
                    sb.Append(") ");
                    command.CommandText = sb.ToString();

                    // Values are bound by name, so the order in which the parameters are added
                    // does not have to follow the column list.
                    command.Parameters.Add(new SQLiteParameter("@ServiceId", entity.ServiceId));
                    command.Parameters.Add(new SQLiteParameter("@Monday", entity.Monday));
                    command.Parameters.Add(new SQLiteParameter("@Tuesday", entity.Tuesday));
                    command.Parameters.Add(new SQLiteParameter("@Wednesday", entity.Wednesday));
                    command.Parameters.Add(new SQLiteParameter("@Thursday", entity.Thursday));
                    command.Parameters.Add(new SQLiteParameter("@Friday", entity.Friday));
                    command.Parameters.Add(new SQLiteParameter("@Saturday", entity.Saturday));
                    command.Parameters.Add(new SQLiteParameter("@Sunday", entity.Sunday));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The failing entity's contents are logged at error level before the exception
                // goes back to the caller.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="entity">m_calendarエンティティクラス</param>
        /// <returns>実行された件数</returns>
        public int Update(MCalendar entity)
        {
            try
            {
                using (var command = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    // All seven weekday columns are overwritten from the entity. service_id is
                    // only the key, so it is never changed.
                    sb.Append("UPDATE m_calendar ");
                    sb.Append("SET ");
                    sb.Append("  monday = @Monday ");
                    sb.Append("  , tuesday = @Tuesday ");
                    sb.Append("  , wednesday = @Wednesday ");
                    sb.Append("  , thursday = @Thursday ");
                    sb.Append("  , friday = @Friday ");
                    sb.Append("  , saturday = @Saturday ");
                    sb.Append("  , sunday = @Sunday ");
                    sb.Append("WHERE ");
                    // Matches rows by service_id. When no row has that id, nothing changes and 0
                    // is returned.
                    sb.Append("  service_id = @ServiceId ");
                    command.CommandText = sb.ToString();

                    // 更新値
                    command.Parameters.Add(new SQLiteParameter("@ServiceId", entity.ServiceId));
                    // Each weekday column takes its value from the entity's property of the same
                    // day.
                    command.Parameters.Add(new SQLiteParameter("@Monday", entity.Monday));
                    command.Parameters.Add(new SQLiteParameter("@Tuesday", entity.Tuesday));
                    command.Parameters.Add(new SQLiteParameter("@Wednesday", entity.Wednesday));
                    command.Parameters.Add(new SQLiteParameter("@Thursday", entity.Thursday));
                    command.Parameters.Add(new SQLiteParameter("@Friday", entity.Friday));
                    command.Parameters.Add(new SQLiteParameter("@Saturday", entity.Saturday));
                    command.Parameters.Add(new SQLiteParameter("@Sunday", entity.Sunday));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // Returns the number of rows whose weekday flags were rewritten.
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // As in Insert, the entity is logged before the exception is rethrown, so the
                // failing values can be seen in the log.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }
    }
}
