/*
 * Copies one timetable, identified by the id given to the constructor, into a new timetable with
 * its own feed version and publication period. On load the source timetable is read to fill the
 * source labels and a default name, and the starting input values are saved. The copy button asks
 * for confirmation, validates the input, then copies the timetable and its related tables inside
 * one transaction, storing the new id in RegisterTimetableId and setting DialogResult to OK. The
 * cancel button compares the inputs against the saved values to decide whether to ask before
 * closing.
 */
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace GTFSApp.Forms{
    public partial class GTFSFrm104 : BaseForm{
        /// <summary>
        /// Source timetable id, fixed at construction; the lookup and every table copy read from
        /// it.
        /// </summary>
        private readonly decimal fromTimetableId;
        /// <summary>
        /// Snapshot fields filled by SetInitialValue and compared by IsModify. Dates are kept as
        /// yyyyMMdd strings so that a different time of day in a picker does not count as a change.
        /// </summary>
        private string initFeedVersion;
        private string initStartDate;
        private string initEndDate;
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Id of the created timetable, assigned only after Copy finishes without an exception;
        /// otherwise it keeps its default of 0.
        /// </summary>
        public decimal RegisterTimetableId { get; private set; }

        public GTFSFrm104(decimal timetableId){
            InitializeComponent();
            this.fromTimetableId = timetableId;
            logger.Info(string.Format("パラメータ（timetableId:{0}）", timetableId));
        }

        private void GTFSFrm104_Load(object sender, EventArgs e){
            try{
                logger.Info("START");

                // When the source timetable is not found, InitData has already shown an error and
                // the form closes.
                if (!this.InitData()){
                    this.Close();
                    return;
                }

                // Runs after InitData so the prefilled default name counts as unchanged.
                this.SetInitialValue();

                logger.Info("END");

            }catch (Exception ex){
                logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        private void BtnCopy_Click(object sender, EventArgs e){
            try{
                logger.Info("START");

                // Only a No answer stops here; the confirmation is asked before validation runs.
                if(this.ShowComfirm("複製します。\nよろしいですか？\n※複製先の公開期間に合わせて運行日のサービス期間も変更されます。") == DialogResult.No) {
                    return;
                }

                if(!this.CheckInput()) {
                    return;
                }

                // If Copy throws, the catch below shows the error, and neither RegisterTimetableId
                // nor DialogResult is set.
                this.RegisterTimetableId = this.Copy();

                this.ShowInfo("複製しました。");
                this.DialogResult = DialogResult.OK;

                logger.Info("END");

            }catch (Exception ex){
                logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e){
            try{
                logger.Info("START");

                // An unchanged form closes without asking; a changed one closes only on a Yes
                // answer.
                if (this.IsModify() && this.ShowComfirm("変更されていますが、画面を閉じますか？") != DialogResult.Yes) {
                    return;
                }

                this.DialogResult = DialogResult.Cancel;

                logger.Info("END");

            }catch (Exception ex){
                logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Writes the trimmed text back into the text box, then gathers every failed check so that
        /// all messages appear together in one dialog, joined by new lines. For example, an empty
        /// name together with a start date after the end date gives two lines.
        /// </summary>
        private bool CheckInput() {
            List<string> errorList = new List<string>();

            // 入力値を取得
            this.txtFeedVersion.Text = StringUtils.TrimmingInputText(this.txtFeedVersion.Text);

            // 入力必須チェック
            if (string.IsNullOrEmpty(this.txtFeedVersion.Text)) {
                // The field caption is taken from the label text, so the message follows whatever
                // the label shows.
                errorList.Add(string.Format("{0}を入力してください。", lblToTimetable.Text));
            }
            // 使用不可文字チェック
            var invalidChars = Path.GetInvalidFileNameChars();
            // Rejects any character that is not allowed in a file name, for example "/".
            if(this.txtFeedVersion.Text.IndexOfAny(invalidChars) >= 0) {
                errorList.Add(string.Format("{0}に使用できない文字が使われています。\n例( / \\ ? < > : * など)", lblToTimetable.Text));
            }
            // 日付整合性チェック
            if (this.dtpStartDate.Value.Date > this.dtpEndDate.Value.Date){
                errorList.Add("公開期間の開始日には終了日以前の日付を設定してください。");
            }
            // An end date of today passes; any earlier end date fails.
            if(DateTime.Now.Date > this.dtpEndDate.Value.Date) {
                errorList.Add("公開期間の終了日には本日以降の日付を設定してください。");
            }

            // エラーがあったらエラー内容を表示
            if (errorList.Count > 0){
                this.ShowError(string.Join(Environment.NewLine, errorList));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses one connection and one transaction for every step. The next timetable id is fetched
        /// first, the timetable row is written with the new name and period, and each related table
        /// is then copied from the source id to the new id. Any exception rolls back the whole copy
        /// and is rethrown to the caller. Returns the new id.
        /// </summary>
        private decimal Copy() {
            decimal newTimetableId = 0;

            using(BaseConnection conn = new BaseConnection()) {
                var tran = conn.BeginTransaction();
                try {
                    // Both dates go to the data layer as eight-digit yyyyMMdd strings.
                    var start_date = this.dtpStartDate.Value.ToString("yyyyMMdd");
                    var end_date = this.dtpEndDate.Value.ToString("yyyyMMdd");

                    // T_TIMETABLE
                    TTimetableAccess ttimetableAccess = new TTimetableAccess(conn);
                    newTimetableId = ttimetableAccess.GetNextTimetableId();
                    TTimetable newTTimetable = new TTimetable(newTimetableId, this.txtFeedVersion.Text, null, start_date, end_date, null, null);
                    ttimetableAccess.Copy(this.fromTimetableId.ToString(), newTTimetable);

                    // T_ROUTES
                    TRoutesAccess troutesAccess = new TRoutesAccess(conn);
                    troutesAccess.Copy(this.fromTimetableId.ToString(), newTTimetable.TimetableId.ToString());

                    // T_TRIPS
                    TTripsAccess ttripsAccess = new TTripsAccess(conn);
                    ttripsAccess.Copy(this.fromTimetableId.ToString(), newTTimetable.TimetableId.ToString());

                    // T_SHAPES
                    TShapesAccess tshapesAccess = new TShapesAccess(conn);
                    tshapesAccess.Copy(this.fromTimetableId.ToString(), newTTimetable.TimetableId.ToString());

                    // T_CALENDAR
                    TCalendarAccess tcalendarAccess = new TCalendarAccess(conn);
                    // The calendar copy receives both dates so that service periods follow the new
                    // publication period, as the confirmation message states.
                    tcalendarAccess.Copy(this.fromTimetableId.ToString(), newTTimetable.TimetableId.ToString(), start_date, end_date);

                    // T_CALENDAR_DATES
                    TCalendarDatesAccess tcalendarDatesAccess = new TCalendarDatesAccess(conn);
                    // The calendar dates copy receives only the new start date.
                    tcalendarDatesAccess.Copy(this.fromTimetableId.ToString(), newTTimetable.TimetableId.ToString(), start_date);

                    // T_STOPS
                    TStopsAccess tstopsAccess = new TStopsAccess(conn);
                    tstopsAccess.Copy(this.fromTimetableId.ToString(), newTTimetable.TimetableId.ToString());

                    // T_STOP_TIMES
                    TStopTimesAccess tstoptimesAccess = new TStopTimesAccess(conn);
                    tstoptimesAccess.Copy(this.fromTimetableId.ToString(), newTTimetable.TimetableId.ToString());

                    // T_TRANSFERS
                    TTransfersAccess ttransfersAccess = new TTransfersAccess(conn);
                    ttransfersAccess.Copy(this.fromTimetableId.ToString(), newTTimetable.TimetableId.ToString());

                    // T_FARE_ATTRIBUTES
                    TFareAttributesAccess tfareattributesAccess = new TFareAttributesAccess(conn);
                    tfareattributesAccess.Copy(this.fromTimetableId.ToString(), newTTimetable.TimetableId.ToString());

                    // T_FARE_RULES
                    TFareRulesAccess tfarerulesAccess = new TFareRulesAccess(conn);
                    tfarerulesAccess.Copy(this.fromTimetableId.ToString(), newTTimetable.TimetableId.ToString());

                    // T_TRANSLATIONS
                    TTranslationsAccess ttranslationsAccess = new TTranslationsAccess(conn);
                    ttranslationsAccess.Copy(this.fromTimetableId.ToString(), newTTimetable.TimetableId.ToString());

                    // コミット
                    tran.Commit();

                } catch (Exception ex) {
                    // ロールバック
                    tran.Rollback();
                    // Logged here as well as in BtnCopy_Click, which logs the rethrown exception
                    // again.
                    logger.Error(ex);
                    throw ex;
                }
            }

            return newTimetableId;
        }

        /// <summary>
        /// Returns false after showing an error when the source is missing. Otherwise it shows the
        /// source feed version and period and proposes a name.
        /// </summary>
        private bool InitData(){
            var timetable = this.GetTimetable();

            // ダイヤが取れなかったらエラー
            if(timetable == null){
                this.ShowError(String.Format("公開期間が存在しません。\nダイヤID({0})", this.fromTimetableId));
                return false;
            }

            // データを設定
            this.lblFromRevision.Text = timetable.FeedVersion;

            var fromStartDate = DateTimeUtils.ToDisplayDate(timetable.StartDate);
            var fromEndDate = DateTimeUtils.ToDisplayDate(timetable.EndDate);
            this.lblFromPeriod.Text = fromStartDate + " ～ " + fromEndDate;

            // The default name is the source feed version with "コピー" appended.
            this.txtFeedVersion.Text = timetable.FeedVersion + "コピー";

            return true;
        }

        /// <summary>
        /// Opens its own short-lived connection and returns the first matching row, or null when
        /// there is none.
        /// </summary>
        private TTimetable GetTimetable(){
            try{
                using (var conn = new BaseConnection()){
                    TTimetableAccess dao = new TTimetableAccess(conn);
                    var list = dao.Select(this.fromTimetableId.ToString());
                    return list.Count > 0 ? list[0] : null;
                }
            } catch (Exception ex){
                logger.Error(ex);
                throw ex;
            }
        }

        private void SetInitialValue() {
            // Called once, after InitData, so later edits can be detected.
            this.initFeedVersion = this.txtFeedVersion.Text.ToString();
            this.initStartDate = this.dtpStartDate.Value.ToString("yyyyMMdd");
            this.initEndDate = this.dtpEndDate.Value.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Returns true as soon as the name or either date differs from the saved snapshot.
        /// </summary>
        private bool IsModify() {
            if(this.initFeedVersion != this.txtFeedVersion.Text.ToString()) return true;

            if(this.initStartDate != this.dtpStartDate.Value.ToString("yyyyMMdd")) return true;

            if(this.initEndDate != this.dtpEndDate.Value.ToString("yyyyMMdd")) return true;

            return false;
        }
    }
}
