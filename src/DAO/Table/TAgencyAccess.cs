/*
 * Reads and writes rows of the SQLite table t_agency. Each method builds one parameterized
 * statement on the connection borrowed from a BaseConnection, logs it when Utils.IsWriteDebug is
 * set, and maps result rows into TAgency objects through Utils.ConvertToEntity. The
 * representation_id column holds the agency_id of a representative agency:
 * SelectRepresentationAgencies lists those representatives, SelectByRepresentationId lists one
 * group's members, and UpdateRepresentationId repoints members. Writes stamp updated_datetime,
 * Insert also stamps created_datetime, and GetFirstDateTimeAgency reads the earliest
 * created_datetime back.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using System.Text;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using log4net;

namespace GTFSApp.DAO.Table
{
    /// <summary>
    /// 事業者情報テーブルアクセスクラス
    /// </summary>
    internal class TAgencyAccess
    {
        /// <summary>
        /// The open connection borrowed from the BaseConnection passed in; this class never opens,
        /// closes or disposes it.
        /// </summary>
        private readonly SQLiteConnection _conn;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public TAgencyAccess(Base.BaseConnection conn)
        {
            // The connection object is read once here, and disposing the BaseConnection later
            // closes this same object, so an access object must not be used after that.
            _conn = conn.Connection;
        }

        /// <summary>
        /// 事業者情報をすべて取得する
        /// </summary>
        /// <param name="agencyId">事業者ID</param>
        /// <returns>List<TAgency></returns>
        public List<TAgency> Select(string agencyId = null)
        {
            try
            {
                // Stays empty, not null, when no row matches.
                List<TAgency> entities = new List<TAgency>();
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder strSQL = new StringBuilder();
                    // Each column is aliased to the TAgency property name that Insert and Update
                    // read from the entity (agency_id as AgencyId and so on), so a new column
                    // needs an alias matching its property.
                    strSQL.Append("SELECT ");
                    strSQL.Append("  agency_id AS AgencyId ");
                    strSQL.Append("  , agency_name AS AgencyName ");
                    strSQL.Append("  , agency_url AS AgencyUrl ");
                    strSQL.Append("  , agency_timezone AS AgencyTimezone ");
                    strSQL.Append("  , agency_lang AS AgencyLang ");
                    strSQL.Append("  , agency_phone AS AgencyPhone ");
                    strSQL.Append("  , agency_fare_url AS AgencyFareUrl ");
                    strSQL.Append("  , agency_email AS AgencyEmail ");
                    strSQL.Append("  , representation_id AS RepresentationId ");
                    // There is no ORDER BY, so row order is whatever SQLite returns.
                    strSQL.Append("FROM ");
                    strSQL.Append("  t_agency ");
                    // A null or empty agencyId adds neither a WHERE nor a parameter, so every row
                    // is returned; otherwise only rows with that agency_id.
                    if (!string.IsNullOrEmpty(agencyId))
                    {
                        strSQL.Append("WHERE ");
                        strSQL.Append("  agency_id = @AgencyId ");
                        cmd.Parameters.Add(new SQLiteParameter("@AgencyId", agencyId));
                    }

                    cmd.CommandText = strSQL.ToString();
                    // With Utils.IsWriteDebug on, the SQL text and its bound parameters are logged
                    // before the command runs.
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(strSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                TAgency ent = new TAgency();
                                Utils.ConvertToEntity(dr, ent);
                                entities.Add(ent);
                            }
                        }
                    }
                }

                return entities;
            }
            catch (Exception e)
            {
                // Errors go back to the caller; the read methods log nothing on failure, while the
                // entity-based write methods log the entity first.
                throw e;
            }
        }

        /// <summary>
        /// 事業者情報を登録する
        /// </summary>
        /// <param name="entity">登録対象</param>
        /// <returns>int 取込件数</returns>
        public int Insert(TAgency entity)
        {
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder strSQL = new StringBuilder();
                    strSQL.Append("INSERT ");
                    strSQL.Append("INTO t_agency ");
                    strSQL.Append("  ( ");
                    strSQL.Append("    agency_id ");
                    strSQL.Append("    , agency_name ");
                    strSQL.Append("    , agency_url ");
                    strSQL.Append("    , agency_timezone ");
                    strSQL.Append("    , agency_lang ");
                    strSQL.Append("    , agency_phone ");
                    strSQL.Append("    , agency_fare_url ");
                    strSQL.Append("    , agency_email ");
                    strSQL.Append("    , representation_id ");
                    // Both time stamps are local time written as text in yyyy/MM/dd HH:mm:ss form,
                    // zero-padded and ordered from year down to second, so text order matches time
                    // order, which the MIN in GetFirstDateTimeAgency relies on.
                    strSQL.Append("    , updated_datetime ");
                    strSQL.Append("    , created_datetime ");
                    strSQL.Append("  ) ");
                    strSQL.Append("VALUES ( ");
                    strSQL.Append("  @AgencyId ");
                    strSQL.Append("  , @AgencyName ");
                    strSQL.Append("  , @AgencyUrl ");
                    strSQL.Append("  , @AgencyTimezone ");
                    strSQL.Append("  , @AgencyLang ");
                    strSQL.Append("  , @AgencyPhone ");
                    strSQL.Append("  , @AgencyFareUrl ");
                    strSQL.Append("  , @AgencyEmail ");
                    strSQL.Append("  , @RepresentationId ");
                    strSQL.Append("  , @UpdatedDatetime ");
                    strSQL.Append("  , @CreatedDatetime ");
                    strSQL.Append(") ");

                    cmd.CommandText = strSQL.ToString();

                    // Parameters are bound by name, so the order of these Add calls need not
                    // follow the column list.
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyId", entity.AgencyId));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyName", entity.AgencyName));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyUrl", entity.AgencyUrl));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyTimezone", entity.AgencyTimezone));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyLang", entity.AgencyLang));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyPhone", entity.AgencyPhone));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyFareUrl", entity.AgencyFareUrl));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyEmail", entity.AgencyEmail));
                    cmd.Parameters.Add(new SQLiteParameter("@RepresentationId", entity.RepresentationId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(strSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    // Returns the count of inserted rows reported by ExecuteNonQuery.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The entity's string form is logged before rethrowing so the failing values
                // appear in the error log.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// 事業者情報を編集する
        /// </summary>
        /// <param name="entity">編集対象</param>
        /// <param name="prevAgencyId">事業者ID</param>
        /// <returns>int 編集件数</returns>
        public int Update(TAgency entity, string prevAgencyId = null)
        {
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder strSQL = new StringBuilder();
                    strSQL.Append("UPDATE t_agency ");
                    strSQL.Append("SET ");
                    // agency_id is itself assigned, which lets this statement rename a row's key,
                    // while the row to change is found through @PrevAgencyId.
                    strSQL.Append("  agency_id = @AgencyId ");
                    strSQL.Append("  , agency_name = @AgencyName ");
                    strSQL.Append("  , agency_url = @AgencyUrl ");
                    strSQL.Append("  , agency_timezone = @AgencyTimezone ");
                    strSQL.Append("  , agency_lang = @AgencyLang ");
                    strSQL.Append("  , agency_phone = @AgencyPhone ");
                    strSQL.Append("  , agency_fare_url = @AgencyFareUrl ");
                    strSQL.Append("  , agency_email = @AgencyEmail ");
                    strSQL.Append("  , representation_id = @RepresentationId ");
                    // created_datetime is not in the SET list, so the stamp written by Insert is
                    // kept.
                    strSQL.Append("  , updated_datetime = @UpdatedDatetime ");
                    strSQL.Append("WHERE ");
                    strSQL.Append("  agency_id = @PrevAgencyId ");

                    cmd.CommandText = strSQL.ToString();

                    // With no prevAgencyId the row is matched by the entity's own id and the id
                    // stays the same. Example: prevAgencyId A1 with entity.AgencyId A2 moves row
                    // A1 to id A2 and rewrites its other fields.
                    if (string.IsNullOrEmpty(prevAgencyId))
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@PrevAgencyId", entity.AgencyId));
                    }
                    else
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@PrevAgencyId", prevAgencyId));
                    }
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyId", entity.AgencyId));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyName", entity.AgencyName));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyUrl", entity.AgencyUrl));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyTimezone", entity.AgencyTimezone));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyLang", entity.AgencyLang));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyPhone", entity.AgencyPhone));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyFareUrl", entity.AgencyFareUrl));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyEmail", entity.AgencyEmail));
                    cmd.Parameters.Add(new SQLiteParameter("@RepresentationId", entity.RepresentationId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(strSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    // Returns 0 when no row has the matched id. Other rows whose representation_id
                    // still holds the old id are not changed here; UpdateRepresentationId rewrites
                    // those.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }
        /// <summary>
        /// 事業者情報(全部選択以外)と路線図ID編集
        /// </summary>
        /// <param name="entity">編集対象</param>
        /// <param name="prevAgencyId">変更前の事業者ID</param>
        /// <returns>int 編集件数</returns>
        public int UpdateAgencyBase(TAgency entity, string prevAgencyId = null)
        {
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {

                    StringBuilder strSQL = new StringBuilder();
                    strSQL.Append("UPDATE t_agency ");
                    strSQL.Append("SET ");
                    // Only the id, name, URL and representation_id change; timezone, language,
                    // phone, fare URL and email keep their stored values whatever the entity
                    // holds.
                    strSQL.Append("  agency_id = @AgencyId ");
                    strSQL.Append("  , agency_name = @AgencyName ");
                    strSQL.Append("  , agency_url = @AgencyUrl ");
                    strSQL.Append("  , representation_id = @RepresentationId ");
                    strSQL.Append("  , updated_datetime = @UpdatedDatetime ");
                    strSQL.Append("WHERE ");
                    strSQL.Append("  agency_id = @PrevAgencyId ");

                    cmd.CommandText = strSQL.ToString();

                    // Same rule as Update: no prevAgencyId means the entity's own id is both
                    // matched and kept.
                    if (string.IsNullOrEmpty(prevAgencyId))
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@PrevAgencyId", entity.AgencyId));
                    }
                    else
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@PrevAgencyId", prevAgencyId));
                    }

                    cmd.Parameters.Add(new SQLiteParameter("@AgencyId", entity.AgencyId));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyName", entity.AgencyName));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyUrl", entity.AgencyUrl));
                    cmd.Parameters.Add(new SQLiteParameter("@RepresentationId", entity.RepresentationId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(strSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    // Returns the count of rows changed, 0 when the matched id is absent.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// 事業者情報を削除する
        /// </summary>
        /// <param name="entity">削除対象</param>
        /// <returns>int 削除件数</returns>
        public int Delete(TAgency entity)
        {
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder strSQL = new StringBuilder();
                    strSQL.Append("DELETE ");
                    strSQL.Append("FROM ");
                    strSQL.Append("  t_agency ");
                    strSQL.Append("WHERE ");
                    strSQL.Append("  agency_id = @AgencyId ");

                    cmd.CommandText = strSQL.ToString();

                    // Only AgencyId is read from the entity; rows naming this agency in
                    // representation_id are neither removed nor changed.
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyId", entity.AgencyId));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(strSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    // Returns the count of rows deleted, 0 when the id is absent.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// 始発日時を取得する
        /// </summary>
        /// <returns>プロジェクト作成時の始発日を返却する</returns>
        public DateTime GetFirstDateTimeAgency()
        {
            try
            {
                // Stays DateTime.MinValue when the table is empty or holds no created_datetime.
                var retDatetime = new DateTime();

                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder strSQL = new StringBuilder();
                    strSQL.Append("SELECT ");
                    // MIN compares the stored text, which yields the earliest time because Insert
                    // writes a fixed-width, year-first format.
                    strSQL.Append("  MIN(created_datetime) AS FirstDateTime ");
                    strSQL.Append("FROM ");
                    strSQL.Append("  t_agency a ");

                    cmd.CommandText = strSQL.ToString();

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(strSQL.ToString());
                    }
                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        // An aggregate without GROUP BY returns one row even on an empty table,
                        // with NULL in FirstDateTime, so the DBNull check is what handles the
                        // empty case.
                        if (dr.HasRows)
                        {
                            if (dr.Read())
                            {
                                if (dr["FirstDateTime"] != DBNull.Value)
                                {
                                    // DateTime.Parse reads the text using the current culture.
                                    retDatetime = DateTime.Parse(dr["FirstDateTime"].ToString());
                                }
                            }
                        }
                    }
                }

                return retDatetime;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 代表事業者情報のリストを取得する
        /// </summary>
        /// <returns>List<TAgency></returns>
        public List<TAgency> SelectRepresentationAgencies()
        {
            try
            {
                List<TAgency> entities = new List<TAgency>();
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder strSQL = new StringBuilder();
                    strSQL.Append("SELECT ");
                    strSQL.Append("  a.agency_id AS AgencyId ");
                    strSQL.Append("  , a.agency_name AS AgencyName ");
                    strSQL.Append("  , a.agency_url AS AgencyUrl ");
                    strSQL.Append("  , a.agency_timezone AS AgencyTimezone ");
                    strSQL.Append("  , a.agency_lang AS AgencyLang ");
                    strSQL.Append("  , a.agency_phone AS AgencyPhone ");
                    strSQL.Append("  , a.agency_fare_url AS AgencyFareUrl ");
                    strSQL.Append("  , a.agency_email AS AgencyEmail ");
                    // RepresentationId comes from the subquery, and by the join it equals the
                    // agency's own agency_id.
                    strSQL.Append("  , ra.representation_id AS RepresentationId ");
                    strSQL.Append("FROM ");
                    strSQL.Append("  t_agency a ");
                    // The subquery lists each distinct representation_id, and the inner join keeps
                    // only agencies whose agency_id is one of them. Example: rows A (rep A), B
                    // (rep A) and C (rep C) give A and C, sorted by id. A representation_id with
                    // no matching agency row, or a NULL one, yields nothing.
                    strSQL.Append("INNER JOIN ( ");
                    strSQL.Append("  SELECT ");
                    strSQL.Append("    representation_id ");
                    strSQL.Append("  FROM ");
                    strSQL.Append("    t_agency ");
                    strSQL.Append("  GROUP BY ");
                    strSQL.Append("    representation_id ");
                    strSQL.Append(") AS ra ");
                    strSQL.Append("ON a.agency_id = ra.representation_id ");
                    strSQL.Append("ORDER BY ");
                    strSQL.Append("  a.agency_id ");

                    cmd.CommandText = strSQL.ToString();
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(strSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                TAgency ent = new TAgency();
                                Utils.ConvertToEntity(dr, ent);
                                entities.Add(ent);
                            }
                        }
                    }
                }

                return entities;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 所属事業者情報のリストを取得する
        /// </summary>
        /// <param name="representationId">路線図ID</param>
        /// <returns>List<TAgency></returns>
        public List<TAgency> SelectByRepresentationId(string representationId = null)
        {
            try
            {
                List<TAgency> entities = new List<TAgency>();
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder strSQL = new StringBuilder();
                    strSQL.Append("SELECT ");
                    strSQL.Append("  agency_id AS AgencyId ");
                    strSQL.Append("  , agency_name AS AgencyName ");
                    strSQL.Append("  , agency_url AS AgencyUrl ");
                    strSQL.Append("  , agency_timezone AS AgencyTimezone ");
                    strSQL.Append("  , agency_lang AS AgencyLang ");
                    strSQL.Append("  , agency_phone AS AgencyPhone ");
                    strSQL.Append("  , agency_fare_url AS AgencyFareUrl ");
                    strSQL.Append("  , agency_email AS AgencyEmail ");
                    strSQL.Append("  , representation_id AS RepresentationId ");
                    strSQL.Append("FROM ");
                    strSQL.Append("  t_agency a ");
                    // A null or empty representationId returns every row, the same as Select with
                    // no id; otherwise only rows whose representation_id equals it, again in no
                    // set order.
                    if (!string.IsNullOrEmpty(representationId))
                    {
                        strSQL.Append("WHERE ");
                        strSQL.Append("  representation_id = @RepresentationId ");
                        cmd.Parameters.Add(new SQLiteParameter("@RepresentationId", representationId));
                    }

                    cmd.CommandText = strSQL.ToString();
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(strSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                TAgency ent = new TAgency();
                                Utils.ConvertToEntity(dr, ent);
                                entities.Add(ent);
                            }
                        }
                    }
                }

                return entities;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 所属事業者情報の路線図IDを編集する
        /// </summary>
        /// <param name="prevRepresentationId">現在の路線図ID</param>
        /// <param name="RepresentationId">変更する路線図ID</param>
        /// <returns>編集件数</returns>
        public int UpdateRepresentationId(string prevRepresentationId, string RepresentationId)
        {
            try
            {
                using (SQLiteCommand cmd = _conn.CreateCommand())
                {
                    StringBuilder strSQL = new StringBuilder();
                    strSQL.Append("UPDATE t_agency ");
                    strSQL.Append("SET ");
                    strSQL.Append("  representation_id = @RepresentationId ");
                    strSQL.Append("  , updated_datetime = @UpdatedDatetime ");
                    strSQL.Append("WHERE ");
                    // Every row holding the old representation_id is rewritten in one statement.
                    // Example: with rows A and B both pointing to A, UpdateRepresentationId(A, A2)
                    // returns 2. A null prevRepresentationId matches no row, because NULL never
                    // compares equal in SQL.
                    strSQL.Append("  representation_id = @PrevRepresentationId ");

                    cmd.CommandText = strSQL.ToString();

                    cmd.Parameters.Add(new SQLiteParameter("@PrevRepresentationId", prevRepresentationId));
                    cmd.Parameters.Add(new SQLiteParameter("@RepresentationId", RepresentationId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(strSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
