/*
 * Exports one registered timetable as a GTFS-JP zip archive, in either the second or third edition
 * layout chosen on the form. The export button handler opens one connection, loads every related
 * table through accessors that share it, and narrows agencies and routes to the single agency or
 * to all agencies under the representative. It stops if required tables are empty. Then one CSV
 * writer per GTFS file checks required fields row by row and writes its file into a temporary
 * folder only when all its rows pass. That folder is compressed into the chosen output folder and
 * is deleted afterwards on every exit path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using System.Linq;
using log4net;
using System.Reflection;

namespace GTFSApp.Forms
{
    public partial class GTFSFrm610 : BaseForm
    {
        /// <summary>
        /// Timetable key. Its ToString() form is passed to almost every accessor query in the
        /// export, and the raw decimal is passed to the two translation queries.
        /// </summary>
        private readonly decimal timetableId;
        /// <summary>
        /// Key passed to SelectByRepresentationId when the representative-agency output unit is
        /// chosen; it is not used in per-agency mode.
        /// </summary>
        private readonly string representationId;
        /// <summary>
        /// Display text only: it is shown in the confirmation prompt when the representative-agency
        /// output unit is chosen.
        /// </summary>
        private readonly string representationAgency;
        /// <summary>
        /// Agency key used in per-agency mode to load the agency, its JP extension rows and the
        /// routes filtered to that agency.
        /// </summary>
        private readonly string agencyId;
        #region "画面項目定義"
        /// <summary>
        /// Field label inserted into the error shown when export is pressed before an output folder
        /// has been chosen.
        /// </summary>
        private const string OUTPUT_FOLDER = "出力先フォルダ";
        #endregion
        #region "メッセージ"
        /// <summary>
        /// Prompt text shown in the folder picker opened by the reference button.
        /// </summary>
        private const string MSG_CHOOSE_OUTPUT_FOLDER = "出力先のフォルダを選択して下さい。";
        #endregion
        #region "テーブル名称"
        /// <summary>
        /// Table labels placed in front of 'が登録されていません。'. The timetable label is used by the export
        /// handler; the agency, stop, route, trip, stop time and calendar labels are used by
        /// CheckRegistered.
        /// </summary>
        private const string TABLE_NAME_TIMETABLE = "ダイヤ";
        private const string TABLE_NAME_AGENCY = "事業者";
        private const string TABLE_NAME_STOP = "停留所・標柱";
        private const string TABLE_NAME_ROUTE = "経路";
        private const string TABLE_NAME_TRIP = "便";
        private const string TABLE_NAME_STOPTIMES = "通過時刻情報";
        private const string TABLE_NAME_CALENDAR = "運行区分/運行日情報";
        private const string TABLE_NAME_FARE = "運賃";
        #endregion
        #region "カラム名（始端公開）"
        /// <summary>
        /// Japanese column labels that the CSV writers list in 'が設定されていません。' messages. They are
        /// shown to the user and never become CSV header names, which are built separately with
        /// ToSnakeCase.
        /// </summary>
        private const string COL_NAME_AGENCY_ID = "事業者ID";
        private const string COL_NAME_AGENCY_NAME = "事業者名称";
        private const string COL_NAME_AGENCY_URL = "事業者URL";
        private const string COL_NAME_AGENCY_TIME_ZONE = "タイムゾーン";
        private const string COL_NAME_AGENCY_LANG = "言語";
        private const string COL_NAME_STOP_ID = "停留所・標柱ID";
        private const string COL_NAME_STOP_NAME = "停留所・標柱名称";
        private const string COL_NAME_ROUTE_ID = "経路ID";
        /// <summary>
        /// One label for the route rule that needs at least one of short name or long name, so a
        /// single message covers both names being empty.
        /// </summary>
        private const string COL_NAME_SHORT_NAME_AND_LONG_NAME = "経路名と経路略称の両方";
        private const string COL_NAME_ROUTE_TYPE = "経路タイプ";
        /// <summary>
        /// Service id label used by the calendar and calendar-date writers, while the trip writers
        /// report the same kind of field under COL_NAME_SERVICE_ID.
        /// </summary>
        private const string COL_NAME_SERVICE_DATE_ID = "運行日ID";
        private const string COL_NAME_TRIP_ID = "便ID";
        private const string COL_NAME_ARRIVAL_TIME = "到着時刻";
        private const string COL_NAME_DEPARTURE_TIME = "出発時刻";
        /// <summary>
        /// Label reported by the stop-time writer when a row's StopId is empty.
        /// </summary>
        private const string COL_NAME_POLE_ID = "標柱ID";
        private const string COL_NAME_STOP_SEQUENCE = "通過順序";
        private const string COL_NAME_MONDAY = "月曜日";
        private const string COL_NAME_TUESDAY = "火曜日";
        private const string COL_NAME_WEDNESDAY = "水曜日";
        private const string COL_NAME_THIRSDAY = "木曜日";
        private const string COL_NAME_FRIDAY = "金曜日";
        private const string COL_NAME_SATURDAY = "土曜日";
        private const string COL_NAME_SUNDAY = "日曜日";
        private const string COL_NAME_START_DATE = "サービス開始日";
        private const string COL_NAME_END_DATE = "サービス終了日";
        private const string COL_NAME_SERVICE_ID = "サービスID";
        private const string COL_NAME_DATE = "日付";
        private const string COL_NAME_EXCEPTION_TYPE = "利用タイプ";
        private const string COL_NAME_FARE_ID = "運賃ID";
        private const string COL_NAME_PAYMENT_METHOD = "支払いタイミング";
        private const string COL_NAME_TRANSFERS = "乗換";
        private const string COL_NAME_FEED_AGENCY_NAME = "提供組織名";
        private const string COL_NAME_FEED_AGENCY_URL = "提供組織URL";
        private const string COL_NAME_TABLE_NAME = "翻訳対象テーブル";
        private const string COL_NAME_FIELD_NAME = "翻訳対象フィールド";
        /// <summary>
        /// Same text as COL_NAME_AGENCY_LANG; the two translation writers use this one, and the
        /// agency writer uses the other.
        /// </summary>
        private const string COL_NAME_LANGUAGE = "言語";
        private const string COL_NAME_TRANSLATION = "翻訳先言語";
        private const string COL_NAME_TRANS_ID = "翻訳ID";
        private const string COL_NAME_SHAPE_ID = "描画ID";
        private const string COL_NAME_FROM_STOP_ID = "乗継元標柱ID";
        private const string COL_NAME_TO_STOP_ID = "乗継先標柱ID";
        private const string COL_NAME_TRANSFER_TYPE = "乗継タイプ";
        private const string COL_NAME_JP_PATTERN_ID = "停車パターンID";
        private const string COL_NAME_ROUTE_UPDATE_DATE = "ダイヤ改正日";
        private const string COL_NAME_ORIGIN_STOP = "起点";
        private const string COL_NAME_VIA_STOP = "経過地";
        private const string COL_NAME_DESTINATION_STOP = "終点";
        #endregion
        /// <summary>
        /// Static logger named after this form's type, found through reflection on the declaring
        /// type of the current method.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public GTFSFrm610(decimal timetableId, string representationId, string representationAgency, string agencyId)
        {
            // InitializeComponent runs first so the designer-created controls exist before any
            // handler can touch them; the four parameters are then kept in readonly fields for the
            // export.
            InitializeComponent();
            this.timetableId = timetableId;
            this.representationId = representationId;
            this.representationAgency = representationAgency;
            this.agencyId = agencyId;
            // Logs all four parameters at Info level so a later export can be matched to the
            // values the form was opened with.
            logger.Info($"パラメータ（timetableId:{timetableId},representationId:{representationId},representationAgency:{representationAgency} ,agencyId:{agencyId}）");
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Setting DialogResult closes a form shown with ShowDialog and tells the caller
                // that nothing was exported.
                DialogResult = DialogResult.Cancel;
                logger.Info("END");
            }
            catch (Exception ex)
            {
                // Any failure is logged with its exception and shown in an error box; the form
                // stays open.
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void BtnReference_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // The picker opens at Const.INITIAL_DIR and shows MSG_CHOOSE_OUTPUT_FOLDER as its
                // description.
                FolderBrowserDialog fbd = new FolderBrowserDialog
                {
                    Description = MSG_CHOOSE_OUTPUT_FOLDER,
                    SelectedPath = Const.INITIAL_DIR
                };

                // Passing the form as owner makes the picker modal over this form.
                DialogResult dr = fbd.ShowDialog(this);
                // Only OK copies the chosen path, so cancelling keeps any earlier choice. txtPath
                // is read-only, so this handler is the only way a folder gets into the field that
                // the export reads.
                if (dr == DialogResult.OK)
                {
                    txtPath.Text = fbd.SelectedPath;
                }
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void BtnExport_Click(object sender, EventArgs ev)
        {
            // Created before the try block so the finally block can reach the temporary CSV folder
            // on every exit path, including exceptions.
            var dirInfo = new DirectoryInfo(Const.TEMP_CSV_OUT);
            try
            {
                logger.Info("START");
                // Debug writing in Utils stays off for the whole export; the finally block turns
                // it back on on every exit, early returns included.
                Utils.IsWriteDebug = false;
                // An empty path means no folder has been picked yet. This check runs before the
                // progress display opens, so it needs no CloseProgress call.
                if (txtPath.Text == "")
                {
                    ShowError($"{OUTPUT_FOLDER}を選択してください。");
                    return;
                }
                // The prompt depends on the output unit: in representative mode it names the
                // representative agency so the user sees whose data is grouped. Answering No
                // returns before any folder or database work.
                if (rdoAgency.Checked)
                {
                    if (ShowComfirm("出力を行います。\nよろしいですか？") == DialogResult.No) return;
                }
                else
                {
                    if (ShowComfirm($"以下の出力を行います。よろしいですか？\n代表事業者：{this.representationAgency}") == DialogResult.No) return;
                }

                // From here on, every early return and the catch block call CloseProgress before
                // showing a message, so the progress display does not stay open after a failure.
                OpenProgress();

                // The temporary folder receives every CSV before compression. It is created only
                // when absent and is removed in finally whether or not it existed before this
                // export.
                if (!Directory.Exists(Const.TEMP_CSV_OUT))
                {
                    dirInfo.Create();
                }
                // The zip target is read once here, after the user has confirmed the export.
                string zipPath = txtPath.Text;
                // One connection is shared by every accessor below. It is disposed when this block
                // ends, which is before the success message and before the finally cleanup.
                using (var conn = new BaseConnection())
                {
                    // Placeholder that is replaced by the first row of the timetable query.
                    TTimetable timeTable = new TTimetable();
                    TTimetableAccess timeTableAcs = new TTimetableAccess(conn);
                    TAgencyAccess agencyAcs = new TAgencyAccess(conn);
                    TAgencyJpAccess agencyJpAcs = new TAgencyJpAccess(conn);
                    TStopsAccess stopsAcs = new TStopsAccess(conn);
                    TRoutesAccess routesAcs = new TRoutesAccess(conn);
                    TTripsAccess tripsAcs = new TTripsAccess(conn);
                    TStopTimesAccess stopTimesAcs = new TStopTimesAccess(conn);
                    TCalendarAccess calendarsAcs = new TCalendarAccess(conn);
                    TCalendarDatesAccess calendarDatesAcs = new TCalendarDatesAccess(conn);
                    TFareAttributesAccess fareAttributesAcs = new TFareAttributesAccess(conn);
                    TFareRulesAccess fareRulesAcs = new TFareRulesAccess(conn);
                    TShapesAccess shapesAcs = new TShapesAccess(conn);
                    TTransfersAccess transfersAcs = new TTransfersAccess(conn);
                    TTranslationsAccess translationsAcs = new TTranslationsAccess(conn);
                    TPatternJpAccess patternJpAcs = new TPatternJpAccess(conn);

                    // Every list starts empty so later steps can call Count and AddRange on it
                    // even when a branch never fills it. For example, the V3 translation and
                    // pattern lists stay empty in a V2 export.
                    List<TTimetable> timetables = new List<TTimetable>();    // ダイヤ
                    List<TAgency> agencies = new List<TAgency>();    // 事業者
                    List<TAgencyJp> agencyJps = new List<TAgencyJp>();    // 事業者（JP拡張）
                    List<TStops> stops = new List<TStops>();    // 停留所/標柱
                    List<TRoutes> routes = new List<TRoutes>();    // 経路
                    List<TTrips> trips = new List<TTrips>();    // 便
                    List<TStopTimes> stopTimes = new List<TStopTimes>();    // 通過交通情報
                    List<TCalendar> calendars = new List<TCalendar>();   // 運行区分/運行日
                    List<TCalendarDates> calendarDates = new List<TCalendarDates>();   // 運行区分/運行日（例外）
                    List<TFareAttributes> fareAttributes = new List<TFareAttributes>(); // 運賃
                    List<TFareRules> fareRules = new List<TFareRules>(); // 運賃ルール
                    List<TTransfers> transfers = new List<TTransfers>();    // 乗り継ぎ
                    List<TShapes> shapes = new List<TShapes>();    // ダイヤ線形
                    List<TTranslationsV2> translationV2s = new List<TTranslationsV2>();    // 翻訳（V2）
                    List<TTranslationsV3> translationV3s = new List<TTranslationsV3>();    // 翻訳（V3）
                    List<TPatternJp> patternJps = new List<TPatternJp>();    // 停車パターン

                    // ダイヤ情報を取得する。
                    timetables = timeTableAcs.Select(timetableId.ToString());
                    // No row for the key means the timetable is not registered, so the export
                    // stops before any other table is read.
                    if (timetables.Count == 0)
                    {
                        CloseProgress();
                        ShowError($"{TABLE_NAME_TIMETABLE}が登録されていません。");
                        return;
                    }
                    // Only the first row is used. Its FeedVersion and date range feed the feed
                    // info file and the zip name.
                    timeTable = timetables[0];

                    // ファイル名チェック
                    char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                    // FeedVersion becomes part of the zip file name. Any character that
                    // Path.GetInvalidFileNameChars lists, such as a slash or a colon, stops the
                    // export with a request to change the revision date in the settings.
                    if (timeTable.FeedVersion.IndexOfAny(invalidFileNameChars) >= 0)
                    {
                        CloseProgress();
                        ShowError("ファイル名に使用できない文字が使われているため出力できません。\n改正日を設定から変更してください。");
                        return;
                    }

                    // ダイヤ情報を基に、対象ダイヤを取得する。

                    // 運行区分/運行日情報
                    calendars = calendarsAcs.Select(timetableId.ToString(), null);

                    // 運行区分/運行日情報（例外）
                    calendarDates = calendarDatesAcs.Select(timetableId.ToString(), null);

                    // 停留所・標柱情報
                    stops = stopsAcs.Select(timetableId.ToString(), null);

                    // 乗継情報
                    transfers = transfersAcs.Select(timetableId.ToString(), null, null);

                    // ダイヤ線形情報
                    shapes = shapesAcs.Select(timetableId.ToString(), null);

                    // 翻訳情報
                    if (rdoVer2.Checked)
                    {
                        // The V2 export uses the older translation layout. Distinct drops rows
                        // that the element type treats as equal before they reach the writer.
                        translationV2s = translationsAcs.SelectV2(timetableId).Distinct().ToList();
                    }
                    else
                    {
                        // The V3 export uses the table and field based translation layout, passing
                        // null for each remaining filter, and also loads stop patterns, which only
                        // the V3 writer set outputs. Distinct again drops equal rows.
                        translationV3s = translationsAcs.SelectV3(timetableId, null, null, null, null).Distinct().ToList();
                        // 停車パターン情報
                        patternJps = patternJpAcs.Select(timetableId.ToString(), null);
                    }

                    // 代表事業者が出力対象かどうか
                    if (rdoAgency.Checked)
                    {
                        // 各事業者単位
                        // 事業者情報
                        agencies = agencyAcs.Select(agencyId);

                        // 事業者（JP拡張）情報
                        agencyJps = agencyJpAcs.Select(agencyId);

                        // 経路情報
                        routes = routesAcs.SelectExceptStopTimesDummy(timetableId.ToString(), null, agencyId);
                    }
                    else
                    {
                        // 代表事業者単位（代表事業者が運行事業者に存在しないケースは想定しない。）
                        // 事業者情報
                        agencies = agencyAcs.SelectByRepresentationId(representationId);

                        // 事業者（JP拡張）情報
                        foreach (TAgency ag in agencies)
                        {
                            // JP extension rows are gathered per agency so the extension file
                            // covers every agency under the representative; an agency with no
                            // extension rows adds nothing.
                            agencyJps.AddRange(agencyJpAcs.Select(ag.AgencyId));
                        }

                        // 経路情報
                        routes = routesAcs.SelectExceptStopTimesDummy(timetableId.ToString(), null, null);
                    }

                    // Trips and fare rules are loaded per route, so they are limited to the routes
                    // chosen above: only routes of agencyId in per-agency mode, and every route of
                    // the timetable in representative mode. With three routes this makes three
                    // trip queries and three fare-rule queries.
                    foreach (TRoutes route in routes)
                    {
                        trips.AddRange(tripsAcs.SelectExceptStopTimesDummy(timetableId.ToString(), null, route.RouteId));   // 便情報
                        // Fare rules are fetched by route id with null for the other filters, so
                        // the fare rules that reach the CSV follow the route selection above.
                        fareRules.AddRange(fareRulesAcs.Select(timetableId.ToString(), null, route.RouteId, null, null));   // 運賃ルール情報                      
                    }

                    // Stop times take one query per trip, so a timetable with 200 selected trips
                    // issues 200 queries. A trip left out above contributes no stop times.
                    foreach (TTrips trip in trips)
                    {
                        //通過時刻情報
                        stopTimes.AddRange(stopTimesAcs.Select(timetableId.ToString(), trip.TripId, null));
                    }

                    // 運賃情報
                    foreach (var fareRuleGroup in fareRules.GroupBy(x => x.FareId).OrderBy(x => x.Key))
                    {
                        // Grouping by FareId and sorting the keys makes each fare attribute query
                        // run once, however many rules share that fare, and the attributes come
                        // out in fare id order. For rules with ids F2, F1, F2 the queries run for
                        // F1 and then F2.
                        fareAttributes.AddRange(fareAttributesAcs.Select(timetableId.ToString(), fareRuleGroup.Key));
                    }

                    // Holds an error text, where empty means success. It is reused for the
                    // required-table check and for the CSV writers.
                    string ret = string.Empty;

                    // 必須テーブルの存在確認
                    ret = CheckRegistered(conn, agencies, stops, routes, trips, stopTimes, calendars, fareAttributes);
                    // Empty required tables stop the export before any CSV is written, so the
                    // temporary folder is still empty when finally removes it.
                    if (!string.IsNullOrEmpty(ret))
                    {
                        CloseProgress();
                        ShowError(ret);
                        return;
                    }

                    // The version radio button picks which writer set runs; both sets write into
                    // the same temporary folder.
                    if (rdoVer2.Checked)
                    {
                        ret = CreateAllCsvFilesV2(timeTable, agencies, agencyJps, stops, routes, trips, stopTimes, calendars, calendarDates, fareAttributes, fareRules, translationV2s, shapes, transfers);
                    }
                    else
                    {
                        ret = CreateAllCsvFilesV3(timeTable, agencies, agencyJps, stops, routes, trips, stopTimes, calendars, calendarDates, fareAttributes, fareRules, translationV3s, shapes, transfers, patternJps);
                    }
                    // Any writer error stops the export before compression. Files that were
                    // already written stay in the temporary folder only until finally deletes it.
                    if (!string.IsNullOrEmpty(ret))
                    {
                        CloseProgress();
                        ShowError(ret);
                        return;
                    }

                    // Only the first agency's name goes into the file name. The null-conditional
                    // access means a missing agency simply drops the name part.
                    string fileName = CreateZipFileName(agencies.FirstOrDefault()?.AgencyName, timeTable.FeedVersion);      // agenciesの先頭が代表・各どちらかにかかわらず必ず要素が入る

                    // The whole temporary folder is compressed into the chosen folder under the
                    // generated name, joined with a backslash.
                    FileUtils.Compress(Const.TEMP_CSV_OUT, zipPath + "\\" + fileName);
                }

                // On success the progress display closes first, then the message appears. Setting
                // DialogResult to OK then closes a modally shown form and tells the caller the
                // export finished.
                CloseProgress();
                ShowInfo("出力が正常に終了しました。");
                DialogResult = DialogResult.OK;
                logger.Info("END");
                return;
            }
            catch (Exception ex)
            {
                // Any exception, such as a database or file error, is logged in full, the progress
                // display is closed and only the message is shown. DialogResult is not set, so the
                // form stays open for another attempt.
                logger.Error(ex);
                CloseProgress();
                ShowError(ex.Message);
                return;
            }
            finally
            {
                // Runs on every exit, early returns included, and deletes the temporary folder
                // recursively so the next export does not pick up leftover CSVs.
                if (dirInfo.Exists)
                {
                    dirInfo.Delete(true);
                }
                // Restores the flag that was turned off at the start of the export.
                Utils.IsWriteDebug = true;
            }
        }

        /// <summary>
        /// ZIPファイルの名称を生成する
        /// </summary>
        /// <param name="agencyName">事業者名</param>
        /// <param name="feedVersion">改正日</param>
        /// <returns>ZIP名（拡張子付き）</returns>
        private string CreateZipFileName(string agencyName, string feedVersion)
        {
            // The parts are collected in order and joined with underscores. With agency name 'Bus'
            // and feed version 'v1' the result is 'Bus_GTFS-JP_v1_', then the local time as
            // fourteen digits, then '.zip'. With a null or empty name the first part is skipped
            // and the name starts with 'GTFS-JP_'.
            List<string> nameParts = new List<string>();

            // 空白でなければ事業社名を追加する
            if (!string.IsNullOrEmpty(agencyName))
            {
                nameParts.Add(agencyName);
            }

            // GTFS-JP_にバージョンをつなげたものを追加する
            nameParts.Add("GTFS-JP_" + feedVersion);

            // 現在の西暦日付（yyyyMMddHHmmss）を追加する
            nameParts.Add(DateTime.Now.ToString("yyyyMMddHHmmss"));

            // _でつないで"自分自身 + .zip"で終了
            return string.Join("_", nameParts) + ".zip";
        }

        /// <summary>
        /// 必須テーブルの登録確認を行う
        /// </summary>
        /// <param name="agencies">事業者</param>
        /// <param name="stops">標柱</param>
        /// <param name="routes">経路</param>
        /// <param name="trips">便</param>
        /// <param name="stopTimes">通過時刻情報</param>
        private string CheckRegistered(BaseConnection conn, List<TAgency> agencies, List<TStops> stops, List<TRoutes> routes, List<TTrips> trips, List<TStopTimes> stopTimes, List<TCalendar> calendars, List<TFareAttributes> fareAttributes)
        {
            // Each empty list adds one line naming its table, so several missing tables are
            // reported in one message. For example, with no stops and no trips the result is two
            // lines joined by Environment.NewLine. When all six checked lists have rows, the empty
            // string tells the caller to go on.
            List<string> error = new List<string>();
            // 必須テーブルの存在確認
            if (agencies.Count == 0)
            {
                error.Add($"{TABLE_NAME_AGENCY}が登録されていません。");
            }
            if (stops.Count == 0)
            {
                error.Add($"{TABLE_NAME_STOP}が登録されていません。");
            }
            if (routes.Count == 0)
            {
                error.Add($"{TABLE_NAME_ROUTE}が登録されていません。");
            }
            if (trips.Count == 0)
            {
                error.Add($"{TABLE_NAME_TRIP}が登録されていません。");
            }
            if (stopTimes.Count == 0)
            {
                error.Add($"{TABLE_NAME_STOPTIMES}が登録されていません。");
            }
            if (calendars.Count == 0)
            {
                error.Add($"{TABLE_NAME_CALENDAR}が登録されていません。");
            }
            if (error.Count > 0)
            {
                return string.Join(Environment.NewLine, error);
            }
            return string.Empty;
        }

        /// <summary>
        /// 各テーブルのCSV生成を行う。
        /// </summary>
        /// <param name="timetable">ダイヤ</param>
        /// <param name="agencies">事業者</param>
        /// <param name="agencyJps">事業者（JP）</param>
        /// <param name="stops">標柱</param>
        /// <param name="routes">経路</param>
        /// <param name="trips">運行</param>
        /// <param name="stopTimes">停車時刻</param>
        /// <param name="calendars">カレンダー</param>
        /// <param name="calendarDates">カレンダー（例外）</param>
        /// <param name="fareAttributes">運賃属性</param>
        /// <param name="fareRules">運賃ルール</param>
        /// <param name="translations">翻訳（V3）</param>
        /// <param name="shapes">線型</param>
        /// <param name="transfers">乗継</param>
        /// <returns></returns>
        private string CreateAllCsvFilesV3(TTimetable timetable, List<TAgency> agencies, List<TAgencyJp> agencyJps, List<TStops> stops, List<TRoutes> routes, List<TTrips> trips, List<TStopTimes> stopTimes, List<TCalendar> calendars,
            List<TCalendarDates> calendarDates, List<TFareAttributes> fareAttributes, List<TFareRules> fareRules, List<TTranslationsV3> translations, List<TShapes> shapes, List<TTransfers> transfers, List<TPatternJp> patternJp)
        {
            // Each writer checks its rows and either writes its file or returns an error text.
            // Every writer in this list runs even after an earlier one has failed, so one call
            // reports problems across all files. A writer given an empty list still writes a file
            // with only its header.
            List<string> errRecords = new List<string>
            {
                CreateCSV_Agency(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Agency.GetDescription(), agencies),
                CreateCSV_Stops(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Stops.GetDescription(), stops),
                CreateCSV_Routes(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Routes.GetDescription(), routes),
                CreateCSV_TripsV3(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Trips.GetDescription(), trips),
                CreateCSV_StopTimes(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.StopTimes.GetDescription(), stopTimes),
                CreateCSV_Calendars(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Calendar.GetDescription(), calendars),
                CreateCSV_FareAttributes(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.FareAttributes.GetDescription(), fareAttributes),
                CreateCSV_FareRules(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.FareRules.GetDescription(), fareRules),
                CreateCSV_FeedInfo(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.FeedInfo.GetDescription(), timetable, agencies),
                CreateCSV_TranslationsV3(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Translations.GetDescription(), translations),
            };

            // オプションファイルの生成（なければ作らない）
            if (agencyJps.Count > 0)
            {
                // Optional files are written only when they have rows, so an empty list leaves the
                // file out of the archive instead of producing a header-only file.
                errRecords.Add(CreateCSV_AgencyJp(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.AgencyJp.GetDescription(), agencyJps));
            }
            if (calendarDates.Count > 0)
            {
                errRecords.Add(CreateCSV_Calendardates(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.CalendarDates.GetDescription(), calendarDates));
            }
            if (shapes.Count > 0)
            {
                errRecords.Add(CreateCSV_Shapes(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Shapes.GetDescription(), shapes));
            }
            if (transfers.Count > 0)
            {
                errRecords.Add(CreateCSV_Transfers(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Transfers.GetDescription(), transfers));
            }
            if (patternJp.Count > 0)
            {
                // Stop patterns are written only in this V3 set; the V2 set produces no patterns
                // file.
                errRecords.Add(CreateCSV_PatternJp(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.PatternJp.GetDescription(), patternJp));
            }
            
            // Writers that succeeded return empty strings, which are filtered out. The remaining
            // texts are joined one per line, and an empty result means every file was written.
            return string.Join(Environment.NewLine, errRecords.Where(s => !string.IsNullOrEmpty(s)));
        }

        /// <summary>
        /// 各テーブルのCSV生成を行う。
        /// </summary>
        /// <param name="timetable">ダイヤ</param>
        /// <param name="agencies">事業者</param>
        /// <param name="agencyJps">事業者（JP）</param>
        /// <param name="stops">標柱</param>
        /// <param name="routes">経路</param>
        /// <param name="trips">運行</param>
        /// <param name="stopTimes">停車時刻</param>
        /// <param name="calendars">カレンダー</param>
        /// <param name="calendarDates">カレンダー（例外）</param>
        /// <param name="fareAttributes">運賃属性</param>
        /// <param name="fareRules">運賃ルール</param>
        /// <param name="translationV2s">翻訳（V2）</param>
        /// <param name="shapes">線型</param>
        /// <param name="transfers">乗継</param>
        /// <returns></returns>
        private string CreateAllCsvFilesV2(TTimetable timetable, List<TAgency> agencies, List<TAgencyJp> agencyJps, List<TStops> stops, List<TRoutes> routes, List<TTrips> trips, List<TStopTimes> stopTimes, List<TCalendar> calendars,
            List<TCalendarDates> calendarDates, List<TFareAttributes> fareAttributes, List<TFareRules> fareRules, List<TTranslationsV2> translationV2s, List<TShapes> shapes, List<TTransfers> transfers)
        {
            // Same order and rules as the V3 set, except that the trips file has no JpPatternId
            // column, translations use the TransId, Lang and Translation layout, and no patterns
            // file is produced.
            List<string> errRecords = new List<string>
            {
                CreateCSV_Agency(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Agency.GetDescription(), agencies),
                CreateCSV_Stops(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Stops.GetDescription(), stops),
                CreateCSV_Routes(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Routes.GetDescription(), routes),
                CreateCSV_TripsV2(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Trips.GetDescription(), trips),
                CreateCSV_StopTimes(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.StopTimes.GetDescription(), stopTimes),
                CreateCSV_Calendars(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Calendar.GetDescription(), calendars),
                CreateCSV_FareAttributes(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.FareAttributes.GetDescription(), fareAttributes),
                CreateCSV_FareRules(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.FareRules.GetDescription(), fareRules),
                CreateCSV_FeedInfo(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.FeedInfo.GetDescription(), timetable, agencies),
                CreateCSV_TranslationsV2(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Translations.GetDescription(), translationV2s),
            };

            // オプションファイルの生成（なければ作らない）
            if (agencyJps.Count > 0)
            {
                errRecords.Add(CreateCSV_AgencyJp(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.AgencyJp.GetDescription(), agencyJps));
            }
            if (calendarDates.Count > 0)
            {
                errRecords.Add(CreateCSV_Calendardates(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.CalendarDates.GetDescription(), calendarDates));
            }
            if (shapes.Count > 0)
            {
                errRecords.Add(CreateCSV_Shapes(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Shapes.GetDescription(), shapes));
            }
            if (transfers.Count > 0)
            {
                errRecords.Add(CreateCSV_Transfers(Const.TEMP_CSV_OUT + "\\" + GTFSEnums.GTFSFile.Transfers.GetDescription(), transfers));
            }

            // Joined the same way as in the V3 set; an empty result means every file was written.
            return string.Join(Environment.NewLine, errRecords.Where(s => !string.IsNullOrEmpty(s)));
        }

        /// <summary>
        /// 事業者ファイルのCSV生成を行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="agencies">事業者</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_Agency(string csvPath, List<TAgency> agencies)
        {
            // Errors are collected for the whole list. A single error means no file is written at
            // all, and the rows that did pass are discarded.
            List<string> errRecords = new List<string>();
            // Header names are PascalCase field names passed through ToSnakeCase, in the same
            // order as the values added for each row below.
            List<string> headerCols = new List<string>
            {
                "AgencyId".ToSnakeCase(), "AgencyName".ToSnakeCase(), "AgencyUrl".ToSnakeCase(), "AgencyTimezone".ToSnakeCase(),
                "AgencyLang".ToSnakeCase(), "AgencyPhone".ToSnakeCase(), "AgencyFareUrl".ToSnakeCase(), "AgencyEmail".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            // Id, name, URL, timezone and language are required; phone, fare URL and email are
            // written as stored, empty or not. An agency lacking both URL and language gives
            // '事業者URL,言語が設定されていません。'. The message lists columns only, not which agency they belong
            // to.
            foreach (TAgency agency in agencies)
            {
                List<string> col = new List<string>();
                if (string.IsNullOrEmpty(agency.AgencyId))
                {
                    col.Add(COL_NAME_AGENCY_ID);
                }
                if (string.IsNullOrEmpty(agency.AgencyName))
                {
                    col.Add(COL_NAME_AGENCY_NAME);
                }
                if (string.IsNullOrEmpty(agency.AgencyUrl))
                {
                    col.Add(COL_NAME_AGENCY_URL);
                }
                if (string.IsNullOrEmpty(agency.AgencyTimezone))
                {
                    col.Add(COL_NAME_AGENCY_TIME_ZONE);
                }
                if (string.IsNullOrEmpty(agency.AgencyLang))
                {
                    col.Add(COL_NAME_AGENCY_LANG);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    dataCols.Add(new List<string> {
                        agency.AgencyId,
                        agency.AgencyName,
                        agency.AgencyUrl,
                        agency.AgencyTimezone,
                        agency.AgencyLang,
                        agency.AgencyPhone,
                        agency.AgencyFareUrl,
                        agency.AgencyEmail
                    });
                }
            }
            // On errors, the joined text is returned and no file is written. Otherwise the file is
            // written and the empty string tells the caller this file succeeded.
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 事業者（JP拡張）ファイルのCSV生成を行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="agencyJps">事業者（JP）</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_AgencyJp(string csvPath, List<TAgencyJp> agencyJps)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string>
            {
                "AgencyId".ToSnakeCase(), "AgencyOfficialName".ToSnakeCase(), "AgencyZipNumber".ToSnakeCase(), "AgencyAddress".ToSnakeCase(),
                "AgencyPresidentPos".ToSnakeCase(), "AgencyPresidentName".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TAgencyJp agencyJp in agencyJps)
            {
                List<string> col = new List<string>();
                // Only the agency id is required here. Official name, postal code, address and
                // president fields are copied even when empty.
                if (string.IsNullOrEmpty(agencyJp.AgencyId))
                {
                    col.Add(COL_NAME_AGENCY_ID);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    dataCols.Add(new List<string>
                    {
                        agencyJp.AgencyId,
                        agencyJp.AgencyOfficialName,
                        agencyJp.AgencyZipNumber,
                        agencyJp.AgencyAddress,
                        agencyJp.AgencyPresidentPos,
                        agencyJp.AgencyPresidentName
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                // Reached only when every row has an agency id, so the extension file never holds
                // a partial set of rows.
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 停留所・標柱ファイルのCSV生成を行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="stops">停留所・標柱</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_Stops(string csvPath, List<TStops> stops)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> {
                "StopId".ToSnakeCase(), "StopCode".ToSnakeCase(), "StopName".ToSnakeCase(), "StopDesc".ToSnakeCase(),
                "StopLat".ToSnakeCase(), "StopLon".ToSnakeCase(), "ZoneId".ToSnakeCase(), "StopUrl".ToSnakeCase(),
                "LocationType".ToSnakeCase(), "ParentStation".ToSnakeCase(), "StopTimezone".ToSnakeCase(), "WheelchairBoarding".ToSnakeCase(),
                "PlatformCode".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            // Only id and name are required. Description, URL, timezone, wheelchair boarding and
            // platform code are always written empty, while latitude and longitude go out through
            // ToString().
            foreach (TStops stop in stops)
            {
                List<string> col = new List<string>();
                if (string.IsNullOrEmpty(stop.StopId))
                {
                    col.Add(COL_NAME_STOP_ID);
                }
                if (string.IsNullOrEmpty(stop.StopName))
                {
                    col.Add(COL_NAME_STOP_NAME);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    dataCols.Add(new List<string> {
                        stop.StopId,
                        stop.StopCode,
                        stop.StopName,
                        "",
                        stop.StopLat.ToString(),
                        stop.StopLon.ToString(),
                        stop.ZoneId,
                        "",
                        stop.LocationType,
                        stop.ParentStation,
                        "",
                        "",
                        "",
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 経路ファイルのCSV生成を行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="routes">経路</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_Routes(string csvPath, List<TRoutes> routes)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string>
            {
                "RouteId".ToSnakeCase(), "AgencyId".ToSnakeCase(), "RouteShortName".ToSnakeCase(), "RouteLongName".ToSnakeCase(), "RouteDesc".ToSnakeCase(), "RouteType".ToSnakeCase(),
                "RouteUrl".ToSnakeCase(), "RouteColor".ToSnakeCase(), "RouteTextColor".ToSnakeCase(), "JpParentRouteId".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TRoutes route in routes)
            {
                List<string> col = new List<string>();
                if (string.IsNullOrEmpty(route.RouteId))
                {
                    col.Add(COL_NAME_ROUTE_ID);
                }
                if (string.IsNullOrEmpty(route.AgencyId))
                {
                    col.Add(COL_NAME_AGENCY_ID);
                }
                // A route passes when at least one name is set. For example, an empty short name
                // with a long name set is accepted; only both being empty adds the combined label.
                if (string.IsNullOrEmpty(route.RouteShortName) && string.IsNullOrEmpty(route.RouteLongName))
                {
                    col.Add(COL_NAME_SHORT_NAME_AND_LONG_NAME);
                }
                if (string.IsNullOrEmpty(route.RouteType))
                {
                    col.Add(COL_NAME_ROUTE_TYPE);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    // Description and URL are always empty, and color, text color and JP parent
                    // route id go out as stored, in the order of the header list above.
                    dataCols.Add(new List<string> {
                        route.RouteId,
                        route.AgencyId,
                        route.RouteShortName,
                        route.RouteLongName,
                        "",
                        route.RouteType,
                        "",
                        route.RouteColor,
                        route.RouteTextColor,
                        route.JpParentRouteId
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 便ファイルのCSV生成を行いエラーメッセージ結果を返す(V3)
        /// </summary>
        /// <param name="trips">便</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_TripsV3(string csvPath, List<TTrips> trips)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> {
                "RouteId".ToSnakeCase(), "ServiceId".ToSnakeCase(), "TripId".ToSnakeCase(), "TripHeadsign".ToSnakeCase(), "TripShortName".ToSnakeCase(), "DirectionId".ToSnakeCase(), "BlockId".ToSnakeCase(),
                "ShapeId".ToSnakeCase(), "WheelchairAccessible".ToSnakeCase(), "BikesAllowed".ToSnakeCase(), "JpTripDesc".ToSnakeCase(), "JpTripDescSymbol".ToSnakeCase(), "JpOfficeId".ToSnakeCase(), "JpPatternId".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TTrips trip in trips)
            {
                List<string> col = new List<string>();
                // Route, service and trip ids are required. Headsign, direction, block and shape
                // ids are copied as stored, empty or not.
                if (string.IsNullOrEmpty(trip.RouteId))
                {
                    col.Add(COL_NAME_ROUTE_ID);
                }
                if (string.IsNullOrEmpty(trip.ServiceId))
                {
                    col.Add(COL_NAME_SERVICE_ID);
                }
                if (string.IsNullOrEmpty(trip.TripId))
                {
                    col.Add(COL_NAME_TRIP_ID);
                }

                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    // Trip short name, wheelchair, bikes, JP description, description symbol and
                    // office id are always empty. The fourteenth column carries JpPatternId, the
                    // same key the patterns file is written with.
                    dataCols.Add(new List<string> {
                        trip.RouteId,
                        trip.ServiceId,
                        trip.TripId,
                        trip.TripHeadsign,
                        "",
                        trip.DirectionId,
                        trip.BlockId,
                        trip.ShapeId,
                        "",
                        "",
                        "",
                        "",
                        "",
                        trip.JpPatternId
                    });
                }

            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 便ファイルのCSV生成を行いエラーメッセージ結果を返す(V2)
        /// </summary>
        /// <param name="trips">便</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_TripsV2(string csvPath, List<TTrips> trips)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> {
                "RouteId".ToSnakeCase(), "ServiceId".ToSnakeCase(), "TripId".ToSnakeCase(), "TripHeadsign".ToSnakeCase(), "TripShortName".ToSnakeCase(), "DirectionId".ToSnakeCase(), "BlockId".ToSnakeCase(),
                "ShapeId".ToSnakeCase(), "WheelchairAccessible".ToSnakeCase(), "BikesAllowed".ToSnakeCase(), "JpTripDesc".ToSnakeCase(), "JpTripDescSymbol".ToSnakeCase(), "JpOfficeId".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TTrips trip in trips)
            {
                List<string> col = new List<string>();
                if (string.IsNullOrEmpty(trip.RouteId))
                {
                    col.Add(COL_NAME_ROUTE_ID);
                }
                if (string.IsNullOrEmpty(trip.ServiceId))
                {
                    col.Add(COL_NAME_SERVICE_ID);
                }
                if (string.IsNullOrEmpty(trip.TripId))
                {
                    col.Add(COL_NAME_TRIP_ID);
                }

                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    // Same required fields and values as the V3 writer, but with thirteen columns
                    // that end at JpOfficeId and no pattern id.
                    dataCols.Add(new List<string> {
                        trip.RouteId,
                        trip.ServiceId,
                        trip.TripId,
                        trip.TripHeadsign,
                        "",
                        trip.DirectionId,
                        trip.BlockId,
                        trip.ShapeId,
                        "",
                        "",
                        "",
                        "",
                        ""
                    });
                }

            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 通過時刻情報ファイルのCSV生成を行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="stopTimes">通過時刻情報</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_StopTimes(string csvPath, List<TStopTimes> stopTimes)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> {
                "TripId".ToSnakeCase(), "ArrivalTime".ToSnakeCase(), "DepartureTime".ToSnakeCase(), "StopId".ToSnakeCase(),
                "StopSequence".ToSnakeCase(), "StopHeadsign".ToSnakeCase(), "PickupType".ToSnakeCase(), "DropOffType".ToSnakeCase(),
                "ShapeDistTraveled".ToSnakeCase(), "Timepoint".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TStopTimes stopTime in stopTimes)
            {
                List<string> col = new List<string>();
                // Trip id, arrival, departure, stop id and sequence are required, and a missing
                // stop id is reported under the pole label.
                if (string.IsNullOrEmpty(stopTime.TripId))
                {
                    col.Add(COL_NAME_TRIP_ID);
                }
                if (string.IsNullOrEmpty(stopTime.ArrivalTime))
                {
                    col.Add(COL_NAME_ARRIVAL_TIME);
                }
                if (string.IsNullOrEmpty(stopTime.DepartureTime))
                {
                    col.Add(COL_NAME_DEPARTURE_TIME);
                }
                if (string.IsNullOrEmpty(stopTime.StopId))
                {
                    col.Add(COL_NAME_POLE_ID);
                }
                if (string.IsNullOrEmpty(stopTime.StopSequence.ToString()))
                {
                    col.Add(COL_NAME_STOP_SEQUENCE);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    // Headsign, pickup and drop-off types come from the row; distance travelled
                    // and timepoint are always written empty.
                    dataCols.Add(new List<string> {
                        stopTime.TripId,
                        stopTime.ArrivalTime,
                        stopTime.DepartureTime,
                        stopTime.StopId,
                        stopTime.StopSequence.ToString(),
                        stopTime.StopHeadsign,
                        stopTime.PickupType,
                        stopTime.DropOffType,
                        "",
                        ""
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 運行区分/運行日情報ファイルのCSV生成を行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="calendars">運行区分/運行日情報</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_Calendars(string csvPath, List<TCalendar> calendars)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> {
                "ServiceId".ToSnakeCase(), "Monday".ToSnakeCase(), "Tuesday".ToSnakeCase(), "Wednesday".ToSnakeCase(), "Thursday".ToSnakeCase(),
                "Friday".ToSnakeCase(), "Saturday".ToSnakeCase(), "Sunday".ToSnakeCase(), "StartDate".ToSnakeCase(), "EndDate".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TCalendar calendar in calendars)
            {
                List<string> col = new List<string>();
                // All ten columns are required: the service id, the seven weekday flags and both
                // dates. A row missing only Sunday and the end date gives
                // '日曜日,サービス終了日が設定されていません。', because labels are added in column order.
                if (string.IsNullOrEmpty(calendar.ServiceId))
                {
                    col.Add(COL_NAME_SERVICE_DATE_ID);
                }
                if (string.IsNullOrEmpty(calendar.Monday))
                {
                    col.Add(COL_NAME_MONDAY);
                }
                if (string.IsNullOrEmpty(calendar.Tuesday))
                {
                    col.Add(COL_NAME_TUESDAY);
                }
                if (string.IsNullOrEmpty(calendar.Wednesday))
                {
                    col.Add(COL_NAME_WEDNESDAY);
                }
                if (string.IsNullOrEmpty(calendar.Thursday))
                {
                    col.Add(COL_NAME_THIRSDAY);
                }
                if (string.IsNullOrEmpty(calendar.Friday))
                {
                    col.Add(COL_NAME_FRIDAY);
                }
                if (string.IsNullOrEmpty(calendar.Saturday))
                {
                    col.Add(COL_NAME_SATURDAY);
                }
                if (string.IsNullOrEmpty(calendar.Sunday))
                {
                    col.Add(COL_NAME_SUNDAY);
                }
                if (string.IsNullOrEmpty(calendar.StartDate))
                {
                    col.Add(COL_NAME_START_DATE);
                }
                if (string.IsNullOrEmpty(calendar.EndDate))
                {
                    col.Add(COL_NAME_END_DATE);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    dataCols.Add(new List<string> {
                        calendar.ServiceId,
                        calendar.Monday,
                        calendar.Tuesday,
                        calendar.Wednesday,
                        calendar.Thursday,
                        calendar.Friday,
                        calendar.Saturday,
                        calendar.Sunday,
                        calendar.StartDate,
                        calendar.EndDate
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 運行区分/運行日情報(例外)ファイルのCSV生成を行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="calendardates">運行区分/運行日情報(例外)</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_Calendardates(string csvPath, List<TCalendarDates> calendardates)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> { "ServiceId".ToSnakeCase(), "Date".ToSnakeCase(), "ExceptionType".ToSnakeCase() };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TCalendarDates calendardate in calendardates)
            {
                List<string> col = new List<string>();
                // Service id, date and exception type are all required, and they are the file's
                // only three columns.
                if (string.IsNullOrEmpty(calendardate.ServiceId))
                {
                    col.Add(COL_NAME_SERVICE_DATE_ID);
                }
                if (string.IsNullOrEmpty(calendardate.Date))
                {
                    col.Add(COL_NAME_DATE);
                }
                if (string.IsNullOrEmpty(calendardate.ExceptionType))
                {
                    col.Add(COL_NAME_EXCEPTION_TYPE);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    dataCols.Add(new List<string> {
                        calendardate.ServiceId,
                        calendardate.Date,
                        calendardate.ExceptionType
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 運賃属性情報ファイルのCSV生成を行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="fareAttributes">運賃属性情報</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_FareAttributes(string csvPath, List<TFareAttributes> fareAttributes)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> {
                "FareId".ToSnakeCase(), "Price".ToSnakeCase(), "CurrencyType".ToSnakeCase(), "PaymentMethod".ToSnakeCase(), "Transfers".ToSnakeCase(),
                "TransferDuration".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TFareAttributes fareAttribute in fareAttributes)
            {
                List<string> col = new List<string>();
                // Only fare id and payment method are required. Transfers and transfer duration
                // are copied as stored, so an empty transfers value is written as it is.
                if (string.IsNullOrEmpty(fareAttribute.FareId))
                {
                    col.Add(COL_NAME_FARE_ID);
                }
                if (string.IsNullOrEmpty(fareAttribute.PaymentMethod))
                {
                    col.Add(COL_NAME_PAYMENT_METHOD);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    // Currency is always written as JPY, and the price goes out through
                    // ToString().
                    dataCols.Add(new List<string> {
                        fareAttribute.FareId,
                        fareAttribute.Price.ToString(),
                        "JPY",
                        fareAttribute.PaymentMethod,
                        fareAttribute.Transfers,
                        fareAttribute.TransferDuration
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 運賃属性と経路の対応付行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="fareRules">運賃属性と経路の対応付</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_FareRules(string csvPath, List<TFareRules> fareRules)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> {
                "FareId".ToSnakeCase(), "RouteId".ToSnakeCase(), "OriginId".ToSnakeCase(), "DestinationId".ToSnakeCase(), "ContainsId".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TFareRules fareRule in fareRules)
            {
                List<string> col = new List<string>();
                // Only the fare id is required. Route, origin and destination ids are copied, and
                // the contains id column is always empty.
                if (string.IsNullOrEmpty(fareRule.FareId))
                {
                    col.Add(COL_NAME_FARE_ID);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    dataCols.Add(new List<string> {
                        fareRule.FareId,
                        fareRule.RouteId,
                        fareRule.OriginId,
                        fareRule.DestinationId,
                        ""
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 提供組織情報ファイルのCSV生成を行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="timetable">ダイヤ</param>
        /// <param name="agencies">事業者情報</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_FeedInfo(string csvPath, TTimetable timetable, List<TAgency> agencies)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> {
                "FeedPublisherName".ToSnakeCase(), "FeedPublisherUrl".ToSnakeCase(), "FeedLang".ToSnakeCase(), "FeedStartDate".ToSnakeCase(),
                "FeedEndDate".ToSnakeCase(), "FeedVersion".ToSnakeCase()
            };
            // Collects the missing feed fields for the single feed row. errRecords receives at
            // most one joined message from it.
            List<string> errRecord = new List<string>();
            List<List<string>> dataCols = new List<List<string>>();

            // 事業者情報から、事業者を出力する
            TAgency agency = rdoAgency.Checked ? agencies[0] : agencies.Find((TAgency a) => a.AgencyId == timetable.RepresentationId);
            // The publisher depends on the output unit, read straight from the radio button: the
            // first agency in per-agency mode, otherwise the agency whose id equals the
            // timetable's RepresentationId. Its name and URL are required.
            if (string.IsNullOrEmpty(agency.AgencyName))
            {
                errRecord.Add(COL_NAME_FEED_AGENCY_NAME);
            }
            if (string.IsNullOrEmpty(agency.AgencyUrl))
            {
                errRecord.Add(COL_NAME_FEED_AGENCY_URL);
            }
            if (errRecord.Count > 0)
            {
                errRecords.Add($"{string.Join(",", errRecord)}が設定されていません。");
            }

            // The row is built even after an error but is written only when there is none.
            // Language is fixed to ja, and start date, end date and version come from the
            // timetable.
            dataCols.Add(new List<string> {
                agency.AgencyName,
                agency.AgencyUrl,
                "ja",
                timetable.StartDate,
                timetable.EndDate,
                timetable.FeedVersion
            });

            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 翻訳情報ファイルのCSV生成を行いエラーメッセージ結果を返す(V3)
        /// </summary>
        /// <param name="translations">翻訳情報</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_TranslationsV3(string csvPath, List<TTranslationsV3> translations)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> {
                "TableName".ToSnakeCase(), "FieldName".ToSnakeCase(), "Language".ToSnakeCase(), "Translation".ToSnakeCase(), "RecordId".ToSnakeCase(), "RecordSubId".ToSnakeCase(), "FieldValue".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TTranslationsV3 translation in translations)
            {
                // Table name, field name, language and translation are required. Record id, sub id
                // and field value are copied as stored, empty or not.
                List<string> col = new List<string>();
                if (string.IsNullOrEmpty(translation.TableName))
                {
                    col.Add(COL_NAME_TABLE_NAME);
                }
                if (string.IsNullOrEmpty(translation.FieldName))
                {
                    col.Add(COL_NAME_FIELD_NAME);
                }
                if (string.IsNullOrEmpty(translation.Language))
                {
                    col.Add(COL_NAME_LANGUAGE);
                }
                if (string.IsNullOrEmpty(translation.Translation))
                {
                    col.Add(COL_NAME_TRANSLATION);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    dataCols.Add(new List<string> {
                        translation.TableName,
                        translation.FieldName,
                        translation.Language,
                        translation.Translation,
                        translation.RecordId,
                        translation.RecordSubId,
                        translation.FieldValue
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 翻訳情報ファイルのCSV生成を行いエラーメッセージ結果を返す(V2)
        /// </summary>
        /// <param name="translations">翻訳情報</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_TranslationsV2(string csvPath, List<TTranslationsV2> translations)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> { "TransId".ToSnakeCase(), "Lang".ToSnakeCase(), "Translation".ToSnakeCase() };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TTranslationsV2 translation in translations)
            {
                // Trans id, language and translation are all required, and together they are the
                // whole row.
                List<string> col = new List<string>();
                if (string.IsNullOrEmpty(translation.TransId))
                {
                    col.Add(COL_NAME_TRANS_ID);
                }
                if (string.IsNullOrEmpty(translation.Lang))
                {
                    col.Add(COL_NAME_LANGUAGE);
                }
                if (string.IsNullOrEmpty(translation.Translation))
                {
                    col.Add(COL_NAME_TRANSLATION);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    dataCols.Add(new List<string> {
                        translation.TransId,
                        translation.Lang,
                        translation.Translation
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// ダイヤ線型情報ファイルのCSV生成を行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="shapes">ダイヤ線型情報ファイル</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_Shapes(string csvPath, List<TShapes> shapes)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> { "ShapeId".ToSnakeCase(), "ShapePtLat".ToSnakeCase(), "ShapePtLon".ToSnakeCase(), "ShapePtSequence".ToSnakeCase() };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TShapes shape in shapes)
            {
                List<string> col = new List<string>();
                // Only the shape id is checked. Latitude, longitude and point sequence are written
                // through ToString().
                if (string.IsNullOrEmpty(shape.ShapeId))
                {
                    col.Add(COL_NAME_SHAPE_ID);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    dataCols.Add(new List<string> {
                        shape.ShapeId,
                        shape.ShapePtLat.ToString(),
                        shape.ShapePtLon.ToString(),
                        shape.ShapePtSequence.ToString()
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// 乗り継ぎ情報ファイルのCSV生成を行いエラーメッセージ結果を返す
        /// </summary>
        /// <param name="transfers">乗り継ぎ情報</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_Transfers(string csvPath, List<TTransfers> transfers)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string> {
                "FromStopId".ToSnakeCase(), "ToStopId".ToSnakeCase(), "TransferType".ToSnakeCase(), "MinTransferTime".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TTransfers transfer in transfers)
            {
                List<string> col = new List<string>();
                // From stop, to stop and transfer type are required; the minimum transfer time is
                // copied as stored.
                if (string.IsNullOrEmpty(transfer.FromStopId))
                {
                    col.Add(COL_NAME_FROM_STOP_ID);
                }
                if (string.IsNullOrEmpty(transfer.ToStopId))
                {
                    col.Add(COL_NAME_TO_STOP_ID);
                }
                if (string.IsNullOrEmpty(transfer.TransferType))
                {
                    col.Add(COL_NAME_TRANSFER_TYPE);
                }
                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    dataCols.Add(new List<string> {
                        transfer.FromStopId,
                        transfer.ToStopId,
                        transfer.TransferType,
                        transfer.MinTransferTime
                    });
                }
            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }

        /// <summary>
        /// CSVファイルを作成する
        /// </summary>
        /// <param name="outPath">出力パス</param>
        /// <param name="headerCols">ヘッダー部</param>
        /// <param name="records">データ</param>
        private void CreateCsvFile(string outPath, List<string> headerCols, List<List<string>> records)
        {
            // The writer is disposed when the using block ends. Records are written one line each
            // in list order, so with no records the file holds only the header line. Callers list
            // each record's values in the header's order and count.
            using (var sw = new CsvWriter(outPath))
            {
                // ヘッダー部をクオートせずに書く
                sw.WriteLineWithoutQuote(headerCols);

                // データを書く。
                foreach (List<string> record in records)
                {
                    sw.WriteLine(record);
                }
            }
        }

        /// <summary>
        /// 停車パターン情報（patterns.csv）ファイルのCSV生成を行いエラーメッセージ結果を返す(V3で使用の想定)
        /// </summary>
        /// <param name="patternJp">停車パターン情報</param>
        /// <returns>エラーメッセージ</returns>
        private string CreateCSV_PatternJp(string csvPath, List<TPatternJp> patternJp)
        {
            List<string> errRecords = new List<string>();
            List<string> headerCols = new List<string>
            {
                "JpPatternId".ToSnakeCase(), "RouteUpdateDate".ToSnakeCase(), "OriginStop".ToSnakeCase(), "ViaStop".ToSnakeCase(), "DestinationStop".ToSnakeCase()
            };
            List<List<string>> dataCols = new List<List<string>>();
            foreach (TPatternJp pattern in patternJp)
            {
                List<string> col = new List<string>();
                // Only the pattern id is required. Revision date, origin, via and destination
                // stops are copied as stored.
                if (string.IsNullOrEmpty(pattern.JpPatternId))
                {
                    col.Add(COL_NAME_JP_PATTERN_ID);
                }

                if (col.Count > 0)
                {
                    errRecords.Add($"{string.Join(",", col)}が設定されていません。");
                }
                else
                {
                    dataCols.Add(new List<string>
                    {
                        pattern.JpPatternId,
                        pattern.RouteUpdateDate,
                        pattern.OriginStop,
                        pattern.ViaStop,
                        pattern.DestinationStop
                    });
                }

            }
            if (errRecords.Count > 0)
            {
                return string.Join(Environment.NewLine, errRecords);
            }
            else
            {
                CreateCsvFile(csvPath, headerCols, dataCols);
                return "";
            }
        }
    }
}
