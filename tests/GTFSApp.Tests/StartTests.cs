using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Forms;
using GTFSApp.Utility;
using Xunit;

namespace GTFSApp.Tests
{
    /// <summary>
    /// 初回起動（Program.Main）：アクティベーション画面をキャンセルし、最初の事業者を登録して一覧を表示する
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void FirstStart_CopiesTheDbRegistersTheAgencyAndListsItsPeriods()
        {
            Directory.CreateDirectory(Const.LOCAL_APP_PAHT);
            File.Delete(Const.DB_FILE_PAHT);
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            bool activationShown = false, agencyEntered = false;
            int listed = -1;

            // ユーザーの操作：開いた画面に順に答える（ボタンは後で押し、モーダルの間もタイマーが動くようにする）
            var user = new Timer { Interval = 300 };
            user.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (form is GTFSFrm400)
                {
                    activationShown = true;
                    PeriodJobTests.Control<Button>(form, "buttonCancel").PerformClick();
                }
                else if (form is GTFSFrm010 && !agencyEntered)
                {
                    agencyEntered = true;
                    PeriodJobTests.Control<TextBox>(form, "txtAgencyName").Text = "テストバス";
                    PeriodJobTests.Control<TextBox>(form, "txtAgencyId").Text = "1234567890123";
                    PeriodJobTests.Control<TextBox>(form, "txtAgencyURL").Text = "http://example.jp";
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
                        new TTimetableAccess(conn).Insert(new TTimetable(20261201001m, "2026冬", "1234567890123", "20261201", "20270331"));
                    }
                    PeriodJobTests.Call(main, "GetTimeTables");
                    listed = PeriodJobTests.Control<DataGridView>(main, "dgvTimeTable").Rows.Count;
                    user.Stop();
                    main.Close();
                }
                else if (form != null && form.AcceptButton != null)
                {
                    // メッセージボックス：OK / はい
                    ((Button)form.AcceptButton).PerformClick();
                }
            };
            user.Start();
            typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

            Assert.True(activationShown);
            Assert.True(File.Exists(Const.DB_FILE_PAHT));
            Assert.False(Utils.IsActivated());
            Assert.False(GTFSFrm100.IsFirstBoot());
            Assert.Equal("1234567890123", Utils.GetRegisteredAgencyId());
            Assert.Equal(1, listed);
        }
    }
}
