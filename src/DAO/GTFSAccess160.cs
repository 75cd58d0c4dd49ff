/*
 * Builds the ordered stop list of one route in one timetable. GetStopInfoList picks one
 * representative trip, the one with the most stop_times rows, and returns that trip's stops in
 * stop_sequence order as StopInfo objects.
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

namespace GTFSApp.DAO
{
	class GTFSAccess160
	{
		private readonly SQLiteConnection _conn;
		private readonly ILog logger;

		public GTFSAccess160(BaseConnection conn)
		{
			this._conn = conn.Connection;
			this.logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		}
        
        /// <summary>
        /// B01_001_03:停留所リスト表_表内容取得
        /// </summary>
		/// <param name="timetableId"></param>
		/// <param name="routeId"></param>
		/// <returns></returns>
		public List<StopInfo> GetStopInfoList(string timetableId, string routeId)
		{
			try
			{
				// Stays empty when the route has no trips with stop times; exceptions are rethrown
				// to the caller.
				List<StopInfo> StopInfoList = new List<StopInfo>();

				using(SQLiteCommand command = _conn.CreateCommand())
				{
					// The trip_once subquery counts the stop_times of each trip on the route,
					// sorts by that count in descending order and keeps one trip. Stops served
					// only by shorter trips therefore do not appear, and among trips with equal
					// counts SQLite decides which one is kept. The outer query joins that trip's
					// stop times to t_stops.
					StringBuilder sql = new StringBuilder("SELECT \r\n" +
						"  s.stop_id StopId \r\n" +
						"  , s.stop_name StopName \r\n" +
						"  , st.stop_sequence StopSequence \r\n" +
						"  , s.zone_id ZoneId \r\n" +
						"FROM \r\n" +
						"  t_stops s \r\n" +
						"  , t_stop_times st \r\n" +
						"  , ( \r\n" +
						"    SELECT \r\n" +
						"      t.timetable_id \r\n" +
						"      , t.trip_id \r\n" +
						"      , count(st.stop_id) AS StopCount\r\n" +
						"    FROM \r\n" +
						"      t_trips t \r\n" +
						"      , t_routes r \r\n" +
						"      , t_stop_times st\r\n" +
						"    WHERE \r\n" +
						"      r.timetable_id = @TimetableId \r\n" +
						"      AND r.route_id = @RouteId \r\n" +
						"      AND t.timetable_id = r.timetable_id \r\n" +
						"      AND t.route_id = r.route_id \r\n" +
						"      AND st.timetable_id = r.timetable_id \r\n" +
						"      AND st.trip_id = t.trip_id \r\n" +
						"    GROUP BY t.trip_id\r\n" +
						"    ORDER BY StopCount desc\r\n" +
						"    LIMIT \r\n" +
						"      1 \r\n" +
						"  ) trip_once \r\n" +
						"WHERE \r\n" +
						"  s.timetable_id = st.timetable_id \r\n" +
						"  AND s.stop_id = st.stop_id \r\n" +
						"  AND st.timetable_id = trip_once.timetable_id \r\n" +
						"  AND st.trip_id = trip_once.trip_id \r\n" +
						"ORDER BY \r\n" +
						"  st.stop_sequence + 0 ");

					// The closing ORDER BY st.stop_sequence + 0 sorts numerically. Text values "2"
					// and "10" come out as 2, 10 instead of "10", "2".
					command.CommandText = sql.ToString();
					command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
					command.Parameters.Add(new SQLiteParameter("@RouteId", routeId));

					if (Utils.IsWriteDebug)
					{
						logger.Debug(sql.ToString());
						logger.Debug(Utils.GetSQLiteParameterInfo(command));
					}

					using (var reader = command.ExecuteReader())
					{
						if (!reader.HasRows)
						{
							return StopInfoList;
						}

						while (reader.Read())
						{
							// Each row is mapped onto a new StopInfo through the StopId, StopName,
							// StopSequence and ZoneId aliases.
							var stopInfoList = new StopInfo();

							Utils.ConvertToEntity(reader, stopInfoList);

							StopInfoList.Add(stopInfoList);
						}
					}
				}

				return StopInfoList;
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
