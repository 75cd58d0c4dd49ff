using GTFSApp.Base;
using GTFSApp.DAO;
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
    /// 運行日選択画面（運行日追加）
    /// </summary>
    public partial class ServiceSelectForm : BaseForm
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 時刻表ID
        /// </summary>
        private readonly decimal timetableId;

        /// <summary>
        /// 表示中の運行日（一覧から除く）
        /// </summary>
        private readonly List<string> headsigns;

        /// <summary>
        /// 選択された運行日ID
        /// </summary>
        public string SelectServiceId { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="headsigns">表示中の運行日タブの文字列</param>
        public ServiceSelectForm(decimal timetableId, List<string> headsigns)
        {
            InitializeComponent();
            this.timetableId = timetableId;
            this.headsigns = headsigns;
            logger.Info($"パラメータ（timetableId:{timetableId}, headsigns:{string.Join(",", headsigns)}）");
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServiceSelectForm_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                using (BaseConnection conn = new BaseConnection())
                {
                    foreach (Calendars calendar in new GTFSAccess150(conn).GetCalendarList(timetableId, headsigns))
                    {
                        dgvServices.Rows.Add(calendar.ServiceId, calendar.StartDate.ToDisplayDate(), calendar.EndDate.ToDisplayDate());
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
        /// OKボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                if (dgvServices.SelectedRows.Count == 0)
                {
                    ShowError(string.Format("{0}を選択してください。", "運行日"));
                    return;
                }
                SelectServiceId = dgvServices.SelectedRows[0].Cells[colServiceId.Name].Value.ToString();
                DialogResult = DialogResult.OK;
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
