/*
 * Reads one stop and every stop whose parent_station is that stop from t_stops for a single
 * timetable. Each row carries a count of the stop-time rows at that stop and is mapped into a
 * StopDetailInfo object.
 */
using GTFSApp.Base;
using GTFSApp.DTO;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Data.SQLite;

namespace GTFSApp.DAO
{
    /// <summary>
    /// GTF-Sアクセスクラス
    /// </summary>
    /// <remarks>2020.09 時刻表データと要件の見直し Version 1.0対応</remarks>
    internal class GTFSAccess181
    {
        /// <summary> The log </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary> connection </summary>
        private readonly SQLiteConnection _conn;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        public GTFSAccess181(BaseConnection conn)
        {
            _conn = conn.Connection;
        }

        /// <summary>
        /// 時刻表Listを取得する
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="stopId">停留所ID</param>
        /// <returns>停留所検索データ列挙型</returns>
        public List<StopDetailInfo> SelectStopsPoles(string timetableId = null, string stopId = null)
        {
            try
            {
                List<StopDetailInfo> result = new List<StopDetailInfo>();
                // 実行SQL取得
                using (var command = _conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append("SELECT ");
                    sql.Append("  stops.timetable_id ");
                    sql.Append("  , stops.stop_id as StopId ");
                    sql.Append("  , stops.stop_code as StopCode ");
                    sql.Append("  , stops.stop_name as StopName ");
                    sql.Append("  , stops.stop_lat as StopLat ");
                    sql.Append("  , stops.stop_lon as StopLon ");
                    sql.Append("  , stops.zone_id as ZoneId ");
                    sql.Append("  , stops.location_type as LocationType ");
                    sql.Append("  , stops.parent_station as ParentStation ");
                    sql.Append("  , stops.updated_datetime as UpdatedDatetime ");
                    sql.Append("  , stops.created_datetime as CreatedDatetime ");
                    // This correlated subquery counts, for each returned stop, the t_stop_times
                    // rows of the same timetable at that stop. A stop with no stop times shows 0
                    // rather than dropping out.
                    sql.Append("  , (SELECT COUNT(1) FROM t_stop_times st WHERE st.timetable_id = stops.timetable_id AND st.stop_id = stops.stop_id) AS UsedCount ");
                    sql.Append("FROM ");
                    sql.Append("  t_stops as stops ");
                    sql.Append("WHERE ");
                    sql.Append("  stops.timetable_id = @TimetableId ");
                    sql.Append("  and ");
                    sql.Append("    ( ");
                    // This matches the stop itself and every stop that names it as parent_station,
                    // so a station comes back together with its child stops.
                    sql.Append("\t  stops.stop_id = @StopId ");
                    sql.Append("\tOR ");
                    sql.Append("\t  stops.parent_station = @StopId ");
                    sql.Append("\t) ");

                    // Both arguments default to null. A null binds as SQL NULL, and a comparison
                    // with NULL is never true, so calling with the defaults returns an empty list.
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    command.Parameters.Add(new SQLiteParameter("@StopId", stopId));

                    command.CommandText = sql.ToString();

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
                                StopDetailInfo item = new StopDetailInfo();
                                Utils.ConvertToEntity(reader, item);
                                result.Add(item);
                            }
                        }
                    }
                }

                // Rows are in whatever order SQLite returns them, because the query has no ORDER
                // BY, and the list is empty when nothing matches.
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
