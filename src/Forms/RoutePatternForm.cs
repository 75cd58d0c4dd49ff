/*
 * Edits the stop list and trip times of one route, or of one stop pattern of a route, as one grid
 * per service id, each on its own tab, and saves them as routes, trips, stop times and stop
 * patterns. A constructor fixes formType and the ids. RoutePatternForm_Load then builds either one
 * empty grid (CREATE) or grids filled through GetSchedules and MakeSchedulesFromList. All grids in
 * dgvs hold the same stop rows in the same order, so handlers that add, delete, move or reassign
 * stops, such as BtnAddStops_Click, BtnDelStops_Click, moveRow and the double-click pillar choice,
 * apply each change to every grid. Trip columns, numbered colTrip1..colTripN, and their
 * PickupDropOffType tags belong to one grid only. BtnRegist_Click checks and normalizes times,
 * converts each grid with MakeTStopTimesFromDataGridView, and passes the result to UpdateSchedules
 * or a Register method, which write inside one SQLite transaction through RegisterTripAndStopTime.
 */
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DAO.Table;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static GTFSApp.Utility.GTFSEnums;

namespace GTFSApp.Forms
{
    /// <summary>
    /// 経路時刻表作成画面
    /// </summary>
    public partial class RoutePatternForm : BaseForm
    {
        /// <summary>
        /// Logger for this class; handlers log START and END around their work and log any caught
        /// exception before ShowError displays its message.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 経路時刻表作成画面の処理タイプ
        /// </summary>
        public enum FormType
        {
            /// <summary>
            /// 新規経路作成
            /// </summary>
            CREATE,
            /// <summary>
            /// 経路編集
            /// </summary>
            EDIT,
            /// <summary>
            /// 経路複製
            /// </summary>
            COPY,
            /// <summary>
            /// 停車パターン・行き先新規作成
            /// </summary>
            CREATE_PATTERN_JP,
            /// <summary>
            /// 停車パターン・行き先編集
            /// </summary>
            EDIT_PATTERN_JP
        };

        /// <summary>
        /// STOP_ID 列タイトル文字列 
        /// </summary>
        private const string STOP_ID_TEXT = "標柱ID";
        /// <summary>
        /// STOP_ID列名(デザイン時に変更しないこと)
        /// </summary>
        private const string COL_STOP_ID = "StopId";
        /// <summary>
        /// PARENT_STATION_ID 列タイトル文字列 
        /// </summary>
        private const string PARENT_STATION_ID_TEXT = "親停留所ID";
        /// <summary>
        /// PARENT_STATION_ID列名(デザイン時に変更しないこと)
        /// </summary>
        private const string COL_PARENT_STATION_ID = "ParentStationId";
        /// <summary>
        /// PARENT_STATION_NAME 列タイトル文字列 
        /// </summary>
        private const string PARENT_STATION_NAME_TEXT = "停留所名";
        /// <summary>
        /// PARENT_STATION_NAME列名(デザイン時に変更しないこと)
        /// </summary>
        private const string COL_PARENT_STATION_NAME = "ParentStationName";
        /// <summary>
        /// STOP_NAME 列タイトル文字列 
        /// </summary>
        private const string STOP_NAME_TEXT = "標柱名";
        /// <summary>
        /// STOP_NAME列名(デザイン時に変更しないこと)
        /// </summary>
        private const string COL_STOP_NAME = "StopName";
        /// <summary>
        /// STOP_HEADSIGN 列タイトル文字列 
        /// </summary>
        private const string STOP_HEADSIGN_TEXT = "停留所行先";
        /// <summary>
        /// STOP_HEADSIGN列名(デザイン時に変更しないこと)
        /// </summary>
        private const string COL_STOP_HEADSIGN_NAME = "StopHeadsign";

        /// <summary>
        /// STOP_SEQUENCE 列タイトル文字列 
        /// </summary>
        private const string STOP_SEQUENCE_TEXT = "通過順序";
        /// <summary>
        /// STOP_SEQUENCE列名(デザイン時に変更しないこと)
        /// </summary>
        private const string COL_STOP_SEQUENCE = "StopSequence";

        /// <summary>
        /// Trip {0}列
        /// </summary>
        private const string COL_TRIPS = "Trip{0}";
        /// <summary>
        /// Header text for trip column n, formatted with the same n as TARGET_TRIP_NAME. Column
        /// colTrip3 is therefore headed 便3, both when it is added and after BtnDelTrip_Click
        /// renumbers the columns.
        /// </summary>
        private const string HEADER_TEXT = "便{0}";
        /// <summary>
        /// 便と始まる列名
        /// </summary>
        private const string COL_TRIPS_START_WITH = "Trip";
        /// <summary>
        /// coldgvTrip と始まる列名
        /// </summary>
        private const string COL_DGV_TRIPS_START_WITH = "colTrip";
        /// <summary>
        /// 便のターゲット列名
        /// </summary>
        private const string TARGET_TRIP_NAME = "colTrip{0}";

        /// <summary>
        /// 往路
        /// </summary>
        private const string OUTWARD = "往路";
        /// <summary>
        /// 復路
        /// </summary>
        private const string RETURN = "復路";
        /// <summary>
        /// 往復区分の設定なし
        /// </summary>
        private const string DIRECTION_NOT_SET = "未設定";

        /// <summary>
        /// TimetableId
        /// </summary>
        public decimal TimetableId { get; private set; }
        /// <summary>
        /// AgencyId
        /// </summary>
        public string AgencyId { get; private set; }
        /// <summary>
        /// RouteId
        /// </summary>
        public string RouteId { get; private set; }
        /// <summary>
        /// 運行日毎のDataGridView
        /// </summary>
        private readonly Dictionary<string, DataGridView> dgvs = new Dictionary<string, DataGridView>();
        /// <summary>
        /// 現在選択中の運行日に対するDataGridView
        /// </summary>
        public DataGridView SelectedDGV
        {
            // The tab text is both the service id shown to the user and the key into dgvs, so this
            // lookup works only for tabs made through CreateService; a tab text missing from dgvs
            // makes the Dictionary indexer throw KeyNotFoundException.
            get
            {
                return dgvs[tabSchedules.SelectedTab.Text];
            }
        }

        /// <summary>
        /// 画面のパラメータ「路線・時刻表作成画面の処理タイプ」
        /// </summary>
        private readonly FormType formType;
        /// <summary>
        /// 画面のパラメータ「指定された運行日」
        /// </summary>
        private readonly string selectServiceId = string.Empty;

        /// <summary>
        /// 画面のパラメータ「新規作成する運行日」
        /// </summary>
        private readonly string newServiceId = string.Empty;
        /// <summary>
        /// 画面のパラメータ「複写・復路作成する際の元経路のRouteId」
        /// </summary>
        private readonly string originRouteId = string.Empty;

        /// <summary>
        /// 往路復路区分
        /// </summary>
        private string direction = string.Empty;
        /// <summary>
        /// 経路編集画面を開いた時点の経路の時刻表情報。
        /// </summary>
        private List<TStopTimes> beforeRoute = new List<TStopTimes>();
        /// <summary>
        /// 編集前 JpPatternId
        /// </summary>
        private string originJpPatternId;
        /// <summary>
        /// 編集後 JpPatternId
        /// </summary>
        public string JpPatternId { get; private set; }
        /// <summary>
        /// 編集後 TPatternJp設定画面の値
        /// </summary>
        private TPatternJp tPatternJp = new TPatternJp();
        /// <summary>
        /// TripHeadsign
        /// </summary>
        private string tripHeadsign = string.Empty;


        /// <summary>
        /// 編集時のセルの値
        /// </summary>
        private string cellBeginValue = string.Empty;

        /// <summary>
        /// データグリッドビユーの乗車降車可否データ
        /// </summary>
        public class PickupDropOffType
        {
            /// <summary>
            /// The defaults mean regular pickup and drop-off. A trip cell that gets a fresh
            /// instance, as in SetStartEndPickupDropOff, changes only the one field set afterwards
            /// and keeps the other one regular.
            /// </summary>
            public string pickupType { get; set; } = EnumExtentions.GetValue(PickupType.Regularly);
            public string dropOffType { get; set; } = EnumExtentions.GetValue(DropOffType.Regularly);
        }

        /// <summary>
        /// 画面初期化
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="agencyId"></param>
        /// <param name="serviceId"></param>
        public RoutePatternForm(decimal timetableId, string agencyId, string serviceId)
        {
            // Create mode knows only the new service id. RouteId and originRouteId stay empty, and
            // RoutePatternForm_Load builds one empty grid for serviceId instead of reading
            // schedules.
            InitializeComponent();

            TimetableId = timetableId;
            AgencyId = agencyId;
            newServiceId = serviceId;

            formType = FormType.CREATE;

            logger.Info(string.Format("パラメータ（TimetableId:{0}, AgencyId:{1}, ServiceId:{2}）", timetableId, agencyId, serviceId));
        }

        /// <summary>
        /// 画面初期化
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="agencyId"></param>
        /// <param name="routeId"></param>
        /// <param name="serviceId"></param>
        /// <param name="mode"></param>
        public RoutePatternForm(decimal timetableId, string agencyId, string routeId, string serviceId, string jpPatternId, string mode)
        {
            // Edit mode for an existing route or one of its stop patterns. routeId is kept both as
            // RouteId, which the saving code writes to, and as originRouteId, which the loading
            // code reads from.
            InitializeComponent();

            TimetableId = timetableId;
            AgencyId = agencyId;
            RouteId = routeId;
            originRouteId = routeId;
            selectServiceId = serviceId;
            // Only these two exact mode strings select a pattern mode; any other value, null
            // included, opens the form as a plain route edit.
            if (mode == "CREATE_PETTERN_JP")
            {
                formType = FormType.CREATE_PATTERN_JP;
            }
            else if (mode == "EDIT_PETTERN_JP")
            {
                formType = FormType.EDIT_PATTERN_JP;
            }
            else
            {
                formType = FormType.EDIT;
            }
            // RoutePatternForm_Load copies this id into JpPatternId for the edit modes, and
            // UpdateSchedules uses it to choose which stored trips and stop times to delete.
            originJpPatternId = jpPatternId;

            logger.Info(string.Format("パラメータ（TimetableId:{0}, AgencyId:{1}, RouteId:{2}, ServiceId:{3}, JpPatternId:{4}, mode:{5}）", timetableId, agencyId, RouteId, serviceId, jpPatternId, mode));
        }

        /// <summary>
        /// 画面初期化
        /// </summary>
        /// <param name="timetableId"></param>
        /// <param name="agencyId"></param>
        /// <param name="routeId"></param>
        /// <param name="serviceId"></param>
        /// <param name="direction"></param>
        public RoutePatternForm(decimal timetableId, string agencyId, string routeId, string serviceId, DirectionId direction, string jpPatternId)
        {
            // Copy mode serves both to duplicate a route and to build its return route.
            // originRouteId names the source route, serviceId becomes the single new tab, and
            // RouteId stays unset until RegisterNewRouteAndSchedules inserts the new route.
            InitializeComponent();

            TimetableId = timetableId;
            AgencyId = agencyId;
            originRouteId = routeId;
            newServiceId = serviceId;
            // The direction is stored as the enum's string value so it can be compared with
            // DirectionId values and written to each trip. DirectionId.Return makes
            // MakeSchedulesFromList reverse the stop order.
            this.direction = direction.GetValue();
            formType = FormType.COPY;
            originJpPatternId = jpPatternId;

            logger.Info(string.Format("パラメータ（TimetableId:{0}, AgencyId:{1}, RouteId:{2}, ServiceId:{3}, DirectionId:{4}）", timetableId, agencyId, RouteId, serviceId, direction));
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RoutePatternForm_Load(object sender, EventArgs e)
        {
            try
            {
                // InitFormLabels runs before the schedules are read because, besides the labels,
                // it fills direction for the edit and pattern modes.
                logger.Info("START");

                //形式ラベルの表示
                InitFormLabels();

                // Only the two edit modes start with an existing pattern, so JpPatternId,
                // tPatternJp and tripHeadsign come from the original pattern. CREATE_PATTERN_JP
                // leaves JpPatternId empty until btnPatternJpSetting_Click sets one. COPY uses
                // originJpPatternId only to choose which schedules GetSchedules reads.
                if (!formType.Equals(FormType.CREATE))
                {
                    if (formType.Equals(FormType.EDIT) || formType.Equals(FormType.EDIT_PATTERN_JP))
                    {
                        //編集時は必ず停車パターンが存在
                        JpPatternId = originJpPatternId;
                        tPatternJp = GetTPatternJp(TimetableId, JpPatternId);
                        tripHeadsign = getTripHeadsign(TimetableId, RouteId, originJpPatternId);
                    }
                }

                // The pattern modes read the original pattern's trip headsign here, so
                // CREATE_PATTERN_JP, which skipped the block above, also starts from the headsign
                // of the pattern it was opened from. The pattern setting dialog can replace it
                // later.
                if (formType.Equals(FormType.CREATE_PATTERN_JP) || formType.Equals(FormType.EDIT_PATTERN_JP))
                {
                    //停車パターン設定ボタンの表示
                    btnPatternJpSetting.Visible = true;
                    tripHeadsign = getTripHeadsign(TimetableId, RouteId, originJpPatternId);
                }
                else
                {
                    btnPatternJpSetting.Visible = false;
                }

                // CREATE gets one empty grid for the new service id; every other mode builds its
                // tabs from stored schedules.
                if (formType.Equals(FormType.CREATE))
                {
                    CreateService(newServiceId);
                }
                else
                {
                    if (!GetSchedules())
                    {
                        ShowError(string.Format("{0}が存在しません。", "時刻表"));
                        // Setting DialogResult on a modally shown form closes it once this handler
                        // returns, so a route without schedules closes the form as cancelled.
                        this.DialogResult = DialogResult.Cancel;
                    }
                }

                // The pattern label shows 未設定 while there is no pattern id, as in CREATE, in COPY,
                // and for a new pattern before its setting dialog is used.
                if (string.IsNullOrEmpty(JpPatternId))
                {
                    this.lblPatternJpId.Text = DIRECTION_NOT_SET;
                }
                else
                {
                    this.lblPatternJpId.Text = JpPatternId;
                }

                // The timetable paste button is enabled only while the selected grid has no rows,
                // so after an existing route is loaded it starts disabled.
                EnabledBtnPasteTimeTable();

                //チュートリアル
                if (!Properties.Settings.Default.tutorialHide)
                {
                    // The tutorial opens automatically unless the user setting tutorialHide is
                    // set; the help menu opens the same tutorial on demand.
                    GTFSFrm020.ShowTutorial(GTFSFrm020.TutorialFile.Frm198);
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
        /// 形式ラベルの表示
        /// </summary>
        private void InitFormLabels()
        {
            // Builds the mode tag that is appended to the route name and colors lblFrmMode for
            // each mode. For CREATE the label keeps its designer text and color, and the tag is
            // (新規作成中).
            string mode = string.Empty;
            if (formType.Equals(FormType.CREATE))
            {
                mode = "(新規作成中)";
            }
            else if (formType.Equals(FormType.EDIT))
            {
                lblFrmMode.Text = "編集";
                lblFrmMode.BackColor = Color.Lime;
                mode = "(" + originRouteId + ")";
            }
            else if (formType.Equals(FormType.COPY))
            {
                // In COPY, the direction passed to the constructor chooses between duplicating
                // (Outward) and building a return route (any other value). For example,
                // originRouteId R1 with Return gives the tag (R1:復路作成中) and a Violet label.
                mode = direction.Equals(DirectionId.Outward.GetValue()) ? "(" + originRouteId + ":複製中)" : "(" + originRouteId + ":復路作成中)";
                lblFrmMode.Text = direction.Equals(DirectionId.Outward.GetValue()) ? "複製" : RETURN;
                lblFrmMode.BackColor = direction.Equals(DirectionId.Outward.GetValue()) ? Color.Yellow : Color.Violet;
            }
            else if (formType.Equals(FormType.CREATE_PATTERN_JP))
            {
                lblFrmMode.Text = "作成";
                lblFrmMode.BackColor = Color.CornflowerBlue;
                mode = "(" + originRouteId + ")";
            }
            else if (formType.Equals(FormType.EDIT_PATTERN_JP))
            {
                lblFrmMode.Text = "編集";
                lblFrmMode.BackColor = Color.CornflowerBlue;
                mode = "(" + originRouteId + ")";
            }

            //経路ID・経路名称ラベルに対して経路情報の経路名称を設定
            string routeName = string.Empty;
            // CREATE has no origin route, so the name part stays empty and the label shows only
            // the mode tag.
            if (!string.IsNullOrEmpty(originRouteId))
            {
                using (BaseConnection conn = new BaseConnection())
                {
                    TRoutesAccess dao = new TRoutesAccess(conn);
                    // Only the first matching route row is used; when none matches, the name part
                    // stays empty.
                    TRoutes results = dao.Select(TimetableId.ToString(), originRouteId, null).FirstOrDefault();
                    if (results != null)
                    {
                        routeName = results.RouteLongName;
                    }
                }
            }

            //経路IDとしては originRouteIdを使用する。
            lblRouteName.Text = routeName + mode;

            //編集時は経路編集画面を開いた時点の経路-directionIdを使用する。
            if (formType.Equals(FormType.EDIT) || formType.Equals(FormType.EDIT_PATTERN_JP) || formType.Equals(FormType.CREATE_PATTERN_JP))
            {
                // Edit and pattern modes take the direction from the route's stored trips,
                // replacing the empty default, so registration writes the same direction back.
                // COPY keeps the value from its constructor, and CREATE starts empty until the
                // route registration form sets it.
                if (!string.IsNullOrEmpty(TimetableId.ToString()) && !string.IsNullOrEmpty(RouteId))
                {
                    direction = GetDirectionId(TimetableId, RouteId);
                }
            }

            // Any direction other than the outward or return value, including the empty string
            // used in CREATE, leaves the label as 未設定.
            lblDirectionId.Text = DIRECTION_NOT_SET;

            //往復区分表示
            if (direction.Equals(DirectionId.Outward.GetValue()))
            {
                lblDirectionId.Text = OUTWARD;
            }
            else if (direction.Equals(DirectionId.Return.GetValue()))
            {
                lblDirectionId.Text = RETURN;
            }
        }

        /// <summary>
        /// 時刻表を取得
        /// </summary>
        /// <returns>該当区分のデータ</returns>
        private bool GetSchedules()
        {
            // Reads the stored schedule rows of originRouteId, narrowed to originJpPatternId when
            // one was given, and turns them into one tab and grid per service id. Returns false
            // without building anything when no row is found.
            List<Schedules> results = new List<Schedules>();

            using (BaseConnection conn = new BaseConnection())
            {
                GTFSAccess190 dao = new GTFSAccess190(conn);
                if (string.IsNullOrEmpty(originJpPatternId))
                {
                    results = dao.GetSchedules(TimetableId.ToString(), originRouteId, null);
                }
                else
                {
                    results = dao.GetSchedules(TimetableId.ToString(), originRouteId, originJpPatternId);
                }

                if (results.Count() == 0)
                {
                    return false;
                }

                // Only EDIT keeps a snapshot of the route's stop times. IsEditRoute compares it
                // with the saved data after registration to decide whether to show the fare
                // reminder.
                if (formType.Equals(FormType.EDIT))
                {
                    TStopTimesAccess dao2 = new TStopTimesAccess(conn);
                    beforeRoute = dao2.SelectRouteOneTrip(TimetableId.ToString(), originRouteId);
                }
            }

            var schedulesByService = results.GroupBy(s => s.ServiceId);
            foreach (var serviceSchedules in schedulesByService)
            {
                // Edit and pattern modes keep each stored service id as its tab. COPY relabels the
                // source data with the new service id, which is why the loop must stop after the
                // first group: a second CreateService call with the same key would make dgvs.Add
                // throw.
                string serviceId = (formType.Equals(FormType.EDIT) || formType.Equals(FormType.CREATE_PATTERN_JP) || formType.Equals(FormType.EDIT_PATTERN_JP)) ?
                    serviceSchedules.Key : newServiceId;

                CreateService(serviceId);
                // The header height is fixed while rows and trip columns are added and is switched
                // back to AutoSize after the grid is filled.
                dgvs[serviceId].ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

                MakeSchedulesFromList(serviceId, serviceSchedules.ToList());

                // Colors the trip cells of every grid from the pickup and drop-off tags that
                // MakeSchedulesFromList has just set.
                SetPickupDropOffTypeStyle();
                dgvs[serviceId].ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

                if (formType.Equals(FormType.CREATE))
                {
                    //作成時は先頭の運行日のみ作成する。
                    break;
                }
                else if (formType.Equals(FormType.COPY))
                {
                    //複写時は先頭の運行日のみ作成する。
                    break;
                }
            }

            // CreateService selected each new tab in turn, so the selection is reset here. With no
            // id given, the left-most tab is selected; with an id, the tab whose text matches it.
            // A requested id with no matching tab leaves the last created tab selected.
            if (string.IsNullOrEmpty(selectServiceId))
            {
                //左端の運行日のタブを選択（指定がない場合）
                tabSchedules.SelectedTab = tabSchedules.TabPages[0];
            }
            else
            {
                foreach (TabPage tabPage in tabSchedules.TabPages)
                {
                    if (tabPage.Text.Equals(selectServiceId))
                    {
                        tabSchedules.SelectedTab = tabPage;
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// サービスIdタブと時刻表を追加
        /// </summary>
        /// <param name="serviceId"></param>
        private void CreateService(string serviceId)
        {
            // Adds a tab titled serviceId, selects it, and registers a new grid under the same
            // key. Because the tab is selected and the grid is stored under its text, SelectedDGV
            // resolves to this grid as soon as the method returns.
            logger.Info(serviceId);
            TabPage tabPage = CreatePageTab(serviceId);
            tabSchedules.SelectedTab = tabPage;
            DataGridView dgv = CreateDataGridView();
            // A service id already in dgvs makes Dictionary.Add throw ArgumentException, after the
            // tab page has already been added.
            dgvs.Add(serviceId, dgv);
            tabPage.Controls.Add(dgv);
        }

        /// <summary>
        /// TabPage作成
        /// </summary>
        /// <param name="serviceId"></param>
        /// <returns>TabPage</returns>
        private TabPage CreatePageTab(string serviceId)
        {
            TabPage tabPage = new TabPage();
            tabPage.SuspendLayout();
            this.tabSchedules.Controls.Add(tabPage);
            // TabIndex is set after the page is added, so the first page gets 2, the second 3, and
            // so on.
            tabPage.TabIndex = tabSchedules.TabPages.Count + 1;
            tabPage.Text = serviceId;
            tabPage.UseVisualStyleBackColor = true;
            tabPage.ResumeLayout(false);
            return tabPage;
        }

        /// <summary>
        /// 時刻表のDataGridView
        /// </summary>
        /// <returns></returns>
        private DataGridView CreateDataGridView()
        {
            //停留所ID
            DataGridViewTextBoxColumn colStopId = new DataGridViewTextBoxColumn();
            // Column Name and DataPropertyName both use the COL_* constants because every other
            // method reads cells by these names; renaming a column here breaks those lookups.
            colStopId.DataPropertyName = COL_STOP_ID;
            // The first five columns are frozen, so the stop identity and the headsign stay
            // visible while the trip columns scroll horizontally.
            colStopId.Frozen = true;
            colStopId.HeaderText = STOP_ID_TEXT;
            colStopId.Name = COL_STOP_ID;
            colStopId.ReadOnly = true;
            colStopId.SortMode = DataGridViewColumnSortMode.NotSortable;
            colStopId.Visible = true;
            colStopId.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            //親停留所ID
            DataGridViewTextBoxColumn colParentStatinId = new DataGridViewTextBoxColumn();
            colParentStatinId.DataPropertyName = COL_PARENT_STATION_ID;
            colParentStatinId.Frozen = true;
            colParentStatinId.HeaderText = PARENT_STATION_ID_TEXT;
            colParentStatinId.Name = COL_PARENT_STATION_ID;
            colParentStatinId.ReadOnly = true;
            colParentStatinId.SortMode = DataGridViewColumnSortMode.NotSortable;
            // The parent station id column is hidden, but its cells are still filled and copied,
            // since the pillar handlers write it into every grid row.
            colParentStatinId.Visible = false;

            //親停留所名
            DataGridViewTextBoxColumn colParentStatinName = new DataGridViewTextBoxColumn();
            colParentStatinName.DataPropertyName = COL_PARENT_STATION_NAME;
            colParentStatinName.Frozen = true;
            colParentStatinName.HeaderText = PARENT_STATION_NAME_TEXT;
            colParentStatinName.Name = COL_PARENT_STATION_NAME;
            colParentStatinName.ReadOnly = true;
            colParentStatinName.SortMode = DataGridViewColumnSortMode.NotSortable;
            colParentStatinName.Visible = true;
            colParentStatinName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            //標柱名
            DataGridViewTextBoxColumn colStopName = new DataGridViewTextBoxColumn();
            colStopName.DataPropertyName = COL_STOP_NAME;
            colStopName.Frozen = true;
            colStopName.HeaderText = STOP_NAME_TEXT;
            colStopName.Name = COL_STOP_NAME;
            colStopName.ReadOnly = true;
            colStopName.SortMode = DataGridViewColumnSortMode.NotSortable;
            colStopName.Visible = true;
            colStopName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            //便行先
            DataGridViewTextBoxColumn colStopHeadsign = new DataGridViewTextBoxColumn();
            colStopHeadsign.DataPropertyName = COL_STOP_HEADSIGN_NAME;
            colStopHeadsign.Frozen = true;
            colStopHeadsign.HeaderText = STOP_HEADSIGN_TEXT;
            colStopHeadsign.Name = COL_STOP_HEADSIGN_NAME;
            // The headsign is the only editable fixed column; DataGridView_CellEndEdit copies an
            // edited headsign into the same row of every other service grid.
            colStopHeadsign.ReadOnly = false;
            colStopHeadsign.SortMode = DataGridViewColumnSortMode.NotSortable;
            colStopHeadsign.Visible = true;
            colStopHeadsign.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            //停留所順序
            DataGridViewTextBoxColumn colStopSequence = new DataGridViewTextBoxColumn();
            colStopSequence.DataPropertyName = COL_STOP_SEQUENCE;
            colStopSequence.HeaderText = STOP_SEQUENCE_TEXT;
            colStopSequence.Name = COL_STOP_SEQUENCE;
            colStopSequence.ReadOnly = true;
            colStopSequence.SortMode = DataGridViewColumnSortMode.NotSortable;
            // The hidden sequence column is not frozen, so trip columns added later appear after
            // it. Its values are used only to order rows when stop times are built.
            colStopSequence.Visible = false;
            colStopSequence.Width = 59;

            DataGridView dgv = new DataGridView();

            ((ISupportInitialize)dgv).BeginInit();
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToResizeRows = false;
            dgv.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // No trip columns are created here; AddColumnForDataGridView appends them after these
            // six fixed columns.
            dgv.Columns.AddRange(colStopId, colParentStatinId, colParentStatinName, colStopName, colStopHeadsign, colStopSequence);
            // All grids share the one cmsSchedules menu; its handlers act on SelectedDGV, the grid
            // of the current tab.
            dgv.ContextMenuStrip = cmsSchedules;
            dgv.Location = new System.Drawing.Point(3, 3);
            dgv.RowHeadersVisible = false;
            dgv.RowTemplate.Height = 21;
            // The grid is sized from the tab control: the designer size 834 x 502 gives a 820 x
            // 466 grid. It is anchored on all sides so it follows later resizing.
            dgv.Size = new Size(tabSchedules.Size.Width - 14, tabSchedules.Size.Height - 36);
            dgv.TabIndex = 0;
            // The same three handlers serve every grid and find the grid through sender or
            // SelectedDGV.
            dgv.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.DataGridView_CellBeginEdit);
            dgv.CellDoubleClick += new DataGridViewCellEventHandler(this.DataGridView_CellDoubleClick);
            dgv.CellEndEdit += new DataGridViewCellEventHandler(this.DataGridView_CellEndEdit);
            ((ISupportInitialize)dgv).EndInit();
            return dgv;
        }

        /// <summary>
        /// 時刻表を作成
        /// </summary>
        /// <param name="serviceId"></param>
        /// <param name="list"></param>
        private void MakeSchedulesFromList(string serviceId, List<Schedules> list)
        {
            // Fills an empty grid. The longest trip supplies the stop rows; then, in the edit
            // modes, each trip becomes a trip column whose cells hold the displayed time and a
            // PickupDropOffType tag.
            if (list.Count == 0)
            {
                return;
            }

            //便ごとにグループ化
            IEnumerable<IGrouping<string, Schedules>> groupedByTrip = list.GroupBy(s => s.TripId);

            // The trip with the most stop rows defines the row list; on a tie, the first group in
            // list order wins. Stops that appear only in shorter trips get no row, so their times
            // are not shown.
            List<Schedules> longTrip = groupedByTrip.OrderByDescending(g => g.Count()).First().ToList();
            if (formType.Equals(FormType.COPY) && direction.Equals(DirectionId.Return.GetValue()))
            {
                //復路で時刻情報を作る時にバス停の順序を逆にするため、長い方の便を逆順にして時刻表を作る。
                longTrip.Reverse();
            }

            //標柱情報のみ設定
            DataGridView dgv = dgvs[serviceId];
            // Rows are numbered 1..n in display order; MakeTStopTimesFromDataGridView later sorts
            // by this number.
            int stopSequence = 1;
            foreach (Schedules stop in longTrip)
            {
                int idx = dgv.Rows.Add();
                DataGridViewRow newRow = dgv.Rows[idx];
                newRow.Cells[COL_STOP_ID].Value = stop.StopId;
                newRow.Cells[COL_PARENT_STATION_ID].Value = stop.ParentStationId;
                newRow.Cells[COL_PARENT_STATION_NAME].Value = stop.ParentStationName;
                newRow.Cells[COL_STOP_NAME].Value = stop.StopName;
                newRow.Cells[COL_STOP_HEADSIGN_NAME].Value = stop.StopHeadsign;
                newRow.Cells[COL_STOP_SEQUENCE].Value = stopSequence.ToString();
                stopSequence++;
            }

            foreach (var trip in groupedByTrip)
            {
                // Only the edit modes add a column per trip. AddTripColumn appends it to
                // SelectedDGV, which is this grid because CreateService has just selected its tab.
                string currentTripName = (formType.Equals(FormType.EDIT) || formType.Equals(FormType.EDIT_PATTERN_JP)) ? AddTripColumn(dgv) : "";

                if (formType.Equals(FormType.COPY))
                {
                    //複写時は停留所のみ設定する。
                    break;
                }
                else if (formType.Equals(FormType.CREATE_PATTERN_JP))
                {
                    //作成処理では登録済みの運行Idの停車時刻情報からのデータの流用はない。
                    break;
                }

                //時刻と乗車種別・降車種別
                foreach (Schedules stop in trip.ToList())
                {
                    // A trip whose stop times read dummy is the placeholder
                    // MakeTStopTimesFromDataGridView saves for a grid with stops but no trips. On
                    // reload its column is dropped again and only the stop rows remain.
                    if ("dummy".Equals(stop.ArrivalTime))
                    {
                        //便の列を削除する。
                        dgv.Columns.Remove(currentTripName);
                        break;
                    }

                    // Each stop time goes to the first row with the same stop id whose cell in
                    // this trip is still empty, so a stop visited twice fills its rows in order.
                    // For example, with stop S at rows 2 and 6, the first S time met goes to row 2
                    // and the second to row 6.
                    foreach (DataGridViewRow row in dgv.Rows)
                    {
                        if ((row.Cells[currentTripName].Value == null) && row.Cells[COL_STOP_ID].Value.Equals(stop.StopId))
                        {
                            row.Cells[currentTripName].Value = DateTimeUtils.GetDisplayTime(stop.ArrivalTime);
                            PickupDropOffType pickupDropOffType = new PickupDropOffType();
                            pickupDropOffType.pickupType = stop.PickupType;
                            pickupDropOffType.dropOffType = stop.DropOffType;
                            // The tag carries the stored pickup and drop-off types on to
                            // registration and to SetPickupDropOffTypeStyle.
                            row.Cells[currentTripName].Tag = pickupDropOffType;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 便貼付ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPasteTrip_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // The check runs first because it also normalizes valid cells, and any invalid
                // time stops the paste before columns are added.
                if (!CheckScheduleTimeFormat())
                {
                    return;
                }

                //クリップボードにデータがあるか
                IDataObject cboardData = Clipboard.GetDataObject();
                // Nothing happens when the clipboard holds no text.
                if (!cboardData.GetDataPresent(DataFormats.Text))
                {
                    return;
                }

                string data = (string)cboardData.GetData(DataFormats.Text);
                DataGridView dgv = SelectedDGV;
                List<string> pastedTripCols = new List<string>();
                bool isFirstRow = true;
                // Lines are split on Environment.NewLine and cells on tabs, the layout of a
                // spreadsheet copy. rowIndex counts blank lines too, so a blank line leaves its
                // grid row untouched and the next line goes one row lower.
                string[] rowArray = data.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                for (int rowIndex = 0; rowIndex < rowArray.Length; rowIndex++)
                {
                    if (!string.IsNullOrEmpty(rowArray[rowIndex]))
                    {
                        DataGridViewRow row;
                        // Lines beyond the existing rows add new rows to this grid only, with no
                        // stop set.
                        if (dgv.Rows.Count <= rowIndex)
                        {
                            row = dgv.Rows[dgv.Rows.Add()];
                        }
                        else
                        {
                            row = dgv.Rows[rowIndex];
                        }
                        string[] tripArray = rowArray[rowIndex].Split('\t');
                        for (int i = 0; i < tripArray.Length; i++)
                        {
                            // The first non-empty line fixes the number of new trip columns: with
                            // n existing trips, 7:00<tab>8:00 adds colTrip(n+1) and colTrip(n+2).
                            // A later line with more cells runs past pastedTripCols and throws;
                            // the catch reports it, and the lines before it stay pasted.
                            if (isFirstRow)
                            {
                                string currentTripName = AddTripColumn(dgv);
                                pastedTripCols.Add(currentTripName);
                            }
                            string cellData = tripArray[i];
                            string targetTrip = pastedTripCols[i];
                            DateTime time;
                            // Text that DateTime can parse is stored as HH:mm, so 7:05 becomes
                            // 07:05. Anything else, such as 25:10, which DateTime rejects, is kept
                            // as typed for CheckScheduleTimeFormat to judge at registration.
                            if (!DateTime.TryParse(cellData, out time))
                            {
                                row.Cells[targetTrip].Value = cellData;
                            }
                            else
                            {
                                row.Cells[targetTrip].Value = time.ToString("HH:mm");
                            }
                        }
                        isFirstRow = false;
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
        /// 便クリアボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClearTrip_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Removes only this grid's trip columns; the stop rows stay, and the other service
                // grids keep their trips.
                if (ShowComfirm(string.Format("{0}をクリアします。\nよろしいですか？", "便")) != DialogResult.Yes)
                {
                    return;
                }

                DataGridView dgv = SelectedDGV;
                // Iterates from the last column down because removing a column shifts the indexes
                // of the columns after it.
                for (int i = dgv.Columns.Count - 1; i >= 0; i--)
                {
                    DataGridViewColumn col = dgv.Columns[i];
                    if (col.Name.StartsWith(COL_DGV_TRIPS_START_WITH))
                    {
                        dgv.Columns.Remove(col);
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
        /// DataGridView セルダブルクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                logger.Info("START");
                DataGridView dgv = sender as DataGridView;
                //列、行インデックスが-1（ヘッダーなど）の時は無視
                if (dgv == null || e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }

                if (SelectedDGV.Columns[e.ColumnIndex].Name.Equals(COL_STOP_HEADSIGN_NAME))
                {
                    //便行先はダブルクリックしても反応しない
                    return;
                }

                if (SelectedDGV.Columns[e.ColumnIndex].Name.StartsWith(COL_DGV_TRIPS_START_WITH))
                {
                    //時刻はダブルクリックしても反応しない
                    return;
                }

                // A row with a stop id always goes to pillar selection. A row without one, such as
                // a name pasted by BtnPasteTimeTable_Click that matched no stop, first asks
                // whether to pick a registered pillar (Yes) or register a new one (OK); any other
                // answer cancels.
                bool selectRegisteredPillar = true;

                //標柱がなければ
                if (string.IsNullOrEmpty(dgv[COL_STOP_ID, e.RowIndex].Value.ToString()))
                {
                    using (ProcessSelectForm processSelectForm = new ProcessSelectForm())
                    {
                        processSelectForm.ShowDialog();
                        if (processSelectForm.DialogResult == DialogResult.OK)
                        {
                            selectRegisteredPillar = false;
                        }
                        else if (processSelectForm.DialogResult != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                }

                // The row's current stop name is passed on to the pillar dialogs.
                string stopName = SelectedDGV[COL_STOP_NAME, e.RowIndex].Value.ToString();
                if (selectRegisteredPillar)
                {
                    using (PillarSelectForm form = new PillarSelectForm(TimetableId, stopName))
                    {
                        if (form.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }

                        // The chosen pillar is written into the same row index of every service
                        // grid, so all grids keep identical stop rows.
                        foreach (KeyValuePair<string, DataGridView> dgvItem in dgvs)
                        {
                            DataGridViewRow row = dgvItem.Value.Rows[e.RowIndex];
                            row.Cells[COL_STOP_ID].Value = form.SelectedPillar.StopId;
                            row.Cells[COL_STOP_NAME].Value = form.SelectedPillar.StopName;
                            row.Cells[COL_PARENT_STATION_ID].Value = form.SelectedPillar.ParentStationId;
                            row.Cells[COL_PARENT_STATION_NAME].Value = form.SelectedPillar.ParentStationName;
                        }
                        isModify = true;
                    }
                }
                else
                {
                    //標柱選択画面ではなく標柱登録へ
                    using (GTFSFrm181 form = new GTFSFrm181(TimetableId, null, stopName))
                    {
                        if (form.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        // After a new pillar is registered, its full record is read back by id, so
                        // the parent station fields are filled just as for a selected pillar.
                        string registeredStopId = form.RegisteredStopId;
                        using (BaseConnection conn = new BaseConnection())
                        {
                            GTFSAccess198 dao = new GTFSAccess198(conn);
                            Pillar pillar = dao.GetPillar(TimetableId.ToString(), registeredStopId);
                            foreach (KeyValuePair<string, DataGridView> dgvItem in dgvs)
                            {
                                DataGridViewRow row = dgvItem.Value.Rows[e.RowIndex];
                                row.Cells[COL_STOP_ID].Value = pillar.StopId;
                                row.Cells[COL_STOP_NAME].Value = pillar.StopName;
                                row.Cells[COL_PARENT_STATION_ID].Value = pillar.ParentStationId;
                                row.Cells[COL_PARENT_STATION_NAME].Value = pillar.ParentStationName;
                            }
                        }
                    }
                }

                // Recolors the stop names in every grid, which clears the red mark now that this
                // row has a stop id, then reapplies the pickup and drop-off colors.
                SetUnknownStopNameStyle();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 操作キャンセルボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Without changes the form closes directly; with changes, only a Yes answer closes
                // it.
                if (isModify && ShowComfirm("変更されていますが、画面を閉じますか？") != DialogResult.Yes)
                {
                    return;
                }
                DialogResult = DialogResult.Cancel;
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 登録ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRegist_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Registration runs in stages, and any stage can stop it: the time format check
                // (which also normalizes cells), the first and last stop pickup rules, the
                // per-grid stop check, conversion to stop times, the duplicate start check, the
                // empty check, confirmation, and a mode-specific save.
                if (!CheckScheduleTimeFormat())
                {
                    return;
                }

                // Runs before conversion so that the first-row and last-row tags are in place when
                // MakeTStopTimesFromDataGridView reads them.
                SetStartEndPickupDropOff();

                //登録対象の運行Idをまとめて取得
                Dictionary<string, List<TStopTimes>> registServices = new Dictionary<string, List<TStopTimes>>();
                List<TStopTimes> allStopTimes = new List<TStopTimes>();
                // A failing grid stops the whole registration, so nothing is saved until every
                // service grid passes.
                foreach (KeyValuePair<string, DataGridView> dgvItem in dgvs)
                {
                    //入力チェック
                    if (!IsOkDataGridView(dgvItem.Value))
                    {
                        return;
                    }

                    // Each grid is converted with its own service id, which becomes its key in
                    // registServices and the service of every trip saved from it.
                    registServices.Add(dgvItem.Key, MakeTStopTimesFromDataGridView(dgvItem.Value, dgvItem.Key));
                    // Only trips within one service are compared, because each call gets the list
                    // of one grid.
                    if (!IsDifficultArrivalTime(registServices[dgvItem.Key]))
                    {
                        return;
                    }

                    allStopTimes.AddRange(registServices[dgvItem.Key]);
                }

                // allStopTimes only checks that something will be saved. A grid with stop rows but no
                // trips still adds its dummy rows, so this fires only when every grid is empty.
                if (allStopTimes.Count == 0)
                {
                    ShowError(string.Format("{0}を入力してください。", "時刻表"));
                    return;
                }

                if (ShowComfirm("登録します。\nよろしいですか？") != DialogResult.Yes)
                {
                    return;
                }

                // Each branch picks a save path. EDIT and EDIT_PATTERN_JP replace the existing
                // trips in place, CREATE_PATTERN_JP adds a new pattern with its trips to the
                // route, and CREATE and COPY insert a new route.
                if (formType == FormType.EDIT)
                {
                    //編集時は初期に取得した停車パターンがなければ停車パターン情報を初期化。
                    if (string.IsNullOrEmpty(JpPatternId))
                    {
                        tPatternJp = GetTPatternJp(TimetableId, JpPatternId);
                    }
                    UpdateSchedules(registServices);
                }
                else if (formType.Equals(FormType.CREATE_PATTERN_JP))
                {
                    //停車パターンが新規作成時は停車パターンIdの指定を必須とする。
                    if (string.IsNullOrEmpty(JpPatternId))
                    {
                        ShowError(string.Format("{0}を入力してください。", "停車パターンID"));
                        return;
                    }

                    //入力された停車パターンIDが登録済みである場合
                    TPatternJp t = GetTPatternJp(TimetableId, JpPatternId);
                    // A stored pattern row with a non-empty id means the id is already taken, and
                    // nothing is saved.
                    if (t != null && !string.IsNullOrEmpty(t.JpPatternId))
                    {
                        ShowError("入力された停車パターンIDは既に使用されています。");
                        return;
                    }

                    if (!RegisterNewPatternJpAndSchedules(registServices))
                    {
                        return;
                    }
                }
                else if (formType.Equals(FormType.EDIT_PATTERN_JP))
                {
                    //入力された停車パターンIDが登録済みである場合
                    TPatternJp t = GetTPatternJp(TimetableId, JpPatternId);
                    // Choosing a different pattern id that is already stored asks before that row
                    // is replaced; keeping the original id or clearing it skips this question.
                    if (t != null && !string.IsNullOrEmpty(JpPatternId) && JpPatternId != originJpPatternId)
                    {
                        if (ShowComfirm("同じIDの停車パターンが既に登録されています。\n同じ停車パターンIDの設定を上書きしてよろしいですか？") == DialogResult.No)
                        {
                            return;
                        }
                    }

                    //入力された停車パターンIDが空白でありかつ 編集時に停車パターンありの場合
                    if (string.IsNullOrEmpty(JpPatternId) && !string.IsNullOrEmpty(originJpPatternId))
                    {
                        // Clearing an id that was set asks before UpdateSchedules deletes the
                        // original pattern row.
                        if (ShowComfirm("停車パターンIDの入力値が削除されました。\n停車パターンの情報を削除してよろしいですか？") == DialogResult.No)
                        {
                            return;
                        }
                    }

                    UpdateSchedules(registServices);
                }
                else
                {
                    //経路を新規登録
                    if (!RegisterNewRouteAndSchedules(registServices))
                    {
                        return;
                    }
                }

                // EDIT adds a fare reminder when IsEditRoute finds that the saved stop times
                // differ from the snapshot taken on load.
                if (formType.Equals(FormType.EDIT) && IsEditRoute())
                {
                    ShowInfo("経路を編集しました。\n運賃設定より運賃を修正してください。");
                }
                else
                {
                    ShowInfo("登録しました。");
                }

                // An OK result closes the modal form and tells the caller that data was saved.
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
        /// 乗車降車可否の設定 記録されている場合はそれを維持する。
        /// </summary>
        private void SetStartEndPickupDropOff()
        {
            // For every trip column, the first row gets no drop-off and the last row no pickup. An
            // existing tag is edited in place, so its other field keeps the user's choice; for
            // example, a first-row cell tagged no-pickup ends with both fields blocked.
            foreach (DataGridView dgv in dgvs.Values)
            {
                int rowCount = dgv.Rows.Count;
                if (rowCount == 0)
                {
                    return;
                }
                DataGridViewRow firstRow = dgv.Rows[0];
                foreach (DataGridViewCell cell in firstRow.Cells)
                {
                    if (dgv.Columns[cell.ColumnIndex].Name.StartsWith(COL_DGV_TRIPS_START_WITH))
                    {
                        if (cell.Tag != null && cell.Tag.GetType() == typeof(PickupDropOffType))
                        {
                            ((PickupDropOffType)cell.Tag).dropOffType = DropOffType.NoDropOff.GetValue();
                        }
                        else
                        {
                            PickupDropOffType pickupDropOffType = new PickupDropOffType();
                            pickupDropOffType.dropOffType = DropOffType.NoDropOff.GetValue();
                            cell.Tag = pickupDropOffType;
                        }
                    }
                }
                // With a single row, the first and last row are the same, so its cells end with
                // both pickup and drop-off blocked.
                DataGridViewRow lastRow = dgv.Rows[rowCount - 1];
                foreach (DataGridViewCell cell in lastRow.Cells)
                {
                    if (dgv.Columns[cell.ColumnIndex].Name.StartsWith(COL_DGV_TRIPS_START_WITH))
                    {
                        if (cell.Tag != null && cell.Tag.GetType() == typeof(PickupDropOffType))
                        {
                            ((PickupDropOffType)cell.Tag).pickupType = PickupType.NoPickup.GetValue();
                        }
                        else
                        {
                            PickupDropOffType pickupDropOffType = new PickupDropOffType();
                            pickupDropOffType.pickupType = PickupType.NoPickup.GetValue();
                            cell.Tag = pickupDropOffType;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DataGridViewからTStopTimesのリストを作る
        /// </summary>
        /// <param name="dgv"></param>
        /// <returns></returns>
        private List<TStopTimes> MakeTStopTimesFromDataGridView(DataGridView dgv, string serviceId)
        {
            // Counts the trip columns and reads them by name as colTrip1..colTripN, which depends
            // on AddTripColumn and BtnDelTrip_Click keeping the numbers contiguous.
            int tripCount = dgv.Columns.Cast<DataGridViewColumn>().Where(c => c.Name.StartsWith(COL_DGV_TRIPS_START_WITH)).Count();
            List<TStopTimes> timeStops = new List<TStopTimes>();

            //便がまだ登録されていない場合の停留所順序
            if (tripCount == 0)
            {
                // A grid with stops but no trips is saved as one placeholder trip whose times are
                // the text dummy, so its stop list is still stored; MakeSchedulesFromList drops
                // that column again on reload. This trip id, like those below, is only a grouping
                // key that RegisterTripAndStopTime replaces.
                string aDammyTripId = string.Format("{0}{1}{2:HHmmssfff}", serviceId, 0, DateTime.Now);
                int dgvRowIdx = 1;
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    //便行先を取得
                    string stopHeadsign = string.Empty;
                    if (row.Cells[COL_STOP_HEADSIGN_NAME].Value != null)
                    {
                        stopHeadsign = row.Cells[COL_STOP_HEADSIGN_NAME].Value.ToString();
                    }

                    // Sequences here come from row order, starting at 1 for the top row, without
                    // reading COL_STOP_SEQUENCE.
                    timeStops.Add(new TStopTimes()
                    {
                        TimetableId = TimetableId,
                        TripId = aDammyTripId,
                        StopSequence = dgvRowIdx,
                        StopId = row.Cells[COL_STOP_ID].Value.ToString(),
                        ArrivalTime = "dummy",
                        DepartureTime = "dummy",
                        PickupType = PickupType.Regularly.GetValue(),
                        DropOffType = DropOffType.Regularly.GetValue(),
                        StopHeadsign = stopHeadsign
                    });
                    dgvRowIdx++;
                }
            }

            using (BaseConnection conn = new BaseConnection())
            {
                TTripsAccess dao = new TTripsAccess(conn);
                for (int tripIndex = 1; tripIndex <= tripCount; tripIndex++)
                {
                    string colTrip = string.Format(TARGET_TRIP_NAME, tripIndex);

                    //登録するtripIdは先に作る必要がある
                    string tripId = string.Format("{0}{1}{2:HHmmssfff}", serviceId, tripIndex, DateTime.Now);

                    //時刻が入力された行を停留所順に追加
                    int stopTimeSequence = 1;
                    // Only rows whose cell in this trip passes IsTimeFormat48h belong to the trip,
                    // so empty or invalid cells skip that stop. Rows are ordered by the hidden
                    // sequence column, and StopSequence is renumbered over the kept rows: times
                    // only in rows 1, 3 and 4 give sequences 1, 2 and 3.
                    foreach (DataGridViewRow dr in dgv.Rows.Cast<DataGridViewRow>().Where(r =>
                    {
                        string notTime;
                        return DateTimeUtils.IsTimeFormat48h(r.Cells[colTrip].Value?.ToString(), "HH:mm", out notTime);
                    }).OrderBy(r => int.Parse(r.Cells[COL_STOP_SEQUENCE].Value.ToString()))
                    )
                    {
                        string dt;
                        // The time text returned here gets :00 appended below, so a returned 07:30
                        // is stored as 07:30:00 for both arrival and departure.
                        DateTimeUtils.IsTimeFormat48h(dr.Cells[colTrip].Value.ToString(), "HH:mm", out dt);

                        //発車時刻、到着時刻、乗車降車可能区分情報
                        PickupDropOffType pickupDropOffType = new PickupDropOffType();
                        // An untagged cell saves as regular pickup and drop-off. A tagged cell is
                        // used as is, except that NotSet values become Regularly; because the tag
                        // object itself is used, that replacement also rewrites the cell's tag.
                        if (dr.Cells[colTrip].Tag != null && dr.Cells[colTrip].Tag.GetType() == typeof(PickupDropOffType))
                        {
                            pickupDropOffType = (PickupDropOffType)dr.Cells[colTrip].Tag;

                            if (pickupDropOffType.pickupType.Equals(PickupType.NotSet.GetValue()))
                            {
                                pickupDropOffType.pickupType = PickupType.Regularly.GetValue();
                            }

                            if (pickupDropOffType.dropOffType.Equals(DropOffType.NotSet.GetValue()))
                            {
                                pickupDropOffType.dropOffType = DropOffType.Regularly.GetValue();
                            }
                        }

                        //便行先を取得
                        string stopHeadsign = string.Empty;
                        if (dr.Cells[COL_STOP_HEADSIGN_NAME].Value != null)
                        {
                            stopHeadsign = dr.Cells[COL_STOP_HEADSIGN_NAME].Value.ToString();
                        }

                        timeStops.Add(new TStopTimes()
                        {
                            TimetableId = TimetableId,
                            TripId = tripId,
                            StopSequence = stopTimeSequence,
                            StopId = dr.Cells[COL_STOP_ID].Value.ToString(),
                            ArrivalTime = String.Format("{0}:00", dt),
                            DepartureTime = String.Format("{0}:00", dt),
                            PickupType = pickupDropOffType.pickupType,
                            DropOffType = pickupDropOffType.dropOffType,
                            StopHeadsign = stopHeadsign
                        });

                        stopTimeSequence++;
                    }
                }
            }
            return timeStops;
        }

        /// <summary>
        /// DataGridViewにエラーがないかチェック
        /// </summary>
        /// <param name="dgv"></param>
        /// <returns></returns>
        private bool IsOkDataGridView(DataGridView dgv)
        {
            // An absent or empty grid passes. Otherwise every row needs a stop id, which rows
            // pasted by a name that matched no stop lack until the user assigns a pillar by
            // double-clicking.
            if (dgv == null || dgv.Rows.Count == 0)
            {
                return true;
            }

            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (string.IsNullOrEmpty(row.Cells[COL_STOP_ID].Value.ToString()))
                {
                    ShowError("登録済みの停留所・標柱を設定してください。");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 停留所時刻リストの始発時刻をチェック
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private bool IsDifficultArrivalTime(List<TStopTimes> list)
        {
            // Compares every pair of trips in one service. Trips with the same number of stop
            // times that Utils.StopTimesEquals reports equal and whose first arrival times match
            // are rejected. For example, two trips over the same three stops that both start at
            // 07:00:00 fail.
            var groupedByTrip = list.GroupBy(s => s.TripId).ToList();

            foreach (var tripA in groupedByTrip.ToList())
            {
                foreach (var tripB in groupedByTrip.Where(g => !string.Equals(g.Key, tripA.Key)).ToList())
                {
                    if (tripA.ToList().Count == tripB.ToList().Count)
                    {
                        if (Utils.StopTimesEquals(tripA.ToList(), tripB.ToList()))
                        {
                            if (FirstArrivalTimeEquals(tripA.ToList(), tripB.ToList()))
                            {
                                ShowError("一経路内で始発時刻が同一の便が存在します。");
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 停留所時刻リスト間の始発停留所の時刻が等しいか
        /// </summary>
        /// <returns></returns>
        public bool FirstArrivalTimeEquals(List<TStopTimes> src, List<TStopTimes> target)
        {
            // Compares the arrival time at the lowest StopSequence of each list. Two empty lists
            // give false; one empty list gives false because null does not equal a stored time;
            // two trips starting at 07:00:00 give true.
            TStopTimes srcTime = src.OrderBy(st => st.StopSequence).FirstOrDefault();
            TStopTimes targetTime = target.OrderBy(st => st.StopSequence).FirstOrDefault();
            if (srcTime != null || targetTime != null)
            {
                return string.Equals(srcTime?.ArrivalTime, targetTime?.ArrivalTime);
            }
            return false;
        }

        /// <summary>
        /// 時刻表情報を更新する。
        /// </summary>
        /// <param name="registServices"></param>
        private void UpdateSchedules(Dictionary<string, List<TStopTimes>> registServices)
        {
            // Replaces the stored trips and stop times with the grid contents inside one SQLite
            // transaction, so a failure at any step also rolls back the deletes.
            using (BaseConnection conn = new BaseConnection())
            {
                string shapeId = string.Empty;
                GTFSAccess190 dao = new GTFSAccess190(conn);
                TPatternJpAccess tPatternJpdao = new TPatternJpAccess(conn);

                SQLiteTransaction tran = conn.BeginTransaction();

                // The shape id is read before the deletes below and then written onto every new
                // trip.
                try
                {
                    //現在経路が持っているShapeIdのリストを取得 編集前のDirectionIdは問わない
                    shapeId = dao.GetShapesIdForRouteId(TimetableId.ToString(), RouteId, originJpPatternId);

                    //経路情報の配下にある便と時刻情報をクリア
                    dao.DeleteStopTimesForRouteId(TimetableId.ToString(), RouteId, originJpPatternId);
                    // Stop times are deleted before trips, both limited by the same route and
                    // originJpPatternId arguments, so only the trips of the pattern being edited
                    // are replaced.
                    dao.DeleteTripForRouteId(TimetableId.ToString(), RouteId, originJpPatternId);

                    //停車パターン情報を削除 停車パターン情報が存在する場合は再登録
                    if (!string.IsNullOrEmpty(JpPatternId))
                    {
                        tPatternJpdao.Delete(TimetableId.ToString(), JpPatternId);
                        // The pattern row is deleted and reinserted from tPatternJp, so an
                        // existing row with the same id, which the user agreed to overwrite in
                        // BtnRegist_Click, is replaced.
                        RegisterPatternJp(conn);
                    }
                    else if (!string.IsNullOrEmpty(originJpPatternId))
                    {
                        // With the pattern id cleared, the original pattern row is deleted and the
                        // trips are saved with an empty pattern id.
                        tPatternJpdao.Delete(TimetableId.ToString(), originJpPatternId);
                    }

                    //「便」と「停車時刻情報」を登録する
                    foreach (KeyValuePair<string, List<TStopTimes>> serviceIdAndStopList in registServices)
                    {
                        // Each service's stop times become new trips under RouteId, with the
                        // direction, headsign and pattern id currently held by the form.
                        RegisterTripAndStopTime(conn, TimetableId, RouteId, serviceIdAndStopList.Key, direction, serviceIdAndStopList.Value, shapeId, JpPatternId, tripHeadsign);
                    }

                    TTimetableAccess timetableDao = new TTimetableAccess(conn);
                    // Marks the timetable as updated inside the same transaction.
                    timetableDao.UpdateToUpdateDate(TimetableId.ToString());

                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // The transaction is rolled back and the exception rethrown, so the catch in
                    // BtnRegist_Click shows the error and the form stays open.
                    tran.Rollback();
                    logger.Error(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 経路、便、時刻情報を新規登録する。
        /// </summary>
        /// <param name="registServices"></param>
        /// <returns></returns>
        private bool RegisterNewRouteAndSchedules(Dictionary<string, List<TStopTimes>> registServices)
        {
            //デフォルト経路名称として停留所情報からを取得する。
            List<TStopTimes> firstTrip = registServices.First().Value.GroupBy(g => g.TripId).First().OrderBy(st => st.StopSequence).ToList();
            // The default name comes from the first trip of the first service in dgvs enumeration
            // order, sorted by StopSequence so that its first and last entries are the start and
            // end stops.
            string defaultRouteName = CreateDefaultRouteName(firstTrip);

            //路系統情報を登録を行う経路編集フォームを開く。不足項目があれば入力する。
            if (ShowRouteEditForm(defaultRouteName, out TRoutes route, out List<TTranslationsV3> translations) != DialogResult.OK)
            {
                // A cancelled route dialog saves nothing and returns false, which keeps the form
                // open.
                return false;
            }

            //「便」と「時刻情報」を登録する。
            using (BaseConnection conn = new BaseConnection())
            {
                // The route, its translations, trips and stop times are inserted in one
                // transaction, so a failure leaves no partial route.
                using (SQLiteTransaction tran = conn.BeginTransaction())
                {
                    GTFSAccess190 dao = new GTFSAccess190(conn);
                    TTimetableAccess timetableDao = new TTimetableAccess(conn);
                    TRoutesAccess routesDao = new TRoutesAccess(conn);

                    try
                    {
                        //経路を新規登録
                        routesDao.Insert(route);

                        //多言語
                        TTranslationsAccess tTranslationsAccess = new TTranslationsAccess(conn);
                        foreach (TTranslationsV3 translation in translations)
                        {
                            tTranslationsAccess.Insert(translation);
                        }

                        foreach (KeyValuePair<string, List<TStopTimes>> serviceIdAndStopList in registServices)
                        {
                            // New routes get no shape id and no pattern id; direction is the value
                            // chosen in the route registration form.
                            RegisterTripAndStopTime(conn, TimetableId, route.RouteId, serviceIdAndStopList.Key, direction, serviceIdAndStopList.Value, string.Empty, string.Empty, tripHeadsign);
                        }

                        TTimetable resultTTimetable = timetableDao.Select(TimetableId.ToString())[0];
                        timetableDao.UpdateToUpdateDate(TimetableId.ToString());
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

            // RouteId is set only after the commit, so a failed insert leaves it unchanged.
            RouteId = route.RouteId;
            return true;
        }

        /// <summary>
        /// デフォルト経路名称=起終点名+"(複写元経路Id)"として停留所情報からを取得する。
        /// </summary>
        /// <param name="firstTrip"></param>
        /// <returns></returns>
        private string CreateDefaultRouteName(List<TStopTimes> firstTrip)
        {
            // Builds start～end and, in COPY, appends a note naming the source route. For example,
            // start A, end B and source R1 in a duplicate give A～B（複製元経路ＩＤ：R1）. A stop id with no
            // stop record contributes an empty name.
            using (BaseConnection conn = new BaseConnection())
            {
                TTimetableAccess timetableDao = new TTimetableAccess(conn);
                TTimetable t = timetableDao.Select(TimetableId.ToString())[0];
                string mode = string.Empty;
                if (formType.Equals(FormType.COPY))
                {
                    string moto = direction.Equals(DirectionId.Outward.GetValue()) ? "複製元経路ＩＤ" : "復路作成元経路ＩＤ";
                    mode = "（" + moto + "：" + originRouteId + "）";
                }
                string startStop = GetStopName(conn, firstTrip.First().StopId);
                string endtStop = GetStopName(conn, firstTrip.Last().StopId);
                return startStop + "～" + endtStop + mode;
            }
        }

        /// <summary>
        /// Inserts one trip per TripId group of timeStops, then that trip's stop times. The stored
        /// trip id is route_service_time, plus _pattern when a pattern id is given, where time is
        /// the first arrival time without colons. Each TStopTimes gets this id in place of its
        /// temporary one, which also changes the caller's objects.
        /// </summary>
        private static void RegisterTripAndStopTime(BaseConnection conn, decimal timetableId, string routeId, string serviceId, string directionId, List<TStopTimes> timeStops, string shapeId, string jpPatternId, string tripHeadsign)
        {
            // Insert文の2重発行を防ぐため、 GroupBy でグループ化して Insert処理
            TTripsAccess tripsDao = new TTripsAccess(conn);
            TStopTimesAccess stopTimeDao = new TStopTimesAccess(conn);

            foreach (var g in timeStops.GroupBy(g => g.TripId))
            {
                // The first stop is the one with the lowest StopSequence, so the id follows the
                // trip's start time whatever the list order.
                string noColonTime = DateTimeUtils.GetNoColonTime(g.OrderBy(st => st.StopSequence).FirstOrDefault().ArrivalTime);

                string tripId;
                if (string.IsNullOrEmpty(jpPatternId))
                {
                    tripId = routeId + "_" + serviceId + "_" + noColonTime;
                }
                else
                {
                    tripId = routeId + "_" + serviceId + "_" + noColonTime + "_" + jpPatternId;
                }


                //便を登録
                tripsDao.Insert(new TTrips()
                {
                    TimetableId = timetableId,
                    TripId = tripId,
                    RouteId = routeId,
                    TripHeadsign = tripHeadsign,
                    DirectionId = directionId,
                    ServiceId = serviceId,
                    ShapeId = shapeId,
                    JpPatternId = jpPatternId
                });

                //時刻表情報へInsert実行
                foreach (TStopTimes ts in g)
                {
                    ts.TripId = tripId;
                    stopTimeDao.Insert(ts);
                }
            }
        }



        /// <summary>
        /// 停車パターン、便、時刻情報を新規登録する。
        /// </summary>
        /// <param name="registServices"></param>
        /// <returns></returns>
        private bool RegisterNewPatternJpAndSchedules(Dictionary<string, List<TStopTimes>> registServices)
        {
            //「便」と「時刻情報」を登録する。
            using (BaseConnection conn = new BaseConnection())
            {
                // The new pattern row and its trips are inserted in one transaction; the trips go
                // under the existing RouteId with no shape id.
                using (SQLiteTransaction tran = conn.BeginTransaction())
                {
                    GTFSAccess190 dao = new GTFSAccess190(conn);
                    TTimetableAccess timetableDao = new TTimetableAccess(conn);
                    TRoutesAccess routesDao = new TRoutesAccess(conn);

                    try
                    {
                        //停車パターンを登録
                        if (!string.IsNullOrEmpty(JpPatternId))
                        {
                            // BtnRegist_Click has already required a non-empty, unused JpPatternId
                            // before calling this method.
                            RegisterPatternJp(conn);
                        }

                        foreach (KeyValuePair<string, List<TStopTimes>> serviceIdAndStopList in registServices)
                        {
                            RegisterTripAndStopTime(conn, TimetableId, RouteId, serviceIdAndStopList.Key, direction, serviceIdAndStopList.Value, string.Empty, JpPatternId, tripHeadsign);
                        }

                        TTimetable resultTTimetable = timetableDao.Select(TimetableId.ToString())[0];
                        timetableDao.UpdateToUpdateDate(TimetableId.ToString());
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
            return true;
        }

        /// <summary>
        /// 停車パターン登録
        /// </summary>
        /// <param name="conn"></param>
        private void RegisterPatternJp(BaseConnection conn)
        {
            // Inserts tPatternJp as last set by the pattern setting dialog or loaded in
            // RoutePatternForm_Load. Callers either delete any row with the same id first or check
            // that the id is unused.
            TPatternJpAccess patternJpAccess = new TPatternJpAccess(conn);
            patternJpAccess.Insert(tPatternJp);
        }

        /// <summary>
        /// 便追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddTrip_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Layout is suspended during the column and cell changes and resumed in finally,
                // which also covers early returns.
                SuspendLayout();
                DataGridView dgv = SelectedDGV;
                // The new trip copies the pattern of a chosen base trip: TripTimeInputForm returns
                // the base trip number and the new trip's first time, and each later time keeps
                // its distance from the base. With at most one row or no trips yet, an empty trip
                // column is added instead.
                if (dgv.Rows.Count > 1 && dgv.Columns.Cast<DataGridViewTextBoxColumn>().Where(c => c.Name.StartsWith(COL_DGV_TRIPS_START_WITH)).Count() > 0)
                {
                    TripTimeInputForm tripTimeInputForm = new TripTimeInputForm(null, dgv.Columns.Cast<DataGridViewTextBoxColumn>().Where(c => c.Name.StartsWith(COL_DGV_TRIPS_START_WITH)).Count());
                    if (tripTimeInputForm.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    // TargetTrip is a trip number that becomes its column name, so 2 gives
                    // colTrip2.
                    string tripColumn = string.Format(TARGET_TRIP_NAME, tripTimeInputForm.TargetTrip);
                    //便列を追加
                    string currentTripName = AddTripColumn(dgv);
                    int i = 0;

                    //基準便で最初に時刻がある行を探す。
                    for (; i < dgv.Rows.Count; i++)
                    {
                        // The copy starts at the base trip's first row that has a time; rows above
                        // it stay empty in the new trip.
                        if (!string.IsNullOrEmpty(dgv.Rows[i].Cells[tripColumn].Value?.ToString()))
                        {
                            break;
                        }
                    }


                    // If the base trip has no time at all, the new column stays empty.
                    if (i < dgv.Rows.Count)
                    {
                        bool isFirstRow = true;
                        DateTime dtBefore;
                        DateTimeUtils.IsTimeFormat(dgv.Rows[i].Cells[tripColumn].Value.ToString(), "HH:mm", out dtBefore);
                        DateTime dtTarget;
                        DateTimeUtils.IsTimeFormat(tripTimeInputForm.InputTripTime, "HH:mm", out dtTarget);
                        // The offset is the new first time minus the base first time, so base
                        // 08:00 and input 08:30 give 30 minutes.
                        TimeSpan timeSpan = dtTarget - dtBefore;

                        //基準便との差分で時刻を設定
                        for (; i < dgv.Rows.Count; i++)
                        {
                            if (isFirstRow)
                            {
                                dgv.Rows[i].Cells[currentTripName].Value = dtTarget.ToString("HH:mm");
                                isFirstRow = false;
                            }
                            else
                            {
                                DateTime dtBeforeb;
                                if (DateTimeUtils.IsTimeFormat(dgv.Rows[i].Cells[tripColumn].Value?.ToString(), "HH:mm", out dtBeforeb))
                                {
                                    // Each later base time moves by the same offset, so a base
                                    // 08:10 becomes 08:40. Rows where the base trip has no valid
                                    // time stay empty in the new trip.
                                    dgv.Rows[i].Cells[currentTripName].Value = dtBeforeb.AddMinutes(timeSpan.TotalMinutes).ToString("HH:mm");
                                }
                            }
                        }
                    }
                }
                else
                {
                    AddTripColumn(dgv);
                }

                isModify = true;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// 経路更新処理の確認 元データの経路データ作成形式、便(1便～7便8便)、停留所行先、順序(1～7,8) から変更を確認
        /// </summary>
        private bool IsEditRoute()
        {
            // Compares the EDIT snapshot taken in GetSchedules with the stop times read again
            // after saving; a different count or a mismatch under Utils.StopTimesEquals counts as
            // an edited route.
            using (BaseConnection conn = new BaseConnection())
            {
                TStopTimesAccess dao = new TStopTimesAccess(conn);
                List<TStopTimes> resultsStopTimes = dao.SelectRouteOneTrip(TimetableId.ToString(), originRouteId);

                return ((beforeRoute.Count() != resultsStopTimes.Count())
                   || (!Utils.StopTimesEquals(beforeRoute, resultsStopTimes)));
            }
        }

        /// <summary>
        /// 便追加列
        /// </summary>
        private string AddTripColumn(DataGridView dgv = null)
        {
            // Without a grid, nothing is added and an empty name is returned.
            if (dgv == null)
            {
                return "";
            }

            // The new number is the count of existing trip columns plus one, so three trip columns
            // give colTrip4; this matches only while the numbers run 1..N without gaps.
            int index = dgv.Columns.Cast<DataGridViewTextBoxColumn>().Where(c => c.Name.StartsWith(COL_DGV_TRIPS_START_WITH)).Count();
            index += 1;
            string tripColumn = string.Format(TARGET_TRIP_NAME, index);
            // The column is added to SelectedDGV, not to dgv, so callers must pass the grid of the
            // selected tab.
            AddColumnForDataGridView(index);
            return tripColumn;
        }

        /// <summary>
        /// 便列削除 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDelTrip_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                SuspendLayout();

                // Removes every trip column that has a selected cell, then renumbers the remaining
                // trip columns and moves the selection to a valid cell.
                if (SelectedDGV.SelectedCells.Count <= 0)
                {
                    return;
                }

                //選択中の列を逆順に取得して削除 先頭列指定で後続削除だと便が予想と異なるため逆順で削除
                var selectedColsDesc = SelectedDGV.SelectedCells.Cast<DataGridViewCell>().GroupBy(g => g.ColumnIndex).OrderByDescending(g => g.Key);

                // The cell to reselect is the column of the first selected cell and the top
                // selected row, captured before any column is removed.
                int selectedColIndex = SelectedDGV.SelectedCells[0].ColumnIndex;
                int selectedRowIndex = SelectedDGV.SelectedCells.Cast<DataGridViewCell>().OrderBy(c => c.RowIndex).First().RowIndex;
                foreach (var selGroup in selectedColsDesc)
                {
                    // Selected cells in fixed columns are ignored, so only trip columns are
                    // removed.
                    if (SelectedDGV.Columns[selGroup.Key].Name.StartsWith(COL_DGV_TRIPS_START_WITH))
                    {
                        DataGridViewColumn col = SelectedDGV.Columns[selGroup.Key];
                        SelectedDGV.Columns.Remove(col.Name);
                    }
                }

                //削除した分、便の列指を減算して再設定
                int i = 1;
                // After a deletion, trip columns are renumbered 1..n. AddTripColumn names the next
                // column count+1, and MakeTStopTimesFromDataGridView reads colTrip1..colTripN by
                // name, so gaps would give duplicate names or skip trips. The Substring strips the
                // "colTrip" prefix, and the number is sorted numerically, so
                // colTrip10 stays after colTrip9. Example: deleting trip 2 of trips 1..4 leaves 1,
                // 3, 4, which are renamed 1, 2, 3.
                foreach (DataGridViewTextBoxColumn col in SelectedDGV.Columns.Cast<DataGridViewTextBoxColumn>().Where(c => c.Name.StartsWith(COL_DGV_TRIPS_START_WITH)).OrderBy(c => decimal.Parse(c.Name.Substring(COL_DGV_TRIPS_START_WITH.Length))))
                {
                    col.Name = string.Format(TARGET_TRIP_NAME, i);
                    col.HeaderText = string.Format(HEADER_TEXT, i);
                    col.DataPropertyName = string.Format(COL_TRIPS, i);
                    i++;
                }

                // A column index past the end after removal is clamped to the last column; with 8
                // columns left, index 9 becomes 7.
                selectedColIndex = selectedColIndex >= SelectedDGV.Columns.Count ? SelectedDGV.Columns.Count - 1 : selectedColIndex;

                foreach (DataGridViewCell cel in SelectedDGV.SelectedCells)
                {
                    cel.Selected = false;
                }

                SelectedDGV[selectedColIndex, selectedRowIndex].Selected = true;


                isModify = true;
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// 標柱追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddStops_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Opens pillar selection without a preset name; on OK the pillar is appended as
                // the new last row of every service grid.
                using (PillarSelectForm pillarSelectForm = new PillarSelectForm(TimetableId, null))
                {
                    //親標柱IDと標柱名と、標柱IDと
                    if (pillarSelectForm.ShowDialog() == DialogResult.OK)
                    {
                        foreach (KeyValuePair<string, DataGridView> dgvItem in dgvs)
                        {
                            DataGridViewRow row = dgvItem.Value.Rows[dgvItem.Value.Rows.Add()];
                            row.Cells[COL_STOP_ID].Value = pillarSelectForm.SelectedPillar.StopId;
                            row.Cells[COL_STOP_NAME].Value = pillarSelectForm.SelectedPillar.StopName;
                            row.Cells[COL_PARENT_STATION_ID].Value = pillarSelectForm.SelectedPillar.ParentStationId;
                            row.Cells[COL_PARENT_STATION_NAME].Value = pillarSelectForm.SelectedPillar.ParentStationName;
                            // The sequence is set from the row count after the add, so the fourth
                            // row gets 5. Only the relative order matters, since this value is
                            // used just for sorting.
                            row.Cells[COL_STOP_SEQUENCE].Value = dgvItem.Value.Rows.Count + 1;
                            row.Cells[COL_STOP_HEADSIGN_NAME].Value = string.Empty;
                        }
                        isModify = true;
                    }
                }

                EnabledBtnPasteTimeTable();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 停留所削除ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDelStops_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Deletes every row that has a selected cell from every service grid, renumbers
                // COL_STOP_SEQUENCE 1..n, and reselects a cell near the old position.
                if (SelectedDGV.SelectedCells.Count > 0)
                {
                    //選択セルの行列を求める
                    IEnumerable<DataGridViewCell> selectedCells = SelectedDGV.SelectedCells.Cast<DataGridViewCell>();
                    int selectedRowIndex = selectedCells.OrderBy(c => c.RowIndex).First().RowIndex;
                    int selectedColIndex = selectedCells.OrderBy(c => c.ColumnIndex).First().ColumnIndex;

                    //下の行から削除（上の行を先に削除すると後続の行番号がずれる）
                    foreach (var selGroup in SelectedDGV.SelectedCells.Cast<DataGridViewCell>().GroupBy(g => g.RowIndex).OrderByDescending(g => g.Key))
                    {
                        foreach (KeyValuePair<string, DataGridView> dgvItem in dgvs)
                        {
                            // A grid with fewer rows than this index is skipped, so no removal in
                            // another grid goes out of range.
                            if (dgvItem.Value.Rows.Count > selGroup.Key)
                            {
                                dgvItem.Value.Rows.RemoveAt(selGroup.Key);
                            }
                        }
                    }
                    foreach (KeyValuePair<string, DataGridView> dgvItem in dgvs)
                    {
                        //表示順に停留所順序を設定
                        int rowIndex = 1;
                        foreach (DataGridViewRow row in dgvItem.Value.Rows)
                        {
                            row.Cells[COL_STOP_SEQUENCE].Value = rowIndex;
                            rowIndex++;
                        }
                    }

                    // Reselection clamps the old top row and left column to the remaining size,
                    // and is skipped when the grid is empty.
                    if (SelectedDGV.Rows.Count > 0 && SelectedDGV.Columns.Count > 0)
                    {
                        selectedRowIndex = selectedRowIndex >= SelectedDGV.Rows.Count ? SelectedDGV.Rows.Count - 1 : selectedRowIndex;
                        selectedColIndex = selectedColIndex >= SelectedDGV.Columns.Count ? SelectedDGV.Columns.Count - 1 : selectedColIndex;
                        foreach (DataGridViewCell cel in SelectedDGV.SelectedCells)
                        {
                            cel.Selected = false;
                        }
                        SelectedDGV[selectedColIndex, selectedRowIndex].Selected = true;
                    }

                    isModify = true;
                }
                EnabledBtnPasteTimeTable();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 上へボタン クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnUpStops_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Moves the stop of the first selected cell one row up in every grid; the top row
                // cannot move up.
                if (SelectedDGV.SelectedCells.Count > 0 && SelectedDGV.SelectedCells[0].RowIndex > 0)
                {
                    int fromRowIndex = SelectedDGV.SelectedCells[0].RowIndex;
                    int colIndex = SelectedDGV.SelectedCells[0].ColumnIndex;
                    int toRowIndex = fromRowIndex - 1;
                    moveRow(fromRowIndex, toRowIndex);
                    // The current cell follows the moved stop, so repeated clicks keep moving the
                    // same stop.
                    SelectedDGV.CurrentCell = SelectedDGV[colIndex, toRowIndex];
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

        /// <summary>
        /// 下へボタン クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDownStops_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Mirrors BtnUpStops_Click; the bottom row cannot move down.
                if (SelectedDGV.SelectedCells.Count > 0 && SelectedDGV.SelectedCells[0].RowIndex < SelectedDGV.RowCount - 1)
                {
                    int fromRowIndex = SelectedDGV.SelectedCells[0].RowIndex;
                    int colIndex = SelectedDGV.SelectedCells[0].ColumnIndex;
                    int toRowIndex = fromRowIndex + 1;
                    moveRow(fromRowIndex, toRowIndex);
                    SelectedDGV.CurrentCell = SelectedDGV[colIndex, toRowIndex];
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

        /// <summary>
        /// 全運行日の停留所情報を行間で入れ替える
        /// </summary>
        /// <param name="selectRowIndex"></param>
        /// <param name="toRowIndex"></param>
        private void moveRow(int selectRowIndex, int toRowIndex)
        {
            // Swaps the stops of two rows by index in every service grid, so all grids keep the
            // same stop order.
            foreach (KeyValuePair<string, DataGridView> dgvItem in dgvs)
            {
                // Both rows are copied before any write, because writing the target row first
                // would overwrite values still needed for the other row.
                DataGridViewRow selectRow = CloneWithValues(dgvItem.Value.Rows[selectRowIndex]);
                DataGridViewRow toRow = CloneWithValues(dgvItem.Value.Rows[toRowIndex]);
                DataGridViewColumnCollection columns = dgvItem.Value.Columns;

                // Only the stop identity and headsign are swapped. COL_STOP_SEQUENCE, the trip
                // time columns and their pickup/drop-off tags stay at their row position. Times
                // therefore remain tied to the row index, not to the moved stop.
                dgvItem.Value.Rows[toRowIndex].Cells[COL_STOP_ID].Value = selectRow.Cells[columns[COL_STOP_ID].Index].Value;
                dgvItem.Value.Rows[toRowIndex].Cells[COL_STOP_NAME].Value = selectRow.Cells[columns[COL_STOP_NAME].Index].Value;
                dgvItem.Value.Rows[toRowIndex].Cells[COL_PARENT_STATION_ID].Value = selectRow.Cells[columns[COL_PARENT_STATION_ID].Index].Value;
                dgvItem.Value.Rows[toRowIndex].Cells[COL_PARENT_STATION_NAME].Value = selectRow.Cells[columns[COL_PARENT_STATION_NAME].Index].Value;
                dgvItem.Value.Rows[toRowIndex].Cells[COL_STOP_HEADSIGN_NAME].Value = selectRow.Cells[columns[COL_STOP_HEADSIGN_NAME].Index].Value;

                dgvItem.Value.Rows[selectRowIndex].Cells[COL_STOP_ID].Value = toRow.Cells[columns[COL_STOP_ID].Index].Value;
                dgvItem.Value.Rows[selectRowIndex].Cells[COL_STOP_NAME].Value = toRow.Cells[columns[COL_STOP_NAME].Index].Value;
                dgvItem.Value.Rows[selectRowIndex].Cells[COL_PARENT_STATION_ID].Value = toRow.Cells[columns[COL_PARENT_STATION_ID].Index].Value;
                dgvItem.Value.Rows[selectRowIndex].Cells[COL_PARENT_STATION_NAME].Value = toRow.Cells[columns[COL_PARENT_STATION_NAME].Index].Value;
                dgvItem.Value.Rows[selectRowIndex].Cells[COL_STOP_HEADSIGN_NAME].Value = toRow.Cells[columns[COL_STOP_HEADSIGN_NAME].Index].Value;

            }
        }

        /// <summary>
        /// 行コピー
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private DataGridViewRow CloneWithValues(DataGridViewRow row)
        {
            // Cell values are copied one by one into the clone, so the result holds a snapshot of
            // the values that later writes to the original row do not change.
            DataGridViewRow clonedRow = (DataGridViewRow)row.Clone();
            for (Int32 i = 0; i < row.Cells.Count; i++)
            {
                clonedRow.Cells[i].Value = row.Cells[i].Value;
            }
            return clonedRow;
        }

        /// <summary>
        /// 経路から停留所名を取得
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="stopId"></param>
        /// <returns></returns>
        private string GetStopName(BaseConnection conn, string stopId)
        {
            // Returns the stop name for the id in the current timetable, or an empty string when
            // no stop matches.
            TStopsAccess dao = new TStopsAccess(conn);
            TStops stop = dao.Select(TimetableId.ToString(), stopId).FirstOrDefault();
            // The null-conditional and null-coalescing operators turn a missing stop or a null
            // name into an empty string.
            return stop?.StopName ?? string.Empty;
        }

        /// <summary>
        /// 便と時刻情報の追加
        /// </summary>
        /// <param name="index"></param>
        private void AddColumnForDataGridView(int index)
        {
            //便、時刻
            DataGridViewTextBoxColumn colTrip = new DataGridViewTextBoxColumn();
            // Name, header and data property share the index n: colTrip n, 便n and Trip n. The
            // column is added to SelectedDGV.
            colTrip.Name = string.Format(TARGET_TRIP_NAME, index);
            colTrip.HeaderText = string.Format(HEADER_TEXT, index);
            colTrip.DataPropertyName = string.Format(COL_TRIPS, index);
            colTrip.SortMode = DataGridViewColumnSortMode.NotSortable;
            colTrip.Width = 47;
            SelectedDGV.Columns.Add(colTrip);
        }

        /// <summary>
        /// DataGridViewのセル編集開始時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Stores the cell's text when editing starts; DataGridView_CellEndEdit compares
            // against it to skip unchanged cells.
            if (sender is DataGridView dgv)
            {
                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }
                try
                {
                    logger.Info("START");
                    cellBeginValue = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
                    logger.Info("END");
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// 便コード登録時のカラムの時刻形式をチェック
        /// </summary>
        /// <param name="inputtime"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        private bool CheckTimeFormat(string inputtime, out string time)
        {
            // Normalizes typed text to HH:mm and reports whether it passes both the final regex
            // and IsTimeFormat48h. time receives the normalized text even when the result is
            // false.
            time = inputtime;
            if (string.IsNullOrEmpty(time))
            {
                return false;
            }

            //3桁-4桁のみであればParseで変換できず "000:00"とかになるので編集
            if (Regex.IsMatch(time, @"^[0-9]{1,4}$"))
            {
                // For example, 930 becomes 0930 and then 09:30, and 5 becomes 0005 and then 00:05.
                time = time.PadLeft(4, '0').Insert(2, ":");
            }

            //00～47:00～59形式のみ表示。3桁-4桁のみであれば変換できて"4:10"とかになるので編集
            string pattern = @"(^[0-9]:[0-5][0-9]$)";
            if (Regex.IsMatch(time, pattern))
            {
                // For example, 9:30 becomes 09:30.
                time = time.PadLeft(5, '0');
            }

            //チェック
            pattern = @"(^[0-4][0-9]:[0-5][0-9]$)";
            // The regex allows hours 00 to 49 and minutes 00 to 59, and IsTimeFormat48h makes the
            // final decision. Text such as 12:3 or 7.30 fails here.
            if (!Regex.IsMatch(time, pattern) || !DateTimeUtils.IsTimeFormat48h(time, "HH:mm", out string notTime))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// DataGridViewセルを新しい値で更新したときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Handles a finished edit: trip cells are normalized or marked red, and stop id or
            // headsign edits are copied to the same row of every other grid.
            if (sender is DataGridView dgv)
            {

                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }

                try
                {
                    logger.Info("START");

                    //値が変わっていなければ処理しない
                    if (string.Equals(cellBeginValue, dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString()))
                    {
                        return;
                    }

                    // Any real change marks the form as modified, even if the new time is then
                    // rejected.
                    isModify = true;

                    //便と始まるカラムなら時刻フォーマットを変換
                    if (dgv.Columns[e.ColumnIndex].Name.StartsWith(COL_DGV_TRIPS_START_WITH))
                    {
                        DataGridViewCell cell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
                        string time = cell.Value?.ToString();
                        //DBに登録されていない便もあるためnull許可
                        if (string.IsNullOrEmpty(time))
                        {
                            // An emptied trip cell is allowed; that stop is then left out of the
                            // trip when registering.
                            return;
                        }

                        if (CheckTimeFormat(time, out string formatedTime))
                        {
                            cell.Value = formatedTime;
                            cell.Style.ForeColor = System.Drawing.Color.Empty;
                            return;
                        }
                        else
                        {
                            // The invalid text is kept and shown in red; CheckScheduleTimeFormat
                            // blocks registration until it is corrected.
                            cell.Style.ForeColor = System.Drawing.Color.Red;
                            ShowError("時時:分分(00:00～47:59)で入力してください。");
                        }
                    }

                    if (string.Equals(dgv.Columns[e.ColumnIndex].Name, COL_STOP_ID))
                    {
                        foreach (KeyValuePair<string, DataGridView> dgvItem in dgvs)
                        {
                            if (!dgvItem.Value.Equals(dgv))
                            {
                                dgvItem.Value.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex]?.Value;
                            }
                        }
                    }

                    // Headsigns are shared by row across services, so editing one grid updates the
                    // same row in all of them.
                    if (string.Equals(dgv.Columns[e.ColumnIndex].Name, COL_STOP_HEADSIGN_NAME))
                    {
                        foreach (KeyValuePair<string, DataGridView> dgvItem in dgvs)
                        {
                            if (!dgvItem.Value.Equals(dgv))
                            {
                                dgvItem.Value.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex]?.Value;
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
        }

        /// <summary>
        /// コンテキストメニュー表示時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsSchedules_Opening(object sender, CancelEventArgs e)
        {
            // Shift is offered only when exactly one cell is selected and it lies in a trip
            // column.
            if (SelectedDGV.SelectedCells.Count != 1)
            {
                smiShift.Enabled = false;
            }
            else
            {
                int colIndex = SelectedDGV.SelectedCells[0].ColumnIndex;
                smiShift.Enabled = (SelectedDGV.Columns[colIndex].Name.StartsWith(COL_DGV_TRIPS_START_WITH));
            }

            // Pickup and drop-off editing is enabled only when every selected cell lies in a trip
            // column; the loop stops at the first cell that does not. With nothing selected, the
            // loop body never runs and the item keeps its previous state.
            foreach (DataGridViewCell cell in SelectedDGV.SelectedCells)
            {
                smiPickupDropOff.Enabled = (SelectedDGV.Columns[cell.ColumnIndex].Name.StartsWith(COL_DGV_TRIPS_START_WITH));

                if (!smiPickupDropOff.Enabled)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// シフトメニュー押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SmiShift_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                //編集中のセルは先に確定する（後の確定でシフト後の時刻が編集前の値に戻らないように）
                SelectedDGV.EndEdit();
                if (SelectedDGV.SelectedCells.Count == 0)
                {
                    return;
                }

                // Only the first selected cell is used; the menu enables shift only for a single
                // selected cell.
                DataGridViewCell selectedCell = SelectedDGV.SelectedCells[0];
                if (selectedCell.ColumnIndex < 0 || selectedCell.RowIndex < 0 || !(SelectedDGV.Columns[selectedCell.ColumnIndex].Name.StartsWith(COL_DGV_TRIPS_START_WITH)))
                {
                    return;
                }

                string old = selectedCell.Value?.ToString();

                DataGridView dgv = SelectedDGV;
                // The dialog gets the current cell text and the number of trips, and returns a
                // base trip number and a new time for this cell.
                TripTimeInputForm tripTimeInputForm = new TripTimeInputForm(old, dgv.Columns.Cast<DataGridViewTextBoxColumn>().Where(c => c.Name.StartsWith(COL_DGV_TRIPS_START_WITH)).Count());
                if (tripTimeInputForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                string tripColumn = string.Format(TARGET_TRIP_NAME, tripTimeInputForm.TargetTrip);

                int colIndex = selectedCell.ColumnIndex;
                int targetRowIndex = selectedCell.RowIndex;

                //時刻表シフト変更
                //シフト元時刻が空欄でシフトを実行するとエラーが起きるため、for文を行う前に条件判定を行う
                string startTime = dgv.Rows[targetRowIndex].Cells[tripColumn].Value?.ToString();
                if (string.IsNullOrEmpty(startTime))
                {
                    // The base trip needs a time in the selected row; without one, the shift is
                    // refused with a message naming that trip's header.
                    string tripname = SelectedDGV.Columns.Cast<DataGridViewColumn>().Where(c => c.Name == tripColumn).First().HeaderText;
                    ShowInfo(string.Format("{0}のシフト元時刻が空欄のため実行できません。", tripname));
                    logger.Info("END");
                    return;
                }

                bool isFirstRow = true;
                DateTime dtBefore;
                DateTimeUtils.IsTimeFormat(startTime, "HH:mm", out dtBefore);
                DateTime dtTarget;
                DateTimeUtils.IsTimeFormat(tripTimeInputForm.InputTripTime, "HH:mm", out dtTarget);
                // The offset is the new time minus the base trip's time in the selected row, so
                // base 09:00 and input 09:15 give 15 minutes.
                TimeSpan timeSpan = dtTarget - dtBefore;

                for (; targetRowIndex < dgv.Rows.Count; targetRowIndex++)
                {
                    DataGridViewRow dr = dgv.Rows[targetRowIndex];
                    if (isFirstRow)
                    {
                        // The selected cell gets the typed time, and each row below gets the base
                        // trip's time in that row plus the offset, so a base 09:20 becomes 09:35.
                        // Rows above the selection are untouched, and rows where the base trip has
                        // no valid time keep their value.
                        dr.Cells[colIndex].Value = dtTarget.ToString("HH:mm");
                        isFirstRow = false;
                    }
                    else
                    {
                        DateTime dtBeforeb;
                        if (DateTimeUtils.IsTimeFormat(dgv.Rows[targetRowIndex].Cells[tripColumn].Value?.ToString(), "HH:mm", out dtBeforeb))
                        {
                            dr.Cells[colIndex].Value = dtBeforeb.AddMinutes(timeSpan.TotalMinutes).ToString("HH:mm");
                        }
                    }
                }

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
        /// 乗降降車可否押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SmiPickupDropOff_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                if (SelectedDGV.SelectedCells.Count == 0)
                {
                    return;
                }

                // The dialog is seeded from the last selected cell's tag, or with regular pickup
                // and drop-off when that cell has no tag.
                DataGridViewCell selectedCell = SelectedDGV.SelectedCells[SelectedDGV.SelectedCells.Count - 1];
                if (selectedCell.ColumnIndex < 0 || selectedCell.RowIndex < 0 || !(SelectedDGV.Columns[selectedCell.ColumnIndex].Name.StartsWith(COL_DGV_TRIPS_START_WITH)))
                {
                    return;
                }

                string currentPickupType = PickupType.Regularly.GetValue();
                string currentDropOffType = DropOffType.Regularly.GetValue();
                PickupDropOffType pickupDropOffType = new PickupDropOffType();
                if (selectedCell.Tag != null && selectedCell.Tag.GetType() == typeof(PickupDropOffType))
                {
                    pickupDropOffType = (PickupDropOffType)selectedCell.Tag;
                    currentPickupType = pickupDropOffType.pickupType;
                    currentDropOffType = pickupDropOffType.dropOffType;
                }

                PickupDropOffForm pickupDropOffForm = new PickupDropOffForm(currentPickupType, currentDropOffType);
                if (pickupDropOffForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                string pickupType = pickupDropOffForm.pickupType;
                string dropOffType = pickupDropOffForm.dropOffType;

                pickupDropOffType.pickupType = pickupType;
                pickupDropOffType.dropOffType = dropOffType;

                foreach (DataGridViewCell cell in SelectedDGV.SelectedCells)
                {
                    if (cell.ColumnIndex >= 0 && cell.RowIndex >= 0 && SelectedDGV.Columns[cell.ColumnIndex].Name.StartsWith(COL_DGV_TRIPS_START_WITH))
                    {
                        // Each selected trip cell gets its own new tag object, so a later change
                        // to one cell's tag does not change the others; selected cells in fixed
                        // columns are skipped.
                        PickupDropOffType newPickupDropOffType = new PickupDropOffType();
                        newPickupDropOffType.pickupType = pickupType;
                        newPickupDropOffType.dropOffType = dropOffType;
                        cell.Tag = newPickupDropOffType;
                    }
                }

                // The selection is cleared so that the new background colors are visible at once.
                SelectedDGV.ClearSelection();
                SetPickupDropOffTypeStyle();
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
        /// Collects the non-empty values of the given column from the selected grid and returns the
        /// pillars that GTFSAccess190.SelectPillars finds for those ids.
        /// </summary>
        private List<TStops> GetAllPillarsForComboBox(string colParentStation)
        {
            List<string> parentStationIds = new List<string>();
            foreach (DataGridViewRow row in SelectedDGV.Rows)
            {
                if (!string.IsNullOrEmpty(row.Cells[colParentStation].Value?.ToString()))
                {
                    parentStationIds.Add(row.Cells[colParentStation].Value.ToString());
                }
            }

            using (BaseConnection conn = new BaseConnection())
            {
                GTFSAccess190 dao = new GTFSAccess190(conn);
                return dao.SelectPillars(TimetableId.ToString(), parentStationIds.ToArray());
            }
        }

        /// <summary>
        /// 運行日追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddService_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // The service ids already on tabs are passed to the selection dialog together with
                // the timetable id.
                List<string> serviceIds = new List<string>();
                foreach (TabPage page in tabSchedules.TabPages)
                {
                    serviceIds.Add(page.Text);
                }

                using (ServiceSelectForm form = new ServiceSelectForm(TimetableId, serviceIds))
                {
                    if (form.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    DataGridView currentDataGridView = SelectedDGV;
                    // CreateService creates and selects the new tab, so currentDataGridView must
                    // be captured first; afterwards SelectedDGV is the new grid.
                    CreateService(form.SelectServiceId);
                    SelectedDGV.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

                    DataGridView newdgv = SelectedDGV;
                    // Only the stop rows are copied, numbered 1..n; the new service starts without
                    // trips.
                    foreach (DataGridViewRow row in currentDataGridView.Rows)
                    {
                        int rowIdx = newdgv.Rows.Add();
                        newdgv.Rows[rowIdx].Cells[COL_STOP_SEQUENCE].Value = rowIdx + 1;
                        newdgv.Rows[rowIdx].Cells[COL_STOP_ID].Value = row.Cells[COL_STOP_ID].Value.ToString();
                        newdgv.Rows[rowIdx].Cells[COL_STOP_NAME].Value = row.Cells[COL_STOP_NAME].Value.ToString();
                        newdgv.Rows[rowIdx].Cells[COL_PARENT_STATION_ID].Value = row.Cells[COL_PARENT_STATION_ID].Value.ToString();
                        newdgv.Rows[rowIdx].Cells[COL_PARENT_STATION_NAME].Value = row.Cells[COL_PARENT_STATION_NAME].Value.ToString();
                        newdgv.Rows[rowIdx].Cells[COL_STOP_HEADSIGN_NAME].Value = row.Cells[COL_STOP_HEADSIGN_NAME].Value.ToString();
                    }
                    isModify = true;
                    SelectedDGV.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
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
        /// 運行日削除ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDelService_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // At least one service tab must remain, since SelectedDGV and the handlers built
                // on it need a selected grid.
                if (tabSchedules.TabPages.Count == 1)
                {
                    ShowError("運行日が複数ない場合は削除できません。");
                    return;
                }

                if (ShowComfirm(string.Format("{0}を削除します。\nよろしいですか？", tabSchedules.SelectedTab.Text)) != DialogResult.Yes)
                {
                    return;
                }

                logger.Info(tabSchedules.SelectedTab.Text);
                // The grid entry is removed by the selected tab's text before the tab itself,
                // because removing the tab changes which tab is selected.
                dgvs.Remove(tabSchedules.SelectedTab.Text);
                tabSchedules.TabPages.Remove(tabSchedules.SelectedTab);
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 時刻表クリアボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClearTimeTable_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                if (ShowComfirm(string.Format("{0}をクリアします。\nよろしいですか？", "時刻表")) != DialogResult.Yes)
                {
                    return;
                }

                // Clears the rows of every grid but leaves their trip columns in place.
                foreach (KeyValuePair<string, DataGridView> dgvItem in dgvs)
                {
                    dgvItem.Value.Rows.Clear();
                }

                // Only EDIT marks the form as modified here.
                if (formType.Equals(FormType.EDIT))
                {
                    isModify = true;
                }

                EnabledBtnPasteTimeTable();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 時刻表貼付ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPasteTimeTable_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                IDataObject cboardData = Clipboard.GetDataObject();
                // Builds stop rows and trips from a pasted table whose first column is a stop name
                // and whose further columns are trip times; the button is enabled only while the
                // selected grid is empty.
                if (!cboardData.GetDataPresent(DataFormats.UnicodeText))
                {
                    return;
                }

                string data = (string)cboardData.GetData(DataFormats.UnicodeText);
                DataGridView dgv = SelectedDGV;

                using (BaseConnection conn = new BaseConnection())
                {
                    //停留所IDから停留所名を取得
                    TStopsAccess tStopsAccess = new TStopsAccess(conn);
                    //コードから名称を取得
                    GTFSAccess198 dao = new GTFSAccess198(conn);

                    List<string> pastedTripCols = new List<string>();
                    bool isFirstRow = true;
                    string currentServiceId = tabSchedules.SelectedTab.Text;
                    // Each non-empty line becomes one new stop row; blank lines are skipped.
                    string[] rowArray = data.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                    for (int rowIndex = 0; rowIndex < rowArray.Length; rowIndex++)
                    {
                        if (!string.IsNullOrEmpty(rowArray[rowIndex]))
                        {
                            string[] tripArray = rowArray[rowIndex].Split('\t');
                            // The name is trimmed by StringUtils.TrimmingInputText and looked up
                            // among the timetable's stops by name.
                            string stopName = StringUtils.TrimmingInputText(tripArray[0]);

                            //標柱一覧から、名称が一致するデータを取得する。
                            TStops pillar = tStopsAccess.SelectByName(TimetableId.ToString(), stopName, "0");
                            Pillar pillarResult = null;
                            if (pillar != null)
                            {
                                pillarResult = dao.GetPillar(TimetableId.ToString(), pillar.StopId);
                            }
                            else
                            {

                                // A name with no matching stop still gets a row with empty ids.
                                // SetUnknownStopNameStyle shows it in red, and IsOkDataGridView
                                // blocks registration until a pillar is chosen by double-clicking.
                                pillarResult = new Pillar()
                                {
                                    StopId = string.Empty,
                                    StopName = stopName,
                                    ParentStationId = string.Empty,
                                    ParentStationName = string.Empty
                                };
                            }

                            //停留所を追加する。
                            DataGridViewRow row = dgv.Rows[dgv.Rows.Add()];

                            row.Cells[COL_STOP_ID].Value = pillarResult.StopId;
                            row.Cells[COL_PARENT_STATION_ID].Value = pillarResult.ParentStationId;
                            row.Cells[COL_PARENT_STATION_NAME].Value = pillarResult.ParentStationName;
                            row.Cells[COL_STOP_NAME].Value = pillarResult.StopName;
                            row.Cells[COL_STOP_SEQUENCE].Value = dgv.Rows.Count + 1;
                            row.Cells[COL_STOP_HEADSIGN_NAME].Value = string.Empty;

                            //その他の運行日の停留所を追加
                            foreach (KeyValuePair<string, DataGridView> dgvItem in dgvs)
                            {
                                // The other service grids receive the same stop row without times,
                                // which keeps the stop rows identical across grids.
                                if (!dgvItem.Key.Equals(currentServiceId))
                                {
                                    DataGridViewRow newRow = dgvItem.Value.Rows[dgvItem.Value.Rows.Add()];
                                    newRow.Cells[COL_STOP_ID].Value = pillarResult.StopId;
                                    newRow.Cells[COL_PARENT_STATION_ID].Value = pillarResult.ParentStationId;
                                    newRow.Cells[COL_PARENT_STATION_NAME].Value = pillarResult.ParentStationName;
                                    newRow.Cells[COL_STOP_NAME].Value = pillarResult.StopName;
                                    newRow.Cells[COL_STOP_SEQUENCE].Value = dgvItem.Value.Rows.Count + 1;
                                    newRow.Cells[COL_STOP_HEADSIGN_NAME].Value = string.Empty;
                                }
                            }

                            //時刻行を追加
                            for (int colIndex = 1; colIndex < tripArray.Length; colIndex++)
                            {
                                // The first non-empty line fixes the trip columns, one per cell
                                // after the name, so Stop A<tab>7:00<tab>8:00 adds two. A later
                                // line with more cells runs past pastedTripCols and throws; the
                                // catch reports it, and the rows before it stay added.
                                if (isFirstRow)
                                {
                                    string currentTripName = AddTripColumn(dgv);
                                    pastedTripCols.Add(currentTripName);
                                }
                                string cellData = tripArray[colIndex];
                                string targetTrip = pastedTripCols[colIndex - 1];

                                DateTime time;
                                // Parseable times are stored as HH:mm; other text is kept for
                                // CheckScheduleTimeFormat to judge at registration.
                                if (!DateTime.TryParse(cellData, out time))
                                {
                                    row.Cells[targetTrip].Value = cellData;
                                }
                                else
                                {
                                    row.Cells[targetTrip].Value = time.ToString("HH:mm");
                                }
                            }
                            isFirstRow = false;
                        }
                    }
                }

                SetUnknownStopNameStyle();
                EnabledBtnPasteTimeTable();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 時刻表貼付ボタンの有効・無効
        /// </summary>
        private void EnabledBtnPasteTimeTable()
        {
            // Enabled only while the selected grid has no rows, because BtnPasteTimeTable_Click
            // appends stop rows after any existing ones.
            btnPasteTimeTable.Enabled = (SelectedDGV.Rows.Count == 0);
        }

        private void HelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                GTFSFrm020.ShowTutorial(GTFSFrm020.TutorialFile.Frm198);
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 標柱コピーボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCopyStops_Click(object sender, EventArgs e)
        {
            // Copies the selected grid's stops to the clipboard as CSV lines of quoted id, quoted
            // name, latitude and longitude, one line per row in grid order.
            DataGridView dgv = SelectedDGV;
            List<string> stopsIdList = new List<string>();
            foreach (DataGridViewRow row in dgv.Rows)
            {
                stopsIdList.Add(row.Cells[COL_STOP_ID].Value.ToString());
            }

            var clipText = new StringBuilder();
            using (var conn = new BaseConnection())
            {
                var dao = new GTFSAccess198(conn);
                var stops = dao.SelectStopList(TimetableId.ToString());
                foreach (string stopsId in stopsIdList)
                {
                    // Each row's stop id must match exactly one stop. A missing stop shows an
                    // error, and nothing is copied; SingleOrDefault throws if two stops share the
                    // id.
                    var stop = stops.SingleOrDefault(r => r.StopId == stopsId);
                    if (stop == null)
                    {
                        ShowError(string.Format("停留所が存在しません。\n停留所({0})", stopsId));
                        return;
                    }
                    clipText.AppendLine(string.Join(",", "\"" + stop.StopId + "\"", "\"" + stop.StopName + "\"", stop.StopLat.ToString(), stop.StopLon.ToString()));
                }
            }

            Clipboard.SetText(clipText.ToString());
        }

        /// <summary>
        /// 標柱名称カラムのスタイルの「標柱IDが無い場合文字色赤くする」
        /// </summary>
        private void SetUnknownStopNameStyle()
        {
            // In every grid, colors the stop name red in rows without a stop id and resets it in
            // the others, then refreshes the pickup and drop-off colors.
            foreach (DataGridView dgv in dgvs.Values)
            {
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    if (string.IsNullOrEmpty(row.Cells[COL_STOP_ID].Value.ToString()))
                    {
                        row.Cells[COL_STOP_NAME].Style.ForeColor = System.Drawing.Color.Red;
                        row.Cells[COL_STOP_NAME].Style.SelectionForeColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        row.Cells[COL_STOP_NAME].Style.ForeColor = System.Drawing.Color.Empty;
                        row.Cells[COL_STOP_NAME].Style.SelectionForeColor = System.Drawing.Color.Empty;
                    }
                }
            }
            SetPickupDropOffTypeStyle();
        }

        /// <summary>
        /// 乗降降車可否のスタイルの「乗車不可　降車不可で赤　乗車不可で黄 降車不可で緑」
        /// </summary>
        private void SetPickupDropOffTypeStyle()
        {
            // Sets trip cell backgrounds from their tags: the first color when both pickup and
            // drop-off are blocked, Gold when only pickup is blocked, and the last color when only
            // drop-off is blocked. Untagged cells are not touched.
            foreach (DataGridView dgv in dgvs.Values)
            {
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    foreach (DataGridViewTextBoxCell cell in row.Cells)
                    {
                        if (cell.Tag != null && cell.Tag.GetType() == typeof(PickupDropOffType))
                        {
                            // The color is reset first, so a cell whose tag has returned to
                            // regular loses its previous color.
                            cell.Style.BackColor = System.Drawing.Color.Empty;
                            PickupDropOffType pickupDropOffType = (PickupDropOffType)cell.Tag;
                            if (pickupDropOffType.pickupType == PickupType.NoPickup.GetValue() && pickupDropOffType.dropOffType == DropOffType.NoDropOff.GetValue())
                            {
                                cell.Style.BackColor = System.Drawing.Color.FromArgb(255, 124, 128);
                            }
                            else if (pickupDropOffType.pickupType == PickupType.NoPickup.GetValue())
                            {
                                cell.Style.BackColor = System.Drawing.Color.Gold;
                            }
                            else if (pickupDropOffType.dropOffType == DropOffType.NoDropOff.GetValue())
                            {
                                cell.Style.BackColor = System.Drawing.Color.FromArgb(204, 255, 204);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 便カラムの時刻形式をチェックして、形式不備を赤字に
        /// </summary>
        /// <returns>エラー有無</returns>
        private bool CheckScheduleTimeFormat()
        {
            // Checks every trip cell of every grid. Valid times are rewritten in normalized form
            // and invalid ones turn red; the first invalid cell is selected and scrolled into
            // view, and one message covers all of them.
            bool isOK = true;
            //時刻表の入力値チェック
            foreach (DataGridView dgv in dgvs.Values)
            {
                foreach (DataGridViewTextBoxColumn col in dgv.Columns)
                {
                    if (col.Name.StartsWith(COL_DGV_TRIPS_START_WITH))
                    {
                        foreach (DataGridViewRow row in dgv.Rows)
                        {
                            DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)row.Cells[col.Name];
                            // Colors are reset before the check, so cells fixed since the last run
                            // lose their red mark.
                            cell.Style.ForeColor = System.Drawing.Color.Empty;
                            if (cell.ColumnIndex >= 0 && cell.RowIndex >= 0)
                            {
                                string time = cell.Value?.ToString();
                                if (!string.IsNullOrEmpty(time))
                                {
                                    if (CheckTimeFormat(time, out string formatedTime))
                                    {
                                        cell.Value = formatedTime;
                                    }
                                    else
                                    {
                                        //赤字にして、一番始めはそのセルからスタートするようにスクロールさせる
                                        cell.Style.ForeColor = System.Drawing.Color.Red;
                                        // isOK is still true only for the first invalid cell
                                        // found, so only that cell is selected and scrolled to.
                                        if (isOK)
                                        {
                                            dgv.ClearSelection();
                                            cell.Selected = true;
                                            cell.DataGridView.FirstDisplayedScrollingColumnIndex = cell.ColumnIndex;
                                            cell.DataGridView.FirstDisplayedScrollingRowIndex = cell.RowIndex;
                                            isOK = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (!isOK)
            {
                ShowError("時時:分分(00:00～47:59)で入力してください。");
            }

            return isOK;
        }

        /// <summary>
        /// 経路確認ツール確認ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRouteViewer_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                Utils.StratUpRouteViewer();

                logger.Info("END");
            }
            catch (Win32Exception win32ex)
            {
                // Win32Exception must come before the general catch, since C# rejects a specific
                // catch placed after its base type; its ErrorCode is logged before the usual error
                // handling.
                logger.Info(string.Format("ErrorCode:{0}", win32ex.ErrorCode));
                logger.Error(win32ex);
                ShowError(win32ex.Message);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }

        }

        /// <summary>
        /// 経路編集画面の表示
        /// </summary>
        /// <param name="defaultRouteName">設定する経路名</param>
        /// <param name="route">設定結果</param>
        /// <param name="translations">設定結果</param>
        /// <returns></returns>
        private DialogResult ShowRouteEditForm(string defaultRouteName, out TRoutes route, out List<TTranslationsV3> translations)
        {
            // Opens the route registration dialog with the default name and the current direction.
            // On OK it returns the new route and one RouteLongName translation per language the
            // dialog returned, all keyed on the dialog's route id. On any other result, route
            // stays null and the list stays empty.
            route = null;
            translations = new List<TTranslationsV3>();
            RouteRegistForm form = new RouteRegistForm(TimetableId)
            {
                DefaultRouteName = defaultRouteName,
                directionId = direction
            };

            // The dialog's direction choice replaces direction below, so the trips saved
            // afterwards carry the direction chosen there.
            DialogResult result = form.ShowDialog();

            if (result == DialogResult.OK)
            {
                route = new TRoutes(
                    TimetableId,
                    form.RouteId,
                    AgencyId,
                    string.Empty,
                    form.RouteName,
                    "3",
                    form.RouteColor,
                    form.RouteTextColor,
                    form.JpParentRouteId,
                    null,
                    null
                );

                //新規経路作成時は経路編集画面で設定された方向区分を適用。
                direction = form.directionId;

                foreach (KeyValuePair<string, string> translation in form.Translations)
                {
                    translations.Add(new TTranslationsV3()
                    {
                        TimetableId = TimetableId,
                        TableName = TTranslationsAccess.TableName.Routes,
                        FieldName = TTranslationsAccess.FieldName.RouteLongName,
                        Language = translation.Key,
                        Translation = translation.Value,
                        RecordId = form.RouteId
                    });
                }

            }
            return result;
        }

        /// <summary>
        /// 停車パターン設定押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void btnPatternJpSetting_Click(object sender, EventArgs e)
        {
            // The pattern dialog starts blank when no pattern id exists yet; otherwise it starts
            // from tPatternJp as loaded or last edited.
            TripPatternForm form;
            //停車パターンが未設定
            if (string.IsNullOrEmpty(originJpPatternId) && string.IsNullOrEmpty(JpPatternId))
            {
                form = new TripPatternForm(tripHeadsign);
            }
            else
            {
                form = new TripPatternForm(tripHeadsign, tPatternJp);
            }

            // On OK, a new TPatternJp is built from the dialog's values with this timetable id.
            // JpPatternId, the label and the trip headsign follow it, and an empty id sets the
            // label back to 未設定. Nothing is saved until BtnRegist_Click.
            if (form.ShowDialog() == DialogResult.OK)
            {
                tPatternJp = new TPatternJp()
                {
                    TimetableId = TimetableId,
                    JpPatternId = form.tPatternJp.JpPatternId,
                    RouteUpdateDate = form.tPatternJp.RouteUpdateDate,
                    OriginStop = form.tPatternJp.OriginStop,
                    ViaStop = form.tPatternJp.ViaStop,
                    DestinationStop = form.tPatternJp.DestinationStop
                };
                JpPatternId = form.tPatternJp.JpPatternId;
                lblPatternJpId.Text = form.tPatternJp.JpPatternId;
                if (string.IsNullOrEmpty(JpPatternId))
                {
                    this.lblPatternJpId.Text = DIRECTION_NOT_SET;
                }
                tripHeadsign = form.tripHeadsign;
            }
        }

        /// <summary>
        /// Returns the first stored pattern row with this id in the timetable, or null when none
        /// matches; errors are logged and rethrown to the caller.
        /// </summary>
        private TPatternJp GetTPatternJp(decimal timetableId, string jpPatternId)
        {
            try
            {
                using (BaseConnection conn = new BaseConnection())
                {
                    TPatternJpAccess dao = new TPatternJpAccess(conn);

                    return dao.Select(timetableId.ToString(), jpPatternId).FirstOrDefault();

                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Takes the direction of the first trip stored for the route; a route with no trips makes
        /// First throw InvalidOperationException, which is logged and rethrown.
        /// </summary>
        private string GetDirectionId(decimal timetableId, string routeId)
        {
            try
            {
                using (BaseConnection conn = new BaseConnection())
                {
                    TTripsAccess dao = new TTripsAccess(conn);

                    //GTFSとしてDirectionIdはtripに登録するので路線から取得できるのはあくまで経路編集画面での編集直近の値なので、便から取得する
                    return dao.SelectForRouteId(timetableId.ToString(), routeId).First().DirectionId;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the headsign of the first stored trip of the route whose pattern id equals
        /// jpPatternId, with two nulls comparing equal under string ==, or an empty string when no
        /// trip matches.
        /// </summary>
        private string getTripHeadsign(decimal timetableId, string routeId, string jpPatternId)
        {
            using (BaseConnection conn = new BaseConnection())
            {
                TTripsAccess dao = new TTripsAccess(conn);

                foreach (TTrips row in dao.SelectForRouteId(timetableId.ToString(), routeId))
                {
                    if (row.JpPatternId == jpPatternId)
                    {
                        return row.TripHeadsign;
                    }
                }
            }

            return string.Empty;
        }
    }
}
