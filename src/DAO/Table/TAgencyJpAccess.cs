/*
 * Reads and writes rows of the t_agency_jp table through a SQLite connection taken from a
 * BaseConnection. Each method builds its SQL in a StringBuilder, binds every value as a named
 * SQLiteParameter, writes the statement and parameters to the debug log when Utils.IsWriteDebug is
 * set, and then runs it. Select returns the rows as TAgencyJp entities; the write methods return
 * the affected-row count. Insert sets both the created and updated timestamps, while Update and
 * UpdateAgencyId set only the updated one. Both update methods can change a row's agency_id by
 * matching on the previous ID, so callers pass the old ID when they rename an agency.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using System.Text;

using GTFSApp.Base;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;

namespace GTFSApp.DAO.Table
{
    class TAgencyJpAccess
    {
        /// <summary>
        /// Logger named after this class through reflection on the declaring type; it carries the
        /// SQL debug trace and the error dumps of entities.
        /// </summary>
        readonly log4net.ILog logger =
            log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Connection owned by the BaseConnection; each method creates and disposes only its own
        /// command on it and never opens, closes or disposes the connection itself.
        /// </summary>
        readonly SQLiteConnection _conn;
        public TAgencyJpAccess(BaseConnection conn)
        {
            this._conn = conn.Connection;
        }

        /// <summary>
        /// T_AGENCY_JP を取得する
        /// </summary>
        /// <param name="agencyId">事業者ID</param>
        /// <returns>T_AGENCY_JPリスト</returns>
        public List<TAgencyJp> Select(string agencyId = null)
        {
            try
            {
                // An empty table or a filter with no match returns this empty list rather than
                // null.
                var entities = new List<TAgencyJp>();
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append("SELECT ");
                    // The aliases use the same spelling as the TAgencyJp properties that Insert
                    // reads (AgencyId, AgencyOfficialName and so on), and the reader exposes the
                    // columns under these names to Utils.ConvertToEntity.
                    sbSQL.Append("  agency_id AS AgencyId ");
                    sbSQL.Append("  , agency_official_name AS AgencyOfficialName ");
                    sbSQL.Append("  , agency_zip_number AS AgencyZipNumber ");
                    sbSQL.Append("  , agency_address AS AgencyAddress ");
                    sbSQL.Append("  , agency_president_pos AS AgencyPresidentPos ");
                    sbSQL.Append("  , agency_president_name AS AgencyPresidentName ");
                    sbSQL.Append("FROM ");
                    sbSQL.Append("  t_agency_jp ");

                    // A null or empty agencyId leaves out the WHERE clause, so every row is
                    // returned; otherwise only rows whose agency_id equals it are returned.
                    if (!string.IsNullOrEmpty(agencyId))
                    {
                        sbSQL.Append("WHERE ");
                        sbSQL.Append("  agency_id = @AgencyId ");
                        cmd.Parameters.Add(new SQLiteParameter("@AgencyId", agencyId));
                    }
                    cmd.CommandText = sbSQL.ToString();

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        // The SQL text is written first and the bound parameters second, as
                        // formatted by Utils.GetSQLiteParameterInfo, so a logged statement can be
                        // run again by hand.
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var entitiy = new TAgencyJp();
                                // Each row read gets a new TAgencyJp filled from the reader's
                                // current row, and the list keeps the order the query returns.
                                Utils.ConvertToEntity(reader, entitiy);
                                entities.Add(entitiy);
                            }
                        }
                    }
                }
                return entities;
            }
            catch (Exception e)
            {
                // Select adds no log entry of its own; the exception passes straight to the
                // caller.
                throw e;
            }
        }

        /// <summary>
        /// T_AGENCY_JP 挿入処理
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>更新件数</returns>
        public int Insert(TAgencyJp entity)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append("INSERT ");
                    sbSQL.Append("INTO t_agency_jp ");
                    sbSQL.Append("  ( ");
                    sbSQL.Append("      agency_id ");
                    sbSQL.Append("    , agency_official_name ");
                    sbSQL.Append("    , agency_zip_number ");
                    sbSQL.Append("    , agency_address ");
                    sbSQL.Append("    , agency_president_pos ");
                    sbSQL.Append("    , agency_president_name ");
                    // The entity carries no values for these two timestamp columns; both are
                    // filled from the clock below.
                    sbSQL.Append("    , updated_datetime ");
                    sbSQL.Append("    , created_datetime ");
                    sbSQL.Append("  ) ");
                    sbSQL.Append("VALUES ( ");
                    sbSQL.Append("      @AgencyId ");
                    sbSQL.Append("    , @AgencyOfficialName ");
                    sbSQL.Append("    , @AgencyZipNumber ");
                    sbSQL.Append("    , @AgencyAddress ");
                    sbSQL.Append("    , @AgencyPresidentPos ");
                    sbSQL.Append("    , @AgencyPresidentName ");
                    sbSQL.Append("    , @UpdatedDatetime ");
                    sbSQL.Append("    , @CreatedDatetime ");
                    sbSQL.Append(") ");

                    cmd.CommandText = sbSQL.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyId", entity.AgencyId));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyOfficialName", entity.AgencyOfficialName));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyZipNumber", entity.AgencyZipNumber));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyAddress", entity.AgencyAddress));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyPresidentPos", entity.AgencyPresidentPos));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyPresidentName", entity.AgencyPresidentName));
                    // Timestamps are local time formatted as yyyy/MM/dd HH:mm:ss text, and each
                    // one comes from its own DateTime.Now read.
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The entity's contents are logged through Utils.GetEntityToString before the
                // rethrow, so the row that failed to insert can be identified.
                this.logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// T_AGENCY_JP 更新処理
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="prevAgencyId">旧事業者ID</param>
        /// <returns>更新件数</returns>
        public int Update(TAgencyJp entity, string prevAgencyId = null)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append("UPDATE t_agency_jp ");
                    sbSQL.Append("SET ");
                    // agency_id is in the SET list, so this statement renames the row whenever
                    // @PrevAgencyId differs from entity.AgencyId.
                    sbSQL.Append("  agency_id = @AgencyId ");
                    sbSQL.Append("  , agency_official_name = @AgencyOfficialName ");
                    sbSQL.Append("  , agency_zip_number = @AgencyZipNumber ");
                    sbSQL.Append("  , agency_address = @AgencyAddress ");
                    sbSQL.Append("  , agency_president_pos = @AgencyPresidentPos ");
                    sbSQL.Append("  , agency_president_name = @AgencyPresidentName ");
                    // created_datetime is left out, so the original creation stamp is kept.
                    sbSQL.Append("  , updated_datetime = @UpdatedDatetime ");
                    sbSQL.Append("WHERE ");
                    sbSQL.Append("  agency_id = @PrevAgencyId ");

                    cmd.CommandText = sbSQL.ToString();
                    // Without prevAgencyId, the row is matched on the entity's own ID and
                    // agency_id is rewritten with the same value. With prevAgencyId "A1" and
                    // entity.AgencyId "B2", the row A1 takes the ID B2 and every other column from
                    // the entity; if no row has A1, the result is 0.
                    if (string.IsNullOrEmpty(prevAgencyId))
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@PrevAgencyId", entity.AgencyId));
                    }
                    else
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@PrevAgencyId", prevAgencyId));
                    }
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyId", entity.AgencyId));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyOfficialName", entity.AgencyOfficialName));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyZipNumber", entity.AgencyZipNumber));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyAddress", entity.AgencyAddress));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyPresidentPos", entity.AgencyPresidentPos));
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyPresidentName", entity.AgencyPresidentName));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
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
        /// T_AGENCY_JP 事業者ID更新処理
        /// </summary>
        /// <param name="prevAgencyId">旧事業者ID</param>
        /// <param name="updateAgencyId">更新事業者ID</param>
        /// <returns>更新件数</returns>
        public int UpdateAgencyId(string prevAgencyId, string updateAgencyId)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append("UPDATE t_agency_jp ");
                    sbSQL.Append("SET ");
                    // Only the ID and the update stamp change, and the other columns keep their
                    // values. Every row whose agency_id equals prevAgencyId is changed, and the
                    // return value counts them.
                    sbSQL.Append("  agency_id = @UpdateAgencyId ");
                    sbSQL.Append("  , updated_datetime = @UpdatedDatetime ");
                    sbSQL.Append("WHERE ");
                    sbSQL.Append("  agency_id = @PrevAgencyId ");

                    cmd.CommandText = sbSQL.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@UpdateAgencyId", updateAgencyId));
                    cmd.Parameters.Add(new SQLiteParameter("@PrevAgencyId", prevAgencyId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// T_AGENCY_JP 削除処理
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>削除件数</returns>
        public int Delete(TAgencyJp entity)
        {
            try
            {
                using (var cmd = this._conn.CreateCommand())
                {
                    // コマンド
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append("DELETE ");
                    sbSQL.Append("FROM ");
                    sbSQL.Append("  t_agency_jp ");
                    sbSQL.Append("WHERE ");
                    // Only entity.AgencyId selects the row, and the entity's other fields play no
                    // part. The result is 0 when nothing matches.
                    sbSQL.Append("  agency_id = @AgencyId ");

                    cmd.CommandText = sbSQL.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@AgencyId", entity.AgencyId));

                    // デバッグログ
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sbSQL.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    // 取得・設定
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                this.logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }
    }
}
