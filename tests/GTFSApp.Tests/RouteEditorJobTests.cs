/*
 * Exercises the route and timetable editor by calling its private handlers and answering the
 * dialogs they open, then reads the grid or the database. AsUser is the shared driver: a WinForms
 * timer, ticking inside the modal loop that ShowDialog runs, finds the topmost modal form, closes
 * message boxes with their accept button while recording title and text, and hands other forms to
 * an answer callback. Each test works on the period ID from Seed, opens the editor on pasted rows
 * and compares a compact text rendering of the grid after each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Forms;
using Xunit;
using static GTFSApp.Tests.RouteEditorTests;

namespace GTFSApp.Tests
{
    /// <summary>
    /// 経路・時刻表作成画面（RoutePatternForm）の操作：標柱、便、運行日、乗車降車可否、停車パターン
    /// </summary>
    public class RouteEditorJobTests
    {
        private readonly decimal id;

        public RouteEditorJobTests()
        {
            // Seed runs before every test, and every test uses the period ID it returns.
            id = Seed();
        }

        /// <summary>
        /// 操作中に答えている利用者がいるか（入れ子の操作はその利用者が答える）
        /// </summary>
        private static bool answering;

        /// <summary>
        /// 操作の間に開いたモーダル画面にユーザーとして答える（ShowDialogの中でタイマーが動く）。画面は answer に渡し、
        /// メッセージボックスは「はい」「OK」で閉じてその表題と本文を返す。
        /// 10秒たっても終わらないときは開いている画面を閉じていく（テストは止まらずに失敗する）
        /// </summary>
        internal static List<string> AsUser(Action act, Action<Form> answer = null)
        {
            var messages = new List<string>();
            // A nested call runs act inline and returns no messages, because the outer timer
            // answers and records instead; so inside another AsUser, Handler's RouteR1 answer and
            // error check see nothing.
            if (answering)
            {
                act();
                return messages;
            }
            // Each form is handled once, so a dialog still open on a later tick is not answered
            // again.
            var answered = new HashSet<Form>();
            int ticks = 0;
            // 200 ms ticks, and the give-up after 50 ticks makes the 10 seconds.
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                // The last visible modal form is the most recently opened, so the innermost of
                // nested dialogs is answered first.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (++ticks > 50)
                {
                    dialog?.Close();
                }
                else if (dialog != null && answered.Add(dialog) && !AnswerMessage(dialog, messages))
                {
                    // Only forms that are not message boxes reach the answer callback.
                    answer?.Invoke(dialog);
                }
            };
            // Set before the timer starts, so handlers that call AsUser again run inline.
            answering = true;
            user.Start();
            try
            {
                act();
            }
            finally
            {
                // The finally block also clears answering when act throws, so later calls are not
                // treated as nested.
                user.Dispose();
                answering = false;
            }
            return messages;
        }

        /// <summary>
        /// メッセージボックス（MonoではmsgboxのFormで本文を持つ）なら、その表題と本文を messages に加えて「はい」「OK」で閉じる
        /// </summary>
        internal static bool AnswerMessage(Form dialog, List<string> messages)
        {
            // Only Mono's message box form has this private field; any other form is left to the
            // answer callback.
            FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text == null)
            {
                return false;
            }
            messages.Add(dialog.Text + ":" + text.GetValue(dialog));
            // Accepting answers yes to a confirmation, so the handler goes on with its action.
            dialog.AcceptButton.PerformClick();
            return true;
        }

        private static T Control<T>(Form form, string name) => PeriodJobTests.Control<T>(form, name);

        /// <summary>
        /// ボタンを押す（ダイアログのイベントの後で）
        /// </summary>
        internal static void Click(Form form, string button) => form.BeginInvoke((Action)Control<Button>(form, button).PerformClick);

        /// <summary>
        /// 一覧画面で1列目が value の行を選んでOK
        /// </summary>
        private static void Choose(Form form, string grid, string value)
        {
            foreach (DataGridViewRow row in Control<DataGridView>(form, grid).Rows)
            {
                // Every row is set, so only rows whose first cell equals value stay selected;
                // calling Equals on value lets a null cell just compare false.
                row.Selected = value.Equals(row.Cells[0].Value);
            }
            Click(form, "btnOK");
        }

        /// <summary>
        /// 基準便と時刻を入力してOK（TripTimeInputForm）
        /// </summary>
        private static void InputTime(Form form, int targetTrip, string time)
        {
            // targetTrip counts from 1 and the combo index from 0, so trip 1 is index 0.
            Control<ComboBox>(form, "cmbTargetTrip").SelectedIndex = targetTrip - 1;
            Control<TextBox>(form, "txtTripTime").Text = time;
            Click(form, "btnOK");
        }

        /// <summary>
        /// ボタンなどのハンドラーを呼ぶ（確認は「はい」、経路編集画面は経路R1、エラーが出たら失敗）
        /// </summary>
        private static void Handler(RoutePatternForm frm, string handler)
        {
            // Only messages recorded by this call are checked, and a null sender is passed.
            Assert.DoesNotContain(AsUser(() => Call(frm, handler, null, EventArgs.Empty), RouteR1), m => m.StartsWith("エラー:"));
        }

        /// <summary>
        /// 選択中の時刻表の行ごとの「標柱ID 便1の時刻 便2の時刻…」
        /// </summary>
        private static string Grid(RoutePatternForm frm)
        {
            // Keeps the StopId and colTrip cells in column order, joined by spaces, and joins rows
            // with " | "; an empty time cell leaves a trailing space, as in "S3 ".
            return string.Join(" | ", frm.SelectedDGV.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>()
                .Where(c => c.OwningColumn.Name == "StopId" || c.OwningColumn.Name.StartsWith("colTrip")).Select(c => c.Value))));
        }

        /// <summary>
        /// セルを選択する（列名、行）
        /// </summary>
        private static void Select(RoutePatternForm frm, params (string col, int row)[] cells)
        {
            // Clearing first leaves only the listed cells selected.
            frm.SelectedDGV.ClearSelection();
            foreach (var (col, row) in cells)
            {
                frm.SelectedDGV[col, row].Selected = true;
            }
        }

        [Fact]
        public void Stops_NewNameResolvedToAPillarAddedMovedCopiedAndDeleted()
        {
            using (var frm = Pasted(id, "駅前\t7:00", "市役所\t7:10"))
            {
                // 未登録の名前（赤字）をダブルクリック →「登録済みの標柱から選択」→ 駅前の標柱
                int nameCol = frm.SelectedDGV.Columns["StopName"].Index;
                // The double-click opens ProcessSelectForm, whose btnSelectPillar opens the pillar
                // list where S1 is chosen; the callback tells the two dialogs apart by type.
                AsUser(() => Call(frm, "DataGridView_CellDoubleClick", frm.SelectedDGV, new DataGridViewCellEventArgs(nameCol, 0)),
                    d => { if (d is ProcessSelectForm) Click(d, "btnSelectPillar"); else Choose(d, "dgvPillars", "S1"); });
                // The inner Handler runs inline, so the outer callback picks S3 from the pillar
                // list; the new row has no time.
                AsUser(() => Handler(frm, "BtnAddStops_Click"), d => Choose(d, "dgvPillars", "S3"));
                Assert.Equal("S1 07:00 | S2 07:10 | S3 ", Grid(frm));
                Assert.Equal("駅前", frm.SelectedDGV["ParentStationName", 0].Value);

                // 上へ・下へは標柱だけを入れ替え、時刻は行に残る
                Select(frm, ("StopName", 2));
                // Moving S3 from row 2 to row 1 leaves 07:10 in row 1, now beside S3.
                Handler(frm, "BtnUpStops_Click");
                Assert.Equal("S1 07:00 | S3 07:10 | S2 ", Grid(frm));
                Select(frm, ("StopName", 1));
                Handler(frm, "BtnDownStops_Click");
                Assert.Equal("S1 07:00 | S2 07:10 | S3 ", Grid(frm));

                Handler(frm, "btnCopyStops_Click");
                // Each stop is one CSV line of ID, name, latitude and longitude;
                // RemoveEmptyEntries drops the empty piece after a trailing newline.
                string[] copied = Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(new[] { "\"S1\",\"駅前 1番\",35.5,139.5", "\"S2\",\"市役所\",35.5,139.5", "\"S3\",\"病院\",35.5,139.5" }, copied);

                Select(frm, ("StopName", 0), ("StopName", 1));
                Handler(frm, "BtnDelStops_Click");
                Assert.Equal("S3 ", Grid(frm));
                // Deleting rows 0 and 1 renumbers the remaining S3 to sequence 1.
                Assert.Equal(1, frm.SelectedDGV["StopSequence", 0].Value);
            }
            // 未登録の名前 →「標柱を新規登録」：停留所登録画面は標柱で開き、行には登録した標柱（location_type 0）が入る
            using (var frm = Pasted(id, "図書館\t7:00"))
            {
                // btnRegistPillar opens the stop registration form, where the first pole row gets
                // coordinates and every translation row a reading before btnSave.
                AsUser(() => Call(frm, "DataGridView_CellDoubleClick", frm.SelectedDGV, new DataGridViewCellEventArgs(frm.SelectedDGV.Columns["StopName"].Index, 0)),
                    f =>
                    {
                        if (f is ProcessSelectForm) { Click(f, "btnRegistPillar"); return; }
                        var pole = Control<DataGridView>(f, "dgvPoles").Rows[0];
                        // The chained assignment puts "35.3" into both latitude and longitude.
                        pole.Cells["Latitude"].Value = pole.Cells["Longitude"].Value = "35.3";
                        Control<DataGridView>(f, "dgvTrans").Rows.Cast<DataGridViewRow>().ToList().ForEach(r => r.Cells["colTranslation"].Value = "としょかん");
                        Click(f, "btnSave");
                    });
                using (var conn = new BaseConnection())
                {
                    // The row's StopId, read once the dialogs have closed, must name a stop with
                    // LocationType "0".
                    Assert.Equal("0", new TStopsAccess(conn).Select(id.ToString(), (string)frm.SelectedDGV["StopId", 0].Value).Single().LocationType);
                }
            }
        }

        [Fact]
        public void Trips_AddedAndShiftedByTheInputTimesDifferenceDeletedPastedAndCleared()
        {
            using (var frm = Pasted(id, "駅前 1番\t7:00", "市役所\t7:10", "病院\t7:25"))
            {
                // 便追加：基準便1の始発7:00に対して7:30 → 各停留所+30分
                AsUser(() => Handler(frm, "BtnAddTrip_Click"), d => InputTime(d, 1, "07:30"));
                // Trip 2 is trip 1 plus 30 minutes: 07:00→07:30, 07:10→07:40, 07:25→07:55.
                Assert.Equal("S1 07:00 07:30 | S2 07:10 07:40 | S3 07:25 07:55", Grid(frm));

                // 通過時刻のシフト：便2の市役所を、基準便1の7:10に対して7:45 → 以降の行は便1+35分、上の行はそのまま
                Select(frm, ("colTrip2", 1));
                AsUser(() => Handler(frm, "SmiShift_Click"), d => InputTime(d, 1, "07:45"));
                // 07:45 − 07:10 = 35 minutes, applied from the selected row down: 07:10→07:45 and
                // 07:25→08:00, while row 0 keeps 07:30.
                Assert.Equal("S1 07:00 07:30 | S2 07:10 07:45 | S3 07:25 08:00", Grid(frm));

                // 時刻の入力は時:分に整える
                frm.SelectedDGV["colTrip1", 2].Value = "726";
                // Setting Value does not raise CellEndEdit, so it is called directly; "726"
                // becomes 07:26.
                Call(frm, "DataGridView_CellEndEdit", frm.SelectedDGV, new DataGridViewCellEventArgs(frm.SelectedDGV.Columns["colTrip1"].Index, 2));
                Assert.Equal("07:26", frm.SelectedDGV["colTrip1", 2].Value);

                // 便削除で残りの便は便1から振り直す
                Select(frm, ("colTrip1", 0));
                Handler(frm, "BtnDelTrip_Click");
                // The 07:26 edit went with trip 1, and the shifted times are now the only trip, in
                // colTrip1.
                Assert.Equal("S1 07:30 | S2 07:45 | S3 08:00", Grid(frm));

                Clipboard.SetText(string.Join(Environment.NewLine, "8:00", "8:10", "8:20"));
                // One time per line becomes a new trip, padded: 8:00 → 08:00.
                Handler(frm, "BtnPasteTrip_Click");
                Assert.Equal("S1 07:30 08:00 | S2 07:45 08:10 | S3 08:00 08:20", Grid(frm));

                // 貼り付けは選択したセルの左上（最小の行・列）から始まる
                Select(frm, ("colTrip2", 1), ("colTrip1", 2));
                // The selection spans rows 1–2 and colTrip1–colTrip2, so the 2×2 block fills
                // exactly those cells.
                Clipboard.SetText(string.Join(Environment.NewLine, "7:50\t8:15", "8:05\t8:30"));
                frm.PasteFromClipboard(frm.SelectedDGV);
                // PasteFromClipboard writes the text as it is, unpadded, unlike the paste-trip
                // button.
                Assert.Equal("S1 07:30 08:00 | S2 7:50 8:15 | S3 8:05 8:30", Grid(frm));

                Handler(frm, "BtnClearTrip_Click");
                Assert.Equal("S1 | S2 | S3", Grid(frm));
                Handler(frm, "BtnClearTimeTable_Click");
                Assert.Equal(0, frm.SelectedDGV.Rows.Count);
                // The empty grid enables the paste-timetable button again.
                Assert.True(frm.Controls["btnPasteTimeTable"].Enabled);
            }
        }

        [Fact]
        public void Services_AddedTabGetsTheStopsAndADeletedTabIsNotRegistered()
        {
            var listed = new List<object>();
            using (var frm = Pasted(id, "駅前 1番\t7:00", "病院\t7:20"))
            {
                AsUser(() => Handler(frm, "BtnAddService_Click"), d =>
                {
                    // The offered services are captured: 全日 and 土日祝日, without 平日, the service of
                    // the pasted tab.
                    listed.AddRange(Control<DataGridView>(d, "dgvCalendar").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                    Choose(d, "dgvCalendar", "土日祝日");
                });
                // The new tab gets the same stops as the first one, with no times.
                Assert.Equal("S1 | S3", Grid(frm));
                Clipboard.SetText(string.Join(Environment.NewLine, "9:00", "9:20"));
                Handler(frm, "BtnPasteTrip_Click");

                AsUser(() => Handler(frm, "BtnAddService_Click"), d => Choose(d, "dgvCalendar", "全日"));
                // The 全日 tab is deleted before registering, so no 全日 trip appears below.
                Handler(frm, "BtnDelService_Click");
                Handler(frm, "BtnRegist_Click");
            }
            Assert.Equal(new object[] { "全日", "土日祝日" }, listed.OrderBy(s => s));
            using (var conn = new BaseConnection())
            {
                var trips = new TTripsAccess(conn).SelectForRouteId(id.ToString(), "R1");
                // Trip IDs join route, service and first departure: the 9:00 paste gives
                // R1_土日祝日_0900.
                Assert.Equal(new[] { "R1_土日祝日_0900", "R1_平日_0700" }, trips.Select(t => t.TripId).OrderBy(t => t));
            }
        }

        [Fact]
        public void PickupDropOff_SetOnTheSelectedCellsIsWrittenToTheStopTimes()
        {
            using (var frm = Pasted(id, "駅前 1番\t7:00\t8:00", "市役所\t7:10\t8:10", "病院\t7:20\t8:20"))
            {
                // Row 1 (市役所) is selected in both trips, so both trips change.
                Select(frm, ("colTrip1", 1), ("colTrip2", 1));
                AsUser(() => Handler(frm, "SmiPickupDropOff_Click"), d =>
                {
                    // Type 1 is chosen for both pickup and drop-off.
                    Control<RadioButton>(d, "rdoPickupType1").Checked = true;
                    Control<RadioButton>(d, "rdoDropOffType1").Checked = true;
                    Click(d, "btnExecute");
                });
                Handler(frm, "BtnRegist_Click");
            }
            using (var conn = new BaseConnection())
            {
                foreach (string trip in new[] { "R1_平日_0700", "R1_平日_0800" })
                {
                    // PickupType and DropOffType are joined per stop in sequence order for the
                    // check below.
                    var stopTimes = new TStopTimesAccess(conn).Select(id.ToString(), trip).OrderBy(st => st.StopSequence);
                    // 市役所は乗車・降車とも不可、始発は降車不可、終点は乗車不可
                    Assert.Equal("01 11 10", string.Join(" ", stopTimes.Select(st => st.PickupType + st.DropOffType)));
                }
            }
        }

        [Fact]
        public void PatternSetting_RegistersThePatternWithItsTripsOnTheRoute()
        {
            using (var frm = Pasted(id, "駅前 1番\t7:00", "市役所\t7:10", "病院\t7:20"))
            {
                Handler(frm, "BtnRegist_Click");
            }
            // 経路一覧の「停車パターン作成」：経路の標柱だけを読み込み、設定で停車パターンIDと便行先を入力する
            using (var frm = new Editor(id, "R1", "CREATE_PETTERN_JP"))
            {
                // チュートリアルは出さずに画面ロード（設定は元に戻す）
                Properties.Settings.Default.tutorialHide = true;
                Call(frm, "RoutePatternForm_Load", frm, EventArgs.Empty);
                Properties.Settings.Default.tutorialHide = false;
                // Only stop IDs appear, since nothing is pasted yet.
                Assert.Equal("S1 | S2 | S3", Grid(frm));
                AsUser(() => Handler(frm, "btnPatternJpSetting_Click"), d =>
                {
                    Control<TextBox>(d, "txtJpPatternId").Text = "P1";
                    Control<TextBox>(d, "txtTripHeadsign").Text = "病院行";
                    Click(d, "btnOK");
                });
                Clipboard.SetText(string.Join(Environment.NewLine, "9:00", "9:10", "9:20"));
                Handler(frm, "BtnPasteTrip_Click");
                // The pasted 9:00 trip is registered as R1_平日_0900_P1, with the pattern ID
                // appended to the usual trip ID.
                Handler(frm, "BtnRegist_Click");
            }
            using (var conn = new BaseConnection())
            {
                Assert.Single(new TPatternJpAccess(conn).Select(id.ToString(), "P1"));
                var trips = new TTripsAccess(conn).SelectForRouteId(id.ToString(), "R1");
                // The earlier 07:00 trip has no pattern or headsign; only the trip from the
                // pattern editor carries P1 and 病院行.
                Assert.Equal("R1_平日_0700:: R1_平日_0900_P1:P1:病院行", string.Join(" ", trips.OrderBy(t => t.TripId).Select(t => $"{t.TripId}:{t.JpPatternId}:{t.TripHeadsign}")));
                // P2 is inserted directly so the edit below has an existing pattern to collide
                // with.
                new TPatternJpAccess(conn).Insert(new TPatternJp { TimetableId = id, JpPatternId = "P2" });
            }
            // 停車パターン編集：そのまま登録では上書きの確認は出ず、他の停車パターンのID（P2）に変えると出る
            var said = new List<string>();
            using (var frm = new RoutePatternForm(id, "A1", "R1", "", "P1", "EDIT_PETTERN_JP"))
            {
                Properties.Settings.Default.tutorialHide = true;
                Call(frm, "RoutePatternForm_Load", frm, EventArgs.Empty);
                Properties.Settings.Default.tutorialHide = false;
                // Registering the unchanged pattern gives only the confirmation and the notice.
                said.AddRange(AsUser(() => Call(frm, "BtnRegist_Click", null, EventArgs.Empty)));
                AsUser(() => Handler(frm, "btnPatternJpSetting_Click"), d => { Control<TextBox>(d, "txtJpPatternId").Text = "P2"; Click(d, "btnOK"); });
                // After the ID becomes P2, the overwrite question comes between the two.
                said.AddRange(AsUser(() => Call(frm, "BtnRegist_Click", null, EventArgs.Empty)));
            }
            // The first two messages come from the unchanged register and the last three from the
            // one with P2.
            Assert.Equal(new[] { "確認:登録します。\nよろしいですか？", "情報:登録しました。", "確認:登録します。\nよろしいですか？",
                "確認:同じIDの停車パターンが既に登録されています。\n同じ停車パターンIDの設定を上書きしてよろしいですか？", "情報:登録しました。" }, said);
        }
    }
}
