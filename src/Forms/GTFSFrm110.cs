/*
 * Lists the routes of one timetable in a grid and acts as the hub from which routes, stop
 * patterns, shapes, fares, stops and service days are created, edited, printed or deleted. On
 * load, one connection fills the timetable caption, the service-day combo and the route grid. The
 * grid is bound through a BindingSource whose filter FilterRouteList rebuilds from the route-name
 * box and the combo. Each dialog that can change data is followed, on an OK result, by Reload,
 * which rebinds everything and reapplies the filter, and usually by SetIndex to restore the
 * selection and scroll position. The fields timetableId and agencyId scope every query, and the
 * dialogs that are opened receive timetableId.
 */
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace GTFSApp.Forms {

    /// <summary>
    /// <para>経路一覧画面クラス。</para>
    /// </summary>
    public partial class GTFSFrm110 : BaseForm {

        #region コンストラクタ

        /// <summary>
        /// <para>コンストラクタ。</para>
        /// <para>画面を生成します。</para>
        /// </summary>
        public GTFSFrm110(decimal timetableId, string agencyId) {
            // The designer controls, including the grid and its columns, exist only after this
            // call, so the grid setting below must follow it.
            InitializeComponent();

            // With Fill, the columns share the grid width by the FillWeight values set in the
            // designer: DirectionName gets 55, TripsCnt 30, and the unset columns the default 100.
            this.dgvRouteList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            // Both values are readonly for the life of the form and are passed to every database
            // query and to the dialogs that need them.
            this.timetableId = timetableId;
            this.agencyId = agencyId;
            logger.Info($"パラメータ（timetableId:{timetableId}）");
        }

        #endregion

        /// <summary> 路線コードカラム名 </summary>
        private const string COL_ROUTE_ID = "RouteId";
        /// <summary> 路線名カラム名 </summary>
        private const string COL_ROUTE_NAME = "RouteName";
        /// <summary> 始業カラム名 </summary>
        private const string COL_START_TIME = "StartTime";
        /// <summary> 描画データ登録カラム名 </summary>
        private const string COL_SHAPE_FLG = "ShapeFlg";
        /// <summary> 運賃登録カラム名 </summary>
        private const string COL_FARE_FLG = "FareFlg";
        /// <summary> 全運賃数カラム名 </summary>
        private const string COL_ALL_FARE_CNT = "AllFareCnt";
        /// <summary> 方面・路線カラム名 </summary>
        private const string COL_JP_PARENT_ROUTE = "JpParentRouteId";
        /// <summary> 停車パターンIDカラム名 </summary>
        private const string COL_JP_PATTERN_ID = "JpPatternId";
        /// <summary> 往復区分カラム名 </summary>
        private const string COL_DIRECTION_ID = "Direction";
        /// <summary> 往復区分カラム名 </summary>
        private const string COL_DIRECTION_NAME = "DirectionName";
        /// <summary> 便行先カラム名 </summary>
        private const string COL_TRIP_HEADSIGN = "TripHeadsign";
        /// <summary> 便数カラム名 </summary>
        private const string COL_TRIPS_CNT = "TripsCnt";
        /// <summary> 描画データカラム名 </summary>
        private const string COL_SHAPES_CNT = "ShapesCnt";
        /// <summary> 運賃カラム名 </summary>
        private const string COL_FARE_CNT = "FareCnt";

        /// <summary>
        /// Written into the DirectionName column by GetRouteList when the Direction value matches
        /// the outward or return enum value; any other value leaves the cell empty.
        /// </summary>
        private const string OUTWARD = "往路";
        private const string RETURN = "復路";

        /// <summary>
        /// Marks for the ShapeFlg and FareFlg columns. VALUE_PN is used only for fares, when some
        /// but not all fares are registered.
        /// </summary>
        private const string VALUE_OK = "〇";
        private const string VALUE_NG = "×";
        private const string VALUE_PN = "△";

        /// <summary>
        /// Filled with {0} as the route name and {1} as the route ID to build the delete
        /// confirmation text.
        /// </summary>
        private const string ROUTE_DELETE_MSG = "「{0}（経路ID:{1}）」";

        /// <summary>
        /// Column of the query result that is copied into RouteName, the column that the grid shows
        /// and the name filter searches.
        /// </summary>
        private const string FIELD_ROUTE_LONG_NAME = "RouteLongName";

        /// <summary>
        /// Mode strings passed as the last argument of RoutePatternForm: EDIT by a double-click,
        /// and the two pattern modes by the stop-pattern create and edit buttons.
        /// </summary>
        private const string EDIT_MODE = "EDIT";
        private const string CREATE_PETTERN_JP_MODE = "CREATE_PETTERN_JP";
        private const string EDIT_PETTERN_JP_MODE = "EDIT_PETTERN_JP";

        /// <summary>
        /// ログ出力
        /// </summary>
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>時刻表情報ID</summary>
        private readonly decimal timetableId;

        /// <summary>事業所ID</summary>
        private readonly string agencyId;

        /// <summary>
        /// Service ID in use by the last filter. It is set only in FilterRouteList, so it stays
        /// empty until the first search or reload, and it is the value the editing dialogs receive.
        /// </summary>
        private string selectServiceId = string.Empty;

        /// <summary>
        /// 画面ロード時イベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void GTFSFrm110_Load(object sender, EventArgs e) {
            // Any failure while loading, including a timetable that cannot be read, is logged and
            // shown as a message, and the form stays open.
            try {
                logger.Info("START");
                // One connection serves the caption, the calendar and the route list, and it is
                // closed when the block ends.
                using (BaseConnection conn = new BaseConnection()) {
                    TTimetableAccess dao = new TTimetableAccess(conn);
                    // Takes the first row of the result. If no row comes back, the index throws
                    // and the catch below reports it.
                    TTimetable dto = dao.Select(timetableId.ToString())[0];
                    // The caption reads as the feed version followed by the start and end dates in
                    // parentheses, each date formatted by DateTimeUtils.ToDisplayDate.
                    this.txtSelectedTimeTable.Text = $"{dto.FeedVersion}（{DateTimeUtils.ToDisplayDate(dto.StartDate)}～{DateTimeUtils.ToDisplayDate(dto.EndDate)}）";
                    // The combo is bound first, with its empty entry selected. The grid then gets
                    // its rows, and the view choice and styles are applied to the bound grid.
                    this.GetCalendar(conn);
                    this.GetRouteList(conn);
                    // Picks the route view or the stop-pattern view from the data just loaded.
                    SelectFirstDataGridView();
                    this.SetDisplayStyle();
                }

                // The tutorial opens automatically unless the tutorialHide setting is true. The
                // help menu item opens it in either case.
                if (!Properties.Settings.Default.tutorialHide) {
                    GTFSFrm020.ShowTutorial(GTFSFrm020.TutorialFile.Frm110);
                }

                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Columns are found by their designer Name, which must equal these constants. A renamed
        /// column makes the lookup return nothing and the style assignment fail.
        /// </summary>
        private void SetDisplayStyle() {
            // 交互に色を変える
            this.dgvRouteList.AlternatingRowsDefaultCellStyle.BackColor = Color.LightBlue;
            // 描画データ/運賃データ/往復区分/便数/始業時間のヘッダー列を中央揃え
            this.dgvRouteList.Columns[COL_SHAPE_FLG].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvRouteList.Columns[COL_FARE_FLG].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvRouteList.Columns[COL_DIRECTION_NAME].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvRouteList.Columns[COL_TRIPS_CNT].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvRouteList.Columns[COL_START_TIME].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

        }

        /// <summary>
        /// Switches to the pattern view as soon as any row has a non-empty JpPatternId, and to the
        /// route view if none does. The column visibility after that comes from
        /// rdoParentRouteId_CheckedChanged, which runs only when the check state of that radio
        /// button actually changes.
        /// </summary>
        private void SelectFirstDataGridView() {

            foreach (DataGridViewRow row in dgvRouteList.Rows) {
                dgvRouteList.Columns[COL_JP_PARENT_ROUTE].Visible = true;
                dgvRouteList.Columns[COL_JP_PATTERN_ID].Visible = false;
                dgvRouteList.Columns[COL_TRIP_HEADSIGN].Visible = false;
                // A DBNull cell converts to an empty string, so a missing pattern ID counts as no
                // pattern.
                if (!string.IsNullOrEmpty(row.Cells[COL_JP_PATTERN_ID].Value.ToString())) {
                    this.rdoParentRouteId.Checked = false;
                    this.rdoPatternId.Checked = true;
                    return;
                }
            }
            this.rdoParentRouteId.Checked = true;
            this.rdoPatternId.Checked = false;
        }

        /// <summary>
        /// 再読み込み
        /// </summary>
        private void Reload() {

            try {
                // Layout is suspended while the combo and grid are rebound, and is resumed in
                // finally even when loading fails.
                dgvRouteList.SuspendLayout();
                // The current service ID is kept because GetCalendar replaces the combo's data
                // source, and that resets the selection.
                string tmpServiceId = this.cmbServiceId.SelectedValue.ToString();
                using (BaseConnection conn = new BaseConnection()) {
                    this.GetCalendar(conn);
                    this.GetRouteList(conn);
                }

                // The earlier service ID is restored only if it still exists. For example, if
                // service "B" was deleted in a dialog, the combo keeps the selection of the
                // freshly bound list.
                if (((BindingList<TCalendar>)this.cmbServiceId.DataSource).Any(c => c.ServiceId == tmpServiceId)) {
                    this.cmbServiceId.SelectedValue = tmpServiceId;
                }

                // GetRouteList binds a new BindingSource with no filter, so the name and service
                // filters are applied again here, which also refreshes selectServiceId.
                this.FilterRouteList();
            } catch (Exception ex) {
                logger.Error(ex);
                // Rethrown so that the calling handler's catch shows the message.
                throw ex;
            } finally {
                dgvRouteList.ResumeLayout();
            }
        }

        /// <summary>運行日情報の取得</summary>
        private void GetCalendar(BaseConnection conn) {
            // Reads all service days of this timetable, passing null as the second criterion.
            TCalendarAccess dao = new TCalendarAccess(conn);
            List<TCalendar> dtoList = dao.Select(timetableId.ToString(), null);

            // The empty entry at index 0 stands for all service days: FilterRouteList adds no
            // service condition when it is selected.
            dtoList.Insert(0, new TCalendar {
                ServiceId = string.Empty
            });

            // DisplayMember and ValueMember are both ServiceId, so SelectedValue is the service ID
            // string itself.
            this.cmbServiceId.DataSource = new BindingList<TCalendar>(dtoList);
            this.cmbServiceId.DisplayMember = "ServiceId";
            this.cmbServiceId.ValueMember = "ServiceId";
        }

        /// <summary>
        /// 一覧情報を取得する
        /// </summary>
        /// <param name="conn">BaseConnection</param>
        private void GetRouteList(BaseConnection conn) {

            GTFSAccess110 dao = new GTFSAccess110(conn);
            DataTable dt = dao.SelectRouteList(this.timetableId, this.agencyId);

            // With automatic columns off, only the designer columns appear, bound by
            // DataPropertyName. Helper columns of the query such as Direction, FareCnt,
            // AllFareCnt, ShapesCnt and RouteLongName stay in the table but are not shown.
            this.dgvRouteList.AutoGenerateColumns = false;

            // These four display columns are added to the table and filled below. A result that
            // already had a column with one of these names would make Add throw.
            dt.Columns.Add(COL_ROUTE_NAME);
            dt.Columns.Add(COL_DIRECTION_NAME);
            dt.Columns.Add(COL_SHAPE_FLG);
            dt.Columns.Add(COL_FARE_FLG);
            foreach (DataRow row in dt.Rows) {

                string direction = "";
                // Direction is compared as text with each enum value's GetValue string.
                if (row[COL_DIRECTION_ID].ToString().Equals(GTFSEnums.DirectionId.Outward.GetValue())) {
                    direction = OUTWARD;
                } else if (row[COL_DIRECTION_ID].ToString().Equals(GTFSEnums.DirectionId.Return.GetValue())) {
                    direction = RETURN;
                }

                // Fare mark, traced: FareCnt 0 gives ×; FareCnt 3 with AllFareCnt 3 gives 〇;
                // FareCnt 2 with AllFareCnt 3 gives △. Both counts must hold integer text for
                // int.Parse.
                string fare = VALUE_NG;

                if (int.Parse(row[COL_FARE_CNT].ToString()) > 0) {
                    fare = VALUE_OK;
                    if (int.Parse(row[COL_FARE_CNT].ToString()) != int.Parse(row[COL_ALL_FARE_CNT].ToString())) {
                        fare = VALUE_PN;
                    }
                }
                // Copies the long name into RouteName, the column that the name filter searches
                // and the grid shows.
                row[COL_ROUTE_NAME] = row[FIELD_ROUTE_LONG_NAME].ToString(); ;

                row[COL_DIRECTION_NAME] = direction;
                // StartTime is overwritten in place with the text from
                // DateTimeUtils.GetDisplayTime.
                row[COL_START_TIME] = DateTimeUtils.GetDisplayTime(row[COL_START_TIME].ToString());
                // 〇 only when TripsCnt is above 0 and equals ShapesCnt. For example, 5 and 5 gives
                // 〇, while 5 and 3, or 0 and 0, give ×. The count comparison uses object Equals,
                // so both values must be of the same type and value. The & operator evaluates both
                // sides, with the same result as && here.
                row[COL_SHAPE_FLG] = (int.Parse(row[COL_TRIPS_CNT].ToString()) > 0 & row[COL_TRIPS_CNT].Equals(row[COL_SHAPES_CNT])) ? VALUE_OK : VALUE_NG;
                row[COL_FARE_FLG] = fare;
            }

            // A new BindingSource with no filter replaces the old one, which is why callers run
            // FilterRouteList again after reloading.
            dgvRouteList.DataSource = new BindingSource() {
                DataSource = dt
            };
        }

        /// <summary>
        /// 経路情報の画面表示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnSearch_Click(object sender, EventArgs e) {
            try {
                logger.Info("START");
                // The filter is applied to the rows already loaded. No database access happens
                // here.
                this.FilterRouteList();
                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 表示する経路情報を絞り込む
        /// </summary>
        private void FilterRouteList() {
            // Before the first bind there is nothing to filter.
            if (dgvRouteList.DataSource == null) {
                return;
            }

            BindingSource bindingSource = (BindingSource)dgvRouteList.DataSource;
            string routeName = this.txtRoute.Text;
            // This is the point where the service ID passed to the editing dialogs is fixed. A
            // combo change without a search or reload does not reach them.
            this.selectServiceId = this.cmbServiceId.SelectedValue.ToString();

            // The filter is rebuilt from scratch each time, so earlier conditions never pile up.
            bindingSource.RemoveFilter();
            string strFilter = string.Empty;

            if (!string.IsNullOrEmpty(routeName)) {
                // A contains-match on RouteName. For example, typing abc gives RouteName LIKE
                // '%abc%'.
                strFilter = $"RouteName LIKE '%{EscapeLikeValue(routeName)}%'";
            }

            if (!string.IsNullOrEmpty(selectServiceId)) {
                if (!string.IsNullOrEmpty(strFilter)) {
                    strFilter += " AND ";
                }

                // The service ID with its trailing comma is matched at the start of the ServiceId
                // column or after a comma, so service "A" matches "A," and "B,A," but not "AB," or
                // "BA,". An empty selection adds no condition and so shows all service days.
                strFilter += $"(ServiceId LIKE '{EscapeLikeValue(selectServiceId + ",")}%' OR ServiceId LIKE '%,{EscapeLikeValue(selectServiceId + ",")}%')";
            }

            // The syntax is that of a DataView RowFilter. An empty string shows all rows.
            bindingSource.Filter = strFilter;
            dgvRouteList.DataSource = bindingSource;
        }

        /// <summary>
        /// フィルタ式のLIKE用に値をエスケープする
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>エスケープ後の値</returns>
        private static string EscapeLikeValue(string value) {
            // Escapes text for a LIKE pattern in a filter expression. The wildcards * and %, and
            // the brackets, are wrapped in [ ] so they match literally, and a quote is doubled to
            // stay inside the string literal. For example, 50%[x]'s becomes 50[%][[]x[]]''s.
            StringBuilder sb = new StringBuilder();
            foreach (char c in value) {
                if (c == '*' || c == '%' || c == '[' || c == ']') {
                    sb.Append('[').Append(c).Append(']');
                } else if (c == '\'') {
                    sb.Append("''");
                } else {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 経路名設定の表示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnEditRouteName_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                if (!CheckSelected()) {
                    return;
                }

                // The selected index and the first visible row are read before the dialog, because
                // Reload rebinds the grid and loses both. SetIndex restores them afterwards.
                int index = dgvRouteList.SelectedRows[0].Index;
                int firstIndex = dgvRouteList.FirstDisplayedScrollingRowIndex;
                string routeId = dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_ID].Value.ToString();
                // The route-name dialog receives the route ID. The list is reloaded only when it
                // returns OK.
                using (GTFSFrm140 frm140 = new GTFSFrm140(this.timetableId, routeId)) {
                    if (frm140.ShowDialog() == DialogResult.OK) {
                        Reload();
                        SetIndex(index, firstIndex);
                    }
                }

                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 運行日設定の表示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnSetCalendar_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                // The dialog result is not checked, and no reload follows this dialog.
                using (GTFSFrm150 frm150 = new GTFSFrm150(this.timetableId)) {
                    frm150.ShowDialog();
                }

                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 時刻表印刷の表示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnPrintTimeTable_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                // IsRegistedTrip also performs the selection check and shows its own message when
                // either check fails.
                if (!this.IsRegistedTrip()) {
                    return;
                }

                _ = dgvRouteList.SelectedRows[0].Index;
                string routeId = dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_ID].Value.ToString();
                // The print dialog receives the timetable and route. No reload follows.
                using (GTFSFrm300 frm300 = new GTFSFrm300(this.timetableId, routeId)) {
                    frm300.ShowDialog();
                }

                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 描画データ設定の表示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnSetShapes_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                if (!CheckSelected()) {
                    return;
                }

                int index = dgvRouteList.SelectedRows[0].Index;
                int firstIndex = dgvRouteList.FirstDisplayedScrollingRowIndex;
                string routeId = dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_ID].Value.ToString();
                // The pattern ID of the row goes with the route ID, so the shape dialog works on
                // that stop pattern.
                string jpPatternId = dgvRouteList.SelectedRows[0].Cells[COL_JP_PATTERN_ID].Value.ToString();

                // RegisteredTrips shows no message itself, so the error text is shown here.
                if (!this.RegisteredTrips(routeId)) {
                    ShowError("便が登録されていません。\n時刻表で便を設定してから再度実施してください。");
                    return;
                }

                using (GTFSFrm200 frm200 = new GTFSFrm200(this.timetableId, routeId, jpPatternId)) {
                    // After OK, the reload refreshes the ShapeFlg mark of the row.
                    if (frm200.ShowDialog() == DialogResult.OK) {
                        Reload();
                        SetIndex(index, firstIndex);
                    }
                }

                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnEnd_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");
                // Closing the form ends the work on this timetable.
                this.Close();
                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>経路のチェック</summary>
        /// <returns>true：選択、false：未選択</returns>
        private bool CheckSelected() {
            // The grid has MultiSelect off and full-row selection, so at most one row is selected.
            // The callers rely on this and read SelectedRows[0].
            if (dgvRouteList.SelectedRows.Count == 0) {
                ShowError($"{"経路"}を選択してください。");
                return false;
            }
            return true;
        }

        /// <summary>運行日の登録済みチェック</summary>
        /// <returns>true：登録あり、false：登録なし</returns>
        private bool CheckServiceRegisted() {
            // The calendar table is queried directly, since the combo always holds the added empty
            // entry and its count would never be zero.
            using (var conn = new BaseConnection()) {

                TCalendarAccess dao = new TCalendarAccess(conn);
                if (dao.Select(this.timetableId.ToString(), null).Count == 0) {
                    ShowError("運行日が設定されていません。\n運行日を設定してから再度実施してください。");
                    return false;
                }

                return true;
            }
        }

        /// <summary>停車時刻情報の登録済みチェック</summary>
        /// <returns>true：登録あり、false：登録なし</returns>
        private bool IsRegistedTrip() {
            // Unlike RegisteredTrips, this check covers the selection as well, tests stop times
            // through GTFSAccess110, and shows its own message.
            if (!CheckSelected()) {
                return false;
            }
            string routeId = dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_ID].Value.ToString();

            using (var conn = new BaseConnection()) {

                GTFSAccess110 dao = new GTFSAccess110(conn);
                if (!dao.IsRegistedStopTimes(this.timetableId.ToString(), routeId)) {
                    ShowError($"便が登録されていません。\n時刻表で便を設定してから再度実施してください。");
                    return false;
                }

                return true;
            }
        }
        /// <summary>便の登録済みチェック</summary>
        /// <returns>true：登録あり、false：登録なし</returns>
        private bool RegisteredTrips(string routeId) {

            // Checks the trips table for this route only, and leaves any message to the caller.
            using (var conn = new BaseConnection()) {

                TTripsAccess dao = new TTripsAccess(conn);
                if (dao.SelectForRouteId(this.timetableId.ToString(), routeId).Count == 0) {
                    return false;
                }
                return true;
            }
        }

        /// <summary>表示切替時の処理</summary>
        /// <param name="index">選択Index</param>
        /// <param name="firstIndex">表示中の先頭Index</param>
        private void SetIndex(int index, int firstIndex) {
            // 画面を同じ状態で再表示
            // 選択インデックスだけ戻しても表示位置がずれるため、先頭Indexも戻しています。
            // 数百件とか表示するケースも考え、こっちの方法で。
            if (dgvRouteList.Rows.Count > 0) {
                // The index is clamped to the last row. For example, with 10 rows and a saved
                // index of 12, row 9 is selected. This happens when rows disappear after a reload
                // or a filter.
                if (dgvRouteList.Rows.Count <= index) {
                    index = dgvRouteList.Rows.Count - 1;
                }
                dgvRouteList.Rows[index].Selected = true;
                // The scroll position is restored after the selection, so the saved first visible
                // row is the one that stays at the top.
                dgvRouteList.FirstDisplayedScrollingRowIndex = firstIndex;
            }
        }

        /// <summary>
        /// 経路削除を実施する
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnDeleteRoute_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                if (!CheckSelected()) {
                    return;
                }

                string routeId = dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_ID].Value.ToString();
                // The name comes from the computed RouteName column and is used only in the
                // confirmation text.
                string routeName = dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_NAME].Value.ToString();
                string jpPatternId = dgvRouteList.SelectedRows[0].Cells[COL_JP_PATTERN_ID].Value.ToString();
                // For example, the name Central and the ID R1 give 「Central（経路ID:R1）」 before the
                // question.
                string message = string.Format(ROUTE_DELETE_MSG, routeName, routeId);
                if (ShowComfirm($"{message}を削除します。\nよろしいですか？") != DialogResult.Yes) {
                    return;
                }

                // The deletion is followed by a reload. The selection is not restored, since the
                // row may no longer exist.
                DeleteRoute(this.timetableId, routeId, jpPatternId);
                Reload();
                ShowInfo("削除しました。");
                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 経路削除を実施する
        /// </summary>
        /// <param name="timetableId">時刻表情報ID</param>
        /// <param name="routeId">経路ID</param>
        /// <param name="jpPatternId">停車パターンID</param>
        private void DeleteRoute(decimal timetableId, string routeId, string jpPatternId) {

            // All the deletions share one connection and one transaction, so they either all
            // commit or all roll back.
            using (var conn = new BaseConnection()) {

                var trans = conn.BeginTransaction();

                try {

                    GTFSAccess190 dao = new GTFSAccess190(conn);
                    // The shape ID is read first, while the route's trips and stop times are still
                    // present.
                    string shapeId = dao.GetShapesIdForRouteId(timetableId.ToString(), routeId, jpPatternId);
                    // Shapesを削除を実施します
                    if (!string.IsNullOrEmpty(shapeId)) {
                        // An empty or null shape ID skips the shape deletion. The rest still runs.
                        TShapesAccess daoShapes = new TShapesAccess(conn);
                        TShapes dtoShapes = new TShapes {
                            TimetableId = timetableId,
                            ShapeId = shapeId
                        };
                        // The row to delete is identified by the timetable and shape ID.
                        daoShapes.Delete(dtoShapes);
                    }

                    // StopTimeを削除を実施します
                    dao.DeleteStopTimesForRouteId(timetableId.ToString(), routeId, jpPatternId);

                    // Tripを削除を実施します
                    dao.DeleteTripForRouteId(timetableId.ToString(), routeId, jpPatternId);

                    // 停留所パターンを削除を実施します
                    TPatternJpAccess daoPattern = new TPatternJpAccess(conn);
                    // Only the selected stop pattern is removed. Fares and the route row below are
                    // removed only when no trip of the route is left.
                    daoPattern.Delete(timetableId.ToString(), jpPatternId);

                    // Once the trips of this pattern are gone, a count of zero means the route has
                    // no other pattern left. For example, with patterns P1 and P2, deleting P1
                    // keeps the route, and deleting P2 afterwards removes it.
                    if (new TTripsAccess(conn).SelectForRouteId(timetableId.ToString(), routeId).Count == 0) {
                        TFareAttributesAccess daoFareAttributes = new TFareAttributesAccess(conn);
                        // The route's fares are collected before its fare rules are deleted.
                        List<TFareAttributes> dtoFareAttributesList = daoFareAttributes.SelectByTimeTableIdAndRouteId(timetableId.ToString(), routeId);
                        TFareRulesAccess daoFareRules = new TFareRulesAccess(conn);
                        // The rules go first, so the lazy Where in the loop below counts, for each
                        // fare, only the rules that remain for other routes.
                        daoFareRules.Delete(timetableId.ToString(), routeId);
                        // A fare shared with other routes stays while a fare rule still uses it.
                        foreach (TFareAttributes dtoFareAttributes in dtoFareAttributesList.Where(fa => daoFareRules.Select(timetableId.ToString(), fa.FareId).Count == 0)) {
                            daoFareAttributes.Delete(dtoFareAttributes);
                        }

                        TRoutesAccess daoRoute = new TRoutesAccess(conn);
                        // FirstOrDefault yields null when the route row is already gone, and then
                        // the translations and the route are left untouched.
                        TRoutes dtoRoute = daoRoute.Select(timetableId.ToString(), routeId).FirstOrDefault();

                        if (dtoRoute != null) {
                            // 翻訳情報削除
                            TTranslationsAccess daoTranse = new TTranslationsAccess(conn);
                            // For both the long and the short name, the translations keyed by the
                            // route ID are deleted. DeleteIfUnused is then called with the name
                            // value itself.
                            daoTranse.Delete(timetableId, TTranslationsAccess.TableName.Routes, TTranslationsAccess.FieldName.RouteLongName, dtoRoute.RouteId);
                            daoTranse.DeleteIfUnused(timetableId, TTranslationsAccess.TableName.Routes, TTranslationsAccess.FieldName.RouteLongName, dtoRoute.RouteLongName);
                            daoTranse.Delete(timetableId, TTranslationsAccess.TableName.Routes, TTranslationsAccess.FieldName.RouteShortName, dtoRoute.RouteId);
                            daoTranse.DeleteIfUnused(timetableId, TTranslationsAccess.TableName.Routes, TTranslationsAccess.FieldName.RouteShortName, dtoRoute.RouteShortName);
                            // Routesを削除を実施します
                            daoRoute.Delete(dtoRoute);
                        }
                    }

                    // The timetable's update date is changed inside the same transaction, just
                    // before the commit.
                    TTimetableAccess daoTimetable = new TTimetableAccess(conn);
                    daoTimetable.UpdateToUpdateDate(timetableId.ToString());
                    trans.Commit();
                } catch (Exception ex) {
                    // Rolled back before rethrowing, so the caller's catch shows the message and
                    // never reaches the reload or the success message.
                    trans.Rollback();
                    logger.Error(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 時刻表新規作成の表示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnCreateRoute_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                // The first dialog picks the service day, with no direction preset. Anything but
                // OK ends here.
                using (GTFSFrm151 frm151 = new GTFSFrm151(this.timetableId, (GTFSEnums.DirectionId?)null)) {
                    if (frm151.ShowDialog() != DialogResult.OK) {
                        return;
                    }

                    // The three-argument form creates a new route for the service day that was
                    // picked.
                    using (RoutePatternForm frm198 = new RoutePatternForm(this.timetableId, this.agencyId, frm151.SelectServiceId)) {
                        // This form stays hidden while the route editor is open, and it is shown
                        // again whatever the result.
                        this.Hide();
                        frm198.ShowDialog();
                        this.Show();
                        // Reading DialogResult after ShowDialog gives the same value that
                        // ShowDialog returned.
                        if (frm198.DialogResult == System.Windows.Forms.DialogResult.OK) {
                            this.Reload();
                            // The new route ID is read while the dialog is still inside its using
                            // block.
                            var tmpRouteId = frm198.RouteId;
                            // The newly created route is selected after reload, when it is in
                            // the (filtered) grid.
                            DataGridViewRow row = this.dgvRouteList.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Cells[COL_ROUTE_ID].Value.Equals(tmpRouteId));
                            if (row != null) {
                                // Passing the row index twice selects the row and scrolls it to
                                // the top.
                                this.SetIndex(row.Index, row.Index);
                            }
                        }
                    }
                }

                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 復路作成を実施する
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnCreateReturn_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                // Service-day selection as in route creation. Cancelling ends here.
                using (GTFSFrm151 frm151 = new GTFSFrm151(this.timetableId, (GTFSEnums.DirectionId?)null)) {
                    if (frm151.ShowDialog() != DialogResult.OK) {
                        return;
                    }
                    // The selected row supplies the route and pattern from which the return route
                    // is built.
                    string routeId = this.dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_ID].Value.ToString();
                    string jpPatternId = this.dgvRouteList.SelectedRows[0].Cells[COL_JP_PATTERN_ID].Value.ToString();
                    // The Return direction asks the route editor for the opposite direction of the
                    // selected route.
                    using (RoutePatternForm frm198 = new RoutePatternForm(this.timetableId, this.agencyId, routeId, frm151.SelectServiceId, GTFSEnums.DirectionId.Return, jpPatternId)) {
                        this.Hide();
                        frm198.ShowDialog();
                        this.Show();
                        if (frm198.DialogResult == System.Windows.Forms.DialogResult.OK) {
                            this.Reload();
                            var tmpRouteId = frm198.RouteId;
                            // Selects the route ID that the editor reports, if the filtered grid
                            // shows it.
                            DataGridViewRow row = this.dgvRouteList.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Cells[COL_ROUTE_ID].Value.Equals(tmpRouteId));
                            if (row != null) {
                                this.SetIndex(row.Index, row.Index);
                            }
                        }
                    }
                }

                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 時刻表複製の表示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnCreateCopy_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                using (GTFSFrm151 frm151 = new GTFSFrm151(this.timetableId, (GTFSEnums.DirectionId?)null)) {
                    if (frm151.ShowDialog() != DialogResult.OK) {
                        return;
                    }
                    // The selected row is the source that is copied.
                    string routeId = this.dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_ID].Value.ToString();
                    string jpPatternId = this.dgvRouteList.SelectedRows[0].Cells[COL_JP_PATTERN_ID].Value.ToString();
                    // Same call as in return creation, but with the Outward direction.
                    using (RoutePatternForm frm198 = new RoutePatternForm(this.timetableId, this.agencyId, routeId, frm151.SelectServiceId, GTFSEnums.DirectionId.Outward, jpPatternId)) {
                        this.Hide();
                        frm198.ShowDialog();
                        this.Show();
                        if (frm198.DialogResult == System.Windows.Forms.DialogResult.OK) {
                            this.Reload();
                            var tmpRouteId = frm198.RouteId;
                            DataGridViewRow row = this.dgvRouteList.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Cells[COL_ROUTE_ID].Value.Equals(tmpRouteId));
                            if (row != null) {
                                this.SetIndex(row.Index, row.Index);
                            }
                        }
                    }
                }

                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>経路一覧ダブルクリック時イベント</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void DgvRouteList_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {

            try {
                logger.Info("START");

                // The event arguments are not read. The selected row decides what opens.
                if (!CheckSelected()) {
                    return;
                }

                // No service day means no editor, and the message is shown by the check.
                if (!CheckServiceRegisted()) {
                    return;
                }
                int index = dgvRouteList.SelectedRows[0].Index;
                int firstIndex = dgvRouteList.FirstDisplayedScrollingRowIndex;
                string routeId = dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_ID].Value.ToString();
                string jpPatternId = dgvRouteList.SelectedRows[0].Cells[COL_JP_PATTERN_ID].Value.ToString();

                // The service ID passed here is the one stored by the last filter. For example, if
                // the combo was changed to B without a search, the editor still gets the earlier
                // value.
                using (RoutePatternForm frm198 = new RoutePatternForm(this.timetableId, this.agencyId, routeId, this.selectServiceId, jpPatternId, GTFSApp.Forms.GTFSFrm110.EDIT_MODE)) {
                    this.Hide();
                    frm198.ShowDialog();
                    this.Show();
                    if (frm198.DialogResult == DialogResult.OK) {
                        Reload();
                        SetIndex(index, firstIndex);
                    }
                }
                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 停留所設定の表示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnStops_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");
                // The stop settings dialog receives the timetable and agency. No reload follows.
                using (GTFSFrm180 frm180 = new GTFSFrm180(this.timetableId, this.agencyId)) {
                    frm180.ShowDialog();
                }
                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 運賃設定の表示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnSetFare_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                // The position is saved before the trip check, for the restore after OK.
                int index = dgvRouteList.SelectedRows[0].Index;
                int firstIndex = dgvRouteList.FirstDisplayedScrollingRowIndex;

                string routeId = dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_ID].Value.ToString();

                if (!IsRegistedTrip()) {
                    return;
                }

                // The result starts as Cancel, and the dialog is disposed before any reload.
                DialogResult courseConfirm = DialogResult.Cancel;
                using (GTFSFrm165 frm165 = new GTFSFrm165(timetableId, agencyId, routeId)) {
                    this.Hide();
                    courseConfirm = frm165.ShowDialog();
                    this.Show();
                }
                // After OK, the reload refreshes the FareFlg mark.
                if (courseConfirm == System.Windows.Forms.DialogResult.OK) {
                    Reload();
                    SetIndex(index, firstIndex);
                }
                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// テキストボックスでエンターキーが押された時の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TxtRoute_KeyDown(object sender, KeyEventArgs e) {

            try {
                logger.Info("START");

                // KeyData includes the modifiers, so only a plain Enter filters. Shift+Enter does
                // not.
                if (e.KeyData == Keys.Enter) {
                    this.FilterRouteList();
                }

                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void TxtRoute_KeyPress(object sender, KeyPressEventArgs e) {

            // Marking Enter and Escape as handled stops the TextBox's default handling of these
            // characters, the beep of a single-line box.
            if ((e.KeyChar == (char)Keys.Enter) || (e.KeyChar == (char)Keys.Escape)) {
                e.Handled = true;
            }
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                // Shows the same tutorial as on load, whatever the tutorialHide setting.
                GTFSFrm020.ShowTutorial(GTFSFrm020.TutorialFile.Frm110);

                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 方面・路線　/  停車パターン表示切替
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void rdoParentRouteId_CheckedChanged(object sender, EventArgs e) {
            // Only this radio button has a handler. Checking the pattern button unchecks this one,
            // so both directions of the switch pass through here.
            if (rdoParentRouteId.Checked) {
                // Route view shows the parent-route column and hides the pattern ID and headsign.
                // The pattern view below is the reverse.
                dgvRouteList.Columns[COL_JP_PARENT_ROUTE].Visible = true;
                dgvRouteList.Columns[COL_JP_PATTERN_ID].Visible = false;
                dgvRouteList.Columns[COL_TRIP_HEADSIGN].Visible = false;
            } else {
                dgvRouteList.Columns[COL_JP_PARENT_ROUTE].Visible = false;
                dgvRouteList.Columns[COL_JP_PATTERN_ID].Visible = true;
                dgvRouteList.Columns[COL_TRIP_HEADSIGN].Visible = true;
            }
        }

        /// <summary>
        /// 停車パターン編集
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnPatternJpUpdate_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                if (!CheckSelected()) {
                    return;
                }

                if (!CheckServiceRegisted()) {
                    return;
                }
                // The position is saved for the restore after OK.
                int index = dgvRouteList.SelectedRows[0].Index;
                int firstIndex = dgvRouteList.FirstDisplayedScrollingRowIndex;
                string routeId = dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_ID].Value.ToString();
                string jpPatternId = dgvRouteList.SelectedRows[0].Cells[COL_JP_PATTERN_ID].Value.ToString();

                // Edit-pattern mode opens the editor on the selected route and pattern, with the
                // service ID of the last filter.
                using (RoutePatternForm frm198 = new RoutePatternForm(this.timetableId, this.agencyId, routeId, this.selectServiceId, jpPatternId, GTFSApp.Forms.GTFSFrm110.EDIT_PETTERN_JP_MODE)) {
                    this.Hide();
                    frm198.ShowDialog();
                    this.Show();
                    if (frm198.DialogResult == DialogResult.OK) {
                        Reload();
                        SetIndex(index, firstIndex);
                    }
                }
                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 停車パターン作成
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnPatternJpCreate_Click(object sender, EventArgs e) {

            try {
                logger.Info("START");

                if (!CheckSelected()) {
                    return;
                }

                if (!CheckServiceRegisted()) {
                    return;
                }
                // The position is saved for the restore after OK.
                int index = dgvRouteList.SelectedRows[0].Index;
                int firstIndex = dgvRouteList.FirstDisplayedScrollingRowIndex;
                string routeId = dgvRouteList.SelectedRows[0].Cells[COL_ROUTE_ID].Value.ToString();
                string jpPatternId = dgvRouteList.SelectedRows[0].Cells[COL_JP_PATTERN_ID].Value.ToString();

                // Create-pattern mode passes the selected route and its pattern ID to the editor
                // as the starting point.
                using (RoutePatternForm frm198 = new RoutePatternForm(this.timetableId, this.agencyId, routeId, this.selectServiceId, jpPatternId, GTFSApp.Forms.GTFSFrm110.CREATE_PETTERN_JP_MODE)) {
                    this.Hide();
                    frm198.ShowDialog();
                    this.Show();
                    if (frm198.DialogResult == DialogResult.OK) {
                        Reload();
                        SetIndex(index, firstIndex);
                    }
                }
                logger.Info("END");
            } catch (Exception ex) {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

    }
}
