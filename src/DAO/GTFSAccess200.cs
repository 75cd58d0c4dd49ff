/*
 * Fetches the path drawn for one route and jp_pattern_id. GetShapes picks a single shape id from
 * the route's matching trips. It returns every point of that shape in sequence as ShapesInfo
 * objects, or an empty list when no trip matches.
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
	class GTFSAccess200
	{
		private readonly SQLiteConnection _conn;
		private readonly ILog logger;

		public GTFSAccess200(BaseConnection conn)
		{
			this._conn = conn.Connection;
			this.logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		}

		/// <summary>
        /// B01_001_05:走行経路表_表内容取得
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="routeId"></param>
        /// <param name="jpPatternId"></param>
        /// <returns></returns>
		public List<ShapesInfo> GetShapes(decimal timetableId, string routeId, string jpPatternId)
		{
			try
			{
				var result = new List<ShapesInfo>();

				using (var command = _conn.CreateCommand())
				{
					var sqlStr = new StringBuilder();

					sqlStr.Append("SELECT ");
					sqlStr.Append("    s.shape_id AS ShapeId ");
					sqlStr.Append("    , s.shape_pt_lat AS ShapePtLat ");
					sqlStr.Append("    , s.shape_pt_lon AS ShapePtLon ");
					sqlStr.Append("    , s.shape_pt_sequence AS ShapePtSeq ");
					sqlStr.Append("FROM ");
					sqlStr.Append("    ( ");
					sqlStr.Append("        SELECT ");
					sqlStr.Append("            t.timetable_id ");
					// Of all matching trips, the lowest shape_id is taken, and min compares text:
					// "S10" wins over "S2". Grouping by timetable_id leaves exactly one row, or
					// none when no trip matches, in which case the outer join returns no points.
					sqlStr.Append("            , min(t.shape_id) as shape_id ");
					sqlStr.Append("        from ");
					sqlStr.Append("            t_routes r ");
					sqlStr.Append("            INNER JOIN t_trips t ");
					sqlStr.Append("                ON r.timetable_id = t.timetable_id ");
					sqlStr.Append("                AND r.route_id = t.route_id ");
					sqlStr.Append("        WHERE ");
					sqlStr.Append("            r.timetable_id = @TimetableId ");
					sqlStr.Append("            AND r.route_id = @RouteId ");
					
                    // A null or empty jpPatternId selects trips whose jp_pattern_id is empty or
                    // NULL, so routes without patterns still find a shape. Otherwise the trip's
                    // jp_pattern_id must match exactly.
                    if(string.IsNullOrEmpty(jpPatternId))
                    {
                        sqlStr.Append("            AND ( t.jp_pattern_id = '' OR t.jp_pattern_id IS NULL ) ");
                    }
					else {
                        sqlStr.Append("            AND t.jp_pattern_id = @JpPatternId ");
                    }
					sqlStr.Append("        group by ");
					sqlStr.Append("            t.timetable_id ");
					sqlStr.Append("    ) rt ");
					sqlStr.Append("    INNER JOIN t_shapes s ");
					sqlStr.Append("        ON rt.timetable_id = s.timetable_id ");
					sqlStr.Append("        AND rt.shape_id = s.shape_id ");
					sqlStr.Append("ORDER BY ");
					sqlStr.Append("    s.shape_pt_sequence ");

					command.CommandText = sqlStr.ToString();
					command.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
					command.Parameters.Add(new SQLiteParameter("@RouteId", routeId));
					command.Parameters.Add(new SQLiteParameter("@JpPatternId", jpPatternId));

					if (Utils.IsWriteDebug)
					{
						logger.Debug(sqlStr.ToString());
						logger.Debug(Utils.GetSQLiteParameterInfo(command));
					}

					using (var reader = command.ExecuteReader())
					{
						if (!reader.HasRows)
						{
							return result;
						}

						// Points are mapped onto new ShapesInfo objects through the ShapeId,
						// ShapePtLat, ShapePtLon and ShapePtSeq aliases.
						while (reader.Read())
						{
							var model = new ShapesInfo();
							Utils.ConvertToEntity(reader, model);
							result.Add(model);
						}
					}
				}
				return result;
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
