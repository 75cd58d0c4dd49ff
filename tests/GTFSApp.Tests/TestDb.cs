/*
 * Sets how the whole test assembly runs: tests run one at a time because they share one database
 * file and home folder, and the StartTests collection runs first. ClearTemporaryHome runs once
 * when the assembly loads, through the locally declared ModuleInitializerAttribute. Reset
 * overwrites the application's database with the empty GTFS.DB from the build output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using GTFSApp.Utility;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("GTFSApp.Tests.StartTestsFirst", "GTFSApp.Tests")]

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// モジュール初期化子の属性（net48 にはないのでコンパイラーのために置く）
    /// </summary>
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace GTFSApp.Tests
{
    /// <summary>
    /// 起動のテスト（StartTests）を最初に実行する（他のテストが事業者を登録する前の、空のホームからの初回起動）。他のテストは見つかった順のまま（既定の並べ替えはしない）
    /// </summary>
    public class StartTestsFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // OrderBy is a stable sort, so every collection except the one whose display name ends
            // in ".StartTests" keeps its discovered order.
            return testCollections.OrderBy(c => c.DisplayName.EndsWith("." + nameof(StartTests)) ? 0 : 1);
        }
    }

    /// <summary>
    /// テスト用のDB：ビルドが作った空のGTFS.DBを置く（ローカルのアプリフォルダは test.runsettings で一時フォルダ）
    /// </summary>
    internal static class TestDb
    {
        /// <summary>
        /// テストの実行ごとに、test.runsettings が一時フォルダにしたローカルのアプリフォルダとその中のホーム（レジストリ）を
        /// 空にする（初回起動から始める）
        /// </summary>
        [ModuleInitializer]
        internal static void ClearTemporaryHome()
        {
            string local = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            string home = Environment.GetEnvironmentVariable("HOME");
            // Deletes only when HOME lies inside XDG_DATA_HOME, as in /tmp/x and /tmp/x/home; if
            // either variable is unset or the folder doesn't exist, nothing is removed.
            if (local != null && home != null && home.StartsWith(local + "/") && Directory.Exists(local))
            {
                Directory.Delete(local, true);
            }
        }

        /// <summary>
        /// 空のGTFS.DBに戻す
        /// </summary>
        public static void Reset()
        {
            Directory.CreateDirectory(Const.LOCAL_APP_PAHT);
            // The copy overwrites any existing file; CreateDirectory above does nothing if the
            // folder already exists.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GTFS.DB"), Const.DB_FILE_PAHT, true);
        }
    }
}
