/*
 * Lists the routes that pass through one stop in one timetable and opens the selected route's stop
 * pattern for editing. The constructor stores the timetable, agency and stop IDs. The load handler
 * fills the grid through SetRouteList. The edit button or a row double-click looks up the pattern
 * ID and opens RoutePatternForm as a modal dialog. Each database call opens its own BaseConnection
 * and disposes it straight away. Every handler logs exceptions and shows their message instead of
 * letting them escape.
 */
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DTO;
using log4net;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    /// <summary>
    /// 停留所使用経路一覧画面
    /// </summary>
    public partial class StopRouteUseForm : BaseForm
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 時刻表ID
        /// </summary>
        private readonly decimal timetableId;

        /// <summary>
        /// 事業者ID
        /// </summary>
        private readonly string agencyId;

        /// <summary>
        /// 標柱ID
        /// </summary>
        private readonly string stopId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="agencyId">事業者ID</param>
        /// <param name="stopId">標柱ID</param>
        /// <param name="stopName">標柱名</param>
        public StopRouteUseForm(decimal timetableId, string agencyId, string stopId, string stopName)
        {
            InitializeComponent();
            this.timetableId = timetableId;
            this.agencyId = agencyId;
            this.stopId = stopId;
            lblStop.Text = string.Format("{0}：{1}", stopId, stopName);
            logger.Info($"パラメータ（timetableId:{timetableId}, agencyId:{agencyId}, stopId:{stopId}, stopName:{stopName}）");
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopRouteUseForm_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                SetRouteList();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 標柱を使用する経路の一覧を表示
        /// </summary>
        private void SetRouteList()
        {
            // Cleared first so that the reload after a successful edit replaces the rows instead
            // of appending duplicates.
            dgvRoutes.Rows.Clear();
            using (BaseConnection conn = new BaseConnection())
            {
                // The connection stays open for the whole enumeration and is disposed when the
                // loop ends.
                foreach (StopRouteDto route in new GTFSAccess182(conn).SelectUseRoute(timetableId, stopId))
                {
                    // Values fill the cells in column order, so this order must match the grid's
                    // columns: route ID, short name, long name.
                    dgvRoutes.Rows.Add(route.RouteId, route.RouteShortName, route.RouteLongName);
                }
            }
        }

        /// <summary>
        /// 停車パターン編集ボタンクリック：選択した経路の停車パターンを経路時刻表作成画面で開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // With nothing selected, a message is shown and the method returns before any
                // database access.
                if (dgvRoutes.SelectedRows.Count == 0)
                {
                    ShowError(string.Format("{0}を選択してください。", "経路"));
                    return;
                }
                // The ID is read by the column's name rather than its index, so reordering the
                // columns does not change which cell is used.
                string routeId = dgvRoutes.SelectedRows[0].Cells[colRouteId.Name].Value.ToString();
                string jpPatternId;
                using (BaseConnection conn = new BaseConnection())
                {
                    // The pattern ID is looked up from the timetable, stop and route together, and
                    // this connection is disposed before the dialog opens.
                    jpPatternId = new GTFSAccess182(conn).SelectJpPatternId(timetableId, stopId, routeId);
                }

                using (RoutePatternForm frm198 = new RoutePatternForm(timetableId, agencyId, routeId, string.Empty, jpPatternId, "EDIT_PETTERN_JP"))
                {
                    // Only an OK result reloads the list; cancelling leaves the grid as it was.
                    if (frm198.ShowDialog() == DialogResult.OK)
                    {
                        SetRouteList();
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
        /// 一覧ダブルクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvRoutes_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                logger.Info("START");
                // A double-click on the column header has RowIndex -1 and is ignored.
                if (e.RowIndex >= 0)
                {
                    // The edit handler ignores its arguments, acts on the selected row and catches
                    // its own exceptions.
                    BtnEdit_Click(sender, e);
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
