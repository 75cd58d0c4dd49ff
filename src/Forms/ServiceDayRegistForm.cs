/*
 * Edits one service-day pattern for a timetable: its ID, service period, weekly running days, and
 * two lists of exception dates (days the service stops and days it runs). The constructor's
 * operation picks one of three load paths (new, view, update). The load path fills the controls
 * from the timetable's publication period or from the stored calendar rows, then records a
 * baseline for change detection. Add, delete, CSV import and grid edits change the lists and the
 * week grid. Register then confirms, validates, and writes the calendar row, its exception dates
 * and the timetable's update date in one transaction.
 */
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DAO.Table;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    public partial class ServiceDayRegistForm : BaseForm
    {
        /// <summary>
        /// Logger named after this form's type; every handler writes START/END around its body and
        /// logs any exception before showing it.
        /// </summary>
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 取り込みCSVフィアルを開くダイアログのタイトル
        /// </summary>
        private readonly string IMPORT_DIALOG_TITLE = "取り込み対象CSV選択";
        /// <summary>
        /// 取り込みCSVフィアルを開くダイアログ初期表示のパス
        /// </summary>
        private readonly string IMPORT_DEFAULT_PATH = "C:";
        /// <summary>
        /// 取り込みCSVファイルの拡張子
        /// </summary>
        private readonly string FILE_EXT = ".csv";
        /// <summary>
        /// CSVの取り込み対象列
        /// </summary>
        private readonly int IMPORT_CLM_IDX = 0;

        // 処理種別
        private readonly BaseForm.Operation operation;
        // 時刻表ID（システムユニークキー）
        private readonly decimal timetableId;
        // 運行日ID
        private readonly string serviceId;

        /// <summary>
        /// Publication period of the parent timetable as stored (yyyyMMdd text), filled only by
        /// GetTimetable and read by CheckInput for the range rule; stays null when GetTimetable
        /// never ran or found no row.
        /// </summary>
        private string timetableStartDate;
        private string timetableEndDate;

        // 初期値
        private string cellBeginValue = string.Empty;
        /// <summary>
        /// Baseline captured by SetInitialValue right after loading; IsModify compares the current
        /// ID and dates against these strings.
        /// </summary>
        private string initServiceId;
        private string initStartDate;
        private string initEndDate;

        /// <summary>
        /// serviceId is null for a new entry; in view and update modes it is the key used to load
        /// the stored rows and, on save, to tell whether the user renamed the ID.
        /// </summary>
        public ServiceDayRegistForm(BaseForm.Operation operation, decimal timetableId, string serviceId = null)
        {
            // InitializeComponent must run first because the handlers and loaders below use the
            // controls it creates.
            InitializeComponent();

            this.operation = operation;
            this.timetableId = timetableId;
            this.serviceId = serviceId;

            // Logs the parameters so the mode and keys of each opening can be traced.
            logger.Info($"パラメータ（timetableId:{ timetableId }, operation:{ operation }, serviceId:{ serviceId }）");
        }

        /// <summary>
        /// ロードイベント
        /// </summary>
        private void ServiceDayRegistForm_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Any operation other than ADD, VIEW or UPDATE loads nothing, leaving the designer
                // defaults and an empty week grid.
                switch (operation)
                {
                    case BaseForm.Operation.ADD:
                        LoadAdd();
                        break;
                    case BaseForm.Operation.VIEW:
                        LoadView();
                        break;
                    case BaseForm.Operation.UPDATE:
                        LoadUpdate();
                        break;
                }

                // Runs after the mode loader so the baseline holds the loaded values; if it ran
                // first, every loaded value would count as a user change on cancel.
                SetInitialValue();

                logger.Info("END");
            }
            catch (Exception ex)
            {
                // Load failures are logged and shown, and the form stays open with whatever had
                // been filled so far.
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 登録モード処理クラス
        /// </summary>
        private void LoadAdd()
        {
            // Besides returning the row, GetTimetable stores the period that CheckInput later
            // checks against.
            var tTimetable = GetTimetable();
            if (tTimetable == null)
            {
                // With no timetable row the method stops before adding the week row, so the grid
                // stays empty.
                ShowError("公開期間が存在しません。");
                return;
            }

            DateTime startDate;
            // A stored date that does not parse as yyyyMMdd falls back to today, so the pickers
            // always get a valid value.
            if (!DateTimeUtils.IsDateFormat(tTimetable.StartDate, "yyyyMMdd", out startDate))
            {
                startDate = DateTime.Today;
            }

            DateTime endDate;
            if (!DateTimeUtils.IsDateFormat(tTimetable.EndDate, "yyyyMMdd", out endDate))
            {
                endDate = DateTime.Today;
            }

            // The service period starts as the whole publication period, e.g. a timetable stored
            // with one month gives a service period of that same month.
            dtpStartDate.Value = startDate;
            dtpEndDate.Value = endDate;
            // The exception picker starts on the first service day so added dates begin inside the
            // period.
            dtpException.Value = startDate;

            // 曜日の各列に「運行」としてTrueを代入する
            dgvWeek.Rows.Add(true, true, true, true, true, true, true);

            // New entries start on the stopped-days list; only the list matching the checked radio
            // button is enabled.
            rdoNonApply.Checked = true;
            rdoApply.Checked = false;

            lstNonApply.Enabled = rdoNonApply.Checked;
            lstApply.Enabled = rdoApply.Checked;
        }

        /// <summary>
        /// 参照モード処理クラス
        /// </summary>
        private void LoadView()
        {
            // Loads the stored data, then locks the whole input panel and the register button so
            // nothing can be changed or saved.
            SetContent();

            pnlInput.Enabled = false;
            btnRegist.Enabled = false;
        }

        /// <summary>
        /// 修正モード処理クラス
        /// </summary>
        private void LoadUpdate()
        {
            // Called for its side effect of storing the publication period used by CheckInput; the
            // returned row is only checked for null.
            var tTimetable = GetTimetable();
            if (tTimetable == null)
            {
                ShowError("公開期間が存在しません。");
                return;
            }

            // Stored values replace the period that GetTimetable would have suggested.
            SetContent();

            // Edit mode also starts on the stopped-days list, whatever lists the stored data
            // filled.
            rdoNonApply.Checked = true;
            rdoApply.Checked = false;
            lstNonApply.Enabled = rdoNonApply.Checked;
            lstApply.Enabled = rdoApply.Checked;
        }

        /// <summary>
        /// 公開期間データを取得
        /// </summary>
        /// <returns></returns>
        private TTimetable GetTimetable()
        {
            // Stays null when the select returns no rows, which the callers treat as a missing
            // publication period.
            TTimetable tTimetable = null;
            try
            {
                using (BaseConnection conn = new BaseConnection())
                {
                    TTimetableAccess tableAccess = new TTimetableAccess(conn);
                    // The decimal key is passed as text; only the first row returned is used.
                    var result = tableAccess.Select(timetableId.ToString());
                    if (result.Count > 0)
                    {
                        tTimetable = result[0];

                        // These two fields are the only record of the publication period kept on
                        // the form.
                        timetableStartDate = tTimetable.StartDate;
                        timetableEndDate = tTimetable.EndDate;
                    }
                }

                return tTimetable;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // The exception goes back to the caller, which is inside the load handler's catch.
                throw ex;
            }
        }

        /// <summary>
        /// テーブルの表示情報を画面にセットする
        /// </summary>
        private void SetContent()
        {
            using (var conn = new BaseConnection())
            {
                var calendarAccess = new TCalendarAccess(conn);
                var calendarDatesAccess = new TCalendarDatesAccess(conn);

                // Looks up the calendar row by timetable and the service ID given to the
                // constructor.
                var result = calendarAccess.Select(timetableId.ToString(), this.serviceId);
                if (result.Count == 0)
                {
                    // With no stored row the controls keep their designer defaults and the grid
                    // gets no row.
                    return;
                }

                var tCalendar = result[0];

                var tCalendarDates = calendarDatesAccess.Select(timetableId.ToString(), this.serviceId);

                this.txtServiceId.Text = tCalendar.ServiceId;
                // Stored dates must be exactly yyyyMMdd; ParseExact throws otherwise and the load
                // handler shows the message.
                this.dtpStartDate.Value = DateTime.ParseExact(tCalendar.StartDate, "yyyyMMdd", null);
                this.dtpEndDate.Value = DateTime.ParseExact(tCalendar.EndDate, "yyyyMMdd", null);
                // Each day's checkbox is true only when the stored value equals the On value; any
                // other stored value shows as unchecked.
                dgvWeek.Rows.Add((tCalendar.Monday == GTFSEnums.Service.On.GetValue()),
                                 (tCalendar.Tuesday == GTFSEnums.Service.On.GetValue()),
                                 (tCalendar.Wednesday == GTFSEnums.Service.On.GetValue()),
                                 (tCalendar.Thursday == GTFSEnums.Service.On.GetValue()),
                                 (tCalendar.Friday == GTFSEnums.Service.On.GetValue()),
                                 (tCalendar.Saturday == GTFSEnums.Service.On.GetValue()),
                                 (tCalendar.Sunday == GTFSEnums.Service.On.GetValue()));

                // Each exception row goes to the list matching its type, converted with
                // ToDisplayDate and sorted as strings, so the lists hold the same text form that
                // add, import and the out-of-period check compare against.
                this.lstNonApply.Items.AddRange(tCalendarDates.Where(c => c.ExceptionType == GTFSEnums.ExceptionType.NonApply.GetValue()).Select(c => c.Date.ToDisplayDate()).OrderBy(c => c).ToArray());
                this.lstApply.Items.AddRange(tCalendarDates.Where(c => c.ExceptionType == GTFSEnums.ExceptionType.Apply.GetValue()).Select(c => c.Date.ToDisplayDate()).OrderBy(c => c).ToArray());
            }
        }

        /// <summary>
        /// 運行停止日/運行適用日 変更イベント
        /// </summary>
        private void RdoExceptioin_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Both radio buttons share this logic: the list for the checked option is enabled
                // and the other is disabled, so only one list is usable at a time.
                this.lstNonApply.Enabled = rdoNonApply.Checked;
                this.lstApply.Enabled = rdoApply.Checked;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 運行停止日/運行適用日 変更イベント
        /// </summary>
        private void RdoEffective_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                this.lstNonApply.Enabled = rdoNonApply.Checked;
                this.lstApply.Enabled = rdoApply.Checked;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 追加のクリックイベント
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // The checked radio button picks the list to add to; the other list is checked for
                // conflicts.
                ListBox targetList = this.rdoNonApply.Checked ? this.lstNonApply : this.lstApply;
                ListBox sideList = this.rdoNonApply.Checked ? this.lstApply : this.lstNonApply;

                // The date is added in the yyyy/MM/dd form the lists use everywhere else. Contains
                // compares strings, so duplicates are detected only when entries share the same format.
                String selectedDate = dtpException.Value.ToString("yyyy/MM/dd");
                // A date cannot be both a stopped day and a running day. The other list is checked
                // first, so a date present in both lists would be reported as a conflict rather
                // than a duplicate.
                if (sideList.Items.Contains(selectedDate))
                {
                    ShowError("運行日停止と運行日に同じ日付は設定できません。");
                    return;
                }
                else if (targetList.Items.Contains(selectedDate))
                {
                    ShowError("選択した日付はすでに設定されています。");
                    return;
                }

                targetList.Items.Add(selectedDate);
                // Marks the form as changed so cancel asks before closing.
                isModify = true;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 削除のクリックイベント
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Deletes from whichever list the radio button currently selects, not necessarily
                // the list the user clicked in.
                ListBox targetList = this.rdoNonApply.Checked ? this.lstNonApply : this.lstApply;

                // With nothing selected (-1) the click does nothing and the form is not marked
                // changed.
                int selectedIndex = targetList.SelectedIndex;
                if (selectedIndex < 0)
                {
                    return;
                }
                else
                {
                    targetList.Items.RemoveAt(selectedIndex);
                    // Keeps a selection after removal: from three items, removing index 0 selects
                    // the item that moved into index 0; removing index 2 leaves two items, so
                    // index 1 is selected; removing the only item leaves no selection.
                    if (targetList.Items.Count > selectedIndex)
                    {
                        targetList.SelectedIndex = selectedIndex;
                    }
                    else if (targetList.Items.Count > 0)
                    {
                        targetList.SelectedIndex = targetList.Items.Count - 1;
                    }
                }

                logger.Info("END");

                isModify = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 登録のクリックイベント
        /// </summary>
        private void BtnRegist_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // 確認ダイアログ
                if (ShowComfirm(GetConfirmMessage()) == DialogResult.No)
                {
                    return;
                }

                // Short-circuit evaluation shows the second confirmation only when some exception
                // date falls outside the service period; answering No cancels the save.
                if (ExistsOutOfService()
                    && ShowComfirm("運行停止日もしくは運行適用日にサービス期間外の日付が設定されていますがよろしいですか？") == DialogResult.No)
                {
                    return;
                }

                // CheckInput shows its own messages, so a failed check just returns.
                if (!this.CheckInput())
                {
                    return;
                }

                // 運行日テーブルに登録する
                switch (this.operation)
                {
                    case Operation.ADD:
                        InsertData();
                        break;
                    case Operation.UPDATE:
                        UpdateData();
                        break;
                }

                ShowInfo("登録しました。");
                // Setting DialogResult reports success to the caller; it is reached only when the
                // save did not throw.
                this.DialogResult = DialogResult.OK;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // Save errors, including rolled-back transactions, are shown here and the form
                // stays open.
                ShowInfo(ex.Message);
            }
        }

        /// <summary>
        /// 確認ダイアログのメッセージ文字列を取得する
        /// </summary>
        /// <returns></returns>
        private string GetConfirmMessage()
        {
            // Default text used for new entries and for edits of a service ID no route uses yet.
            var message = $"登録します。\nよろしいですか？";
            if (this.operation == Operation.UPDATE)
            {
                using (var conn = new BaseConnection())
                {
                    // 他テーブルの使用状況を判定する
                    var gtfs150Access = new GTFSAccess150(conn);

                    // Looks up routes that use the stored service ID; the first one is named in
                    // the message.
                    var result = gtfs150Access.GetCalendarRoutes(timetableId, this.serviceId);
                    if (result.Count > 0)
                    {
                        var routeData = result[0];
                        // One route gives just its ID and name; two or more add the suffix, e.g.
                        // three routes show the first route followed by など.
                        var etcStr = result.Count == 1 ? String.Empty : "など";

                        message = $"運行日はすでに使用されています。\n変更してもよろしいですか？\n({ routeData.RouteId }:{ routeData.Name }){ etcStr }";
                    }
                }
            }

            return message;
        }

        /// <summary>
        /// 必須チェック
        /// </summary>
        private bool CheckInput()
        {
            // Errors are collected so all failed rules appear in one message, joined by newlines.
            List<string> errMessageList = new List<string>();

            // The trimmed text is written back so the saved ID and the duplicate lookup use the
            // trimmed value.
            txtServiceId.Text = txtServiceId.Text.TrimmingInputText();
            if (string.IsNullOrEmpty(txtServiceId.Text))
            {
                errMessageList.Add("運行日を入力してください。");
            }

            // サービス期間の終了日は、開始日以降の日付であること
            if (this.dtpStartDate.Value > this.dtpEndDate.Value)
            {
                errMessageList.Add("サービス期間の終了日には、開始日以降の日付を設定してください。");
            }

            // 公開期間をまたがないこと
            DateTime dbStartDate, dbEndDate;
            // The range rule applies only when both stored period dates parse; if either is
            // missing or malformed the period is not checked.
            if (DateTimeUtils.IsDateFormat(this.timetableStartDate, "yyyyMMdd", out dbStartDate)
                && DateTimeUtils.IsDateFormat(this.timetableEndDate, "yyyyMMdd", out dbEndDate))
            {
                // Example: with a publication period covering one month, a service start one day
                // before that month, or an end one day after it, fails this rule.
                if (this.dtpStartDate.Value < dbStartDate || this.dtpEndDate.Value > dbEndDate)
                {
                    errMessageList.Add("サービス期間には\n"
                                       + $"公開期間({ this.timetableStartDate.ToDisplayDate() }～{ this.timetableEndDate.ToDisplayDate() })\n"
                                       + "の日付を設定してください。");
                }
            }

            // The database lookup runs only when every earlier rule passed.
            if (errMessageList.Count == 0)
            {
                // In edit mode the duplicate lookup is needed only if the ID was renamed; keeping
                // the same ID would otherwise match its own stored row.
                bool modifyMode = (this.operation == BaseForm.Operation.UPDATE) && (txtServiceId.Text != this.serviceId);
                if (this.operation == BaseForm.Operation.ADD || modifyMode)
                {
                    using (var conn = new BaseConnection())
                    {
                        // 重複チェック
                        var calendarAccess = new TCalendarAccess(conn);
                        var calendarDatesAccess = new TCalendarDatesAccess(conn);

                        // Any existing row with this timetable and ID counts as a duplicate.
                        var result = calendarAccess.Select(this.timetableId.ToString(), this.txtServiceId.Text);
                        if (result.Count > 0)
                        {
                            errMessageList.Add($"入力された運行日はすでに登録されています。\n({ this.txtServiceId.Text })");
                        }
                    }
                }
            }

            if (errMessageList.Count > 0)
            {
                ShowError(string.Join(Environment.NewLine, errMessageList));
                // Returns false after showing every collected message at once.
                return false;
            }

            return true;
        }

        /// <summary>
        /// 画面の内容を新規データとしてDBに登録する
        /// </summary>
        private void InsertData()
        {
            // Calendar row, exception dates and the timetable's update date are written on one
            // connection inside one transaction.
            using (var conn = new BaseConnection())
            {
                // If any step throws, the transaction is rolled back so none of the three writes
                // remain, and the exception goes back to the register handler.
                var transaction = conn.BeginTransaction();
                try
                {
                    var calendarAccess = new TCalendarAccess(conn);
                    var calendarDatesAccess = new TCalendarDatesAccess(conn);

                    // 運行日テーブル
                    var tCalendar = new TCalendar
                    {
                        TimetableId = this.timetableId,
                        ServiceId = this.txtServiceId.Text,
                        Monday = ToServiceValue(dgvWeek.Rows[0].Cells[0].Value),
                        Tuesday = ToServiceValue(dgvWeek.Rows[0].Cells[1].Value),
                        Wednesday = ToServiceValue(dgvWeek.Rows[0].Cells[2].Value),
                        Thursday = ToServiceValue(dgvWeek.Rows[0].Cells[3].Value),
                        Friday = ToServiceValue(dgvWeek.Rows[0].Cells[4].Value),
                        Saturday = ToServiceValue(dgvWeek.Rows[0].Cells[5].Value),
                        Sunday = ToServiceValue(dgvWeek.Rows[0].Cells[6].Value),
                        StartDate = this.dtpStartDate.Value.ToString("yyyyMMdd"),
                        EndDate = this.dtpEndDate.Value.ToString("yyyyMMdd"),
                    };
                    // The week values come from the single grid row; ToServiceValue turns each
                    // checkbox into the On or Off value.
                    calendarAccess.Insert(tCalendar);

                    // Exception dates are written under the ID now in the text box, matching the
                    // calendar row just inserted.
                    this.InsertCalendarDates(conn);

                    // 公開期間の最終更新年月日更新
                    var tTimetableAccess = new TTimetableAccess(conn);
                    // Records that the parent timetable changed; it is part of the same
                    // transaction.
                    tTimetableAccess.UpdateToUpdateDate(this.timetableId.ToString());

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
        /// 画面の内容でDBを更新する
        /// </summary>
        private void UpdateData()
        {
            // Compared with the ID the form was opened with; true means the user renamed the
            // service ID.
            bool serviceChange = this.txtServiceId.Text != this.serviceId;
            using (var conn = new BaseConnection())
            {
                // All writes below share one transaction; any failure rolls them all back and
                // rethrows to the register handler.
                var transaction = conn.BeginTransaction();
                try
                {
                    var calendarAccess = new TCalendarAccess(conn);
                    var calendarDatesAccess = new TCalendarDatesAccess(conn);

                    var tCalendar = new TCalendar
                    {
                        TimetableId = this.timetableId,
                        ServiceId = this.txtServiceId.Text,
                        Monday = ToServiceValue(dgvWeek.Rows[0].Cells[0].Value),
                        Tuesday = ToServiceValue(dgvWeek.Rows[0].Cells[1].Value),
                        Wednesday = ToServiceValue(dgvWeek.Rows[0].Cells[2].Value),
                        Thursday = ToServiceValue(dgvWeek.Rows[0].Cells[3].Value),
                        Friday = ToServiceValue(dgvWeek.Rows[0].Cells[4].Value),
                        Saturday = ToServiceValue(dgvWeek.Rows[0].Cells[5].Value),
                        Sunday = ToServiceValue(dgvWeek.Rows[0].Cells[6].Value),
                        StartDate = this.dtpStartDate.Value.ToString("yyyyMMdd"),
                        EndDate = this.dtpEndDate.Value.ToString("yyyyMMdd"),
                    };

                    if (serviceChange)
                    {
                        // サービスIDが変更になった場合は、INSERT→参照している便を変更→旧サービスIDの削除
                        // 運行停止日はCASCADEで連動して更新される
                        calendarAccess.Insert(tCalendar);
                        // The old row is deleted only after the new row exists, so the rename
                        // never leaves the timetable without a calendar row for these dates.
                        calendarAccess.Delete(this.timetableId, this.serviceId);

                        // 便を参照している時刻表ルートの運行日を変更する
                        var sTripAccess = new TTripsAccess(conn);
                        // Trips still pointing at the old ID are moved to the new one inside the
                        // same transaction.
                        sTripAccess.UpdateForServiceId(this.timetableId, this.serviceId, this.txtServiceId.Text);
                    }
                    else
                    {
                        // リレーション制約により、DELETE時に他テーブルに影響が出るため、他テーブルの整合はあわせるものとし、サービスIDが同じの場合はUPDATEできない
                        // 運行停止日はCASCADEで連動して更新される
                        calendarAccess.Update(tCalendar);
                    }

                    // 運行停止日は全件削除してINSERTする（ちら突きテーブルがなく、別のInsert/Update処理を作るより楽なため）
                    calendarDatesAccess.Delete(new TCalendarDates()
                    {
                        TimetableId = this.timetableId,
                        ServiceId = this.serviceId
                    });
                    // Rewrites every listed date under the ID in the text box, so after a rename
                    // the dates belong to the new ID.
                    this.InsertCalendarDates(conn);

                    // 公開期間の最終更新年月日更新
                    var tTimetableAccess = new TTimetableAccess(conn);
                    // Marks the parent timetable as updated in the same transaction.
                    tTimetableAccess.UpdateToUpdateDate(this.timetableId.ToString());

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
        /// 運行停止日/運行適用日のテーブルにInsertする
        /// </summary>
        /// <param name="conn"></param>
        private void InsertCalendarDates(BaseConnection conn)
        {
            // Uses the caller's connection so the inserts join the caller's open transaction.
            var calendarDatesAccess = new TCalendarDatesAccess(conn);

            // 運行適用日
            foreach (var item in this.lstApply.Items)
            {
                // Each list item is display text and is converted back to the stored date form;
                // running days are written first, then stopped days.
                var tCalendarDates = new TCalendarDates
                {
                    TimetableId = this.timetableId,
                    ServiceId = this.txtServiceId.Text,
                    Date = DateTimeUtils.ToDBDate(item.ToString()),
                    ExceptionType = GTFSEnums.ExceptionType.Apply.GetValue(),
                };
                calendarDatesAccess.Insert(tCalendarDates);
            }

            // 運行停止日
            foreach (var item in this.lstNonApply.Items)
            {
                var tCalendarDates = new TCalendarDates
                {
                    TimetableId = this.timetableId,
                    ServiceId = this.txtServiceId.Text,
                    Date = DateTimeUtils.ToDBDate(item.ToString()),
                    ExceptionType = GTFSEnums.ExceptionType.NonApply.GetValue(),
                };
                calendarDatesAccess.Insert(tCalendarDates);
            }
        }

        /// <summary>
        /// サービス期間外の運行停止日/運行適用日があるか判定する
        /// </summary>
        private bool ExistsOutOfService()
        {
            // サービス関外の運行停止日を取得
            var outOfServiceNonApplyDates = this.lstNonApply.Items.Cast<string>().Where(e => DateTime.ParseExact(e, "yyyy/MM/dd", null) < this.dtpStartDate.Value
                                                                                || this.dtpEndDate.Value < DateTime.ParseExact(e, "yyyy/MM/dd", null)).ToList();

            // サービス関外の運行適用日
            var outOfServiceApplyDates = this.lstApply.Items.Cast<string>().Where(e => DateTime.ParseExact(e, "yyyy/MM/dd", null) < this.dtpStartDate.Value
                                                                        || this.dtpEndDate.Value < DateTime.ParseExact(e, "yyyy/MM/dd", null)).ToList();

            // True when at least one date in either list is before the service start or after its
            // end; e.g. a stopped day one day before the start date makes this true and triggers
            // the extra confirmation.
            if (outOfServiceNonApplyDates.Count > 0 || outOfServiceApplyDates.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 曜日のチェックボックスの値を制約値に変換する
        /// </summary>
        /// <param name="chked"></param>
        /// <returns></returns>
        private string ToServiceValue(object chked)
        {
            // Anything Convert.ToBoolean reads as true, such as the true values put in the grid
            // at load, becomes the On value. Anything else becomes Off.
            return Convert.ToBoolean(chked) ? GTFSEnums.Service.On.GetValue() : GTFSEnums.Service.Off.GetValue();
        }

        /// <summary>
        /// キャンセルのクリックイベント
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Asks only when something changed; any answer other than Yes keeps the form open.
                if (IsModify() && ShowComfirm("変更されていますが、画面を閉じますか？") != DialogResult.Yes)
                {
                    return;
                }

                // Setting DialogResult tells the caller the form was cancelled.
                this.DialogResult = DialogResult.Cancel;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void LlblAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Both links share this handler: the select-all link sets every day to true, the clear
            // link sets every day to false.
            var bChk = string.Equals(((Control)sender).Name, this.llblSelectAll.Name);
            // Assumes the week grid has its one row; all seven day cells get the same value.
            foreach (DataGridViewCell cell in this.dgvWeek.Rows[0].Cells)
            {
                cell.Value = bChk;
            }
        }

        #region 変更チェック

        /// <summary>
        /// 初期値のセット
        /// </summary>
        private void SetInitialValue()
        {
            // Dates are kept as yyyyMMdd so only day changes count, not the time part of the
            // pickers.
            initServiceId = this.txtServiceId.Text.ToString();
            initStartDate = this.dtpStartDate.Value.ToString("yyyyMMdd");
            initEndDate = this.dtpEndDate.Value.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 変更チェック判定
        /// </summary>
        /// <returns></returns>
        private bool IsModify()
        {
            // The flag set by add, delete and grid edits wins; otherwise the ID and both period
            // dates are compared with their baseline.
            if (isModify)
            {
                return isModify;
            }

            // Compares untrimmed text, so adding only a space counts as a change.
            if (!string.Equals(initServiceId, this.txtServiceId.Text.ToString()))
            {
                return true;
            }
            if (!string.Equals(initStartDate, this.dtpStartDate.Value.ToString("yyyyMMdd")))
            {
                return true;
            }
            if (!string.Equals(initEndDate, this.dtpEndDate.Value.ToString("yyyyMMdd")))
            {
                return true;
            }

            return false;
        }

        private void DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Ignores events for header cells, where the row or column index is negative.
            DataGridView targetDgv = sender as DataGridView;
            if (targetDgv == null || e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            try
            {
                logger.Info("START");

                // Stores the cell's value as text before editing, e.g. "True" for a checked day,
                // for CellEndEdit to compare.
                this.cellBeginValue = targetDgv[e.ColumnIndex, e.RowIndex].Value.ToString();

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void DataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView targetDgv = sender as DataGridView;
            if (targetDgv == null || e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            try
            {
                logger.Info("START");

                // A checked day unchecked during the edit ends as "False", which differs from
                // "True" and marks the form changed; ending with the same value leaves the flag
                // alone.
                if (!string.Equals(this.cellBeginValue, targetDgv[e.ColumnIndex, e.RowIndex].Value.ToString()))
                {
                    isModify = true;
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Reads dates from the first column of a CSV and adds them to the list chosen by the radio
        /// buttons, skipping rows that do not qualify.
        /// </summary>
        private void BtnImport_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.InitialDirectory = this.IMPORT_DEFAULT_PATH;
            dialog.Title = this.IMPORT_DIALOG_TITLE;

            // Closing or cancelling the dialog ends the import with nothing changed.
            if (dialog.ShowDialog() != DialogResult.OK) { return; }

            // 拡張子が.csvであるかチェック
            if (!Path.GetExtension(dialog.FileName).Equals(this.FILE_EXT))
            {
                ShowInfo("CSV形式のファイルを選択してください。");
                return;
            }

            if (ShowComfirm("CSVファイルの取り込みを行います。\nよろしいですか？") == DialogResult.No) { return; }

            try
            {
                // The file is read as Shift_JIS text and split on commas.
                using (var parser = new TextFieldParser(dialog.FileName, Encoding.GetEncoding("Shift_JIS")))
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(",");

                    // The service period is read once, so every row is checked against the same
                    // bounds.
                    var startDate = this.dtpStartDate.Value;
                    var endDate = this.dtpEndDate.Value;
                    while (!parser.EndOfData)
                    {
                        // 取り込み対象文字列を取得し、画面入力用の文字列に変換する
                        var cols = parser.ReadFields();
                        // Rows whose first column cannot be put into the display form are skipped
                        // without a message.
                        if (!DateTimeUtils.CorrectDateFormat(cols[this.IMPORT_CLM_IDX], out string replaced)) { continue; }

                        // 取得日のサービス期間チェック
                        if (!DateTimeUtils.IsDateFormat(replaced, "yyyy/MM/dd", out DateTime cParsedDate)) { continue; }
                        // Both bounds are inclusive; dates outside the service period are skipped
                        // silently rather than reported.
                        if (!(startDate <= cParsedDate && cParsedDate <= endDate)) { continue; }

                        // Chosen per row from the radio buttons, like the add button's target and
                        // conflict lists.
                        var targetList = (this.rdoNonApply.Checked) ? this.lstNonApply : this.lstApply;
                        var sideList = (this.rdoNonApply.Checked) ? this.lstApply : this.lstNonApply;

                        // Dates already in either list are skipped, so importing the same file
                        // twice adds nothing new.
                        if (sideList.Items.Contains(replaced)) { continue; }
                        if (targetList.Items.Contains(replaced)) { continue; }

                        targetList.Items.Add(replaced);
                    }
                }
            }
            catch (Exception ex)
            {
                // A read error stops the import; dates added before the error stay in the lists.
                logger.Error(ex);
                ShowError(ex.Message);
            }

            dialog.Dispose();
        }
    }
}
