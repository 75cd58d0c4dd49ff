/*
 * Lists the service-day calendars of one timetable in a grid and lets the user add, edit or delete
 * them. Adding and editing go through a modal registration dialog, and deleting goes through a
 * transaction; each successful change ends in Reload, which rebuilds the grid from the database.
 * The timetable ID given to the constructor is the only shared state and scopes every query and
 * delete. GTFSFrm151 also uses the row layout built by CalendarRow, so both grids depend on the
 * same value order.
 */
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DAO.Table;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    /// <summary>
    /// GTFSFrm150 運行日設定
    /// </summary>
    /// <seealso cref="GTFSApp.Base.BaseForm" />
    public partial class GTFSFrm150 : BaseForm
    {
        /// <summary>
        /// Logger named after the declaring form type; each handler logs START and END around its
        /// work.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 時刻表ID
        /// </summary>
        private readonly decimal timetableId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        public GTFSFrm150(decimal timetableId)
        {
            InitializeComponent();
            this.timetableId = timetableId;
            logger.Info($"パラメータ（timetableId:{timetableId}）");
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        private void GTFSFrm150_Load(object sender, EventArgs e)
        {
            // Load errors, including database failures inside Reload, are logged and shown as a
            // message instead of leaving the handler, so the form still opens with an empty or
            // partly filled grid.
            try
            {
                logger.Info("START");
                Reload();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 公開期間の運行日を一覧に表示する
        /// </summary>
        private void Reload()
        {
            using (BaseConnection conn = new BaseConnection())
            {
                // Cleared first because Reload runs again after every add, edit and delete;
                // without it the list would be duplicated.
                this.dgvCalendar.Rows.Clear();
                foreach (var c in new GTFSAccess150(conn).GetCalendarList(timetableId))
                {
                    // CalendarRow gives ten values and one more is appended below; the cells are
                    // filled in list order.
                    var row = CalendarRow(c);
                    // 運行停止日・運行適用日があるときだけ値が入る
                    row.Add(string.IsNullOrEmpty(c.ExceptionExists) ? string.Empty : "有");
                    this.dgvCalendar.Rows.Add(row.ToArray());
                }
            }
        }

        /// <summary>
        /// 運行日一覧の1行の値（運行日ID、曜日、開始日、終了日）。
        /// 曜日はServiceDayRegistFormと同じくチェックの有無（bool）で表示する
        /// </summary>
        /// <param name="c">運行日</param>
        internal static List<object> CalendarRow(Calendars c)
        {
            // A weekday cell is true only when the stored flag equals the On value exactly, so any
            // other value, including null, shows unchecked. For example, Monday equal to On and
            // Sunday not gives true in the second cell and false in the eighth. The order (ID,
            // Monday to Sunday, start date, end date) must match the columns of every grid that
            // uses this list.
            string on = GTFSEnums.Service.On.GetValue();
            return new List<object> { c.ServiceId, c.Monday == on, c.Tuesday == on, c.Wednesday == on, c.Thursday == on, c.Friday == on,
                c.Saturday == on, c.Sunday == on, c.StartDate.ToDisplayDate(), c.EndDate.ToDisplayDate() };
        }

        /// <summary>
        /// 新規ボタンクリック
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                OpenServiceDayRegist(Operation.ADD, null);
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 編集ボタンクリック
        /// </summary>
        private void BtnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Checked before SelectedServiceId, which reads SelectedRows[0] and would throw on
                // an empty selection.
                if (this.dgvCalendar.SelectedRows.Count == 0)
                {
                    ShowError("運行日を選択してください。");
                    return;
                }
                OpenServiceDayRegist(Operation.UPDATE, SelectedServiceId());

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 削除ボタンクリック
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                if (this.dgvCalendar.SelectedRows.Count == 0)
                {
                    ShowError("運行日を選択してください。");
                    return;
                }

                string serviceId = SelectedServiceId();
                // Declining leaves the data unchanged and skips the reload.
                if (ShowComfirm($"運行日（{serviceId}）を削除します。\nよろしいですか？") == DialogResult.No)
                {
                    return;
                }

                // DeleteService either deletes and returns an empty list, or deletes nothing and
                // returns the routes that still use this service day.
                var routes = DeleteService(serviceId);
                if (routes.Count > 0)
                {
                    // Only the first route is named; with two or more, the suffix is appended, so
                    // three routes show the first route's ID and name followed by など.
                    var etcStr = routes.Count == 1 ? string.Empty : "など";
                    ShowError($"運行日は経路で使用されているため削除できません。\n({ routes[0].RouteId }:{ routes[0].Name }){ etcStr }");
                    return;
                }
                Reload();

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 閉じるボタンクリック
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                this.Close();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 選択行の運行日ID
        /// </summary>
        private string SelectedServiceId()
        {
            // The cell is found by the ID column's index, not by its position; a null cell value
            // throws here and is caught by the calling handler.
            return this.dgvCalendar.SelectedRows[0].Cells[colServiceId.Index].Value.ToString();
        }

        /// <summary>
        /// 運行日登録画面を開き、登録されたら一覧を再表示する
        /// </summary>
        /// <param name="operation">処理種別</param>
        /// <param name="serviceId">運行日ID（新規はnull）</param>
        private void OpenServiceDayRegist(Operation operation, string serviceId)
        {
            using (ServiceDayRegistForm frm = new ServiceDayRegistForm(operation, timetableId, serviceId))
            {
                // Only an OK result triggers a reload, so cancelling leaves the grid as it was;
                // the using block disposes the dialog either way.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    Reload();
                }
            }
        }

        /// <summary>
        /// 運行日とその運行停止日・運行適用日を削除する。
        /// 経路の便が使っている運行日は削除せず、使っている経路を返す。
        /// </summary>
        /// <param name="serviceId">運行日ID</param>
        /// <returns>運行日を使っている経路（削除したときは空）</returns>
        private List<RouteName> DeleteService(string serviceId)
        {
            using (BaseConnection conn = new BaseConnection())
            {
                // The usage check runs before the transaction starts; if any route uses the
                // service day, nothing is deleted and the routes go straight back to the caller.
                var routes = new GTFSAccess150(conn).GetCalendarRoutes(timetableId, serviceId);
                if (routes.Count > 0)
                {
                    return routes;
                }

                // The three writes share one transaction, so the calendar, its exception dates and
                // the timetable's update date change together or not at all.
                var tran = conn.BeginTransaction();
                try
                {
                    new TCalendarAccess(conn).Delete(timetableId, serviceId);
                    new TCalendarDatesAccess(conn).Delete(new TCalendarDates { TimetableId = timetableId, ServiceId = serviceId });
                    // 公開期間の最終更新年月日更新
                    new TTimetableAccess(conn).UpdateToUpdateDate(timetableId.ToString());
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // On any failure the transaction is rolled back and the exception rethrown;
                    // the delete button handler then logs it again and shows its message.
                    tran.Rollback();
                    logger.Error(ex);
                    throw ex;
                }
                // Reached only after commit, when routes is still the empty list from the check.
                return routes;
            }
        }
    }
}
