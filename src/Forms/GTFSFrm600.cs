/*
 * Imports a GTFS-JP feed, picked as a zip archive or a folder, into the SQLite database and then
 * reports what was registered. BtnImport_Click checks the path and unpacks a zip to a folder. It
 * reads the agency id, parses the files with GTFSImporter.ImportAsync, and then runs EntityToDB on
 * a worker thread, which writes every table inside one transaction. RegistTTimetable is the hub:
 * it creates or replaces one timetable row and passes its id to each per-table method. The
 * instance lists unTargetRouteIds and unTargetShapes record routes and shape points already
 * inserted so later calls skip them, and the handler resets both before each database pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Data.SQLite;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DAO;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using System.Text.RegularExpressions;
using System.IO;
using GTFSApp.DTO.GTFS;
using SQLiteSample.Forms;

namespace GTFSApp.Forms
{
    /// <summary>
    /// GTFS一括保守ツール-取り込み画面
    /// </summary>
    public partial class GTFSFrm600 : BaseForm
    {
        #region 定数宣言

        /// <summary>
        /// テキストファイル検索パターン
        /// </summary>
        private const string TXT_SEARCH_PATTERN = "*.txt";

        /// <summary>
        /// GTFSエンティティ参照型名称パス
        /// </summary>
        private const string GTFS_ENTITY_REFERENCE = "GTFSApp.DTO.GTFS.{0}";

        /// <summary>
        /// フォルダ選択画面検索パターン(zip)
        /// </summary>
        private const string FOLDER_FILTER_ZIP = "ZIPファイル(*.zip)|*.zip";

        /// <summary>
        /// フォルダ選択画面タイトル(zip)
        /// </summary>
        private const string FOLDER_TITLE_ZIP = "開くzipファイルを選択してください";

        /// <summary>
        /// フォルダ選択画面説明
        /// </summary>
        private const string FOLDER_DESCRIPTION = "開くフォルダを選択してください";

        /// <summary>
        /// GTFSファイル（フォルダ）選択ファイルタイプ下0
        /// </summary>
        public const string LOCATION_TYPE_POLE = "0";

        /// <summary>
        /// GTFSファイル選択時のLabelのMessage
        /// </summary>
        public const string GTFS_FILE_LABEL = "GTFS-JPファイル";

        /// <summary>
        /// GTFSフォルダ選択時のLabelのMessage
        /// </summary>
        public const string GTFS_FOLDER_LABEL = "GTFS-JPフォルダ";

        #endregion

        #region プロパティ

        /// <summary>
        /// 選択中の事業者ID
        /// </summary>
        private string selectedAgencyId;

        /// <summary>
        /// ロガー
        /// </summary>
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Assigned by EntityToDB from RegistTTimetable, which adds at most one id, so after a run
        /// this holds zero or one entry. It stays null until EntityToDB has run, and
        /// BtnImport_Click walks it to show one result dialog per registered timetable.
        /// </summary>
        public List<decimal> RegisterTimetableIds { get; private set; }

        /// <summary>
        /// Set only when RegistTTimetable registered a timetable, and then it is the first agency's
        /// id from the feed; otherwise it keeps its earlier value, null on a fresh form.
        /// </summary>
        public string RegisterRepresentationId { get; private set; }

        // ---------- 以下はマルチファイル版取込処理用プロパティ ----------

        /// <summary>
        /// 登録対象として未登録の系統ID（経路）
        /// </summary>
        private List<string> unTargetRouteIds = new List<string>();

        /// <summary>
        /// 登録対象として未登録のShape
        /// </summary>
        private List<GTFSApp.DTO.GTFS.Shapes> unTargetShapes = new List<Shapes>();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Used for new GTFSFrm600() with no argument, because C# overload resolution prefers this
        /// constructor over the one whose only parameter is optional, so selectedAgencyId stays
        /// null and the agency-mismatch prompt never appears. Progress is reported only as text,
        /// which is why the bar is a marquee; the panel stays hidden until an import starts.
        /// </summary>
        public GTFSFrm600()
        {
            this.InitializeComponent();
            this.pnlProgress.Visible = false;
            this.pgbProgressBar.Style = ProgressBarStyle.Marquee;
        }

        /// <summary>
        /// The agency id given here is compared with the id read from the feed in BtnImport_Click;
        /// passing null turns that confirmation off.
        /// </summary>
        public GTFSFrm600(string agencyId = null)
        {
            this.InitializeComponent();
            this.pnlProgress.Visible = false;
            this.pgbProgressBar.Style = ProgressBarStyle.Marquee;
            this.selectedAgencyId = agencyId;
        }

        #endregion

        /// <summary>
        /// 参照ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReference_Click(object sender, EventArgs e)
        {
            // Exceptions are logged and shown but not rethrown, so a failing dialog leaves the
            // form open and usable.
            try
            {
                logger.Info("START");
                // フォルダ選択画面を開く
                string path = this.GetZipFilePath();
                
                // フォルダ選択画面でOKの場合
                if(!string.IsNullOrEmpty(path))
                {
                    // The text box is read-only, so this is the only place a path enters it;
                    // cancelling the dialog returns an empty string and keeps the previous path.
                    this.txtPath.Text = path;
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
        /// キャンセルボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting DialogResult on a form shown with ShowDialog closes it and hands Cancel
                // back to the caller.
                logger.Info("START");
                // 当画面を終了する
                this.DialogResult = DialogResult.Cancel;
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 取り込みボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnImport_Click(object sender, EventArgs e)
        {
            // Declared outside the try so that the lambda passed to Task.Run and the failure
            // branch both reach the same importer instance.
            GTFSImporter importer;
            // Declared outside the try so the finally block can delete the unpacked folder; when
            // validation returns early it is still empty, Directory.Exists is false, and nothing
            // is deleted.
            string folderPath = string.Empty;
            // Captured once so that the finally block decides whether to delete by the mode this
            // run actually used, even if the radio buttons change while the await is pending.
            bool isZipMode = rdoZip.Checked;

            try
            {
                logger.Info("START");
                // Turned off for the whole import and turned back on in finally, whatever the
                // outcome.
                Utils.IsWriteDebug = false;

                /// <summary>
                /// 画面Itemのチェック操作
                /// </summary>
                if (isZipMode)
                {
                    // 入力チェック
                    if ( String.Equals( ".zip", Path.GetExtension(txtPath.Text).ToLower() ) != true ) {
                        // The extension check lowercases first, so "feed.ZIP" passes. An empty
                        // path has an empty extension and lands here, which is how a missing
                        // selection is caught in zip mode.
                        this.ShowError(string.Format("{0}を選択してください。", "zipファイル"));
                        return;
                    }
                    // 確認メッセージを出力
                    if (this.ShowComfirm("取り込みを行います。\nよろしいですか？") == DialogResult.No)
                    {
                        return;
                    }

                    // The zip is unpacked, and the returned folder becomes the import source;
                    // because isZipMode is true, finally deletes this folder recursively on every
                    // path out of the method.
                    folderPath = FileUtils.Decompress(this.txtPath.Text);
                }
                else
                {
                    // 入力チェック
                    if (string.IsNullOrEmpty(txtPath.Text))
                    {
                        // Folder mode checks only that some path was chosen; whether it holds GTFS
                        // files is found out later by the importer.
                        this.ShowError(string.Format("{0}を選択してください。", "フォルダ"));
                        return;
                    }
                    // 確認メッセージを出力
                    if (this.ShowComfirm("取り込みを行います。\nよろしいですか？") == DialogResult.No)
                    {
                        return;
                    }

                    // In folder mode the user's own folder is read in place and is never deleted.
                    folderPath = this.txtPath.Text;
                }
                //処理中を表示
                this.pnlProgress.Visible = true;
                // ボタンを押不可にする
                List<Button> lstbtn = new List<Button>()
                {
                    btnReference, btnImport, btnCancel
                };
                // All three buttons are disabled so that no second import or close can start
                // during the awaits; finally re-enables them, including after the early returns
                // above.
                lstbtn.ForEach(btn => btn.Enabled = false);

                // A null id is turned into an exception after setting Cancel, so the catch shows
                // the message and the form then closes with Cancel.
                string agencyId = GTFSImporter.ReadAgencyId(folderPath);
                if (agencyId == null)
                {
                    this.DialogResult = DialogResult.Cancel;
                    throw new Exception("事業者IDが取得できませんでした。");
                }

                // 選択中の事業者と異なる場合は続行を確認する
                if (this.selectedAgencyId != null && this.selectedAgencyId != agencyId
                    && this.ShowComfirm("選択中の事業者と異なります。\n続行しますか？") == DialogResult.No)
                {
                    // The prompt appears only when the form was opened with an agency id and the
                    // feed's id differs. Answering No closes the form with Cancel before anything
                    // is imported or written.
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }

                // Progress<T> captures the UI synchronization context here on the UI thread, so
                // SetProgressValue runs on the UI thread even when the importer reports from
                // another thread.
                var progress = new Progress<GTFSImporter.ProgressReport>(SetProgressValue);
                importer = new GTFSImporter(folderPath);
                // On a parse failure nothing has been written to the database; the collected
                // errors are shown as a table in GTFSFrm601, and the form closes with Cancel.
                if (await importer.ImportAsync(progress) == false)
                {
                    this.ShowInfo("取り込みに失敗しました。");
                    DataTable dt = this.CreateDataTable(importer.ErrorLogs);
                    GTFSFrm601 frm = new GTFSFrm601() { Result = dt };
                    frm.ShowDialog();
                    this.DialogResult = DialogResult.Cancel;
                    logger.Info("END");
                    return;
                }

                // Both lists are fresh for each run; otherwise a second import from the same form
                // instance would skip routes and shape points that the previous run had recorded.
                unTargetRouteIds = new List<string>();
                unTargetShapes = new List<Shapes>();

                // Called directly instead of through progress, since this code is already on the
                // UI thread.
                this.SetProgressValue(new GTFSImporter.ProgressReport() { Description = "DBへ登録中..." });
                // The database write runs on a thread-pool thread so the UI keeps repainting. An
                // exception thrown inside, after EntityToDB's rollback, is rethrown at this await
                // and handled by the catch below.
                await Task.Run(() =>
                {
                    this.EntityToDB(importer.ImportedGTFS);
                });

                this.ShowInfo("取り込みが正常に終了しました。");

                // A separate connection is opened after the commit to read back what was stored
                // for each registered timetable.
                using (BaseConnection conn = new BaseConnection())
                {
                    TTimetableAccess ttimetableAccess = new TTimetableAccess(conn);
                    TRoutesAccess routesAccess = new TRoutesAccess(conn);

                    // One GTFSFrm602 dialog is shown per registered timetable, each waiting for
                    // the user before the next one appears.
                    foreach (decimal timetableId in this.RegisterTimetableIds)
                    {
                        TTimetable ttimetable = ttimetableAccess.Select(timetableId.ToString()).FirstOrDefault();

                        // The dialog lists RouteLongName, which RegistTRoutesMulti filled with the
                        // short name whenever the feed's long name was empty.
                        List<TRoutes> lstTroutes = routesAccess.Select(timetableId.ToString());
                        
                        List<string> routeNames =
                            lstTroutes.Select(g => g.RouteLongName).ToList();

                        // An empty or null feed version is shown as "(入力なし)"; for example,
                        // FeedVersion "v2" gives the message 改正日(期間名)「v2」に 3件、… when three routes
                        // were stored.
                        string feedVersion = string.IsNullOrEmpty(ttimetable.FeedVersion) ? "(入力なし)" : ttimetable.FeedVersion;
                        string message = string.Format("改正日(期間名)「{0}」に {1}件、経路を登録しました。", feedVersion, lstTroutes.Count);
                        DataTable dataTable = new DataTable();

                        //カラムを追加
                        dataTable.Columns.Add("RouteName");
                        foreach (string routeName in routeNames)
                        {
                            DataRow rowEntity = dataTable.NewRow();
                            rowEntity["RouteName"] = routeName;
                            dataTable.Rows.Add(rowEntity);
                        }
                        var frm = new GTFSFrm602() { Result = dataTable, ResultMessage = message };
                        frm.ShowDialog();
                    }
                }

                // The agency id is recorded only when none has been recorded yet, so later imports
                // for other agencies leave the stored value unchanged.
                if (Utils.GetRegisteredAgencyId() == null)
                {
                    Utils.SetRegisteredAgencyId(agencyId);
                }
                // OK is set only after the data was committed and every result dialog was closed.
                this.DialogResult = DialogResult.OK;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // DialogResult is not changed here, so the form stays open after most errors; the
                // exception is the missing-agency case, which had already set Cancel.
                this.ShowError(ex.Message);
            }finally {
                // Only the folder created by unpacking the zip is removed, together with its
                // contents; a folder chosen in folder mode is left alone.
                if (isZipMode){
                    if (Directory.Exists(folderPath))
                    {
                        Directory.Delete(folderPath, true);
                    }
                }
                // ボタンを押下可にする
                List<Button> lstbtn = new List<Button>()
                {
                    btnReference, btnImport, btnCancel
                };
                lstbtn.ForEach(btn => btn.Enabled = true);

                Utils.IsWriteDebug = true;
            }
        }

        /// <summary>
        /// 進捗状況のラベルをセットする
        /// </summary>
        /// <param name="progress"></param>
        private void SetProgressValue(GTFSImporter.ProgressReport progress)
        {
            // Only the label text changes; the marquee bar has no value to set.
            this.lblProgressDescription.Text = progress.Description;
        }

        /// <summary>
        /// データテーブルを作成する
        /// </summary>
        /// <param name="errorLogs"></param>
        /// <returns></returns>
        private System.Data.DataTable CreateDataTable(List<GTFSImporter.ErrorMessage> errorLogs)
        {
            // Columns created with Columns.Add(name) are string-typed, so LineNo and Column are
            // stored as text in the table handed to GTFSFrm601.
            DataTable dt = new System.Data.DataTable();

            //カラムを追加
            dt.Columns.Add("FileName");
            dt.Columns.Add("LineNo");
            dt.Columns.Add("Column");
            dt.Columns.Add("Message");

            // One row per error, in list order; an empty list yields a table with the four columns
            // and no rows.
            errorLogs.ForEach((GTFSImporter.ErrorMessage err) =>
            {
                DataRow row = dt.NewRow();
                row["FileName"] = err.FileName;
                row["LineNo"] = err.LineNo;
                row["Column"] = err.Column;
                row["Message"] = err.Message;
                dt.Rows.Add(row);
            });

            return dt;
        }

        /// <summary>
        /// GTFSファイルパスの取得
        /// </summary>
        /// <returns></returns>
        private string GetZipFilePath()
        {
            // An empty string means the dialog was cancelled, which BtnReference_Click treats as
            // "keep the current path".
            string path = string.Empty;

            // The radio button decides which dialog opens: a file dialog filtered to *.zip, or a
            // folder browser.
            if (rdoZip.Checked)
            {
                //ファイルを開くダイアログを表示する
                OpenFileDialog ofd = new OpenFileDialog();

                //タイトルを設定する
                ofd.Filter = FOLDER_FILTER_ZIP;
                ofd.Title = FOLDER_TITLE_ZIP;
                // RestoreDirectory makes the dialog put the process's current directory back after
                // it closes, so browsing does not change it for later relative paths.
                ofd.RestoreDirectory = true;

                //デフォルトのフォルダパスを設定する
                ofd.InitialDirectory = Const.INITIAL_DIR;

                //ダイアログを表示する
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    //OKボタンがクリックされたとき、選択されたファイル名を設定する
                    path = ofd.FileName;
                }
                //後始末
                ofd.Dispose();
            }
            else
            {
                //Folderを開くダイアログを表示する
                FolderBrowserDialog fbd = new FolderBrowserDialog();

                //ダイアログの説明文を設定する
                fbd.Description = FOLDER_DESCRIPTION;

                //デフォルトのフォルダパスを設定する
                fbd.SelectedPath = Const.INITIAL_DIR;

                //新しいフォルダを作成するか
                fbd.ShowNewFolderButton = false;

                //ダイアログを表示する
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    //OKボタンがクリックされたとき、選択されたファイル名を設定する
                    path = fbd.SelectedPath;
                }
                //後始末
                fbd.Dispose();
            }

            // Both dialogs are disposed before returning; only the chosen path string leaves the
            // method.
            return path;
        }

        #region ファイルから取り込んだものをDBに登録する

        /// <summary>
        /// GTFSエンティティをDBに登録する
        /// </summary>
        /// <param name="gtfs"></param>
        private void EntityToDB(Dictionary<string, List<Object>> gtfs)
        {

            // Every table write below shares one connection and one transaction, so a failure at
            // any step rolls back the whole import, including the deletion of an earlier timetable
            // with the same id.
            logger.Info("START");

            using (BaseConnection conn = new BaseConnection())
            using (SQLiteTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    // 事業者（AgencyId）が複数登録された場合
                    string representationId;
                    // This registers the timetable, its agencies and all per-timetable tables, and
                    // returns the ids to work on in the steps that follow.
                    this.RegisterTimetableIds = this.RegistTTimetable(conn, gtfs, out representationId);
                    if (this.RegisterTimetableIds.Count > 0)
                    {
                        this.RegisterRepresentationId = representationId;
                    }

                    // This must come after RegistTTimetable because it reads the stops it renames
                    // back from the database by timetable id.
                    this.NumberingEmptyPillar(conn, this.RegisterTimetableIds);

                    // V2 translations are matched against rows that are already in the database
                    // (agencies, routes, stops, trips, stop times), so this step has to follow
                    // RegistTTimetable.
                    if (gtfs.Keys.Contains("TranslationsV2"))
                    {
                        List<object> trans = gtfs["TranslationsV2"];
                        this.RegistTTranslationsFromV2(conn, trans, this.RegisterTimetableIds);
                    }
                    GTFSAccess600 gtfsDao = new GTFSAccess600(conn);
                    // This runs last, after every table for the new timetable has been written in
                    // this transaction.
                    gtfsDao.InsertNotExistsPatternJp();

                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // The rollback undoes every insert, update and delete of this call before the
                    // exception goes back to the awaiting handler.
                    tran.Rollback();
                    logger.Error(ex);
                    throw ex;
                }
            }

            logger.Info("END");
        }

        /// <summary>
        /// T_AgencyテーブルをDBに登録する
        /// </summary>
        /// <param name="gtfs"></param>
        private void RegistTAgency(BaseConnection conn, List<GTFSApp.DTO.GTFS.Agency> agencies, string representationId)
        {
            // Each agency replaces any stored row with the same AgencyId, so re-importing updates
            // it. All agencies from the feed receive the same RepresentationId; for example,
            // agencies A and B in one feed both get A when RegistTTimetable passes A.
            TAgencyAccess tAgency = new TAgencyAccess(conn);

            foreach (var agency in agencies)
            {
                TAgency tentity = new TAgency();
                tentity.AgencyId = agency.AgencyId;
                tentity.AgencyName = agency.AgencyName;
                tentity.AgencyUrl = agency.AgencyUrl;
                tentity.AgencyTimezone = agency.AgencyTimezone;
                tentity.AgencyLang = agency.AgencyLang;
                tentity.AgencyPhone = agency.AgencyPhone;
                tentity.AgencyFareUrl = agency.AgencyFareUrl;
                tentity.AgencyEmail = agency.AgencyEmail;
                tentity.RepresentationId = representationId;
                if (tAgency.Select(tentity.AgencyId).Count > 0)
                {
                    // 事業者Idが登録されていたらデリートする。
                    tAgency.Delete(tentity);
                }
                tAgency.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_Agency_jpテーブルをDBに登録する
        /// </summary>
        /// <param name="gtfs"></param>
        private void RegistTAgencyJp(BaseConnection conn, Dictionary<string, List<Object>> gtfs)
        {
            // agency_jp is optional, so a missing key returns without writing anything.
            TAgencyJpAccess tAgencyJp = new TAgencyJpAccess(conn);
            if (!gtfs.Keys.Contains("AgencyJp"))
            {
                return;
            }
            foreach (DTO.GTFS.AgencyJp agencyJp in gtfs["AgencyJp"])
            {
                TAgencyJp tentity = new TAgencyJp();
                tentity.AgencyId = agencyJp.AgencyId;
                tentity.AgencyOfficialName = agencyJp.AgencyOfficialName;
                tentity.AgencyZipNumber = agencyJp.AgencyZipNumber;
                tentity.AgencyAddress = agencyJp.AgencyAddress;
                tentity.AgencyPresidentPos = agencyJp.AgencyPresidentPos;
                tentity.AgencyPresidentName = agencyJp.AgencyPresidentName;
                // Like RegistTAgency, this deletes and then inserts, so the last record with a
                // given AgencyId wins.
                if (tAgencyJp.Select(tentity.AgencyId).Count > 0)
                {
                    // 事業者Idが登録されていたらデリートする。
                    tAgencyJp.Delete(tentity);
                }
                tAgencyJp.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// Returns the ids of the timetables it registered: an empty list when there is no
        /// feed_info or agency row, otherwise exactly one. Both "FeedInfo" and "Agency" keys must
        /// exist in the dictionary, or the indexer throws KeyNotFoundException. The timetable row
        /// is inserted first so that every table that follows can be keyed by its id.
        /// </summary>
        private List<decimal> RegistTTimetable(BaseConnection conn, Dictionary<string, List<Object>> gtfs, out string representationId)
        {
            representationId = null;
            List<decimal> timetableIds = new List<decimal>();

            TTimetableAccess tTimetable = new TTimetableAccess(conn);

            List<DTO.GTFS.FeedInfo> feedInfos = gtfs["FeedInfo"].Cast<FeedInfo>().ToList();
            List<DTO.GTFS.Agency> agencies = gtfs["Agency"].Cast<Agency>().ToList();

            if (feedInfos.Count == 0)
            {
                return timetableIds;
            }

            // Only the first feed_info row is used; its start date, end date and version define
            // the timetable.
            DTO.GTFS.FeedInfo feedInfo = feedInfos[0];

            if (agencies.Count() > 0)
            {
                DTO.GTFS.Agency agency = agencies[0];

                // The first agency's id becomes the representation id, which RegistTimetable uses
                // to find an earlier timetable for the same period.
                TTimetable ttimetable = this.RegistTimetable(conn, agency.AgencyId, feedInfo);

                // Routes and stop times are written after trips, and RegistTTranslations comes
                // last; each of these calls inserts its own table keyed by the new timetable id.
                this.RegistTAgency(conn, agencies, agency.AgencyId);
                this.RegistTAgencyJp(conn, gtfs);
                this.RegistTStopsMulti(conn, gtfs, ttimetable.TimetableId);
                this.RegistTTransfersMulti(conn, gtfs, ttimetable.TimetableId);
                this.RegistTPatternJpMulti(conn, gtfs, ttimetable.TimetableId);
                this.RegistTTripsMulti(conn, gtfs, ttimetable.TimetableId);
                this.RegistTShapesMulti(conn, gtfs, ttimetable.TimetableId);
                this.RegistTRoutesMulti(conn, gtfs, ttimetable.TimetableId);
                this.RegistTStopTimesMulti(conn, gtfs, ttimetable.TimetableId);
                this.RegistTCalendarMulti(conn, gtfs, ttimetable.TimetableId);
                this.RegistTCalendarDatesMulti(conn, gtfs, ttimetable.TimetableId);
                this.RegistTFareAttributesMulti(conn, gtfs, ttimetable.TimetableId);
                this.RegistTFareRulesMulti(conn, gtfs, ttimetable.TimetableId);
                this.RegistTTranslations(conn, gtfs, ttimetable);

                // Exactly one id is added per call, since only the first feed_info and the first
                // agency are considered.
                timetableIds.Add(ttimetable.TimetableId);

            }

            // The out value stays null when nothing was registered; EntityToDB then leaves
            // RegisterRepresentationId unchanged.
            if (timetableIds.Count > 0)
            {
                representationId = agencies[0].AgencyId;
            }

            return timetableIds;
        }

        /// <summary>
        /// A timetable with the same representation id and the same feed start and end dates is
        /// reused; GetTimetableId returning zero means none was found, and a fresh id is taken from
        /// GetNextTimetableId. When a row with the chosen id already exists, DeleteAllForTimetable
        /// clears everything for it before the new row is inserted, so importing the same period
        /// twice replaces the earlier data instead of adding a second copy.
        /// </summary>
        private TTimetable RegistTimetable(BaseConnection conn, string representationId, FeedInfo feedInfo)
        {
            TTimetableAccess ttimetableAccess = new TTimetableAccess(conn);

            decimal timetableIdByFeed = ttimetableAccess.GetTimetableId(null, representationId, feedInfo.FeedStartDate, feedInfo.FeedEndDate);
            decimal timetableId = (timetableIdByFeed == decimal.Zero) ? ttimetableAccess.GetNextTimetableId() : timetableIdByFeed;

            if (ttimetableAccess.Select(timetableId.ToString()).Count() > 0)
            {
                Utils.DeleteAllForTimetable(conn, timetableId);
            }

            TTimetable ttimetable = new TTimetable();
            ttimetable.TimetableId = timetableId;
            ttimetable.FeedVersion = feedInfo.FeedVersion;
            ttimetable.RepresentationId = representationId;
            ttimetable.StartDate = feedInfo.FeedStartDate;
            ttimetable.EndDate = feedInfo.FeedEndDate;

            ttimetableAccess.Insert(ttimetable);

            return ttimetable;
        }

        /// <summary>
        /// T_Calendarテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTCalendar(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Unlike RegistTCalendarMulti, this cascades: for each calendar row it inserts the
            // trips of that service, which in turn insert their routes and stop times. A feed
            // without a "Calendar" key inserts nothing.
            TCalendarAccess calendarDao = new TCalendarAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Calendar> calendar =
                gtfs.Keys.Contains("Calendar") ?
                gtfs["Calendar"].Cast<GTFSApp.DTO.GTFS.Calendar>() :
                new List<DTO.GTFS.Calendar>();

            foreach (var entity in calendar)
            {
                TCalendar tCalendar = new TCalendar();
                tCalendar.TimetableId = timetableId;
                tCalendar.ServiceId = entity.ServiceId;
                tCalendar.Monday = entity.Monday;
                tCalendar.Tuesday = entity.Tuesday;
                tCalendar.Wednesday = entity.Wednesday;
                tCalendar.Thursday = entity.Thursday;
                tCalendar.Friday = entity.Friday;
                tCalendar.Saturday = entity.Saturday;
                tCalendar.Sunday = entity.Sunday;
                tCalendar.StartDate = entity.StartDate;
                tCalendar.EndDate = entity.EndDate;

                // The row is inserted before its trips so that each trip refers to a service
                // already stored.
                calendarDao.Insert(tCalendar);

                // トリップとルートも作成する
                this.RegistTTrips(conn, gtfs, tCalendar);
            }

            return;
        }

        /// <summary>
        /// T_Calendar_datesテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTCalendarDates(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // A missing "CalendarDates" key yields an empty sequence, and the loop does not run.
            TCalendarDatesAccess tCalendarDates = new TCalendarDatesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.CalendarDates> calendarDates =
                gtfs.Keys.Contains("CalendarDates") ?
                gtfs["CalendarDates"].Cast<GTFSApp.DTO.GTFS.CalendarDates>() :
                new List<DTO.GTFS.CalendarDates>();

            foreach (var entity in calendarDates)
            {
                TCalendarDates tentity = new TCalendarDates();
                tentity.TimetableId = timetableId;
                tentity.ServiceId = entity.ServiceId;
                tentity.Date = entity.Date;
                tentity.ExceptionType = entity.ExceptionType;

                tCalendarDates.Insert(tentity);

            }

            return;
        }

        /// <summary>
        /// Tripsの取得
        /// 
        /// （T_Tripsのデータ登録）
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="tCalendar"></param>
        private void RegistTTrips(BaseConnection conn, Dictionary<string, List<Object>> gtfs, TCalendar tCalendar)
        {
            // Only trips whose service_id equals the given calendar row's are inserted, and each
            // takes that row's timetable id.
            TTripsAccess tTripsAccess = new TTripsAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Trips> trips =
                gtfs.Keys.Contains("Trips") ?
                gtfs["Trips"].Cast<GTFSApp.DTO.GTFS.Trips>() :
                new List<DTO.GTFS.Trips>();

            // Where is evaluated lazily, so the filter runs over every trip once for each calendar
            // row that calls this method.
            IEnumerable<DTO.GTFS.Trips> enumTrip = 
                trips.Where(t => String.Equals(tCalendar.ServiceId, t.ServiceId));
            
            foreach (var entity in enumTrip)
            {
                TTrips tentity = new TTrips();
                tentity.TimetableId = tCalendar.TimetableId;
                tentity.TripId = entity.TripId;
                tentity.TripHeadsign = entity.TripHeadsign;
                tentity.RouteId = entity.RouteId;
                tentity.DirectionId = entity.DirectionId;
                tentity.BlockId = entity.BlockId;
                tentity.ShapeId = entity.ShapeId;
                tentity.ServiceId = entity.ServiceId;
                tentity.JpPatternId = entity.JpPatternId;

                tTripsAccess.Insert(tentity);

                //----------------------------------------------------------
                // RouteId（系統ID）に対するレコードが重複して登録されないよう
                // に対処するため機能を追加。
                //----------------------------------------------------------
                if (this.unTargetRouteIds.Contains ( tentity.RouteId ) != true) {
                    // A route is inserted only the first time its id appears; unTargetRouteIds is
                    // shared with RegistTRoutesMulti and keeps trips that share a route from
                    // inserting it again.
                    this.RegistTRoutes(conn, gtfs, tentity);
                    this.unTargetRouteIds.Add(tentity.RouteId);
                }
                
                // Stop times are inserted for every trip, without the duplicate check used for
                // routes.
                this.RegistTStopTimes(conn, gtfs, tentity);
            }

            return;
        }

        /// <summary>
        /// T_Shapesテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="tTrip"></param>
        private void RegistTShapes(BaseConnection conn, Dictionary<string, List<Object>> gtfs, TTrips tTrip)
        {
            // Inserts the points of the trip's shape, converting the text fields: decimal.Parse
            // and int.Parse use the current culture and throw FormatException on text that is not
            // a number.
            TShapesAccess tShapesAccess = new TShapesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Shapes> shapes =
                gtfs.Keys.Contains("Shapes") ?
                gtfs["Shapes"].Cast<GTFSApp.DTO.GTFS.Shapes>() :
                new List<DTO.GTFS.Shapes>();

            IEnumerable<GTFSApp.DTO.GTFS.Shapes> filteredShapes =
                shapes.Where(s => string.Equals(tTrip.ShapeId, s.ShapeId));

            List<TShapes> shapeInsertList = new List<TShapes>();

            foreach (var entity in filteredShapes)
            {
                TShapes tentity = new TShapes();
                tentity.TimetableId = tTrip.TimetableId;
                tentity.ShapeId = entity.ShapeId;
                tentity.ShapePtLat = decimal.Parse(entity.ShapePtLat);
                tentity.ShapePtLon = decimal.Parse(entity.ShapePtLon);
                tentity.ShapePtSequence = int.Parse(entity.ShapePtSequence);

                tShapesAccess.Insert(tentity);
            }
            return;
        }

        /// <summary>
        /// T_Routesテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="tTrip"></param>
        private void RegistTRoutes(BaseConnection conn, Dictionary<string, List<Object>> gtfs, TTrips tTrip)
        {
            // Inserts the feed rows whose route_id equals the trip's; normally one row, but every
            // match is inserted.
            TRoutesAccess tRoutesAccess = new TRoutesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Routes> routes =
                gtfs.Keys.Contains("Routes") ?
                gtfs["Routes"].Cast<GTFSApp.DTO.GTFS.Routes>() :
                new List<DTO.GTFS.Routes>();

            IEnumerable<GTFSApp.DTO.GTFS.Routes> filteredRoutes =
                routes.Where(r => string.Equals(tTrip.RouteId, r.RouteId));

            foreach (var entity in filteredRoutes)
            {
                // An empty long name falls back to the short name; for example, long "" and short
                // "10" store "10" as RouteLongName.
                var routeLongName = string.IsNullOrEmpty(entity.RouteLongName) ? entity.RouteShortName : entity.RouteLongName;
                TRoutes tentity = new TRoutes();
                tentity.TimetableId = tTrip.TimetableId;
                tentity.RouteId = entity.RouteId;
                tentity.AgencyId = entity.AgencyId;
                tentity.RouteShortName = entity.RouteShortName;
                tentity.RouteLongName = routeLongName;
                tentity.RouteType = entity.RouteType;
                tentity.RouteColor = entity.RouteColor;
                tentity.RouteTextColor = entity.RouteTextColor;
                tentity.JpParentRouteId = entity.JpParentRouteId;
                tRoutesAccess.Insert(tentity);
            }

            return;
        }

        
        /// <summary>
        /// Inserts the stop times of one trip, with stop_sequence parsed as int; pickup and
        /// drop-off types are not set here, unlike RegistTStopTimesMulti.
        /// </summary>
        private void RegistTStopTimes(BaseConnection conn, Dictionary<string, List<Object>> gtfs, TTrips tTrip)
        {
            TStopTimesAccess tStopTimesAccess = new TStopTimesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.StopTimes> stopTimes =
                gtfs.Keys.Contains("StopTimes") ?
                gtfs["StopTimes"].Cast<GTFSApp.DTO.GTFS.StopTimes>() :
                new List<DTO.GTFS.StopTimes>();

            IEnumerable<GTFSApp.DTO.GTFS.StopTimes> filteredStopTimes =
                stopTimes.Where(s => string.Equals(tTrip.TripId, s.TripId));

            foreach (var entity in filteredStopTimes)
            {
                TStopTimes tentity = new TStopTimes();
                tentity.TimetableId = tTrip.TimetableId;
                tentity.TripId = entity.TripId;
                tentity.StopId = entity.StopId;
                tentity.StopSequence = int.Parse(entity.StopSequence);
                tentity.StopHeadsign = entity.StopHeadsign;
                tentity.ArrivalTime = entity.ArrivalTime;
                tentity.DepartureTime = entity.DepartureTime;
                tStopTimesAccess.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_Stopsテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTStops(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Copies every stop to the timetable; latitude and longitude are parsed to decimal,
            // and a blank or non-numeric value throws.
            TStopsAccess tStopsAccess = new TStopsAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Stops> stops =
                gtfs.Keys.Contains("Stops") ?
                gtfs["Stops"].Cast<GTFSApp.DTO.GTFS.Stops>() :
                new List<DTO.GTFS.Stops>();

            foreach (var entity in stops)
            {
                TStops tentity = new TStops();
                tentity.TimetableId = timetableId;
                tentity.StopId = entity.StopId;
                tentity.StopCode = entity.StopCode;
                tentity.StopName = entity.StopName;
                tentity.StopLat = decimal.Parse(entity.StopLat);
                tentity.StopLon = decimal.Parse(entity.StopLon);
                tentity.ZoneId = entity.ZoneId;
                tentity.LocationType = entity.LocationType;
                tentity.ParentStation = entity.ParentStation;

                tStopsAccess.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_Transfersテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTTransfers(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Copies every transfer row unchanged, keyed by the timetable id.
            TTransfersAccess tTransfer = new TTransfersAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Transfers> transfers =
                gtfs.Keys.Contains("Transfers") ?
                gtfs["Transfers"].Cast<GTFSApp.DTO.GTFS.Transfers>() :
                new List<DTO.GTFS.Transfers>();

            foreach (var entity in transfers)
            {
                TTransfers tentity = new TTransfers()
                {
                    TimetableId = timetableId,
                    FromStopId = entity.FromStopId,
                    ToStopId = entity.ToStopId,
                    TransferType = entity.TransferType,
                    MinTransferTime = entity.MinTransferTime
                };

                tTransfer.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_FareRulesテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTFareRules(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // The route id is copied as-is, whereas RegistTFareRulesMulti strips a "__" plus
            // timetable-id suffix first.
            TFareRulesAccess tFareRuleAccess = new TFareRulesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.FareRules> fareRules =
                gtfs.Keys.Contains("FareRules") ?
                gtfs["FareRules"].Cast<GTFSApp.DTO.GTFS.FareRules>() :
                new List<DTO.GTFS.FareRules>();

            foreach (var entity in fareRules)
            {
                TFareRules tentity = new TFareRules()
                {
                    TimetableId = timetableId,
                    FareId = entity.FareId,
                    RouteId = entity.RouteId,
                    OriginId = entity.OriginId,
                    DestinationId = entity.DestinationId
                };

                tFareRuleAccess.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_FareAttibutesテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTFareAttributes(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Price goes through int.Parse, so a fractional price such as "210.5" throws
            // FormatException.
            TFareAttributesAccess tFareAttributes = new TFareAttributesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.FareAttributes> fareAttributes =
                gtfs.Keys.Contains("FareAttributes") ?
                gtfs["FareAttributes"].Cast<GTFSApp.DTO.GTFS.FareAttributes>() :
                new List<DTO.GTFS.FareAttributes>();

            foreach (var entity in fareAttributes)
            {
                TFareAttributes tentity = new TFareAttributes()
                {
                    TimetableId = timetableId,
                    FareId = entity.FareId,
                    Price = int.Parse(entity.Price),
                    PaymentMethod = entity.PaymentMethod,
                    Transfers = entity.Transfers,
                    TransferDuration = entity.TransferDuration
                };

                tFareAttributes.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_PatternJpテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTPatternJp(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Copies every pattern row unchanged, keyed by the timetable id.
            TPatternJpAccess tPatternJp = new TPatternJpAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.PatternJp> patternJps =
                gtfs.Keys.Contains("PatternJp") ?
                gtfs["PatternJp"].Cast<GTFSApp.DTO.GTFS.PatternJp>() :
                new List<DTO.GTFS.PatternJp>();

            foreach (var entity in patternJps)
            {
                TPatternJp tentity = new TPatternJp()
                {
                    TimetableId = timetableId,
                    JpPatternId = entity.JpPatternId,
                    RouteUpdateDate = entity.RouteUpdateDate,
                    OriginStop = entity.OriginStop,
                    ViaStop = entity.ViaStop,
                    DestinationStop = entity.DestinationStop
                };

                tPatternJp.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_Translationsテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="tTimetable"></param>
        private void RegistTTranslations(BaseConnection conn, Dictionary<string, List<Object>> gtfs, TTimetable tTimetable)
        {
            // Copies translations in the newer format; only the language code is altered, by
            // CorrectLangCode.
            TTranslationsAccess tTranslations = new TTranslationsAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.TranslationsV3> translationsV3 =
                gtfs.Keys.Contains("TranslationsV3") ?
                gtfs["TranslationsV3"].Cast<GTFSApp.DTO.GTFS.TranslationsV3>() :
                new List<DTO.GTFS.TranslationsV3>();

            foreach ( DTO.GTFS.TranslationsV3 entity in translationsV3 )
            {
                TTranslationsV3 tentity = new TTranslationsV3() {
                    TimetableId = tTimetable.TimetableId,
                    TableName = entity.TableName,
                    FieldName = entity.FieldName,
                    Language = CorrectLangCode( entity.Language ),
                    Translation = entity.Translation,
                    RecordId = entity.RecordId,
                    RecordSubId = entity.RecordSubId,
                    FieldValue = entity.FieldValue,
                };
                tTranslations.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// Converts translations in the older format, where trans_id holds the original text, into
        /// rows tied to records. For each timetable, any agency name, route short or long name, or
        /// stop name that equals a trans_id gets one row per language, carrying the record id. Trip
        /// and stop headsigns get rows keyed by FieldValue instead. All rows are collected first
        /// and inserted at the end.
        /// </summary>
        private void RegistTTranslationsFromV2(BaseConnection conn, List<object> translations, List<decimal> timetableIds)
        {
            TTranslationsAccess tTransV3Access = new TTranslationsAccess(conn);

            // The grouping query is not materialized; each Any and Where below re-runs it over the
            // translations list.
            var translationsLookUp = from t in translations.Cast<TranslationsV2>()

                                     group t by t.TransId into g

                                     select g;

            foreach (decimal timetableId in timetableIds)
            {
                List<TTranslationsV3> transV3List = new List<TTranslationsV3>();

                //AgencyNameの変換
                TAgencyAccess tAgencyAccess = new TAgencyAccess(conn);

                // Agency names are matched against every row that tAgencyAccess.Select() returns,
                // since no timetable id is passed to it.
                foreach (var entity in tAgencyAccess.Select())
                {
                    // For example, a group keyed "東京駅" that holds an en row and a ko row yields
                    // two rows for the matching record.
                    if (translationsLookUp.Any(g => g.Key == entity.AgencyName))
                    {
                        transV3List.AddRange(
                            translationsLookUp.Where(g => g.Key == entity.AgencyName).First().ToList().Select(
                                item => new TTranslationsV3()
                                {
                                    TimetableId = timetableId,
                                    TableName = TTranslationsAccess.TableName.Agency,
                                    FieldName = TTranslationsAccess.FieldName.AgencyName,
                                    Language = item.Lang,
                                    Translation = item.Translation,
                                    RecordId = entity.AgencyId
                                }));
                    }
                }

                //RouteShortName、RouteLongNameの変換
                TRoutesAccess tRoutesAccess = new TRoutesAccess(conn);

                foreach (var entity in tRoutesAccess.Select(timetableId.ToString()))
                {
                    if (translationsLookUp.Any(g => g.Key == entity.RouteShortName))
                    {
                        transV3List.AddRange(
                            translationsLookUp.Where(g => g.Key == entity.RouteShortName).First().ToList().Select(
                                item => new TTranslationsV3()
                                {
                                    TimetableId = timetableId,
                                    TableName = TTranslationsAccess.TableName.Routes,
                                    FieldName = TTranslationsAccess.FieldName.RouteShortName,
                                    Language = item.Lang,
                                    Translation = item.Translation,
                                    RecordId = entity.RouteId
                                }));
                    }

                    // Short and long names are checked separately, so one key can match both; a
                    // route stored with long name copied from short name "10" gets rows for both
                    // fields when "10" is a trans_id.
                    if (translationsLookUp.Any(g => g.Key == entity.RouteLongName))
                    {
                        transV3List.AddRange(
                            translationsLookUp.Where(g => g.Key == entity.RouteLongName).First().ToList().Select(
                                item => new TTranslationsV3()
                                {
                                    TimetableId = timetableId,
                                    TableName = TTranslationsAccess.TableName.Routes,
                                    FieldName = TTranslationsAccess.FieldName.RouteLongName,
                                    Language = item.Lang,
                                    Translation = item.Translation,
                                    RecordId = entity.RouteId
                                }));
                    }
                }

                //StopNameの変換
                TStopsAccess tStopsAccess = new TStopsAccess(conn);

                // Stop names are matched for every stop of this timetable, including the poles
                // numbered by NumberingEmptyPillar, which ran before this method.
                foreach (var entity in tStopsAccess.Select(timetableId.ToString(), null))
                {
                    if (translationsLookUp.Any(g => g.Key == entity.StopName))
                    {
                        transV3List.AddRange(
                            translationsLookUp.Where(g => g.Key == entity.StopName).First().ToList().Select(
                                item => new TTranslationsV3()
                                {
                                    TimetableId = timetableId,
                                    TableName = TTranslationsAccess.TableName.Stops,
                                    FieldName = TTranslationsAccess.FieldName.StopName,
                                    Language = item.Lang,
                                    Translation = item.Translation,
                                    RecordId = entity.StopId
                                }));
                    }
                }

                //TripHeadsignの変換
                TTripsAccess tTripsAccess = new TTripsAccess(conn);
                // The distinct headsigns of this timetable's trips; headsign rows store the text
                // in FieldValue rather than a record id, so one set of rows covers every trip with
                // that headsign.
                IEnumerable<string> tripHeadsignList = (from t in tTripsAccess.Select(timetableId.ToString(), null, null)
                                                        group t by t.TripHeadsign into g
                                                        select g.Key);

                foreach (var translationGroup in translationsLookUp.Where(g => tripHeadsignList.Contains(g.Key)))
                {
                    transV3List.AddRange(
                        translationGroup.ToList().Select(
                            item => new TTranslationsV3()
                            {
                                TimetableId = timetableId,
                                TableName = TTranslationsAccess.TableName.Trips,
                                FieldName = TTranslationsAccess.FieldName.TripHeadsign,
                                Language = item.Lang,
                                Translation = item.Translation,
                                FieldValue = item.TransId
                            }));
                }

                //StopHeadsignの変換
                TStopTimesAccess tStopTimesAccess = new TStopTimesAccess(conn);
                // Same approach for stop headsigns, taken from the stop times stored for this
                // timetable.
                IEnumerable<string> stopHeadsignList = (from t in tStopTimesAccess.Select(timetableId.ToString(), null, null)
                                                        group t by t.StopHeadsign into g
                                                        select g.Key);

                foreach (var translationGroup in translationsLookUp.Where(g => stopHeadsignList.Contains(g.Key)))
                {
                    transV3List.AddRange(
                        translationGroup.ToList().Select(
                            item => new TTranslationsV3()
                            {
                                TimetableId = timetableId,
                                TableName = TTranslationsAccess.TableName.StopTimes,
                                FieldName = TTranslationsAccess.FieldName.StopHeadsign,
                                Language = item.Lang,
                                Translation = item.Translation,
                                FieldValue = item.TransId
                            }));
                }

                // データ整形の為ここまで来たら、クエリを実行せず一時配列に格納されているものでInsert発行をする。
                foreach (var entity in transV3List)
                {
                    // Codes are normalized here for every collected row, just before the insert.
                    entity.Language = this.CorrectLangCode ( entity.Language );
                    tTransV3Access.Insert(entity);
                }
            }

        }

        /// <summary>
        /// A case-insensitive match on ja-Hrkt returns the canonical spelling; for example,
        /// "JA-HRKT" becomes "ja-Hrkt" while "en" is returned unchanged. A null code throws
        /// NullReferenceException at ToLower.
        /// </summary>
        private string CorrectLangCode ( string code ) {
            // ja-Hrktが区切られてしまわないようにするための処置
            if ( code.ToLower ( ) == "ja-Hrkt".ToLower ( ) ) {
                return "ja-Hrkt";
            }
            return code;
        }

        #endregion

        /// <summary>
        /// Gives a numeric name to each stop with location type "0" and an empty name: the count of
        /// other named stops under the same parent station, plus one. The objects in tStopsList are
        /// renamed in place, so a pole named earlier in the loop is counted for the next one.
        /// </summary>
        private void NumberingEmptyPillar(BaseConnection conn, List<decimal> timetableIds)
        {
            TStopsAccess tStopsAccess = new TStopsAccess(conn);

            foreach (var timetableId in timetableIds)
            {
                List<TStops> tStopsList = tStopsAccess.Select(timetableId.ToString(), null);
                // The Where is lazy and filters while the loop renames stops, so a stop renamed
                // earlier is not visited again.
                foreach (var tstops in tStopsList.Where(w => w.LocationType.Equals(LOCATION_TYPE_POLE) && string.IsNullOrEmpty(w.StopName))) //LocationType=0
                {
                    // For example, if parent P has named poles "1" and "2" and two unnamed ones,
                    // the first gets 2+1 = "3"; the second then sees "1", "2" and "3" and gets
                    // "4".
                    int count = tStopsList.Where(w => w.ParentStation.Equals(tstops.ParentStation)).Where(w => !string.IsNullOrEmpty(w.StopName)).Where(w => !w.StopId.Equals(tstops.StopId)).Count() + 1; //so,number itself is counted
                    tstops.StopName = count.ToString();
                    // The update runs inside EntityToDB's transaction, so a later failure undoes
                    // this numbering as well.
                    tStopsAccess.Update(tstops);
                }
            }

        }

        #region データベースに登録された会社IDの取得

        /// <summary>
        /// T_Timetableテーブルを参照して登録されている会社IDを取得する
        /// </summary>
        /// <returns></returns>
        private List<string> GetRegisteredAgencyIdList()
        {
            // Opens its own connection and returns each distinct representation id found among all
            // stored timetables.
            List<string> agencyIds;
            using (BaseConnection conn = new BaseConnection())
            {
                TTimetableAccess accessT_Timetable = new TTimetableAccess(conn);

                agencyIds = accessT_Timetable.Select().Select(agency => agency.RepresentationId).Distinct().ToList();
            }

            return agencyIds;
        }

        #endregion

        #region 登録された時刻表の情報からtimetableIDの取得

        /// <summary>
        /// feedversionからtimetableIDの取得
        /// </summary>
        /// <param name="feedInfo"></param>
        /// <param name="feedVersion"></param>
        /// <returns></returns>
        private decimal GetTimetableIdFromFeedVersion(DTO.GTFS.FeedInfo feedInfo, out string feedVersion)
        {
            // When the feed version ends with "__" followed by exactly 11 digits, that number is
            // returned as the id and removed from the version. For example, "v1__12345678901"
            // gives 12345678901 and "v1". Otherwise, as with "v1__123", it returns 0 and leaves
            // the version unchanged.
            string idPrefix = "__";
            string[] strTmp = feedInfo.FeedVersion.Split(new string[] { idPrefix }, StringSplitOptions.None);
            decimal id = default(decimal);
            feedVersion = feedInfo.FeedVersion;

            if (strTmp.Length > 1)
            {
                string pattern = @"^[0-9]{11}$";
                if (Regex.IsMatch(strTmp[strTmp.Length - 1], pattern))
                {
                    id = Convert.ToDecimal(strTmp[strTmp.Length - 1]);
                    feedVersion = feedInfo.FeedVersion.Replace(idPrefix + strTmp[strTmp.Length - 1], "");
                }
            }

            return id;
        }

        #region ID一致確認

        /// <summary>
        /// 一致確認
        /// </summary>
        /// <param name="id"></param>
        /// <param name="timetableId"></param>
        /// <returns></returns>
        private bool IsMatchedTimetableId(string id, string timetableId, out string originId)
        {
            // Returns true when the id carried the "__" plus timetable-id suffix, that is, when
            // stripping changed it; originId receives the stripped id either way.
            originId = this.GetOriginId(id, timetableId);

            if (id.Equals(originId))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 一致しないIDを生成
        /// </summary>
        /// <param name="id"></param>
        /// <param name="timetableId"></param>
        /// <returns></returns>
        private string GetOriginId(string id, string timetableId)
        {
            // Strips "__" plus the timetable id from the end. For example, "R1__7" with "7" gives
            // "R1". "__7" stays as it is, because the id must be longer than the suffix.
            string separater = "__";
            string stationIdPostfix = separater + timetableId;
            if (id.Length > stationIdPostfix.Length && id.EndsWith(separater + timetableId))
            {
                return id.Substring(0, id.Length - stationIdPostfix.Length);
            }
            else
            {
                return id;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// T_Calendarテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTCalendarMulti(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Unlike RegistTCalendar, this inserts only calendar rows; trips, routes and stop
            // times are written by their own Multi methods, called separately from
            // RegistTTimetable.
            TCalendarAccess calendarDao = new TCalendarAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Calendar> calendar =
                gtfs.Keys.Contains("Calendar") ?
                gtfs["Calendar"].Cast<GTFSApp.DTO.GTFS.Calendar>() :
                new List<DTO.GTFS.Calendar>();

            foreach (var entity in calendar)
            {
                TCalendar tCalendar = new TCalendar();
                tCalendar.TimetableId = timetableId;
                tCalendar.ServiceId = entity.ServiceId;
                tCalendar.Monday = entity.Monday;
                tCalendar.Tuesday = entity.Tuesday;
                tCalendar.Wednesday = entity.Wednesday;
                tCalendar.Thursday = entity.Thursday;
                tCalendar.Friday = entity.Friday;
                tCalendar.Saturday = entity.Saturday;
                tCalendar.Sunday = entity.Sunday;
                tCalendar.StartDate = entity.StartDate;
                tCalendar.EndDate = entity.EndDate;

                calendarDao.Insert(tCalendar);

            }

            return;
        }
        /// <summary>
        /// T_Calendar_datesテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTCalendarDatesMulti(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Copies every calendar_dates row, keyed by the timetable id.
            TCalendarDatesAccess tCalendarDates = new TCalendarDatesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.CalendarDates> calendarDates =
                gtfs.Keys.Contains("CalendarDates") ?
                gtfs["CalendarDates"].Cast<GTFSApp.DTO.GTFS.CalendarDates>() :
                new List<DTO.GTFS.CalendarDates>();

            foreach (var entity in calendarDates)
            {
                TCalendarDates tentity = new TCalendarDates();
                tentity.TimetableId = timetableId;
                tentity.ServiceId = entity.ServiceId;
                tentity.Date = entity.Date;
                tentity.ExceptionType = entity.ExceptionType;

                tCalendarDates.Insert(tentity);

            }

            return;
        }

        /// <summary>
        /// Tripsの取得
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTTripsMulti(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Every trip is inserted whatever its service_id; routes and stop times are no longer
            // written per trip, as they are in RegistTTrips.
            TTripsAccess tTripsAccess = new TTripsAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Trips> trips =
                gtfs.Keys.Contains("Trips") ?
                gtfs["Trips"].Cast<GTFSApp.DTO.GTFS.Trips>() :
                new List<DTO.GTFS.Trips>();

            foreach (var entity in trips)
            {
                    TTrips tentity = new TTrips();
                    tentity.TimetableId = timetableId;
                    tentity.TripId = entity.TripId;
                    tentity.TripHeadsign = entity.TripHeadsign;
                    tentity.RouteId = entity.RouteId;
                    tentity.DirectionId = entity.DirectionId;
                    tentity.BlockId = entity.BlockId;
                    tentity.ShapeId = entity.ShapeId;
                    tentity.ServiceId = entity.ServiceId;
                    tentity.JpPatternId = entity.JpPatternId;

                    tTripsAccess.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_Shapesテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTShapesMulti(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Points are deduplicated across calls by the (ShapeId, ShapePtSequence) pair,
            // compared as raw strings, so "3" and "03" count as different points. The first
            // occurrence wins and later ones are skipped. Find scans the whole list for each
            // point, so the cost grows with the square of the point count.
            TShapesAccess tShapesAccess = new TShapesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Shapes> shapes =
                gtfs.Keys.Contains("Shapes") ?
                gtfs["Shapes"].Cast<GTFSApp.DTO.GTFS.Shapes>() :
                new List<DTO.GTFS.Shapes>();

            foreach (var entity in shapes)
            {
                //------------------------------------------------------------
                // このメソッドは複数回実行されるため、ShapeID が重複しない
                // ように unTargetShapes の振り分けを行う。
                //------------------------------------------------------------
                if (this.unTargetShapes.Find(s =>
                     s.ShapeId.Equals(entity.ShapeId) && s.ShapePtSequence.Equals(entity.ShapePtSequence)) != null)
                {
                    continue;
                }


                TShapes tentity = new TShapes();
                tentity.TimetableId = timetableId;
                tentity.ShapeId = entity.ShapeId;
                tentity.ShapePtLat = decimal.Parse(entity.ShapePtLat);
                tentity.ShapePtLon = decimal.Parse(entity.ShapePtLon);
                tentity.ShapePtSequence = int.Parse(entity.ShapePtSequence);

                tShapesAccess.Insert(tentity);

                // The raw feed entity is recorded after its insert succeeds; the handler clears
                // this list before each database pass.
                this.unTargetShapes.Add(entity);
            }
            return;
        }

        /// <summary>
        /// T_Routesテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTRoutesMulti(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Routes are deduplicated by route_id through unTargetRouteIds, so only the first row
            // for each id is inserted; this list is also shared with RegistTTrips.
            TRoutesAccess tRoutesAccess = new TRoutesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Routes> routes =
                gtfs.Keys.Contains("Routes") ?
                gtfs["Routes"].Cast<GTFSApp.DTO.GTFS.Routes>() :
                new List<DTO.GTFS.Routes>();

            foreach (var entity in routes)
            {
                //----------------------------------------------------------
                // RouteId（系統ID）に対するレコードが重複して登録されないよう
                // に対処するため機能を追加。
                //----------------------------------------------------------
                if (this.unTargetRouteIds.Contains(entity.RouteId) != true)
                {
                    // An empty long name is replaced by the short name, which is what the result
                    // dialog and the V2 translation matching later see.
                    var routeLongName = string.IsNullOrEmpty(entity.RouteLongName) ? entity.RouteShortName : entity.RouteLongName;
                    TRoutes tentity = new TRoutes();
                    tentity.TimetableId = timetableId;
                    tentity.RouteId = entity.RouteId;
                    tentity.AgencyId = entity.AgencyId;
                    tentity.RouteShortName = entity.RouteShortName;
                    tentity.RouteLongName = routeLongName;
                    tentity.RouteType = entity.RouteType;
                    tentity.RouteColor = entity.RouteColor;
                    tentity.RouteTextColor = entity.RouteTextColor;
                    tentity.JpParentRouteId = entity.JpParentRouteId;
                    tRoutesAccess.Insert(tentity);
                    this.unTargetRouteIds.Add(entity.RouteId);
                }
            }

            return;
        }


        /// <summary>
        /// Stop times are grouped by trip and numbered within each trip: an explicit stop_sequence
        /// resets the counter, and a row without one takes the previous value plus one. For
        /// example, rows with sequences 1 and 5 plus two blank rows arriving at 08:00 and 08:30 are
        /// stored as 1, 5, 6, 7. A non-empty value that is not an integer makes int.Parse throw,
        /// which rolls back the transaction.
        /// </summary>
        private void RegistTStopTimesMulti(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {

            TStopTimesAccess tStopTimesAccess = new TStopTimesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.StopTimes> stopTimes =
                gtfs.Keys.Contains("StopTimes") ?
                gtfs["StopTimes"].Cast<GTFSApp.DTO.GTFS.StopTimes>() :
                new List<DTO.GTFS.StopTimes>();

            foreach (var tripStopTimes in stopTimes.GroupBy(group => group.TripId))
            {

                // Insert処理の前にstop_sequenceの存在チェックをし、存在しないものをId,時間順に採番処理をする。
                int seqCount = 1;
                // false sorts before true, so rows with a sequence come first. Among them, a
                // non-numeric value maps to null, which sorts before any integer. Arrival times
                // are compared as strings, so "9:00:00" sorts after "10:00:00".
                foreach (var entity in tripStopTimes.OrderBy(d => string.IsNullOrEmpty(d.StopSequence))
                    .ThenBy(d =>
                    {
                        int number;
                        if (!int.TryParse(d.StopSequence, out number))
                        {
                            return (int?)null;
                        }
                        return number;
                    })
                    .ThenBy(d => d.ArrivalTime))
                {
                    // 行の順序が整然とした時系列になっていない場合に
                    // 備えてsequenceカウントを上書きし、以後インクリメントされて継続させる実装としておく。
                    if (!string.IsNullOrEmpty(entity.StopSequence))
                    {
                        // This overrides the running counter, so numbering continues from the last
                        // explicit value instead of from the row position.
                        seqCount = int.Parse(entity.StopSequence);
                    }

                    // Only the Regularly and NoPickup values are kept; a blank value, or any other
                    // code, is stored as NotSet.
                    string pickupType = GTFSEnums.PickupType.NotSet.GetValue();
                    if (!string.IsNullOrWhiteSpace(entity.PickupType))
                    {
                        if (entity.PickupType.Equals(GTFSEnums.PickupType.Regularly.GetValue()))
                        {
                            pickupType = GTFSEnums.PickupType.Regularly.GetValue();
                        }
                        else if (entity.PickupType.Equals(GTFSEnums.PickupType.NoPickup.GetValue()))
                        {
                            pickupType = GTFSEnums.PickupType.NoPickup.GetValue();
                        }
                    }

                    // Drop-off types follow the same rule: only Regularly and NoDropOff survive,
                    // and everything else becomes NotSet.
                    string dropOffType = GTFSEnums.DropOffType.NotSet.GetValue();
                    if (!string.IsNullOrWhiteSpace(entity.DropOffType))
                    {
                        if (entity.DropOffType.Equals(GTFSEnums.DropOffType.Regularly.GetValue()))
                        {
                            dropOffType = GTFSEnums.DropOffType.Regularly.GetValue();
                        }
                        else if (entity.DropOffType.Equals(GTFSEnums.DropOffType.NoDropOff.GetValue()))
                        {
                            dropOffType = GTFSEnums.DropOffType.NoDropOff.GetValue();
                        }
                    }

                    TStopTimes tentity = new TStopTimes();
                    tentity.TimetableId = timetableId;
                    tentity.TripId = entity.TripId;
                    tentity.StopId = entity.StopId;
                    // seqCount, not the raw text, is stored, so blank sequences are filled in.
                    tentity.StopSequence = seqCount;
                    tentity.StopHeadsign = entity.StopHeadsign;
                    tentity.ArrivalTime = entity.ArrivalTime;
                    tentity.DepartureTime = entity.DepartureTime;
                    tentity.PickupType = pickupType;
                    tentity.DropOffType = dropOffType;
                    tStopTimesAccess.Insert(tentity);

                    // Incremented after each insert so that the next blank-sequence row in the
                    // same trip follows on.
                    ++seqCount;
                }
            }



            return;
        }

        /// <summary>
        /// T_Stopsテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTStopsMulti(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Stops are inserted with the names as given; empty names on location-type "0" poles
            // are filled in later by NumberingEmptyPillar.
            TStopsAccess tStopsAccess = new TStopsAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Stops> stops =
                gtfs.Keys.Contains("Stops") ?
                gtfs["Stops"].Cast<GTFSApp.DTO.GTFS.Stops>() :
                new List<DTO.GTFS.Stops>();

            foreach (var entity in stops)
            {
                TStops tentity = new TStops();
                tentity.TimetableId = timetableId;
                tentity.StopId = entity.StopId;
                tentity.StopCode = entity.StopCode;
                tentity.StopName = entity.StopName;
                tentity.StopLat = decimal.Parse(entity.StopLat);
                tentity.StopLon = decimal.Parse(entity.StopLon);
                tentity.ZoneId = entity.ZoneId;
                tentity.LocationType = entity.LocationType;
                tentity.ParentStation = entity.ParentStation;

                tStopsAccess.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_Transfersテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTTransfersMulti(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Copies every transfer row unchanged, keyed by the timetable id.
            TTransfersAccess tTransfer = new TTransfersAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.Transfers> transfers =
                gtfs.Keys.Contains("Transfers") ?
                gtfs["Transfers"].Cast<GTFSApp.DTO.GTFS.Transfers>() :
                new List<DTO.GTFS.Transfers>();

            foreach (var entity in transfers)
            {
                TTransfers tentity = new TTransfers()
                {
                    TimetableId = timetableId,
                    FromStopId = entity.FromStopId,
                    ToStopId = entity.ToStopId,
                    TransferType = entity.TransferType,
                    MinTransferTime = entity.MinTransferTime
                };

                tTransfer.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_FareRulesテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTFareRulesMulti(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            TFareRulesAccess tFareRuleAccess = new TFareRulesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.FareRules> fareRules =
                gtfs.Keys.Contains("FareRules") ?
                gtfs["FareRules"].Cast<GTFSApp.DTO.GTFS.FareRules>() :
                new List<DTO.GTFS.FareRules>();

            foreach (var entity in fareRules)
            {
                // The route id passes through GetOriginId; for example, "R1__7" for timetable 7 is
                // stored as "R1" so it matches the route ids stored by RegistTRoutesMulti.
                TFareRules tentity = new TFareRules()
                {
                    TimetableId = timetableId,
                    FareId = entity.FareId,
                    RouteId = GetOriginId(entity.RouteId, timetableId.ToString()),
                    OriginId = entity.OriginId,
                    DestinationId = entity.DestinationId
                };

                tFareRuleAccess.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_FareAttibutesテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTFareAttributesMulti(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Price goes through int.Parse, so a non-integer price throws and rolls back the whole
            // import.
            TFareAttributesAccess tFareAttributes = new TFareAttributesAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.FareAttributes> fareAttributes =
                gtfs.Keys.Contains("FareAttributes") ?
                gtfs["FareAttributes"].Cast<GTFSApp.DTO.GTFS.FareAttributes>() :
                new List<DTO.GTFS.FareAttributes>();

            foreach (var entity in fareAttributes)
            {
                TFareAttributes tentity = new TFareAttributes()
                {
                    TimetableId = timetableId,
                    FareId = entity.FareId,
                    Price = int.Parse(entity.Price),
                    PaymentMethod = entity.PaymentMethod,
                    Transfers = entity.Transfers,
                    TransferDuration = entity.TransferDuration
                };

                tFareAttributes.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// T_PatternJpテーブルをgtfsから取って、データベースに登録する
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="gtfs"></param>
        /// <param name="timetableId"></param>
        private void RegistTPatternJpMulti(BaseConnection conn, Dictionary<string, List<Object>> gtfs, decimal timetableId)
        {
            // Copies every pattern row unchanged, keyed by the timetable id.
            TPatternJpAccess tPatternJp = new TPatternJpAccess(conn);

            // エンティティがある場合のみ実行
            IEnumerable<DTO.GTFS.PatternJp> patternJps =
                gtfs.Keys.Contains("PatternJp") ?
                gtfs["PatternJp"].Cast<GTFSApp.DTO.GTFS.PatternJp>() :
                new List<DTO.GTFS.PatternJp>();

            foreach (var entity in patternJps)
            {
                TPatternJp tentity = new TPatternJp()
                {
                    TimetableId = timetableId,
                    JpPatternId = entity.JpPatternId,
                    RouteUpdateDate = entity.RouteUpdateDate,
                    OriginStop = entity.OriginStop,
                    ViaStop = entity.ViaStop,
                    DestinationStop = entity.DestinationStop
                };

                tPatternJp.Insert(tentity);
            }

            return;
        }

        /// <summary>
        /// ラジオボタン変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoZip_CheckedChanged(object sender, EventArgs e)
        {
            // Only the label changes; the selected path is kept, and BtnImport_Click checks it
            // against the mode that is active at click time.
            if (rdoZip.Checked) {
                this.lblGtfs.Text = GTFS_FILE_LABEL;
            }else {
                this.lblGtfs.Text = GTFS_FOLDER_LABEL;
            }
        }
    }
}
