/*
 * Reads and writes rows of the t_stops table through a single SQLite connection. Each method
 * builds its SQL text in a StringBuilder and binds caller values as named parameters. When
 * Utils.IsWriteDebug is set, it logs the SQL text and parameter list. It then runs the statement
 * on a command it creates and disposes, and rethrows any exception. Query results alias each
 * column to PascalCase (stop_id AS StopId), and each row goes to Utils.ConvertToEntity to fill a
 * new TStops. Writes return the affected row count. Updates and deletes address a row by
 * timetable_id plus stop_id. parent_station links a row to another row's stop_id in the same
 * timetable, and the parent, children and pole-deleting methods depend on that link.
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
    /// Data access for t_stops, bound to one connection for its whole lifetime and holding no other
    /// mutable state between calls.
    /// </summary>
    class TStopsAccess
    {
        private readonly SQLiteConnection _conn;
        /// <summary>
        /// The field initializer runs inside the constructor, so GetCurrentMethod().DeclaringType
        /// resolves to this class and the logger is named after it.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Shared column list for the single-table queries. The trailing space after ParentStation
        /// is required because callers append "FROM " straight after it, and the aliases are the
        /// names each row is mapped by.
        /// </summary>
        private readonly string _selectSqlString =
                            "SELECT \r\n" +
                            "  timetable_id AS TimetableId \r\n" +
                            "  , stop_id AS StopId \r\n" +
                            "  , stop_code AS StopCode \r\n" +
                            "  , stop_name AS StopName \r\n" +
                            "  , stop_lat AS StopLat \r\n" +
                            "  , stop_lon AS StopLon \r\n" +
                            "  , zone_id AS ZoneId \r\n" +
                            "  , location_type AS LocationType \r\n" +
                            "  , parent_station AS ParentStation ";
        /// <summary>
        /// Step between generated stop ids in GetNextStopsId. It is spliced into that SQL as
        /// literal text through string.Format, not bound as a parameter.
        /// </summary>
        private const int ADDTIONAL_NUMBER = 10;

        public TStopsAccess(BaseConnection conn)
        {
            // Only the underlying SQLiteConnection is kept. Nothing in this class opens, closes or
            // disposes it, so its state and lifetime stay with whoever owns the BaseConnection.
            _conn = conn.Connection;
        }

        /// <summary>
        /// Returns stops matching whichever filters are non-empty; null and empty string both mean
        /// "no filter". Select() with no arguments therefore returns every stop of every timetable.
        /// The result is never null, only possibly empty, and because there is no ORDER BY the row
        /// order is whatever SQLite yields.
        /// </summary>
        public List<TStops> Select(string timetableId = null, string stopId = null)
        {
            try
            {
                List<TStops> retList = new List<TStops>();
                using (var cmd = _conn.CreateCommand())
                {
                    // A fresh builder per call, seeded with the shared column list, so the shared
                    // string is never altered between calls.
                    StringBuilder strSql = new StringBuilder(_selectSqlString);
                    strSql.Append("FROM ");
                    strSql.Append("  t_stops ");

                    // WHERE is appended only when at least one filter is present, so an unfiltered
                    // call ends the statement right after the table name.
                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(stopId))
                    {
                        strSql.Append("WHERE ");

                        List<string> strWhere = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            strWhere.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }

                        if (!string.IsNullOrEmpty(stopId))
                        {
                            strWhere.Add("  stop_id = @StopId ");
                            cmd.Parameters.Add(new SQLiteParameter("@StopId", stopId));
                        }

                        // Each clause ends in a space, so with both filters the join gives
                        // "timetable_id = @TimetableId AND   stop_id = @StopId "; with one filter
                        // there is nothing to join.
                        strSql.Append(string.Join("AND ", strWhere));
                    }

                    cmd.CommandText = strSql.ToString();

                    // The SQL and its bound values are logged before execution, so a statement
                    // that then fails still appears in the debug log.
                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // A new entity is created for each row; reusing one instance would
                                // make every list element the same object.
                                TStops entity = new TStops();
                                Utils.ConvertToEntity(reader, entity);
                                retList.Add(entity);
                            }
                        }
                    }
                }

                return retList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Looks up one stop by exact name within a timetable, optionally narrowed to one
        /// location_type, and returns null when nothing matches. When several rows share the name,
        /// only the first row read is returned. Without ORDER BY, which row that is depends on
        /// SQLite.
        /// </summary>
        public TStops SelectByName(string timetableId, string stopName, string locationType = null)
        {
            try
            {
                TStops retEntity = null;
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder strSql = new StringBuilder(_selectSqlString);
                    strSql.Append("FROM ");
                    strSql.Append("  t_stops ");
                    strSql.Append("WHERE ");
                    strSql.Append("  timetable_id = @TimetableId ");
                    strSql.Append("  AND stop_name = @StopName ");

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StopName", stopName));

                    // An empty or null locationType leaves the search open to every location type.
                    if (!string.IsNullOrEmpty(locationType))
                    {
                        strSql.Append("  AND location_type = @LocationType ");
                        cmd.Parameters.Add(new SQLiteParameter("@LocationType", locationType));
                    }

                    cmd.CommandText = strSql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            // Only the first row is consumed; any further matches are ignored when
                            // the reader is disposed.
                            reader.Read();

                            retEntity = new TStops();
                            Utils.ConvertToEntity(reader, retEntity);
                        }
                    }
                }

                return retEntity;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Inserts one stop from the entity's fields and returns the affected row count, 1 when the
        /// row is written. The two timestamp columns are not taken from the entity but stamped here
        /// from the local clock.
        /// </summary>
        public int Insert(TStops entity)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("INSERT ");
                    strSql.Append("INTO t_stops ");
                    strSql.Append("  ( ");
                    strSql.Append("      timetable_id ");
                    strSql.Append("    , stop_id ");
                    strSql.Append("    , stop_code ");
                    strSql.Append("    , stop_name ");
                    strSql.Append("    , stop_lat ");
                    strSql.Append("    , stop_lon ");
                    strSql.Append("    , zone_id ");
                    strSql.Append("    , location_type ");
                    strSql.Append("    , parent_station ");
                    strSql.Append("    , updated_datetime ");
                    strSql.Append("    , created_datetime ");
                    strSql.Append("  ) ");
                    strSql.Append("VALUES ( ");
                    strSql.Append("      @TimetableId ");
                    strSql.Append("    , @StopId ");
                    strSql.Append("    , @StopCode ");
                    strSql.Append("    , @StopName ");
                    strSql.Append("    , @StopLat ");
                    strSql.Append("    , @StopLon ");
                    strSql.Append("    , @ZoneId ");
                    strSql.Append("    , @LocationType ");
                    strSql.Append("    , @ParentStation ");
                    strSql.Append("    , @UpdatedDatetime ");
                    strSql.Append("    , @CreatedDatetime ");
                    strSql.Append(") ");

                    // Values are bound by parameter name, so the order of the Add calls need not
                    // follow the column order, but each name must match its placeholder exactly.
                    cmd.CommandText = strSql.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StopId", entity.StopId));
                    cmd.Parameters.Add(new SQLiteParameter("@StopCode", entity.StopCode));
                    cmd.Parameters.Add(new SQLiteParameter("@StopName", entity.StopName));
                    cmd.Parameters.Add(new SQLiteParameter("@StopLat", entity.StopLat));
                    cmd.Parameters.Add(new SQLiteParameter("@StopLon", entity.StopLon));
                    cmd.Parameters.Add(new SQLiteParameter("@ZoneId", entity.ZoneId));
                    cmd.Parameters.Add(new SQLiteParameter("@LocationType", entity.LocationType));
                    cmd.Parameters.Add(new SQLiteParameter("@ParentStation", entity.ParentStation));
                    // Timestamps are stored as text in the pattern "yyyy/MM/dd HH:mm:ss", with a
                    // 24-hour clock, so a quarter past two in the afternoon is written with the
                    // time part "14:15:00".
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The entity's contents are logged before rethrowing so the row that failed can be
                // identified from the error log.
                this.logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// Duplicates every stop of fromTimetableId under toTimetableId in one INSERT ... SELECT
        /// statement. Stop ids, names, coordinates, zones and parent_station values are copied
        /// unchanged, so parent links still resolve inside the new timetable. Both timestamps are
        /// reset to the current time. Returns the number of rows copied, which is 0 when the source
        /// timetable has no stops.
        /// </summary>
        public int Copy(string fromTimetableId, string toTimetableId)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("INSERT ");
                    strSql.Append("INTO t_stops ");
                    strSql.Append("  ( ");
                    strSql.Append("      timetable_id ");
                    strSql.Append("    , stop_id ");
                    strSql.Append("    , stop_code ");
                    strSql.Append("    , stop_name ");
                    strSql.Append("    , stop_lat ");
                    strSql.Append("    , stop_lon ");
                    strSql.Append("    , zone_id ");
                    strSql.Append("    , location_type ");
                    strSql.Append("    , parent_station ");
                    strSql.Append("    , updated_datetime ");
                    strSql.Append("    , created_datetime ");
                    strSql.Append("  ) ");
                    strSql.Append("SELECT ");
                    // The target id is a bound constant selected in place of timetable_id, so
                    // every copied row receives it.
                    strSql.Append("      @ToTimetableId ");
                    strSql.Append("    , stop_id ");
                    strSql.Append("    , stop_code ");
                    strSql.Append("    , stop_name ");
                    strSql.Append("    , stop_lat ");
                    strSql.Append("    , stop_lon ");
                    strSql.Append("    , zone_id ");
                    strSql.Append("    , location_type ");
                    strSql.Append("    , parent_station ");
                    strSql.Append("    , @UpdatedDatetime ");
                    strSql.Append("    , @CreatedDatetime ");
                    strSql.Append("FROM ");
                    strSql.Append("  t_stops ");
                    strSql.Append("WHERE ");
                    strSql.Append("  timetable_id = @FromTimetableId ");

                    cmd.CommandText = strSql.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@ToTimetableId", toTimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Overwrites every non-key column of the row identified by the entity's timetable and stop
        /// id, and refreshes updated_datetime while leaving created_datetime as it was. The two key
        /// columns cannot be changed through this method. When no row has that key, it returns 0
        /// rather than raising an error.
        /// </summary>
        public int Update(TStops entity)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("UPDATE t_stops ");
                    strSql.Append("SET ");
                    strSql.Append("  stop_code = @StopCode ");
                    strSql.Append("  , stop_name = @StopName ");
                    strSql.Append("  , stop_lat = @StopLat ");
                    strSql.Append("  , stop_lon = @StopLon ");
                    strSql.Append("  , zone_id = @ZoneId ");
                    strSql.Append("  , location_type = @LocationType ");
                    strSql.Append("  , parent_station = @ParentStation ");
                    strSql.Append("  , updated_datetime = @UpdatedDatetime ");
                    strSql.Append("WHERE ");
                    strSql.Append("  timetable_id = @TimetableId ");
                    strSql.Append("  AND stop_id = @StopId ");

                    cmd.CommandText = strSql.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StopId", entity.StopId));
                    cmd.Parameters.Add(new SQLiteParameter("@StopCode", entity.StopCode));
                    cmd.Parameters.Add(new SQLiteParameter("@StopName", entity.StopName));
                    cmd.Parameters.Add(new SQLiteParameter("@StopLat", entity.StopLat));
                    cmd.Parameters.Add(new SQLiteParameter("@StopLon", entity.StopLon));
                    cmd.Parameters.Add(new SQLiteParameter("@ZoneId", entity.ZoneId));
                    cmd.Parameters.Add(new SQLiteParameter("@LocationType", entity.LocationType));
                    cmd.Parameters.Add(new SQLiteParameter("@ParentStation", entity.ParentStation));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                this.logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// Sets only zone_id on the row with the given timetable and stop id and returns the
        /// affected row count, 0 when that stop does not exist.
        /// </summary>
        public int UpdateZoneId(string timetableId, string stopId, string zoneId)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("UPDATE t_stops ");
                    strSql.Append("SET ");
                    strSql.Append("  zone_id = @ZoneId ");
                    strSql.Append("WHERE ");
                    strSql.Append("  timetable_id = @TimetableId ");
                    strSql.Append("  AND stop_id = @StopId ");

                    cmd.CommandText = strSql.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StopId", stopId));
                    cmd.Parameters.Add(new SQLiteParameter("@ZoneId", zoneId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // There is no entity to dump here, so the three arguments are logged instead
                // before rethrowing.
                this.logger.Error("timetableId:" + timetableId + ", stopId:" + stopId + ", zoneId:" + zoneId);
                throw e;
            }
        }

        /// <summary>
        /// Removes the row with the entity's timetable and stop id; only those two properties of
        /// the entity are read. Rows whose parent_station points at the removed stop are left in
        /// place; DeleteWithPoles and DeletePoles handle those.
        /// </summary>
        public int Delete(TStops entity)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("DELETE ");
                    strSql.Append("FROM ");
                    strSql.Append("  t_stops ");
                    strSql.Append("WHERE ");
                    strSql.Append("  timetable_id = @TimetableId ");
                    strSql.Append("  AND stop_id = @StopId ");

                    cmd.CommandText = strSql.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StopId", entity.StopId));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                this.logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// Deletes the stop and, in the same statement, every row in that timetable whose
        /// parent_station equals its stop_id. Only one level is removed, so a row whose parent is
        /// one of those children survives. Example: stop 10 with rows 11 and 12 having
        /// parent_station 10 gives a return value of 3.
        /// </summary>
        public int DeleteWithPoles(TStops entity)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("DELETE ");
                    strSql.Append("FROM ");
                    strSql.Append("  t_stops ");
                    strSql.Append("WHERE ");
                    strSql.Append("  timetable_id = @TimetableId ");
                    // The single @StopId parameter serves both places it appears in the condition.
                    strSql.Append("  AND (stop_id = @StopId OR parent_station = @StopId) ");

                    cmd.CommandText = strSql.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StopId", entity.StopId));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deletes only the rows whose parent_station is the entity's stop_id within that timetable
        /// and keeps the stop itself. In the example above it returns 2 and leaves stop 10.
        /// </summary>
        public int DeletePoles(TStops entity)
        {
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("DELETE ");
                    strSql.Append("FROM ");
                    strSql.Append("  t_stops ");
                    strSql.Append("WHERE ");
                    strSql.Append("  timetable_id = @TimetableId ");
                    strSql.Append("  AND parent_station = @StopId ");

                    cmd.CommandText = strSql.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StopId", entity.StopId));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Proposes the next free stop id. It looks at stop ids that are multiples of
        /// ADDTIONAL_NUMBER and finds the smallest one whose successor (id + 10) is not yet used in
        /// the timetable. It returns that successor as a string. Example: with ids 10, 20, 21 and
        /// 40, the candidates are 10, 20 and 40, with successors 20, 30 and 50. 20 is taken, so
        /// "30" is returned.
        /// </summary>
        public string GetNextStopsId(decimal timetableId)
        {
            try
            {
                // Result when the query yields NULL, which happens when no stop id in the
                // timetable is a multiple of 10, for example only ids 5 and 7, or no stops at all;
                // then "10" is returned.
                decimal nextId = ADDTIONAL_NUMBER;
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("SELECT ");
                    // The search only looks just above existing multiples, so gaps below the
                    // smallest one are never found. With only id 30 present, the result is 40, not
                    // 10.
                    strSql.Append(string.Format("  MIN(stop_id + {0}) AS NextId ", ADDTIONAL_NUMBER));
                    strSql.Append("FROM ");
                    strSql.Append("  t_stops ");
                    strSql.Append("WHERE ");
                    strSql.Append("  timetable_id = @TimetableId ");
                    strSql.Append(string.Format("  AND (stop_id % {0}) = 0 ", ADDTIONAL_NUMBER));
                    strSql.Append(string.Format("  AND (stop_id + {0}) NOT IN ( ", ADDTIONAL_NUMBER));
                    strSql.Append("    SELECT ");
                    // SQLite arithmetic turns numeric-looking text such as '30' into the number
                    // 30. Adding 0 therefore lets these values compare equal to the numeric
                    // stop_id + 10 in the outer query, and GROUP BY just removes duplicates.
                    strSql.Append("      stop_id + 0 as stopId");
                    strSql.Append("    FROM ");
                    strSql.Append("      t_stops ");
                    strSql.Append("    WHERE ");
                    strSql.Append("      timetable_id = @TimetableId ");
                    strSql.Append("    GROUP BY ");
                    strSql.Append("      stopId ");
                    strSql.Append("  ) ");

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));

                    cmd.CommandText = strSql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        string work;
                        // MIN over no qualifying rows still returns one row holding NULL. DBNull's
                        // ToString is empty, so the default of 10 is kept.
                        if (reader.HasRows && reader.Read())
                        {
                            work = reader["NextId"].ToString();
                            if (!string.IsNullOrEmpty(work))
                            {
                                // An integer result such as 30 parses to 30 and is returned as
                                // "30".
                                nextId = decimal.Parse(work);
                            }
                        }
                    }
                }

                return nextId.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Finds the row with location_type '1' and the given name in a timetable. Unlike
        /// SelectByName, the location type is fixed. When several rows match, each read overwrites
        /// retEntity, so the last row read is returned. Returns null when none match.
        /// </summary>
        public TStops SelectWithStopName(string timetableId, string stopName)
        {
            try
            {
                TStops retEntity = null;
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append("SELECT ");
                    stringBuilder.Append("  timetable_id AS TimetableId ");
                    stringBuilder.Append("  , stop_id AS StopId ");
                    stringBuilder.Append("  , stop_code AS StopCode ");
                    stringBuilder.Append("  , stop_name AS StopName ");
                    stringBuilder.Append("  , stop_lat AS StopLat ");
                    stringBuilder.Append("  , stop_lon AS StopLon ");
                    stringBuilder.Append("  , zone_id AS ZoneId ");
                    stringBuilder.Append("  , location_type AS LocationType ");
                    stringBuilder.Append("  , parent_station AS ParentStation ");
                    stringBuilder.Append("FROM ");
                    stringBuilder.Append("  t_stops ");
                    stringBuilder.Append("WHERE ");
                    List<string> stringList = new List<string>();
                    if (!string.IsNullOrEmpty(timetableId))
                    {
                        stringList.Add("  timetable_id = @TimetableId ");
                        cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    }
                    if (!string.IsNullOrEmpty(stopName))
                    {
                        stringList.Add("  stop_name = @StopName ");
                        cmd.Parameters.Add(new SQLiteParameter("@StopName", stopName));
                    }
                    // The clauses end in spaces, so the joined text followed by "AND " reads "...
                    // stop_name = @StopName AND  location_type = '1' ".
                    stringBuilder.Append(string.Join("AND ", stringList));
                    stringBuilder.Append("AND ");
                    // The location type is written into the SQL as the string literal '1' rather
                    // than bound as a parameter.
                    stringBuilder.Append(" location_type = '1' ");
                    cmd.CommandText = stringBuilder.ToString();
                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(stringBuilder.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    using (SQLiteDataReader sqLiteDataReader = cmd.ExecuteReader())
                    {
                        if (sqLiteDataReader.HasRows)
                        {
                            while (sqLiteDataReader.Read())
                            {
                                TStops entity = new TStops();
                                Utils.ConvertToEntity(sqLiteDataReader, entity);
                                retEntity = entity;
                            }
                        }
                    }
                }
                return retEntity;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists every stop in one timetable, optionally only those of one location_type. The
        /// timetable condition is always applied here, unlike in Select. Returns an empty list when
        /// nothing matches.
        /// </summary>
        public List<TStops> SelectForParentStation(string timetableId, string locationType = null)
        {
            try
            {
                List<TStops> strList = new List<TStops>();
                using (var cmd = _conn.CreateCommand())
                {
                    var strSql = new StringBuilder(_selectSqlString);
                    strSql.Append("FROM ");
                    strSql.Append("  t_stops ");
                    strSql.Append("WHERE ");
                    strSql.Append("  timetable_id = @TimetableId ");
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));

                    if (!string.IsNullOrEmpty(locationType))
                    {
                        strSql.Append("  AND location_type = @LocationType ");
                        cmd.Parameters.Add(new SQLiteParameter("@LocationType", locationType));
                    }

                    cmd.CommandText = strSql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entity = new TStops();
                                Utils.ConvertToEntity(reader, entity);
                                strList.Add(entity);
                            }
                        }
                    }
                }

                return strList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the row that the given stop's parent_station points at, by joining t_stops to
        /// itself. Returns null when the child stop is absent, when its parent_station is NULL, or
        /// when it names no row in that timetable. If several parent rows match, the last one read
        /// is kept.
        /// </summary>
        public TStops SelectParent(string timetableId, string stop_id)
        {
            try
            {
                TStops retEntity = null;
                using (var cmd = _conn.CreateCommand())
                {
                    var strSql = new StringBuilder("SELECT ");
                    strSql.Append("  parent.timetable_id AS TimetableId ");
                    strSql.Append("  , parent.stop_id AS StopId ");
                    strSql.Append("  , parent.stop_code AS StopCode ");
                    strSql.Append("  , parent.stop_name AS StopName ");
                    strSql.Append("  , parent.stop_lat AS StopLat ");
                    strSql.Append("  , parent.stop_lon AS StopLon ");
                    strSql.Append("  , parent.zone_id AS ZoneId ");
                    strSql.Append("  , parent.location_type AS LocationType ");
                    strSql.Append("  , parent.parent_station AS ParentStation ");
                    strSql.Append("FROM ");
                    strSql.Append("  t_stops parent ");
                    strSql.Append("INNER JOIN ");
                    strSql.Append("  t_stops child ");
                    strSql.Append("ON ");
                    strSql.Append("  parent.stop_id = child.parent_station ");
                    strSql.Append("WHERE ");
                    strSql.Append("  parent.timetable_id = @TimetableId ");
                    // Both timetable conditions are needed because the ON clause compares ids
                    // only. Without them, a child could be joined to a same-numbered parent in
                    // another timetable.
                    strSql.Append("  AND child.timetable_id = @TimetableId ");
                    strSql.Append("  AND child.stop_id = @StopId ");
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@StopId", stop_id));

                    cmd.CommandText = strSql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entity = new TStops();
                                Utils.ConvertToEntity(reader, entity);
                                retEntity = entity;
                            }
                        }
                    }
                }

                return retEntity;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Lists the stops in that timetable whose parent_station equals the given id, which are
        /// the same rows DeletePoles would remove. Returns an empty list when there are none.
        /// </summary>
        public List<TStops> SelectChildren(string timetableId, string parentStation)
        {
            try
            {
                List<TStops> retList = new List<TStops>();
                using (var cmd = _conn.CreateCommand())
                {
                    var strSql = new StringBuilder("SELECT ");
                    strSql.Append("  timetable_id AS TimetableId ");
                    strSql.Append("  , stop_id AS StopId ");
                    strSql.Append("  , stop_code AS StopCode ");
                    strSql.Append("  , stop_name AS StopName ");
                    strSql.Append("  , stop_lat AS StopLat ");
                    strSql.Append("  , stop_lon AS StopLon ");
                    strSql.Append("  , zone_id AS ZoneId ");
                    strSql.Append("  , location_type AS LocationType ");
                    strSql.Append("  , parent_station AS ParentStation ");
                    strSql.Append("FROM ");
                    strSql.Append("  t_stops ");
                    strSql.Append("WHERE ");
                    strSql.Append("  timetable_id = @TimetableId ");
                    strSql.Append("  AND parent_station = @ParentStation ");
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@ParentStation", parentStation));

                    cmd.CommandText = strSql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entity = new TStops();
                                Utils.ConvertToEntity(reader, entity);
                                retList.Add(entity);
                            }
                        }
                    }
                }

                return retList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Takes the same filters and returns the same shape as Select. StopId, ZoneId and
        /// ParentStation get "__" plus the timetable id appended, so ids from different timetables
        /// stay distinct when results are combined. Example: stop_id 10 with zone_id Z1 in
        /// timetable 3 comes back as StopId "10__3" and ZoneId "Z1__3". The stopId filter still
        /// compares against the raw stop_id.
        /// </summary>
        public List<TStops> SelectForMultiExport(string timetableId = null, string stopId = null)
        {
            try
            {
                List<TStops> retList = new List<TStops>();
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder strSql = new StringBuilder("SELECT  ");
                    strSql.Append("timetable_id AS TimetableId ");
                    strSql.Append(" , stop_id || '__' || timetable_id AS StopId ");
                    strSql.Append(" , stop_code AS StopCode ");
                    strSql.Append(" , stop_name AS StopName ");
                    strSql.Append(" , stop_lat AS StopLat ");
                    strSql.Append(" , stop_lon AS StopLon ");
                    // Without the CASE, an empty zone_id would come out as "__3" and a NULL one
                    // would stay NULL; with it, both come back as ''.
                    strSql.Append(" , CASE WHEN zone_id IS NULL OR zone_id = '' THEN '' ");
                    strSql.Append("   ELSE zone_id || '__' || timetable_id END AS ZoneId ");
                    strSql.Append(" , location_type AS LocationType ");
                    // parent_station is given the same suffix, so in this result it still matches
                    // the suffixed StopId of its parent; an empty or NULL value is kept as it is.
                    strSql.Append(" , CASE WHEN parent_station IS NULL OR parent_station = '' THEN parent_station ");
                    strSql.Append("   ELSE parent_station || '__' || timetable_id END AS ParentStation ");
                    strSql.Append("FROM ");
                    strSql.Append("  t_stops ");

                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(stopId))
                    {
                        strSql.Append("WHERE ");

                        List<string> strWhere = new List<string>();

                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            strWhere.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }

                        if (!string.IsNullOrEmpty(stopId))
                        {
                            strWhere.Add("  stop_id = @StopId ");
                            cmd.Parameters.Add(new SQLiteParameter("@StopId", stopId));
                        }

                        // The clauses are joined the same way as in Select; with no filters, stops
                        // of every timetable are returned.
                        strSql.Append(string.Join("AND ", strWhere));
                    }

                    cmd.CommandText = strSql.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(strSql.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TStops entity = new TStops();
                                Utils.ConvertToEntity(reader, entity);
                                retList.Add(entity);
                            }
                        }
                    }
                }

                return retList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
