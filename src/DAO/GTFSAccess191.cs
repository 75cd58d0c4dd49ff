/*
 * Lists the stops of one timetable whose location_type is '0', each with the ID and name of its
 * parent stop. Rows are mapped into Pillar objects in numeric stop-ID order.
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
    internal class GTFSAccess191
    {
        /// <summary> The log </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary> connection </summary>
        private readonly SQLiteConnection _conn;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        public GTFSAccess191(BaseConnection conn)
        {
            _conn = conn.Connection;
        }

        /// <summary>
        /// GetPillar
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <returns>停留所検索データ列挙型</returns>
        public List<Pillar> GetPillar(string timetableId)
        {
            try
            {
                List<Pillar> result = new List<Pillar>();
                // 実行SQL取得
                using (var command = _conn.CreateCommand())
                {
                    // The LEFT JOIN matches parent_station to a stop of the same timetable. A stop
                    // with no parent, or whose parent is not found, still appears with NULL
                    // ParentStationId and ParentStationName. StopId + 0 sorts by numeric value, so
                    // "10" follows "9".
                    StringBuilder sql = new StringBuilder();
                    //2020.09 時刻表データと要件の見直し Version 1.0対応 Start
                    sql.Append("SELECT\r\n" +
                        "    pillar.stop_id AS StopId\r\n" +
                        "    , pillar.stop_name As StopName\r\n" +
                        "    , sp.stop_id AS ParentStationId\r\n" +
                        "    , sp.stop_name AS ParentStationName\r\n" +
                        "    , pillar.zone_id AS ZoneId\r\n" +
                        "    , pillar.stop_lat AS StopLat\r\n" +
                        "    , pillar.stop_lon AS StopLon\r\n" +
                        "FROM\r\n" +
                        "    t_stops pillar\r\n" +
                        "LEFT JOIN(\r\n" +
                        "    SELECT\r\n" +
                        "        S.timetable_id\r\n" +
                        "        , S.stop_name\r\n" +
                        "        , S.stop_id\r\n" +
                        "    FROM t_stops AS S\r\n" +
                        ") AS sp ON pillar.parent_station = sp.stop_id AND pillar.timetable_id = sp.timetable_id\r\n" +
                        "WHERE\r\n" +
                        "    pillar.timetable_id = @TimetableId\r\n" +
                        "    AND pillar.location_type = '0'\r\n" +
                        "ORDER BY\r\n" +
                        "    StopId + 0 ");
                    //2020.09 時刻表データと要件の見直し Version 1.0対応 End
                    command.CommandText = sql.ToString();
                    // Binding after CommandText is set works because the parameter is read when
                    // ExecuteReader runs.
                    command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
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
                                Pillar item = new Pillar();
                                Utils.ConvertToEntity(reader, item);
                                result.Add(item);
                            }
                        }
                    }
                }

                // The list is empty, not null, when the timetable has no stops with location_type
                // '0'.
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
