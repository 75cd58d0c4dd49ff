/*
 * Reads and writes rows of the t_timetable table through a SQLite connection taken from a
 * BaseConnection when the object is built. Each method builds its SQL text with a StringBuilder,
 * binds values as named parameters, logs the SQL and parameter values when Utils.IsWriteDebug is
 * set, and runs it, returning mapped TTimetable objects, an ID, or an affected-row count. Write
 * methods stamp updated_datetime, and inserts also stamp created_datetime, from the local clock.
 * GetNextTimetableId makes IDs of the form yyyyMMdd plus a three-digit serial, and GetTimetableId
 * returns 0 when no row matches. Every method uses the one shared connection field, and none
 * opens, closes or begins a transaction on it.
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
    /// Each public method creates and disposes its own command, so calls are independent of one
    /// another apart from the shared connection.
    /// </summary>
    internal class TTimetableAccess
    {
        /// <summary>
        /// This class never disposes the connection; its lifetime stays with the BaseConnection
        /// that supplied it, and it must be open before any method here executes a command.
        /// </summary>
        private readonly SQLiteConnection _conn;
        /// <summary>
        /// Used for debug traces of each statement and, in Insert, Update and Delete, for an error
        /// dump of the entity that failed.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn"></param>
        public TTimetableAccess(BaseConnection conn)
        {
            // Only the underlying connection is kept; the BaseConnection object itself is not
            // stored.
            this._conn = conn.Connection;
        }

        /// <summary>
        /// 時刻表情報テーブルの情報を取得するメソッド
        /// </summary>
        /// <param name="timetableId">取得するキー項目（任意）</param>
        /// <returns></returns>
        public List<TTimetable> Select(string timetableId=null)
        {
            // Returns all rows when timetableId is null or empty, otherwise only rows with that
            // ID. The result is never null: an empty list comes back when nothing matches.
            try
            {
                List<TTimetable> list = new List<TTimetable>();

                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    //SQL文を生成
                    sb.Append("SELECT ");
                    // The AS aliases equal the TTimetable property names used elsewhere in this
                    // class, so keep the two in step if a column or property is renamed.
                    sb.Append("  timetable_id AS TimetableId ");
                    sb.Append("  , feed_version AS FeedVersion ");
                    sb.Append("  , representation_id AS RepresentationId ");
                    sb.Append("  , start_date AS StartDate ");
                    sb.Append("  , end_date AS EndDate ");
                    sb.Append("FROM ");
                    sb.Append("  t_timetable ");
                    // An empty string counts as no filter, so Select("") returns the whole table,
                    // the same as Select().
                    if (!String.IsNullOrEmpty(timetableId))
                    {
                        sb.Append("WHERE ");
                        sb.Append("  timetable_id = @TimetableId ");
                        // The parameter is added only together with its WHERE clause, so the
                        // command never carries an unused parameter.
                        cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    }


                    //SQL文をセット
                    cmd.CommandText = sb.ToString();

                    //ログを出力
                    if (Utils.IsWriteDebug)
                    {
                        // The SQL is logged before it runs, so a statement that then fails still
                        // appears in the debug log.
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    //SQLを実行
                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        // Without rows the loop is skipped and the empty list is returned.
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                // A fresh entity per row, so each list element is a separate
                                // object.
                                TTimetable timetable = new TTimetable();

                                //取得した情報をマッピング
                                Utils.ConvertToEntity(dr, timetable);

                                //結果リストに追加
                                list.Add(timetable);
                            }
                        }
                    }
                }
                // The list is returned only after the reader and command have been disposed by
                // their using blocks.
                return list;
            }
            catch (Exception e)
            {
                // Any failure goes on to the caller; unlike Insert, nothing is logged here first.
                throw e;
            }
        }

        /// <summary>
        /// 時刻表情報テーブルへのインサートメソッド
        /// </summary>
        /// <param name="entity">登録する情報</param>
        /// <returns></returns>
        public int Insert(TTimetable entity)
        {
            // Writes the five entity columns plus both timestamps and returns the number of rows
            // inserted, which is 1 when the statement succeeds.
            try
            {
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    // Column list and VALUES list are in the same order; both must change together
                    // if a column is added.
                    sb.Append("INSERT ");
                    sb.Append("INTO t_timetable ");
                    sb.Append("  ( ");
                    sb.Append("      timetable_id ");
                    sb.Append("    , feed_version ");
                    sb.Append("    , representation_id ");
                    sb.Append("    , start_date ");
                    sb.Append("    , end_date ");
                    sb.Append("    , updated_datetime ");
                    sb.Append("    , created_datetime ");
                    sb.Append("  ) ");
                    sb.Append("VALUES ( ");
                    sb.Append("      @TimetableId ");
                    sb.Append("    , @FeedVersion ");
                    sb.Append("    , @RepresentationId ");
                    sb.Append("    , @StartDate ");
                    sb.Append("    , @EndDate ");
                    sb.Append("    , @UpdatedDatetime ");
                    sb.Append("    , @CreatedDatetime ");
                    sb.Append(") ");

                    //SQL文をセット
                    cmd.CommandText = sb.ToString();

                    //パラメータをセット
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@FeedVersion", entity.FeedVersion));
                    cmd.Parameters.Add(new SQLiteParameter("@RepresentationId", entity.RepresentationId));
                    cmd.Parameters.Add(new SQLiteParameter("@StartDate", entity.StartDate));
                    cmd.Parameters.Add(new SQLiteParameter("@EndDate", entity.EndDate));
                    // Each DateTime.Now call reads the clock separately, so updated and created
                    // can differ by a second if the call falls on a second boundary. The "/" in
                    // the custom format is replaced by the current culture's date separator.
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    //ログを出力
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    //SQLを実行
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The entity's contents are logged at error level before the exception is
                // rethrown, so the values that caused the failure are recorded.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// 時刻表情報テーブルのレコードをコピーするメソッド
        /// </summary>
        /// <param name="fromTimetableId">コピーもとキー項目</param>
        /// <param name="copyEntity">コピー情報</param>
        /// <returns></returns>
        public int Copy(String fromTimetableId,TTimetable copyEntity)
        {
            // Inserts one new row for each row whose ID equals fromTimetableId, keeping the
            // source's representation_id and taking every other value from copyEntity. Returns the
            // number of rows inserted, so 0 means the source ID was not found.
            try
            {
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("INSERT ");
                    sb.Append("INTO t_timetable ");
                    sb.Append("  ( ");
                    sb.Append("      timetable_id ");
                    sb.Append("    , feed_version ");
                    sb.Append("    , representation_id ");
                    sb.Append("    , start_date ");
                    sb.Append("    , end_date ");
                    sb.Append("    , updated_datetime ");
                    sb.Append("    , created_datetime ");
                    sb.Append("  ) ");
                    // Only representation_id is read from the source row; the other selected
                    // values are parameters and are the same for every row copied.
                    sb.Append("SELECT ");
                    sb.Append("      @ToTimetableId ");
                    sb.Append("    , @FeedVersion ");
                    sb.Append("    , representation_id ");
                    sb.Append("    , @StartDate ");
                    sb.Append("    , @EndDate ");
                    sb.Append("    , @UpdatedDatetime ");
                    sb.Append("    , @CreatedDatetime ");
                    sb.Append("FROM ");
                    sb.Append("  t_timetable ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @FromTimetableId ");

                    //SQL文をセット
                    cmd.CommandText = sb.ToString();

                    //パラメータをセット
                    cmd.Parameters.Add(new SQLiteParameter("@ToTimetableId", copyEntity.TimetableId.ToString()));
                    cmd.Parameters.Add(new SQLiteParameter("@FeedVersion", copyEntity.FeedVersion));
                    cmd.Parameters.Add(new SQLiteParameter("@StartDate", copyEntity.StartDate));
                    cmd.Parameters.Add(new SQLiteParameter("@EndDate", copyEntity.EndDate));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    // Parameters are matched by name, so the order they are added in does not have
                    // to follow the SQL.
                    cmd.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));

                    //ログを出力
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    //SQLを実行
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 時刻表情報テーブルの更新メソッド
        /// </summary>
        /// <param name="entity">更新情報</param>
        /// <returns></returns>
        public int Update(TTimetable entity)
        {
            // Overwrites the four data columns of the row with entity.TimetableId and refreshes
            // updated_datetime, leaving created_datetime untouched. Returns 0 rather than throwing
            // when no row has that ID.
            try
            {
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    // timetable_id is only used in the WHERE clause, so this method cannot change
                    // a row's key.
                    sb.Append("UPDATE t_timetable ");
                    sb.Append("SET ");
                    sb.Append("  feed_version = @FeedVersion ");
                    sb.Append("  , representation_id = @RepresentationId ");
                    sb.Append("  , start_date = @StartDate ");
                    sb.Append("  , end_date = @EndDate ");
                    sb.Append("  , updated_datetime = @UpdatedDatetime ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");

                    //SQL文をセット
                    cmd.CommandText = sb.ToString();

                    //パラメータをセット
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@FeedVersion", entity.FeedVersion));
                    cmd.Parameters.Add(new SQLiteParameter("@RepresentationId", entity.RepresentationId));
                    cmd.Parameters.Add(new SQLiteParameter("@StartDate", entity.StartDate));
                    cmd.Parameters.Add(new SQLiteParameter("@EndDate", entity.EndDate));
                    // Only updated_datetime is stamped here; created_datetime keeps the value
                    // written by Insert or Copy.
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    //ログを出力
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    //SQLを実行
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // As in Insert, the entity is logged before rethrowing.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// 更新日を更新するメソッド
        /// </summary>
        /// <param name="timetableId">更新対象キー項目</param>
        /// <returns></returns>
        public int UpdateToUpdateDate(String timetableId)
        {
            // Changes nothing but updated_datetime on the row with this ID and returns the
            // affected-row count, 0 when the ID does not exist.
            try
            {
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("UPDATE t_timetable ");
                    sb.Append("SET ");
                    sb.Append("  updated_datetime = @UpdatedDatetime ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");

                    //SQL文をセット
                    cmd.CommandText = sb.ToString();

                    //パラメータをセット
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    // Same timestamp format as the other write methods, so all updated_datetime
                    // values share one text layout.
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    //ログを出力
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    //SQLを実行
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 代表系統IDを更新
        /// </summary>
        /// <param name="prevRepresentationId">更新対象キー項目</param>
        /// <param name="updateRepresentationid">更新情報</param>
        /// <returns></returns>
        public int UpdateRepresentationId(String prevRepresentationId,String updateRepresentationid)
        {
            // Rewrites every row whose representation_id equals prevRepresentationId, not just
            // one, and stamps each with the same updated_datetime. Returns how many rows changed,
            // so two matching timetables give 2.
            try
            {
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("UPDATE t_timetable ");
                    sb.Append("SET ");
                    // The placeholder spelling here and in the parameter binding below must stay
                    // identical, or the value is not bound.
                    sb.Append("  representation_id = @UpdateRepresentasionId ");
                    sb.Append("  , updated_datetime = @UpdatedDatetime ");
                    sb.Append("WHERE ");
                    sb.Append("  representation_id = @PrevRepresentationId ");

                    //SQL文をセット
                    cmd.CommandText = sb.ToString();

                    //パラメータをセット
                    cmd.Parameters.Add(new SQLiteParameter("@UpdateRepresentasionId", updateRepresentationid));
                    // A null or empty prevRepresentationId is not rejected here; it goes into the
                    // WHERE clause as given.
                    cmd.Parameters.Add(new SQLiteParameter("@PrevRepresentationId", prevRepresentationId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    //ログを出力
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    //SQLを実行
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 時刻表情報テーブルのレコードを削除するメソッド
        /// </summary>
        /// <param name="entity">削除キー項目</param>
        /// <returns></returns>
        public int Delete(TTimetable entity)
        {
            // Only entity.TimetableId is used to choose the row; all other fields of the entity
            // are ignored. Returns 0 when no row had that ID.
            try
            {
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("DELETE ");
                    sb.Append("FROM ");
                    sb.Append("  t_timetable ");
                    sb.Append("WHERE ");
                    sb.Append("  timetable_id = @TimetableId ");

                    //SQL文をセット
                    cmd.CommandText = sb.ToString();

                    //パラメータをセット
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));

                    //ログを出力
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    //SQLを実行
                    return cmd.ExecuteNonQuery();
                }
            }
            catch(Exception e)
            {
                // The whole entity is logged on failure, though only its ID took part in the
                // statement.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// レコードが存在するかチェックするメソッド
        /// </summary>
        /// <param name="feedVersion">フィードバージョン</param>
        /// <param name="representationId">代表系統ID</param>
        /// <param name="startDate">利用開始日</param>
        /// <param name="endDate">利用終了日</param>
        /// <returns></returns>
        public Decimal GetTimetableId(String feedVersion=null, String representationId = null, String startDate = null, String endDate = null)
        {
            // Searches by any combination of the non-empty arguments and returns the first
            // matching timetable_id, or 0 when none matches, so callers read 0 as "not found".
            // With every argument null or empty there is no WHERE clause and the ID of whichever
            // row SQLite reads first is returned.
            try
            {
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("SELECT ");
                    sb.Append("  timetable_id AS TimetableId ");
                    sb.Append("FROM ");
                    sb.Append("  t_timetable ");

                    //検索条件を指定する場合
                    if (!String.IsNullOrEmpty(feedVersion) || !String.IsNullOrEmpty(representationId) || !String.IsNullOrEmpty(startDate) || !String.IsNullOrEmpty(endDate))
                    {
                        sb.Append("WHERE ");

                        // Conditions and their parameters are added in pairs, so only the supplied
                        // values are bound.
                        List<String> conditionClause = new List<String>();
                        if (!String.IsNullOrEmpty(feedVersion))
                        {
                            conditionClause.Add("  feed_version = @FeedVersion ");
                            cmd.Parameters.Add(new SQLiteParameter("@FeedVersion", feedVersion));
                        }
                        if (!String.IsNullOrEmpty(representationId))
                        {
                            conditionClause.Add("  representation_id = @Representationid ");
                            cmd.Parameters.Add(new SQLiteParameter("@Representationid", representationId));
                        }
                        if (!String.IsNullOrEmpty(startDate))
                        {
                            conditionClause.Add("  start_date = @StartDate ");
                            cmd.Parameters.Add(new SQLiteParameter("@StartDate", startDate));
                        }
                        if (!String.IsNullOrEmpty(endDate))
                        {
                            conditionClause.Add("  end_date = @EndDate ");
                            cmd.Parameters.Add(new SQLiteParameter("@EndDate", endDate));
                        }

                        //検索条件をAND条件でつなげる
                        sb.Append(String.Join("AND ", conditionClause));
                    }

                    //SQL文をセット
                    cmd.CommandText = sb.ToString();

                    //ログを出力
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    //SQLを実行
                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            // Only the first row is read; with no ORDER BY, which ID comes back
                            // when several rows match is up to SQLite.
                            if (dr.Read())
                            {
                                //存在する場合　取得したタイムテーブルIDを返す
                                return Decimal.Parse(dr["TimetableId"].ToString());
                            }
                        }
                    }
                }

                //存在しない場合　０を返す
                return 0;
            }
            catch(Exception e)
            {
                throw e;
            }
        }
        
        /// <summary>
        /// 次のタイムテーブルIDを取得するメソッド
        /// </summary>
        /// <returns></returns>
        public Decimal GetNextTimetableId()
        {
            try
            {
                // Local date as eight digits; it is both the LIKE prefix and the leading part of
                // the new ID.
                String nowDatetime = DateTime.Now.ToString("yyyyMMdd");

                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("SELECT ");
                    // For one date, IDs with three-digit serials all have the same length, so MAX
                    // picks the highest serial for that day.
                    sb.Append("  MAX(timetable_id) AS TimetableId ");
                    sb.Append("FROM ");
                    sb.Append("  t_timetable ");
                    sb.Append("WHERE ");
                    // Concatenating '%' in SQL makes this a prefix match on today's date.
                    sb.Append("  timetable_id like @TimetableId || '%' ");

                    //SQL文をセット
                    cmd.CommandText = sb.ToString();

                    //パラメータをセット
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", nowDatetime));

                    //ログを出力
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    //SQLを実行
                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        // MAX always yields one row, holding NULL when no ID starts with today's
                        // date, so HasRows is true even then; the empty-string test below is what
                        // tells "none today yet" apart.
                        if (dr.HasRows)
                        {
                            //実行した日付のIDがすでに生成されている場合
                            if (dr.Read())
                            {
                                String id = dr["TimetableId"].ToString();

                                // A NULL maximum becomes an empty string through ToString, which
                                // skips to the first-of-day result.
                                if (!String.IsNullOrEmpty(id))
                                {
                                    // Substring(8) drops the eight date digits and keeps the
                                    // serial: if today's highest ID ends in 007, serialNumber
                                    // becomes 8.
                                    int serialNumber = int.Parse(id.Substring(8)) + 1;
                                    // {1:000} pads the serial to at least three digits, so serial
                                    // 8 gives today's date followed by 008; a serial above 999
                                    // yields a longer ID.
                                    return decimal.Parse(String.Format("{0}{1:000}", nowDatetime,serialNumber));
                                }
                            }
                        }
                    }
                }

                //当日一回目の場合は、”日付(YYYYMMDD)+001”を返す。
                return decimal.Parse(nowDatetime + "001");
            }
            catch (Exception e)
            {
                // Parse failures on the stored ID also reach the caller from here.
                throw e;
            }
        }

        /// <summary>
        /// 代表系統IDから該当レコードを取得するメソッド
        /// </summary>
        /// <param name="representationId">検索対象代表系統ID</param>
        /// <returns></returns>
        public TTimetable SelectByRepresentationId(String representationId)
        {
            // Returns null when no row has this representation_id. When several match, each read
            // overwrites the previous result, so the last row read is returned, and with no ORDER
            // BY that order is up to SQLite.
            try
            {
                TTimetable entity = null;
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();

                    //SQL文を生成
                    sb.Append("SELECT ");
                    sb.Append("  timetable_id AS TimetableId ");
                    sb.Append("  , feed_version AS FeedVersion ");
                    sb.Append("  , representation_id AS RepresentationId ");
                    sb.Append("  , start_date AS StartDate ");
                    sb.Append("  , end_date AS EndDate ");
                    sb.Append("FROM ");
                    sb.Append("  t_timetable ");
                    sb.Append("WHERE ");
                    sb.Append("  representation_id = @RepresentationId ");
                    // The parameter can be added before CommandText is set; binding happens at
                    // execution.
                    cmd.Parameters.Add(new SQLiteParameter("@RepresentationId", representationId));

                    //SQL文をセット
                    cmd.CommandText = sb.ToString();

                    //ログを出力
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sb.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    //SQLを実行
                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                // A new entity per row, so the one returned holds only that row's
                                // values.
                                TTimetable timetable = new TTimetable();

                                //取得した情報をマッピング
                                Utils.ConvertToEntity(dr, timetable);

                                // Overwritten on every pass, so only the last match survives.
                                entity = timetable;
                            }
                        }
                    }
                }
                // Still null here if the reader had no rows.
                return entity;
            }
            catch (Exception e)
            {
                // Errors go on to the caller without logging, as in Select.
                throw e;
            }
        }

    }
}
