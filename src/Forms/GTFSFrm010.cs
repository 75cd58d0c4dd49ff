/*
 * Registers a new agency or edits an existing one; which mode applies depends on whether an agency
 * ID reaches the constructor. On load, edit mode reads the row into the text boxes and locks the
 * representation combo. Both modes then fill the combo from the representation agencies and
 * snapshot the initial values, which later change checks compare against. The register button
 * validates, checks for a duplicate corporate number, then inserts or updates inside a
 * transaction; on success it exposes RegisteredAgencyId and RegisteredRepresentationId and sets
 * DialogResult to OK. The detail button builds the same TAgency and passes it to GTFSFrm011
 * instead of saving it here, while the import button opens GTFSFrm600.
 */
namespace GTFSApp.Forms
{
    using log4net;
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using GTFSApp.Base;
    using GTFSApp.Utility;
    using GTFSApp.DTO.Table;

    /// <summary>
    /// 事業者登録画面
    /// </summary>
    public partial class GTFSFrm010 : BaseForm
    {

        #region 定数

        /// <summary>
        ///画面名：事業者登録
        /// </summary>
        private const string FORM_TITLE_REGIST = "事業者登録";

        /// <summary>
        /// 画面名：事業者更新
        /// </summary>
        private const string FORM_TITLE_EDIT = "事業者更新";

        #endregion

        #region クラス変数

        // ロギングクラスの初期化
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region コンストラクタ

        /// <summary>
        /// 事業者更新時の引数付きコンストラクタ
        /// </summary>
        /// <param name="agencyId">事業者ID</param>
        /// <param name="representationId">代表事業者ID</param>
        public GTFSFrm010(string agencyId = null, string representationId = null)
        {
            // Only the IDs are stored here and nothing is read from the database yet. A null or
            // empty agencyId means new registration, and Load, the detail button and the register
            // button each repeat that test.
            InitializeComponent();

            this.agencyId = agencyId;
            this.representationId = representationId;

            logger.Info("パラメータ（agencyId:" + agencyId + "）");
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 登録した代表事業者IDに値を返す為のプロパティ
        /// </summary>
        public string RegisteredRepresentationId { get; private set; }

        /// <summary>
        /// 登録した事業者IDに値を返す為のプロパティ
        /// </summary>
        public string RegisteredAgencyId { get; private set; }

        /// <summary>
        /// 選択された代表事業者IDに値を返す為のプロパティ
        /// </summary>
        private string SelectedRepresentationId => cmbRepresentationAgency.SelectedValue?.ToString();

        /// <summary>
        /// 選択された代表事業者IDに値を返す為のプロパティ
        /// </summary>
        private string SelectedRepresentationAgencyId => cmbRepresentationAgency.SelectedValue?.ToString();

        /// <summary>
        /// 外部から受け取る事業者ID
        /// </summary>
        private readonly string agencyId;

        /// <summary>
        /// 外部から受け取る代表事業者ID
        /// </summary>
        private readonly string representationId;

        /// <summary>
        /// 代表事業者IDの初期値
        /// </summary>
        private string initRepresentationId;

        /// <summary>
        /// 事業者名の初期値
        /// </summary>
        private string initAgencyName;

        /// <summary>
        /// 事業者IDの初期値
        /// </summary>
        private string initAgencyId;

        /// <summary>
        ///事業者URLの初期値
        /// </summary>
        private string initAgencyURL;
            
        #endregion

        #region イベント

        /// <summary>
        /// 事業者登録画面：ロード
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void GTFSFrm010_Load(object sender, EventArgs e)
        {
            // Any exception during loading is logged and shown in a message, and the form stays
            // open.
            try
            {
                logger.Info("START");

                // 新規登録時
                if (string.IsNullOrEmpty(agencyId))
                {
                    this.Text = FORM_TITLE_REGIST;
                }
                else
                {
                    this.Text = FORM_TITLE_EDIT;
                    // In edit mode the representation combo is disabled, so the representation ID
                    // selected at load is the one used when saving.
                    cmbRepresentationAgency.Enabled = false;

                    // If no row exists for the passed ID, InitData shows the error and the form
                    // closes before the combo is filled or the snapshot is taken.
                    if (!this.InitData())
                    {
                        Close();
                        return;
                    }
                }

                // A null or empty representationId selects the blank "新規登録" entry; otherwise the
                // entry with that agency ID is selected.
                SetRepresentationAgencyComboBox(representationId);
                // The snapshot must come after the text boxes and the combo are filled, because
                // IsModify and the ID-change tests compare against these values.
                SetInitialValue();

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 事業者登録画面：詳細設定ボタンクリック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void BtnDetail_Click(object sender, EventArgs e)
        {
            // Failures are logged and shown, and DialogResult is left unchanged.
            try
            {
                logger.Info("START");
                
                // 入力チェック
                if (!this.CheckInput())
                {
                    // CheckInput has already trimmed the boxes and shown its messages.
                    return;
                }

                // 法人番号の重複チェック
                if (string.IsNullOrEmpty(agencyId) || !string.IsNullOrEmpty(agencyId) && !initAgencyId.Equals(txtAgencyId.Text))
                {
                    // The duplicate lookup runs for a new agency, or in edit mode only when the
                    // corporate number differs from the snapshot, so an unchanged ID never matches
                    // its own row.
                    if (GetAgency(txtAgencyId.Text) != null)
                    {
                        ShowError(string.Format("入力された法人番号はすでに登録されています。\n({0})", txtAgencyId.Text));
                        return;
                    }
                }

                // The agency is only built here, not saved; timezone and language are fixed at
                // "Asia/Tokyo" and "ja". RepresentationId is the raw combo value, so it is an
                // empty string when "新規登録" is selected.
                TAgency agency = new TAgency
                {
                    AgencyId = txtAgencyId.Text.ToString(),
                    AgencyName = txtAgencyName.Text.ToString(),
                    AgencyUrl = txtAgencyURL.Text.ToString(),
                    AgencyTimezone = "Asia/Tokyo",
                    AgencyLang = "ja",
                    RepresentationId = this.SelectedRepresentationAgencyId
                };

                // 法人番号が変更された場合
                string updateAgencyId = null;
                // updateAgencyId carries the old ID only when editing and the ID was changed;
                // otherwise it stays null.
                if (!string.IsNullOrEmpty(agencyId) && !initAgencyId.Equals(txtAgencyId.Text))
                {
                    updateAgencyId = initAgencyId;
                }

                // GTFSFrm011 receives the built agency, a flag that is true for new registration,
                // the old ID (or null), and the selected representation ID.
                using (var form = new GTFSFrm011(agency, string.IsNullOrEmpty(agencyId), updateAgencyId, this.SelectedRepresentationAgencyId))
                {
                    // This form reports OK only when the detail dialog returns OK; setting
                    // DialogResult closes a form shown with ShowDialog.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        DialogResult = DialogResult.OK;
                        RegisteredAgencyId = txtAgencyId.Text.ToString();

                        // An empty selection means the agency is its own representative, so its
                        // own ID is returned. Example: "新規登録" with ID "X" gives "X".
                        if (string.IsNullOrEmpty(this.SelectedRepresentationId))
                        {
                            RegisteredRepresentationId = txtAgencyId.Text.ToString();
                        }
                        else if (!string.IsNullOrEmpty(agencyId) && initAgencyId.Equals(initRepresentationId))
                        {
                            // When editing an agency that was its own representative, the new ID
                            // is returned so a renumbered ID is followed. Example: initial ID and
                            // representation "A", text changed to "B": the combo still holds "A",
                            // but "B" is returned.
                            RegisteredRepresentationId = txtAgencyId.Text.ToString();
                        }
                        else
                        {
                            RegisteredRepresentationId = this.SelectedRepresentationId;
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
        /// 事業者登録画面：取込ボタンクリック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void BtnImport_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Warns that if the import runs, the imported agency is registered instead of the
                // one typed here.
                ShowInfo("次画面で取り込みを実行した場合、\n入力した事業者ではなく、\n取り込みした事業者が登録されます。");

                using (var form = new GTFSFrm600())
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // Both registered IDs are set to the import's representation ID only when
                        // at least one timetable was registered; DialogResult is OK either way.
                        if (form.RegisterTimetableIds.Count > 0)
                        {
                            RegisteredAgencyId = form.RegisterRepresentationId;
                            RegisteredRepresentationId = form.RegisterRepresentationId;
                        }
                        this.DialogResult = DialogResult.OK;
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
        /// 事業者登録画面：登録ボタンクリック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void BtnRegist_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // RegistProc and UpdateProc return false when the user declines, validation fails
                // or the ID is a duplicate. Their exceptions reach the catch below.
                bool isSuccess = true;
                // 登録処理
                if (string.IsNullOrEmpty(agencyId))
                {
                    isSuccess = RegistProc();
                }
                else
                {
                    isSuccess = UpdateProc();
                }

                if (!isSuccess)
                {
                    return;
                }

                // Same rule as in the detail button: an empty selection, or an edited agency that
                // was its own representative, yields the entered ID; otherwise the selected one.
                if (string.IsNullOrEmpty(this.SelectedRepresentationId))
                {
                    RegisteredRepresentationId = txtAgencyId.Text.ToString();
                }
                else if (!string.IsNullOrEmpty(agencyId) && initAgencyId.Equals(initRepresentationId))
                {
                    RegisteredRepresentationId = txtAgencyId.Text.ToString();
                } 
                else
                {
                    RegisteredRepresentationId = this.SelectedRepresentationId;
                }

                // The text box holds the trimmed value, since CheckInput wrote it back.
                RegisteredAgencyId = txtAgencyId.Text;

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
        /// 事業者登録画面：キャンセルボタンクリック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                
                // The confirmation appears only when IsModify finds a difference; any answer other
                // than Yes keeps the form open.
                if (this.IsModify() && ShowComfirm("変更されていますが、画面を閉じますか？") != DialogResult.Yes)
                {
                    return;
                }

                // Setting Cancel closes a modal form without saving.
                DialogResult = DialogResult.Cancel;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 事業者テーブル登録処理
        /// </summary>
        private bool RegistProc()
        {
            // Steps run in order: confirmation, validation, duplicate check, insert. Any result
            // other than No from the confirmation proceeds.
            try
            {
                // 登録確認
                if (ShowComfirm("登録します。\nよろしいですか？") == DialogResult.No)
                {
                    return false;
                }

                // 入力チェック
                if (!this.CheckInput())
                {
                    return false;
                }

                // すでに入力された法人番号がテーブルに存在するかの判定
                if (this.GetAgency(txtAgencyId.Text) != null)
                {
                    ShowError(string.Format("入力された法人番号はすでに登録されています。\n({0})", txtAgencyId.Text));
                    return false;
                }

                // 事業者テーブルへの登録
                InsertAgency();

                // The ID is stored in Utils only when Utils has none yet, so an earlier stored ID
                // is kept.
                if (Utils.GetRegisteredAgencyId() == null)
                {
                    Utils.SetRegisteredAgencyId(txtAgencyId.Text);
                }

                ShowInfo("登録しました。");

                return true;

            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // Rethrown so BtnRegist_Click logs it again and shows the message.
                throw ex;
            }
        }

        /// <summary>
        /// 事業者テーブル登録
        /// </summary>
        private void InsertAgency()
        {
            // Uses its own connection and transaction; any exception rolls back, is logged and
            // rethrown.
            using (var dbcon = new BaseConnection())
            {
                var transaction = dbcon.BeginTransaction();

                try
                {
                    var agencyAccess = new DAO.Table.TAgencyAccess(dbcon);

                    // An empty combo selection makes the new agency its own representative.
                    // Example: "新規登録" with ID "X" inserts RepresentationId "X".
                    TAgency agency = new TAgency
                    {
                        AgencyId = txtAgencyId.Text.ToString(),
                        AgencyName = txtAgencyName.Text.ToString(),
                        AgencyUrl = txtAgencyURL.Text.ToString(),
                        AgencyTimezone = "Asia/Tokyo",
                        AgencyLang = "ja",
                        RepresentationId = string.IsNullOrEmpty(this.SelectedRepresentationAgencyId) ? txtAgencyId.Text.ToString() : this.SelectedRepresentationAgencyId
                    };
                    agencyAccess.Insert(agency);

                    transaction.Commit();

                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    logger.Error(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 事業者テーブル更新処理
        /// </summary>
        /// <returns>更新成功判定</returns>
        private bool UpdateProc()
        {
            // Order matters: confirm, validate, then the duplicate check on the trimmed text.
            try
            {
                // 更新確認
                if (ShowComfirm("更新します。\nよろしいですか？") == DialogResult.No)
                {
                    return false;
                }

                // 入力チェック
                if (!this.CheckInput())
                {
                    return false;
                }

                // 法人番号が入力値と異なるか判定
                bool changedAgencyId = !initAgencyId.Equals(txtAgencyId.Text);

                // 上記判定がTrueかつ法人番号がテーブルに存在するかの判定
                if (changedAgencyId && GetAgency(txtAgencyId.Text) != null)
                {
                    ShowError(string.Format("入力された法人番号はすでに登録されています。\n({0})", txtAgencyId.Text));
                    return false;
                }

                // 事業者テーブル更新
                UpdateAgency(changedAgencyId);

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
        /// 事業者テーブル更新
        /// </summary>
        /// <param name="changedAgencyId">事業者ID変更判定</param>
        private void UpdateAgency(bool changedAgencyId)
        {
            // The base update and every cascade share one transaction, so a failure at any step
            // rolls back all of them.
            using (var dbcon = new BaseConnection())
            {
                var transaction = dbcon.BeginTransaction();

                try
                {
                    var agencyAccess = new DAO.Table.TAgencyAccess(dbcon);

                    // The stored row is read by the initial ID through GetAgency's own connection
                    // before anything is changed. isRepresentationAgency is true when that row
                    // names itself as representative.
                    var agency = GetAgency(initAgencyId);
                    var isRepresentationAgency = initAgencyId.Equals(agency.RepresentationId);

                    // A self-representative agency keeps pointing at itself under the new ID; any
                    // other agency takes the combo value selected at load.
                    TAgency newAgency = new TAgency
                    {
                        AgencyId = txtAgencyId.Text.ToString(),
                        AgencyName = txtAgencyName.Text.ToString(),
                        AgencyUrl = txtAgencyURL.Text.ToString(),
                        RepresentationId = isRepresentationAgency ? txtAgencyId.Text.ToString() : this.SelectedRepresentationAgencyId
                    };

                    // 事業者テーブルのUpdate
                    agencyAccess.UpdateAgencyBase(newAgency, agencyId);

                    // 事業者IDが変更された場合
                    if (changedAgencyId)
                    {
                        // Only a self-representative agency has its ID propagated as
                        // representation ID, moving timetable and agency rows from the
                        // constructor's representationId to the new ID so dependent agencies
                        // follow.
                        if (isRepresentationAgency)
                        {
                            // 時刻表テーブルの代表者IDを変更
                            var timetableAccess = new DAO.Table.TTimetableAccess(dbcon);
                            // Timetable rows whose representation ID is the old value are switched
                            // to the new ID.
                            timetableAccess.UpdateRepresentationId(representationId, txtAgencyId.Text);

                            // 事業者テーブルの代表者IDを変更
                            agencyAccess.UpdateRepresentationId(representationId, txtAgencyId.Text);
                        }

                        // 事業者独自項目テーブルの事業者ID変更
                        var agencyJpAccess = new DAO.Table.TAgencyJpAccess(dbcon);
                        // On any ID change, agency_jp rows are re-keyed from the constructor's
                        // agencyId to the new ID.
                        agencyJpAccess.UpdateAgencyId(agencyId, txtAgencyId.Text);

                        // 路線テーブルの事業者ID変更
                        var routesAccess = new DAO.Table.TRoutesAccess(dbcon);
                        // Route rows are re-keyed the same way, inside the same transaction.
                        routesAccess.UpdateAgencyId(agencyId, txtAgencyId.Text);
                    }

                    // Commit happens only after every update above has succeeded.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    logger.Error(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 画面初期値設定
        /// </summary>
        private bool InitData()
        {
            // Reads the row for the constructor's ID. Returning false tells Load to close the
            // form.
            var agency = this.GetAgency(agencyId);

            if (agency == null)
            {
                ShowError($"事業者が存在しません。\n法人番号({agencyId})");
                return false;
            }

            txtAgencyName.Text = agency.AgencyName;
            txtAgencyId.Text = agency.AgencyId;
            txtAgencyURL.Text = agency.AgencyUrl;
            return true;
        }

        /// <summary>
        /// 事業者テーブル取得
        /// </summary>
        /// <param name="agencyId">事業者ID</param>
        /// <returns>事業者テーブル(取得できなければnull)</returns>
        private TAgency GetAgency(string agencyId)
        {
            // Opens its own connection and returns the first row Select yields, or null when none
            // is found; callers treat non-null as "already registered".
            TAgency tAgency = null;

            using (BaseConnection dbcon = new BaseConnection())
            {
                var access = new DAO.Table.TAgencyAccess(dbcon);
                var agencyList = access.Select(agencyId);
                tAgency = agencyList.Count > 0 ? agencyList[0] : null;
            }

            return tAgency;
        }

        /// <summary> 
        /// テキストボックス値チェック 
        /// </summary> 
        /// <returns>テキストボックス値チェック結果(OKならばtrue、NGならばfalse)</returns> 
        private bool CheckInput()
        {
            // テキストの前後のスペース除去
            this.txtAgencyName.Text = StringUtils.TrimmingInputText(this.txtAgencyName.Text);
            // The trimmed values are written back into the boxes, so saving, RegisteredAgencyId
            // and the snapshot comparisons all see the trimmed text.
            this.txtAgencyId.Text = StringUtils.TrimmingInputText(this.txtAgencyId.Text);
            this.txtAgencyURL.Text = StringUtils.TrimmingInputText(this.txtAgencyURL.Text);

            // エラーメッセージ用変数
            var messageList = new System.Collections.Generic.List<string>();

            // 未入力チェック
            if (string.IsNullOrEmpty(this.txtAgencyName.Text))
            {
                // All three fields are required. Messages are collected so every missing field
                // appears in one dialog.
                messageList.Add(string.Format("{0}を入力してください。", "事業者（自治体）名"));
            }
            if (string.IsNullOrEmpty(this.txtAgencyId.Text))
            {
                messageList.Add(string.Format("{0}を入力してください。", "法人番号"));
            }
            if (string.IsNullOrEmpty(this.txtAgencyURL.Text))
            {
                messageList.Add(string.Format("{0}を入力してください。", "事業者URL"));
            }

            // エラーメッセージの表示
            if (messageList.Count > 0)
            {
                // Messages are joined with newlines. Example: name and URL both empty give two
                // lines.
                ShowError(string.Join(Environment.NewLine, messageList));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 変更判定の為の初期値のセット
        /// </summary>
        private void SetInitialValue()
        {
            // Takes its values after the combo is bound and selected; IsModify and the ID-change
            // tests compare against these.
            initRepresentationId = this.cmbRepresentationAgency.SelectedValue.ToString();
            initAgencyName = txtAgencyName.Text.ToString();
            initAgencyId = txtAgencyId.Text.ToString();
            initAgencyURL = txtAgencyURL.Text.ToString();
        }

        /// <summary>
        /// 事業者登録画面内の項目が変更されたか判定
        /// </summary>
        /// <returns>変更判定</returns>
        private bool IsModify()
        {
            // True if any of the four values differs from the snapshot, using ordinal comparison
            // of the strings.
            return !string.Equals(initRepresentationId, this.cmbRepresentationAgency.SelectedValue.ToString()) || !string.Equals(initAgencyName, this.txtAgencyName.Text.ToString()) || !string.Equals(initAgencyId, this.txtAgencyId.Text.ToString()) || !string.Equals(initAgencyURL, this.txtAgencyURL.Text.ToString());
        }

        /// <summary>
        /// 代表事業者の設定
        /// </summary>
        /// <param name="representationId">事業者画面より取得する代表事業者ID</param>
        private void SetRepresentationAgencyComboBox(string representationId = null)
        {
            // The handler is detached while the data source and members are assigned, so binding
            // does not raise it; it is attached again before the final selection.
            this.cmbRepresentationAgency.SelectedValueChanged -= new EventHandler(this.CmbRepresentationAgency_SelectedValueChanged);

            using (var dbcon = new BaseConnection())
            {
                // 代表事業者の取得
                var access = new DAO.Table.TAgencyAccess(dbcon);
                var representationAgencies = access.SelectRepresentationAgencies();

                // The first entry has an empty AgencyId, so selecting it gives an empty value,
                // which the save logic reads as "own representative".
                var representationComboList = new System.Collections.Generic.List<DropDownData>() { new DropDownData() { AgencyId = string.Empty, AgencyName = "新規登録" } };
                if (representationAgencies.Count > 0)
                {
                    foreach (var agency in representationAgencies)
                    {
                        representationComboList.Add(new DropDownData()
                        {
                            AgencyId = agency.AgencyId,
                            AgencyName = agency.AgencyName
                        });
                    }
                }
                else
                {
                    // With no representation agencies only the blank entry exists, so the combo is
                    // disabled.
                    this.cmbRepresentationAgency.Enabled = false;
                }

                // ValueMember and DisplayMember name DropDownData properties by string.
                this.cmbRepresentationAgency.DataSource = new System.ComponentModel.BindingList<DropDownData>(representationComboList);
                this.cmbRepresentationAgency.ValueMember = "AgencyId";
                this.cmbRepresentationAgency.DisplayMember = "AgencyName";
            }

            this.cmbRepresentationAgency.SelectedValueChanged += new EventHandler(this.CmbRepresentationAgency_SelectedValueChanged);
            // Runs after the handler is attached again, so this selection raises
            // SelectedValueChanged.
            this.cmbRepresentationAgency.SelectedValue = string.IsNullOrEmpty(representationId) ? string.Empty : representationId;
        }

        /// <summary>
        /// 代表事業者コンボボックス：選択値変更
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void CmbRepresentationAgency_SelectedValueChanged(object sender, EventArgs e)
        {
            // The handler only writes START and END to the log.
            try
            {
                logger.Info("START");
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Holds one combo entry, an agency ID and a display name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:不要な抑制を削除してください")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
        private class DropDownData
        {
            /// <summary>
            /// The names must match the ValueMember and DisplayMember strings, or the binding no
            /// longer finds them.
            /// </summary>
            public string AgencyId { get; set; }
            public string AgencyName { get; set; }
        }

        #endregion
    }
}
