/*
 * A modal dialog lists a timetable's service-day calendars, leaving out the given IDs, and hands
 * back the one the user picks. The grid is filled once on load with GTFSFrm150.CalendarRow, whose
 * ten values match the ten designer columns in order. After ShowDialog returns OK the chosen ID is
 * in SelectServiceId, which stays null after Cancel.
 */
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    /// <summary>
    /// GTFSFrm151 運行日選択（時刻表作成・復路作成・時刻表複製の前）
    /// </summary>
    /// <seealso cref="GTFSApp.Base.BaseForm" />
    public partial class GTFSFrm151 : BaseForm
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 時刻表ID
        /// </summary>
        private readonly decimal timetableId;

        /// <summary>
        /// 一覧から除く運行日（表示中の運行日タブ）
        /// </summary>
        private readonly List<string> serviceIds;

        /// <summary>
        /// 選択した運行日ID（OKで閉じたときに設定）
        /// </summary>
        public string SelectServiceId { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="direction">方向（呼び出し元はnullを渡す）</param>
        /// <param name="serviceIds">一覧から除く運行日</param>
        public GTFSFrm151(decimal timetableId, GTFSEnums.DirectionId? direction, List<string> serviceIds = null)
        {
            InitializeComponent();
            this.timetableId = timetableId;
            // Kept as given, possibly null, and used only to filter the list on load; the
            // direction argument is logged but not kept.
            this.serviceIds = serviceIds;
            logger.Info($"パラメータ（timetableId:{timetableId}, direction:{direction}）");
        }

        /// <summary>
        /// 画面ロード：公開期間の運行日を一覧に表示する
        /// </summary>
        private void GTFSFrm151_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                using (BaseConnection conn = new BaseConnection())
                {
                    // No Rows.Clear is needed because the list is loaded only once, when the form
                    // opens.
                    foreach (var c in new GTFSAccess150(conn).GetCalendarList(timetableId, serviceIds))
                    {
                        this.dgvCalendar.Rows.Add(GTFSFrm150.CalendarRow(c).ToArray());
                    }
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// OKボタンクリック：選択した運行日を返して閉じる
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                if (this.dgvCalendar.SelectedRows.Count == 0)
                {
                    ShowError("運行日を選択してください。");
                    return;
                }

                // The ID is stored before DialogResult is set, because setting DialogResult closes
                // the modal dialog; this way the ID is in place when ShowDialog returns.
                this.SelectServiceId = this.dgvCalendar.SelectedRows[0].Cells[colServiceId.Index].Value.ToString();
                DialogResult = DialogResult.OK;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Setting DialogResult closes the dialog and leaves SelectServiceId unset.
                DialogResult = DialogResult.Cancel;
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }
    }
}
