/*
 * Lets the user pick one pillar of a timetable. On load it fetches the timetable's pillars through
 * GTFSAccess191, optionally narrows them by stop name, and adds one grid row per pillar in list
 * order. The OK button, also reached by double-clicking a row, maps the selected row index back
 * into that list, stores the pillar in SelectedPillar and closes with OK. The cancel button closes
 * with Cancel through its designer setting.
 */
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DTO;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    /// <summary>
    /// 標柱選択画面
    /// </summary>
    public partial class PillarSelectForm : BaseForm
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 時刻表ID
        /// </summary>
        private readonly decimal timetableId;

        /// <summary>
        /// 絞り込む停留所名（nullまたは空は全件）
        /// </summary>
        private readonly string stopName;

        /// <summary>
        /// 一覧の標柱
        /// </summary>
        private List<Pillar> pillars = new List<Pillar>();

        /// <summary>
        /// 選択された標柱
        /// </summary>
        public Pillar SelectedPillar { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="stopName">停留所名</param>
        public PillarSelectForm(decimal timetableId, string stopName)
        {
            InitializeComponent();
            this.timetableId = timetableId;
            this.stopName = stopName;
            logger.Info($"パラメータ（timetableId:{timetableId}, stopName:{stopName}）");
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PillarSelectForm_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                using (BaseConnection conn = new BaseConnection())
                {
                    // The decimal ID is passed as text, so 12 becomes "12".
                    pillars = new GTFSAccess191(conn).GetPillar(timetableId.ToString());
                }

                //停留所名の指定があれば、標柱名か親停留所名にその名前を含む標柱に絞る
                if (!string.IsNullOrEmpty(stopName))
                {
                    // The match is a substring test on either name: with stopName "Central", a
                    // pillar named "North gate" whose parent is "Central Park" is kept.
                    pillars = pillars.Where(p => p.StopName.Contains(stopName) || p.ParentStationName.Contains(stopName)).ToList();
                }

                // Rows are added in the same order as pillars, which BtnOK_Click relies on to turn
                // a row index into a list index.
                foreach (Pillar pillar in pillars)
                {
                    dgvPillars.Rows.Add(pillar.StopId, pillar.ParentStationName, pillar.StopName);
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
                // MultiSelect is off, so there is at most one selected row, and none is selected
                // when the list is empty.
                if (dgvPillars.SelectedRows.Count == 0)
                {
                    ShowError(string.Format("{0}を選択してください。", "標柱"));
                    return;
                }
                // Selecting the third row gives index 2 and so pillars[2].
                SelectedPillar = pillars[dgvPillars.SelectedRows[0].Index];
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
        /// 一覧ダブルクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvPillars_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                logger.Info("START");
                // A double-click on the column header reports row index -1 and is ignored.
                if (e.RowIndex >= 0)
                {
                    // BtnOK_Click does not use these arguments and reads the current selection
                    // instead.
                    BtnOK_Click(sender, e);
                }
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
