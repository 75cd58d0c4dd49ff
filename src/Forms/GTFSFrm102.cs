/*
 * Creates or edits one timetable row (feed version text plus a publication start and end date) for
 * the representation passed to the constructor, and can delete an existing one. A negative
 * timetableId selects create mode; any other value selects edit mode, which loads the row in the
 * Load handler. After loading, the field values are recorded so that Cancel can ask before
 * discarding changes. Save checks the input, limits the end date to the start date plus
 * validIntervalYears minus one day, asks for confirmation and writes inside a transaction. It then
 * sets ActOpe and DialogResult, and the caller reads ActOpe and RegisterTimetableId.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using System.IO;
using GTFSApp.DAO;
using GTFSApp.DTO;
using System.Data.SQLite;
using System.Linq;
using static GTFSApp.DTO.Timetables;
using System.Data;

namespace GTFSApp.Forms
{
    /// <summary>
    /// ダイヤ情報の登録・編集
    /// </summary>
    public partial class GTFSFrm102 : BaseForm
    {
        /// <summary>
        /// The designer also assigns FORM_TITLE_REGIST as the initial title, and the Load handler
        /// overwrites it according to the mode.
        /// </summary>
        private const string FORM_TITLE_REGIST = "新規作成";
        private const string FORM_TITLE_EDIT = "設定";
        /// <summary>
        /// These three keys become the ServiceId values of the default calendar rows written for a
        /// representation's first timetable.
        /// </summary>
        private const string DEFAULT_CALENDAR_KEY_WEEKDAYS = "平日";
        private const string DEFAULT_CALENDAR_KEY_HOLIDAY = "土日祝日";
        private const string DEFAULT_CALENDAR_KEY_ALLDAY = "全日";
        /// <summary>
        /// 表現ライブラリID
        /// </summary>
        private readonly string representationId;
        /// <summary>
        /// ダイヤID
        /// </summary>
        private readonly decimal timetableId;
        // 修正前情報
        private string initFeedVersion;
        /// <summary>
        /// initStartDate and initEndDate hold yyyyMMdd strings taken by SetInitialValue; IsModify
        /// compares the current pickers with them, and UpdateProc uses them to compute
        /// periodEdited.
        /// </summary>
        private string initStartDate;
        private string initEndDate;

        /// <summary>
        /// 初期情報
        /// </summary>
        private readonly Dictionary<string, string[]> defaultCalendar;

        // 平日
        private readonly string[] weekdays = new string[] { "1", "1", "1", "1", "1", "0", "0" };

        // 土日祝日
        private readonly string[] holiday = new string[] { "0", "0", "0", "0", "0", "1", "1" };

        // 全日
        private readonly string[] allDay = new string[] { "1", "1", "1", "1", "1", "1", "1" };

        /// <summary>
        /// フィードの有効期間（年）
        /// </summary>
        private readonly int validIntervalYears = 3;

        /// <summary>
        /// 登録したタイムテーブルID
        /// </summary>
        public decimal RegisterTimetableId { get; private set; } = -1;

        /// <summary>
        /// 実施した本画面の操作
        /// </summary>
        public Operation ActOpe { get; private set; } = Operation.NO_OPERATION;

        /// <summary>
        /// Loggerインスタンス
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GTFSFrm102(string representationId, decimal timetableId = -1)
        {
            // The default timetableId of -1 is what puts the form in create mode.
            InitializeComponent();
            this.representationId = representationId;
            this.timetableId = timetableId;
            // Field initializers run before this constructor body, so the weekdays, holiday and
            // allDay arrays already exist when the dictionary stores references to them.
            this.defaultCalendar = new Dictionary<string, string[]>() {
                {DEFAULT_CALENDAR_KEY_WEEKDAYS,weekdays},
                {DEFAULT_CALENDAR_KEY_HOLIDAY,holiday},
                {DEFAULT_CALENDAR_KEY_ALLDAY,allDay}
            };
            // Records both constructor arguments so the mode the form opened in can be traced in
            // the log.
            logger.Info(string.Format("パラメータ（representationId:{0}）,（timetableId:{1}）", representationId, timetableId));
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void GTFSFrm102_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Zero counts as an existing id, so only negative values create a new timetable.
                if (timetableId < 0)
                {
                    // 新規作成
                    this.Text = FORM_TITLE_REGIST;
                }
                else
                {
                    // 編集
                    this.Text = FORM_TITLE_EDIT;
                    // InitData has already shown an error when the row is missing; returning here
                    // skips SetInitialValue for a form that is closing.
                    if (!InitData())
                    {
                        this.Close();
                        return;
                    }
                    // The delete button is shown only in edit mode, because create mode has no row
                    // to delete.
                    this.btnDelete.Visible = true;
                }
                // This must run after InitData so the loaded values become the baseline; in create
                // mode the baseline is the empty text box and the pickers' default values.
                SetInitialValue();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // Errors are shown and the form stays open, so a failed load in edit mode leaves
                // the dialog visible.
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// キャンセルボタン押下
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // The confirmation appears only when IsModify reports a difference from the
                // recorded values; an unchanged form closes at once.
                if (IsModify())
                {
                    if (ShowComfirm($"変更されていますが、画面を閉じますか？") != DialogResult.Yes)
                    {
                        return;
                    }
                }
                // Setting DialogResult on a modal form closes it, and ActOpe stays NO_OPERATION so
                // the caller sees that nothing was saved.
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
        /// 保存ボタン押下
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Both branches assign this value, so its initial value is never the one tested
                // below.
                bool isSuccess = true;

                // 登録
                if (timetableId < 0)
                {
                    isSuccess = InsertProc();
                }
                // 更新
                else
                {
                    isSuccess = UpdateProc();
                }

                // False means validation failed or the user declined the confirmation, and the
                // form stays open so the input can be corrected.
                if (!isSuccess)
                {
                    return;
                }

                // Creating and updating both report UPDATE; the caller tells them apart only
                // through RegisterTimetableId, which remains -1 after an update.
                this.ActOpe = Operation.UPDATE;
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
        /// 入力チェック
        /// </summary>
        /// <returns>チェック後の返却値 true：チェック正常、false：チェック異常</returns>
        private bool CheckInput()
        {
            // Messages are collected rather than returned early, so one dialog lists every problem
            // at once.
            List<string> messageList = new List<string>();

            // 改正日
            this.txtFeedVersion.Text = StringUtils.TrimmingInputText(this.txtFeedVersion.Text);
            // The trimmed text is written back into the box, so the value that is checked is the
            // value that gets saved.
            if (string.IsNullOrEmpty(this.txtFeedVersion.Text))
            {
                messageList.Add(string.Format("{0}を入力してください。", "改正日"));
            }
            var invalidChars = Path.GetInvalidFileNameChars();
            // Characters that Path.GetInvalidFileNameChars reports, such as a slash or a colon,
            // are rejected; an empty value passes this check and produces only the message above.
            if (this.txtFeedVersion.Text.IndexOfAny(invalidChars) >= 0)
            {
                messageList.Add(string.Format("{0}に使用できない文字が使われています。\n例( / \\ ? < > : * など)", "改正日"));
            }

            // 公開期間
            if (this.dtpStartDate.Value.Date > this.dtpEndDate.Value.Date)
            {
                // Only the Date parts are compared, so the time of day in either picker has no
                // effect.
                messageList.Add("公開期間の開始日には終了日以前の日付を設定してください。");
            }
            // An end date equal to today passes, while yesterday fails.
            if (DateTime.Now.Date > this.dtpEndDate.Value.Date)
            {
                messageList.Add("公開期間の終了日には本日以降の日付を設定してください。");
            }

            // 警告メッセージを表示
            if (messageList.Count > 0)
            {
                ShowError(string.Join(Environment.NewLine, messageList));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 登録処理
        /// </summary>
        private bool InsertProc()
        {
            // An exception is logged and rethrown, so BtnSave_Click shows the message and the form
            // stays open.
            try
            {
                if (!CheckInput())
                {
                    return false;
                }

                // 開始日、終了日取得
                string startDate = this.dtpStartDate.Value.ToString("yyyyMMdd");
                string endDate = this.dtpEndDate.Value.ToString("yyyyMMdd");

                // 確認メッセージ表示
                var comfirmMsg = "更新します。\nよろしいですか？";
                //開始日から３年後を計算
                DateTime calcEndDate = CalculateValidEndDate();
                // For example, a start on the 1st of a month gives a limit on the last day of the
                // previous month three years later; any later end date is replaced by that limit
                // before saving, and the notice is added to the prompt.
                if (calcEndDate < this.dtpEndDate.Value)
                {
                    comfirmMsg += Environment.NewLine;
                    comfirmMsg += string.Format("※フィードの有効期間が{0}年になるように終了日が修正されます。", validIntervalYears);
                    //フィードの有効期間（３年）を超えるため、終了日を修正
                    endDate = calcEndDate.ToString("yyyyMMdd");
                }

                // Only a No answer aborts; on any other answer the row is inserted and its new id
                // is kept in RegisterTimetableId.
                if (ShowComfirm(comfirmMsg) == DialogResult.No)
                {
                    return false;
                }

                // ダイヤテーブルへの登録処理
                this.RegisterTimetableId = InsertTimetable(startDate, endDate);

                // MSGW002_登録完了
                ShowInfo("登録しました。");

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
        private bool UpdateProc()
        {
            try
            {
                if (!CheckInput())
                {
                    return false;
                }

                // The same cap and confirmation as in InsertProc apply here.
                var comfirmMsg = "更新します。\nよろしいですか？";

                // 開始日、終了日取得
                string startDate = this.dtpStartDate.Value.ToString("yyyyMMdd");
                string endDate = this.dtpEndDate.Value.ToString("yyyyMMdd");
                //公開期間（開始日・終了日）が変更されたか
                bool periodEdited = (initStartDate != startDate || initEndDate != endDate);
                //開始日から３年後を計算
                DateTime calcEndDate = CalculateValidEndDate();
                // periodEdited was computed from the uncapped picker values, before this cap can
                // change endDate.
                if (calcEndDate < this.dtpEndDate.Value)
                {
                    comfirmMsg += Environment.NewLine;
                    comfirmMsg += string.Format("※フィードの有効期間が{0}年になるように終了日が修正されます。", validIntervalYears);
                    //フィードの有効期間（３年）を超えるため、終了日を修正
                    endDate = calcEndDate.ToString("yyyyMMdd");
                }

                // 確認メッセージ表示
                if (ShowComfirm(comfirmMsg) == DialogResult.No)
                {
                    // Declining leaves the database unchanged and the form open.
                    return false;
                }

                // ダイヤテーブルへの更新処理
                UpdateTimetable(startDate, endDate, periodEdited);                

                // MSGW003_更新完了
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
        /// ダイヤテーブルへの登録処理
        /// </summary>
        /// <param name="startDate">開始日</param>
        /// <param name="endDate">終了日</param>
        private decimal InsertTimetable(string startDate, string endDate)
        {
            // The timetable insert and any calendar inserts share one connection and transaction,
            // so they commit together or are rolled back together.
            using (BaseConnection conn = new BaseConnection())
            {
                SQLiteTransaction sqlTransaction = conn.BeginTransaction();
                try
                {
                    // アクセスクラスのインスタンスを生成
                    TAgencyAccess tAgencyAccess = new TAgencyAccess(conn);
                    TTimetableAccess tTimetableAccess = new TTimetableAccess(conn);

                    // ダイヤテーブルに登録するダイヤIDを取得
                    decimal newTimetableId = tTimetableAccess.GetNextTimetableId();

                    // ダイヤテーブルの構造体
                    var newTimetable = new TTimetable(
                                            timetableId: newTimetableId,
                                            feedVersion: this.txtFeedVersion.Text,
                                            representationId: representationId,
                                            startDate: startDate,
                                            endDate: endDate
                                        );

                    // 交通事業者で初めてのダイヤかどうか
                    bool isFirstTimetable = tTimetableAccess.SelectByRepresentationId(representationId) == null;

                    // ダイヤテーブルに登録
                    tTimetableAccess.Insert(newTimetable);

                    // カレンダーテーブルにデフォルトデータをInsert（交通事業者で初めてダイヤを追加する場合）
                    TCalendarAccess tCalendarAccess = new TCalendarAccess(conn);                    
                    // isFirstTimetable was computed before the timetable insert, because after it
                    // the lookup would find the new row; only a representation's first timetable
                    // gets the three default calendar rows.
                    if (isFirstTimetable)
                    {
                        foreach (var item in defaultCalendar)
                        {
                            // Array positions 0 to 6 map to Monday through Sunday, so the weekday
                            // entry marks Monday to Friday with "1" and Saturday and Sunday with
                            // "0"; the dates come straight from the pickers, not from the endDate
                            // parameter.
                            var tCalendar = new TCalendar
                            {
                                TimetableId = newTimetableId,
                                ServiceId = item.Key,
                                Monday = item.Value[0],
                                Tuesday = item.Value[1],
                                Wednesday = item.Value[2],
                                Thursday = item.Value[3],
                                Friday = item.Value[4],
                                Saturday = item.Value[5],
                                Sunday = item.Value[6],
                                StartDate = this.dtpStartDate.Value.ToString("yyyyMMdd"),
                                EndDate = this.dtpEndDate.Value.ToString("yyyyMMdd")
                            };
                            tCalendarAccess.Insert(tCalendar);
                        }
                    }

                    // コミット
                    sqlTransaction.Commit();
                    // This id is returned only after the commit has succeeded.
                    return newTimetableId;
                }
                catch (Exception ex)
                {
                    // ロールバック
                    sqlTransaction.Rollback();
                    // The rollback happens before the rethrow, so a failed calendar insert also
                    // removes the timetable row.
                    logger.Error(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// ダイヤテーブルへの更新処理
        /// </summary>
        /// <param name="startDate">開始日</param>
        /// <param name="endDate">終了日</param>
        private void UpdateTimetable(string startDate, string endDate, bool periodEdited)
        {
            // The existing row is read, its feed version and two dates are overwritten, and it is
            // written back, so its other columns keep the values read here.
            using (BaseConnection conn = new BaseConnection())
            {
                SQLiteTransaction sqlTransaction = conn.BeginTransaction();
                try
                {
                    // アクセスクラスのインスタンスを生成
                    TTimetableAccess tTimetableAccess = new TTimetableAccess(conn);

                    // ダイヤテーブルの検索結果を取得
                    var tTimetable = tTimetableAccess.Select(timetableId.ToString())[0];

                    // フィード改正日
                    tTimetable.FeedVersion = this.txtFeedVersion.Text;
                    // 公開開始日
                    tTimetable.StartDate = startDate;
                    // 公開終了日
                    tTimetable.EndDate = endDate;

                    // ダイヤテーブルの更新
                    tTimetableAccess.Update(tTimetable);

                    // コミット
                    sqlTransaction.Commit();
                }
                catch (Exception ex)
                {
                    // ロールバック
                    sqlTransaction.Rollback();
                    // The rollback has already run, and the exception continues to UpdateProc,
                    // which logs it again and rethrows it.
                    logger.Error(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// ダイヤ情報を取得し、初期値を設定する。
        /// </summary>
        private bool InitData()
        {
            // This runs without a transaction because it only reads.
            using (BaseConnection conn = new BaseConnection())
            {
                // アクセスクラスのインスタンスを生成
                TTimetableAccess tTimetableAccess = new TTimetableAccess(conn);

                // ダイヤテーブルの検索
                var timetables = tTimetableAccess.Select(timetableId.ToString());
                // When the id is not found, the error is shown here and false tells the Load
                // handler to close the form.
                if (timetables.Count == 0)
                {
                    ShowError(string.Format("公開期間が存在しません。\nダイヤID({0})", timetableId.ToString()));
                    return false;
                }
                var tTimetable = timetables[0];
                this.txtFeedVersion.Text = tTimetable.FeedVersion;
                
                DateTime startDateTime;
                // A stored start date that is not in yyyyMMdd form falls back to today rather than
                // throwing.
                if (!DateTimeUtils.IsDateFormat(tTimetable.StartDate, "yyyyMMdd", out startDateTime))
                {
                    startDateTime = DateTime.Today;
                }
                this.dtpStartDate.Value = startDateTime;

                DateTime endDateTime;
                // The end date uses the same fallback, so a row with two unreadable dates loads
                // with both pickers set to today.
                if (!DateTimeUtils.IsDateFormat(tTimetable.EndDate, "yyyyMMdd", out endDateTime))
                {
                    endDateTime = DateTime.Today;
                }
                this.dtpEndDate.Value = endDateTime;

                return true;
            }
        }

        /// <summary>
        /// 変更判定用に初期値を保持する
        /// </summary>
        private void SetInitialValue()
        {
            // The dates are stored as yyyyMMdd strings, so later comparisons ignore the time of
            // day that a DateTimePicker value carries.
            this.initFeedVersion = this.txtFeedVersion.Text.ToString();
            this.initStartDate = this.dtpStartDate.Value.ToString("yyyyMMdd");
            this.initEndDate = this.dtpEndDate.Value.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 変更判定
        /// </summary>
        /// <returns>結果</returns>
        private bool IsModify()
        {
            // Any one of the three differing counts as modified; the feed version is compared
            // before trimming, so an added trailing space alone counts as a change.
            if (this.initFeedVersion == this.txtFeedVersion.Text.ToString()
                && this.initStartDate == this.dtpStartDate.Value.ToString("yyyyMMdd")
                && this.initEndDate == this.dtpEndDate.Value.ToString("yyyyMMdd"))
            {
                return false;
            }

            return true;
        }



        /// <summary>
        /// 削除
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                using (BaseConnection conn = new BaseConnection())
                {
                    GTFSAccess100 p100DatasetAccess = new GTFSAccess100(conn);
                    // The row is fetched by timetableId alone, and only the first result is used.
                    var dto = p100DatasetAccess.GetTimeTableList(representationId: null, timetableId: this.timetableId)[0];
                    // The stored status is converted to its description text here and back to the
                    // enum at the next step, so timeStatus is the enum that matches the stored
                    // value.
                    dto.ReleaseStatus = dto.ReleaseStatus.GetEnumFromValue<StatusDescription>().GetDescription();
                    dto.StartDate = DateTimeUtils.ToDisplayDate(dto.StartDate);
                    dto.EndDate = DateTimeUtils.ToDisplayDate(dto.EndDate);

                    string feedVersion = dto.FeedVersion;
                    StatusDescription timeStatus = dto.ReleaseStatus.GetEnumFromDescription<StatusDescription>();
                    string msg = string.Empty;

                    // Published and UpClose timetables get a prompt that names the published
                    // status; every other status gets the plain delete prompt.
                    if (StatusDescription.Published == timeStatus || StatusDescription.UpClose == timeStatus)
                    {
                        var publishinng = StatusDescription.Published.GetDescription();
                        msg = $"選択したダイヤ {feedVersion} は{publishinng}です。\n削除しますか？";
                    }
                    else
                    {
                        msg = $"{feedVersion}を削除します。\nよろしいですか？";
                    }

                    if (ShowComfirm(msg) == DialogResult.No)
                    {
                        return;
                    }
                    // The transaction opens only after the user confirms, so declining leaves no
                    // transaction open on the connection.
                    var tx = conn.BeginTransaction();
                    try
                    {
                        // All data tied to this timetable is removed inside the one transaction,
                        // and the commit below makes the removal final.
                        Utils.DeleteAllForTimetable(conn, timetableId);

                        tx.Commit();
                    }
                    catch (Exception ex)
                    {
                        tx.Rollback();
                        // The rollback has already run; the outer catch shows the message, and the
                        // form stays open without reporting DELETE.
                        throw ex;
                    }
                }

                // MSGW005_削除完了
                ShowInfo("削除しました。");

                // フレーム制御用
                ActOpe = Operation.DELETE;

                // The caller gets OK for both save and delete and tells them apart through ActOpe.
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
        /// 開始日に有効期間分加算した結果－１を終了日とする
        /// </summary>
        private DateTime CalculateValidEndDate()
        {
            // The full picker value is used, so the result keeps the start picker's time of day;
            // with a start on 29 February, AddYears(3) gives 28 February, and the previous day
            // makes the limit 27 February.
            DateTime thisDate = this.dtpStartDate.Value;
            thisDate = thisDate.AddYears(validIntervalYears);
            //３年後の前日
            return thisDate.AddDays(-1);
        }

    }
}
