/*
 * Lists every stop of one timetable as a flat list, folding boarding stops under their parent
 * station and attaching Japanese, English and kana names from t_translations. A single query does
 * the folding. Sorting by StopId and then PillarId places a station's own row, whose PillarId is
 * empty, before its boarding stops. Each row becomes a StopsCsvExportInfo through
 * Utils.ConvertToEntity.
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
    class GTFSAccess630
    {
        private readonly SQLiteConnection _conn;
        ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn">DBコネクション</param>
        public GTFSAccess630(BaseConnection conn)
        {
            _conn = conn.Connection;
        }
        
        /// <summary>
        /// 停留所情報を取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <returns></returns>
        public List<StopsCsvExportInfo> SelectStopsForCsv(decimal timetableId)
        {
            try
            {
                List<StopsCsvExportInfo> result = new List<StopsCsvExportInfo>();

                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    // When a row has a parent, StopId and StopName are the station's, and the
                    // row's own id and name go to PillarId and PillarName. Without a parent, a
                    // location_type '0' stop is its own pillar, and any other type gets empty
                    // pillar fields. StopCode is the part of the stop id after the parent id, with
                    // underscores removed: parent 'S100' and stop 'S100_2' give '2'.
                    StringBuilder sb = new StringBuilder(
@"
SELECT 
     IFNULL(P_TS.stop_id ,TS.stop_id) AS StopId 
    ,CASE WHEN P_TS.stop_id IS NULL THEN CASE WHEN TS.location_type = '0' THEN TS.stop_id ELSE '' END ELSE TS.stop_id END AS PillarId
    ,CASE WHEN P_TS.stop_id IS NULL THEN '' ELSE REPLACE(SUBSTR(TS.stop_id,LENGTH(TS.parent_station) + 1),'_','') END AS StopCode
    ,IFNULL(P_TS.stop_name ,TS.stop_name) AS StopName 
    ,CASE WHEN P_TS.stop_id IS NULL THEN '' ELSE TS.stop_name END AS PillarName 
    ,TS.stop_lat AS StopLat 
    ,TS.stop_lon AS StopLon 
    ,TMP.ShortName 
    ,TMP.EnglishName 
    ,TMP.KanaName 
FROM t_stops TS 
LEFT JOIN t_stops P_TS ON TS.timetable_id = P_TS.timetable_id AND TS.parent_station = P_TS.stop_id 
LEFT JOIN ( 
    SELECT 
         TT.record_id 
        ,GROUP_CONCAT(CASE WHEN TT.language = 'ja' THEN TT.`translation` ELSE '' END, null) AS 'ShortName' 
        ,GROUP_CONCAT(CASE WHEN TT.language = 'en' THEN TT.`translation` ELSE '' END, null) AS 'EnglishName' 
        ,GROUP_CONCAT(CASE WHEN TT.language = 'ja-Hrkt' THEN TT.`translation` ELSE '' END, null) AS 'KanaName' 
    FROM (SELECT timetable_id,table_name,record_id,language,translation
        FROM t_translations
        WHERE timetable_id = @TimetableId AND table_name = 'stops' AND language IN ('ja', 'ja-Hrkt', 'en')) TT 
    GROUP BY TT.record_id 
) TMP ON TS.stop_id = TMP.record_id 
WHERE TS.timetable_id = @TimetableId 
ORDER BY StopId,PillarId");
                    
                    // @TimetableId is bound once but used twice: it filters t_stops and the
                    // translations subquery. In that subquery each CASE yields the translation
                    // only for its own language and '' for the others, so concatenating per
                    // record_id leaves that language's text. Stops without translations get NULL
                    // names from the LEFT JOIN.
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.CommandText = sb.ToString();
                    
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                StopsCsvExportInfo row = new StopsCsvExportInfo();

                                // Utils.ConvertToEntity fills each row from the reader; the SELECT
                                // aliases are the column names the reader exposes.
                                Utils.ConvertToEntity<StopsCsvExportInfo>(reader, row);

                                result.Add(row);
                            }
                        }
                    }
                }

                return result;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
