/*
 * Main screen that lists the timetables of the selected representative agency and launches the
 * other dialogs. On load it checks activation, copies the bundled database into place if it is
 * missing, creates the initial folder, and runs first-time agency registration when no agency
 * exists. It then fills the representative combo, the agency combo, the grid and the row colours,
 * in that order: the agency list and the grid query both read SelectedRepresentationId, and
 * SetDisplayStyle reads the description text that GetTimeTables writes into each row. Button
 * handlers open a modal dialog and, on OK, repeat the reload and recolour steps, then reselect a
 * row by its timetable ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using GTFSApp.Base;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.DAO.Table;
using GTFSApp.Utility;
using GTFSApp.Properties;
using GTFSApp.DAO;
using System.Reflection;
using System.Linq.Expressions;

namespace GTFSApp.Forms
{
    /// <summary>
    /// 公開期間設定画面
    /// </summary>
    public partial class GTFSFrm100 : BaseForm
    {
        /// <summary>
        /// Declared with new, so it hides any logger in BaseForm; it is bound to the runtime
        /// declaring type found by reflection.
        /// </summary>
        private new readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// 選択事業者ID
        /// </summary>
        string SelectedAgencyId 
        { 
            get 
            { 
                // Null when nothing is selected, because of the null-conditional operator; callers
                // pass this straight on to dialogs and queries.
                return cmbAgency.SelectedValue?.ToString(); 
            } 
        }
        /// <summary>
        /// 選択代表事業者ID
        /// </summary>
        string SelectedRepresentationId
        {
            get
            {
                // Null when nothing is selected. The grid query and several dialogs read this
                // value, so it controls what the whole screen shows.
                return cmbRepresentationAgency.SelectedValue?.ToString();
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GTFSFrm100()
        {
            // Must run first so that the controls exist before the title is changed below.
            InitializeComponent();
            // Sets a static flag on Utils, so it affects the whole process and not just this form.
            Utils.IsWriteDebug = true;
            // Appends the version string to the designer title, so the title reads "公開期間設定（v…）".
            this.Text += "（v" + Utils.VersionInfoString + "）";
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GTFSFrm100_Load(object sender, EventArgs e)
        {
            // Any exception during startup is logged and shown as an error message; the form then
            // stays open with whatever was loaded up to that point.
            try
            {
                logger.Info("START");

                // ライセンスキーをチェック
                if (!Utils.IsActivated())
                {
                    // The activation dialog only matters when it is cancelled. Any other result
                    // continues startup without checking the license again.
                    using (GTFSFrm400 frm = new GTFSFrm400())
                    {
                        if (frm.ShowDialog() == DialogResult.Cancel)
                        {
                            // Compares against a zero TimeSpan. The day count shown is truncated:
                            // a remainder of 2 days 20 hours displays as 2.
                            if(Utils.GetRemainingGracePeriod() > new TimeSpan(0, 0, 0, 0))
                            {
                                ShowInfo(string.Format("アクティベーションを実施してください。\n試用期間の終了まで残り{0}日です。", Utils.GetRemainingGracePeriod().Days));
                            }
                            else
                            {
                                ShowInfo(string.Format("試用期間が終了しました。\nアクティベーションを実施してください。"));                                
                                // return is needed after Application.Exit so that no database or
                                // UI setup runs while the application shuts down.
                                Application.Exit();
                                return;
                            }
                        }
                    }
                }

                // GTFS.DBの存在確認
                if (!File.Exists(Const.DB_FILE_PAHT))
                {
                    // DBのコピーを行う
                    // ローカルのアプリフォルダが無い場合は作る
                    if (!Directory.Exists(Const.LOCAL_APP_PAHT))
                    {
                        // Created before the copy because File.Copy fails when the destination
                        // folder does not exist.
                        Directory.CreateDirectory(Const.LOCAL_APP_PAHT);
                    }

                    // The source is a relative path, so it resolves against the current working
                    // directory. overwrite is false, but this branch only runs when the
                    // destination file is absent.
                    File.Copy("GTFS.DB", Const.DB_FILE_PAHT, false);
                }

                // 初期フォルダが存在しない場合は作る
                if (!Directory.Exists(Const.INITIAL_DIR))
                {
                    // Created on every start if absent; the load does not read it further.
                    Directory.CreateDirectory(Const.INITIAL_DIR);
                }

                // An empty agency table marks a first start. Cancelling the registration dialog
                // closes this main form instead of showing an empty screen.
                if (!IsRegistedAgency())
                {
                    // 初回起動時の事業者情報登録
                    if (!FirstBoot())
                    {
                        this.Close();
                        return;
                    }
                }
                else if(Settings.Default.tutorialHide && DialogResult.Yes == ShowComfirm("チュートリアルを再表示しますか？"))
                {
                    // Clearing the flag here makes the tutorial check further down show the
                    // tutorial during this same load.
                    Settings.Default.tutorialHide = false;
                }

                // 代表事業者コンボボックスの設定
                SetRepresentationAgencyComboBox();

                // 事業者コンボボックスの設定
                SetAgencyComboBox();

                // 時刻テーブルデータグリッド表示
                GetTimeTables();

                // 表示スタイル設定
                SetDisplayStyle();

                // チュートリアル表示
                if (!Settings.Default.tutorialHide)
                {
                    // Shown only after the grid is filled, so it opens over a populated screen.
                    GTFSFrm020.ShowTutorial(GTFSFrm020.TutorialFile.Frm100);
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                // The message is shown without the stack trace; the full exception goes to the
                // log.
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 事業者設定が登録済みかどうか
        /// </summary>
        /// <returns>事業者設定が登録済みの場合はtrue、そうでない場合はfalse</returns>
        private bool IsRegistedAgency()
        {
            // The connection is disposed when the using block ends, including on the early return.
            using (BaseConnection conn = new BaseConnection())
            {
                TAgencyAccess agencyAccess = new TAgencyAccess(conn);

                // Only the row count is used: any row counts as a registered agency.
                var agencies = agencyAccess.Select(null);
                if (agencies.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 初回起動時処理
        /// </summary>
        /// <returns>初回起動完了している場合はtrue、そうでない場合はfalse</returns>
        private bool FirstBoot()
        {
            // Despite its name, the result is true when the registration dialog returned OK,
            // meaning setup completed.
            bool isFirstBoot = false;

            // Two null arguments open the agency dialog with no existing agency or representative
            // preselected.
            using (GTFSFrm010 frm = new GTFSFrm010(null, null))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    isFirstBoot = true;
                }
            }

            return isFirstBoot;
        }

        /// <summary>
        /// 事業者コンボボックスの設定
        /// </summary>
        private void SetAgencyComboBox(string agencyId = null)
        {
            // The handler is detached during rebinding. Assigning DataSource changes the selected
            // value, and that would otherwise reload the grid in the middle of the update.
            cmbAgency.SelectedValueChanged -= CmbAgency_SelectedValueChanged;

            using (BaseConnection conn = new BaseConnection())
            {
                TAgencyAccess agencyAccess = new TAgencyAccess(conn);

                var agencies = agencyAccess.SelectByRepresentationId(SelectedRepresentationId);
                // When the query returns no rows, the previous DataSource stays bound and the
                // combo keeps showing its old list.
                if (agencies.Count > 0 && agencies.Count > 0)
                {
                    // ValueMember and DisplayMember are set after DataSource, so SelectedValue
                    // yields AgencyId and the text shows AgencyName.
                    cmbAgency.DataSource = new System.ComponentModel.BindingList<TAgency>(agencies);
                    cmbAgency.ValueMember = nameof(TAgency.AgencyId);
                    cmbAgency.DisplayMember = nameof(TAgency.AgencyName);
                }
            }

            // Reattached before the explicit selection below, so that selection reloads the grid
            // through CmbAgency_SelectedValueChanged.
            cmbAgency.SelectedValueChanged += CmbAgency_SelectedValueChanged;

            if (!string.IsNullOrEmpty(agencyId))
            {
                // A null or empty ID leaves whatever item the binding selected by default.
                cmbAgency.SelectedValue = agencyId;
            }
        }

        /// <summary>
        /// 代表事業者コンボボックスの設定
        /// </summary>
        private void SetRepresentationAgencyComboBox(string representationId = null)
        {
            // Same detach, rebind and reattach pattern as SetAgencyComboBox.
            cmbRepresentationAgency.SelectedValueChanged -= CmbRepresentationAgency_SelectedValueChanged;

            using (BaseConnection conn = new BaseConnection())
            {
                TAgencyAccess agencyAccess = new TAgencyAccess(conn);

                var agencies = agencyAccess.SelectRepresentationAgencies();
                if (agencies.Count > 0)
                {
                    cmbRepresentationAgency.DataSource = new System.ComponentModel.BindingList<TAgency>(agencies);
                    cmbRepresentationAgency.ValueMember = nameof(TAgency.AgencyId);
                    cmbRepresentationAgency.DisplayMember = nameof(TAgency.AgencyName);
                }
            }

            // Reattached first, so setting representationId below runs
            // CmbRepresentationAgency_SelectedValueChanged, which rebuilds the agency combo and
            // the grid.
            cmbRepresentationAgency.SelectedValueChanged += CmbRepresentationAgency_SelectedValueChanged;

            if (!string.IsNullOrEmpty(representationId))
            {
                // Example: after an import registers representative "R1", passing "R1" here
                // switches the screen to R1's agencies and timetables.
                cmbRepresentationAgency.SelectedValue = representationId;
            }
        }

        /// <summary>
        /// 時刻テーブル情報取得
        /// </summary>
        private void GetTimeTables()
        {
            // Layout is suspended while the data source is replaced, then resumed at the end.
            dgvTimeTable.SuspendLayout();

            try
            {
                using (BaseConnection conn = new BaseConnection())
                {
                    GTFSAccess100 daoGTFSAccess100 = new GTFSAccess100(conn);
                    // The list is filtered by representative only; the agency combo value is not
                    // part of this query. -1 is passed as the second argument.
                    List<Timetables> dtoTimetables = daoGTFSAccess100.GetTimeTableList(SelectedRepresentationId, -1);
                    // Each item is rewritten in place: the stored status code becomes its enum
                    // description and both dates become display strings. SetDisplayStyle and the
                    // button handlers later parse that description text back into the enum.
                    foreach (var dtoTimetable in dtoTimetables)
                    {
                        // 公開区分を置き換え
                        dtoTimetable.ReleaseStatus =
                            dtoTimetable.ReleaseStatus
                            .GetEnumFromValue<Timetables.StatusDescription>()
                            .GetDescription();

                        // 開始終了日を置き換え
                        dtoTimetable.StartDate = dtoTimetable.StartDate.ToDisplayDate();
                        // Only the display copies change; the grid binds to these objects, so it
                        // shows the converted strings.
                        dtoTimetable.EndDate = dtoTimetable.EndDate.ToDisplayDate();
                    }

                    //全件格納
                    BindingList<Timetables> timetableList = new BindingList<Timetables>(dtoTimetables);
                    // A new BindingSource each time replaces every row, which resets the current
                    // selection and scroll position. That is why the handlers save and restore
                    // them.
                    dgvTimeTable.DataSource = new BindingSource { DataSource = timetableList };
                } //　end using (conn)
            }
            catch (Exception ex)
            {
                // Errors go back to the caller, whose catch logs them; SetDisplayStyle is then
                // skipped for that call.
                throw ex;
            }

            dgvTimeTable.ResumeLayout();
        }

        /// <summary>
        /// 表示スタイル設定
        /// </summary>
        private void SetDisplayStyle()
        {
            // カラム番号取得
            int colIndex = dgvTimeTable.Columns[colReleaseStatus.Name].Index;

            // 公開区分でセルの色を変更
            for (int i = 0; i < dgvTimeTable.Rows.Count; i++)
            {
                // The description string in the status cell is mapped back to the enum. Example:
                // an UpClose row gets a MistyRose background, and a Closed row gets a LightGray
                // background with red status text, which stays red while the row is selected.
                switch (dgvTimeTable.Rows[i].Cells[colIndex].Value.ToString().GetEnumFromDescription<Timetables.StatusDescription>())
                {
                    case Timetables.StatusDescription.UpClose:
                        dgvTimeTable.Rows[i].DefaultCellStyle.BackColor = Color.MistyRose;
                        break;
                    case Timetables.StatusDescription.Closed:
                        dgvTimeTable.Rows[i].DefaultCellStyle.BackColor = Color.LightGray;
                        dgvTimeTable.Rows[i].Cells[colIndex].Style.ForeColor = Color.Red;
                        dgvTimeTable.Rows[i].Cells[colIndex].Style.SelectionForeColor = Color.Red;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// ダイアグリッドセルがダブルクリックされた事を行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvTimeTable_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking a data row opens the route screen for the selected timetable.
            try
            {
                logger.Info("START");

                // ヘッダーセルの場合
                if (e.RowIndex < 0)
                {
                    // Header cells report RowIndex -1 and are ignored.
                    return;
                }

                // ShowRoute reads the selected row rather than e.RowIndex; with FullRowSelect, the
                // double-clicked row is already selected.
                ShowRoute();

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Opens the edit dialog for the selected timetable. Rows whose status is Closed, UpClose
        /// or Published need the user's confirmation first.
        /// </summary>
        private void BtnEdit_Click(object sender, EventArgs e)
        {
            decimal timetableId;

            try
            {
                logger.Info("START");

                if (!CheckSelected())
                {
                    return;
                }

                // 選択行を取得
                var gridRow = dgvTimeTable.SelectedRows[0];

                // The status is parsed from the description text that GetTimeTables put in the
                // cell.
                var status = gridRow.Cells[colReleaseStatus.Name].Value.ToString().GetEnumFromDescription<Timetables.StatusDescription>();

                // 公開終了、上書き保存のダイヤは編集不可とする
                if (Timetables.StatusDescription.Closed == status
                    || Timetables.StatusDescription.UpClose == status
                    || Timetables.StatusDescription.Published == status)
                {
                    // UpClose rows are reported with the Published description. Example: an
                    // UpClose row produces the message "…は<Published description>です。".
                    var statusString = (Timetables.StatusDescription.UpClose == status ?
                        Timetables.StatusDescription.Published : status).GetDescription();

                    var feedVersion = gridRow.Cells[colFeedVersion.Name].Value.ToString();

                    if (DialogResult.No == ShowComfirm(string.Format("選択したダイヤ {0} は{1}です。\n編集しますか？",
                        new object[] { feedVersion, statusString })))
                    {
                        return;
                    }
                }

                // スクロール位置退避
                var firstIndex = dgvTimeTable.FirstDisplayedScrollingRowIndex;

                // 事業者IDを取得
                string selectedAgencyId = cmbAgency.SelectedValue?.ToString();

                // 時刻テーブルIDを取得
                timetableId = decimal.Parse(gridRow.Cells[colTimetableId.Name].Value.ToString());

                // 編集画面の表示
                using (GTFSFrm102 frm = new GTFSFrm102(selectedAgencyId, timetableId))
                {
                    // The scroll position was saved before the dialog opened, because the reload
                    // on OK rebinds the grid and loses it. The agency combo value is passed here,
                    // not the representative ID.
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        GetTimeTables();

                        // 表示スタイル設定
                        SetDisplayStyle();

                        // データ保存後に同行へフォーカスを移動
                        if (dgvTimeTable.Rows.Count > 0)
                        {
                            // The row is reselected only after an update. For other results, the
                            // grid keeps the default selection from the rebind.
                            if (frm.ActOpe.Equals(Operation.UPDATE))
                            {
                                // 選択行の再取得
                                gridRow = dgvTimeTable.Rows.Cast<DataGridViewRow>()
                                           .First(r => r.Cells[colTimetableId.Name].Value.Equals(timetableId));

                                // First throws when no row has the edited ID; the catch below
                                // turns that into an error message. The scroll position is
                                // restored to the top row saved before editing.
                                SetIndex(gridRow.Index, firstIndex);
                            }
                        }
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
        /// Opens the same edit dialog in registration mode: -1 as the timetable ID and the
        /// representative ID as the first argument.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            decimal registerTimetableId;
            
            try
            {
                logger.Info("START");

                // 登録操作を行うため、時刻テーブルIDは指定しない。
                using (GTFSFrm102 frm = new GTFSFrm102(SelectedRepresentationId, -1))
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        GetTimeTables();

                        // 表示スタイル設定
                        SetDisplayStyle();

                        registerTimetableId = frm.RegisterTimetableId;

                        // データ保存後に新規登録行へフォーカスを移動
                        var gridRow = dgvTimeTable.Rows.Cast<DataGridViewRow>()
                            .First(r => r.Cells[colTimetableId.Name].Value.Equals(registerTimetableId));
                        // The same index is used for the row and the scroll position, so the new
                        // row becomes both selected and the first visible row.
                        SetIndex(gridRow.Index, gridRow.Index);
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
        /// Duplicates the selected timetable in GTFSFrm104, then selects the new copy while keeping
        /// the old scroll position.
        /// </summary>
        private void BtnCopy_Click(object sender, EventArgs e)
        {
            decimal registerTimetableId;

            try
            {
                logger.Info("START");
                
                if (!CheckSelected())
                {
                    return;
                }
                                
                var gridRow= dgvTimeTable.SelectedRows[0];

                // スクロール位置退避
                var firstIndex = dgvTimeTable.FirstDisplayedScrollingRowIndex;

                // The hidden ID cell is turned into text and parsed as a decimal, so the cell must
                // hold a numeric value.
                using (GTFSFrm104 frm
                     = new GTFSFrm104(decimal.Parse(gridRow.Cells[colTimetableId.Name].Value.ToString())))
                {
                    // DBに登録する
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        GetTimeTables();

                        // 表示スタイル設定
                        SetDisplayStyle();

                        registerTimetableId = frm.RegisterTimetableId;

                        // データ保存後に新規登録行へフォーカスを移動
                        //　新規追加のIDで行を探索
                        var selectedRow = dgvTimeTable.Rows.Cast<DataGridViewRow>()
                            .First(r => r.Cells[colTimetableId.Name].Value.Equals(registerTimetableId));

                        SetIndex(selectedRow.Index, firstIndex);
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
        /// GTFS取込ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnImport_Click(object sender, EventArgs e)
        {
            // Imports GTFS data through GTFSFrm600, seeded with the current agency ID.
            decimal registerTimetableId;
            try
            {
                logger.Info("START");

                using (GTFSFrm600 frm = new GTFSFrm600(SelectedAgencyId))
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // The representative is set first, which rebuilds the agency list. The
                        // next line then tries to select an agency using the same representative
                        // ID.
                        SetRepresentationAgencyComboBox(frm.RegisterRepresentationId);
                        SetAgencyComboBox(frm.RegisterRepresentationId);

                        GetTimeTables();

                        // 表示スタイル設定
                        SetDisplayStyle();

                        // Only the first registered ID is focused; this throws when the list
                        // returned is empty.
                        registerTimetableId = frm.RegisterTimetableIds[0];

                        // 登録後は新規登録行へフォーカスを移動
                        var gridrow = dgvTimeTable.Rows.Cast<DataGridViewRow>()
                            .First(r => r.Cells[colTimetableId.Name].Value.Equals(registerTimetableId));
                        // The new row is placed at the top of the visible area.
                        SetIndex(gridrow.Index, gridrow.Index);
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
        /// GTFS出力ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnExport_Click(object sender, EventArgs e)
        {
            // Exports the selected timetable. The representative's display text is passed along
            // with the IDs.
            try
            {
                logger.Info("START");
                
                if (!CheckSelected())
                {
                    return;
                }

                using (GTFSFrm610 frm = new GTFSFrm610(
                         decimal.Parse(dgvTimeTable.SelectedRows[0].Cells[colTimetableId.Name].Value.ToString())
                       , SelectedRepresentationId
                       , cmbRepresentationAgency.Text
                       , SelectedAgencyId))
                {
                    // The dialog result is ignored and nothing is reloaded, since the export does
                    // not change the listed data.
                    frm.ShowDialog();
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
        /// 事業者情報編集ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAgency_Click(object sender, EventArgs e)
        {
            // Edits the current agency. The combos are rebuilt representative first, because the
            // agency list depends on the selected representative.
            try
            {
                logger.Info("START");

                using (GTFSFrm010 frm = new GTFSFrm010(SelectedAgencyId, SelectedRepresentationId))
                {
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        // 代表事業者コンボボックスの再設定
                        SetRepresentationAgencyComboBox(frm.RegisteredRepresentationId);
                        // Selects the agency the dialog reports, which may differ from the one
                        // that was selected before.
                        SetAgencyComboBox(frm.RegisteredAgencyId);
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
        /// 事業者追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddAgency_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // A null agency ID with the current representative registers a new agency under
                // that representative.
                using (GTFSFrm010 frm = new GTFSFrm010(null, SelectedRepresentationId))
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // 代表事業者コンボボックスの再設定
                        SetRepresentationAgencyComboBox(frm.RegisteredRepresentationId);
                        // 事業者コンボボックス再設定
                        SetAgencyComboBox(frm.RegisteredAgencyId);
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
        /// 終了ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEnd_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Closing the main form ends the screen only after the user confirms.
                if (DialogResult.No == ShowComfirm("終了します。\nよろしいですか？"))
                {
                    return;
                }

                // The END log still runs after Close, because Close does not leave this method.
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
        /// 選択チェック
        /// </summary>
        /// <returns></returns>
        private bool CheckSelected()
        {
            // The grid has MultiSelect off and FullRowSelect on, so after this check
            // SelectedRows[0] is the one selected row.
            if (dgvTimeTable.SelectedRows.Count == 0)
            {
                ShowError(string.Format("{0}を選択してください。", new object[] { "ダイヤ" }));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the route screen for the selected timetable and the current agency.
        /// </summary>
        private void ShowRoute()
        {
            if(!CheckSelected())
            {
                return;
            }

            using (GTFSFrm110 frm =
                  new GTFSFrm110(
                      decimal.Parse(dgvTimeTable.SelectedRows[0].Cells[colTimetableId.Name].Value.ToString())
                    , SelectedAgencyId))
            {
                // The main form is hidden while the modal route screen is open and shown again
                // when it closes. The grid is not reloaded afterwards.
                this.Hide();
                
                frm.ShowDialog();
                
                this.Show();
            }
        }

        /// <summary>
        /// 事業者コンボボックス選択変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbAgency_SelectedValueChanged(object sender, EventArgs e)
        {
            // Unlike the button handlers, failures here are only logged and no message box
            // appears.
            try
            {
                logger.Info("START");

                // Triggered by user changes and by the explicit selection in SetAgencyComboBox;
                // the grid query itself uses only the representative ID.
                GetTimeTables();

                // 表示スタイル設定
                SetDisplayStyle();

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 代表事業者コンボボックス選択変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbRepresentationAgency_SelectedValueChanged(object sender, EventArgs e)
        {
            // Rebuilds the agency combo for the newly selected representative, then reloads and
            // recolours the grid.
            try
            {
                logger.Info("START");

                // 事業者コンボボックスの設定
                SetAgencyComboBox(SelectedRepresentationId);

                // Reached after the agency combo is rebuilt, so the grid reflects the new
                // representative.
                GetTimeTables();

                // 表示スタイル設定
                SetDisplayStyle();

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// カーソル行をセットする
        /// </summary>
        /// <param name="index">行</param>
        /// <param name="firstIndex">先頭行</param>
        private void SetIndex(int index, int firstIndex)
        {
            // Does nothing on an empty grid. An index past the end is clamped to the last row:
            // with 5 rows, index 7 becomes 4.
            if (dgvTimeTable.Rows.Count > 0)
            {
                if (dgvTimeTable.Rows.Count <= index)
                {
                    index = dgvTimeTable.Rows.Count - 1;
                }

                // 選択行を限定、カーソルセット
                dgvTimeTable.Rows[index].Selected = true;

                // スクロール位置を戻す
                dgvTimeTable.FirstDisplayedScrollingRowIndex = firstIndex;
            }
        }

        /// <summary>
        /// ヘルプ表示メニュークリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same tutorial as at startup, opened from the form's context menu.
            try
            {
                logger.Info("START");

                GTFSFrm020.ShowTutorial(GTFSFrm020.TutorialFile.Frm100);

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }


        /// <summary>
        /// 事業者の登録日時の最も古い登録日時を取得
        /// 登録された事業者が無い場合は、DateTime.Minを返す
        /// </summary>
        /// <returns>事業者の登録日時の最も古い登録日時</returns>
        private DateTime GetFirstDateTimeAgency()
        {
            // The connection lives only for this one query and is disposed after the value is
            // read.
            using (BaseConnection conn = new BaseConnection())
            {
                TAgencyAccess agencyAccess = new TAgencyAccess(conn);
                return agencyAccess.GetFirstDateTimeAgency();
            }
        }

        /// <summary>
        /// Relies only on the registry: any value under "FirstBoot" means the application has
        /// started before.
        /// </summary>
        public static bool IsFirstBoot()
        {
            if (Utils.GetRegistryKey("FirstBoot") != null)
            {
                // 起動済の場合はFalse
                return false;
            }

            // A missing registry value is treated as the first start.
            return true;
        }
    }
}
