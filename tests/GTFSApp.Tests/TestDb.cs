using System;
using System.IO;
using GTFSApp.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GTFSApp.Tests
{
    /// <summary>
    /// テスト用のDB：ローカルのアプリフォルダを一時フォルダに向け、ビルドが作った空のGTFS.DBを置く
    /// </summary>
    internal static class TestDb
    {
        static TestDb()
        {
            // Const のフォルダはこの値から決まるので、Const より先に設定する
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "GTFSAppTests-" + Guid.NewGuid().ToString("N")));
        }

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
