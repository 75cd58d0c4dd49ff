/*
 * Reads timetable rows from t_timetable over the SQLite connection taken from the BaseConnection
 * given to the constructor. GetTimeTableList builds its SELECT in pieces and adds a representation
 * or timetable ID filter, with its parameter, only when that argument is set. It derives a
 * ReleaseStatus code from each row's start and end dates against today's local date, then maps
 * every result row into a new Timetables object.
 */
using GTFSApp.Base;
using GTFSApp.DTO;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using System.Text;

namespace GTFSApp.DAO
{
    /// <summary>
    /// GTF-Sアクセスクラス
    /// </summary>
    /// <remarks>2020.09 時刻表データと要件の見直し Version 1.0対応</remarks>
    internal class GTFSAccess100
    {
        /// <summary> The log </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary> connection </summary>
        private readonly SQLiteConnection _conn;

        /// <summary>
        /// 有効期限間近の時刻表とみなす月数
        /// </summary>
        private string UpCloseModifier { get { return "+1 months"; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        public GTFSAccess100(BaseConnection conn)
        {
            // Only the SQLiteConnection is kept, and nothing in this class opens or closes it, so
            // it must already be open when GetTimeTableList runs ExecuteReader.
            _conn = conn.Connection;
        }

        /// <summary> 2020.08 時刻表データと要件の見直し Version 1.0対応</summary>
        /// <param name="representationId">dataset_publisher.id</param>
        /// <param name="timetableId">時刻表ID</param>
        /// <returns> result </returns>
        public List<Timetables> GetTimeTableList(string representationId = null, decimal timetableId = -1)
        {
            try
            {
                List<Timetables> result = new List<Timetables>();

                // 実行SQL取得
                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    // ReleaseStatus compares eight-digit year-month-day text. It is '3' when today
                    // is before start_date, '0' when end_date has passed, '1' when end_date is
                    // before the date one month ahead, and '2' otherwise. The WHEN branches are
                    // tried in order, so a timetable that has not started gets '3' even if it also
                    // ends within the month. Because the comparison is textual, the date columns
                    // must use the same zero-padded form for it to hold.
                    sql.Append("SELECT \r\n" +
                        "                                    t.timetable_id AS TimetableId \r\n" +
                        "                                    , t.feed_version AS FeedVersion \r\n" +
                        "                                    , t.representation_id AS RepresentationId \r\n" +
                        "                                    , t.start_date AS StartDate \r\n" +
                        "                                    , t.end_date AS EndDate \r\n" +
                        "                                    , CASE \r\n" +
                        "                                        WHEN strftime('%Y%m%d', 'now', 'localtime') < start_date \r\n" +
                        "                                            THEN '3' \r\n" +
                        "                                        WHEN end_date < strftime('%Y%m%d', 'now', 'localtime') \r\n" +
                        "                                            THEN '0' \r\n" +
                        "                                        WHEN end_date < strftime('%Y%m%d', 'now', 'localtime', @UpCloseModifier) \r\n" +
                        "                                            THEN '1' \r\n" +
                        "                                        ELSE '2' \r\n" +
                        "                                        END as ReleaseStatus \r\n" +
                        "                                    , t.updated_datetime AS UpdatedDatetime \r\n" +
                        "                                FROM \r\n" +
                        "                                    t_timetable t ");

                    // The defaults, a null or empty representationId and a timetableId of -1, mean
                    // no filter. With both defaults no WHERE is written and every timetable row is
                    // returned.
                    if (!string.IsNullOrEmpty(representationId) || !timetableId.Equals(-1))
                    {
                        sql.Append("WHERE ");

                        var wheres = new List<string>();
                        if (!string.IsNullOrEmpty(representationId))
                        {
                            wheres.Add("  t.representation_id = @RepresentationId ");
                            command.Parameters.Add(new SQLiteParameter("@RepresentationId", representationId));
                        }

                        if (!timetableId.Equals(-1))
                        {
                            wheres.Add("  t.timetable_id = @TimetableId ");
                            command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        // Each condition starts and ends with spaces. Joining two of them gives "
                        // t.representation_id = @RepresentationId AND   t.timetable_id =
                        // @TimetableId ", and the ORDER BY appended next stays separated.
                        sql.Append(string.Join("AND ", wheres));
                    }

                    // ReleaseStatus is one character of text, so rows sort '0', '1', '2', '3'.
                    // Ties fall back to end date, then start date, then ID, which keeps the order
                    // repeatable.
                    sql.Append("ORDER BY ");
                    sql.Append("    ReleaseStatus ");
                    sql.Append("    , t.end_date ");
                    sql.Append("    , t.start_date ");
                    sql.Append("    , t.timetable_id ");

                    command.CommandText = sql.ToString();
                    // This parameter is bound on every call because the CASE always refers to it.
                    // strftime takes it as a modifier, so "+1 months" moves the local date one
                    // month forward before end_date is compared.
                    command.Parameters.Add(new SQLiteParameter("@UpCloseModifier", UpCloseModifier));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(command));
                    }

                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                Timetables item = new Timetables();
                                // A new Timetables object is filled from each row, and an empty
                                // result returns an empty list rather than null.
                                Utils.ConvertToEntity(reader, item);
                                result.Add(item);
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
