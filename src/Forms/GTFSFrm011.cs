/*
 * A dialog that edits an agency's detail data in two stored rows: phone, fare URL and email go on
 * the agency row, while official name, zip number, address and the representative's position and
 * name go on a separate TAgencyJp row. On load it shows the agency ID and name and, in update
 * mode, fills the text boxes from the rows stored under the previous agency ID (or the current ID
 * when there is none), then snapshots every box so Cancel can detect edits. The register button
 * asks for confirmation, then inserts or updates both rows inside one SQLite transaction, and
 * closes with OK only after success. In update mode with a previous ID, the previous and current
 * IDs are also passed to route updates, and to representative-ID updates on timetables and
 * agencies when the previous ID was the representative.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;


namespace GTFSApp.Forms
{
    /// <summary>
    /// GTFSFrm011のクラスです。
    /// </summary>
    public partial class GTFSFrm011 : BaseForm
    {
        #region プロパティ

        /// <summary>
        /// ロガーを返却します
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 事業者のDTO
        /// </summary>
        private readonly TAgency agency;

        /// <summary>
        /// 新規登録か判定
        /// trueの場合は新規登録の処理
        /// falseの場合は更新の処理
        /// </summary>
        private readonly bool isRegist;

        /// <summary>
        /// 遷移前の画面の事業者ID
        /// </summary>
        private readonly string prevAgencyId;

        /// <summary>
        /// 画面初期表示時の事業者ID
        /// </summary>
        private readonly string representationId;

        /// <summary>
        /// Eメールアドレス
        /// </summary>
        private string initEmail;

        /// <summary>
        /// 代表者氏名
        /// </summary>
        private string initPresidentName;

        /// <summary>
        /// 代表者肩書
        /// </summary>
        private string initPresidentPos;

        /// <summary>
        /// 所在地住所
        /// </summary>
        private string initAddress;

        /// <summary>
        /// 郵便番号
        /// </summary>
        private string initZipNumber;

        /// <summary>
        /// オンライン販売URL
        /// </summary>
        private string initFareURL;

        /// <summary>
        /// 電話番号
        /// </summary>
        private string initPhone;

        /// <summary>
        /// 事業者名
        /// </summary>
        private string initOfficialName;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public GTFSFrm011(TAgency agency, bool isRegist, string prevAgencyId, string representationId)
        {
            // Controls must exist before any handler or InitData touches the text boxes and
            // labels.
            this.InitializeComponent();
            this.agency = agency;
            this.isRegist = isRegist;
            this.prevAgencyId = prevAgencyId;
            this.representationId = representationId;

            // Records the constructor arguments, including the serialized agency DTO, so a failing
            // load or save can be traced to its inputs.
            this.logger.Info("パラメータ（agency:" + Utils.GetEntityToString(agency) + ",prevAgencyId:" + prevAgencyId + ",representationId:" + representationId + "）");
        }

        #endregion

        #region イベント処理

        /// <summary>
        ///　画面起動時に動作します。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントオブジェクト</param>
        private void GTFSFrm011_Load(object sender, EventArgs e)
        {
            try
            {
                this.logger.Info("START");

                // InitData must fill the boxes before SetInitialValue snapshots them; in the other
                // order the snapshot would hold the pre-load values and IsModify would report
                // every loaded record as changed.
                this.InitData();
                this.SetInitialValue();

                this.logger.Info("END");
            }
            catch (Exception ex)
            {
                // InitData catches and reports its own lookup failures, so this handler only sees
                // what escapes it; the form stays open after the error message.
                this.logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 完了ボタンのイベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントオブジェクト</param>
        private void BtnRegist_Click(object sender, EventArgs e)
        {
            try
            {
                this.logger.Info("START");

                // The initial true is always overwritten by one of the two branches below.
                var result = true;

                if (this.isRegist)
                {
                    result = this.RegistProc();
                }
                else
                {
                    result = this.UpdateProc();
                }

                // False means the user answered No to the confirmation, so the dialog stays open
                // and no DialogResult is set.
                if (!result)
                {
                    return;
                }

                // Assigning DialogResult closes a form shown with ShowDialog and hands OK to the
                // caller, which happens only after a committed save.
                this.DialogResult = DialogResult.OK;

                this.logger.Info("END");
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                // Exceptions rethrown by RegistProc or UpdateProc end here, so the user sees the
                // message while the form and its input stay open for another try.
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// キャンセルボタンのイベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントオブジェクト</param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.logger.Info("START");

                // Compares the current boxes against the values captured at load; with no edits
                // the form closes without asking.
                if (this.IsModify())
                {
                    // 更新チェック
                    if (this.ShowComfirm("変更されていますが、画面を閉じますか？") != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // Cancel is reported even when the user confirmed discarding edits; nothing is
                // written to the database on this path.
                this.DialogResult = DialogResult.Cancel;
                this.logger.Info("END");
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        #endregion

        #region プライベートメソッド
        /// <summary>
        /// 登録処理を実行します。
        /// </summary>
        /// <returns>実行可否を返します。</returns>
        private bool RegistProc()
        {
            try
            {
                // Only an explicit No stops the save; any other answer proceeds to the insert.
                if (this.ShowComfirm("登録します。\nよろしいですか？") == DialogResult.No)
                {
                    return false;
                }

                // InsertData commits or rolls back on its own, so reaching the next line means
                // both rows were written.
                this.InsertData();

                this.ShowInfo("登録しました。");
                return true;
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                // Rethrown so BtnRegist_Click shows the error and does not set DialogResult.
                throw ex;
            }
        }

        /// <summary>
        /// 登録を実行します。
        /// </summary>
        private void InsertData()
        {
            // One connection and one transaction cover both inserts, so the agency row and its
            // TAgencyJp row are saved together or not at all.
            using (BaseConnection bc = new BaseConnection())
            {
                SQLiteTransaction tran = bc.BeginTransaction();

                try
                {
                    TAgencyAccess tAgencyAccess = new TAgencyAccess(bc);
                    TAgencyJpAccess tAgencyJpAccess = new TAgencyJpAccess(bc);

                    // The agency DTO passed to the constructor is modified in place with the
                    // trimmed box values before it is inserted.
                    this.agency.AgencyPhone = StringUtils.TrimmingInputText(this.txtPhone.Text);
                    this.agency.AgencyFareUrl = StringUtils.TrimmingInputText(this.txtFareURL.Text);
                    this.agency.AgencyEmail = StringUtils.TrimmingInputText(this.txtEmail.Text);
                    // With no representative ID supplied, the agency becomes its own
                    // representative; for example, representationId "" and AgencyId "A1" give
                    // RepresentationId "A1".
                    this.agency.RepresentationId = string.IsNullOrEmpty(this.representationId) ? this.agency.AgencyId : this.representationId;

                    // The detail row is keyed by the same AgencyId as the agency row; its last two
                    // constructor arguments are passed as null.
                    TAgencyJp tAgencyJp = new TAgencyJp(
                        this.agency.AgencyId,
                        StringUtils.TrimmingInputText(this.txtOfficialName.Text),
                        StringUtils.TrimmingInputText(this.txtZipNumber.Text),
                        StringUtils.TrimmingInputText(this.txtAddress.Text),
                        StringUtils.TrimmingInputText(this.txtPresidentPos.Text),
                        StringUtils.TrimmingInputText(this.txtPresidentName.Text),
                        null,
                        null);

                    // 登録処理を実行
                    tAgencyAccess.Insert(this.agency);
                    // Inserted after the agency row, inside the same transaction.
                    tAgencyJpAccess.Insert(tAgencyJp);

                    // 確定
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // ロールバック
                    tran.Rollback();

                    // The transaction is rolled back before logging and rethrowing, so a failed
                    // second insert leaves no agency row behind.
                    this.logger.Error(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 更新処理を実行します。
        /// </summary>
        /// <returns>実行可否を返します。</returns>
        private bool UpdateProc()
        {
            try
            {
                if (this.ShowComfirm("更新します。\nよろしいですか？") == DialogResult.No)
                {
                    return false;
                }

                this.UpdateData();

                this.ShowInfo("更新しました。");
                return true;
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 更新を実行します。
        /// </summary>
        private void UpdateData()
        {
            // As with InsertData, all writes below share one connection and transaction, so a
            // failure in any step rolls back every earlier update.
            using (BaseConnection bc = new BaseConnection())
            {
                SQLiteTransaction tran = bc.BeginTransaction();

                try
                {
                    // Captured before any update runs; string.Equals is null-safe, so two null IDs
                    // count as equal.
                    var isRepresentationIdEquals = string.Equals(this.representationId, this.prevAgencyId);

                    TAgencyAccess tAgencyAccess = new TAgencyAccess(bc);

                    this.agency.AgencyPhone = StringUtils.TrimmingInputText(this.txtPhone.Text);
                    this.agency.AgencyFareUrl = StringUtils.TrimmingInputText(this.txtFareURL.Text);
                    this.agency.AgencyEmail = StringUtils.TrimmingInputText(this.txtEmail.Text);

                    // The previous agency ID is the key, which lets this update carry the row over
                    // to a new AgencyId when the ID was edited before this form opened.
                    tAgencyAccess.Update(this.agency, this.prevAgencyId);

                    TAgencyJpAccess tAgencyJpAccess = new TAgencyJpAccess(bc);

                    TAgencyJp tAgencyJp = new TAgencyJp(
                        this.agency.AgencyId,
                        StringUtils.TrimmingInputText(this.txtOfficialName.Text),
                        StringUtils.TrimmingInputText(this.txtZipNumber.Text),
                        StringUtils.TrimmingInputText(this.txtAddress.Text),
                        StringUtils.TrimmingInputText(this.txtPresidentPos.Text),
                        StringUtils.TrimmingInputText(this.txtPresidentName.Text),
                        null,
                        null);

                    // 更新対象のレコードが存在しない場合は登録処理
                    if (this.GetAgencyJp(string.IsNullOrEmpty(this.prevAgencyId) ? this.agency.AgencyId : this.prevAgencyId) == null)
                    {
                        // No detail row exists under the previous ID (or under the current ID when
                        // there is no previous one), so the update path creates it instead.
                        tAgencyJpAccess.Insert(tAgencyJp);
                    }
                    else
                    {
                        // Updated using the previous agency ID as the key, matching the agency-row
                        // update above.
                        tAgencyJpAccess.Update(tAgencyJp, this.prevAgencyId);
                    }

                    // Without a previous agency ID there is no ID change to pass on to timetables,
                    // agencies or routes.
                    if (!string.IsNullOrEmpty(this.prevAgencyId))
                    {
                        // Representative IDs are updated only when the previous agency was itself
                        // the representative; for example, previous "A1", representative "A1", new
                        // "B2" updates them, while representative "R9" skips this block.
                        if (isRepresentationIdEquals)
                        {
                            TTimetableAccess tTimetableAccess = new TTimetableAccess(bc);

                            // 他事業者のIDだと他事業者でありながら代表者を設定事業者となるので遷移前の事業者IDが代表者IDと同じ場合だけ更新する
                            tTimetableAccess.UpdateRepresentationId(this.representationId, this.agency.AgencyId);
                            // 他事業者のIDだと他事業者でありながら代表者を設定事業者となるので遷移前の事業者IDが代表者IDと同じ場合だけ更新する
                            tAgencyAccess.UpdateRepresentationId(this.representationId, this.agency.AgencyId);
                        }

                        // Route data is given both the previous and current agency IDs whenever a
                        // previous ID exists, even when the two are equal.
                        TRoutesAccess tRoutesAccess = new TRoutesAccess(bc);
                        tRoutesAccess.UpdateAgencyId(this.prevAgencyId, this.agency.AgencyId);
                    }


                    // 確定
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // ロールバック
                    tran.Rollback();

                    this.logger.Error(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 初期表示処理を行います。
        /// </summary>
        private void InitData()
        {
            // Any failure while loading, including a missing agency row, is caught here and
            // reported without closing the form.
            try
            {
                this.lblAgencyIdValue.Text = this.agency.AgencyId;
                this.lblAgencyNameValue.Text = this.agency.AgencyName;

                // A new registration has no stored rows, so only the ID and name labels are
                // filled.
                if (this.isRegist)
                {
                    return;
                }

                // 遷移前の事業者IDが入っている場合は遷移前の事業者IDを利用、入ってない場合は現在の事業者ID
                var agencyId = string.IsNullOrEmpty(this.prevAgencyId) ? this.agency.AgencyId : this.prevAgencyId;

                // Both lookups use the same key as the one UpdateData later checks for the detail
                // row.
                var prevAgency = this.GetAgency(agencyId);
                var prevAgencyJp = this.GetAgencyJp(agencyId);

                // GetAgency returns null when no row matches, and the dereference then throws into
                // the catch below, which reports the agency as missing.
                this.txtPhone.Text = prevAgency.AgencyPhone;
                this.txtFareURL.Text = prevAgency.AgencyFareUrl;
                this.txtEmail.Text = prevAgency.AgencyEmail;

                // The detail row is optional; when it is absent these boxes keep their designer
                // defaults and are saved as a new row on update.
                if (prevAgencyJp != null)
                {
                    this.txtOfficialName.Text = prevAgencyJp.AgencyOfficialName;
                    this.txtZipNumber.Text = prevAgencyJp.AgencyZipNumber;
                    this.txtAddress.Text = prevAgencyJp.AgencyAddress;
                    this.txtPresidentPos.Text = prevAgencyJp.AgencyPresidentPos;
                    this.txtPresidentName.Text = prevAgencyJp.AgencyPresidentName;
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                // The shown number is the current AgencyId, even when the lookup used the previous
                // ID.
                this.ShowError(string.Format("事業者が存在しません。\n法人番号({0})", this.agency.AgencyId));
            }
        }

        /// <summary>
        /// 事業者の情報取得を行います。
        /// </summary>
        /// <param name="agencyId">事業者ID</param>
        /// <returns>事業者情報</returns>
        private TAgency GetAgency(string agencyId)
        {
            // Stays null when the query returns no rows.
            TAgency tAgency = null;

            try
            {
                // Opens its own connection with no transaction, separate from any connection used
                // by the save methods.
                using (BaseConnection bc = new BaseConnection())
                {
                    TAgencyAccess tAgencyAccess = new TAgencyAccess(bc);

                    List<TAgency> tAgencyList = tAgencyAccess.Select(agencyId);
                    // Only the first matching row is used; any further rows are ignored.
                    tAgency = tAgencyList.Count > 0 ? tAgencyList[0] : null;
                }

                return tAgency;
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                // Rethrown so InitData's catch reports the failure.
                throw ex;
            }
        }

        /// <summary>
        /// 事業者自治体情報の情報取得を行います。
        /// </summary>
        /// <param name="agencyId">事業者ID</param>
        /// <returns>事業者自治体情報</returns>
        private TAgencyJp GetAgencyJp(string agencyId)
        {
            // Stays null when no detail row exists, which callers treat as "insert needed" or
            // "leave boxes empty".
            TAgencyJp tAgencyJp = null;

            try
            {
                using (BaseConnection bc = new BaseConnection())
                {
                    TAgencyJpAccess tAgencyJpAccess = new TAgencyJpAccess(bc);

                    List<TAgencyJp> tAgencyJpList = tAgencyJpAccess.Select(agencyId);
                    // Only the first matching row is used; an empty result yields null instead of
                    // an exception.
                    tAgencyJp = tAgencyJpList.Count > 0 ? tAgencyJpList[0] : null;
                }

                return tAgencyJp;
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                // Rethrown to InitData or UpdateData; inside UpdateData this triggers the
                // rollback.
                throw ex;
            }
        }

        /// <summary>
        /// 処理前のデータとして初期値を設定
        /// </summary>
        private void SetInitialValue()
        {
            // Holds the loaded values, not the trimmed ones, so IsModify compares exactly what the
            // user saw.
            this.initEmail = this.txtEmail.Text.ToString();
            this.initPresidentName = this.txtPresidentName.Text.ToString();
            this.initPresidentPos = this.txtPresidentPos.Text.ToString();
            this.initAddress = this.txtAddress.Text.ToString();
            this.initZipNumber = this.txtZipNumber.Text.ToString();
            this.initFareURL = this.txtFareURL.Text.ToString();
            this.initPhone = this.txtPhone.Text.ToString();
            this.initOfficialName = this.txtOfficialName.Text.ToString();
        }

        /// <summary>
        /// 対象レコードの更新チェック
        /// </summary>
        /// <returns>True か False</returns>
        private bool IsModify()
        {
            // The comparison is ordinal and exact, so adding only a space counts as a change; for
            // example, "03" loaded and "03 " typed returns true even though the save would trim
            // it.
            if (!string.Equals(this.initEmail, this.txtEmail.Text.ToString()))
                return true;
            if (!string.Equals(this.initPresidentName, this.txtPresidentName.Text.ToString()))
                return true;
            if (!string.Equals(this.initPresidentPos, this.txtPresidentPos.Text.ToString()))
                return true;
            if (!string.Equals(this.initAddress, this.txtAddress.Text.ToString()))
                return true;
            if (!string.Equals(this.initZipNumber, this.txtZipNumber.Text.ToString()))
                return true;
            if (!string.Equals(this.initFareURL, this.txtFareURL.Text.ToString()))
                return true;
            if (!string.Equals(this.initPhone, this.txtPhone.Text.ToString()))
                return true;
            if (!string.Equals(this.initOfficialName, this.txtOfficialName.Text.ToString()))
                return true;

            // Reached only when all eight boxes still match the values captured at load.
            return false;
        }
        #endregion

        #region System generated

        /// <summary>
        /// リソースをクリーンアップする
        /// </summary>
        /// <param name="disposing">マネージドリソースは破棄される場合はtrue、破棄しない場合はfalse</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer cleanup; components is disposed only on an explicit Dispose, not
            // during finalization.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GTFSFrm011));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnRegist = new System.Windows.Forms.Button();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtPresidentName = new System.Windows.Forms.TextBox();
            this.lblPresidentName = new System.Windows.Forms.Label();
            this.txtPresidentPos = new System.Windows.Forms.TextBox();
            this.lblPresidentPos = new System.Windows.Forms.Label();
            this.pnlUp = new System.Windows.Forms.Panel();
            this.lblAgencyNameValue = new System.Windows.Forms.Label();
            this.lblAgencyName = new System.Windows.Forms.Label();
            this.lblAgencyIdValue = new System.Windows.Forms.Label();
            this.lblAgencyId = new System.Windows.Forms.Label();
            this.lblMessageItem = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pnlInput = new System.Windows.Forms.Panel();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.txtZipNumber = new System.Windows.Forms.TextBox();
            this.lblZipNumber = new System.Windows.Forms.Label();
            this.txtFareURL = new System.Windows.Forms.TextBox();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.txtOfficialName = new System.Windows.Forms.TextBox();
            this.lblFareURL = new System.Windows.Forms.Label();
            this.lblPhone = new System.Windows.Forms.Label();
            this.lblOfficialName = new System.Windows.Forms.Label();
            this.pnlUp.SuspendLayout();
            this.pnlInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(688, 375);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnRegist
            // 
            this.btnRegist.Location = new System.Drawing.Point(582, 375);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.Size = new System.Drawing.Size(100, 34);
            this.btnRegist.TabIndex = 2;
            this.btnRegist.Text = "登録";
            this.btnRegist.UseVisualStyleBackColor = true;
            this.btnRegist.Click += new System.EventHandler(this.BtnRegist_Click);
            // 
            // txtEmail
            // 
            this.txtEmail.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtEmail.Location = new System.Drawing.Point(148, 195);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(616, 19);
            this.txtEmail.TabIndex = 15;
            this.txtEmail.Tag = "法人番号を入力してください。（数字15桁）";
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(17, 198);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(112, 12);
            this.lblEmail.TabIndex = 14;
            this.lblEmail.Tag = "バス情報のサイトURLを入力してください。";
            this.lblEmail.Text = "事業者Eメールアドレス";
            // 
            // txtPresidentName
            // 
            this.txtPresidentName.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtPresidentName.Location = new System.Drawing.Point(148, 117);
            this.txtPresidentName.Name = "txtPresidentName";
            this.txtPresidentName.Size = new System.Drawing.Size(616, 19);
            this.txtPresidentName.TabIndex = 9;
            this.txtPresidentName.Tag = "法人番号を入力してください。（数字15桁）";
            // 
            // lblPresidentName
            // 
            this.lblPresidentName.AutoSize = true;
            this.lblPresidentName.Location = new System.Drawing.Point(17, 120);
            this.lblPresidentName.Name = "lblPresidentName";
            this.lblPresidentName.Size = new System.Drawing.Size(65, 12);
            this.lblPresidentName.TabIndex = 8;
            this.lblPresidentName.Tag = "郵便番号を入力してください。（数字15桁）";
            this.lblPresidentName.Text = "代表者氏名";
            // 
            // txtPresidentPos
            // 
            this.txtPresidentPos.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtPresidentPos.Location = new System.Drawing.Point(148, 91);
            this.txtPresidentPos.Name = "txtPresidentPos";
            this.txtPresidentPos.Size = new System.Drawing.Size(152, 19);
            this.txtPresidentPos.TabIndex = 7;
            this.txtPresidentPos.Tag = "法人番号を入力してください。（数字15桁）";
            // 
            // lblPresidentPos
            // 
            this.lblPresidentPos.AutoSize = true;
            this.lblPresidentPos.Location = new System.Drawing.Point(17, 94);
            this.lblPresidentPos.Name = "lblPresidentPos";
            this.lblPresidentPos.Size = new System.Drawing.Size(65, 12);
            this.lblPresidentPos.TabIndex = 6;
            this.lblPresidentPos.Tag = "郵便番号を入力してください。（数字15桁）";
            this.lblPresidentPos.Text = "代表者肩書";
            // 
            // pnlUp
            // 
            this.pnlUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUp.Controls.Add(this.lblAgencyNameValue);
            this.pnlUp.Controls.Add(this.lblAgencyName);
            this.pnlUp.Controls.Add(this.lblAgencyIdValue);
            this.pnlUp.Controls.Add(this.lblAgencyId);
            this.pnlUp.Controls.Add(this.lblMessageItem);
            this.pnlUp.Controls.Add(this.lblMessage);
            this.pnlUp.Location = new System.Drawing.Point(12, 3);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(776, 116);
            this.pnlUp.TabIndex = 0;
            // 
            // lblAgencyNameValue
            // 
            this.lblAgencyNameValue.AutoSize = true;
            this.lblAgencyNameValue.Location = new System.Drawing.Point(616, 93);
            this.lblAgencyNameValue.Name = "lblAgencyNameValue";
            this.lblAgencyNameValue.Size = new System.Drawing.Size(0, 12);
            this.lblAgencyNameValue.TabIndex = 5;
            // 
            // lblAgencyName
            // 
            this.lblAgencyName.AutoSize = true;
            this.lblAgencyName.Location = new System.Drawing.Point(557, 93);
            this.lblAgencyName.Name = "lblAgencyName";
            this.lblAgencyName.Size = new System.Drawing.Size(53, 12);
            this.lblAgencyName.TabIndex = 3;
            this.lblAgencyName.Text = "事業者名";
            // 
            // lblAgencyIdValue
            // 
            this.lblAgencyIdValue.AutoSize = true;
            this.lblAgencyIdValue.Location = new System.Drawing.Point(616, 67);
            this.lblAgencyIdValue.Name = "lblAgencyIdValue";
            this.lblAgencyIdValue.Size = new System.Drawing.Size(0, 12);
            this.lblAgencyIdValue.TabIndex = 3;
            // 
            // lblAgencyId
            // 
            this.lblAgencyId.AutoSize = true;
            this.lblAgencyId.Location = new System.Drawing.Point(557, 67);
            this.lblAgencyId.Name = "lblAgencyId";
            this.lblAgencyId.Size = new System.Drawing.Size(53, 12);
            this.lblAgencyId.TabIndex = 2;
            this.lblAgencyId.Text = "法人番号";
            // 
            // lblMessageItem
            // 
            this.lblMessageItem.AutoSize = true;
            this.lblMessageItem.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMessageItem.ForeColor = System.Drawing.Color.Red;
            this.lblMessageItem.Location = new System.Drawing.Point(34, 64);
            this.lblMessageItem.Name = "lblMessageItem";
            this.lblMessageItem.Size = new System.Drawing.Size(292, 15);
            this.lblMessageItem.TabIndex = 1;
            this.lblMessageItem.Text = "事業者（自治体）の名称を入力してください。";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(17, 11);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(307, 36);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "◆　この画面では事業者情報（詳細）を登録します。\r\n　　入力が終わったら「次へ進む」ボタンをクリックしてください。\r\n　　画面を終了する場合は「保存して終了」をクリックしてく" +
    "ださい。";
            // 
            // pnlInput
            // 
            this.pnlInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlInput.Controls.Add(this.txtEmail);
            this.pnlInput.Controls.Add(this.lblEmail);
            this.pnlInput.Controls.Add(this.txtPresidentName);
            this.pnlInput.Controls.Add(this.lblPresidentName);
            this.pnlInput.Controls.Add(this.txtPresidentPos);
            this.pnlInput.Controls.Add(this.lblPresidentPos);
            this.pnlInput.Controls.Add(this.lblAddress);
            this.pnlInput.Controls.Add(this.txtAddress);
            this.pnlInput.Controls.Add(this.txtZipNumber);
            this.pnlInput.Controls.Add(this.lblZipNumber);
            this.pnlInput.Controls.Add(this.txtFareURL);
            this.pnlInput.Controls.Add(this.txtPhone);
            this.pnlInput.Controls.Add(this.txtOfficialName);
            this.pnlInput.Controls.Add(this.lblFareURL);
            this.pnlInput.Controls.Add(this.lblPhone);
            this.pnlInput.Controls.Add(this.lblOfficialName);
            this.pnlInput.Location = new System.Drawing.Point(12, 125);
            this.pnlInput.Name = "pnlInput";
            this.pnlInput.Size = new System.Drawing.Size(776, 235);
            this.pnlInput.TabIndex = 1;
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(17, 68);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(29, 12);
            this.lblAddress.TabIndex = 4;
            this.lblAddress.Tag = "郵便番号を入力してください。（数字15桁）";
            this.lblAddress.Text = "住所";
            // 
            // txtAddress
            // 
            this.txtAddress.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtAddress.Location = new System.Drawing.Point(148, 65);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(616, 19);
            this.txtAddress.TabIndex = 5;
            this.txtAddress.Tag = "バス情報のサイトURLを入力してください。";
            // 
            // txtZipNumber
            // 
            this.txtZipNumber.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtZipNumber.Location = new System.Drawing.Point(148, 39);
            this.txtZipNumber.Name = "txtZipNumber";
            this.txtZipNumber.Size = new System.Drawing.Size(152, 19);
            this.txtZipNumber.TabIndex = 3;
            this.txtZipNumber.Tag = "法人番号を入力してください。（数字15桁）";
            // 
            // lblZipNumber
            // 
            this.lblZipNumber.AutoSize = true;
            this.lblZipNumber.Location = new System.Drawing.Point(17, 42);
            this.lblZipNumber.Name = "lblZipNumber";
            this.lblZipNumber.Size = new System.Drawing.Size(53, 12);
            this.lblZipNumber.TabIndex = 2;
            this.lblZipNumber.Tag = "郵便番号を入力してください。（数字15桁）";
            this.lblZipNumber.Text = "郵便番号";
            // 
            // txtFareURL
            // 
            this.txtFareURL.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtFareURL.Location = new System.Drawing.Point(148, 169);
            this.txtFareURL.Name = "txtFareURL";
            this.txtFareURL.Size = new System.Drawing.Size(616, 19);
            this.txtFareURL.TabIndex = 13;
            this.txtFareURL.Tag = "バス情報のサイトURLを入力してください。";
            // 
            // txtPhone
            // 
            this.txtPhone.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPhone.Location = new System.Drawing.Point(148, 143);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(152, 19);
            this.txtPhone.TabIndex = 11;
            this.txtPhone.Tag = "法人番号を入力してください。（数字15桁）";
            // 
            // txtOfficialName
            // 
            this.txtOfficialName.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtOfficialName.Location = new System.Drawing.Point(148, 13);
            this.txtOfficialName.Name = "txtOfficialName";
            this.txtOfficialName.Size = new System.Drawing.Size(616, 19);
            this.txtOfficialName.TabIndex = 1;
            this.txtOfficialName.Tag = "事業者（自治体）の名称を入力してください。";
            // 
            // lblFareURL
            // 
            this.lblFareURL.AutoSize = true;
            this.lblFareURL.Location = new System.Drawing.Point(17, 172);
            this.lblFareURL.Name = "lblFareURL";
            this.lblFareURL.Size = new System.Drawing.Size(122, 12);
            this.lblFareURL.TabIndex = 12;
            this.lblFareURL.Tag = "バス情報のサイトURLを入力してください。";
            this.lblFareURL.Text = "オンライン購入サイトURL";
            // 
            // lblPhone
            // 
            this.lblPhone.AutoSize = true;
            this.lblPhone.Location = new System.Drawing.Point(17, 146);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(53, 12);
            this.lblPhone.TabIndex = 10;
            this.lblPhone.Tag = "電話番号を入力してください。（数字15桁）";
            this.lblPhone.Text = "電話番号";
            // 
            // lblOfficialName
            // 
            this.lblOfficialName.AutoSize = true;
            this.lblOfficialName.Location = new System.Drawing.Point(17, 16);
            this.lblOfficialName.Name = "lblOfficialName";
            this.lblOfficialName.Size = new System.Drawing.Size(125, 12);
            this.lblOfficialName.TabIndex = 0;
            this.lblOfficialName.Tag = "事業者（自治体）の正式名称を入力してください。";
            this.lblOfficialName.Text = "事業者（自治体）正式名";
            // 
            // GTFSFrm011
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 421);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRegist);
            this.Controls.Add(this.pnlUp);
            this.Controls.Add(this.pnlInput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "GTFSFrm011";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "事業者登録詳細";
            this.Load += new System.EventHandler(this.GTFSFrm011_Load);
            this.pnlUp.ResumeLayout(false);
            this.pnlUp.PerformLayout();
            this.pnlInput.ResumeLayout(false);
            this.pnlInput.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Designer-created controls; InitializeComponent assigns each one, and the code above
        /// reads and writes their Text.
        /// </summary>
        private Button btnCancel;
        private Button btnRegist;
        private TextBox txtEmail;
        private Label lblEmail;
        private TextBox txtPresidentName;
        private Label lblPresidentName;
        private TextBox txtPresidentPos;
        private Label lblPresidentPos;
        private Panel pnlUp;
        private Label lblAgencyNameValue;
        private Label lblAgencyName;
        private Label lblAgencyIdValue;
        private Label lblAgencyId;
        private Label lblMessageItem;
        private Label lblMessage;
        private Panel pnlInput;
        private Label lblAddress;
        private TextBox txtAddress;
        private TextBox txtZipNumber;
        private Label lblZipNumber;
        private TextBox txtFareURL;
        private TextBox txtPhone;
        private TextBox txtOfficialName;
        private Label lblFareURL;
        private Label lblPhone;
        private Label lblOfficialName;

        #endregion
    }
}
