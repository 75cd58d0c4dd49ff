/*
 * Tests for the route list, stop settings and service-day screens. Each test starts from a small
 * GTFS-JP feed that ImportFeed loads into a reset database. The static imports supply Control,
 * Call and AsUser. The tests invoke private handlers on forms that are never shown and answer the
 * modal forms that open inside AsUser callbacks. Press posts button clicks with BeginInvoke
 * instead of clicking directly. The tutorial setting is switched off in the constructor and back
 * on in Dispose, around every test. After the form actions, each test reads the database back to
 * check what was written or deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Forms;
using GTFSApp.Utility;
using Xunit;
using static GTFSApp.Tests.PeriodJobTests;
using static GTFSApp.Tests.RouteEditorJobTests;

namespace GTFSApp.Tests
{
    /// <summary>
    /// 経路一覧（GTFSFrm110）の検索・復路作成・時刻表複製・経路削除、停留所設定（GTFSFrm180）、運行日設定（GTFSFrm150）。
    /// 公開期間は小さなGTFS-JP（駅前S1・市役所S2と標柱S1_01・S2_01、経路R1駅前線、平日の2便）を取り込んで作る
    /// </summary>
    public class RouteListJobTests : IDisposable
    {
        /// <summary>
        /// The same agency as the imported feed, so the forms open on its routes and stops.
        /// </summary>
        private const string AGENCY = ImportExportTests.AGENCY;
        private readonly decimal id;
        /// <summary>
        /// Most access Select calls take the period ID as a string, so it is converted once here.
        /// </summary>
        private readonly string tid;

        public RouteListJobTests()
        {
            TestDb.Reset();
            id = ImportExportTests.ImportFeed();
            tid = id.ToString();
            // 画面を開くたびにチュートリアルが出ないようにする（利用者の設定）
            Properties.Settings.Default.tutorialHide = true;
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test, so the user setting changed in the constructor
            // does not outlast the test.
            Properties.Settings.Default.tutorialHide = false;
        }

        /// <summary>
        /// 画面の右クリックメニューの help：開いたチュートリアル（GTFSFrm020）の選んだ画面の値を返して閉じる
        /// </summary>
        internal static object Help(Form frm)
        {
            // Item 0 of the form's context menu opens the tutorial; Single fails if no tutorial,
            // or more than one, is open.
            frm.ContextMenuStrip.Items[0].PerformClick();
            var tutorial = Application.OpenForms.OfType<GTFSFrm020>().Single();
            // The combo's selected value is the tutorial the screen opened on; the route search
            // test compares it with the Frm110 value.
            object shown = Control<ComboBox>(tutorial, "cmbTutorialFile").SelectedValue;
            // Closing removes the tutorial from Application.OpenForms, so the next Help call again
            // finds exactly one.
            tutorial.Close();
            return shown;
        }

        /// <summary>
        /// ファイル選択画面：ファイル名を入れて開く（保存する）
        /// </summary>
        internal static void ChooseFile(Form f, string path)
        {
            // The first editable (DropDown style) combo box is taken as the file-name box, and the
            // accept button confirms it.
            f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            f.AcceptButton.PerformClick();
        }

        /// <summary>ボタンを後で押す（押した先のモーダルの間もタイマーが動くように）</summary>
        private static void Press(Form form, params string[] buttons)
        {
            // The clicks are posted to the message queue, so the callback returns first and the
            // buttons are pressed later, in the order given; for example btnAdd, then btnRegist.
            form.BeginInvoke((Action)(() => Array.ForEach(buttons, b => Control<Button>(form, b).PerformClick())));
        }

        /// <summary>
        /// Exactly one row must match, or Single throws. value.Equals compares with the cell's
        /// boxed value, so a string only matches a string cell.
        /// </summary>
        private static void Select(DataGridView grid, string column, string value)
        {
            grid.ClearSelection();
            // The selection is cleared first, so only the matched row is selected for the handler
            // that follows.
            grid.Rows.Cast<DataGridViewRow>().Single(r => value.Equals(r.Cells[column].Value)).Selected = true;
        }

        private GTFSFrm110 OpenRouteList()
        {
            var frm = new GTFSFrm110(id, AGENCY);
            // The form is never shown, so its Load handler is invoked by hand to fill the grid and
            // combos.
            Call(frm, "GTFSFrm110_Load", frm, EventArgs.Empty);
            return frm;
        }

        [Fact]
        public void RouteSearch_ListsTheRoutesMatchingNameAndServiceDay()
        {
            // 2本目の経路：土日だけの市役所線
            using (var conn = new BaseConnection())
            {
                // 日 is also a substring of 平日 and 土日, which lets the search check that service IDs
                // match exactly.
                foreach (string service in new[] { "土日", "日" })
                {
                    new TCalendarAccess(conn).Insert(new TCalendar { TimetableId = id, ServiceId = service, Monday = "0", Tuesday = "0", Wednesday = "0", Thursday = "0", Friday = "0", Saturday = "1", Sunday = "1", StartDate = "20260401", EndDate = "20270331" });
                }
                // R2 gets its single trip, T3, below, under service 土日.
                new TRoutesAccess(conn).Insert(new TRoutes(id, "R2", AGENCY, "2", "市役所線", "3", "", "", "", null, null));
                new TTripsAccess(conn).Insert(new TTrips { TimetableId = id, TripId = "T3", RouteId = "R2", ServiceId = "土日" });
            }
            using (var frm = OpenRouteList())
            {
                // Sets the name filter and the service filter, searches, and returns the listed
                // route IDs joined by commas; "" when the grid is empty.
                string Search(string name, string serviceId)
                {
                    Control<TextBox>(frm, "txtRoute").Text = name;
                    Control<ComboBox>(frm, "cmbServiceId").SelectedValue = serviceId;
                    Call(frm, "BtnSearch_Click", frm, EventArgs.Empty);
                    return string.Join(",", Control<DataGridView>(frm, "dgvRouteList").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["RouteId"].Value));
                }
                Assert.Equal("R1,R2", Search("", ""));
                // The name filter 駅前 matches 駅前線 but not 市役所線.
                Assert.Equal("R1", Search("駅前", ""));
                Assert.Equal("R2", Search("", "土日"));
                // Both filters apply together: no route is both 駅前線 and run on 土日.
                Assert.Equal("", Search("駅前", "土日"));
                // 「日」では「平日」「土日」の経路は出ない
                Assert.Equal("", Search("", "日"));
                // Help on this screen opens the Frm110 tutorial.
                Assert.Equal(GTFSFrm020.TutorialFile.Frm110.GetValue(), Help(frm));
            }
        }

        [Fact]
        public void ReturnRouteAndTimetableCopy_OpenTheEditorWithTheStopsOfTheSelectedRoute()
        {
            // For each editor that opens, this records its mode label, its route label, its
            // selected service tab and the pole IDs in its grid.
            var opened = new List<string>();
            void Act(Form f)
            {
                // The service picker: the first row is selected (平日, as the recorded tab shows)
                // and OK is pressed.
                if (f is GTFSFrm151)
                {
                    Control<DataGridView>(f, "dgvCalendar").Rows[0].Selected = true;
                    Press(f, "btnOK");
                }
                else if (f is RoutePatternForm editor)
                {
                    opened.Add($"{Control<Label>(editor, "lblFrmMode").Text} {Control<Label>(editor, "lblRouteName").Text} {Control<TabControl>(editor, "tabSchedules").SelectedTab.Text} "
                        + string.Join(",", editor.SelectedDGV.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["StopId"].Value)));
                    // Pressing register raises the confirmation and then the route dialog handled
                    // below.
                    Press(editor, "btnRegist");
                }
                else if (f is RouteRegistForm)
                {
                    // Every translation row of the route dialog gets the same reading, and then
                    // the route is registered.
                    Control<DataGridView>(f, "dgvTrans").Rows.Cast<DataGridViewRow>().ToList().ForEach(r => r.Cells["colTranslation"].Value = "びょういんせん");
                    Press(f, "btnRegist");
                }
            }
            using (var frm = OpenRouteList())
            {
                // 一覧を「駅前線」で絞り込んだまま登録：新しい経路は一覧に出ないが、エラーにならない
                Control<TextBox>(frm, "txtRoute").Text = "駅前線";
                Call(frm, "BtnSearch_Click", frm, EventArgs.Empty);
                // Both handlers run the same flow on the first listed route, R1.
                foreach (string handler in new[] { "BtnCreateReturn_Click", "BtnCreateCopy_Click" })
                {
                    // The row is reselected on each pass, since the first registration may refresh
                    // the grid.
                    Control<DataGridView>(frm, "dgvRouteList").Rows[0].Selected = true;
                    Assert.Equal(new[] { "確認:登録します。\nよろしいですか？", "情報:登録しました。" }, AsUser(() => Call(frm, handler, frm, EventArgs.Empty), Act));
                }
                // The grid still holds one row after both registrations.
                Assert.Equal(1, Control<DataGridView>(frm, "dgvRouteList").Rows.Count);
            }
            // 復路は停留所の順が逆になる
            Assert.Equal(new[] { "復路 駅前線(R1:復路作成中) 平日 S2_01,S1_01", "複製 駅前線(R1:複製中) 平日 S1_01,S2_01" }, opened);
        }

        [Fact]
        public void RouteDelete_RemovesTheRouteWithItsTripsStopTimesPatternAndFares()
        {
            // R1の2つ目の停車パターンP2（便T3）、運賃F1を共有する経路R2
            using (var conn = new BaseConnection())
            {
                // A second stop pattern, P2, for R1, with trip T3 and one stop time, so R1 appears
                // on two rows of the list.
                new TTripsAccess(conn).Insert(new TTrips { TimetableId = id, TripId = "T3", RouteId = "R1", ServiceId = "平日", JpPatternId = "P2" });
                new TStopTimesAccess(conn).Insert(new TStopTimes { TimetableId = id, TripId = "T3", StopId = "S1_01", StopSequence = 1, ArrivalTime = "09:00:00", DepartureTime = "09:00:00" });
                new TRoutesAccess(conn).Insert(new TRoutes(id, "R2", AGENCY, "2", "市役所線", "3", "", "", "", null, null));
                // F1 comes from the imported feed; this rule ties it to R2, which must keep it
                // after R1 is deleted.
                new TFareRulesAccess(conn).Insert(new TFareRules { TimetableId = id, FareId = "F1", RouteId = "R2", OriginId = "S1", DestinationId = "S2" });
            }
            using (var frm = OpenRouteList())
            {
                var grid = Control<DataGridView>(frm, "dgvRouteList");
                // P1の行を消しても経路R1はP2の行で残り、もう一度消すと経路ごと消える
                foreach (string pattern in new[] { "P1", "P2" })
                {
                    // The list shows one row per stop pattern, so rows are picked by JpPatternId.
                    Select(grid, "JpPatternId", pattern);
                    Assert.Equal(new[] { "確認:「駅前線（経路ID:R1）」を削除します。\nよろしいですか？", "情報:削除しました。" },
                        AsUser(() => Call(frm, "BtnDeleteRoute_Click", frm, EventArgs.Empty)));
                    // After P1, R1 is still listed through P2; after P2 only R2 remains.
                    Assert.Equal(pattern == "P1" ? "R1,R2" : "R2", string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["RouteId"].Value)));
                }
            }
            using (var conn = new BaseConnection())
            {
                Assert.Equal("R2", new TRoutesAccess(conn).Select(tid).Single().RouteId);
                // R2 had no trips, so deleting both R1 patterns empties trips, stop times and
                // patterns.
                Assert.Empty(new TTripsAccess(conn).Select(tid, null, null));
                Assert.Empty(new TStopTimesAccess(conn).Select(tid));
                Assert.Empty(new TPatternJpAccess(conn).Select(tid));
                // R2の規則が使う運賃F1は残る
                Assert.Equal("R2", new TFareRulesAccess(conn).Select(tid, null, null, null, null).Single().RouteId);
                Assert.Equal("F1", new TFareAttributesAccess(conn).Select(tid).Single().FareId);
                // Deleting routes leaves the four imported stops and poles in place.
                Assert.Equal(4, new TStopsAccess(conn).Select(tid).Count);
            }
        }

        [Fact]
        public void Stops_NewAndEditThroughTheStopEditor_ThenFoundBySearch()
        {
            string stopId;
            using (var frm = new GTFSFrm180(id, AGENCY))
            {
                // Load is invoked by hand to fill dgvRecords before a row can be selected.
                Call(frm, "GTFSFrm180_Load", frm, EventArgs.Empty);
                var grid = Control<DataGridView>(frm, "dgvRecords");
                // 新規：停留所名、緯度・経度、よみがな・英語を入れて登録
                var messages = AsUser(() => Call(frm, "BtnNew_Click", frm, EventArgs.Empty), f =>
                {
                    // The callback sees every form that opens, so only the stop editor
                    // (GTFSFrm181) is filled in.
                    if (!(f is GTFSFrm181)) return;
                    Control<TextBox>(f, "txtStopName").Text = "病院";
                    // The coordinates go into the first pole row; the end of the test finds them
                    // on the stop itself.
                    var pole = Control<DataGridView>(f, "dgvPoles").Rows[0];
                    pole.Cells["Latitude"].Value = "35.3";
                    pole.Cells["Longitude"].Value = "139.3";
                    foreach (DataGridViewRow r in Control<DataGridView>(f, "dgvTrans").Rows)
                    {
                        // The en row gets Hospital and every other row gets びょういん; the check at
                        // the end shows that ja then follows the stop name instead.
                        r.Cells["colTranslation"].Value = "en".Equals(r.Cells["colLanguage"].Value) ? "Hospital" : "びょういん";
                    }
                    Press(f, "btnSave");
                });
                Assert.Equal(new[] { "確認:登録します。\nよろしいですか？", "情報:登録しました。" }, messages);
                using (var conn = new BaseConnection())
                {
                    // The form chooses the new stop ID, so it is looked up by name.
                    stopId = new TStopsAccess(conn).SelectWithStopName(tid, "病院").StopId;
                }

                // 編集：名前を変えて更新
                Select(grid, "colStopId", stopId);
                // Only the name changes; the coordinates and the other translations stay as
                // registered.
                messages = AsUser(() => Call(frm, "BtnEdit_Click", frm, EventArgs.Empty), f =>
                {
                    if (!(f is GTFSFrm181)) return;
                    Control<TextBox>(f, "txtStopName").Text = "総合病院";
                    Press(f, "btnSave");
                });
                Assert.Equal(new[] { "確認:更新します。\nよろしいですか？", "情報:更新しました。" }, messages);

                Control<TextBox>(frm, "txtSearch").Text = "病院";
                // 病院 matches 総合病院, so the search matches part of a name, and only the new stop is
                // listed.
                Call(frm, "BtnSearch_Click", frm, EventArgs.Empty);
                Assert.Equal(new object[] { stopId }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colStopId"].Value));

                // 取り込んだ標柱のIDが「親停留所ID_番号」の形でなくても更新できる
                using (var conn = new BaseConnection())
                {
                    // A pole under S1 whose ID is not of the form parentID_number.
                    new TStopsAccess(conn).Insert(new TStops { TimetableId = id, StopId = "P9", StopName = "駅前", StopLat = 35.1m, StopLon = 139.1m, LocationType = "0", ParentStation = "S1" });
                }
                Control<TextBox>(frm, "txtSearch").Text = "";
                // The search is cleared so that P9 is listed and can be selected.
                Call(frm, "BtnSearch_Click", frm, EventArgs.Empty);
                Select(grid, "colStopId", "P9");
                messages = AsUser(() => Call(frm, "BtnEdit_Click", frm, EventArgs.Empty), f =>
                {
                    if (!(f is GTFSFrm181)) return;
                    // Only the ja-Hrkt translation is changed before saving.
                    Control<DataGridView>(f, "dgvTrans").Rows.Cast<DataGridViewRow>().Single(r => "ja-Hrkt".Equals(r.Cells["colLanguage"].Value)).Cells["colTranslation"].Value = "えきまえ";
                    Press(f, "btnSave");
                });
                Assert.Equal(new[] { "確認:更新します。\nよろしいですか？", "情報:更新しました。" }, messages);
            }
            using (var conn = new BaseConnection())
            {
                var stop = new TStopsAccess(conn).Select(tid, stopId).Single();
                // LocationType 1 shows that the stop found by name is a station, carrying the
                // coordinates entered for its pole.
                Assert.Equal("総合病院/35.3/139.3/1", $"{stop.StopName}/{stop.StopLat}/{stop.StopLon}/{stop.LocationType}");
                // An ordinal sort puts ja-Hrkt before ja, because '-' sorts before ':'.
                Assert.Equal(new[] { "en:Hospital", "ja-Hrkt:びょういん", "ja:総合病院" },
                    new TTranslationsAccess(conn).SelectV3(id, "stops", null, stopId).Select(t => t.Language + ":" + t.Translation).OrderBy(t => t, StringComparer.Ordinal));
            }
        }

        [Fact]
        public void StopDelete_RefusedWhileARouteUsesIt_OtherwiseRemovedWithItsPoles()
        {
            using (var conn = new BaseConnection())
            {
                var stops = new TStopsAccess(conn);
                // S3 and its pole S3_01 are used by no route, so they can be deleted.
                stops.Insert(new TStops { TimetableId = id, StopId = "S3", StopName = "病院", StopLat = 35.3m, StopLon = 139.3m, LocationType = "1", ParentStation = "" });
                stops.Insert(new TStops { TimetableId = id, StopId = "S3_01", StopName = "病院", StopLat = 35.3m, StopLon = 139.3m, LocationType = "0", ParentStation = "S3" });
            }
            using (var frm = new GTFSFrm180(id, AGENCY))
            {
                Call(frm, "GTFSFrm180_Load", frm, EventArgs.Empty);
                var grid = Control<DataGridView>(frm, "dgvRecords");
                // Selects the row and presses delete; returns the messages shown.
                List<string> Delete(string stopId)
                {
                    Select(grid, "colStopId", stopId);
                    return AsUser(() => Call(frm, "BtnDelete_Click", frm, EventArgs.Empty));
                }
                // S1 is refused because route R1 stops at its pole S1_01; the message names the
                // route.
                Assert.Equal(new[] { "確認:駅前を削除します。\nよろしいですか？", "エラー:経路（R1:駅前線）で使用されているため削除できません。" }, Delete("S1"));
                // 経路が使う標柱も消せない
                Assert.Equal(new[] { "確認:駅前を削除します。\nよろしいですか？", "エラー:経路（R1:駅前線）で使用されているため削除できません。" }, Delete("S1_01"));
                // Deleting S3 also removes its pole S3_01, as the final stop list shows.
                Assert.Equal(new[] { "確認:病院を削除します。\nよろしいですか？", "情報:削除しました。" }, Delete("S3"));

                // 使用経路一覧：標柱を使う経路
                var routes = new List<object>();
                Select(grid, "colStopId", "S1_01");
                AsUser(() => Call(frm, "BtnRouteList_Click", frm, EventArgs.Empty), f =>
                {
                    if (!(f is StopRouteUseForm)) return;
                    // Columns 0 and 2 of the route-use list hold the route ID and the route name.
                    routes.AddRange(Control<DataGridView>(f, "dgvRoutes").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + ":" + r.Cells[2].Value));
                    f.Close();
                });
                Assert.Equal(new object[] { "R1:駅前線" }, routes);
            }
            using (var conn = new BaseConnection())
            {
                // Only S3 and S3_01 are gone; the stops that were refused remain.
                Assert.Equal(new[] { "S1", "S1_01", "S2", "S2_01" }, new TStopsAccess(conn).Select(tid).Select(s => s.StopId).OrderBy(s => s));
            }
        }

        [Fact]
        public void ServiceDays_AddAndEditThroughTheRegistForm_WithDatesFromCsv()
        {
            string csv = Path.Combine(Path.GetTempPath(), "service_dates.csv");
            // 1列目の日付だけを読む。公開期間外・見出し・既にある日付は取り込まない
            File.WriteAllText(csv, "日付\n2026/5/3\n2026/05/04,祝日\n2025/12/31\n2026/12/31\n", Encoding.GetEncoding("Shift_JIS"));
            // The CSV trace: the heading is skipped; 2026/5/3 and 2026/05/04 are read in both date
            // formats; 2025/12/31 falls before the period's 2026/04/01 start; 2026/12/31 already
            // exists, so no duplicate is added.
            using (var frm = new GTFSFrm150(id))
            {
                // Load is invoked by hand to fill dgvCalendar.
                Call(frm, "GTFSFrm150_Load", frm, EventArgs.Empty);
                var grid = Control<DataGridView>(frm, "dgvCalendar");
                // 新規：土日だけ運行、運行停止日を1日
                var messages = AsUser(() => Call(frm, "BtnAdd_Click", frm, EventArgs.Empty), f =>
                {
                    if (!(f is ServiceDayRegistForm)) return;
                    Control<TextBox>(f, "txtServiceId").Text = "土日";
                    // The first five week cells are cleared, leaving Saturday and Sunday, which is
                    // stored as 0000011.
                    for (int i = 0; i < 5; i++)
                    {
                        Control<DataGridView>(f, "dgvWeek").Rows[0].Cells[i].Value = false;
                    }
                    // The exception date is picked before btnAdd adds it; Press then clicks btnAdd
                    // before btnRegist.
                    Control<DateTimePicker>(f, "dtpException").Value = new DateTime(2026, 12, 31);
                    Press(f, "btnAdd", "btnRegist");
                });
                Assert.Equal(new[] { "確認:登録します。\nよろしいですか？", "情報:登録しました。" }, messages);
                // 一覧の曜日はチェックの有無で出る
                var row = grid.Rows.Cast<DataGridViewRow>().Single(r => "土日".Equals(r.Cells[0].Value));
                // The row holds the ID, seven weekday flags, the period dates as yyyy/MM/dd, and a
                // final marker cell.
                Assert.Equal(new object[] { "土日", false, false, false, false, false, true, true, "2026/04/01", "2027/03/31", "有" }, row.Cells.Cast<DataGridViewCell>().Select(c => c.Value));

                // 編集：読み込んだ曜日のまま、CSVから運行停止日を取り込んで登録
                object[] week = null;
                row.Selected = true;
                messages = AsUser(() => Call(frm, "BtnEdit_Click", frm, EventArgs.Empty), f =>
                {
                    if (f is ServiceDayRegistForm)
                    {
                        // The week flags are captured before the import, to show that the editor
                        // loads the stored weekdays.
                        week = Control<DataGridView>(f, "dgvWeek").Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();
                        // Import comes first, so the registered dates include those read from the
                        // CSV.
                        Press(f, "btnImport", "btnRegist");
                    }
                    else if (f.GetType().Name == "DialogForm")
                    {
                        // ファイル選択画面
                        ChooseFile(f, csv);
                    }
                });
                Assert.Equal(new object[] { false, false, false, false, false, true, true }, week);
                // The import asks for confirmation of its own before the register confirmation and
                // the success message.
                Assert.Equal(new[] { "確認:CSVファイルの取り込みを行います。\nよろしいですか？", "確認:登録します。\nよろしいですか？", "情報:登録しました。" }, messages);
            }
            using (var conn = new BaseConnection())
            {
                var c = new TCalendarAccess(conn).Select(tid, "土日").Single();
                Assert.Equal("0000011", c.Monday + c.Tuesday + c.Wednesday + c.Thursday + c.Friday + c.Saturday + c.Sunday);
                // Two dates come from the CSV and one from the add; all three are stored with
                // exception type 2.
                Assert.Equal(new[] { "20260503:2", "20260504:2", "20261231:2" },
                    new TCalendarDatesAccess(conn).Select(tid, "土日").Select(d => d.Date + ":" + d.ExceptionType).OrderBy(d => d));
            }
        }
    }
}
