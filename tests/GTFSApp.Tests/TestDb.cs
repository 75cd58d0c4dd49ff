using System;
using System.IO;
using GTFSApp.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GTFSApp.Tests
{
    /// <summary>
    /// テスト用のDB：ビルドが作った空のGTFS.DBを置く（ローカルのアプリフォルダは test.runsettings で一時フォルダ）
    /// </summary>
    internal static class TestDb
    {
        /// <summary>
        /// 空のGTFS.DBに戻す
        /// </summary>
        public static void Reset()
        {
            Directory.CreateDirectory(Const.LOCAL_APP_PAHT);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GTFS.DB"), Const.DB_FILE_PAHT, true);
        }
    }
}
