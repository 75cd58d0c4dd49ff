/*
 * Runs the bus timetable print dialog. On load it reads the schedule rows for the given timetable
 * and route into PrintList, offers one pillar entry per stop behind a leading 'すべて' entry, and
 * offers hour ranges from 0 to 28. On print it asks for an .xlsx path, copies a template workbook
 * there and clones its first sheet once per pillar and service, or, for one pillar with all
 * routes, once per route and service. MakeBusScheduleForSheet expands each clone's '*' row into
 * one row per hour, with the minutes taken from GetScheduleForHour. PrintList is filled in
 * Initialize and read by the pillar combo and both sheet builders, so loading must succeed before
 * printing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DAO.Table;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using log4net;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.IO.Compression;
using System.Reflection;

namespace GTFSApp.Forms
{
    /// <summary>
    /// バス時刻表印刷クラスです
    /// </summary>
    public partial class GTFSFrm300: BaseForm
    {
        /// <summary>
        /// logger
        /// </summary>
        private readonly ILog logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 標柱時刻表ID
        /// </summary>
        public decimal TimetableId { get; private set; }

        /// <summary>
        /// 経路ID
        /// </summary>
        public string RouteId { get; private set; }

        /// <summary>
        /// 印刷リスト
        /// </summary>
        private List<SchedulePrint> PrintList { get; set; }

        /// <summary> 
        /// コンストラクタ
        /// </summary>
        public GTFSFrm300(decimal timetableId, string routeId)
        {
            InitializeComponent();
            // TimetableId and RouteId feed Initialize's query, the suggested file name and the
            // all-routes lookup in MakeBusSchedule.
            TimetableId = timetableId;
            RouteId = routeId;
            logger.Info(string.Format("パラメータ（TimetableId:{0}, RouteId:{1}）",
                TimetableId, RouteId));
        }

        /// <summary> 
        /// 画面ロード
        /// </summary>
        private void GTFSFrm300_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Any exception from this check or from Initialize skips the rest of loading and
                // is logged and shown by the catch below.
                Utils.IsActivated();
                Initialize();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary> 
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            // The connection is held only while PrintList is read; the combos are bound from the
            // in-memory list.
            using (BaseConnection baseCon = new BaseConnection())
            {
                GTFSAccess300 access = new GTFSAccess300(baseCon);
                PrintList = access.GetSchedulePrint(TimetableId.ToString(), RouteId);

                // 標柱のコンボボックス設定
                PrintList.Insert(0, new SchedulePrint() {PillarId="", PillarName="すべて"});
                // GroupBy keeps groups in first-appearance order and First() takes one row per
                // PillarId, so each pillar is shown once and the inserted empty-id row comes
                // first; that row also stays in PrintList.
                BindingList<SchedulePrint> pillarList =
                    new BindingList<SchedulePrint>(PrintList.GroupBy(s => s.PillarId).Select(g => g.First()).ToList());
                this.cmbPillar.DataSource = pillarList;
                this.cmbPillar.DisplayMember = "PillarName";
                this.cmbPillar.ValueMember = "PillarId";

                // 開始時刻のコンボボックス設定
                this.cmbStartTime.DataSource = CreateTimesDataSource();
                // Each time combo calls CreateTimesDataSource for its own list, because two
                // controls bound to one list share the form's currency manager and would always
                // show the same hour.
                this.cmbStartTime.DisplayMember = "DisplayValue";
                this.cmbStartTime.ValueMember = "InnerValue";

                // 終了時刻のコンボボックス設定
                this.cmbEndTime.DataSource = CreateTimesDataSource();
                this.cmbEndTime.DisplayMember = "DisplayValue";
                this.cmbEndTime.ValueMember = "InnerValue";

                // 時刻のデフォルト値（開始時刻：午前４時、終了時刻：翌日４時）
                this.cmbStartTime.SelectedValue = "4";
                // Values are InnerValue strings, so "28" selects the last item, 28時, the 4 o'clock
                // of the next day.
                this.cmbEndTime.SelectedValue = "28";

                //経路ラジオボタンの初期値
                this.rdoSelectRoute.Checked = true;
                // The first pillar entry is the empty-id 'すべて' row, where the route choice does
                // not apply, so the panel starts disabled with select-route checked.
                this.pnlRouteRdo.Enabled = false;
            }
        }

        /// <summary> 
        /// 印刷ボタンクリック
        /// </summary>
        private void BtnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // An empty value means the 'すべて' entry is selected.
                string pillarId = this.cmbPillar.SelectedValue.ToString();

                // 標柱が全部の場合、ここで、ExcelのシートNAMEを設定しておく。
                string sheetName = pillarId + "_" + cmbPillar.Text; 
                // With all pillars chosen, RouteId replaces the empty id in the suggested name;
                // for example, route R1 gives "R1_すべて".
                if ((string.IsNullOrEmpty(pillarId)))
                {
                    sheetName = RouteId + "_" + cmbPillar.Text;
                }
                // 保存先を選択
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = FOLDER_FILTER;
                sfd.Title = FOLDER_TITLE;
                sfd.FileName = sheetName + ".xlsx";
                // ダイアログを表示する
                sfd.RestoreDirectory = true;
                if (sfd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The dialog filter does not stop a typed name with another extension, so the
                // extension is checked again, ignoring case: "a.XLSX" passes and "a.xls" is
                // rejected.
                if (!string.Equals(".xlsx",
                    Path.GetExtension(sfd.FileName).ToLower()))
                {
                    ShowError(string.Format("{0}を選択してください。",
                        "xlsxファイル"));
                    return;
                }

                // 時刻
                int startTime = int.Parse(cmbStartTime.SelectedValue.ToString());
                // Both values are the 0–28 InnerValue strings. An end before the start is not
                // rejected here; MakeBusScheduleForSheet then prints one hour row.
                int endTime = int.Parse(cmbEndTime.SelectedValue.ToString());


                // バス時刻表作成
                if (MakeBusSchedule(sfd.FileName, pillarId, startTime, endTime))
                {
                    ShowInfo("印刷が完了しました。");
                    // Setting DialogResult closes a modally shown form. A false result, such as a
                    // locked output file, leaves the form open.
                    DialogResult = DialogResult.OK;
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
        /// キャンセルボタンクリック
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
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
        /// 時刻コンボデータソース取得
        /// </summary>
        /// <returns>時刻コンボデータソース</returns>
        private BindingList<ComboBoxItem> CreateTimesDataSource() 
        {
            List<ComboBoxItem> dataSource = new List<ComboBoxItem>();
            // Hours 0 to 28 inclusive give 29 items. Hour 26 is shown as "26時" and has InnerValue
            // "26".
            for ( int i = 0; i <= 28; i++)
            {
                dataSource.Add(new ComboBoxItem()
                {
                    DisplayValue = string.Format("{0:00}時", i),
                    InnerValue = i.ToString()
                });
            }
            return new BindingList<ComboBoxItem>(dataSource);
        }

        /// <summary>
        /// バス時刻表作成
        /// </summary>
        public bool MakeBusSchedule(string newFile, String pillarId, int startTime, int endTime)
        {
            // 処理済みExcelファイル名変更（記号処理）
            var fileName = ExcelUtils.ReplaceBookName(Path.GetFileName(newFile));           
            // Only the file name goes through ReplaceBookName; the chosen folder is kept, so the
            // written name can differ from the typed one.
            newFile = Path.Combine(Path.GetDirectoryName(newFile), fileName);

            // 保存先にバス時刻作表Excelが存在している場合
            if (File.Exists(newFile))
            {
                try
                {

                    // Deleting first lets File.Copy below create the file. If the delete throws,
                    // for example because the file is open, nothing is written and false is
                    // returned to BtnPrint_Click.
                    File.Delete(newFile);

                 }
                catch (Exception)
                {
                    ShowError(string.Format("{0}ファイルは\n使用されているため上書きできません。", newFile));
                    return false;
                }
            }


            // バス時刻表作成
            File.Copy("Template\\BusScheduleTemplate.xlsx", newFile);
            // The template path is relative to the working directory; the copy is opened here and
            // later written back to the same path.
            XSSFWorkbook book = (XSSFWorkbook)WorkbookFactory.Create(newFile);

            // ReadMeシートのIndex
            int readmeSheetIndex = book.GetSheetIndex("ReadMe");
            // READMEシートを削除
            if (readmeSheetIndex > -1)
            {
                // Once ReadMe is removed, sheet 0 is the template sheet that every clone is taken
                // from and that is removed before saving.
                book.RemoveSheetAt(readmeSheetIndex);
            }

            // 標柱が全部の場合
            if (string.IsNullOrEmpty(pillarId))
            {
                // Rows with an empty PillarId, such as the inserted 'すべて' row, are skipped. Each
                // remaining pillar gets one sheet per ServiceId, in ascending ServiceId order.
                foreach (var pillarGroup in PrintList.Where(
                    s => !string.IsNullOrEmpty(s.PillarId)).GroupBy(s => s.PillarId))
                {
                    foreach (var serviceGroup in pillarGroup.GroupBy(s => s.ServiceId).OrderBy(o => o.Key))
                    {


                        // シートをコピー
                        book.CloneSheet(0, pillarGroup.Key);
                        // CloneSheet appends, so the new sheet is at book.Count - 1. Its temporary
                        // name, the pillar id, is replaced in MakeBusScheduleForSheet before the
                        // next clone of the same pillar.
                        MakeBusScheduleForSheet(book, book.Count - 1, pillarGroup.Key, serviceGroup.Key, startTime, endTime);
                    }
                }
            }
            // 標柱が全部じゃない場合
            else
            {
                // With one pillar chosen, select-route works on PrintList, the route this form was
                // opened for, while all-routes reads every route of the timetable from the
                // database.
                if (rdoSelectRoute.Checked)
                {
                        foreach (var serviceGroup in PrintList.GroupBy(s => s.ServiceId).OrderBy(o => o.Key))
                        {
                            // A sheet is made only for services that have rows at the chosen
                            // pillar.
                            var countList = PrintList.Where(w => w.PillarId.Equals(pillarId) && w.ServiceId.Equals(serviceGroup.Key)).Count();
                            if (countList != 0)
                            {
                                book.CloneSheet(0, serviceGroup.Key);
                                MakeBusScheduleForSheet(book, book.Count - 1, pillarId, serviceGroup.Key, startTime, endTime);
                            }
                        }
                }
                else if (rdoAllRoute.Checked)
                {
                        using (BaseConnection baseCon = new BaseConnection())
                        {
                            TRoutesAccess trouteAccess = new TRoutesAccess(baseCon);

                            // Each route's rows are fetched on the same connection. The route's
                            // long name and list are passed on, so the sheet is built from that
                            // route's rows and its name carries the route name.
                            foreach (TRoutes route in trouteAccess.Select(TimetableId.ToString(), null, null))
                            {

                                GTFSAccess300 access = new GTFSAccess300(baseCon);
                                List<SchedulePrint> list = access.GetSchedulePrint(TimetableId.ToString(), route.RouteId);
                                // Routes that never stop at the chosen pillar add no sheets.
                                var countList = list.Where(w => w.PillarId.Equals(pillarId)).Count();
                                if (countList != 0)
                                {
                                    foreach (var serviceGroup in list.GroupBy(s => s.ServiceId).OrderBy(o => o.Key))
                                    {
                                        var countList2 = list.Where(w => w.PillarId.Equals(pillarId) && w.ServiceId.Equals(serviceGroup.Key)).Count();
                                        if (countList2 != 0)
                                        {
                                            book.CloneSheet(0, serviceGroup.Key);
                                            MakeBusScheduleForSheet(book, book.Count - 1, pillarId, serviceGroup.Key, startTime, endTime, route.RouteLongName, list);
                                        }
                                    }
                                }
                            }
                        }
                }

            }

            // デモシートを削除
            book.RemoveSheetAt(0);
            // FileMode.Create truncates the copied template file, so the saved file holds only the
            // workbook built here.
            using (FileStream stream = new FileStream(newFile, FileMode.Create))
            {
                book.Write(stream);
            }
                   
            return true;
        }

        /// <summary>
        /// 時刻表をセット
        /// </summary>
        private ScheduleForHour GetScheduleForHour(int hour, List<SchedulePrint> list)
        {
            List<string> minutes = new List<string>();

            // 2時は26時扱いにする
            var hh = 0;
            // Hours 24–28 are matched against the clock hour minus 24. For example, hour 26
            // selects times starting "02" but is labelled "26".
            if (hour < 24)
            {
                hh = hour;
            }
            else
            {
                hh = hour - 24;
            }
            foreach (SchedulePrint item in list.Where(s => s.ArrivalTime.StartsWith(string.Format("{0:00}", hh)))) 
            {
                // ArrivalTime is read as HH:MM..., so characters 3–4 are the minutes: "06:45:00"
                // gives "45". Minutes keep the order of the list.
                minutes.Add(item.ArrivalTime.Substring(3, 2));
            }

            var result = new ScheduleForHour();
            result.Time = string.Format("{0:00}", hour);
            // An hour with no departures gets a single space rather than an empty string.
            result.Minutes = (minutes.Count > 0) ? string.Join(" ", minutes) : " ";
            return result;
        }

        /// <summary>
        /// バス時刻表のシート作成
        /// </summary>
        private void MakeBusScheduleForSheet(XSSFWorkbook book, int sheetIndex,
            String pillarId, String serviceId, int startTime, int endTime, String routeName = null, List<SchedulePrint> listOfRoute = null)
        {
            // 経路名が指定されていない場合は印刷リスト、指定されている場合は経路ごとのリストを使用する。
            List<SchedulePrint> list = string.IsNullOrEmpty(routeName) ? PrintList : listOfRoute;
                                                
            // Callers only pass pillar and service pairs that have rows in this list, so printDTO
            // below is never null.
            List<SchedulePrint> data = list.Where(
                s => string.Equals(s.PillarId, pillarId) && string.Equals(s.ServiceId, serviceId)).ToList();
            // The end stop comes from the whole list, not just this pillar. Rows with an empty
            // StopSequence are skipped and the rest are compared as integers, so "10" beats "9".
            // The end stop is stored on printDTO for the header cells.
            var printDTO = data.FirstOrDefault();


            // 終点バス停
            printDTO.StopNameEndPoint = list.Where(p=>!string.IsNullOrEmpty(p.StopSequence)).OrderByDescending(
                p => int.Parse(p.StopSequence)).First().StopName;

            // シート名の作成
            string sheetName = string.IsNullOrEmpty(routeName) ? printDTO.PillarName + "_"  + serviceId :
                routeName + "_" + printDTO.PillarName + "_" + serviceId;

            // 処理済みシート名の変更（記号処理）
            book.SetSheetName(sheetIndex, ExcelUtils.ReplaceSheetName(sheetName));


            // The sheet has been renamed to pillar name and service id, prefixed by the route name
            // in the all-routes case, and passed through ReplaceSheetName.
            XSSFSheet sheet = (XSSFSheet)book[sheetIndex];
               
            // 後ろから繰り返す
            for (int rowIndex = sheet.LastRowNum; rowIndex >= 0; rowIndex--)
            {
                // Rows are walked bottom-up, so rows inserted below a '*' row are never visited
                // again and the rows still to visit keep their indexes.
                var row = (XSSFRow)sheet.GetRow(rowIndex);
                if (row == null)
                {
                    continue;
                }

                var cells = row.Where(c => ExcelUtils.IsMappingCell(c));

                // A '*' in the first cell marks the hour row to expand. Other rows only get their
                // mapping cells filled from printDTO.
                if (string.Equals(ExcelUtils.GetCellValueString(row.Cells[0]), "*"))
                {
                    var hour = endTime;
                    // Each pass shifts the rows from rowIndex down by one, copies the template
                    // back into rowIndex and fills the shifted copy with this hour. Smaller hours
                    // land above, so the result ascends. With start 5 and end 7, the passes fill 7
                    // and then 6, and the original row gets 5. If end is not after start, the loop
                    // does not run.
                    for (; hour > startTime; hour--)
                    {
                        // 行＋１以降を１行下へ移動
                        sheet.ShiftRows(rowIndex, sheet.LastRowNum, 1);
                        // 行をコピー
                        sheet.CopyRow(rowIndex + 1, rowIndex);

                        var next = (XSSFRow)sheet.GetRow(rowIndex + 1);
                        next.Cells[0].SetCellValue(string.Empty);
                        // An hour from 24 up is left blank when hour - 24 is at or after the
                        // start, because that clock hour has its own row. With start 0 and end 28,
                        // rows 24–28 are blank. With start 4, rows 24–27 list the 00–03 departures
                        // and row 28 is blank.
                        ExcelUtils.SetMappingDataForRow(next.Cells, GetScheduleForHour(hour,
                            (hour >= 24 && hour - 24 >= startTime) ? new List<SchedulePrint>() : data));
                    }

                    // The original '*' row, back at rowIndex, loses its marker and takes the hour
                    // the loop stopped at: startTime, or endTime when the range is empty.
                    row = (XSSFRow)sheet.GetRow(rowIndex);
                    row.Cells[0].SetCellValue(string.Empty);
                    ExcelUtils.SetMappingDataForRow(row.Cells, GetScheduleForHour(hour, data));
                }
                else
                {
                    // Only this row's mapping cells are passed here; the hour rows above pass
                    // their whole cell list.
                    ExcelUtils.SetMappingDataForRow(cells, printDTO);
                }
            }
        }

        /// <summary>
        /// 標柱が「すべて」設定場合、ラジオボタンが非活性となる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbPillar_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty value is the 'すべて' entry. The route choice is reset to select-route and
            // locked, because MakeBusSchedule ignores the radios when no single pillar is chosen.
            if (String.IsNullOrEmpty(this.cmbPillar.SelectedValue.ToString()))
            {
                this.rdoSelectRoute.Checked = true;
                this.pnlRouteRdo.Enabled = false;
            }
            else
            {
                this.pnlRouteRdo.Enabled = true;
            }

        }
    }
}
