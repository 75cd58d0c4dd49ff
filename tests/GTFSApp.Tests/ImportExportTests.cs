/*
 * Drives GTFS-JP import and export end to end against a freshly reset test database. A small
 * in-memory feed is written to a random temp folder, zipped, checked by GTFSImporter on the thread
 * pool and stored through the import form's private EntityToDB, which yields the new period ID;
 * ImportFeed lets other test classes reuse this path. Other tests corrupt the feed to read the
 * importer's error log, re-import an exported zip, drive the import form through its buttons while
 * pumping a queued synchronization context, and read KML line strings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Forms;
using GTFSApp.Logic;
using GTFSApp.Utility;
using Xunit;

namespace GTFSApp.Tests
{
    /// <summary>
    /// GTFS-JP取込（GTFSFrm600）・出力（GTFSFrm610）、GTFSImporterの検査、KML取込
    /// </summary>
    public class ImportExportTests
    {
        /// <summary>
        /// Thirteen-character ID used as agency_id in the feed, as the agency handed to both forms
        /// and as the representative ID expected on the stored period.
        /// </summary>
        internal const string AGENCY = "1000020000001";

        /// <summary>小さなGTFS-JP（駅2つ・標柱2つ・1経路・2便）</summary>
        private static readonly Dictionary<string, string> Feed = new Dictionary<string, string>
        {
            ["agency.txt"] = "agency_id,agency_name,agency_url,agency_timezone,agency_lang,agency_phone,agency_fare_url,agency_email\n" +
                AGENCY + ",テストバス,http://example.jp,Asia/Tokyo,ja,03-0000-0000,,\n",
            ["agency_jp.txt"] = "agency_id,agency_official_name,agency_zip_number,agency_address,agency_president_pos,agency_president_name\n" +
                AGENCY + ",テストバス株式会社,1000001,東京都千代田区,代表取締役,山田太郎\n",
            ["stops.txt"] = "stop_id,stop_code,stop_name,stop_desc,stop_lat,stop_lon,zone_id,stop_url,location_type,parent_station\n" +
                "S1,,駅前,,35.1,139.1,S1,,1,\nS1_01,,駅前,,35.1001,139.1001,S1,,0,S1\n" +
                "S2,,市役所,,35.2,139.2,S2,,1,\nS2_01,,,,35.2001,139.2001,S2,,0,S2\n",
            ["routes.txt"] = "route_id,agency_id,route_short_name,route_long_name,route_desc,route_type,route_url,route_color,route_text_color,jp_parent_route_id\n" +
                "R1," + AGENCY + ",1,駅前線,,3,,,,\n",
            ["trips.txt"] = "route_id,service_id,trip_id,trip_headsign,direction_id,shape_id,jp_pattern_id\n" +
                "R1,平日,T1,市役所,0,,P1\nR1,平日,T2,市役所,0,,P1\n",
            ["stop_times.txt"] = "trip_id,arrival_time,departure_time,stop_id,stop_sequence,stop_headsign,pickup_type,drop_off_type\n" +
                "T1,07:00:00,07:00:00,S1_01,1,,0,1\nT1,07:10:00,07:10:00,S2_01,2,,1,0\n" +
                "T2,08:00:00,08:00:00,S1_01,1,,0,1\nT2,08:10:00,08:10:00,S2_01,2,,1,0\n",
            ["calendar.txt"] = "service_id,monday,tuesday,wednesday,thursday,friday,saturday,sunday,start_date,end_date\n" +
                "平日,1,1,1,1,1,0,0,20260401,20270331\n",
            ["fare_attributes.txt"] = "fare_id,price,currency_type,payment_method,transfers,transfer_duration\nF1,200,JPY,0,0,\n",
            ["fare_rules.txt"] = "fare_id,route_id,origin_id,destination_id,contains_id\nF1,R1,S1,S2,\n",
            ["feed_info.txt"] = "feed_publisher_name,feed_publisher_url,feed_lang,feed_start_date,feed_end_date,feed_version\n" +
                "テストバス,http://example.jp,ja,20260401,20270331,2026春\n",
            ["translations.txt"] = "table_name,field_name,language,translation,record_id,record_sub_id,field_value\n" +
                "stops,stop_name,en,Station,S1,,\nstops,stop_name,ja-hrkt,えきまえ,S1,,\n",
        };

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts right after
        /// TestDb.Reset.
        /// </summary>
        public ImportExportTests()
        {
            TestDb.Reset();
        }

        /// <summary>await の続きを溜めておき、テストのスレッドで動かす</summary>
        private class Continuations : SynchronizationContext
        {
            /// <summary>
            /// Continuations posted from any thread wait here until the loop in the folder import
            /// drains them on the test thread.
            /// </summary>
            internal readonly ConcurrentQueue<Action> Queue = new ConcurrentQueue<Action>();

            /// <summary>
            /// Post only queues the callback; Send is not overridden, so it keeps the base
            /// behaviour of running at once.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => Queue.Enqueue(() => d(state));
        }

        private static string WriteFeed(Dictionary<string, string> feed)
        {
            // A new random folder per call keeps feeds written by different tests, or twice in one
            // test, apart.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (var file in feed)
            {
                File.WriteAllText(Path.Combine(folder, file.Key), file.Value);
            }
            return folder;
        }

        /// <summary>
        /// GTFSImporterで読んで検査する。フォームを作ったスレッドにはWinFormsの同期コンテキストが入り、
        /// メッセージループのないテストではawaitが戻らないため、スレッドプールで動かす
        /// </summary>
        private static GTFSImporter Check(string folder, bool ok)
        {
            var importer = new GTFSImporter(folder);
            // ImportAsync runs via Task.Run so its awaits resume on pool threads, and .Result
            // blocks until it ends, wrapping any exception in an AggregateException. The Progress
            // is created on the pool thread inside the lambda, so it captures no form context.
            Assert.Equal(ok, Task.Run(() => importer.ImportAsync(new Progress<GTFSImporter.ProgressReport>())).Result);
            return importer;
        }

        /// <summary>GTFSFrm600の取込：zip展開 → GTFSImporter → EntityToDB。登録した公開期間IDを返す</summary>
        private static decimal ImportZip(string zipPath)
        {
            // Decompress returns the folder it unpacked into, and the agency ID read back from
            // that folder must still match the feed's.
            string folder = FileUtils.Decompress(zipPath);
            var importer = Check(folder, true);
            Assert.Equal(AGENCY, GTFSImporter.ReadAgencyId(folder));
            // The form is constructed but never shown; Single makes the test fail unless
            // EntityToDB registered exactly one period.
            using (var frm = new GTFSFrm600(AGENCY))
            {
                PeriodJobTests.Call(frm, "EntityToDB", importer.ImportedGTFS);
                return frm.RegisterTimetableIds.Single();
            }
        }

        /// <summary>小さなGTFS-JPをzipにして取り込む（他のテストの準備にも使う）。公開期間IDを返す</summary>
        internal static decimal ImportFeed()
        {
            string zip = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
            FileUtils.Compress(WriteFeed(Feed), zip);
            return ImportZip(zip);
        }

        [Fact]
        public void Importer_AcceptsGoodFeed_ReportsBrokenRules()
        {
            Check(WriteFeed(Feed), true);

            // 駅（location_type=1）に親駅、同じ便IDが2つ、feed_info.txtなし
            var broken = new Dictionary<string, string>(Feed);
            // Giving station S2 the parent S1 breaks the station rule; S2 is the fourth line of
            // stops.txt counting the header, hence LineNo "4".
            broken["stops.txt"] = broken["stops.txt"].Replace("S2,,市役所,,35.2,139.2,S2,,1,", "S2,,市役所,,35.2,139.2,S2,,1,S1");
            // Every T2 becomes T1, leaving two trips with the same ID; stop_times.txt still names
            // T2, and the two-entry error list shows that adds no error.
            broken["trips.txt"] = broken["trips.txt"].Replace("T2", "T1");
            var importer = Check(WriteFeed(broken), false);
            // The errors must come in this order, the stops.txt error before the trips.txt one.
            Assert.Equal(new[] { "parent_station", "trip_id" }, importer.ErrorLogs.Select(e => e.Column));
            Assert.Equal("4", importer.ErrorLogs[0].LineNo);

            // The two earlier faults are still in broken, yet the missing file must be the only
            // message logged.
            broken.Remove("feed_info.txt");
            Assert.Equal("feed_info.txtが存在しません。", Check(WriteFeed(broken), false).ErrorLogs.Single().Message);
        }

        [Fact]
        public void Import_StoresTheFeedAsANewPeriod()
        {
            decimal id = ImportFeed();

            using (var conn = new BaseConnection())
            {
                var timetable = new TTimetableAccess(conn).Select(id.ToString()).Single();
                // 2026春 is the feed_version of feed_info.txt and 20260401 is the first service day
                // of both feed_info.txt and calendar.txt.
                Assert.Equal(new[] { "2026春", AGENCY, "20260401" }, new[] { timetable.FeedVersion, timetable.RepresentationId, timetable.StartDate });
                Assert.Equal("駅前線", new TRoutesAccess(conn).Select(id.ToString()).Single().RouteLongName);
                // A null stop filter returns all four rows: two stations and their two pillars.
                var stops = new TStopsAccess(conn).Select(id.ToString(), null);
                Assert.Equal(4, stops.Count);
                // 名前のない標柱は親駅の中の番号になる
                Assert.Equal("1", stops.Single(s => s.StopId == "S2_01").StopName);
                // Row order from Select is not relied on, so IDs are sorted before comparing.
                Assert.Equal(new[] { "T1", "T2" }, new TTripsAccess(conn).Select(id.ToString(), null, null).Select(t => t.TripId).OrderBy(t => t));
                var times = new TStopTimesAccess(conn).Select(id.ToString(), "T1", null).OrderBy(s => s.StopSequence).ToList();
                Assert.Equal(new[] { "S1_01", "S2_01" }, times.Select(s => s.StopId));
                Assert.Equal("07:10:00", times[1].ArrivalTime);
                Assert.Equal(200m, new TFareAttributesAccess(conn).Select(id.ToString(), "F1").Single().Price);
                Assert.Equal("P1", new TPatternJpAccess(conn).Select(id.ToString(), null).Single().JpPatternId);
                // The feed spells the language ja-hrkt, but it is read back as ja-Hrkt.
                Assert.Contains(new TTranslationsAccess(conn).SelectV3(id), t => t.Language == "ja-Hrkt" && t.Translation == "えきまえ");
                Assert.Equal("テストバス株式会社", new TAgencyJpAccess(conn).Select(AGENCY).Single().AgencyOfficialName);
            }
            // 別の期間の2本目の取込にも停車パターンが入る
            string zip = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
            // Only feed_start_date changes, to 20260501, and the import becomes a separate period,
            // whose ID second must also get pattern P1.
            FileUtils.Compress(WriteFeed(new Dictionary<string, string>(Feed) { ["feed_info.txt"] = Feed["feed_info.txt"].Replace("20260401", "20260501") }), zip);
            decimal second = ImportZip(zip);
            using (var conn = new BaseConnection())
            {
                Assert.Equal("P1", new TPatternJpAccess(conn).Select(second.ToString(), null).Single().JpPatternId);
            }

            // 画面からフォルダを取り込む：取込中にzipへ切り替えても、利用者のフォルダは消さない
            string folder = WriteFeed(Feed);
            using (var frm = new GTFSFrm600(AGENCY))
            {
                PeriodJobTests.Control<RadioButton>(frm, "rdoFolder").Checked = true;
                PeriodJobTests.Control<TextBox>(frm, "txtPath").Text = folder;
                // 取込の await の続きはここで動かす（MonoのWinFormsは続きを最初にフォームを作ったスレッドへ送る）
                var context = SynchronizationContext.Current;
                // The previous context, saved just above, is restored in finally; the queue
                // installed here receives the import's continuations instead.
                var continuations = new Continuations();
                // With AutoInstall off, creating controls during the import does not replace the
                // queue with a WinForms context.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(continuations);
                try
                {
                    RouteEditorJobTests.AsUser(() =>
                    {
                        // The handler returns at its first await; the loop below takes a
                        // re-enabled btnImport as the end of the import.
                        PeriodJobTests.Call(frm, "BtnImport_Click", frm, EventArgs.Empty);
                        // Switching to zip while the folder import runs is the case checked by
                        // agency.txt still existing afterwards.
                        PeriodJobTests.Control<RadioButton>(frm, "rdoZip").Checked = true;
                        var wait = System.Diagnostics.Stopwatch.StartNew();
                        // After 30 seconds the loop gives up, and the RegisterTimetableIds check
                        // fails instead of the test hanging.
                        while (!PeriodJobTests.Control<Button>(frm, "btnImport").Enabled && wait.Elapsed.TotalSeconds < 30)
                        {
                            // DoEvents handles pending window messages, such as the answering
                            // timer of AsUser, then every queued continuation runs here before the
                            // next check.
                            Application.DoEvents();
                            while (continuations.Queue.TryDequeue(out Action next))
                            {
                                next();
                            }
                        }
                    }, result => result.Close());
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(context);
                    WindowsFormsSynchronizationContext.AutoInstall = true;
                }
                // The single ID shows the folder was imported once despite the switch to zip.
                Assert.Single(frm.RegisterTimetableIds);
            }
            Assert.True(File.Exists(Path.Combine(folder, "agency.txt")));
        }

        [Fact]
        public void Export_WritesAZipThatImportsAgain()
        {
            decimal id = ImportFeed();
            string tid = id.ToString();
            // GTFSFrm610の出力（事業者単位・Ver3）：参照で出力フォルダ（初期フォルダ）を選んで出力
            Directory.CreateDirectory(Const.INITIAL_DIR);
            // Emptying the folder first leaves the export as its only file, which Single below
            // relies on.
            Array.ForEach(Directory.GetFiles(Const.INITIAL_DIR), File.Delete);
            using (var frm = new GTFSFrm610(id, AGENCY, "テストバス", AGENCY))
            {
                // The folder dialog is accepted with its AcceptButton, keeping the folder it
                // opened with.
                RouteEditorJobTests.AsUser(() => PeriodJobTests.Call(frm, "BtnReference_Click", frm, EventArgs.Empty), d => d.AcceptButton.PerformClick());
                // Exactly the confirmation and the success notice, in this order; an extra
                // message, an error for one, fails the equality.
                Assert.Equal(new[] { "確認:出力を行います。\nよろしいですか？", "情報:出力が正常に終了しました。" },
                    RouteEditorJobTests.AsUser(() => PeriodJobTests.Call(frm, "BtnExport_Click", frm, EventArgs.Empty)));
            }

            // バックスラッシュのパスもフォルダの中の本当のファイルになる（MONO_IOMAP=all）
            string exported = Directory.GetFiles(Const.INITIAL_DIR).Single();
            // The name starts with the agency name, GTFS-JP and the feed version; the rest of the
            // name is not checked.
            Assert.StartsWith("テストバス_GTFS-JP_2026春_", Path.GetFileName(exported));
            // The zip must hold exactly the eleven input files plus pattern_jp.txt, compared as
            // sorted file names.
            Assert.Equal(Feed.Keys.Append("pattern_jp.txt").OrderBy(f => f),
                Directory.GetFiles(FileUtils.Decompress(exported)).Select(Path.GetFileName).OrderBy(f => f));

            // 出力したzipを取り込み直す（同じ期間なので置き換わる）
            Assert.Equal(id, ImportZip(exported));
            using (var conn = new BaseConnection())
            {
                // Two trips of two stops give four rows; eight would mean the re-import added to
                // the period instead of replacing it.
                Assert.Equal(4, new TStopTimesAccess(conn).Select(tid, null, null).Count);
            }
        }

        [Fact]
        public void Kml_ReadsLineStringPointsInOrder_RejectsOtherFiles()
        {
            string kml = Path.GetTempFileName();
            // Only the LineString's points count, not the Point placemark's; its coordinates are
            // split on both the space and the newline, and the altitude 0 is dropped.
            File.WriteAllText(kml, "<?xml version=\"1.0\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><Folder><name>経路</name>" +
                "<Placemark><Point><coordinates>139.0,35.0</coordinates></Point></Placemark>" +
                "<Placemark><LineString><coordinates>139.1,35.1,0 139.2,35.2,0\n139.3,35.3,0</coordinates></LineString></Placemark>" +
                "</Folder></Document></kml>");
            KmlImportResult result = new KmlImporter().LoadRouteShapes(kml);
            Assert.True(result.Result);
            // Each point reads lat/lon/sequence: the file's lon,lat order is swapped and the
            // sequence counts from 1 in file order.
            Assert.Equal(new[] { "35.1/139.1/1", "35.2/139.2/2", "35.3/139.3/3" },
                result.ImportShapes.Select(s => $"{s.ShapePtLat}/{s.ShapePtLon}/{s.ShapePtSeq}"));

            // Well-formed XML whose root is not kml gets this message.
            File.WriteAllText(kml, "<?xml version=\"1.0\"?><gpx><trk/></gpx>");
            result = new KmlImporter().LoadRouteShapes(kml);
            Assert.False(result.Result);
            Assert.Equal("読み込んだファイルがKMLのフォーマットではありません。", result.ErrorMessage);
            // Text that is not XML must give a false Result as well, with no exception escaping
            // LoadRouteShapes.
            File.WriteAllText(kml, "stop_id,stop_name");
            Assert.False(new KmlImporter().LoadRouteShapes(kml).Result);
        }
    }
}
