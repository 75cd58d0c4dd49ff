/*
 * Imports a stops CSV, picked through a file dialog, into the stops table of one timetable, along
 * with ja, ja-Hrkt and en name translations. The reference button fills the read-only path box.
 * The import button checks the extension, asks for confirmation, reads every record into
 * StopsCsvExportInfo objects by column position and validates each one. Any collected errors
 * cancel the write and are shown in GTFSFrm601. With no errors, EntityToDB writes all rows in one
 * transaction: it inserts or updates each stop or pole, creates missing parent stops and rewrites
 * translations through UpdateTranslations.
 */
using GTFSApp.Base;
using GTFSApp.Utility;
using log4net;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GTFSApp.DTO;
using GTFSApp.Utility;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;

namespace GTFSApp.Forms
{
    /// <summary>
    /// GTFSFrm620 停留所ファイル取込
    /// </summary>
    /// <seealso cref="GTFSApp.Base.BaseForm" />
    public partial class GTFSFrm620 : BaseForm
    {
        /// <summary>
        /// Timetable that every select and write targets; set once by the constructor, where it is
        /// 0 when no argument is passed.
        /// </summary>
        private readonly decimal timetableId;
        /// <summary>
        /// csv格納クラス名
        /// </summary>
        private const string ENTITY_REFERENCE = "GTFSApp.DTO.StopsCsvExportInfo";

        /// <summary>
        /// フォルダフィルタ(csv)
        /// </summary>
        private const string FOLDER_FILTER = "CSVファイル(*.csv)|*.csv";

        /// <summary>
        /// フォルダタイトル
        /// </summary>
        private const string FOLDER_TITLE = "開くcsvファイルを選択してください";

        /// <summary>
        /// 停留所
        /// </summary>
        private string TYPE_STOP { get => "1"; }

        /// <summary>
        /// 標柱
        /// </summary>
        private string TYPE_POLE { get => "0"; }

        /// <summary>
        /// 柱が存在しない場合の値
        /// </summary>
        private const string ZERO_PILLAR_ID = "1";

        /// <summary>
        /// ロガー
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GTFSFrm620(decimal timetableId = 0)
        {
            InitializeComponent();
            this.timetableId = timetableId;
            logger.Info($"パラメータ（timetableId:{timetableId}）");
        }

        /// <summary>
        /// キャンセルボタンクリックイベントです。
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Only sets the result; when the form was opened with ShowDialog this closes it
                // and reports Cancel to the caller without writing anything.
                DialogResult = DialogResult.Cancel;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 参照ボタンクリックです。
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void BtnReference_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                var path = GetCsvFilePath();
                // GetCsvFilePath returns an empty string when the dialog is cancelled, so a cancel
                // keeps the earlier path instead of clearing it. Because txtPath is read-only,
                // this handler is the only place the path is set.
                if (!string.IsNullOrEmpty(path))
                {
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
        /// ファイル参照
        /// </summary>
        private string GetCsvFilePath()
        {
            // Modal picker filtered to .csv files and starting in Const.INITIAL_DIR; the full path
            // is returned on OK and string.Empty on any other result.
            OpenFileDialog ofd = new OpenFileDialog();

            // [ファイルの種類] ボックスに表示される選択肢を設定する
            ofd.Filter = FOLDER_FILTER;
            // ダイアログのタイトルを設定する
            ofd.Title = FOLDER_TITLE;
            // ダイアログボックスを閉じる前に現在のディレクトリを復元するようにする
            ofd.RestoreDirectory = true;
            // 初期ディレクトリ
            ofd.InitialDirectory = Utility.Const.INITIAL_DIR;

            // ダイアログを表示する
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                return ofd.FileName;
            }
            return string.Empty;
        }

        /// <summary>
        /// データテーブル生成
        /// </summary>
        /// <returns>エラーメッセージ表示用テーブル</returns>
        private DataTable CreateDataTable()
        {
            // These column names must match the keys set in AddErrorMessage and the columns that
            // GTFSFrm601 shows.
            DataTable dt = new DataTable()
            {
                Columns =
                    {
                        "FileName",
                        "LineNo",
                        "Column",
                        "Message"
                    }
            };
            return dt;
        }

        /// <summary>
        /// 取込ボタンクリック
        /// </summary>
        /// <param name="sender">イベント</param>
        /// <param name="e">イベント引数</param>
        private void BtnImport_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Debug writing stays off for the whole import and is switched back on in the
                // finally block, so early returns and exceptions also restore it.
                Utils.IsWriteDebug = false;

                DataTable dt = CreateDataTable();

                // Also stops an import when no file has been chosen, because Path.GetExtension of
                // an empty path is empty. Lower-casing makes the test case-insensitive, so
                // "stops.CSV" passes.
                if (!string.Equals(".csv", Path.GetExtension(txtPath.Text).ToLower()))
                {
                    this.ShowError(string.Format("{0}を選択してください。", "csvファイル"));
                    return;
                }

                // 確認メッセージ
                if (ShowComfirm("取り込みを行います。" + Const.LF + "よろしいですか？")
                    == DialogResult.No)
                {
                    return;
                }

                logger.Info(txtPath.Text);

                // From here on every exit must close the progress display: the success branch, the
                // error-list branch and the catch block each call CloseProgress.
                this.OpenProgress();

                // 取込用の情報
                List<StopsCsvExportInfo> csvList = new List<StopsCsvExportInfo>();

                // CSVファイルから情報を取得
                List<string> cols = new List<string>() { "StopId", "PillarId", "StopCode", "StopName", "PillarName", "StopLat", "StopLon", "ShortName", "EnglishName", "KanaName" };
                // Values go to properties by their position in cols, not by header text, and the
                // first record is always skipped as the header whatever it contains. For example,
                // the third field of a data record goes to StopCode and the seventh to StopLon.
                var isHeader = true;
                using (TextFieldParser csvFile = new TextFieldParser(this.txtPath.Text, Encoding.GetEncoding("UTF-8")))
                {
                    // The record type is resolved by name at run time from ENTITY_REFERENCE; the
                    // later casts to StopsCsvExportInfo need that name to resolve to that class.
                    Type t = Type.GetType(ENTITY_REFERENCE);

                    csvFile.TextFieldType = FieldType.Delimited;
                    csvFile.SetDelimiters(",");

                    // Counts records read, with the header as 1, so the first data record is
                    // reported as 2 in error rows. The counter advances for every record, rejected
                    // ones included.
                    var index = 1;
                    while (!csvFile.EndOfData)
                    {
                        var record = Activator.CreateInstance(t);

                        var vals = csvFile.ReadFields();
                        // A record whose field count is not ten is reported once, with an empty
                        // column name, and is neither validated nor added to csvList. This check
                        // also runs on the header record.
                        if (vals.Length != cols.Count)
                        {
                            AddErrorMessage(dt, txtPath.Text, index.ToString(), "", "フォーマットが違います(カンマ数)");
                        }
                        else
                        {
                            for (int i = 0; i < vals.Length; i++)
                            {
                                var v = vals[i];
                                if (!isHeader)
                                {
                                    // Finds a property whose name matches the column exactly; a
                                    // column with no matching property is dropped without error.
                                    // The raw string from the file is stored as read.
                                    var pis = t.GetProperties().Where(p => string.Equals(p.Name, cols[i]))
                                                               .ToArray();
                                    if (pis.Length != 0)
                                    {
                                        pis[0].SetValue(record, v);
                                    }
                                }
                            }

                            // Records that fail validation are still added to csvList, but they
                            // are never written, because any row in dt skips EntityToDB entirely.
                            if (!isHeader)
                            {
                                IsRequiredData(txtPath.Text, index, record, dt);
                                csvList.Add((StopsCsvExportInfo)record);
                            }
                        }

                        // Cleared after the first record whatever its field count, so only that
                        // one record is ever skipped as a header.
                        isHeader = false;
                        index++;
                    }
                }

                // All or nothing: a single error anywhere in the file means no row reaches the
                // database.
                if (dt.Rows.Count == 0)
                {
                    // DB更新
                    EntityToDB(csvList, this.timetableId);

                    this.CloseProgress();
                    // 取り込みが正常に終了しました。
                    this.ShowInfo("取り込みが正常に終了しました。");
                    // Reports success to the caller and closes the modal form. On the error path
                    // DialogResult is left unset, so the form stays open for another attempt.
                    DialogResult = DialogResult.OK;
                }
                else if (dt.Rows.Count > 0)
                {
                    this.CloseProgress();
                    // エラー画面表示
                    new SQLiteSample.Forms.GTFSFrm601()
                    {
                        Result = dt
                    }.ShowDialog();
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // Exceptions from EntityToDB arrive here after its transaction has been rolled
                // back; the progress display is closed and the message shown, and the form stays
                // open.
                this.CloseProgress();
                this.ShowError(ex.Message);
            }
            finally
            {
                Utils.IsWriteDebug = true;
            }
        }

        /// <summary>
        /// 必須チェック
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="rowIdx">行インデックス</param>
        /// <param name="data">データ</param>
        /// <param name="dt">エラーメッセージ表示用テーブル</param>
        private void IsRequiredData(string fileName
                                  , int rowIdx
                                  , object data
                                  , DataTable dt)
        {
            // Each check runs on its own, so one record can add several rows. A record with
            // StopId, StopName and both coordinates empty gives four. PillarId, StopCode and the
            // name columns are not required.
            StopsCsvExportInfo entity = (StopsCsvExportInfo)data;

            // StopId
            if (string.IsNullOrEmpty(entity.StopId))
            {
                this.AddErrorMessage(dt
                                   , fileName
                                   , rowIdx.ToString()
                                   , StringUtils.ToSnakeCase(nameof(StopsCsvExportInfo.StopId)),
                                     "値を設定してください。");
            }

            // StopName
            if (string.IsNullOrEmpty(entity.StopName))
            {
                this.AddErrorMessage(dt
                                   , fileName
                                   , rowIdx.ToString()
                                   , StringUtils.ToSnakeCase(nameof(StopsCsvExportInfo.StopName)),
                                     "値を設定してください。");
            }

            // StopLat
            if (string.IsNullOrEmpty(entity.StopLat))
            {
                this.AddErrorMessage(dt
                                   , fileName
                                   , rowIdx.ToString()
                                   , StringUtils.ToSnakeCase(nameof(StopsCsvExportInfo.StopLat)),
                                     "値を設定してください。");
            }
            // The numeric check runs only on non-empty values, so an empty coordinate is reported
            // once and not twice. Parsing uses the current culture, the same way decimal.Parse
            // does in EntityToDB.
            if (!string.IsNullOrEmpty(entity.StopLat) && !decimal.TryParse(entity.StopLat, out decimal _))
            {
                this.AddErrorMessage(dt
                                   , fileName
                                   , rowIdx.ToString()
                                   , StringUtils.ToSnakeCase(nameof(StopsCsvExportInfo.StopLat)),
                                     "緯度は数値を入力してください。");
            }

            // StopLon
            if (string.IsNullOrEmpty(entity.StopLon))
            {
                this.AddErrorMessage(dt
                                   , fileName
                                   , rowIdx.ToString()
                                   , StringUtils.ToSnakeCase(nameof(StopsCsvExportInfo.StopLon)),
                                     "値を設定してください。");
            }
            if (!string.IsNullOrEmpty(entity.StopLon) && !decimal.TryParse(entity.StopLon, out decimal _))
            {
                this.AddErrorMessage(dt
                                   , fileName
                                   , rowIdx.ToString()
                                   , StringUtils.ToSnakeCase(nameof(StopsCsvExportInfo.StopLon)),
                                     "経度は数値を入力してください。");
            }
        }

        /// <summary>
        ///  エラーメッセージ表示用テーブルにメッセージを追加します。
        /// </summary>
        /// <param name="dt">テーブル</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="lineNo">行番号</param>
        /// <param name="column">カラム名</param>
        /// <param name="message">メッセージ</param>
        private void AddErrorMessage(DataTable dt
                                   , string fileName
                                   , string lineNo
                                   , string column
                                   , string message)
        {
            // Rows are appended in the order reported, so the error list follows file order and,
            // within a record, the order of the checks in IsRequiredData.
            DataRow row = dt.NewRow();
            row["FileName"] = fileName;
            row["LineNo"] = lineNo;
            row["Column"] = column;
            row["Message"] = message;
            dt.Rows.Add(row);
        }

        /// <summary>
        /// データベースに停留所データを取り込みます。
        /// </summary>
        /// <param name="entities">停留所データ</param>
        /// <param name="timetableId">時刻表Id</param>
        private void EntityToDB(List<StopsCsvExportInfo> entities, decimal timetableId)
        {
            logger.Info("START");

            // Every insert, update and translation change for the file goes through this
            // connection inside one transaction, so a failure on any row is undone by the rollback
            // below.
            using (BaseConnection conn = new BaseConnection())
            {
                var tran = conn.BeginTransaction();

                try
                {
                    TStopsAccess stopsAccess = new TStopsAccess(conn);
                    var stopList = entities.Cast<StopsCsvExportInfo>();
                    // Deferred LINQ query, evaluated again over the whole list each time Any is
                    // called in the parent check.
                    var haveParentStations = stopList.Where(stop => string.IsNullOrEmpty(stop.PillarId));
                    // StopIds of parents created during this run. This keeps two poles of the same
                    // stop from inserting the parent twice before the transaction commits. A
                    // parent is created only if no CSV stop row has that id, it was not created
                    // earlier in this run, and the timetable has no row with that id (isNotImported
                    // is true when the select returns nothing). The parent takes the name and
                    // coordinates of the first pole that triggers it.
                    var haveParentStationIds = new List<string>();

                    foreach (var stopCsv in stopList)
                    {
                        // A row with an empty PillarId becomes a stop (location type "1") stored
                        // under StopId with no stop code. Any other row is a pole ("0") stored
                        // under its PillarId.
                        string locationType = string.IsNullOrEmpty(stopCsv.PillarId) ? TYPE_STOP : TYPE_POLE;
                        string stopId = locationType == TYPE_STOP ? stopCsv.StopId : stopCsv.PillarId;
                        string stopCode = locationType == TYPE_STOP ? "" : stopCsv.StopCode;
                        // Example: StopId "100", PillarId "100_2", StopName "Ekimae" and
                        // PillarName "Ekimae 2" give a pole "100_2" named "Ekimae 2", with parent
                        // station "100" when newly inserted. If PillarId equals StopId, the pole
                        // keeps StopName and gets no parent station.
                        string stopName = locationType == TYPE_POLE && stopCsv.StopId != stopCsv.PillarId ? stopCsv.PillarName : stopCsv.StopName;

                        // A pole without a stop code is numbered as the count of poles of the same
                        // stop that already have a code, plus one. The number is written back into
                        // the row object, so later poles count it: three poles of stop "100" with
                        // blank codes get "1", "2" and "3" in file order.
                        if (locationType == TYPE_POLE && string.IsNullOrEmpty(stopCsv.StopCode))
                        {
                            // 画面表示停留所コード
                            stopCsv.StopCode = (entities.Where(p => string.Equals(p.StopId, stopCsv.StopId))
                                                        .Where(p => !string.IsNullOrEmpty(p.PillarId))
                                                        .Where(p => !string.IsNullOrEmpty(p.StopCode))
                                                        .Count() + 1).ToString();
                            stopCode = stopCsv.StopCode;
                        }

                        // An existing row with this id in the timetable is updated rather than
                        // duplicated. The update keeps that row's ZoneId, LocationType and
                        // ParentStation and replaces code, name and coordinates from the CSV.
                        var wkList = stopsAccess.Select(timetableId.ToString(), stopId);
                        if (wkList.Count() == 0)
                        {
                            // decimal.Parse does not fail on these coordinates here, because
                            // IsRequiredData reported every record whose coordinates did not
                            // parse, and any report stops the import.
                            TStops entity = new TStops()
                            {
                                TimetableId = timetableId,
                                StopId = stopId,
                                StopCode = stopCode,
                                StopName = stopName,
                                StopLat = decimal.Parse(stopCsv.StopLat),
                                StopLon = decimal.Parse(stopCsv.StopLon),
                                ZoneId = "",
                                LocationType = locationType,
                                ParentStation = locationType == TYPE_POLE && stopCsv.StopId != stopCsv.PillarId ? stopCsv.StopId : ""
                            };
                            // 登録処理
                            stopsAccess.Insert(entity);

                            // 停留所名英語・カナ（停留所統合対応）
                            UpdateTranslations(conn, timetableId, stopId, stopCsv);
                        }
                        else
                        {
                            // Translations are rewritten for updated stops too, so a re-import
                            // replaces names given by an earlier import.
                            TStops entity = new TStops()
                            {
                                TimetableId = timetableId,
                                StopId = stopId,
                                StopCode = stopCode,
                                StopName = stopName,
                                StopLat = decimal.Parse(stopCsv.StopLat),
                                StopLon = decimal.Parse(stopCsv.StopLon),
                                ZoneId = wkList[0].ZoneId,
                                LocationType = wkList[0].LocationType,
                                ParentStation = wkList[0].ParentStation
                            };
                            // 更新処理
                            stopsAccess.Update(entity);

                            // 停留所名英語・カナ（停留所統合対応）
                            UpdateTranslations(conn, timetableId, stopId, stopCsv);
                        }

                        // 親停留所も作る。
                        //　ただし重複がないように注意する。
                        if (locationType == TYPE_POLE && !string.IsNullOrEmpty(stopCsv.StopId))
                        {
                            // 親停留所Id
                            var parentStationId = stopCsv.StopId;

                            // CSVに親停留所の情報がないか
                            var isExists = haveParentStations.Any(parent => parent.StopId == parentStationId);
                            // 処理済みでないか
                            var isExported = haveParentStationIds.Contains(parentStationId);
                            // 他の時刻表でインポートされていないか
                            var isNotImported = stopsAccess.Select(timetableId.ToString(), parentStationId).Count == 0;
                            // 親停留所があるか
                            if (!isExists && !isExported && isNotImported)
                            {
                                // 親停留所を作る
                                TStops pStop = new TStops()
                                {
                                    TimetableId = timetableId,
                                    StopId = parentStationId,
                                    StopCode = "",
                                    StopName = stopCsv.StopName,
                                    StopLat = decimal.Parse(stopCsv.StopLat),
                                    StopLon = decimal.Parse(stopCsv.StopLon),
                                    ZoneId = "",
                                    LocationType = TYPE_STOP,
                                    ParentStation = ""
                                };
                                // 登録処理
                                stopsAccess.Insert(pStop);
                                // The parent's translations, written next, are built from the pole
                                // row, so they come from its StopName, ShortName, KanaName and
                                // EnglishName, not from PillarName.
                                haveParentStationIds.Add(stopCsv.StopId);

                                // 停留所名英語・カナ（停留所統合対応）
                                UpdateTranslations(conn, timetableId, parentStationId, stopCsv);
                            }
                        }
                    }

                    // Commit happens only after every row and every created parent has been
                    // written.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback undoes every row written so far. The exception then goes up to
                    // BtnImport_Click, which shows its message.
                    tran.Rollback();
                    logger.Error(ex);
                    throw ex;
                }
            }

            logger.Info("END");
        }

        /// <summary>
        /// 翻訳情報を作成します。
        /// </summary>
        /// <param name="conn">コネクション</param>
        /// <param name="timetableId">時刻表Id</param>
        /// <param name="stopId">停留所Id</param>
        /// <param name="stopCsv">停留所データ</param>
        private void UpdateTranslations(BaseConnection conn, decimal timetableId, string stopId, StopsCsvExportInfo stopCsv)
        {
            // Delete then insert: the stop_name translations for this id in the timetable are
            // removed before the new set is written, so importing the same file twice leaves one
            // set, not duplicates.
            TTranslationsAccess translationsAccess = new TTranslationsAccess(conn);

            // stop_idを持つ翻訳情報はタイプにかかわらず更新する。
            translationsAccess.Delete(timetableId, TTranslationsAccess.TableName.Stops, TTranslationsAccess.FieldName.StopName, stopId, null);

            foreach (var translation in CreateTranslations(stopCsv, stopId))
            {
                translationsAccess.Insert(translation);
            }
        }

        /// <summary>
        /// 翻訳情報作成
        /// </summary>
        /// <param name="stopCsv">停留所データ</param>
        /// <param name="stopId">停留所Id</param>
        /// <returns>翻訳情報</returns>
        private List<GTFSApp.DTO.Table.TTranslationsV3> CreateTranslations(StopsCsvExportInfo stopCsv, string stopId)
        {
            // Each name falls back when its column is empty. ja uses ShortName, else StopName.
            // ja-Hrkt uses KanaName, else a kana conversion of StopName. en uses EnglishName, else
            // an alphabet conversion of the kana name, which may itself be the converted one.
            var shortName = string.IsNullOrEmpty(stopCsv.ShortName) ? stopCsv.StopName : stopCsv.ShortName;
            var kanaName = string.IsNullOrEmpty(stopCsv.KanaName) ? StringUtils.GetConvertKana(stopCsv.StopName) : stopCsv.KanaName;
            var englishName = string.IsNullOrEmpty(stopCsv.EnglishName) ? StringUtils.GetConvertAlphabet(kanaName) : stopCsv.EnglishName;

            var translations = new List<TTranslationsV3>();
            var langs = new string[] { "ja", "ja-Hrkt", "en" };
            var names = new string[] { shortName, kanaName, englishName };

            // langs and names are parallel arrays; a language whose resolved name is empty
            // produces no row, so between zero and three translations are returned.
            for (int i = 0; i < langs.Length; i++)
            {
                // 空文字は処理をスキップ
                if (string.IsNullOrEmpty(names[i])) continue;
                // TimetableId comes from the form's field, not a parameter; EntityToDB is only
                // called with that same field, so the value matches the stop rows.
                translations.Add(new TTranslationsV3
                {
                    TimetableId = timetableId,
                    TableName = TTranslationsAccess.TableName.Stops,
                    FieldName = "stop_name",
                    Language = langs[i],
                    Translation = names[i],
                    RecordId = stopId
                });
            }

            return translations;
        }
    }
}
