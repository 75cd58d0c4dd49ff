/*
 * Loads a folder of GTFS text files into lists of DTO objects and records validation problems
 * instead of throwing on bad data. ImportAsync first checks that the required files exist. For
 * each .txt file whose name resolves to a DTO type, it parses the file on a pool thread. ParseFile
 * maps header columns to properties by snake-case name, and IsRequiredData routes each row to a
 * per-type field check. Rows that add errors are dropped. Afterwards CheckDuplicate scans the kept
 * entities for repeated IDs. All checks append to the shared ErrorLogs list, and the import
 * reports success only when that list stays empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using GTFSApp.DTO.GTFS;
using log4net;
using Microsoft.VisualBasic.FileIO;

namespace GTFSApp.Utility
{
    /// <summary>
    /// An instance keeps the results of one import, so a second ImportAsync call on the same object
    /// would hit keys already present in ImportedGTFS. The two static helpers read agency.txt
    /// directly and need no instance.
    /// </summary>
    public class GTFSImporter
    {

        /// <summary>
        /// Uses log4net with a logger named after this class; only the file path of each scanned
        /// file is logged.
        /// </summary>
        private readonly ILog logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only files that match this pattern in the top level of the folder are considered;
        /// subfolders are not searched.
        /// </summary>
        private const string TXT_SEARCH_PATTERN = "*.txt";

        /// <summary>
        /// The placeholder receives the converted file name, so a DTO class must live in this
        /// namespace and be named exactly as the converted file name for its file to be imported.
        /// </summary>
        private const string GTFS_ENTITY_REFERENCE = "GTFSApp.DTO.GTFS.{0}";

        /// <summary>
        /// Root folder scanned by ImportAsync; it is set once by the constructor.
        /// </summary>
        public string FolderPath { get; protected set; }


        /// <summary>
        /// Shared sink for every file-level, row-level and duplicate error; ImportAsync and
        /// ExistsRequiredFiles both judge success by whether this list is empty.
        /// </summary>
        public List<GTFSImporter.ErrorMessage> ErrorLogs { get; protected set; } = new List<ErrorMessage>();
        /// <summary>
        /// Keyed by the DTO type's simple name (for translations this includes the V2 or V3
        /// suffix), which is why the duplicate checks can look lists up with nameof(Type).
        /// </summary>
        public Dictionary<string, List<object>> ImportedGTFS { get; protected set; } = new Dictionary<string, List<object>>();



        /// <summary>
        /// Only stores the path; no file access happens until ImportAsync.
        /// </summary>
        public GTFSImporter(string folderPath)
        {
            FolderPath = folderPath;
        }

        /// <summary>
        /// agency_txtから事業者ID取得
        /// </summary>
        public static string ReadAgencyId(string folderPath)
        {
            // SingleOrDefault returns null when no file name ends with the agency file name, and
            // throws if more than one file matches that ending.
            var path = Directory.GetFiles(folderPath, TXT_SEARCH_PATTERN).SingleOrDefault(p => p.EndsWith(GTFSEnums.GTFSFile.Agency.GetDescription()));
            if (path == null)
            {
                return null;
            }

            // Fields are split on commas, and TextFieldParser handles quoted fields, so a quoted
            // value that contains a comma stays one field.
            using (var parser = new TextFieldParser(path, System.Text.Encoding.UTF8))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");



                // Only the header and the first data row are read, so in a file with several
                // agencies, later agency rows are ignored here.
                var header = parser.ReadFields();
                var row = parser.ReadFields();

                // The header is matched exactly, so a column named "Agency_ID" or padded with
                // spaces gives -1.
                var idx = Array.IndexOf(header, "agency_id");

                // Returns null both when the column is absent (idx -1) and when the first data row
                // is shorter than the header position, e.g. agency_id at index 3 but only 3
                // fields.
                if (0 <= idx && idx < row.Length)
                {
                    return row[idx];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// agency_txtから事業者ID(複数事業者)取得
        /// </summary>
        public static List<string> ReadAgencyIds(string folderPath)
        {
            // Same lookup as ReadAgencyId, so a missing agency file returns null rather than an
            // empty list.
            var path = Directory.GetFiles(folderPath, TXT_SEARCH_PATTERN).SingleOrDefault(p => p.EndsWith(GTFSEnums.GTFSFile.Agency.GetDescription()));
            if (path == null)
            {
                return null;
            }

            var agencyIds = new List<string>();
            using (var parser = new TextFieldParser(path, System.Text.Encoding.UTF8))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");



                // The header decides the column index once; every data row is read by that same
                // position.
                var header = parser.ReadFields();
                var idx = Array.IndexOf(header, "agency_id");

                // A file with only a header returns an empty list.
                while (!parser.EndOfData)
                {
                    var row = parser.ReadFields();
                    // There is no range check here, so an absent agency_id column (idx -1) or a
                    // short row raises IndexOutOfRangeException instead of returning null.
                    agencyIds.Add(row[idx]);
                }

            }

            // Values keep file order and may contain duplicates or empty strings; nothing is
            // validated.
            return agencyIds;
        }


        /// <summary>
        /// GTFSインポート
        /// </summary>
        public async Task<bool> ImportAsync(IProgress<GTFSImporter.ProgressReport> progress)
        {
            // The full paths are used both for the existence check and for the parse loop.
            var paths = Directory.GetFiles(FolderPath, TXT_SEARCH_PATTERN);

            // Missing required files stop the import before any parsing, and the reasons are
            // already in ErrorLogs.
            if (!this.ExistsRequiredFiles(paths))
            {
                return false;
            }


            foreach (var file in paths)
            {
                logger.Info("file: " + file);

                // The dictionary key and the type name both come from this value, so it has to
                // equal the DTO class name (for example nameof(Trips)) for the later duplicate
                // lookups to find it.
                var shortName = StringUtils.ToUpperCamelCase(Path.GetFileNameWithoutExtension(file));




                // For example, a short name of Trips gives "GTFSApp.DTO.GTFS.Trips".
                var name = string.Format(GTFS_ENTITY_REFERENCE, shortName);

                // The translations file has two column layouts with different DTOs, so the header
                // picks the V2 or V3 class and the key gets the same suffix.
                if (shortName == "Translations")
                {
                    // The file is opened once here only to read its first line, then again by
                    // ParseFile.
                    GTFSVersion version = DetectGTFSVersion(file);
                    if (version == GTFSVersion.V2)
                    {
                        name += GTFSVersion.V2.ToString();
                        shortName += GTFSVersion.V2.ToString();
                    }
                    else
                    {
                        name += GTFSVersion.V3.ToString();
                        shortName += GTFSVersion.V3.ToString();
                    }
                }


                // A name without an assembly is resolved in the calling assembly and the core
                // library, so the DTO types must be in this assembly. Files with no matching type
                // give null and are skipped without any error.
                Type t = Type.GetType(name);

                if (t != null)
                {
                    // Percent is always 0; the report only tells the listener which file is being
                    // parsed.
                    progress.Report(new ProgressReport() { Percent = 0, Description = Path.GetFileName(file) });
                    // Parsing runs on a pool thread, but the await finishes before the next file
                    // starts, so only one ParseFile appends to ErrorLogs at a time.
                    var loadDatas = await Task.Run(() => ParseFile(t, file));
                    // Dictionary.Add throws ArgumentException if the key already exists.
                    this.ImportedGTFS.Add(shortName, loadDatas);
                }
            }


            // Runs only after every file is loaded, because the duplicate checks read the lists by
            // key.
            CheckDuplicate(this.ImportedGTFS);



            // This counts row-level errors from ParseFile and duplicate errors alike, so any
            // dropped row makes the import report failure even though the other data stays in
            // ImportedGTFS.
            return this.ErrorLogs.Count == 0;
        }


        /// <summary>
        /// 1ファイル目の文字列判定
        /// trans_id: GTFS2.0系
        /// not trans_id: GTFS3.0系
        /// </summary>
        private GTFSVersion DetectGTFSVersion(string file)
        {
            // ReadLines reads lazily, so only the header line is read before the file closes. An
            // empty file gives null, and the Contains call below then throws
            // NullReferenceException.
            var firstLine = File.ReadLines(file).FirstOrDefault();

            // This is a substring test on the raw header, so "trans_id,lang,translation" selects
            // V2, and a header without that text, such as
            // "table_name,field_name,language,translation", selects V3.
            if (firstLine.Contains("trans_id"))
            {
                return GTFSVersion.V2;
            }
            else
            {
                return GTFSVersion.V3;
            }
        }


        /// <summary>
        /// ファイル解析
        /// </summary>
        private List<object> ParseFile(Type t, string file)
        {
            var ret = new List<object>();
            bool isFirstLine = true;

            // Opens its own parser per file, so calls for different files share no parser state.
            using (var parser = new TextFieldParser(file, System.Text.Encoding.UTF8))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");

                // Filled from the header row and reused for every data row; only properties whose
                // snake-case name appears in the header get an entry.
                var columnIndexes = new Dictionary<PropertyInfo, int>();

                // 追加(errorメッセージ用)
                var lineNo = 1;
                while (!parser.EndOfData)
                {
                    // A fresh instance is made on every pass, including the header pass where it
                    // is discarded. Properties with no matching column keep their default value,
                    // null for strings, which the required-field checks then report as empty.
                    object dto = Activator.CreateInstance(t);

                    var row = parser.ReadFields();

                    // The first record is always treated as the header; a file with no header row
                    // would lose its first data row.
                    if (isFirstLine)
                    {
                        //TypeのPropertyInfoを取得
                        foreach (PropertyInfo pi in t.GetProperties())
                        {
                            //変数名からtxtのカラムを検索する
                            var idx = Array.IndexOf(row, StringUtils.ToSnakeCase(pi.Name));
                            // Columns that have no matching property are ignored, and the lookup
                            // is case-sensitive.
                            if (0 <= idx)
                            {
                                columnIndexes[pi] = idx;
                            }
                        }
                        // Set after the header has been read so that every later record is parsed
                        // as data.
                        isFirstLine = false;
                    }

                    else
                    {
                        // インスタンスのプロパティに値を設定
                        foreach (PropertyInfo pi in columnIndexes.Keys)
                        {
                            // Values are assigned as strings, so mapped DTO properties must be
                            // string-typed. A data row with fewer fields than a mapped index
                            // raises IndexOutOfRangeException, which ends the whole import.
                            pi.SetValue(dto, row[columnIndexes[pi]]);
                        }



                        // The full file path is passed as the error's file name, unlike the
                        // duplicate checks, which use the type name. A row is kept only if its
                        // checks added no error.
                        if (this.IsRequiredData(file, lineNo, dto))
                        {
                            ret.Add(dto);
                        }
                    }

                    // Increments for header and data alike, so the count tracks record position in
                    // the file.
                    lineNo++;
                }
            }
            return ret;
        }

        #region "エラーチェック"

        /// <summary>
        /// 必須項目存在チェック
        /// </summary>
        private bool ExistsRequiredFiles(string[] paths)
        {
            // These names are compared to file names exactly, so every one must be present;
            // calendar files are handled separately below because either one is enough.
            var requiredFiles = new string[]
            {
                GTFSEnums.GTFSFile.Agency.GetDescription(),
                GTFSEnums.GTFSFile.Stops.GetDescription(),
                GTFSEnums.GTFSFile.Routes.GetDescription(),
                GTFSEnums.GTFSFile.Trips.GetDescription(),
                GTFSEnums.GTFSFile.StopTimes.GetDescription(),
                GTFSEnums.GTFSFile.FeedInfo.GetDescription(),
                GTFSEnums.GTFSFile.Translations.GetDescription(),
            };

            foreach (var requiredFile in requiredFiles)
            {
                // string.Equals is ordinal and case-sensitive, so "Stops.txt" does not satisfy
                // "stops.txt".
                if (!paths.Any(p => string.Equals(Path.GetFileName(p), requiredFile)))
                {
                    // File-level errors use "-" for file, line and column because no row is
                    // involved.
                    AddErrorMessage("-", "-", "-", $"{requiredFile}が存在しません。");
                }
            }

            // Only one combined error is added when neither calendar file exists; having both is
            // accepted.
            if (paths.Count(p => string.Equals(Path.GetFileName(p), GTFSEnums.GTFSFile.Calendar.GetDescription()) || string.Equals(Path.GetFileName(p), GTFSEnums.GTFSFile.CalendarDates.GetDescription())) == 0)
            {
                AddErrorMessage("-", "-", "-", "calendar.txt、calendar_dates.txtのいずれかのファイルが存在しません。");
            }


            // This reads the whole ErrorLogs list, so errors already recorded earlier on the same
            // instance also make this return false.
            return this.ErrorLogs.Count == 0;
        }

        /// <summary>
        /// 重複チェック
        /// </summary>
        private void CheckDuplicate(Dictionary<string, List<object>> gtfs)
        {
            // 必須ファイルの重複チェック
            if (gtfs.ContainsKey(nameof(Calendar)))
            {
                // Calendar is optional because calendar_dates.txt can stand in for it, so its
                // check is guarded. Routes, Stops and Trips come from required files and are read
                // unguarded, so a missing key throws KeyNotFoundException.
                this.CheckCalendarDuplicate(gtfs);
            }
            this.CheckRoutesDuplicate(gtfs);
            this.CheckStopsDuplicate(gtfs);
            this.CheckTripsDuplicate(gtfs);

            // オプションファイルの重複チェック
            if (gtfs.ContainsKey(nameof(FareAttributes)))
            {
                // Optional files are checked only when they were imported under the matching type
                // name.
                CheckFareAttributesDuplicate(gtfs);
            }
            if (gtfs.ContainsKey(nameof(Shapes)))
            {
                CheckShapesDuplicate(gtfs);
            }
            if (gtfs.ContainsKey(nameof(PatternJp)))
            {
                CheckPatternJpDuplicate(gtfs);
            }
        }

        /// <summary>
        /// Reports each repeated AgencyId after its first occurrence; three rows with the same ID
        /// give two errors.
        /// </summary>
        private void CheckAgencyDuplicate(Dictionary<string, List<object>> gtfs)
        {
            var duplicateCheck = new List<string>();
            // Counts kept entities from 1, so the number is the position in the imported list, not
            // the file line: after a header and one dropped row, the third data row is reported as
            // 1.
            var lineNo = 1;
            foreach (Agency dto in gtfs[nameof(Agency)])
            {
                if (duplicateCheck.Contains(dto.AgencyId))
                {
                    this.AddErrorMessage(nameof(Agency), lineNo.ToString(), StringUtils.ToSnakeCase(nameof(Agency.AgencyId)), $"事業者間でIDが重複しています。");
                }
                duplicateCheck.Add(dto.AgencyId);
                lineNo++;
            }
        }

        /// <summary>
        /// Same first-occurrence rule as the agency check, applied to AgencyJp.AgencyId.
        /// </summary>
        private void CheckAgencyJpDuplicate(Dictionary<string, List<object>> gtfs)
        {
            var duplicateCheck = new List<string>();
            var lineNo = 1;
            foreach (AgencyJp dto in gtfs[nameof(AgencyJp)])
            {
                if (duplicateCheck.Contains(dto.AgencyId))
                {
                    this.AddErrorMessage(nameof(AgencyJp), lineNo.ToString(), StringUtils.ToSnakeCase(nameof(AgencyJp.AgencyId)), $"事業者間でIDが重複しています。");
                }
                duplicateCheck.Add(dto.AgencyId);
                lineNo++;
            }
        }

        /// <summary>
        /// StopId comparison is exact string equality, so "S1" and "s1" count as different stops.
        /// </summary>
        private void CheckStopsDuplicate(Dictionary<string, List<object>> gtfs)
        {
            var duplicateCheck = new List<string>();
            var lineNo = 1;
            foreach (Stops dto in gtfs[nameof(Stops)])
            {
                if (duplicateCheck.Contains(dto.StopId))
                {
                    this.AddErrorMessage(nameof(Stops), lineNo.ToString(), StringUtils.ToSnakeCase(nameof(Stops.StopId)), $"事業者間でIDが重複しています。");
                }
                duplicateCheck.Add(dto.StopId);
                lineNo++;
            }
        }

        /// <summary>
        /// Checks only ServiceId. Because rows with an empty ServiceId were already dropped during
        /// parsing, empty IDs never reach this list.
        /// </summary>
        private void CheckCalendarDuplicate(Dictionary<string, List<object>> gtfs)
        {
            var duplicateCheck = new List<string>();
            var lineNo = 1;
            foreach (Calendar dto in gtfs[nameof(Calendar)])
            {
                if (duplicateCheck.Contains(dto.ServiceId))
                {
                    this.AddErrorMessage(nameof(Calendar), lineNo.ToString(), StringUtils.ToSnakeCase(nameof(Calendar.ServiceId)), $"事業者間でIDが重複しています。");
                }
                duplicateCheck.Add(dto.ServiceId);
                lineNo++;
            }
        }

        /// <summary>
        /// Finds repeated FareId values among kept fare_attributes rows.
        /// </summary>
        private void CheckFareAttributesDuplicate(Dictionary<string, List<object>> gtfs)
        {
            var duplicateCheck = new List<string>();
            var lineNo = 1;
            foreach (FareAttributes dto in gtfs[nameof(FareAttributes)])
            {
                if (duplicateCheck.Contains(dto.FareId))
                {
                    this.AddErrorMessage(nameof(FareAttributes), lineNo.ToString(), StringUtils.ToSnakeCase(nameof(FareAttributes.FareId)), $"事業者間でIDが重複しています。");
                }
                duplicateCheck.Add(dto.FareId);
                lineNo++;
            }
        }

        /// <summary>
        /// Finds repeated JpPatternId values among kept pattern rows.
        /// </summary>
        private void CheckPatternJpDuplicate(Dictionary<string, List<object>> gtfs)
        {
            var duplicateCheck = new List<string>();
            var lineNo = 1;
            foreach (PatternJp dto in gtfs[nameof(PatternJp)])
            {
                if (duplicateCheck.Contains(dto.JpPatternId))
                {
                    this.AddErrorMessage(nameof(PatternJp), lineNo.ToString(), StringUtils.ToSnakeCase(nameof(PatternJp.JpPatternId)), $"事業者間でIDが重複しています。");
                }
                duplicateCheck.Add(dto.JpPatternId);
                lineNo++;
            }
        }

        /// <summary>
        /// Finds repeated RouteId values among kept routes rows.
        /// </summary>
        private void CheckRoutesDuplicate(Dictionary<string, List<object>> gtfs)
        {
            var duplicateCheck = new List<string>();
            var lineNo = 1;
            foreach (Routes dto in gtfs[nameof(Routes)])
            {
                if (duplicateCheck.Contains(dto.RouteId))
                {
                    this.AddErrorMessage(nameof(Routes), lineNo.ToString(), StringUtils.ToSnakeCase(nameof(Routes.RouteId)), $"事業者間でIDが重複しています。");
                }
                duplicateCheck.Add(dto.RouteId);
                lineNo++;
            }
        }

        /// <summary>
        /// Shapes are unique by the pair of ShapeId and ShapePtSequence, so the whole entity is
        /// kept for comparison instead of one string.
        /// </summary>
        private void CheckShapesDuplicate(Dictionary<string, List<object>> gtfs)
        {
            var duplicateCheck = new List<Shapes>();
            var lineNo = 1;
            foreach (Shapes dto in gtfs[nameof(Shapes)])
            {

                // Each earlier match adds its own error, so the third row with the same pair is
                // reported twice.
                foreach (var d in duplicateCheck)
                {
                    // ShapeId cannot be null here because rows with an empty ShapeId were dropped
                    // during parsing. The sequence is compared as text, so "1" and "01" are not
                    // duplicates.
                    if (d.ShapeId.Equals(dto.ShapeId) && d.ShapePtSequence.Equals(dto.ShapePtSequence))
                    {
                        this.AddErrorMessage(nameof(Shapes), lineNo.ToString(), StringUtils.ToSnakeCase(nameof(Shapes.ShapeId)) + " + " + StringUtils.ToSnakeCase(nameof(Shapes.ShapePtSequence)), $"事業者間でIDが重複しています。");
                    }
                }
                duplicateCheck.Add(dto);
                lineNo++;
            }
        }

        /// <summary>
        /// Finds repeated StopId values in the kept stop_times rows.
        /// </summary>
        private void CheckStopTimesDuplicate(Dictionary<string, List<object>> gtfs)
        {
            var duplicateCheck = new List<string>();
            var lineNo = 1;
            foreach (StopTimes dto in gtfs[nameof(StopTimes)])
            {
                if (duplicateCheck.Contains(dto.StopId))
                {
                    this.AddErrorMessage(nameof(StopTimes), lineNo.ToString(), StringUtils.ToSnakeCase(nameof(StopTimes.StopId)), $"事業者間でIDが重複しています。");
                }
                duplicateCheck.Add(dto.StopId);
                lineNo++;
            }
        }

        /// <summary>
        /// Finds repeated TripId values among kept trips rows.
        /// </summary>
        private void CheckTripsDuplicate(Dictionary<string, List<object>> gtfs)
        {
            var duplicateCheck = new List<string>();
            var lineNo = 1;
            foreach (Trips dto in gtfs[nameof(Trips)])
            {
                if (duplicateCheck.Contains(dto.TripId))
                {
                    this.AddErrorMessage(nameof(Trips), lineNo.ToString(), StringUtils.ToSnakeCase(nameof(Trips.TripId)), $"事業者間でIDが重複しています。");
                }
                duplicateCheck.Add(dto.TripId);
                lineNo++;
            }
        }

        #endregion "エラーチェック"






        /// <summary>
        /// Sent through IProgress as each file starts parsing; Percent is set only to 0 by this
        /// class.
        /// </summary>
        public class ProgressReport
        {
            public int Percent;
            public string Description;
        }

        /// <summary>
        /// One validation problem. Column holds snake-case column names, joined with "、" or " + "
        /// when a rule covers two columns.
        /// </summary>
        public class ErrorMessage
        {
            public string FileName;
            /// <summary>
            /// Kept as a string so that file-level errors can use "-".
            /// </summary>
            public string LineNo;
            public string Column;
            public string Message;
        }


        // GTFS 2系か3系か判定
        private enum GTFSVersion
        {
            /// <summary>
            /// Selected when the translations header contains trans_id.
            /// </summary>
            V2,
            V3
        }

        /// <summary>
        /// The only writer of ErrorLogs; it appends and never removes or merges entries.
        /// </summary>
        private void AddErrorMessage(string fileName, string lineNo, string column, string message)
        {
            this.ErrorLogs.Add(new GTFSImporter.ErrorMessage()
            {
                FileName = fileName,
                LineNo = lineNo,
                Column = column,
                Message = message
            });
        }

        /// <summary>
        /// 無指定項目チェック
        /// </summary>
        private bool IsRequiredData(string fileName, int rowIdx, object data)
        {
            // The error count is taken before dispatch so that the return value shows whether this
            // row added any error.
            var count = this.ErrorLogs.Count;

            // Dispatch compares exact runtime types, so a subclass of a DTO would match no branch
            // and pass with no checks.
            if (typeof(Agency) == data.GetType())
            {
                CheckAgency(fileName, rowIdx, data);
            }
            else if (typeof(AgencyJp) == data.GetType())
            {
                CheckAgencyJp(fileName, rowIdx, data);
            }
            else if (typeof(Stops) == data.GetType())
            {
                CheckStops(fileName, rowIdx, data);
            }
            else if (typeof(Routes) == data.GetType())
            {
                CheckRoutes(fileName, rowIdx, data);
            }
            else if (typeof(RoutesJp) == data.GetType())
            {
                CheckRoutesJp(fileName, rowIdx, data);
            }
            else if (typeof(Trips) == data.GetType())
            {
                CheckTrips(fileName, rowIdx, data);
            }
            else if (typeof(OfficeJp) == data.GetType())
            {
                CheckOfficeJp(fileName, rowIdx, data);
            }
            else if (typeof(StopTimes) == data.GetType())
            {
                CheckStopTimes(fileName, rowIdx, data);
            }
            else if (typeof(Calendar) == data.GetType())
            {
                CheckCalendar(fileName, rowIdx, data);
            }
            else if (typeof(CalendarDates) == data.GetType())
            {
                CheckCalendarDates(fileName, rowIdx, data);
            }
            else if (typeof(FareAttributes) == data.GetType())
            {
                CheckFareAttributes(fileName, rowIdx, data);
            }
            else if (typeof(FareRules) == data.GetType())
            {
                CheckFareRules(fileName, rowIdx, data);
            }
            else if (typeof(Shapes) == data.GetType())
            {
                CheckShapes(fileName, rowIdx, data);
            }
            else if (typeof(Frequencies) == data.GetType())
            {
                CheckFrequencies(fileName, rowIdx, data);
            }
            else if (typeof(Transfers) == data.GetType())
            {
                CheckTransfers(fileName, rowIdx, data);
            }
            else if (typeof(FeedInfo) == data.GetType())
            {
                CheckFeedInfo(fileName, rowIdx, data);
            }
            else if (typeof(TranslationsV3) == data.GetType())
            {
                CheckTranslationsV3(fileName, rowIdx, data);
            }
            else if (typeof(TranslationsV2) == data.GetType())
            {
                CheckTranslationsV2(fileName, rowIdx, data);
            }
            else if (typeof(PatternJp) == data.GetType())
            {
                CheckPatternJp(fileName, rowIdx, data);
            }

            // Types with no branch add nothing and are always kept.
            return count == this.ErrorLogs.Count;
        }


        /// <summary>
        /// agency
        /// </summary>
        private void CheckAgency(string fileName, int rowIdx, object data)
        {
            // Each check adds one error per missing field rather than stopping at the first, so
            // one row can produce several errors.
            var dto = (Agency)data;

            if (string.IsNullOrEmpty(dto.AgencyId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Agency.AgencyId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.AgencyName))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Agency.AgencyName)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.AgencyUrl))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Agency.AgencyUrl)), $"値を設定してください。");
            }
        }


        /// <summary>
        /// Only AgencyId is required for AgencyJp rows.
        /// </summary>
        private void CheckAgencyJp(string fileName, int rowIdx, object data)
        {
            var dto = (AgencyJp)data;
            if (string.IsNullOrEmpty(dto.AgencyId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(AgencyJp.AgencyId)), $"値を設定してください。");
            }
        }

        /// <summary>
        /// stops
        /// </summary>
        private void CheckStops(string fileName, int rowIdx, object data)
        {
            // A missing or empty value, including a column absent from the header, counts as not
            // set.
            var dto = (Stops)data;
            if (string.IsNullOrEmpty(dto.StopId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Stops.StopId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.StopLat))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Stops.StopLat)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.StopLon))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Stops.StopLon)), $"値を設定してください。");
            }

            // The location type is compared as the exact string "1", so values such as " 1" or
            // "01" skip this rule.
            if ("1".Equals(dto.LocationType) && !string.IsNullOrEmpty(dto.ParentStation))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Stops.ParentStation)), $"location_typeが駅の場合、parent_stationは使用できません。");
            }
        }

        /// <summary>
        /// routes
        /// </summary>
        private void CheckRoutes(string fileName, int rowIdx, object data)
        {
            // RouteId and AgencyId are each required on their own.
            var dto = (Routes)data;
            if (string.IsNullOrEmpty(dto.RouteId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Routes.RouteId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.AgencyId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Routes.AgencyId)), $"値を設定してください。");
            }
            // One error covers the pair, and only when both names are empty; either one alone is
            // enough.
            if (string.IsNullOrEmpty(dto.RouteShortName) && string.IsNullOrEmpty(dto.RouteLongName))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Routes.RouteShortName)) + "、" + StringUtils.ToSnakeCase(nameof(Routes.RouteLongName)), $"いずれかに値を設定してください。");
            }
        }

        /// <summary>
        /// routes_jp
        /// </summary>
        private void CheckRoutesJp(string fileName, int rowIdx, object data)
        {
            // Only RouteId is required for routes_jp rows.
            var dto = (RoutesJp)data;
            if (string.IsNullOrEmpty(dto.RouteId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(RoutesJp.RouteId)), $"値を設定してください。");
            }
        }

        /// <summary>
        /// trips
        /// </summary>
        private void CheckTrips(string fileName, int rowIdx, object data)
        {
            // Each of RouteId, ServiceId and TripId must be non-empty.
            var dto = (Trips)data;
            if (string.IsNullOrEmpty(dto.RouteId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Trips.RouteId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.ServiceId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Trips.ServiceId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.TripId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Trips.TripId)), $"値を設定してください。");
            }
        }

        /// <summary>
        /// OfficeJp
        /// </summary>
        private void CheckOfficeJp(string fileName, int rowIdx, object data)
        {
            // Both OfficeId and OfficeName must be present.
            var dto = (OfficeJp)data;
            if (string.IsNullOrEmpty(dto.OfficeId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(OfficeJp.OfficeId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.OfficeName))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(OfficeJp.OfficeName)), $"値を設定してください。");
            }
        }

        /// <summary>
        /// stop_times
        /// </summary>
        private void CheckStopTimes(string fileName, int rowIdx, object data)
        {
            // TripId, both times and StopId must be present; the time format is not checked.
            var dto = (StopTimes)data;
            if (string.IsNullOrEmpty(dto.TripId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(StopTimes.TripId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.ArrivalTime))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(StopTimes.ArrivalTime)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.DepartureTime))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(StopTimes.DepartureTime)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.StopId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(StopTimes.StopId)), $"値を設定してください。");
            }
        }

        /// <summary>
        /// calendar
        /// </summary>
        private void CheckCalendar(string fileName, int rowIdx, object data)
        {
            // The seven weekday flags and both dates must be non-empty; their values and date
            // format are not checked.
            var dto = (Calendar)data;
            if (string.IsNullOrEmpty(dto.ServiceId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Calendar.ServiceId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Monday))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Calendar.Monday)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Tuesday))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Calendar.Tuesday)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Wednesday))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Calendar.Wednesday)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Thursday))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Calendar.Thursday)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Friday))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Calendar.Friday)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Saturday))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Calendar.Saturday)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Sunday))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Calendar.Sunday)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.StartDate))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Calendar.StartDate)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.EndDate))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Calendar.EndDate)), $"値を設定してください。");
            }
        }


        /// <summary>
        /// calendar_dates
        /// </summary>
        private void CheckCalendarDates(string fileName, int rowIdx, object data)
        {
            // ServiceId, Date and ExceptionType must all be present.
            var dto = (CalendarDates)data;
            if (string.IsNullOrEmpty(dto.ServiceId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(CalendarDates.ServiceId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Date))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(CalendarDates.Date)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.ExceptionType))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(CalendarDates.ExceptionType)), $"値を設定してください。");
            }
        }


        /// <summary>
        /// fare_attributes
        /// </summary>
        private void CheckFareAttributes(string fileName, int rowIdx, object data)
        {
            // FareId, Price and PaymentMethod are required; Price is not parsed as a number.
            var dto = (FareAttributes)data;
            if (string.IsNullOrEmpty(dto.FareId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(FareAttributes.FareId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Price))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(FareAttributes.Price)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.PaymentMethod))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(FareAttributes.PaymentMethod)), $"値を設定してください。");
            }
        }


        /// <summary>
        /// fare_rules
        /// </summary>
        private void CheckFareRules(string fileName, int rowIdx, object data)
        {
            // Only FareId is required for fare_rules rows.
            var dto = (FareRules)data;
            if (string.IsNullOrEmpty(dto.FareId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(FareRules.FareId)), $"値を設定してください。");
            }
        }



        /// <summary>
        /// shapes
        /// </summary>
        private void CheckShapes(string fileName, int rowIdx, object data)
        {
            // Coordinates and sequence are required as text; they are not checked for range or
            // number format.
            var dto = (Shapes)data;
            if (string.IsNullOrEmpty(dto.ShapeId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Shapes.ShapeId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.ShapePtLat))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Shapes.ShapePtLat)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.ShapePtLon))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Shapes.ShapePtLon)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.ShapePtSequence))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Shapes.ShapePtSequence)), $"値を設定してください。");
            }
        }

        /// <summary>
        /// frequencies
        /// </summary>
        private void CheckFrequencies(string fileName, int rowIdx, object data)
        {
            // TripId, StartTime, EndTime and HeadwaySecs must all be present.
            var dto = (Frequencies)data;
            if (string.IsNullOrEmpty(dto.TripId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Frequencies.TripId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.StartTime))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Frequencies.StartTime)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.EndTime))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Frequencies.EndTime)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.HeadwaySecs))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Frequencies.HeadwaySecs)), $"値を設定してください。");
            }
        }


        /// <summary>
        /// transfers
        /// </summary>
        private void CheckTransfers(string fileName, int rowIdx, object data)
        {
            // FromStopId, ToStopId and TransferType must all be present.
            var dto = (Transfers)data;
            if (string.IsNullOrEmpty(dto.FromStopId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Transfers.FromStopId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.ToStopId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Transfers.ToStopId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.TransferType))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(Transfers.TransferType)), $"値を設定してください。");
            }
        }

        /// <summary>
        /// feed_info
        /// </summary>
        private void CheckFeedInfo(string fileName, int rowIdx, object data)
        {
            // Only the publisher name and URL are required.
            var dto = (FeedInfo)data;
            if (string.IsNullOrEmpty(dto.FeedPublisherName))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(FeedInfo.FeedPublisherName)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.FeedPublisherUrl))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(FeedInfo.FeedPublisherUrl)), $"値を設定してください。");
            }
        }


        /// <summary>
        /// translations V3
        /// </summary>
        private void CheckTranslationsV3(string fileName, int rowIdx, object data)
        {
            // TableName, FieldName, Language and Translation must all be present in V3 rows.
            var dto = (TranslationsV3)data;
            if (string.IsNullOrEmpty(dto.TableName))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(TranslationsV3.TableName)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.FieldName))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(TranslationsV3.FieldName)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Language))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(TranslationsV3.Language)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Translation))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(TranslationsV3.Translation)), $"値を設定してください。");
            }
        }

        /// <summary>
        /// translations V2
        /// </summary>
        private void CheckTranslationsV2(string fileName, int rowIdx, object data)
        {
            // TransId, Lang and Translation must all be present in V2 rows.
            var dto = (TranslationsV2)data;
            if (string.IsNullOrEmpty(dto.TransId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(TranslationsV2.TransId)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Lang))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(TranslationsV2.Lang)), $"値を設定してください。");
            }
            if (string.IsNullOrEmpty(dto.Translation))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(TranslationsV2.Translation)), $"値を設定してください。");
            }
        }

        /// <summary>
        /// patterns_jp.txt
        /// </summary>
        private void CheckPatternJp(string fileName, int rowIdx, object data)
        {
            // Only JpPatternId is required; duplicates of it are found later by
            // CheckPatternJpDuplicate.
            var dto = (PatternJp)data;
            if (string.IsNullOrEmpty(dto.JpPatternId))
            {
                this.AddErrorMessage(fileName, rowIdx.ToString(), StringUtils.ToSnakeCase(nameof(PatternJp.JpPatternId)), $"値を設定してください。");
            }
        }
    }
}
