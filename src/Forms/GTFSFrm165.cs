/*
 * Edits the fares of one route in one timetable, either as a single uniform fare or as a
 * triangular table of boarding-stop by alighting-stop prices, and writes them to the fare
 * attribute and fare rule tables through the DAO accessors. On load, Initialize reads the route's
 * stops, the route's fare rules and every fare attribute of the timetable, then builds the price
 * list and the triangle and picks the fare type from the shape of the rules. In individual mode
 * the user keeps a list of distinct prices and puts them into selected triangle cells, or copies
 * another route's assignments; the cell text is parsed back into rules on registration. The
 * stopInfos and fareAttributes lists are shared in-memory state: individual registration writes
 * zone IDs and new attributes into them and takes those back out if the transaction fails. The
 * form ends through DialogResult: OK after a successful registration, Cancel otherwise.
 */
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DAO.Table;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.Properties;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using static GTFSApp.Forms.GTFSFrm020;
using static GTFSApp.Utility.GTFSEnums;

namespace GTFSApp.Forms
{
    public partial class GTFSFrm165 : BaseForm
    {
        #region 変数・定義

        /// <summary>
        /// ロガー
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 非対象カラー
        /// </summary>
        private readonly Color unTargetColor;

        /// <summary>
        /// 固定対象カラー
        /// </summary>
        private readonly Color fixedTargetColor;

        /// <summary>
        /// 事業者ID
        /// </summary>
        private readonly string agencyId;

        /// <summary>
        /// 停留所情報*
        /// </summary>
        private List<StopInfo> stopInfos = new List<StopInfo>();

        /// <summary>
        /// 運賃の組み立て情報*
        /// </summary>
        private List<TFareAttributes> fareAttributes = new List<TFareAttributes>();

        /// <summary>
        /// 時刻表ID
        /// </summary>
        public decimal TimetableId { get; private set; }

        /// <summary>
        /// 経路ID
        /// </summary>
        public string RouteId { get; private set; }

        /// <summary>
        /// 運賃ﾀｲﾌﾟ
        /// </summary>
        public FareType FareType
        {
            // Derived from the two radio buttons rather than stored, so it always matches what the
            // screen shows; while neither is checked, as before Initialize sets a type, the getter
            // returns FareType.None.
            get
            {
                if (rdoUniform.Checked) { return FareType.Uniform; }
                else if (rdoIndividual.Checked) { return FareType.Individual; }

                return FareType.None;
            }
            // Checking one radio unchecks the other because both sit in pnlUp. Each change raises
            // CheckedChanged, which RdoIndividual_CheckedChanged uses to resize the form and
            // switch the panels.
            private set
            {
                switch (value)
                {
                    case FareType.Uniform:
                        rdoUniform.Checked = true;
                        break;
                    case FareType.Individual:
                        rdoIndividual.Checked = true;
                        break;
                    // Any other value clears both radios. After that the getter reports None,
                    // RdoIndividual_CheckedChanged leaves the layout as it was, and
                    // BtnRegist_Click refuses to register.
                    default:
                        rdoUniform.Checked = false;
                        rdoIndividual.Checked = false;
                        break;

                }
            }
        }

        #endregion 変数・定義

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="agencyId">事業者ID</param>
        /// <param name="routeId">経路ID</param>
        public GTFSFrm165(decimal timetableId, string agencyId, string routeId)
        {
            // Only builds the controls and wires their handlers. All database reads wait for the
            // Load event, where GTFSFrm165_Load catches failures and shows them.
            InitializeComponent();

            /* 引数 */
            this.TimetableId = timetableId;
            // agencyId is used only to list the candidate routes for the existing-fare combo box
            // in getCmbExistingFareItemList.
            this.agencyId = agencyId;

            this.RouteId = routeId;

            logger.Info($"パラメータ（TimetableId:{this.TimetableId}, RouteId:{this.RouteId}）");

            // 列色情報を取得
            this.unTargetColor = SystemColors.AppWorkspace;
            // fixedTargetColor equals the Info back colour the designer gives the frozen stop ID
            // and stop name columns. unTargetColor is the AppWorkspace colour that
            // SetDisabledCellColor paints on impossible stop pairs. The select-all, apply and
            // registration filters compare against these two values to find the cells that can
            // hold a fare.
            this.fixedTargetColor = SystemColors.Info;

        }
        #endregion コンストラクタ

        #region イベント
        /// <summary>
        /// 運賃フォーム 表示後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GTFSFrm165_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Initialize does all the database reads and builds both grids. If it throws, the
                // catch below logs the error and shows the message, and the form stays open with
                // whatever had been built.
                this.Initialize();

                // The tutorial opens automatically unless the tutorialHide user setting is on; the
                // help menu item shows it regardless of the setting.
                if (!Settings.Default.tutorialHide)
                {
                    GTFSFrm020.ShowTutorial(TutorialFile.Frm165);
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// キャンセルボタン 押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.logger.Info("START");

                // In this form isModify is set only by the apply, add and delete fare buttons.
                // Without any of those actions the form closes without asking.
                if (this.isModify)
                {
                    DialogResult res = this.ShowComfirm("変更されていますが、画面を閉じますか？");

                    if (res != DialogResult.Yes) { return; }
                }

                // Setting DialogResult closes a form shown with ShowDialog and reports Cancel to
                // the caller, so nothing is registered.
                this.DialogResult = DialogResult.Cancel;

                this.logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 全区間選択 押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSelectAllSection_Click(object sender, EventArgs e)
        {
            try
            {
                this.logger.Info("START");

                // 非グレー，かつ固定列以外のセルを選択対象とする
                foreach (DataGridViewRow row in this.dgvTriangularTable.Rows)
                {
                    // Selects every cell that can hold a fare. Hidden cells (the stop ID column),
                    // cells painted unTargetColor (same or earlier alighting stop) and cells in
                    // the Info-coloured frozen columns are skipped. Cells that were already
                    // selected elsewhere stay selected.
                    foreach (DataGridViewTextBoxCell cell in row.Cells.Cast<DataGridViewTextBoxCell>().Where(c => c.Visible && c.Style.BackColor != this.unTargetColor && this.dgvTriangularTable.Columns[c.ColumnIndex].DefaultCellStyle.BackColor != this.fixedTargetColor))
                    {
                        cell.Selected = true;
                    }
                }

                this.logger.Info("END");
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 運賃適用ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFareApply_Click(object sender, EventArgs e)
        {
            try
            {
                this.logger.Info("START");

                // 反映する運賃が選択されているか
                if (this.dgvFareAttribute.SelectedRows.Count == 0)
                {
                    this.ShowError($"適用する運賃を選択してください。");
                    return;
                }

                // MultiSelect is off and rows are selected whole, so the first selected row is the
                // only one.
                DataGridViewRow attributeRow = this.dgvFareAttribute.SelectedRows[0];

                // 反映する運賃が入力されていること
                if (string.IsNullOrEmpty(attributeRow.Cells[this.colPrice.Name].Value?.ToString()))
                {
                    this.ShowError("適用する運賃が正しく入力されていません。");
                    return;
                }

                // 反映先を取得
                IEnumerable<DataGridViewTextBoxCell> cells = this.dgvTriangularTable.SelectedCells.Cast<DataGridViewTextBoxCell>()
                                   .Where(c => c.Visible && c.Style.BackColor != this.unTargetColor && this.dgvTriangularTable.Columns[c.ColumnIndex].DefaultCellStyle.BackColor != this.fixedTargetColor);

                // Selected cells pass the same filter as in BtnSelectAllSection_Click, so a
                // selection made only of greyed or stop-name cells counts as no target.
                if (cells.Count() == 0)
                {
                    this.ShowError("運賃の適用先がありません。\n適用したい停留所の組合せを選択してください。");
                    return;
                }

                // 運賃を反映する
                decimal.TryParse(attributeRow.Cells[this.colPrice.Name].Value.ToString(), out decimal addPrice);
                // addPrice comes from the raw bound value, not from the '#,0.##' display text; if
                // that value is not a number, TryParse leaves addPrice at 0. Each target cell then
                // gets text from NumberCommaAdd, such as 1,200 for 1200. RegistTFareRule later
                // parses that text back with decimal.TryParse, whose default number style accepts
                // group separators.
                foreach (DataGridViewTextBoxCell targetCell in cells)
                {

                    targetCell.Value = NumberUtils.NumberCommaAdd(addPrice.ToString());
                }

                // Marks the form dirty so that BtnCancel_Click asks before the applied prices are
                // discarded.
                this.isModify = true;
                this.logger.Info("END");
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 既存運賃 運賃適用ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnExistingFareApply_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // 経路ID取得
                string targetRouteId = cmbExistingFare.SelectedValue.ToString();
                // The combo's first item has an empty InnerValue (see getCmbExistingFareItemList),
                // so leaving the combo at that blank entry ends here.
                if (string.IsNullOrWhiteSpace(targetRouteId))
                {
                    this.ShowError("反映元となる経路が選択されていません。");
                    return;
                }
                // 経路ID単位に、運賃を適用
                foreach (TFareRules tFareRules in getTFareRulesByRouteId(targetRouteId))
                {
                    // 運賃ルールはゾーンIDを持つので、時刻表内でそのゾーンの停留所IDに置き換える
                    string originId = stopInfos.Find(s => !string.IsNullOrEmpty(s.ZoneId) && s.ZoneId == tFareRules.OriginId)?.StopId;      // 乗車口のStopId
                    string destinationId = stopInfos.Find(s => !string.IsNullOrEmpty(s.ZoneId) && s.ZoneId == tFareRules.DestinationId)?.StopId;    // 降車口のStopId
                    string fareId = tFareRules.FareId;  // フェアID
                    // 乗車口停留所が、時刻表内に存在するか
                    int originIndex = stopInfos.FindIndex(stopInfo => stopInfo.StopId == originId);
                    // 降車口停留所が、時刻表内に存在するか
                    int destinationIndex = stopInfos.FindIndex(stopInfo => stopInfo.StopId == destinationId);
                    // Rules are stored by zone, so each zone is mapped back to the first stop in
                    // this route's stop list that carries it. A rule whose zone no stop here uses
                    // gets a null ID, and so does the uniform rule with no origin and destination;
                    // FindIndex then returns -1 and the rule is skipped. For example, a rule from
                    // zone Z10 to Z12 applies only if this route has stops in both zones.
                    if (originIndex >= 0 && destinationIndex >= 0)
                    {
                        // 反映先のdataGridViewRow検索
                        DataGridViewRow targetRow = dgvTriangularTable.Rows.Cast<DataGridViewRow>().ToList()
                            .Find(row => Convert.ToString(row.Cells[this.colStopId.Name].Value) == originId);

                        // A rule with no row or cell in this route's table is skipped, and the
                        // rules after it are still applied.
                        if (targetRow == null || targetRow.Cells == null || targetRow.Cells.Count == 0)
                        {
                            continue;
                        }

                        // 反映先のdataGridViewCell検索
                        DataGridViewTextBoxCell targetCell = targetRow.Cells.Cast<DataGridViewTextBoxCell>().ToList()
                            .Find(cell => Convert.ToString(cell.Tag) == destinationId);

                        // Destination cells are matched by Tag. LoadFare sets the Tag to the
                        // alighting stop ID and SetDisabledCellColor clears it on greyed cells, so
                        // a rule that points backwards along this route finds no cell and is
                        // skipped.
                        if (targetCell == null)
                        {
                            continue;
                        }

                        // 反映先の運賃を取得
                        string addPrice = NumberUtils.NumberCommaAdd(
                            fareAttributes.Find(fareAttribute => fareAttribute.FareId == fareId).Price.ToString()
                            );

                        // 運賃を反映する
                        targetCell.Value = NumberUtils.NumberCommaAdd(addPrice.ToString());
                    }
                }
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }


        /// <summary>
        /// 運賃追加ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddFare_Click(object sender, EventArgs e)
        {
            try
            {
                this.logger.Info("START");

                // The validating handler is detached while the blank row is added and made
                // current, so moving the current cell does not run the price checks during the
                // switch. It is attached again before the user commits the edit, so the price the
                // user types is still checked.
                this.dgvFareAttribute.CellValidating -= this.DgvFareAttribute_CellValidating;

                BindingList<FareInfo> dataSource = (BindingList<FareInfo>)this.dgvFareAttribute.DataSource;

                // A FareInfo with the default Price becomes the new blank row. The grid is bound
                // to this BindingList, so adding to the list adds the row.
                dataSource.Add(new FareInfo());

                // Makes the price cell of the new last row (index Count - 1) current and opens it
                // for editing, so the user can type the price at once.
                this.dgvFareAttribute.CurrentCell = this.dgvFareAttribute[this.colPrice.Name, dataSource.Count - 1];
                this.dgvFareAttribute.BeginEdit(true);

                this.dgvFareAttribute.CellValidating += this.DgvFareAttribute_CellValidating;

                this.logger.Info("END");

                // Marks the form dirty even before a price is typed, so cancelling asks for
                // confirmation.
                this.isModify = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 運賃削除ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDeleteFare_Click(object sender, EventArgs e)
        {
            try
            {
                this.logger.Info("START");

                // 選択確認
                if (this.dgvFareAttribute.SelectedRows.Count == 0)
                {
                    this.ShowError($"削除する運賃を選択してください。");
                    return;
                }

                // BindingList<T> does not support sorting, so the grid row index is also the index
                // into the bound list.
                int selectedIndex = this.dgvFareAttribute.SelectedRows[0].Index;

                BindingList<FareInfo> dataSource = (BindingList<FareInfo>)this.dgvFareAttribute.DataSource;
                // Before anything is removed, the price is checked against the database. The price
                // list is built from every fare attribute of the timetable, so a price that
                // another route's fare rules use cannot be deleted here.
                FareInfo attribute = dataSource[selectedIndex];

                // 当該経路以外に設定されたていた場合は削除不可
                if (this.IsRegistedFareAttribute(attribute))
                {
                    this.ShowError($"他経路にて設定済みの運賃のため削除できません。");
                    return;
                }

                // テーブル内の設定確認
                bool isConfirmed = false;
                // Asks at most once. The first row with a cell whose separator-free text equals
                // the price raises the prompt, and isConfirmed stops later rows from asking again.
                // Any answer but Yes leaves both grids untouched. Example: deleting 1200 matches a
                // cell that shows 1,200.
                foreach (DataGridViewRow row in this.dgvTriangularTable.Rows)
                {
                    if (row.Cells.Cast<DataGridViewTextBoxCell>().Where(c => !string.IsNullOrEmpty(c.Value?.ToString()))
                                .Where(c => NumberUtils.NumberCommaRemoval(c.Value.ToString()).Equals(attribute.Price.ToString())).Count() > 0)
                    {
                        if (!isConfirmed)
                        {
                            if (this.ShowComfirm($"既に運賃が設定されていますが、運賃定義を削除しますか？\nDBへの反映は登録押下時に反映されます。") != DialogResult.Yes)
                            {
                                return;
                            }
                            else { isConfirmed = true; }
                        }
                    }
                }

                // 未確認の場合は削除確認
                if (isConfirmed || this.ShowComfirm("運賃を削除します。\nよろしいですか？\nDBへの反映は登録押下時に反映されます。") == DialogResult.Yes)
                {
                    // テーブル内を削除
                    foreach (DataGridViewRow row in this.dgvTriangularTable.Rows)
                    {
                        // Clears every cell whose text matches the deleted price, so
                        // RegistTFareRule writes no rule for those stop pairs. Greyed cells
                        // already hold an empty string and never match.
                        foreach (DataGridViewTextBoxCell cell in row.Cells.Cast<DataGridViewTextBoxCell>().Where(c => !string.IsNullOrEmpty(c.Value?.ToString()))
                                    .Where(c => NumberUtils.NumberCommaRemoval(c.Value.ToString()).Equals(attribute.Price.ToString())))
                        {
                            cell.Value = string.Empty;
                        }
                    }

                    // 運賃情報を削除
                    dataSource.RemoveAt(selectedIndex);
                }

                this.isModify = true;

                this.logger.Info("END");
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 他経路にて設定済みの運賃か
        /// </summary>
        /// <param name="attribute">運賃情報</param>
        /// <returns>True:設定済み False:未設定</returns>
        private bool IsRegistedFareAttribute(FareInfo attribute)
        {
            // Uses its own connection. It reads the timetable's attributes with the same price,
            // then every fare rule of the timetable, and returns true as soon as one of those fare
            // IDs is used by a rule of a route other than RouteId. Several attributes can share a
            // price, for example the same amount with another payment timing, so each one is
            // checked.
            using (BaseConnection conn = new BaseConnection())
            {
                // 同一金額の運賃属性を取得
                TFareAttributesAccess fareAttributesAccess = new TFareAttributesAccess(conn);
                List<TFareAttributes> fareAttributesList = fareAttributesAccess.SelectByPrice(this.TimetableId.ToString(), attribute.Price);

                // 運賃ルールを取得
                TFareRulesAccess fareRulesAccess = new TFareRulesAccess(conn);
                List<TFareRules> fareRulesList = fareRulesAccess.Select(this.TimetableId.ToString(), null, null, null, null);

                foreach (TFareAttributes fareAttribute in fareAttributesList)
                {
                    if (fareRulesList.Where(r => !string.Equals(r.RouteId, this.RouteId) && r.FareId.Equals(fareAttribute.FareId)).Count() > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// 登録ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRegist_Click(object sender, EventArgs e)
        {
            try
            {
                this.logger.Info("START");

                // 個別運賃の場合
                if (this.FareType.Equals(FareType.Individual))
                {
                    // Individual registration checks the price list, asks once, and then writes
                    // zones, attributes and rules in a single transaction.
                    if (!IsOkRegistIndividualData()) { return; }

                    if (ShowComfirm("登録します。\n本処理は時間がかかることがありますがよろしいですか？") != DialogResult.Yes) { return; }

                    this.RegistIndividualData();
                }
                // 均一運賃の場合
                else if (this.FareType.Equals(FareType.Uniform))
                {
                    // 既存のデータに均一運賃が設定されていれば更新の確認メッセージにしない
                    string message = this.IsUniformFare() ? "登録します。\nよろしいですか？" : "区間ごとの運賃を削除し、均一運賃を登録します。\nよろしいですか？";
                    // The message is chosen from the database before validation. If the route
                    // already has section rules, the confirmation warns that they will be replaced
                    // by the uniform fare.
                    if (!IsOkRegistUniformData()) { return; }

                    if (this.ShowComfirm(message) != DialogResult.Yes) { return; }

                    this.RegistUniformData();
                }
                else
                {
                    this.ShowError($"{"個別または均一"}を選択してください。");
                    return;
                }

                // Reached only after a registration that did not throw. Exceptions rethrown by
                // RegistIndividualData or RegistUniformData land in the catch below, which shows
                // the message and leaves the form open.
                this.ShowInfo("登録しました。");
                // OK closes the dialog and tells the caller that the fares were saved.
                this.DialogResult = DialogResult.OK;

                this.logger.Info("END");
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }
        #endregion イベント

        #region メソッド

        /// <summary>
        /// 個別運賃の登録可否
        /// </summary>
        /// <returns>True:可 False:不可</returns>
        private bool IsOkRegistIndividualData()
        {
            // 全対象セルに運賃が入力されていること
            foreach (DataGridViewRow row in this.dgvFareAttribute.Rows)
            {
                // dgvFareAttribute has the single column colPrice, so this checks that every
                // listed row holds a price. An empty price list passes.
                foreach (DataGridViewColumn column in this.dgvFareAttribute.Columns)
                {
                    if (string.IsNullOrEmpty(row.Cells[column.Name].Value?.ToString()))
                    {
                        // HeaderText.Substring(1) drops the leading mark, so the header ★運賃 gives
                        // the message 運賃を入力してください。
                        this.ShowError($"{column.HeaderText.Substring(1)}を入力してください。");
                        return false;
                    }
                }
            }


            return true;
        }

        /// <summary>
        /// 個別運賃の登録
        /// </summary>
        private void RegistIndividualData()
        {
            using (BaseConnection conn = new BaseConnection())
            {
                // Every write of the individual registration shares this connection and
                // transaction, so zone IDs, attributes and rules are committed together or not at
                // all.
                SQLiteTransaction transaction = conn.BeginTransaction();

                // 登録失敗時に画面変数を戻すため、ゾーンID未設定の停留所と運賃属性の件数を控える
                List<StopInfo> noZoneStopInfos = this.stopInfos.Where(s => string.IsNullOrEmpty(s.ZoneId)).ToList();
                int fareAttributesCount = this.fareAttributes.Count;
                try
                {
                    // The steps below run in this order because each one depends on the one before
                    // it. Fare rules are keyed by the zone IDs that RegisterZoneIdIfNeeds assigns
                    // and by the fare IDs that RegistTFareAttribute adds to fareAttributes.
                    // FareAttributeUpdate runs last, after the new rules exist.
                    this.OpenProgress();

                    // ゾーンIDが未設定の場合に設定
                    this.RegisterZoneIdIfNeeds(conn);

                    // 運賃属性ルールを登録
                    this.RegistTFareAttribute(conn);

                    // 運賃ルールを登録
                    this.RegistTFareRule(conn);

                    // 運賃属性の削除処理
                    FareAttributeUpdate(conn);


                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();

                    // ロールバックしたゾーンIDと運賃属性は画面変数からも除き、再登録で作り直す
                    noZoneStopInfos.ForEach(s => s.ZoneId = null);
                    // Example: with 5 cached attributes before the call and 2 added by
                    // RegistTFareAttribute, this removes 2 entries starting at index 5 and leaves
                    // the cache as it was.
                    this.fareAttributes.RemoveRange(fareAttributesCount, this.fareAttributes.Count - fareAttributesCount);
                    this.logger.Error(ex);
                    // Rethrown so that BtnRegist_Click shows the error and skips its success
                    // message.
                    throw ex;
                }
                finally
                {
                    // Runs on success and on failure, after any rollback, so the progress display
                    // is closed either way.
                    this.CloseProgress();
                }


            }

        }

        /// <summary>
        /// 運賃属性の更新
        /// </summary>
        /// <param name="conn"></param>
        private void FareAttributeUpdate(BaseConnection conn)
        {
            // DBアクセサ作成
            TFareAttributesAccess fareAttributesAccess = new TFareAttributesAccess(conn);

            // 設定されている運賃情報の整理
            var priceList =
            ((BindingList<FareInfo>)this.dgvFareAttribute.DataSource)
                                        .Select(s => s.Price)
                                        .ToArray();

            // 運賃情報の変更結果を元にDBから運賃情報を選択し、削除
            foreach (TFareAttributes fareAttribute in fareAttributesAccess.SelectTargetDelete(this.TimetableId.ToString(), priceList))
            {
                // priceList holds the prices currently in the grid. Each attribute that
                // SelectTargetDelete returns for them is deleted inside the caller's transaction,
                // after RegistTFareRule has rewritten this route's rules.
                fareAttributesAccess.Delete(fareAttribute);
            }
        }

        /// <summary>
        /// ゾーンIDが、未設定の場合にゾーンIDを作成する(①登録前チェック)
        /// </summary>
        /// <param name="conn">GTFSコネクション</param>
        private void RegisterZoneIdIfNeeds(BaseConnection conn)
        {
            // 停留所DBアクセス
            TStopsAccess stopsAccess = new TStopsAccess(conn);
            // zoneIds covers the zones already used by any stop of the timetable, not only by this
            // route, so a generated ID is checked against other routes' zones too.
            IEnumerable<string> zoneIds = stopsAccess.Select(this.TimetableId.ToString(), null)
                            .Where(s => !string.IsNullOrEmpty(s.ZoneId))
                            .Select(s => s.ZoneId);

            // ゾーンIDがないものを対象にゾーンIDを作成
            foreach (StopInfo stopInfo in this.stopInfos.Where(s => string.IsNullOrEmpty(s.ZoneId)))
            {
                string createZoneId = "Z" + stopInfo.StopId;
                int mod = 0;
                // Example: stop S5 first gets ZS5; if ZS5 is taken it tries ZS5_1, then ZS5_2, and
                // so on until the name is free.
                while (zoneIds.Contains(createZoneId))
                {
                    mod++;
                    createZoneId = "Z" + stopInfo.StopId + $"_{mod}";
                }

                stopInfo.ZoneId = createZoneId;
                // The new zone goes into the shared stopInfos object, which RegistTFareRule reads,
                // and also into the stops table inside the caller's transaction.
                stopsAccess.UpdateZoneId(this.TimetableId.ToString(), stopInfo.StopId, stopInfo.ZoneId);

            }

        }

        /// <summary>
        /// 運賃属性の登録
        /// </summary>
        /// <param name="conn">GTFSアクセス</param>
        private void RegistTFareAttribute(BaseConnection conn)
        {
            // One payment timing applies to every individual price, and it is part of both the
            // attribute match and the generated fare ID.
            string paymentMethod = this.cmbPaymentIndividual.SelectedValue.ToString();
            TFareAttributesAccess fareAttributesAccess = new TFareAttributesAccess(conn);

            // 表示されている全金額に対し、
            // 同一の金額があるか確認する。
            // fare_attributes.txtを参照
            foreach (DataGridViewRow row in this.dgvFareAttribute.Rows)
            {
                // TryParse reads the raw bound price. The row is known to be non-empty because
                // IsOkRegistIndividualData ran first.
                decimal.TryParse(row.Cells[this.colPrice.Name].Value.ToString(), out decimal price);

                // A price already cached with this payment timing and no transfers needs no new
                // attribute; otherwise one is written and cached, so later rows with the same
                // price and RegistTFareRule find it. Example: price 300 with payment value p gives
                // an ID made of the individual type's description followed by _300_p.
                if (fareAttributes.Where(v => v.Price.ToString().Equals(price.ToString()))
                                  .Where(v => v.PaymentMethod.Equals(paymentMethod))
                                  .Where(v => string.IsNullOrEmpty(v.Transfers)).Count() == 0)
                {
                    // 運賃IDを作成
                    // FareId:運賃タイプ＋運賃＋支払いタイミング
                    string fareId = $"{FareType.Individual.GetDescription()}_{price}_{paymentMethod}";

                    // DTOのインスタンスを作成する
                    TFareAttributes tFareAttributes = new TFareAttributes
                    {
                        TimetableId = this.TimetableId,
                        FareId = fareId,
                        Price = price,
                        PaymentMethod = paymentMethod
                    };

                    // DBから、作成したFareIDを検索する。
                    if (fareAttributesAccess.Select(this.TimetableId.ToString(), fareId).Count == 1) // 該当するFareIDがある場合　更新
                    {
                        // An existing row with this ID is overwritten with no transfers, so it
                        // matches the empty-transfer lookup that RegistTFareRule uses.
                        tFareAttributes.Transfers = null;
                        fareAttributesAccess.Update(tFareAttributes);
                    }
                    else // ない場合は　登録
                    {
                        fareAttributesAccess.Insert(tFareAttributes);
                    }

                    // 画面変数にも設定する
                    fareAttributes.Add(tFareAttributes);
                }
            }
        }

        /// <summary>
        /// 運賃ルールを登録する
        /// </summary>
        /// <param name="conn">GTFSアクセス</param>
        private void RegistTFareRule(BaseConnection conn)
        {
            TFareRulesAccess fareRulesAccess = new TFareRulesAccess(conn);

            // 一度経路に関連する設定を削除
            fareRulesAccess.Delete(this.TimetableId.ToString(), this.RouteId);

            // All of this route's rules have just been deleted, so its rules are rebuilt from the
            // grid alone. registed keeps each zone pair already inserted, so stops that share a
            // zone, or a stop listed twice, produce only one rule: the first one met while
            // scanning the rows from top to bottom.
            List<TFareRules> registed = new List<TFareRules>();

            string paymentMethod = this.cmbPaymentIndividual.SelectedValue.ToString();

            // 表示されている全セルに対し、運賃体系を登録する。
            foreach (DataGridViewRow row in this.dgvTriangularTable.Rows)
            {
                // 非グレー，かつ固定列以外のセルが対象
                foreach (DataGridViewCell cell in row.Cells.Cast<DataGridViewTextBoxCell>().Where(c => c.Visible && c.Style.BackColor != this.unTargetColor && this.dgvTriangularTable.Columns[c.ColumnIndex].DefaultCellStyle.BackColor != this.fixedTargetColor))
                {
                    // Only cells whose text parses as a number are written. decimal.TryParse
                    // accepts the group separators that NumberCommaAdd puts in, so 1,200 parses as
                    // 1200. Empty cells mean no fare for that pair and create no rule.
                    if (!string.IsNullOrEmpty(cell.Value?.ToString()) && decimal.TryParse(cell.Value.ToString(), out decimal price))
                    {
                        // The origin stop comes from the row's hidden stop ID cell and the
                        // destination from the column Tag set in LoadHeader. Both are turned into
                        // the zone IDs that RegisterZoneIdIfNeeds has just filled.
                        string originStopId = row.Cells[this.colStopId.Name].Value.ToString();
                        string originId = this.stopInfos.Where(s => string.Equals(s.StopId, originStopId))?.FirstOrDefault()?.ZoneId;

                        string destinationStopId = this.dgvTriangularTable.Columns[cell.ColumnIndex].Tag?.ToString();
                        string destinationId = this.stopInfos.Where(s => string.Equals(s.StopId, destinationStopId))?.FirstOrDefault()?.ZoneId;

                        if (registed.Where(tr => string.Equals(tr.OriginId, originId) && string.Equals(tr.DestinationId, destinationId)).Count() == 0)
                        {
                            // The fare ID is that of the cached attribute with the same price
                            // text, this payment timing and no transfers, which
                            // RegistTFareAttribute created for each listed price.
                            string fareId = this.fareAttributes.Where(s => s.Price.ToString().Equals(price.ToString()))
                                                               .Where(v => v.PaymentMethod.Equals(paymentMethod))
                                                               .Where(v => string.IsNullOrEmpty(v.Transfers))?.FirstOrDefault()?.FareId;

                            TFareRules tFareRules = new TFareRules
                            {
                                TimetableId = this.TimetableId,
                                FareId = fareId,
                                RouteId = this.RouteId,
                                OriginId = this.stopInfos.Where(s => string.Equals(s.StopId, originStopId))?.FirstOrDefault()?.ZoneId,
                                DestinationId = this.stopInfos.Where(s => string.Equals(s.StopId, destinationStopId))?.FirstOrDefault()?.ZoneId
                            };

                            fareRulesAccess.Insert(tFareRules);
                            registed.Add(tFareRules);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// GRID内の入力チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvFareAttribute_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                this.logger.Info("START");

                if (e.RowIndex < 0 && e.ColumnIndex < 0)
                {
                    return;
                }

                // 運賃型チェック
                if (string.Equals(this.dgvFareAttribute.Columns[e.ColumnIndex].Name, this.colPrice.Name))
                {

                    // FormattedValue is the text being committed. An empty new row, letters or a
                    // negative amount are rejected, and e.Cancel keeps focus in the cell until a
                    // value of 0 or more is typed.
                    if (!decimal.TryParse(e.FormattedValue?.ToString(), out decimal price) || price < 0)
                    {
                        this.ShowError($"{"運賃"}には0以上の数値を入力してください。");
                        e.Cancel = true;
                        return;
                    }

                    // Every other row's price, stripped of separators, is compared as text with
                    // the parsed value. Example: typing 300 while another row holds 300 is
                    // refused, so each price appears only once in the list.
                    foreach (DataGridViewRow row in this.dgvFareAttribute.Rows)
                    {
                        if (row.Index != e.RowIndex && string.Equals(NumberUtils.NumberCommaRemoval(row.Cells[this.colPrice.Name].Value.ToString()), price.ToString()))
                        {
                            this.ShowError("運賃に同じ金額は設定できません。");
                            e.Cancel = true;
                            break;
                        }
                    }

                }

                this.logger.Info("END");

            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// セル内編集終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvFareAttribute_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                this.logger.Info("START");
                if (e.RowIndex < 0 && e.ColumnIndex < 0)
                {
                    return;
                }

                this.logger.Info("END");
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 料金タイプ選択時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RdoIndividual_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.logger.Info("START");

                // Reads FareType instead of the sender because the handler is attached to both
                // radios. A switch raises the event for the radio being checked and for the one
                // being cleared, and each call applies the layout for the current state.
                switch (this.FareType)
                {
                    case FareType.Uniform:
                        // Uniform shrinks the client area to a height of 515, so the hidden
                        // triangle table leaves no empty space, and disables the individual panel.
                        this.ClientSize = new Size(861, 515);
                        this.pnlUniform.Enabled = true;
                        this.pnlUniform.BackColor = SystemColors.ControlLightLight;
                        this.pnlIndividual.Enabled = false;
                        this.pnlIndividual.BackColor = SystemColors.Control;
                        this.dgvTriangularTable.Visible = false;
                        break;
                    case FareType.Individual:
                        // Individual restores a height of 895, enables its panel and shows the
                        // triangle table again.
                        this.ClientSize = new Size(861, 895);
                        this.pnlUniform.Enabled = false;
                        this.pnlUniform.BackColor = SystemColors.Control;
                        this.pnlIndividual.Enabled = true;
                        this.pnlIndividual.BackColor = SystemColors.ControlLightLight;
                        this.dgvTriangularTable.Visible = true;
                        break;
                }

                this.logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 均一運賃が設定されているか
        /// </summary>
        /// <returns>True:均一運賃 False:区間ごとの運賃あり</returns>
        private bool IsUniformFare()
        {
            // Starts as true and becomes false only when SelectCountSectionFare reports at least
            // one rule for this route. A route with no rules at all therefore counts as uniform,
            // which picks the shorter confirmation in BtnRegist_Click.
            bool isUniform = true;

            using (BaseConnection conn = new BaseConnection())
            {
                TFareRulesAccess fareRulesAccess = new TFareRulesAccess(conn);

                // 区間ごとの運賃ルールがあれば均一運賃ではない
                if (fareRulesAccess.SelectCountSectionFare(this.TimetableId.ToString(), this.RouteId) > 0)
                {
                    isUniform = false;
                }
            }

            return isUniform;
        }

        #region 画面復元

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {

            // The combo boxes are filled first so that the SelectedValue assignments at the end
            // find their items.
            this.LoadComboBox();

            List<TFareRules> tFareRulesList = new List<TFareRules>();

            using (BaseConnection conn = new BaseConnection())
            {
                TRoutesAccess routesAccess = new TRoutesAccess(conn);
                // If no route matches, record is null, reading it throws, and the failure reaches
                // the catch in GTFSFrm165_Load. The route ID and short name are shown read-only at
                // the top.
                TRoutes record = routesAccess.Select(this.TimetableId.ToString(), this.RouteId, null).FirstOrDefault();
                this.txtLineage.Text = record.RouteId + " " + record.RouteShortName;

                GTFSAccess160 access = new GTFSAccess160(conn);
                // stopInfos is the ordered stop list of this route. Its order fixes the column
                // order in LoadHeader and the row order in LoadFare.
                this.stopInfos = access.GetStopInfoList(this.TimetableId.ToString(), this.RouteId);

                // 運賃ルールを取得
                TFareRulesAccess tFareRulesAccess = new TFareRulesAccess(conn);
                tFareRulesList = tFareRulesAccess.Select(this.TimetableId.ToString(), null, this.RouteId, null, null);

                // 運賃を取得
                TFareAttributesAccess tFareAttributesAccess = new TFareAttributesAccess(conn);
                this.fareAttributes = tFareAttributesAccess.Select(this.TimetableId.ToString(), null);

                // Every attribute of the timetable, not only this route's, is cached and sorted by
                // price. The price list therefore shows each distinct amount in ascending order,
                // and RegistTFareAttribute can reuse any existing attribute.
                this.fareAttributes = this.fareAttributes.OrderBy(f => f.Price).ToList();

                // 三角テーブル
                this.dgvTriangularTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                // Auto sizing stays off while columns and rows are added one by one, so the grid
                // does not re-measure after each addition. It is turned back on once the table is
                // complete.
                this.dgvTriangularTable.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                this.dgvTriangularTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

                // 運賃
                this.dgvFareAttribute.DataSource = this.MakeDataSourceForFareAttribute();

                // テーブルデータ取得
                this.LoadHeader();
                // The order matters: LoadFare addresses cells by the column names LoadHeader
                // creates, and SetDisabledCellColor then greys impossible pairs and removes the
                // first column and row.
                this.LoadFare(tFareRulesList);
                this.SetDisabledCellColor();

                this.dgvTriangularTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                this.dgvTriangularTable.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                this.dgvTriangularTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

                // 料金タイプと運賃属性の確認
                bool isNoSectionFare = (tFareRulesList.Count == 1 && string.IsNullOrEmpty(tFareRulesList.First().OriginId) && string.IsNullOrEmpty(tFareRulesList.First().DestinationId));

                // 料金タイプ
                if (isNoSectionFare)
                {
                    // Exactly one rule with no origin and no destination is the shape
                    // RegistUniformData writes, so it is read back as a uniform fare. Any other
                    // set of rules, including none at all, opens in individual mode.
                    this.FareType = FareType.Uniform;

                    List<TFareAttributes> tFareAttributesList = new List<TFareAttributes>();
                    tFareAttributesList = tFareAttributesAccess.Select(this.TimetableId.ToString(), tFareRulesList.First().FareId);
                    if (tFareAttributesList.Count > 0)
                    {
                        // The uniform controls are filled from that rule's attribute, and the
                        // SelectedValue lines select the matching combo items.
                        this.txtUniformFare.Text = tFareAttributesList.First().Price.ToString();
                        this.cmbPaymentUniform.SelectedValue = tFareAttributesList.First().PaymentMethod;
                        this.cmbTransfer.SelectedValue = tFareAttributesList.First().Transfers;
                    }
                }
                else
                {
                    this.FareType = FareType.Individual;
                    // 支払いタイミングを指すのは経路ルールにFareIdが1つしかないから!!!
                    if (tFareRulesList.Count > 0)
                    {
                        // Only the first rule's attribute sets the payment timing, since
                        // RegistTFareRule writes every rule of a route with a single payment
                        // timing.
                        List<TFareAttributes> tFareAttributesList = tFareAttributesAccess.Select(this.TimetableId.ToString(), tFareRulesList.First().FareId);
                        if (tFareAttributesList.Count > 0)
                        {
                            this.cmbPaymentIndividual.SelectedValue = tFareAttributesList.First().PaymentMethod;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Each combo gets its own item list. Two controls bound to the same list object share one
        /// currency manager in the form's BindingContext, so choosing a payment timing in one would
        /// move the other.
        /// </summary>
        private void LoadComboBox()
        {
            //// 個別運賃
            // 支払いタイミング
            List<ComboBoxItem> paymentIndividualItems = new List<ComboBoxItem>
                                        {
                                            new ComboBoxItem { InnerValue = PaymentMethod.AfterBoarding.GetValue(), DisplayValue = PaymentMethod.AfterBoarding.GetDescription() },
                                            new ComboBoxItem { InnerValue = PaymentMethod.BeforeBoarding.GetValue(), DisplayValue = PaymentMethod.BeforeBoarding.GetDescription() }
                                        };

            this.cmbPaymentIndividual.DataSource = paymentIndividualItems;
            this.cmbPaymentIndividual.ValueMember = "InnerValue";    // 内部値を対象とする項目名
            this.cmbPaymentIndividual.DisplayMember = "DisplayValue";   // 内部値に対応して表示する値に対象とする項目名

            // 均一
            // 支払いタイミング
            List<ComboBoxItem> paymentUniformItems = new List<ComboBoxItem>
                                        {
                                            new ComboBoxItem { InnerValue = PaymentMethod.AfterBoarding.GetValue(), DisplayValue = PaymentMethod.AfterBoarding.GetDescription() },
                                            new ComboBoxItem { InnerValue = PaymentMethod.BeforeBoarding.GetValue(), DisplayValue = PaymentMethod.BeforeBoarding.GetDescription() }
                                        };

            this.cmbPaymentUniform.DataSource = paymentUniformItems;
            this.cmbPaymentUniform.ValueMember = "InnerValue";    // 内部値を対象とする項目名
            this.cmbPaymentUniform.DisplayMember = "DisplayValue";   // 内部値に対応して表示する値に対象とする項目名

            // 乗換
            List<ComboBoxItem> transferItems = new List<ComboBoxItem>
                                        {
                                            new ComboBoxItem { InnerValue = TransferKbn.NotTransfer.GetValue(), DisplayValue = TransferKbn.NotTransfer.GetDescription() },
                                            new ComboBoxItem { InnerValue = TransferKbn.OnceTransfer.GetValue(), DisplayValue = TransferKbn.OnceTransfer.GetDescription() },
                                            new ComboBoxItem { InnerValue = TransferKbn.TwiceTransfer.GetValue(), DisplayValue = TransferKbn.TwiceTransfer.GetDescription() },
                                            new ComboBoxItem { InnerValue = TransferKbn.UnlimitedTransfer.GetValue(), DisplayValue = TransferKbn.UnlimitedTransfer.GetDescription() },
                                        };

            this.cmbTransfer.DataSource = transferItems;
            this.cmbTransfer.ValueMember = "InnerValue";    // 内部値を対象とする項目名
            this.cmbTransfer.DisplayMember = "DisplayValue";   // 内部値に対応して表示する値に対象とする項目名


            // 既存運賃 適用
            List<ComboBoxItem> existingFareItems = getCmbExistingFareItemList();

            // The existing-fare list starts with a blank entry, which BtnExistingFareApply_Click
            // treats as no route chosen.
            this.cmbExistingFare.DataSource = existingFareItems;
            this.cmbExistingFare.ValueMember = "InnerValue";    // 内部値を対象とする項目名
            this.cmbExistingFare.DisplayMember = "DisplayValue";   // 内部値に対応して表示する値に対象とする項目名
        }

        /// <summary>
        /// 運賃 貼り付け用のDataSourceを作成する
        /// </summary>
        /// <returns></returns>
        private BindingList<FareInfo> MakeDataSourceForFareAttribute()
        {
            // With no attributes the grid still gets an empty BindingList, because
            // BtnAddFare_Click and BtnDeleteFare_Click cast DataSource to that type.
            if (this.fareAttributes.Count == 0) { return new BindingList<FareInfo>(); }

            List<FareInfo> dataList = new List<FareInfo>();

            // 金額単位にDTO作成
            foreach (var priceGroup in this.fareAttributes.GroupBy(g => g.Price))
            {
                // One row per distinct price: attributes of 200 with two payment timings and one
                // attribute of 300 give two rows, 200 and 300, in the ascending order Initialize
                // sorted them into.
                dataList.Add(new FareInfo { Price = priceGroup.Key });
            }

            return new BindingList<FareInfo>(dataList);
        }

        /// <summary>
        /// 三角テーブルヘッダー取得
        /// </summary>
        private void LoadHeader()
        {
            // Adds one column per stop, in route order. The name carries the position as well as
            // the ID, for example colS5_3, so a stop that occurs twice still gets two columns. The
            // column Tag holds the bare stop ID that RegistTFareRule reads.
            for (int i = 0; i < this.stopInfos.Count; i++)
            {
                var stopInfo = this.stopInfos[i];
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn
                {
                    Name = $"col{stopInfo.StopId}_{i}",
                    HeaderText = stopInfo.StopName ?? "",
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    ReadOnly = true,
                    Tag = stopInfo.StopId
                };

                this.dgvTriangularTable.Columns.Add(column);
            }
        }

        /// <summary>
        /// 三角テーブルデータ取得
        /// </summary>
        private void LoadFare(List<TFareRules> rules)
        {
            // Rows are added from the last stop back to the first, so the first stop ends up in
            // the bottom row, and the row for stop i fills only the columns of stops at or after
            // it. Example with stops A, B, C: row 0 is C with column C, row 1 is B with B and C,
            // row 2 is A with A, B and C.
            int index = this.stopInfos.Count - 1;

            // 左下から右上に向かってデータを取る
            for (int i = index; i >= 0; i--)
            {
                // 左の停留所情報を取得
                var leftStopInfo = this.stopInfos[i];

                // ヘッダに表示するための行を追加、
                int rowId = this.dgvTriangularTable.Rows.Add();
                DataGridViewRow row = this.dgvTriangularTable.Rows[rowId];
                row.Cells[this.colStopId.Name].Value = leftStopInfo.StopId;
                row.Cells[this.colStopName.Name].Value = leftStopInfo.StopName ?? "";

                // 右側に向かってデータを代入
                for (int j = i; j <= index; j++)
                {
                    var rightStopInfo = this.stopInfos[j];

                    // テーブルの列名を生成
                    string columnName = $"col{rightStopInfo.StopId}_{j}";


                    // 乗車口・降車口のゾーンＩＤを取得

                    string getOn = this.stopInfos[i].ZoneId;
                    // Prices are looked up through zones: a rule must match both zones of this
                    // pair. A stop without a zone never matches, so its cells stay blank until
                    // registration assigns it a zone.
                    string getOff = this.stopInfos[j].ZoneId;

                    // 乗降の組み合わせから運賃取得
                    var rule = rules.Where(r => !string.IsNullOrEmpty(getOn) && string.Equals(r.OriginId, getOn) && !string.IsNullOrEmpty(getOff) && string.Equals(r.DestinationId, getOff)).FirstOrDefault();
                    var atts = this.fareAttributes.Where(fa => !string.IsNullOrEmpty(rule?.FareId) && rule.FareId == fa.FareId).FirstOrDefault();

                    // Shown with separators, through the same NumberCommaAdd as the apply buttons.
                    row.Cells[columnName].Value = NumberUtils.NumberCommaAdd(atts?.Price.ToString());
                    row.Cells[columnName].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                    // The cell Tag keeps the alighting stop ID, so BtnExistingFareApply_Click can
                    // find the cell for a rule.
                    row.Cells[columnName].Tag = rightStopInfo.StopId;
                }
            }
        }

        /// <summary>
        /// 対象外セルのカラー設定
        /// </summary>
        private void SetDisabledCellColor()
        {
            // Greys, empties and untags every cell whose alighting stop is the same as or earlier
            // than its boarding stop. Row i belongs to stop index n-1-i, and the columns j from
            // n-1-i down to 0 are greyed. With A, B, C: row 0 (C) loses all three, row 1 (B) keeps
            // only C, and row 2 (A) keeps B and C.
            int index = this.stopInfos.Count - 1;

            // After the greying, the first stop's column and the last stop's row have no valid
            // pair and are removed. In the A, B, C example this leaves columns B and C and rows B
            // and A.
            for (int i = 0; i < this.stopInfos.Count; i++)
            {
                for (int j = index - i; j >= 0; j--)
                {
                    StopInfo stopInfo = this.stopInfos[j];
                    string columnName = $"col{stopInfo.StopId}_{j}";
                    // SelectionBackColor is set too, so a selected grey cell still looks grey. The
                    // cell filters compare only BackColor with unTargetColor.
                    this.dgvTriangularTable[columnName, i].Style.BackColor = this.unTargetColor;
                    this.dgvTriangularTable[columnName, i].Style.SelectionBackColor = this.unTargetColor;
                    this.dgvTriangularTable[columnName, i].Value = string.Empty;
                    this.dgvTriangularTable[columnName, i].Tag = null;
                }
            }

            // 乗車位置以下を削除
            this.dgvTriangularTable.Columns.Remove("col" + this.stopInfos[0].StopId + "_0");

            // 降車位置以下を削除
            this.dgvTriangularTable.Rows.RemoveAt(0);
        }

        private List<ComboBoxItem> getCmbExistingFareItemList()
        {
            List<ComboBoxItem> cbItems = new List<ComboBoxItem> {
                                                                                new ComboBoxItem {InnerValue = "",DisplayValue = "" }
                                                                            };

            using (BaseConnection conn = new BaseConnection())
            {
                GTFSAccess110 access = new GTFSAccess110(conn);
                // Each route that SelectRouteList returns for this timetable and agency is offered
                // by its ID, which serves as both the stored value and the displayed text.
                DataTable dataTable = access.SelectRouteList(this.TimetableId, this.agencyId);
                foreach (DataRow row in dataTable.Rows)
                {
                    cbItems.Add(new ComboBoxItem
                    {
                        InnerValue = row["RouteId"].ToString(),
                        DisplayValue = row["RouteId"].ToString()
                    });
                }
            }

            return cbItems;
        }

        private List<TFareRules> getTFareRulesByRouteId(string RouteId)
        {
            List<TFareRules> rulesList = new List<TFareRules>();

            // 運賃ルールを取得
            using (BaseConnection conn = new BaseConnection())
            {
                TFareRulesAccess tFareRulesAccess = new TFareRulesAccess(conn);
                // Reads the rules of the given route in this timetable on its own connection. The
                // result is used only by BtnExistingFareApply_Click, which does not write to the
                // database.
                rulesList = tFareRulesAccess.Select(this.TimetableId.ToString(), null, RouteId, null, null);
            }
            return rulesList;
        }



        /// <summary>
        /// 均一運賃データの登録可否
        /// </summary>
        /// <returns>True:可 False:不可</returns>
        private bool IsOkRegistUniformData()
        {
            // 均一運賃を確認
            if (!decimal.TryParse(this.txtUniformFare.Text, out decimal uniformF) || uniformF < 0)
            {
                // Example: empty text, letters or -10 fail here and focus returns to the fare box;
                // 0 is accepted.
                this.ShowError($"{"均一運賃"}には0以上の数値を入力してください。");
                this.txtUniformFare.Focus();
                return false;
            }

            // 支払いタイミング
            if (string.IsNullOrEmpty(this.cmbPaymentUniform.SelectedValue.ToString()))
            {
                this.ShowError($"{"支払いタイミング"}を選択してください。");
                return false;
            }

            // 乗換
            if (this.cmbTransfer.SelectedValue == null)
            {
                this.ShowError($"{"乗換"}を選択してください。");
                return false;
            }

            return true;
        }



        /// <summary>
        /// 均一運賃の登録
        /// </summary>
        private void RegistUniformData()
        {
            using (BaseConnection conn = new BaseConnection())
            {
                // The route's rules are deleted first, inside the transaction, so the single
                // route-level rule below replaces whatever section or uniform rules the route had.
                SQLiteTransaction transaction = conn.BeginTransaction();
                try
                {
                    // 運賃属性アクセス
                    TFareAttributesAccess fareAttributesAccess = new TFareAttributesAccess(conn);

                    // 運賃ルールアクセス
                    TFareRulesAccess fareRulesAccess = new TFareRulesAccess(conn);

                    // 一度削除
                    fareRulesAccess.Delete(this.TimetableId.ToString(), this.RouteId);

                    // decimal.Parse cannot fail here, because IsOkRegistUniformData has already
                    // parsed the same text.
                    decimal price = decimal.Parse(this.txtUniformFare.Text);
                    string fareId = this.fareAttributes.Where(s => s.Price.ToString().Equals(price.ToString()))
                                                               .Where(v => v.PaymentMethod.Equals(this.cmbPaymentUniform.SelectedValue.ToString()))
                                                               .Where(v => string.Equals(v.Transfers, this.cmbTransfer.SelectedValue.ToString()))?.FirstOrDefault()?.FareId;

                    // An existing attribute is reused when its price text, payment timing and
                    // transfer value all match. Otherwise a new ID is built from the uniform
                    // type's description, the price, the payment value and the transfer value, and
                    // that attribute is inserted.
                    if (string.IsNullOrEmpty(fareId))
                    {

                        fareId = $"{FareType.Uniform.GetDescription()}_{price}_{this.cmbPaymentUniform.SelectedValue}_{this.cmbTransfer.SelectedValue}";

                        // 運賃属性を登録する
                        fareAttributesAccess.Insert(new TFareAttributes
                        {
                            TimetableId = this.TimetableId,
                            FareId = fareId,
                            Price = price,
                            PaymentMethod = this.cmbPaymentUniform.SelectedValue.ToString(),
                            Transfers = this.cmbTransfer.SelectedValue.ToString()
                        });
                    }


                    // 運賃ルール（経路単位）を登録する
                    fareRulesAccess.Insert(new TFareRules
                    {
                        TimetableId = this.TimetableId,
                        FareId = fareId,
                        RouteId = this.RouteId
                    });

                    // The commit comes only after both the attribute and the route-level rule,
                    // which has no origin or destination, are written. That one bare rule is what
                    // Initialize reads back as a uniform fare.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    this.logger.Error(ex);
                    // Rethrown so that BtnRegist_Click shows the error and keeps the form open.
                    throw ex;
                }
            }
        }
        #endregion 画面復元
        #endregion メソッド

        /// <summary>
        /// ラベル：均一運賃クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblUniformFare_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// ヘルプ：クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.logger.Info("START");

                // Shows the tutorial on request, regardless of the tutorialHide setting that
                // suppresses it on load.
                GTFSFrm020.ShowTutorial(TutorialFile.Frm165);

                this.logger.Info("END");
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }
    }
}
