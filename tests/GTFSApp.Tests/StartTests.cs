/*
 * Drives the real application start-up end to end and checks the 30-day trial. Start runs
 * Program.Main on its own STA thread, and a WinForms timer on that thread looks every 300 ms for
 * the newest visible form. Each form is handled once: RouteEditorJobTests.AnswerMessage gets the
 * first try, and any form it doesn't handle goes to the test's answer callback. The test runs a
 * first start from an empty database, then backdates the first boot date and starts again. The
 * messages list and the answered set are shared by the timer handler and the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Forms;
using GTFSApp.Utility;
using Xunit;

namespace GTFSApp.Tests
{
    /// <summary>
    /// 起動（Program.Main）：アクティベーション画面をキャンセルし、初回は最初の事業者を登録して一覧を表示する。試用期間後は終了する
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// Program.Main を別のスレッドで起動し、ユーザーとして開いた画面に順に answer で答える（ボタンは後で押し、モーダルの間もタイマーが動くようにする）。
        /// メッセージボックスは「OK」「はい」で閉じてその表題と本文を返す。30秒たっても終わらなければ「（終了しない）」を加える
        /// </summary>
        private static List<string> Start(Action<Form> answer)
        {
            // Filled on the program thread and read by the caller only after Join has returned or
            // timed out.
            var messages = new List<string>();
            var program = new Thread(() =>
            {
                // Without this set the timer would act on the same still-open form at every tick.
                var answered = new HashSet<Form>();
                var user = new Timer { Interval = 300 };
                user.Tick += (s, e) =>
                {
                    // The last visible open form is taken as the topmost one, such as a message
                    // box opened over the main form.
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (form != null && answered.Add(form) && !RouteEditorJobTests.AnswerMessage(form, messages))
                    {
                        answer(form);
                    }
                };
                user.Start();
                // Main is non-public, so it is found by reflection and invoked with no arguments.
                // It blocks this thread while it runs, and the timer, created on this same thread,
                // keeps ticking there, including during modal forms.
                typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                user.Dispose();
            });
            // A background thread lets the test process end even if Main never returns after the
            // 30000 ms wait.
            program.IsBackground = true;
            // Windows Forms needs a single-threaded apartment on the thread that shows the forms.
            program.SetApartmentState(ApartmentState.STA);
            program.Start();
            if (!program.Join(30000))
            {
                messages.Add("（終了しない）");
            }
            return messages;
        }

        [Fact]
        public void FirstStart_CopiesTheDbRegistersTheAgencyAndListsItsPeriods_TrialEndExits()
        {
            // Deleting the database file makes this a first start, so the test can check that Main
            // creates it again; the current directory is set to the build output so relative paths
            // resolve.
            Directory.CreateDirectory(Const.LOCAL_APP_PAHT);
            File.Delete(Const.DB_FILE_PAHT);
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            bool activationShown = false;
            // Stays -1 if the main form is never reached, so the final assertion fails clearly.
            int listed = -1;
            var messages = Start(form =>
            {
                if (form is GTFSFrm400)
                {
                    activationShown = true;
                    PeriodJobTests.Control<Button>(form, "buttonCancel").PerformClick();
                }
                else if (form is GTFSFrm010)
                {
                    PeriodJobTests.Control<TextBox>(form, "txtAgencyName").Text = "テストバス";
                    PeriodJobTests.Control<TextBox>(form, "txtAgencyId").Text = "1234567890123";
                    PeriodJobTests.Control<TextBox>(form, "txtAgencyURL").Text = "http://example.jp";
                    // BeginInvoke defers the click until the tick handler has returned; forms the
                    // click opens are then picked up by later ticks.
                    form.BeginInvoke((Action)PeriodJobTests.Control<Button>(form, "btnRegist").PerformClick);
                }
                else if (form is GTFSFrm020)
                {
                    form.Close();
                }
                else if (form is GTFSFrm100 main)
                {
                    using (var conn = new BaseConnection())
                    {
                        // Adds period 20261201001 for the agency just registered; GetTimeTables
                        // then reloads the grid, so listed becomes 1 only if that row is shown.
                        new TTimetableAccess(conn).Insert(new TTimetable(20261201001m, "2026冬", "1234567890123", "20261201", "20270331"));
                    }
                    PeriodJobTests.Call(main, "GetTimeTables");
                    listed = PeriodJobTests.Control<DataGridView>(main, "dgvTimeTable").Rows.Count;
                    main.Close();
                }
            });

            // 試用期間は初回起動から30日
            Assert.Equal("情報:アクティベーションを実施してください。\n試用期間の終了まで残り29日です。", messages[0]);
            Assert.True(activationShown);
            Assert.True(File.Exists(Const.DB_FILE_PAHT));
            Assert.False(Utils.IsActivated());
            Assert.Equal("1234567890123", Utils.GetRegisteredAgencyId());
            Assert.Equal(1, listed);

            // 試用期間が過ぎると、キャンセルの後に知らせて何も表示せずに終了する
            Utils.RegisterFirstBootDate(DateTime.Now.AddDays(-40));
            // 40 days back is past the 30-day trial, so the second start should show only the
            // activation form and then exit.
            var shown = new List<Form>();
            messages = Start(form =>
            {
                shown.Add(form);
                if (form is GTFSFrm400)
                {
                    PeriodJobTests.Control<Button>(form, "buttonCancel").PerformClick();
                }
            });
            Assert.Equal(new[] { "情報:試用期間が終了しました。\nアクティベーションを実施してください。" }, messages);
            // Single proves that no other form, such as the main one, appeared after the
            // activation form was cancelled.
            Assert.IsType<GTFSFrm400>(shown.Single());
        }
    }
}
