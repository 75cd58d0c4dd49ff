/*
 * Reads and writes rows of the t_fare_attributes table through a SQLiteConnection taken from a
 * BaseConnection. Each method builds its SQL text with a StringBuilder, binds values as
 * SQLiteParameter objects and runs one command. Rows are keyed by timetable_id together with
 * fare_id. Copy duplicates one timetable's rows under another, and the delete methods remove rows
 * by key or by timetable. Reads turn each result row into a TFareAttributes through
 * Utils.ConvertToEntity, using the column aliases as names. When Utils.IsWriteDebug is set, every
 * method logs its SQL and parameters before executing, and every failure is rethrown to the
 * caller.
 */
using GTFSApp.Base;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using log4net;
using System.Reflection;

namespace GTFSApp.DAO.Table
{
    /// <summary>
    /// Holds no state besides the borrowed connection and the logger, so all calls share whatever
    /// open or transaction state that connection has; nothing here opens, closes or disposes it.
    /// </summary>
    internal class TFareAttributesAccess
    {
        /// <summary>
        /// Connection shared by every command this class creates; each method makes a fresh command
        /// and disposes it when done, but leaves the connection itself alone.
        /// </summary>
        private readonly SQLiteConnection _conn;

        /// <summary>
        /// ロガー
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn"></param>
        public TFareAttributesAccess(BaseConnection conn)
        {
            // Only the Connection value present at construction is kept, so a connection the
            // BaseConnection swaps in later is not seen here, and the stored one must stay usable
            // for as long as this object is used.
            _conn = conn.Connection;
        }

        /// <summary>
        /// SELECT
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="fareId"></param>
        /// <returns></returns>
        public List<TFareAttributes> Select(string timetableId = null, string fareId = null)
        {
            // Each filter applies only when its argument is neither null nor empty, so Select() or
            // Select("", "") returns every row of the table and Select(timetableId) returns all
            // fares of that timetable.
            try
            {
                List<TFareAttributes> entities = new List<TFareAttributes>();

                // Parameters are added to this command while the SQL text is still being built, so
                // each bound name matches a condition that was actually appended.
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("SELECT ");
                    sb.Append("  timetable_id AS TimetableId ");
                    sb.Append("  , fare_id AS FareId ");
                    sb.Append("  , price AS Price ");
                    sb.Append("  , payment_method AS PaymentMethod ");
                    sb.Append("  , transfers AS Transfers ");
                    sb.Append("  , transfer_duration AS TransferDuration ");
                    sb.Append("FROM ");
                    sb.Append("  t_fare_attributes ");

                    // WHERE is appended only when at least one filter is present, so no bare WHERE
                    // is left at the end of the statement.
                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(fareId))
                    {
                        sb.Append("WHERE ");

                        List<string> wheres = new List<string>();
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            wheres.Add("  timetable_id = @TimetableId ");

                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(fareId))
                        {
                            wheres.Add("  fare_id = @FareId ");

                            cmd.Parameters.Add(new SQLiteParameter("@FareId", fareId));
                        }
                        // Conditions are joined with AND; with both filters the clause reads
                        // timetable_id = @TimetableId AND fare_id = @FareId (plus padding), and
                        // the trailing space on each condition keeps it apart from the next
                        // keyword.
                        sb.Append(string.Join("AND ", wheres));
                    }

                    cmd.CommandText = sb.ToString();

                    // Logging happens after CommandText and the parameters are set, so the logged
                    // text and values match what is executed.
                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sb.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // No ORDER BY is given, so rows come in whatever order SQLite returns them and
                    // callers cannot rely on an ordering; an empty result yields an empty list,
                    // never null.
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TFareAttributes entity = new TFareAttributes();
                                // Utils.ConvertToEntity receives the reader positioned on the
                                // current row; the AS aliases above are the column names it is
                                // given.
                                Utils.ConvertToEntity(reader, entity);
                                entities.Add(entity);
                            }
                        }
                    }
                }

                // The list is returned only after the reader and the command have been disposed.
                return entities;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// INSERT
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int Insert(TFareAttributes entity)
        {
            // Writes one row with all six fare columns from the entity and stamps both
            // updated_datetime and created_datetime with the current local time as text in
            // yyyy/MM/dd HH:mm:ss form; the return value is the row count reported by
            // ExecuteNonQuery.
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("INSERT ");
                    sb.Append("INTO t_fare_attributes ");
                    sb.Append("  ( ");
                    sb.Append("      timetable_id ");
                    sb.Append("    , fare_id ");
                    sb.Append("    , price ");
                    sb.Append("    , payment_method ");
                    sb.Append("    , transfers ");
                    sb.Append("    , transfer_duration ");
                    sb.Append("    , updated_datetime ");
                    sb.Append("    , created_datetime ");
                    sb.Append("  ) ");
                    sb.Append("VALUES ( ");
                    sb.Append("      @TimetableId ");
                    sb.Append("    , @FareId ");
                    sb.Append("    , @Price ");
                    sb.Append("    , @PaymentMethod ");
                    sb.Append("    , @Transfers ");
                    sb.Append("    , @TransferDuration ");
                    sb.Append("    , @UpdatedDatetime ");
                    sb.Append("    , @CreatedDatetime ");
                    sb.Append(") ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@FareId", entity.FareId));
                    cmd.Parameters.Add(new SQLiteParameter("@Price", entity.Price));
                    cmd.Parameters.Add(new SQLiteParameter("@PaymentMethod", entity.PaymentMethod));
                    cmd.Parameters.Add(new SQLiteParameter("@Transfers", entity.Transfers));
                    cmd.Parameters.Add(new SQLiteParameter("@TransferDuration", entity.TransferDuration));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sb.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The entity's contents are logged at error level before rethrowing; Insert,
                // Update and Delete do this, while the other methods here rethrow without logging.
                this.logger.Error(Utils.GetEntityToString(entity));

                throw ex;
            }
        }

        /// <summary>
        /// 複製
        /// 複製先に登録されていない場合があるため、展開時に落ちないようにFareRuleは展開しない
        /// </summary>
        /// <returns></returns>
        public int Copy(string fromTimetableId, string toTimetableId)
        {
            // Duplicates every row of fromTimetableId under toTimetableId in a single INSERT ...
            // SELECT, keeping fare_id, price, payment_method, transfers and transfer_duration and
            // giving the copies fresh timestamps. Returns the number of rows copied, 0 when the
            // source timetable has none. Only t_fare_attributes is touched by this statement.
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("INSERT ");
                    sb.Append("INTO t_fare_attributes ");
                    sb.Append("  ( ");
                    sb.Append("      timetable_id ");
                    sb.Append("    , fare_id ");
                    sb.Append("    , price ");
                    sb.Append("    , payment_method ");
                    sb.Append("    , transfers ");
                    sb.Append("    , transfer_duration ");
                    sb.Append("    , updated_datetime ");
                    sb.Append("    , created_datetime ");
                    sb.Append("  ) ");
                    sb.Append("SELECT ");
                    // @ToTimetableId is selected as a constant, so each copied row takes the
                    // target timetable ID in place of its source one: rows (T1, F1) and (T1, F2)
                    // become (T2, F1) and (T2, F2).
                    sb.Append("      @ToTimetableId ");
                    sb.Append("    , fare_id ");
                    sb.Append("    , price ");
                    sb.Append("    , payment_method ");
                    sb.Append("    , transfers ");
                    sb.Append("    , transfer_duration ");
                    // Every copied row gets the same pair of timestamp strings, fixed once when
                    // the parameters are bound rather than computed per row.
                    sb.Append("    , @UpdatedDatetime ");
                    sb.Append("    , @CreatedDatetime ");
                    sb.Append("FROM ");
                    sb.Append("  t_fare_attributes ");
                    sb.Append("WHERE ");
                    // Source rows are picked by timetable only; fare_id is not filtered, so all
                    // fares of the source timetable are copied together.
                    sb.Append("  timetable_id = @FromTimetableId ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@ToTimetableId", toTimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// UPDATE
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int Update(TFareAttributes entity)
        {
            // Matches one row by timetable_id and fare_id and overwrites price, payment_method,
            // transfers, transfer_duration and updated_datetime. The key columns and
            // created_datetime are left as they are. Returns the affected row count, which is 0
            // when no row has that key.
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("UPDATE t_fare_attributes ");
                    sb.Append("SET ");
                    sb.Append("  price = @Price ");
                    sb.Append("  , payment_method = @PaymentMethod ");
                    sb.Append("  , transfers = @Transfers ");
                    sb.Append("  , transfer_duration = @TransferDuration ");
                    sb.Append("  , updated_datetime = @UpdatedDatetime ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");
                    sb.Append("  AND fare_id = @FareId ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@FareId", entity.FareId));
                    cmd.Parameters.Add(new SQLiteParameter("@Price", entity.Price));
                    cmd.Parameters.Add(new SQLiteParameter("@PaymentMethod", entity.PaymentMethod));
                    cmd.Parameters.Add(new SQLiteParameter("@Transfers", entity.Transfers));
                    cmd.Parameters.Add(new SQLiteParameter("@TransferDuration", entity.TransferDuration));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sb.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // ExecuteNonQuery's count is passed straight back, so callers can tell a
                    // missing row (0) from a successful update (1 per matching key).
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(Utils.GetEntityToString(entity));

                throw ex;
            }
        }

        /// <summary>
        /// DELETE
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int Delete(TFareAttributes entity)
        {
            // Removes the row whose timetable_id and fare_id equal the entity's; the entity's
            // other fields are ignored. Returns how many rows were deleted, 0 when none match.
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("DELETE ");
                    sb.Append("FROM ");
                    sb.Append("  t_fare_attributes ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");
                    sb.Append("  AND fare_id = @FareId ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@FareId", entity.FareId));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sb.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(Utils.GetEntityToString(entity));

                throw ex;
            }
        }

        /// <summary>
        /// DELETE運賃種別情報.時刻表ID指定
        /// </summary>
        /// <param name="timetableId"></param>
        /// <returns></returns>
        public int DeleteForTimeTableId(string timetableId)
        {
            // Removes every fare attribute row of one timetable in a single statement and returns
            // how many were removed; no other table is touched by this statement.
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("DELETE ");
                    sb.Append("FROM ");
                    sb.Append("  t_fare_attributes ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sb.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 時刻表IDと路線IDから運賃IDを取得
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="routeId"></param>
        /// <returns></returns>
        public List<TFareAttributes> SelectByTimeTableIdAndRouteId(string timetableId, string routeId)
        {
            // Finds the fares of a timetable that have at least one t_fare_rules row for the given
            // route, matching the rules on both timetable_id and fare_id.
            try
            {
                List<TFareAttributes> entities = new List<TFareAttributes>();

                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    // DISTINCT collapses the duplicates the join produces when one fare has
                    // several rules for the same route, so each fare appears only once.
                    sb.Append(" SELECT DISTINCT ");
                    // Only TimetableId and FareId are selected, so ConvertToEntity is given no
                    // price, payment or transfer columns for these entities.
                    sb.Append("      FA.timetable_id AS TimetableId ");
                    sb.Append("     ,FA.fare_id AS FareId ");
                    sb.Append(" FROM t_fare_attributes FA ");
                    // With an inner join, placing the route condition in the ON clause filters the
                    // rows in the same way a WHERE condition would.
                    sb.Append(" INNER JOIN t_fare_rules FR ON FR.timetable_id = FA.timetable_id AND FR.fare_id = FA.fare_id AND FR.route_id = @RouteId ");
                    sb.Append(" WHERE FA.timetable_id = @TimetableId ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@RouteId", routeId));

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sb.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TFareAttributes entity = new TFareAttributes();
                                Utils.ConvertToEntity(reader, entity);
                                entities.Add(entity);
                            }
                        }
                    }
                }

                return entities;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 個別運賃情報取得
        /// </summary>
        /// <param name="timetableId"></param>
        /// <returns></returns>
        public List<TFareAttributes> SelectIndividual(string timetableId)
        {
            // Returns one entry per distinct price among the timetable's fares whose fare_id
            // starts with the description of GTFSEnums.FareType.Individual. Each entry gets a
            // FareId built from that description followed by the price.
            try
            {
                List<TFareAttributes> entities = new List<TFareAttributes>();

                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("SELECT DISTINCT");
                    sb.Append("    timetable_id AS TimetableId ");
                    // FareId is computed, not read. With description D, a fare priced 200 comes
                    // back as FareId D200, and two stored fares that share that price merge into
                    // one result because DISTINCT compares these computed columns.
                    sb.Append("   ,@Prefix || price AS FareId ");
                    sb.Append("   ,price AS Price ");
                    sb.Append("FROM ");
                    sb.Append("    t_fare_attributes ");
                    sb.Append("WHERE ");
                    sb.Append("    timetable_id = @TimetableId ");
                    // The LIKE pattern is the description followed by %, which makes it a prefix
                    // match. SQLite's LIKE ignores case for ASCII letters by default, and any % or
                    // _ inside the description also acts as a wildcard.
                    sb.Append("AND fare_id LIKE @LikePrefix ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@Prefix", EnumExtentions.GetDescription(GTFSEnums.FareType.Individual)));
                    cmd.Parameters.Add(new SQLiteParameter("@LikePrefix", string.Format("{0}%", EnumExtentions.GetDescription(GTFSEnums.FareType.Individual))));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TFareAttributes entity = new TFareAttributes();
                                Utils.ConvertToEntity(reader, entity);
                                entities.Add(entity);
                            }
                        }
                    }
                }

                return entities;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 削除対象の運賃条件情報を取得(一括登録用)
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="prices"></param>
        /// <returns></returns>
        public List<TFareAttributes> SelectTargetDelete(string timetableId, decimal[] prices)
        {
            // Lists the timetable's fares that have no transfers value (NULL or empty text) and
            // whose price is not among the given prices; per the summary, these are the rows to
            // delete during bulk registration.
            try
            {
                List<TFareAttributes> entities = new List<TFareAttributes>();

                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("SELECT ");
                    sb.Append("    timetable_id AS TimetableId ");
                    sb.Append("   ,fare_id AS FareId ");
                    sb.Append("   ,price AS Price ");
                    sb.Append("   ,payment_method AS PaymentMethod ");
                    sb.Append("   ,transfers AS Transfers ");
                    sb.Append("   ,transfer_duration AS TransferDuration ");
                    sb.Append("FROM ");
                    sb.Append("    t_fare_attributes ");
                    sb.Append("WHERE ");
                    sb.Append("    timetable_id = @TimetableId ");
                    sb.Append("AND (transfers IS NULL OR transfers = '') ");
                    // {0} is a placeholder that string.Format fills in below with generated
                    // parameter names, not with the prices themselves.
                    sb.Append("AND price NOT IN ( {0} ) ");

                    // One parameter name is generated per price, numbered by position: prices
                    // {200, 350} give @Price0 and @Price1, so the clause becomes price NOT IN (
                    // @Price0,@Price1 ).
                    string[] pricesTxt = prices.Select((x, i) => "@Price" + i).ToArray();

                    cmd.CommandText = string.Format(sb.ToString(), string.Join(",", pricesTxt));

                    // Values are bound under the same generated names in the same order, so each
                    // placeholder gets its matching decimal price.
                    for (int i = 0; i < prices.Length; i++)
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@Price" + i, prices[i]));
                    }

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TFareAttributes entity = new TFareAttributes();
                                Utils.ConvertToEntity(reader, entity);
                                entities.Add(entity);
                            }
                        }
                    }
                }

                return entities;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 金額から運賃種別取得
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public List<TFareAttributes> SelectByPrice(string timetableId, decimal price)
        {
            // Returns every fare of the timetable whose price equals the given amount, with all
            // columns. Several fares can share one price, so a list is returned.
            try
            {
                List<TFareAttributes> entities = new List<TFareAttributes>();

                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("SELECT ");
                    sb.Append("    timetable_id AS TimetableId ");
                    sb.Append("   ,fare_id AS FareId ");
                    sb.Append("   ,price AS Price ");
                    sb.Append("   ,payment_method AS PaymentMethod ");
                    sb.Append("   ,transfers AS Transfers ");
                    sb.Append("   ,transfer_duration AS TransferDuration ");
                    sb.Append("FROM ");
                    sb.Append("    t_fare_attributes ");
                    sb.Append("WHERE ");
                    sb.Append("    timetable_id = @TimetableId ");
                    sb.Append("AND price = @Price ");

                    cmd.CommandText = sb.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    // Here the price is bound as text from decimal.ToString under the current
                    // culture, where Insert and Update pass the value itself. 200m becomes "200",
                    // and 200.50m keeps its scale as "200.50", or uses a comma separator under
                    // some cultures.
                    cmd.Parameters.Add(new SQLiteParameter("@Price", price.ToString()));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TFareAttributes entity = new TFareAttributes();
                                Utils.ConvertToEntity(reader, entity);
                                entities.Add(entity);
                            }
                        }
                    }
                }

                return entities;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// SELECT(エクスポート用)
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="fareId"></param>
        /// <returns></returns>
        public List<TFareAttributes> SelectForMultiExport(string timetableId = null, string fareId = null)
        {
            // Uses the same filters and columns as Select, but FareId is returned as fare_id, then
            // two underscores, then timetable_id. Fares from several timetables therefore stay
            // distinct when exported together: fare F1 of timetable T1 comes back as F1__T1.
            try
            {
                List<TFareAttributes> entities = new List<TFareAttributes>();

                using (var cmd = _conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("SELECT ");
                    sb.Append("  timetable_id AS TimetableId ");
                    sb.Append("  , fare_id || '__' || timetable_id AS FareId ");
                    sb.Append("  , price AS Price ");
                    sb.Append("  , payment_method AS PaymentMethod ");
                    sb.Append("  , transfers AS Transfers ");
                    sb.Append("  , transfer_duration AS TransferDuration ");
                    sb.Append("FROM ");
                    sb.Append("  t_fare_attributes ");

                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(fareId))
                    {
                        sb.Append("WHERE ");

                        List<string> wheres = new List<string>();
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            wheres.Add("  timetable_id = @TimetableId ");

                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(fareId))
                        {
                            // The fareId filter compares the stored fare_id, not the combined
                            // value, so callers pass the plain ID, such as F1 rather than F1__T1.
                            wheres.Add("  fare_id = @FareId ");

                            cmd.Parameters.Add(new SQLiteParameter("@FareId", fareId));
                        }
                        sb.Append(string.Join("AND ", wheres));
                    }

                    cmd.CommandText = sb.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        this.logger.Debug(sb.ToString());
                        this.logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TFareAttributes entity = new TFareAttributes();
                                Utils.ConvertToEntity(reader, entity);
                                entities.Add(entity);
                            }
                        }
                    }
                }

                return entities;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
