using System;
using System.IO;

namespace GTFSApp.Utility
{
    /// <summary>
    /// 定数クラス
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// ローカルのアプリフォルダ
        /// </summary>
        public static readonly string LOCAL_APP_PAHT = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GTFSApp");

        /// <summary>
        /// DBファイルパス
        /// </summary>
        public static readonly string DB_FILE_PAHT = Path.Combine(LOCAL_APP_PAHT, "GTFS.DB");

        /// <summary>
        /// CSV一時出力フォルダ
        /// </summary>
        public static readonly string TEMP_CSV_OUT = Path.Combine(LOCAL_APP_PAHT, "temp");

        /// <summary>
        /// ファイル選択ダイアログの初期フォルダ
        /// </summary>
        public static readonly string INITIAL_DIR = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "GTFSApp");

        /// <summary>
        /// ルート図GUIのパス
        /// </summary>
        public static readonly string ROUTE_VIEWER_PAHT = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RouteViewer.exe");

        /// <summary>
        /// 改行コード
        /// </summary>
        public static readonly string LF = "\n";
    }
}
