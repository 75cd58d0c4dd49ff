/*
 * Reads and inserts rows of m_holidays, a list of holiday names and dates, over a borrowed SQLite
 * connection. Select maps every row into an MHolidays, and Insert adds one entity. When
 * Utils.IsWriteDebug is on, each SQL statement is logged before it runs. When an insert fails, the
 * entity is logged at error level and the exception is rethrown.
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
    /// m_holidays用DAOクラス
    /// </summary>
    class MHolidaysAccess
    {
        private readonly SQLiteConnection _conn;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MHolidaysAccess(BaseConnection conn)
        {
            this._conn = conn.Connection;
        }

        /// <summary>
        /// 選択
        /// </summary>
        /// <returns>抽出データ</returns>
        public List<MHolidays> Select()
        {
            try
            {
                // This list is returned empty rather than null when the table has no rows.
                List<MHolidays> list = new List<MHolidays>();
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT ");
                    sb.Append("  name AS Name ");
                    sb.Append("  , date AS Date ");
                    sb.Append("FROM ");
                    // There is no WHERE or ORDER BY, so every holiday comes back in the order
                    // SQLite returns. Callers must filter or sort on their own.
                    sb.Append("  m_holidays ");

                    command.CommandText = sb.ToString();
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (var reader = command.ExecuteReader())
                    {
                        // An empty table skips the loop, and the empty list from above is
                        // returned.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                MHolidays mHolidays = new MHolidays();
                                Utils.ConvertToEntity(reader, mHolidays);

                                list.Add(mHolidays);
                            }
                        }
                    }
                }
                // Returns one MHolidays for each row in m_holidays.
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
        /// <param name="entity">m_holidaysエンティティクラス</param>
        /// <returns>実行された件数</returns>
        public int Insert(MHolidays entity)
        {
            try
            {
                using (var command = _conn.CreateCommand())
                {
                    // Adds one row with no check for an existing name or date. Any constraint
                    // error from the table surfaces as an exception.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("INSERT ");
                    sb.Append("INTO m_holidays ");
                    sb.Append("  ( ");
                    sb.Append("      name ");
                    sb.Append("    , date ");
                    sb.Append("  ) ");
                    sb.Append("VALUES ( ");
                    sb.Append("      @Name ");
                    sb.Append("    , @Date ");
                    sb.Append(") ");
                    command.CommandText = sb.ToString();

                    // Name and date are bound as parameters, so the values are never pasted into
                    // the SQL text.
                    command.Parameters.Add(new SQLiteParameter("@Name", entity.Name));
                    command.Parameters.Add(new SQLiteParameter("@Date", entity.Date));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    // Returns the number of rows inserted, which is 1 when the insert succeeds.
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Records the holiday that could not be inserted before the exception goes back to
                // the caller.
                logger.Error(Utils.GetEntityToString(entity));
                throw ex;
            }
        }
    }
}
