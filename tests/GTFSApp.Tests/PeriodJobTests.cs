/*
 * Drives the period setting screen through its private handlers, answering each dialog it opens as
 * a user would, then checks the agency, period and calendar tables. Call and Control reach private
 * members by reflection, searching from the form's own type up through its base types, and the
 * other test classes reuse them. OpenMain redoes the combo and grid setup of the form's load,
 * Press runs a handler while AsUser answers the dialogs, and Enter, Agency and Period fill a
 * dialog's fields and then queue its button.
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

namespace GTFSApp.Tests
{
    /// <summary>
    /// 公開期間設定画面（GTFSFrm100）から：事業者の追加・設定と詳細設定（GTFSFrm010・GTFSFrm011）、公開期間の新規・設定・削除（GTFSFrm102）と複製（GTFSFrm104）
    /// </summary>
    public class PeriodJobTests
    {
        /// <summary>
        /// A new instance per test, so each test starts right after TestDb.Reset.
        /// </summary>
        public PeriodJobTests()
        {
            TestDb.Reset();
        }

        /// <summary>
        /// フォーム（または基底クラス）の非公開メソッドを呼ぶ（確認ダイアログの下の処理）
        /// </summary>
        internal static object Call(object form, string method, params object[] args)
        {
            // The method name must not be overloaded on the type where it is found, since
            // GetMethod by name alone then throws AmbiguousMatchException.
            return Find(form, type => type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)).Invoke(form, args);
        }

        /// <summary>
        /// フォーム（または基底クラス）の非公開フィールド（コントロール）
        /// </summary>
        internal static T Control<T>(object form, string name)
        {
            // The cast throws InvalidCastException if the field holds something other than T.
            return (T)Find(form, type => type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)).GetValue(form);
        }

        /// <summary>
        /// 派生クラスから基底クラスへ順にメンバーを探す
        /// </summary>
        private static TMember Find<TMember>(object form, Func<Type, TMember> get) where TMember : class
        {
            // Each level is searched on its own, because GetMethod and GetField with NonPublic do
            // not return private members declared on a base type; the walk stops at the first type
            // declaring the name.
            Type type = form.GetType();
            // If no type declares the name, BaseType ends at null and the next lookup throws
            // NullReferenceException.
            while (get(type) == null)
            {
                type = type.BaseType;
            }
            return get(type);
        }

        /// <summary>
        /// 公開期間設定画面（GTFSFrm100）：ロードがアクティベーションの確認の後にするように、コンボボックスと一覧を設定する
        /// </summary>
        private static GTFSFrm100 OpenMain()
        {
            var frm = new GTFSFrm100();
            // new object[] { null } passes one null argument; a bare null would be taken as the
            // whole params array.
            Call(frm, "SetRepresentationAgencyComboBox", new object[] { null });
            Call(frm, "SetAgencyComboBox", new object[] { null });
            Call(frm, "GetTimeTables");
            return frm;
        }

        /// <summary>
        /// ボタンのハンドラーを呼び、開いた画面には answer で答える（メッセージボックスは「はい」「OK」）
        /// </summary>
        private static List<string> Press(Form frm, string handler, Action<Form> answer)
        {
            // Returns the message boxes answered during the handler as title:text, in the order
            // they opened.
            return RouteEditorJobTests.AsUser(() => Call(frm, handler, frm, EventArgs.Empty), answer);
        }

        /// <summary>
        /// 画面の入力欄に値を入れて、ボタンを後で押す（押した先のモーダルの間もタイマーが動くように）
        /// </summary>
        private static void Enter(Form f, string button, params (string name, string text)[] inputs)
        {
            foreach (var (name, text) in inputs)
            {
                // Setting Text through the base Control works for text boxes and combo boxes
                // alike.
                Control<Control>(f, name).Text = text;
            }
            // The press is only queued, so the timer tick that is answering returns before the
            // button's handler, which may open another modal, starts.
            RouteEditorJobTests.Click(f, button);
        }

        /// <summary>
        /// 事業者登録画面（GTFSFrm010）：法人番号、事業者名、URLを入れてボタンを押す
        /// </summary>
        private static void Agency(Form f, string agencyId, string name, string button)
        {
            // Every agency gets the same URL; only the ID and name vary.
            Enter(f, button, ("txtAgencyId", agencyId), ("txtAgencyName", name), ("txtAgencyURL", "http://example.jp"));
        }

        /// <summary>
        /// 公開期間（GTFSFrm102・GTFSFrm104）：改正日と公開期間を入れてボタンを押す
        /// </summary>
        private static void Period(Form f, string button, string feedVersion, DateTime start, DateTime end)
        {
            // The dates are set before Enter queues the button, so they are in place when the
            // press runs.
            Control<DateTimePicker>(f, "dtpStartDate").Value = start;
            Control<DateTimePicker>(f, "dtpEndDate").Value = end;
            Enter(f, button, ("txtFeedVersion", feedVersion));
        }

        [Fact]
        public void AgencyDetails_SavedOnAddAndOnALaterEdit()
        {
            using (var frm = OpenMain())
            {
                // 詳細なしで登録した事業者A1、その下に詳細設定から登録した事業者A2
                Press(frm, "BtnAddAgency_Click", f => Agency(f, "A1", "テストバス", "btnRegist"));
                // One callback serves both dialogs by type: btnDetail on GTFSFrm010 opens the
                // detail form, which the same timer answers as a nested modal.
                Press(frm, "BtnAddAgency_Click", f =>
                {
                    if (f is GTFSFrm010) Agency(f, "A2", "子会社", "btnDetail");
                    else Enter(f, "btnRegist", ("txtOfficialName", "子会社株式会社"));
                });
                // A1を選んで設定 → 詳細設定
                Control<ComboBox>(frm, "cmbAgency").SelectedValue = "A1";
                // Editing A1 goes straight to btnDetail, and the detail form saves the official
                // name and zip code, so both messages come from this edit.
                Assert.Equal(new[] { "確認:更新します。\nよろしいですか？", "情報:更新しました。" }, Press(frm, "BtnAgency_Click", f =>
                {
                    if (f is GTFSFrm010) Enter(f, "btnDetail");
                    else Enter(f, "btnRegist", ("txtOfficialName", "テストバス株式会社"), ("txtZipNumber", "1000001"));
                }));
            }
            using (var conn = new BaseConnection())
            {
                // A1 represents itself, and A2 ended up under A1 without the representative combo
                // being set.
                Assert.Equal(new[] { "A1:A1", "A2:A1" }, new TAgencyAccess(conn).Select().Select(a => a.AgencyId + ":" + a.RepresentationId).OrderBy(a => a));
                // A2's detail was saved when it was added, with no zip code; A1's on the later
                // edit.
                Assert.Equal(new[] { "A1:テストバス株式会社:1000001", "A2:子会社株式会社:" },
                    new TAgencyJpAccess(conn).Select().Select(a => $"{a.AgencyId}:{a.AgencyOfficialName}:{a.AgencyZipNumber}").OrderBy(a => a));
            }
        }

        [Fact]
        public void Period_AddedUnderTheRepresentativeEditedCopiedAndDeleted()
        {
            // 公開中の期間と、その後の期間
            var start = DateTime.Today.AddDays(-10);
            // Starting ten days back makes the first period current, which brings up the "公開中"
            // confirmations below.
            var end = start.AddMonths(4);
            // next is two days after end, so the copy does not overlap the first period even
            // before that period is shortened by a day.
            var next = end.AddDays(2);
            using (var frm = OpenMain())
            {
                var grid = Control<DataGridView>(frm, "dgvTimeTable");
                // Equals is called on the expected string, so a cell holding null is simply not a
                // match.
                bool Selected(string feedVersion) => grid.SelectedRows.Cast<DataGridViewRow>().Any(r => feedVersion.Equals(r.Cells["colFeedVersion"].Value));
                Press(frm, "BtnAddAgency_Click", f => Agency(f, "A1", "テストバス", "btnRegist"));
                Press(frm, "BtnAddAgency_Click", f => Agency(f, "A2", "子会社", "btnRegist"));

                // 事業者A2を選んで新規：代表事業者A1の公開期間になり、一覧で選ばれる
                Control<ComboBox>(frm, "cmbAgency").SelectedValue = "A2";
                // The period is added while A2 is selected in the agency combo.
                Press(frm, "BtnAdd_Click", f => Period(f, "btnSave", "2026冬", start, end));
                Assert.True(Selected("2026冬"));

                // 設定で改正日と終了日を変え、複製する
                Press(frm, "BtnEdit_Click", f => Period(f, "btnSave", "2026冬改", start, end.AddDays(-1)));
                Assert.True(Selected("2026冬改"));
                // The copy gets its own feed version and a six-month span starting at next.
                Press(frm, "BtnCopy_Click", f => Period(f, "btnCopy", "2027春", next, next.AddMonths(6)));
                Assert.True(Selected("2027春"));

                // 設定の削除
                grid.Rows.Cast<DataGridViewRow>().ToList().ForEach(r => r.Selected = "2026冬改".Equals(r.Cells["colFeedVersion"].Value));
                // Editing a current period first asks whether to edit it; btnDelete then asks
                // again before deleting, and the three messages must come in this order.
                Assert.Equal(new[] { "確認:選択したダイヤ 2026冬改 は公開中です。\n編集しますか？", "確認:選択したダイヤ 2026冬改 は公開中です。\n削除しますか？", "情報:削除しました。" }, Press(frm, "BtnEdit_Click", f => Enter(f, "btnDelete")));
                // Only the copy is left: deleting the period it was copied from does not remove
                // it.
                Assert.Equal(new object[] { "2027春" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colFeedVersion"].Value));

                // 別の代表事業者B1（新規登録）の最初の公開期間
                Press(frm, "BtnAddAgency_Click", f =>
                {
                    // An empty representative value makes B1 its own representative, as the B1 on
                    // its period shows.
                    Control<ComboBox>(f, "cmbRepresentationAgency").SelectedValue = "";
                    Agency(f, "B1", "別バス", "btnRegist");
                });
                Press(frm, "BtnAdd_Click", f => Period(f, "btnSave", "2026冬B", start, end));
            }
            using (var conn = new BaseConnection())
            {
                var periods = new TTimetableAccess(conn).Select();
                // The period added with A2 selected is stored under the representative A1.
                Assert.Equal(new[] { $"2026冬B:B1:{start:yyyyMMdd}", $"2027春:A1:{next:yyyyMMdd}" }, periods.Select(t => $"{t.FeedVersion}:{t.RepresentationId}:{t.StartDate}").OrderBy(t => t));
                // どの代表事業者も最初の公開期間に既定の運行日（複製は期間を合わせて引き継ぐ）
                foreach (var period in periods)
                {
                    var services = new TCalendarAccess(conn).Select(period.TimetableId.ToString());
                    // Every period, including the copy and B1's first, has the same three default
                    // services.
                    Assert.Equal(new[] { "全日", "土日祝日", "平日" }, services.Select(s => s.ServiceId).OrderBy(s => s));
                    // Each service ends on its own period's end date, which for the copy is next
                    // plus six months.
                    Assert.All(services, s => Assert.Equal(period.EndDate, s.EndDate));
                }
            }
        }
    }
}
