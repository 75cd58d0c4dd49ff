/*
 * Reads stop data for one timetable from t_stops. SelectStopList loads every stop of the timetable
 * into TStops objects. GetPillar loads a single stop together with the id and name of its parent
 * station. Both take the timetable id as a string and bind it as a parameter.
 */
using GTFSApp.Base;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Text;

namespace GTFSApp.DAO
{
	class GTFSAccess198
	{
		private readonly SQLiteConnection _conn;
		private readonly ILog logger;

		public GTFSAccess198(BaseConnection conn)
		{
			this._conn = conn.Connection;
			this.logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		}

		/// <summary>
		/// Returns every stop of the timetable, or an empty list when there are none. With no ORDER
		/// BY, rows come in whatever order SQLite returns them.
		/// </summary>
		public List<TStops> SelectStopList(string timetableId)
		{
			try
			{
				List<TStops> stopList = new List<TStops>();

				using(SQLiteCommand command = _conn.CreateCommand())
				{
					StringBuilder sql = new StringBuilder();

					sql.Append("SELECT ");
					// Unlike the other columns, timetable_id has no alias, so it keeps the column
					// name timetable_id in the reader.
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
					sql.Append("FROM ");
					sql.Append("  t_stops as stops ");
					sql.Append("WHERE ");
					sql.Append("  stops.timetable_id = @TimetableId ");

					command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
					command.CommandText = sql.ToString();

					if (Utils.IsWriteDebug)
					{
						logger.Debug(sql.ToString());
						logger.Debug(Utils.GetSQLiteParameterInfo(command));
					}

					using (var reader = command.ExecuteReader())
					{
						if (!reader.HasRows)
						{
							return stopList;
						}

						while (reader.Read())
						{
							TStops stop = new TStops();
							Utils.ConvertToEntity(reader, stop);
							stopList.Add(stop);
						}
					}
				}
				return stopList;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Returns null when the stop does not exist in the timetable; otherwise returns a Pillar
		/// built from the first row.
		/// </summary>
		public Pillar GetPillar(string timetableId, string stopId)
		{
			try
			{
				Pillar pillar = null;

				using(SQLiteCommand command = _conn.CreateCommand())
				{
					var sql = new StringBuilder();

					// The LEFT JOIN matches the stop's parent_station to another stop of the same
					// timetable. If parent_station matches no stop, the stop is still returned,
					// with ParentStationId and ParentStationName NULL.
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
						"    AND pillar.stop_id = @StopId ");

					command.CommandText = sql.ToString();
					command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
					command.Parameters.Add(new SQLiteParameter("@StopId", stopId));

					if (Utils.IsWriteDebug)
					{
						logger.Debug(sql.ToString());
						logger.Debug(Utils.GetSQLiteParameterInfo(command));
					}

					using (var reader = command.ExecuteReader())
					{
						if (!reader.HasRows)
						{
							return pillar;
						}

						// Only the first row is read and mapped; any further rows are ignored.
						reader.Read();

						pillar = new Pillar();
						Utils.ConvertToEntity(reader, pillar);
					}
				}

				return pillar;
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
