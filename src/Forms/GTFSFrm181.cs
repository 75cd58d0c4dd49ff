/*
 * Registers a new stop or pole record for one timetable, or edits an existing one, together with
 * its stop-name translations. The form is in register mode when the constructor got no stop ID and
 * in edit mode otherwise; Load fills the controls through the matching InitData overload and
 * snapshots the name and translations. The Save button runs RegistProc or UpdateProc, which
 * confirm, validate with CheckInput, reject duplicate names, build a TStops record from the single
 * dgvPoles row plus translation records from dgvTrans, and write both in one transaction. Cancel
 * compares current input with the snapshot before closing.
 */
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DAO.Table;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    public partial class GTFSFrm181 : BaseForm
    {
        /// <summary>ロガー</summary>
        private static readonly log4net.ILog logger
            = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>メッセージ：停留所情報登録</summary>
        private const string FORM_TEXT_REGIST = "停留所情報登録";

        /// <summary>メッセージ：停留所情報編集</summary>
        private const string FORM_TEXT_EDIT = "停留所情報編集";

        /// <summary>メッセージ：（標柱:{0}行目）</summary>
        private const string MSG_DETAIL_ROW_NUM = "(標柱{0}行目)";

        /// <summary>標柱リスト・カラム：標柱名</summary>
        private const string DGV_COL_NAME_POLE_NAME = "PoleName";

        /// <summary>標柱リスト・カラム：標柱番号</summary>
        private const string DGV_COL_NAME_POLE_NUMBER = "PoleNumber";

        /// <summary>標柱リスト・カラム：緯度</summary>
        private const string DGV_COL_NAME_LATITUDE = "Latitude";

        /// <summary>標柱リスト・カラム：経度</summary>
        private const string DGV_COL_NAME_LONGITUDE = "Longitude";

        /// <summary>標柱リスト・カラム：運賃ゾーンID</summary>
        private const string DGV_COL_NAME_ZONE_ID = "ZoneId";

        /// <summary>標柱リスト・カラム：親ID</summary>
        private const string DGV_COL_NAME_PARENT_STATION = "ParentStation";

        /// <summary>標柱翻訳カラム名クラス</summary>
        private class TransColName
        {
            /// <summary>
            /// These strings must equal the Name values of the translation grid columns in the
            /// designer file, because cells are looked up by column name; the Language column holds
            /// a code such as "en" or "ja-Hrkt", while LanguageJa holds its display description.
            /// </summary>
            public static readonly string Id = "colId";
            public static readonly string Language = "colLanguage";
            public static readonly string LanguageJa = "colLanguageJa";
            public static readonly string Translation = "colTranslation";
        }

        /// <summary>ドロップダウン用データクラス</summary>
        private class DropDownData
        {
            /// <summary>
            /// The parent combo binds to these two properties by name through ValueMember and
            /// DisplayMember, so renaming either one breaks the binding; StopId is empty for the
            /// leading no-parent entry.
            /// </summary>
            public string StopId { get; set; }
            public string StopName { get; set; }
        }

        /// <summary>時刻表ID</summary>
        private readonly decimal timetableId;

        /// <summary>停留所ID</summary>
        private readonly string stopsId;

        /// <summary>停留所名</summary>
        private readonly string stopsName;

        /// <summary>現在の停留所名</summary>
        private string currentStopName;

        /// <summary>変更前の停留所名</summary>
        private string initStopName;

        /// <summary>変更前の停留所翻訳情報</summary>
        private TranslationTable initTransTable;

        /// <summary>編集開始前のセルの値</summary>
        private string cellBeginValue = string.Empty;

        /// <summary>選択中の親停留所</summary>
        private string selectParentStation = string.Empty;

        /// <summary>登録された標柱ID</summary>
        public string RegisteredStopId { get; private set; }

        /// <summary>親停留所コンボボックスで選択している値</summary>
        private string SelectedParentStation => cmbParentStation.SelectedValue?.ToString();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="stopsId">停留所ID</param>
        /// <param name="stopsName">停留所名</param>
        public GTFSFrm181(decimal timetableId = 0, string stopsId = null, string stopsName = null)
        {
            // A null or empty stopsId selects register mode in Load, and a non-empty stopsName on
            // top of that preselects the pole type and locks the name box. Fill mode is set here
            // so the FillWeight values from the designer, such as 200 for latitude and 300 for
            // translation, share the grid width in proportion.
            InitializeComponent();
            this.dgvPoles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTrans.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.timetableId = timetableId;
            this.stopsId = stopsId;
            this.stopsName = stopsName;
            logger.Info($"パラメータ（timetableId:{timetableId}, stopsId:{stopsId}, stopsName:{stopsName}）");
        }

        /// <summary>
        /// 画面ロードイベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void GTFSFrm181_Load(object sender, EventArgs e)
        {
            // In edit mode the location type is inferred: a record with a parent station is a
            // pole, a record whose LocationType is "1" is a stop, and anything else is a pole
            // without a parent. The radios and parent combo are then locked so the type cannot
            // change. The parent combo is filled last so its bound selection reflects the parent
            // found here.
            try
            {
                logger.Info("START");
                string parentStation = null;
                // 編集では停留所情報を取得
                if (string.IsNullOrEmpty(stopsId))
                {
                    this.Text = FORM_TEXT_REGIST;
                    // Setting rdoLocationType0 to true raises its CheckedChanged handler, which
                    // unlocks the stop ID box and enables the parent combo; setting it to false
                    // leaves it at its designer default of unchecked and raises nothing.
                    InitData(stopsName);
                    // 停留所名の指定あり（経路・時刻表編集画面からの標柱登録）は標柱で開始
                    rdoLocationType0.Checked = !string.IsNullOrEmpty(stopsName);
                }
                else
                {
                    this.Text = FORM_TEXT_EDIT;
                    if (!InitData(timetableId, stopsId))
                    {
                        // InitData has already shown the not-found message, so the form only
                        // closes.
                        this.Close();
                        return;
                    }
                    // Remembering the loaded name keeps the Validated handler from regenerating
                    // translations when the user leaves the name box without changing it.
                    this.currentStopName = this.txtStopName.Text;

                    TStops parentStops = GetParentStation(timetableId, stopsId);
                    if (parentStops != null)
                    {   //標柱のとき
                        rdoLocationType0.Checked = true;
                        rdoLocationType1.Checked = false;
                        parentStation = parentStops.StopId;
                    }
                    else
                    {
                        var stops = GetStops(timetableId, stopsId);
                        if (stops.LocationType == "1")
                        {  //停留所のとき
                            rdoLocationType0.Checked = false;
                            rdoLocationType1.Checked = true;
                        }
                        else
                        {   //親停留所がない標柱のとき
                            rdoLocationType0.Checked = true;
                            rdoLocationType1.Checked = false;
                        }
                    }
                    // Locking comes after the radio assignments because checking rdoLocationType0
                    // above enables the combo and shows the ID hint through its CheckedChanged
                    // handler.
                    rdoLocationType0.Enabled = false;
                    rdoLocationType1.Enabled = false;
                    cmbParentStation.Enabled = false;
                }
                // parentStation stays null except for a pole with a parent in edit mode, so in
                // every other case the combo shows the no-parent entry.
                this.SetParentStationComboBox(parentStation);
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // A load error is shown but the form stays open with whatever was filled so far.
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 「停留所名」のValidatedイベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void txtStopName_Validated(object sender, EventArgs e)
        {
            // Fills the kana and English translations from the stop name only when the name is
            // non-empty, differs from currentStopName, and both translation cells are still empty,
            // so text the user already entered is never overwritten. For example, typing a new
            // name with both cells blank stores its kana conversion in the ja-Hrkt cell and the
            // alphabet conversion of that kana in the en cell. GetTranslationCell needs exactly
            // one grid row for each of the two languages.
            try
            {
                logger.Info("START");
                var cellEn = this.GetTranslationCell("en");
                var cellKana = this.GetTranslationCell("ja-Hrkt");
                if (!string.IsNullOrEmpty(this.txtStopName.Text)
                    && !this.txtStopName.Text.Equals(this.currentStopName)
                    && string.IsNullOrEmpty(cellEn.Value?.ToString())
                    && string.IsNullOrEmpty(cellKana.Value?.ToString()))
                {
                    // Updating currentStopName first means a later Validated event with the same
                    // text does nothing.
                    this.currentStopName = this.txtStopName.Text;
                    // ひらがなの翻訳を入力
                    var hiragana = StringUtils.GetConvertKana(this.txtStopName.Text);
                    cellKana.Value = hiragana;
                    // アルファベットの翻訳を入力
                    cellEn.Value = StringUtils.GetConvertAlphabet(hiragana);
                    logger.Info("END");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 「登録」ボタンのClickイベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            // RegistProc and UpdateProc return false when the user declines the confirmation or
            // input fails a check, and the form then stays open with its values; exceptions they
            // rethrow are logged and shown here.
            try
            {
                logger.Info("START");
                bool result = true;
                if (string.IsNullOrEmpty(stopsId))
                {
                    result = this.RegistProc();
                }
                else
                {
                    result = this.UpdateProc();
                }
                if (!result)
                {
                    return;
                }

                // Setting DialogResult closes a form shown with ShowDialog and reports OK, after
                // which the caller can read RegisteredStopId following a registration.
                this.DialogResult = DialogResult.OK;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 「キャンセル」ボタンのClickイベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // IsModify is true once any pole grid cell has changed, or when a translation or
                // the name differs from the values captured at load.
                if (IsModify())
                {
                    if (ShowComfirm("変更されていますが、画面を閉じますか？") != DialogResult.Yes)
                    {
                        return;
                    }
                }

                this.DialogResult = DialogResult.Cancel;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns>入力チェック結果（入力エラーの場合はエラーメッセージ）</returns>
        private string CheckInput()
        {
            // Trimming writes back into the text box, so the trimmed name is what the duplicate
            // check, CreatePole and CreateTranslations read later. Every failure is collected
            // instead of returning at the first one, and the joined result is an empty string when
            // all checks pass, which callers test through Length.
            this.txtStopName.Text = StringUtils.TrimmingInputText(this.txtStopName.Text);
            string stopsName = this.txtStopName.Text;     // bindingSourceへの反映が遅れるため、ここで値取得
            string stopsNameKana = StringUtils.TrimmingInputText(this.GetTranslation("ja-Hrkt"));

            // 共通エラーチェック
            List<string> errorMessage = new List<string>();
            // 標柱名が未入力の場合はエラー
            if (string.IsNullOrEmpty(stopsName))
            {
                errorMessage.Add(this.lblRealName.Text + "を入力してください。");
            }
            // 停留所名（ひらがな）が未入力の場合はエラー
            if (string.IsNullOrEmpty(stopsNameKana))
            {
                errorMessage.Add($"{LangCode.GetDescription("ja-Hrkt")}を入力してください。");
            }

            //標柱情報のエラーチェック
            var row = this.dgvPoles.Rows[0];
            // 標柱名
            if(row.Cells[DGV_COL_NAME_POLE_NAME].Value != null)
            {
                // Trimmed values are written back into the hidden name and number cells so later
                // reads of the row see them.
                row.Cells[DGV_COL_NAME_POLE_NAME].Value = StringUtils.TrimmingInputText(row.Cells[DGV_COL_NAME_POLE_NAME].Value.ToString());
            }
            // 標柱番号
            if (row.Cells[DGV_COL_NAME_POLE_NUMBER].Value != null)
            {
                row.Cells[DGV_COL_NAME_POLE_NUMBER].Value = StringUtils.TrimmingInputText(row.Cells[DGV_COL_NAME_POLE_NUMBER].Value.ToString());
            }
            // (-90～90)
            var latitudeValue = row.Cells[DGV_COL_NAME_LATITUDE].Value;
            // The message uses the column header text, so changing the header in the designer
            // changes the message. A null cell, or a value that NumberUtils.IsInRange rejects for
            // -90 to 90, produces this error; for example 35.68 passes and 95 fails.
            var latitudeHeader = this.dgvPoles.Columns[DGV_COL_NAME_LATITUDE].HeaderText;
            if (latitudeValue == null 
                || !(NumberUtils.IsInRange(latitudeValue.ToString(), -90, 90)))
            {
                errorMessage.Add($"{latitudeHeader}は{-90}～{90}の範囲で入力してください。");
            }
            // (-180～180)
            var longitudeValue = row.Cells[DGV_COL_NAME_LONGITUDE].Value;
            // Same check for longitude with -180 to 180; since both checks always run, a row
            // missing both coordinates reports two messages.
            var longitudeHeader = this.dgvPoles.Columns[DGV_COL_NAME_LONGITUDE].HeaderText;
            if (longitudeValue == null
                || !(NumberUtils.IsInRange(longitudeValue.ToString(), -180, 180)))
            {
                errorMessage.Add($"{longitudeHeader}は{-180}～{180}の範囲で入力してください。");
            }
            // 標柱IDのチェック
            var stopId = txtStopId.Text;
            // 標柱タイプが標柱を選択されている場合のみチェック
            if (rdoLocationType0.Checked)
            {
                //親停留所が選択されている場合だけ停留所IDのチェックを実施
                if (string.IsNullOrEmpty(stopsId) && cmbParentStation.SelectedIndex != 0)
                {
                    // 停留所IDの書式チェック
                    // <停留所ID>_<行標柱番号>であること
                    if (!CheckStopIdFormat(stopId))
                    {
                        // Reached only for a new pole whose combo selection is past index 0, the
                        // no-parent entry; with parent S01, the ID S01_2 passes, while S01_ and
                        // T01_2 end up here. Focus moves to the ID box so the user can correct it.
                        errorMessage.Add("標柱IDの入力内容を確認してください。");
                        this.txtStopId.Focus();
                    }
                }

                //停留所を新規登録するときのみ停留所IDの重複チェック
                if (string.IsNullOrEmpty(stopsId))
                {
                    // 停留所IDの存在チェック
                    if (this.existsStopId(stopId))
                    {
                        // An empty ID never counts as taken, because existsStopId returns false
                        // for it and CreateStops then uses a generated ID; this message and the
                        // format message can both be added in one pass.
                        errorMessage.Add("既に使用されている標柱IDが入力されています。");
                        this.txtStopId.Focus();
                    }
                }
            }

            // With two failures the error dialog shows two lines.
            return string.Join(Environment.NewLine, errorMessage);
        }

        /// <summary>
        /// 停留所IDの書式が正しいかを確認
        /// </summary>
        /// <param name="stopId">停留所ID</param>
        /// <returns>正しい(true)/正しくない(false)</returns>
        private bool CheckStopIdFormat(string stopId)
        {
            // Group 2 captures everything after the first underscore, and the ID must also begin
            // with the selected parent ID plus an underscore. Example: parent S01 and ID S01_12
            // give num 12 and a matching prefix, so the result is true; S01_ gives an empty num
            // and fails. The caller runs this only when the selection is not index 0, the
            // no-parent entry.
            string parentStation = cmbParentStation.SelectedValue.ToString();
            // 区切り文字以降の値を抽出
            var match = System.Text.RegularExpressions.Regex.Match(stopId, "^(?:([^_]*)_){1}(.*)");
            var num = string.IsNullOrEmpty(stopId) ? "" : match.Groups[2].Value;

            if ((stopId.StartsWith(parentStation + "_")) && (!string.IsNullOrEmpty(num)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 停留所IDが存在するかを確認
        /// </summary>
        /// <param name="stopId">停留所ID</param>
        /// <returns>存在する(true)/存在しない(false)</returns>
        private bool existsStopId(string stopId)
        {
            // An empty ID is reported as free because CreateStops replaces it with a generated ID.
            // Otherwise the lookup is scoped to this form's timetable, so the same ID in another
            // timetable does not count.
            if (string.IsNullOrEmpty(stopId))
            {
                return false;
            }

            using (var conn = new BaseConnection())
            {
                var access = new TStopsAccess(conn);

                // データが存在する場合はtrue
                if (access.Select(this.timetableId.ToString(), stopId).Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 登録処理
        /// </summary>
        /// <returns>処理結果</returns>
        /// <remarks>
        /// ・本メソッド内で呼ばれたメソッド内でExceptionが発生した場合、呼出し元に伝播させる
        /// </remarks>
        private bool RegistProc()
        {
            // Steps run in a fixed order: confirmation, input check, duplicate-name check,
            // building the records, then the insert; each early exit returns false before anything
            // is written. The name check follows CheckInput so it sees the trimmed name.
            try
            {
                // 確認メッセージ
                if (ShowComfirm("登録します。\nよろしいですか？") == DialogResult.No)
                {
                    return false;
                }

                // 入力チェック
                var errMsg = this.CheckInput();
                if (errMsg.Length > 0)
                {
                    ShowError(errMsg);
                    return false;
                }

                // 名称の重複チェック
                var stopName = this.txtStopName.Text;
                // SelectWithStopName returns null when no stop in this timetable has the name, so
                // any match blocks registration.
                if (this.SelectWithStopName(this.txtStopName.Text) != null)
                {
                    ShowError($"入力された停留所はすでに登録されています。\n({stopName})");
                    return false;
                }

                // 標柱情報の設定
                TStops stops = this.CreatePole();
                // Translations are keyed to the final stop ID, which CreatePole may have
                // generated, so they are built after it.
                List<TTranslationsV3> translations = this.CreateTranslations(stops.StopId, stopName);

                this.InsertRecords(stops, translations);

                ShowInfo("登録しました。");

                // 登録した停留所ID
                this.RegisteredStopId = stops.StopId;

                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        /// <returns>処理結果</returns>
        /// <remarks>
        /// ・本メソッド内で呼ばれたメソッド内でExceptionが発生した場合、呼出し元に伝播させる
        /// </remarks>
        private bool UpdateProc()
        {
            // Works like RegistProc except that the duplicate-name check is skipped when the name
            // equals the one loaded, so a stop is not reported as colliding with itself, and the
            // records are written through UpdateRecords.
            try
            {
                // 確認メッセージ
                if (ShowComfirm("更新します。\nよろしいですか？") == DialogResult.No)
                {
                    return false;
                }

                // 入力チェック
                var errMsg = this.CheckInput();
                if (errMsg.Length > 0)
                {
                    ShowError(errMsg);
                    return false;
                }

                var stopName = this.txtStopName.Text;
                // 名称の重複チェック
                if (!string.Equals(stopName, this.initStopName))
                {
                    if (this.SelectWithStopName(this.txtStopName.Text) != null)
                    {
                        ShowError($"入力された停留所はすでに登録されています。\n({stopName})");
                        return false;
                    }
                }

                // 標柱情報の設定
                TStops stops = this.CreatePole();
                List<TTranslationsV3> translations = this.CreateTranslations(stops.StopId, stopName);

                // UpdateRecords replaces this stop's translations instead of merging them, so the
                // list built here becomes the complete set.
                this.UpdateRecords(stops, translations);

                ShowInfo("更新しました。");

                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 停留所
        /// </summary>
        /// <returns>停留所情報</returns>
        private TStops CreatePole()
        {
            // Builds the record from CreateStops and the single row of dgvPoles. In register mode
            // the ID from CreateStops is kept, except when a parent is chosen and the ID box is
            // empty; then the ID is the parent plus the next suffix from GetNewAddNumber, for
            // example S01 with children S01_1 and S01_3 gives S01_4. In edit mode poleID comes
            // from the hidden ID cell filled at load and serves only as the default zone ID.
            string poleID;
            try
            {
                var locationType = this.rdoLocationType1.Checked ? "1" : "0";
                TStops stops = this.CreateStops(locationType);
                var allRows = this.dgvPoles.Rows.Cast<DataGridViewRow>();

                // Only the first row is read; InitData adds exactly one row in either mode and the
                // designer disables adding rows.
                var row = this.dgvPoles.Rows[0];
                // 新規登録
                if (string.IsNullOrEmpty(stopsId))
                {
                    if (locationType.Equals("1"))
                    {
                        poleID = stops.StopId;
                    }
                    else if (string.IsNullOrEmpty(this.SelectedParentStation))
                    {
                        poleID = stops.StopId;
                    }
                    else
                    {
                        poleID = stops.StopId;
                        if (string.IsNullOrEmpty(this.txtStopId.Text))
                        {
                            var num = this.GetNewAddNumber(this.timetableId, this.SelectedParentStation); ;
                            poleID = this.SelectedParentStation + num;
                            stops.StopId = poleID;
                        }
                        // Writing the parent into the hidden cell lets the shared assignment below
                        // copy it into ParentStation; without a parent the cell stays null and
                        // ParentStation becomes an empty string.
                        row.Cells[DGV_COL_NAME_PARENT_STATION].Value = SelectedParentStation;

                    }
                }
                // 編集の場合
                else
                {
                    // 標柱IDがある場合は、そのまま格納
                    if (!string.IsNullOrEmpty(row.Cells[this.colPoleId.Name].Value?.ToString()))
                    {
                        poleID = row.Cells[this.colPoleId.Name].Value?.ToString();
                    }
                    // ない場合は、可能な連番を入れておく
                    else
                    {
                        // The loop tries StopId_1, StopId_2 and so on until no grid row's ID cell
                        // holds the candidate, then stores the result back in the cell.
                        int poleCounter = 1;
                        poleID = $"{stops.StopId}_{poleCounter}";
                        // 重複がなくなるまで被らないように連番を付ける
                        while (allRows.Count(r => (object.Equals(r.Cells[this.colPoleId.Name].Value, poleID))) > 0)
                        {
                            poleCounter++;
                            poleID = $"{stops.StopId}_{poleCounter}";
                        }
                        row.Cells[this.colPoleId.Name].Value = poleID;
                    }
                }

                if (!string.IsNullOrEmpty(stopsId))
                {
                    // In edit mode the stop code comes from the hidden number cell loaded from the
                    // record; in register mode the code CreateStops took from the ID suffix is
                    // kept.
                    stops.StopCode = row.Cells[DGV_COL_NAME_POLE_NUMBER].Value == null
                                    ? "" : row.Cells[DGV_COL_NAME_POLE_NUMBER].Value.ToString();
                }
                // decimal.Parse relies on CheckInput having rejected null and out-of-range
                // coordinates, which is why validation runs before this method.
                stops.StopLat = decimal.Parse(row.Cells[DGV_COL_NAME_LATITUDE].Value.ToString());
                stops.StopLon = decimal.Parse(row.Cells[DGV_COL_NAME_LONGITUDE].Value.ToString());
                // A null zone cell makes the zone ID default to poleID.
                stops.ZoneId = row.Cells[DGV_COL_NAME_ZONE_ID].Value == null
                                    ? poleID : row.Cells[DGV_COL_NAME_ZONE_ID].Value.ToString();
                stops.ParentStation = row.Cells[DGV_COL_NAME_PARENT_STATION].Value == null
                                    ? "" : row.Cells[DGV_COL_NAME_PARENT_STATION].Value.ToString();

                return stops;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 停留所情報作成
        /// </summary>
        /// <param name="locationType">停留所か標柱か</param>
        /// <returns>停留所情報</returns>
        private TStops CreateStops(string locationType)
        {
            try
            {
                // A next ID is fetched from the database on every call but used only when the ID
                // box is empty, as for a stop or a pole without a parent. In register mode the
                // code is the part after the first underscore, so S01_2 gives StopCode 2 and an ID
                // with no underscore gives an empty code; in edit mode the code is left empty for
                // CreatePole to fill.
                using (var conn = new BaseConnection())
                {
                    var access = new TStopsAccess(conn);

                    var newId = access.GetNextStopsId(this.timetableId);
                    var stopId = this.txtStopId.Text;
                    // 区切り文字以降の値を抽出
                    var match = System.Text.RegularExpressions.Regex.Match(stopId, "^(?:([^_]*)_){1}(.*)");
                    var num = string.IsNullOrEmpty(stopsId) ? match.Groups[2].Value : "";

                    return new TStops
                    {
                        TimetableId = this.timetableId,
                        StopId = string.IsNullOrEmpty(stopId) ? newId : stopId,
                        StopCode = num,
                        StopName = this.txtStopName.Text,
                        LocationType = locationType
                    };
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 標柱情報作成
        /// </summary>
        /// <param name="stops"></param>
        /// <returns>標柱情報</returns>
        private List<TStops> CreatePoles(TStops stops)
        {
            try
            {
                // Builds one pole record per non-empty row other than the last, each parented to
                // the given stop; the first such row's coordinates are also copied onto the stop.
                var poleStopsList = new List<TStops>();
                int poleCounter = 1;
                var allRows = this.dgvPoles.Rows.Cast<DataGridViewRow>();
                bool isFirst = true;

                // 標柱情報
                for (int i = 0; i < this.dgvPoles.Rows.Count - 1; i++)
                {
                    DataGridViewRow poleRow = dgvPoles.Rows[i];
                    if (!this.IsEmptyRow(poleRow))
                    {
                        string poleID;
                        // 標柱IDがある場合は、そのまま格納
                        if (!string.IsNullOrEmpty(poleRow.Cells[this.colPoleId.Name].Value?.ToString()))
                        {
                            poleID = poleRow.Cells[this.colPoleId.Name].Value?.ToString();
                        }
                        // ない場合は、可能な連番を入れておく
                        else
                        {
                            // Missing IDs are numbered from the running counter, which advances
                            // after each added pole, and moved forward past IDs already present in
                            // any row.
                            poleID = $"{stops.StopId}_{poleCounter}";
                            // 重複がなくなるまで被らないように連番を付ける
                            while (allRows.Count(r => (object.Equals(r.Cells[this.colPoleId.Name].Value, poleID))) > 0)
                            {
                                poleCounter++;
                                poleID = $"{stops.StopId}_{poleCounter}";
                            }
                            poleRow.Cells[this.colPoleId.Name].Value = poleID;
                        }

                        var poleStops = new TStops
                        {
                            TimetableId = this.timetableId,
                            StopId = poleID,
                            StopName = poleRow.Cells[DGV_COL_NAME_POLE_NAME].Value.ToString(),
                            StopCode = poleRow.Cells[DGV_COL_NAME_POLE_NUMBER].Value == null ? "" :
                                            poleRow.Cells[DGV_COL_NAME_POLE_NUMBER].Value.ToString(),
                            StopLat = decimal.Parse(poleRow.Cells[DGV_COL_NAME_LATITUDE].Value.ToString()),
                            StopLon = decimal.Parse(poleRow.Cells[DGV_COL_NAME_LONGITUDE].Value.ToString()),
                            LocationType = "0",
                            ParentStation = stops.StopId,
                            ZoneId = poleRow.Cells[DGV_COL_NAME_ZONE_ID].Value == null ? poleID :
                                            poleRow.Cells[DGV_COL_NAME_ZONE_ID].Value.ToString()
                        };

                        // 一番目の標柱の緯度経度を停留所に設定
                        if (isFirst)
                        {
                            stops.StopLat = poleStops.StopLat;
                            stops.StopLon = poleStops.StopLon;
                            isFirst = false;
                        }

                        poleStopsList.Add(poleStops);
                        poleCounter++;
                    }
                }

                return poleStopsList;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 停留所翻訳情報作成
        /// </summary>
        /// <param name="stopId">停留所ID</param>
        /// <param name="stopName">停留所名</param>
        /// <returns>停留所翻訳情報</returns>
        private List<TTranslationsV3> CreateTranslations(string stopId, string stopName)
        {
            // Japanese always comes first and uses the name box text, then each translation grid
            // row adds its language code; languages whose text is empty produce no record. Every
            // record points to the stop through RecordId and the stop_name field, so a name plus a
            // kana translation yields two records with the same RecordId.
            var langs = new List<string>() { "ja" };
            langs.AddRange(from DataGridViewRow row in this.dgvTrans.Rows
                           select row.Cells[TransColName.Language].Value.ToString());

            var result = new List<TTranslationsV3>();
            foreach (var lang in langs)
            {
                // 日本語は停留所名を使用。日本語以外は取得できた翻訳を使用。
                var trans = lang == "ja" ? stopName : this.GetTranslation(lang);
                if (!string.IsNullOrEmpty(trans))
                {
                    result.Add(new TTranslationsV3
                    {
                        TimetableId = this.timetableId,
                        TableName = TTranslationsAccess.TableName.Stops,
                        FieldName = "stop_name",
                        Language = lang,
                        Translation = trans,
                        RecordId = stopId
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// TStopsへの登録（トランザクション制御）
        /// </summary>
        /// <param name="stops">停留所情報 </param>
        /// <param name="translations">停留所翻訳情報</param>
        private void InsertRecords(TStops stops, List<TTranslationsV3> translations)
        {
            // TStopsとTTranslationsに登録
            using (var conn = new BaseConnection())
            {
                // The stop and all its translations share one transaction, so a failure on any
                // insert rolls back the stop as well and the exception reaches RegistProc.
                var tran = conn.BeginTransaction();
                try
                {
                    var tStopAccess = new TStopsAccess(conn);
                    var translationAccess = new TTranslationsAccess(conn);

                    // TStopsに登録
                    tStopAccess.Insert(stops);

                    // TTranslationsに登録
                    foreach (var translation in translations)
                    {
                        translationAccess.Insert(translation);
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    logger.Error(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// TStopsの更新（トランザクション制御）
        /// </summary>
        /// <param name="stops">停留所情報 </param>
        /// <param name="translations">停留所翻訳情報</param>
        private void UpdateRecords(TStops stops, List<TTranslationsV3> translations)
        {
            // TStopsとTTranslationsを更新
            using (var conn = new BaseConnection())
            {
                // Old translations keyed to this stop ID are deleted before the fresh list is
                // inserted, so no language is stored twice. The reference count is taken after
                // that delete and uses the new stop name, and name-keyed translations are deleted
                // only when it is at most 1. Any failure rolls back the stop update too.
                var tran = conn.BeginTransaction();
                try
                {
                    var tStopsAccess = new TStopsAccess(conn);
                    var translationAccess = new TTranslationsAccess(conn);

                    // TStopsを更新
                    tStopsAccess.Update(stops);

                    // TTranslationsを削除
                    translationAccess.Delete(this.timetableId, TTranslationsAccess.TableName.Stops,
                                             TTranslationsAccess.FieldName.StopName, stops.StopId, null);
                    // 参照件数が「0件」または「自分自身だけ」である場合は「停留所名」が「停留所ID」と
                    // 紐づいていたため「停留所名」のデータも削除する
                    if (translationAccess.ReferenceCount(this.timetableId,
                                                         TTranslationsAccess.TableName.Stops,
                                                         TTranslationsAccess.FieldName.StopName, stops.StopName) <= 1)
                    {
                        translationAccess.DeleteByValue(this.timetableId, TTranslationsAccess.TableName.Stops,
                                                        TTranslationsAccess.FieldName.StopName, stops.StopName);
                    }
                    // TTranslationsに登録
                    foreach (var translation in translations)
                    {
                        translationAccess.Insert(translation);
                    }

                    tran.Commit();
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    logger.Error(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 画面描画初期化(新規登録)
        /// </summary>
        /// <param name="stopName">停留所名</param>
        private bool InitData(string stopName = null)
        {
            // パラメータで停留所名が渡された場合
            if (!string.IsNullOrEmpty(stopName))
            {
                // A passed name is shown locked. The stop ID box starts empty and locked; choosing
                // the pole type unlocks it. One blank pole row is added because CheckInput and
                // CreatePole read row 0. The snapshot stores the passed name, so Cancel sees no
                // change until the user edits something.
                this.txtStopName.Text = stopName;
                this.txtStopName.ReadOnly = true;
            }

            // 停留所
            this.txtStopId.Text = string.Empty;
            this.txtStopId.ReadOnly = true;

            // 標柱
            this.dgvPoles.Rows.Add();

            // 翻訳
            TranslationTable transTable = new TranslationTable();
            this.InitTranslationView(transTable);
            this.SetInitialValue(stopName, transTable);

            return true;
        }

        /// <summary>
        /// 画面描画初期化(編集)
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="stopsId">停留所ID</param>
        private bool InitData(decimal timetableId, string stopsId)
        {
            // Only the first record returned is shown. Values are added in the grid's column
            // order, from the hidden ID through the parent ID, so reordering the designer columns
            // would shift them; coordinates pass through NumberUtils.ToDegree for display. The
            // snapshot is taken from the same loaded data, so IsModify compares against what was
            // read.
            using (var connInfo = new BaseConnection())
            {
                var access = new GTFSAccess181(connInfo);
                var stops = access.SelectStopsPoles(timetableId.ToString(), stopsId);

                if (stops.Count == 0)
                {
                    ShowError($"停留所が存在しません。\n停留所({stopsId})");
                    return false;
                }

                var stop = stops[0];
                var transTable = this.GetTranslations(timetableId, stop.StopId, stop.StopName);

                this.txtStopName.Text = stop.StopName;
                this.txtStopId.Text = stopsId;
                this.txtStopId.ReadOnly = true;

                this.dgvPoles.Rows.Add(
                    stop.StopId,
                    stop.StopName,
                    stop.StopCode,
                    NumberUtils.ToDegree(stop.StopLat.ToString()),
                    NumberUtils.ToDegree(stop.StopLon.ToString()),
                    stop.ZoneId,
                    stop.DisplayUsed,
                    stop.ParentStation
                );

                this.InitTranslationView(transTable);
                this.SetInitialValue(stop.StopName, transTable);
            }

            return true;
        }

        /// <summary>
        /// 翻訳グリッド初期化
        /// </summary>
        /// <param name="transTable">翻訳テーブル</param>
        private void InitTranslationView(TranslationTable transTable)
        {
            // Clearing first keeps repeated calls from duplicating rows, which GetTranslationCell
            // would reject through Single. Japanese is left out, so CreateTranslations takes it
            // from the name box instead. Selecting the ja-Hrkt cell highlights the kana
            // translation, the one CheckInput requires.
            this.dgvTrans.Rows.Clear();
            foreach (var item in transTable.Items)
            {
                // 日本語は別途編集エリアがあるため、非表示
                if (item.Language == "ja")
                {
                    continue;
                }

                // グリッド表示
                var rowIndex = this.dgvTrans.Rows.Add();
                var row = this.dgvTrans.Rows[rowIndex];
                row.Cells[TransColName.Id].Value = item.Id;
                row.Cells[TransColName.Language].Value = item.Language;
                row.Cells[TransColName.LanguageJa].Value = LangCode.GetDescription(item.Language);
                row.Cells[TransColName.Translation].Value = item.Translation;
                if (item.Language == "ja-Hrkt")
                {
                    row.Cells[TransColName.Translation].Selected = true;
                }
            }
        }

        /// <summary>
        /// 停留所名で停留所情報取得
        /// </summary>
        /// <param name="stopsName">停留所名</param>
        /// <returns>停留所情報</returns>
        private TStops SelectWithStopName(string stopsName)
        {
            // Returns null when no stop with that name exists in this timetable; callers treat any
            // non-null result as a duplicate.
            TStops result = null;

            // 接続
            using (var conn = new BaseConnection())
            {
                try
                {
                    var tStopsAccess = new TStopsAccess(conn);
                    result = tStopsAccess.SelectWithStopName(this.timetableId.ToString(), stopsName);

                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    throw ex;
                }
            }

            return result;
        }

        /// <summary>
        /// 空白行かどうか確認
        /// </summary>
        /// <param name="row">標柱DataGridViewの行</param>
        /// <returns>true:空白 false:なんらかの値がある</returns>
        private bool IsEmptyRow(DataGridViewRow row)
        {
            // The ID column is ignored because generated IDs are written into it; a row counts as
            // empty only when every other cell is null, so a cell holding an empty string makes it
            // non-empty.
            for (int j = 0; j < row.Cells.Count; j++)
            {
                // colPoleId以外なんらかの値があればfalse
                if (!(string.Equals(row.Cells[j].OwningColumn.Name, this.colPoleId.Name))
                    && row.Cells[j].Value != null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 初期値設定
        /// </summary>
        /// <param name="stopName">変更前の停留所名</param>
        /// <param name="transTable">変更前の停留所翻訳情報</param>
        private void SetInitialValue(string stopName, TranslationTable transTable)
        {
            // These values are the baseline IsModify compares against.
            this.initStopName = stopName;
            this.initTransTable = transTable;
        }

        /// <summary>
        /// 変更判定
        /// </summary>
        /// <returns>true:変更あり false:変更なし</returns>
        private bool IsModify()
        {
            // 変更判定済みはtrue
            if (isModify)
            {
                // The flag is set by DataGridView_CellEndEdit and nothing in this form resets it,
                // so one changed pole cell keeps the result true even if the edit is later undone.
                return isModify;
            }

            // 翻訳に変更がない場合は停留所名の変更有無を返す
            if (this.dgvTrans.Rows.Cast<DataGridViewRow>()
                    .Select(row => row.Cells[TransColName.Language].Value.ToString())
                    .All(lang => this.initTransTable[lang] == this.GetTranslation(lang)))
            {
                // Reached only when every translation row matches its loaded value; for example a
                // loaded name A and name box text B give true even with no translation edits.
                return !(string.Equals(this.initStopName, this.txtStopName.Text.ToString()));
            }

            // 翻訳に変更がある場合はtrue
            return true;
        }

        /// <summary>
        /// DataGridView_CellBeginEditイベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The designer wires this only to dgvPoles. The text before editing is kept in
            // cellBeginValue for CellEndEdit to compare, with null stored as an empty string.
            var grid = sender as DataGridView;
            // グリッド以外 or 行ヘッダ or 列ヘッダ場合は以下の処理を行わない
            if (grid == null || e.ColumnIndex < 0 || e.RowIndex < 0) { return; }

            try
            {
                logger.Info("START");
                // 編集開始前の文字列をとっておく(nullの場合、string.empty)
                if (grid[e.ColumnIndex, e.RowIndex].Value != null)
                {
                    this.cellBeginValue = grid[e.ColumnIndex, e.RowIndex].Value.ToString();
                }
                else
                {
                    this.cellBeginValue = string.Empty;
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
        /// DataGridView_CellEndEditイベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Compares the cell's final text with cellBeginValue; a null value after editing is
            // not counted as a change. Example: latitude 35.1 edited to 35.2 sets isModify, while
            // retyping 35.1 does not.
            var grid = sender as DataGridView;
            // グリッド以外 or 行ヘッダ or 列ヘッダ場合は以下の処理を行わない
            if (grid == null || e.ColumnIndex < 0 || e.RowIndex < 0) { return; }

            try
            {
                logger.Info("START");
                // CellBeginEditの時点と値が変化した場合、表示・代替文字列は「変更あり」になる
                if (grid[e.ColumnIndex, e.RowIndex].Value != null)
                {
                    if (!string.Equals(this.cellBeginValue, grid[e.ColumnIndex, e.RowIndex].Value.ToString()))
                    {
                        this.isModify = true;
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
        /// 翻訳テーブル取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="stopId">停留所ID</param>
        /// <param name="stopName">停留所名</param>
        /// <returns>翻訳テーブル</returns>
        private TranslationTable GetTranslations(decimal timetableId, string stopId, string stopName)
        {
            try
            {
                // Translations are looked up by stop ID first; only when none exist are those
                // matched on the stop name text used, and UpdateRecords later rekeys them to the
                // ID by deleting and reinserting.
                using (var conn = new BaseConnection())
                {
                    var access = new TTranslationsAccess(conn);
                    var translations = access.SelectV3(timetableId, TTranslationsAccess.TableName.Stops, 
                                                       TTranslationsAccess.FieldName.StopName, stopId, null);
                    // 停留所IDと紐づいていない場合は、停留所名から取得
                    if (translations.Count == 0)
                    {
                        translations = access.SelectByValue(timetableId, TTranslationsAccess.TableName.Stops, 
                                                            TTranslationsAccess.FieldName.StopName, stopName);
                    }
                    return new TranslationTable(translations);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 翻訳セル取得
        /// </summary>
        /// <param name="lang">言語</param>
        /// <returns>セル</returns>
        private DataGridViewCell GetTranslationCell(string lang)
        {
            // Language codes compare case-insensitively, so en matches EN. Single throws when no
            // row, or more than one row, has the language, so callers depend on exactly one row
            // per language.
            return this.dgvTrans.Rows.Cast<DataGridViewRow>().Single(
                    row => row.Cells[TransColName.Language].Value.ToString().ToLower() == lang.ToLower()
                            ).Cells[TransColName.Translation];
        }

        /// <summary>
        /// 翻訳取得
        /// </summary>
        /// <param name="lang">言語</param>
        /// <returns>翻訳</returns>
        private string GetTranslation(string lang)
        {
            // A null cell becomes an empty string, which CheckInput treats as missing and
            // CreateTranslations skips.
            var value = this.GetTranslationCell(lang).Value;
            if (value == null)
            {
                return string.Empty;
            }

            return value.ToString();
        }

        /// <summary>
        /// 親停留所コンボボックスの設定
        /// </summary>
        private void SetParentStationComboBox(string parentStation = null)
        {
            // 設定中は選択変更イベントを解除
            this.cmbParentStation.SelectedValueChanged -= this.CmbParentStation_SelectedValueChanged;
            // The handler is detached during binding so filling the list and presetting the value
            // do not rewrite the stop ID box; it is reattached at the end. Candidates are this
            // timetable's stops selected with "1", listed as ID:name after a leading entry with an
            // empty ID. With no candidates the combo is disabled and holds only that entry.
            using (var conn = new BaseConnection())
            {
                var access = new TStopsAccess(conn);
                var stations = access.SelectForParentStation(this.timetableId.ToString(), "1");
                var dataSource = new List<DropDownData> { new DropDownData { StopId = string.Empty, StopName = "親停留所なし" } };
                if(stations.Count > 0)
                {
                    foreach (var station in stations)
                    {
                        dataSource.Add(new DropDownData { StopId = station.StopId, StopName = station.StopId + ":" + station.StopName });
                    }
                }
                else
                {
                    this.cmbParentStation.Enabled = false;
                }
                //バインド順はこれ以下に従う
                this.cmbParentStation.DataSource = new BindingList<DropDownData>(dataSource);
                this.cmbParentStation.ValueMember = "StopId";
                this.cmbParentStation.DisplayMember = "StopName";
            }
            // An empty value selects the no-parent entry, whose StopId is empty.
            this.cmbParentStation.SelectedValue = string.IsNullOrEmpty(parentStation) ? string.Empty : parentStation;
            this.cmbParentStation.SelectedValueChanged += this.CmbParentStation_SelectedValueChanged;
        }

        /// <summary>
        /// 親停留所情報取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="stopId">停留所ID</param>
        /// <returns>親停留所情報</returns>
        private TStops GetParentStation(decimal timetableId, string stopId)
        {
            try
            {
                using (var conn = new BaseConnection())
                {
                    var access = new TStopsAccess(conn);
                    // Returns the parent record of the given stop, or null, in which case Load
                    // decides between a stop and a pole without a parent.
                    return access.SelectParent(timetableId.ToString(), stopId);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 停留所取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="stopId">停留所ID</param>
        /// <returns>停留所情報</returns>
        private TStops GetStops(decimal timetableId, string stopId)
        {
            try
            {
                using (var conn = new BaseConnection())
                {
                    var access = new TStopsAccess(conn);
                    // Only the first matching record is used.
                    return access.Select(timetableId.ToString(), stopId)[0];
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 停留所IDが親停留所IDのどちらかで
        /// 参照されているかを調べる
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="stopId">停留所ID</param>
        /// <returns>参照されている</returns>
        private bool IsRefferedParentStation(decimal timetableId, string stopId)
        {
            try
            {
                using (var conn = new BaseConnection())
                {
                    var access = new TStopsAccess(conn);
                    return access.SelectChildren(timetableId.ToString(), stopId).Count() > 0;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 親IDに付ける連番取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="parentStation">親停留所ID</param>
        /// <returns>連番（区切り文字を含む）</returns>
        private string GetNewAddNumber(decimal timetableId, string parentStation)
        {
            try
            {
                // Suffixes come from existing children: the part after the last underscore when
                // there is one, else the child ID with the parent text removed, skipping a child
                // as long as the parent. The widest suffix sets the zero padding, and the next
                // value is the highest numeric suffix plus one, or 1 with none. Example: parent
                // S01 with S01_01 and S01_02 gives _03; children S0101 and S0102 give 03; no
                // children give _1; S01_9 gives _10 because padding never truncates.
                using (var conn = new BaseConnection())
                {
                    var access = new TStopsAccess(conn);
                    var stops = access.SelectChildren(timetableId.ToString(), parentStation);
                    var suffixList = new List<int>();
                    int digits = 1;
                    bool containsSeparator = true;

                    foreach (var stop in stops)
                    {
                        string suffix;

                        if (stop.StopId.IndexOf('_') != -1)
                        {
                            string[] lastStopsId = stop.StopId.Split('_');
                            suffix = lastStopsId[lastStopsId.Length - 1];
                            containsSeparator = true;
                        }
                        else
                        {
                            if (stop.StopId.Length == parentStation.Length)
                            {
                                continue;
                            }

                            suffix = stop.StopId.Replace(parentStation, "");
                            containsSeparator = false;
                        }

                        if (suffix.Length > digits)
                        {
                            digits = suffix.Length;
                        }

                        int value;
                        if (int.TryParse(suffix, out value))
                        {
                            suffixList.Add(value);
                        }
                    }

                    var nextSuffix = 1;
                    // 行標柱番号が1つでもあった場合
                    if (suffixList.Count() > 0)
                    {
                        suffixList.Sort();
                        suffixList.Reverse();
                        // Sorting then reversing puts the largest value first, so this adds one to
                        // the maximum.
                        nextSuffix = nextSuffix + suffixList.First();
                    }

                    // Whether a leading underscore is added follows the last child processed,
                    // starting as true, so with mixed styles the result depends on the order the
                    // children were returned in.
                    var result = containsSeparator ? "_" + nextSuffix.ToString().PadLeft(digits, '0') : nextSuffix.ToString().PadLeft(digits, '0');

                    return result;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }
        #region イベント

        /// <summary>
        /// 区分ラジオボタンのCheckedChangedイベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void rdoLocationType1_CheckedChanged(object sender, EventArgs e)
        {
            // Wired only to rdoLocationType0, so it runs both when the pole radio gets checked and
            // when choosing the stop radio unchecks it. For a pole the parent combo and ID format
            // hint appear, and the ID box unlocks only in register mode. For a stop the combo
            // returns to the no-parent entry and the ID box is cleared and locked, so CreateStops
            // uses a generated ID.
            if(this.rdoLocationType0.Checked)
            {
                cmbParentStation.Enabled = true;
                this.lblStopIdDescription.Visible = true;
                //編集時は入力しなおせないようにUIで制御
                if (string.IsNullOrEmpty(stopsId))
                {
                    txtStopId.ReadOnly = false;
                }
            }
            else
            {
                cmbParentStation.Enabled = false;
                this.lblStopIdDescription.Visible = false;
                // Selecting index 0 raises SelectedValueChanged once that handler is attached,
                // which also clears the ID box.
                cmbParentStation.SelectedIndex = 0;
                txtStopId.ReadOnly = true;
                txtStopId.Text = string.Empty;
            }
        }
        /// <summary>
        /// ドロップダウンで選択した場所を確定した時にStopIdを自動生成する
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void CmbParentStation_SelectedValueChanged(object sender, EventArgs e)
        {
            // selectParentStation starts empty, so first picking the no-parent entry does nothing;
            // any later change clears the ID box and, for a real parent, prefills it. Errors here
            // are only logged, not shown.
            try
            {
                logger.Info("START");
                // 選択値が変わっていない場合は処理しない
                if (this.selectParentStation == this.cmbParentStation.SelectedValue.ToString())
                {
                    return;
                }
                this.selectParentStation = this.cmbParentStation.SelectedValue.ToString();
                txtStopId.Text = "";
                if (!string.IsNullOrEmpty(selectParentStation))
                {
                    // Pre-fills "<parent>_" so the user adds only the pole number in the format
                    // CheckStopIdFormat requires.
                    txtStopId.Text = selectParentStation + "_"; 
                }
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        #endregion
    }
}
