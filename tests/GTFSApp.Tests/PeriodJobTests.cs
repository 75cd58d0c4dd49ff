using System;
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
    /// 事業者登録（GTFSFrm010）、公開期間の新規作成（GTFSFrm102）と複製（GTFSFrm104）
    /// </summary>
    public class PeriodJobTests
    {
        public PeriodJobTests()
        {
            TestDb.Reset();
        }

        /// <summary>
        /// フォーム（または基底クラス）の非公開メソッドを呼ぶ（確認ダイアログの下の処理）
        /// </summary>
        internal static object Call(object form, string method, params object[] args)
        {
            return Find(form, type => type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)).Invoke(form, args);
        }

        /// <summary>
        /// フォーム（または基底クラス）の非公開フィールド（コントロール）
        /// </summary>
        internal static T Control<T>(object form, string name)
        {
            return (T)Find(form, type => type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)).GetValue(form);
        }

        /// <summary>
        /// 派生クラスから基底クラスへ順にメンバーを探す
        /// </summary>
        private static TMember Find<TMember>(object form, Func<Type, TMember> get) where TMember : class
        {
            Type type = form.GetType();
            while (get(type) == null)
            {
                type = type.BaseType;
            }
            return get(type);
        }

        [Fact]
        public void PeriodCreateAndCopy_CarryTheServicesToTheNewPeriod()
        {
            decimal created;
            using (var frm = new GTFSFrm102("A1"))
            {
                Control<TextBox>(frm, "txtFeedVersion").Text = "2026冬";
                created = (decimal)Call(frm, "InsertTimetable", "20261201", "20270331");
            }
            decimal copied;
            using (var frm = new GTFSFrm104(created))
            {
                Call(frm, "GTFSFrm104_Load", frm, EventArgs.Empty);
                Control<TextBox>(frm, "txtFeedVersion").Text = "2027春";
                Control<DateTimePicker>(frm, "dtpStartDate").Value = new DateTime(2027, 4, 1);
                Control<DateTimePicker>(frm, "dtpEndDate").Value = new DateTime(2027, 9, 30);
                copied = (decimal)Call(frm, "Copy");
            }
            using (var conn = new BaseConnection())
            {
                var period = new TTimetableAccess(conn).Select(copied.ToString()).Single();
                Assert.Equal("A1", period.RepresentationId);
                Assert.Equal("20270401", period.StartDate);
                var services = new TCalendarAccess(conn).Select(copied.ToString());
                Assert.Equal(new[] { "全日", "土日祝日", "平日" }, services.Select(s => s.ServiceId).OrderBy(s => s));
                Assert.All(services, s => Assert.Equal("20270930", s.EndDate));
            }
        }
    }
}
