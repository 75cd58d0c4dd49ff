/*
 * Opens one SQLite connection to the database file at Const.DB_FILE_PAHT when constructed and
 * keeps it open until Dispose closes it and clears the property. Callers share Connection and
 * start transactions on it through BeginTransaction.
 */
using GTFSApp.Utility;
using System;
using System.Data.SQLite;

namespace GTFSApp.Base
{
    /// <summary>
    /// データベース接続クラス
    /// </summary>
    public class BaseConnection : IDisposable
    {
        /// <summary>
        /// DBコネクション
        /// </summary>
        public SQLiteConnection Connection { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BaseConnection()
        {
            if (this.Connection == null)
            {
                this.Connection = new SQLiteConnection("Data Source=" + Const.DB_FILE_PAHT);
                this.Connection.Open();
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // The null-conditional call lets Dispose run a second time without error.
            Connection?.Close();
            Connection = null;
        }

        /// <summary>
        /// Begin Transaction
        /// </summary>
        /// <returns>SQLiteTransaction</returns>
        public SQLiteTransaction BeginTransaction()
        {
            // Must be called before Dispose, since Dispose leaves Connection null.
            return Connection.BeginTransaction();
        }
    }
}
