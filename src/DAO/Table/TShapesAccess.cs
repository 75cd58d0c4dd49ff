/*
 * Reads and writes rows of the t_shapes table, where each row is one point (sequence number,
 * latitude, longitude) of a shape that belongs to a timetable. Every method builds its SQL with a
 * StringBuilder and binds values as named SQLiteParameters on a command created from the
 * connection taken at construction. It may log the SQL, then runs it inside a using block that
 * disposes the command. Select and SelectForMultiExport map reader rows to TShapes entities, while
 * Insert, Copy, Update and Delete return affected row counts. GetNextShapeId proposes a new shape
 * ID in steps of ten, and exceptions are rethrown, with the entity logged first by the methods
 * that take one.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using System.Text;
using GTFSApp.Base;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using log4net;

/// <summary>
/// 経路情報アクセスクラス
/// </summary>
namespace GTFSApp.DAO.Table
{
    /// <summary>
    /// 経路情報アクセスクラス
    /// </summary>
    class TShapesAccess
    {
        // SQLite接続オブジェクト
        private readonly SQLiteConnection _conn;

        // ロガー
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ（引数あり）
        /// </summary>
        /// <param name="conn">BaseConnectionオブジェクト</param>
        public TShapesAccess(BaseConnection conn)
        {
            // Only the underlying SQLiteConnection is kept, and this class never opens or closes
            // it, so the caller must keep the BaseConnection usable for as long as these methods
            // are called.
            _conn = conn.Connection;
        }

        /// <summary>
        /// 経路情報テーブルのデータを取得する
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="shapeId">経路情報ID</param>
        /// <returns></returns>
        public List<TShapes> Select(string timetableId = null, string shapeId = null)
        {
            try
            {
                // An empty list, not null, is returned when no row matches.
                List<TShapes> entities = new List<TShapes>();
                // Parameters are added only for the filters actually used, so the placeholders in
                // the text and the bound parameters always match.
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {

                    StringBuilder sql = new StringBuilder();
                    sql.Append("SELECT ");
                    // Each column is aliased to the TShapes property name used elsewhere in this
                    // class (TimetableId, ShapeId and so on), so the reader columns carry the
                    // names of the entity fields they are read into.
                    sql.Append("  timetable_id AS TimetableId ");
                    sql.Append("  , shape_id AS ShapeId ");
                    sql.Append("  , shape_pt_sequence AS ShapePtSequence ");
                    sql.Append("  , shape_pt_lat AS ShapePtLat ");
                    sql.Append("  , shape_pt_lon AS ShapePtLon ");
                    sql.Append("FROM ");
                    sql.Append("  t_shapes ");
                    // A null or empty argument adds no filter, so calling with no arguments
                    // returns every point of every timetable.
                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(shapeId))
                    {
                        // WHERE句が必要な場合

                        List<string> wKeypair = new List<string>();
                        sql.Append("WHERE ");
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            // 時刻表IDが存在する場合
                            wKeypair.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        if (!string.IsNullOrEmpty(shapeId))
                        {
                            // 経路情報IDが存在する場合
                            wKeypair.Add("  shape_id = @ShapeId ");
                            cmd.Parameters.Add(new SQLiteParameter("@ShapeId", shapeId));
                        }
                        // Each fragment ends in a space, so joining with "AND " yields "WHERE
                        // timetable_id = @TimetableId AND   shape_id = @ShapeId " when both are
                        // given and a single condition with no AND when only one is.
                        sql.Append(string.Join("AND ", wKeypair));
                    }
                    cmd.CommandText = sql.ToString();
                    // The SQL text and bound parameter values are logged only when
                    // Utils.IsWriteDebug is set, and before the statement runs, so a failing
                    // statement is still visible in the log.
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    using (SQLiteDataReader sdr = cmd.ExecuteReader())
                    {
                        // With no rows the loop is skipped and the empty list created above is
                        // returned.
                        if (sdr.HasRows)
                        {
                            while (sdr.Read())
                            {
                                // エンティティデータ取得
                                TShapes entity = new TShapes();
                                // Utils.ConvertToEntity fills the new entity from the current
                                // reader row, and one entity is added per row in whatever order
                                // SQLite returns them, since the query has no ORDER BY.
                                Utils.ConvertToEntity(sdr, entity);
                                entities.Add(entity);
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
        /// 経路情報テーブルにデータを挿入する
        /// </summary>
        /// <param name="entity">挿入対象のエンティティー</param>
        /// <returns>影響を受けた行数</returns>
        public int Insert(TShapes entity)
        {
            try
            {
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {

                    StringBuilder sql = new StringBuilder();
                    sql.Append("INSERT ");
                    sql.Append("INTO t_shapes ");
                    sql.Append("  ( ");
                    sql.Append("      timetable_id ");
                    sql.Append("    , shape_id ");
                    sql.Append("    , shape_pt_sequence ");
                    sql.Append("    , shape_pt_lat ");
                    sql.Append("    , shape_pt_lon ");
                    sql.Append("    , updated_datetime ");
                    sql.Append("    , created_datetime ");
                    sql.Append("  ) ");
                    sql.Append("VALUES ( ");
                    sql.Append("      @TimetableId ");
                    sql.Append("    , @ShapeId ");
                    sql.Append("    , @ShapePtSequence ");
                    sql.Append("    , @ShapePtLat ");
                    sql.Append("    , @ShapePtLon ");
                    sql.Append("    , @UpdatedDatetime ");
                    sql.Append("    , @CreatedDatetime ");
                    sql.Append(") ");
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapeId", entity.ShapeId));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapePtSequence", entity.ShapePtSequence));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapePtLat", entity.ShapePtLat));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapePtLon", entity.ShapePtLon));
                    // Both timestamps are local time written as text in yyyy/MM/dd HH:mm:ss form,
                    // and DateTime.Now is read separately for each, so the two can differ if a
                    // second boundary passes between the calls.
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    // Returns the number of inserted rows, 1 for this single-row insert, and any
                    // database error goes to the catch below.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The entity's contents are logged so the failing row can be identified, and the
                // exception then propagates to the caller.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// 経路情報テーブルのデータをコピーする
        /// </summary>
        /// <param name="fromTimetableId">コピー元時刻表ID</param>
        /// <param name="toTimetableId">コピー先時刻表ID</param>
        /// <returns>影響を受けた行数</returns>
        public int Copy(string fromTimetableId, string toTimetableId)
        {
            try
            {
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {

                    StringBuilder sql = new StringBuilder();
                    sql.Append("INSERT ");
                    sql.Append("INTO t_shapes ");
                    sql.Append("  ( ");
                    sql.Append("      timetable_id ");
                    sql.Append("    , shape_id ");
                    sql.Append("    , shape_pt_sequence ");
                    sql.Append("    , shape_pt_lat ");
                    sql.Append("    , shape_pt_lon ");
                    sql.Append("    , updated_datetime ");
                    sql.Append("    , created_datetime ");
                    sql.Append("  ) ");
                    // The SELECT reads every point of the source timetable and writes it back with
                    // the target timetable ID and new timestamps, keeping shape_id, sequence and
                    // coordinates unchanged; for example three points of shape 10 in timetable 1
                    // become three points of shape 10 in timetable 2.
                    sql.Append("SELECT ");
                    sql.Append("      @ToTimetableId ");
                    sql.Append("    , shape_id ");
                    sql.Append("    , shape_pt_sequence ");
                    sql.Append("    , shape_pt_lat ");
                    sql.Append("    , shape_pt_lon ");
                    sql.Append("    , @UpdatedDatetime ");
                    sql.Append("    , @CreatedDatetime ");
                    sql.Append("FROM ");
                    sql.Append("  t_shapes ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @FromTimetableId ");
                    cmd.CommandText = sql.ToString();
                    // Parameters are bound by name, so adding them in a different order from the
                    // SQL text has no effect.
                    cmd.Parameters.Add(new SQLiteParameter("@ToTimetableId", toTimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@CreatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    cmd.Parameters.Add(new SQLiteParameter("@FromTimetableId", fromTimetableId));
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    // Returns the number of points copied, which is 0 when the source timetable
                    // has none.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 経路情報テーブルのデータを更新する
        /// </summary>
        /// <param name="entity">更新対象のエンティティー</param>
        /// <returns>影響を受けた行数</returns>
        public int Update(TShapes entity)
        {
            try
            {
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {

                    StringBuilder sql = new StringBuilder();
                    // Only the coordinates and updated_datetime take new values, and
                    // shape_pt_sequence is set from the same parameter it is matched on, so its
                    // value stays as it was, as does created_datetime.
                    sql.Append("UPDATE t_shapes ");
                    sql.Append("SET ");
                    sql.Append("  shape_pt_lat = @ShapePtLat ");
                    sql.Append("  , shape_pt_lon = @ShapePtLon ");
                    sql.Append("  , shape_pt_sequence = @ShapePtSequence ");
                    sql.Append("  , updated_datetime = @UpdatedDatetime ");
                    sql.Append("WHERE ");
                    // Rows are matched on timetable id, shape id and sequence, so only the one
                    // point of that shape receives the new coordinates.
                    sql.Append("  timetable_id = @TimetableId ");
                    sql.Append("  AND shape_id = @ShapeId ");
                    sql.Append("  AND shape_pt_sequence = @ShapePtSequence ");
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapeId", entity.ShapeId));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapePtLat", entity.ShapePtLat));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapePtLon", entity.ShapePtLon));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapePtSequence", entity.ShapePtSequence));
                    cmd.Parameters.Add(new SQLiteParameter("@UpdatedDatetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    // Returns 0 when no point matches all three keys, so a caller can detect a
                    // missing row from the count.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // As in Insert, the entity is logged before the exception is passed on.
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        /// <summary>
        /// 経路情報テーブルのデータを削除する
        /// </summary>
        /// <param name="entity">削除対象のエンティティー</param>
        /// <returns>影響を受けた行数</returns>
        public int Delete(TShapes entity)
        {
            try
            {
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append("DELETE ");
                    sql.Append("FROM ");
                    sql.Append("  t_shapes ");
                    sql.Append("WHERE ");
                    // The match is on timetable and shape ID only, so every point of the shape is
                    // removed whatever its sequence, and a shape with five points returns 5.
                    sql.Append("  timetable_id = @TimetableId ");
                    sql.Append("  AND shape_id = @ShapeId ");
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", entity.TimetableId));
                    cmd.Parameters.Add(new SQLiteParameter("@ShapeId", entity.ShapeId));
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                logger.Error(Utils.GetEntityToString(entity));
                throw e;
            }
        }

        // 加算値
        private const int ADDTIONAL_NUMBER = 10;

        /// <summary>
        /// 経路情報IDの次値を取得
        /// 取得した次値は、「IDの次値」＋「加算値」になる
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <returns></returns>
        public string GetNextShapeId(decimal timetableId)
        {
            try
            {
                // This value of 10 is returned when the query finds no candidate, for example for
                // a timetable with no shapes yet.
                decimal shapeId = ADDTIONAL_NUMBER;

                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append("SELECT ");
                    // Candidates are existing IDs that are multiples of 10 plus 10, skipping any
                    // candidate already in use; with IDs 10, 20 and 40 the candidates are 20, 30
                    // and 50, 20 is excluded, and MIN gives 30. A gap below the lowest existing ID
                    // is never proposed, so with only 20 present the result is 30, not 10.
                    sql.Append(string.Format("  MIN(shape_id + {0}) AS NextId ", ADDTIONAL_NUMBER));
                    sql.Append("FROM ");
                    sql.Append("  t_shapes ");
                    sql.Append("WHERE ");
                    sql.Append("  timetable_id = @TimetableId ");
                    // IDs not divisible by 10, such as 15, are never used as a base, but the NOT
                    // IN list still blocks any candidate equal to them.
                    sql.Append(string.Format("  AND (shape_id % {0}) = 0 ", ADDTIONAL_NUMBER));
                    sql.Append(string.Format("  AND (shape_id + {0}) NOT IN ( ", ADDTIONAL_NUMBER));
                    sql.Append("    SELECT ");
                    sql.Append("      shape_id + 0 as shapeId");// 型をDecimalにするために足す
                    sql.Append("    FROM ");
                    sql.Append("      t_shapes ");
                    sql.Append("    WHERE ");
                    sql.Append("      timetable_id = @TimetableId ");
                    sql.Append("    GROUP BY ");
                    sql.Append("      shapeId ");
                    sql.Append("  ) ");
                    cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                    cmd.CommandText = sql.ToString();
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }

                    using (SQLiteDataReader sdr = cmd.ExecuteReader())
                    {
                        // MIN over no matching rows still yields one row holding NULL, so the
                        // empty case is caught by the string check below rather than by HasRows.
                        if (sdr.HasRows && sdr.Read())
                        {
                            // データ取得
                            string wkShapeId = sdr["NextId"].ToString();
                            // A NULL NextId reads as DBNull, whose ToString is an empty string, so
                            // shapeId keeps its default of 10.
                            if (!string.IsNullOrEmpty(wkShapeId))
                            {
                                shapeId = decimal.Parse(wkShapeId);
                            }
                        }
                    }
                }

                // The ID is returned as text, for example "30", to match the string IDs taken by
                // the other methods.
                return shapeId.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 経路情報テーブルのデータを取得する
        /// 経路情報一括登録画面でのデータ取得に使用する
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="shapeId">経路情報ID</param>
        /// <returns></returns>
        public List<TShapes> SelectForMultiExport(string timetableId = null, string shapeId = null)
        {
            try
            {
                List<TShapes> entities = new List<TShapes>();
                using (SQLiteCommand cmd = this._conn.CreateCommand())
                {

                    StringBuilder sql = new StringBuilder();
                    sql.Append("SELECT ");
                    sql.Append("  timetable_id AS TimetableId ");
                    // The returned ShapeId combines shape and timetable, so shape 30 of timetable
                    // 5 comes back as "30__5", which keeps shapes with the same ID in different
                    // timetables apart when they are listed together.
                    sql.Append("  , shape_id || '__' || timetable_id AS ShapeId ");
                    sql.Append("  , shape_pt_sequence AS ShapePtSequence ");
                    sql.Append("  , shape_pt_lat AS ShapePtLat ");
                    sql.Append("  , shape_pt_lon AS ShapePtLon ");
                    sql.Append("FROM ");
                    sql.Append("  t_shapes ");
                    // Filtering works as in Select: null or empty arguments add no condition.
                    if (!string.IsNullOrEmpty(timetableId) || !string.IsNullOrEmpty(shapeId))
                    {
                        // WHERE句が必要な場合

                        List<string> wKeypair = new List<string>();
                        sql.Append("WHERE ");
                        if (!string.IsNullOrEmpty(timetableId))
                        {
                            // 時刻表IDが存在する場合
                            wKeypair.Add("  timetable_id = @TimetableId ");
                            cmd.Parameters.Add(new SQLiteParameter("@TimetableId", timetableId));
                        }
                        // The shapeId filter compares against the raw shape_id column, so it takes
                        // the plain ID such as "30", not the combined "30__5" form this query
                        // returns.
                        if (!string.IsNullOrEmpty(shapeId))
                        {
                            // 経路情報IDが存在する場合
                            wKeypair.Add("  shape_id = @ShapeId ");
                            cmd.Parameters.Add(new SQLiteParameter("@ShapeId", shapeId));
                        }
                        sql.Append(string.Join("AND ", wKeypair));
                    }
                    cmd.CommandText = sql.ToString();
                    if (Utils.IsWriteDebug)
                    {
                        logger.Debug(sql.ToString());
                        logger.Debug(Utils.GetSQLiteParameterInfo(cmd));
                    }
                    using (SQLiteDataReader sdr = cmd.ExecuteReader())
                    {
                        if (sdr.HasRows)
                        {
                            while (sdr.Read())
                            {
                                // エンティティデータ取得
                                TShapes entity = new TShapes();
                                // Each entity receives the combined ShapeId, so it no longer holds
                                // the plain shape ID used as a key by Update and Delete.
                                Utils.ConvertToEntity(sdr, entity);
                                entities.Add(entity);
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
    }
}
