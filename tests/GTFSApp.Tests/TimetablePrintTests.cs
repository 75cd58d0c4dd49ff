/*
 * Checks the timetable printout built by GTFSFrm300. One route with two parent stations, each with
 * one pillar child, gets three weekday trips starting at 04:10, 07:05 and 08:35 and arriving 15
 * minutes later. The form's Load handler is invoked by reflection because the form is never shown.
 * MakeBusSchedule then writes a workbook for all pillars from hour 4 to 28, which NPOI reads back
 * to check sheet names, header cells and minute cells.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Forms;
using NPOI.XSSF.UserModel;
using Xunit;
using static GTFSApp.Tests.PeriodJobTests;

namespace GTFSApp.Tests
{
    /// <summary>
    /// 時刻表印刷（GTFSFrm300）：テンプレートから標柱・運行日ごとのシートを作る
    /// </summary>
    public class TimetablePrintTests
    {
        public TimetablePrintTests()
        {
            TestDb.Reset();
        }

        [Fact]
        public void Print_WritesEachPillarsMinutesUnderTheirHours()
        {
            using (var conn = new BaseConnection())
            {
                new TRoutesAccess(conn).Insert(new TRoutes { TimetableId = 1, RouteId = "R1", RouteLongName = "駅前線" });
                var stops = new TStopsAccess(conn);
                stops.Insert(new TStops { TimetableId = 1, StopId = "S1", StopName = "駅前", LocationType = "1" });
                stops.Insert(new TStops { TimetableId = 1, StopId = "S2", StopName = "市役所", LocationType = "1" });
                stops.Insert(new TStops { TimetableId = 1, StopId = "S1_01", StopName = "駅前[1]", LocationType = "0", ParentStation = "S1" });
                stops.Insert(new TStops { TimetableId = 1, StopId = "S2_01", StopName = "市役所", LocationType = "0", ParentStation = "S2" });
                // T0 at 04:10 tests the early-hour case: its minutes must appear under hour 04 and
                // must not be repeated under hour 28.
                foreach (var (trip, first, last) in new[] { ("T0", "04:10:00", "04:25:00"), ("T1", "07:05:00", "07:20:00"), ("T2", "08:35:00", "08:50:00") })
                {
                    new TTripsAccess(conn).Insert(new TTrips { TimetableId = 1, TripId = trip, RouteId = "R1", ServiceId = "平日" });
                    new TStopTimesAccess(conn).Insert(new TStopTimes { TimetableId = 1, TripId = trip, StopId = "S1_01", StopSequence = 1, ArrivalTime = first });
                    new TStopTimesAccess(conn).Insert(new TStopTimes { TimetableId = 1, TripId = trip, StopId = "S2_01", StopSequence = 2, ArrivalTime = last });
                }
            }
            // テンプレートは実行ファイルのフォルダからの相対パスで読まれる
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // A random temp folder keeps output from earlier runs from being read back.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            using (var frm = new GTFSFrm300(1, "R1"))
            {
                Call(frm, "GTFSFrm300_Load", frm, EventArgs.Empty);
                // 標柱「すべて」、04時～28時（画面の初期値）
                Assert.Equal("", Control<ComboBox>(frm, "cmbPillar").SelectedValue);
                // The output is read back below with each bracket in the given file name replaced
                // by an underscore.
                Assert.True(frm.MakeBusSchedule(Path.Combine(folder, "R1_[すべて].xlsx"), "", 4, 28));
            }
            using (var book = new XSSFWorkbook(Path.Combine(folder, "R1__すべて_.xlsx")))
            {
                // Two sheets: one for each pillar (S1_01 and S2_01), both with the single service
                // 平日.
                Assert.Equal(2, book.NumberOfSheets);
                var sheet = book.GetSheetAt(0);
                // Stop name 駅前[1] plus the service name, with the brackets turned into
                // underscores.
                Assert.Equal("駅前_1__平日", sheet.SheetName);
                Func<int, int, string> cell = (r, c) => sheet.GetRow(r).GetCell(c).StringCellValue;
                // Column 1 of rows 0 to 4 holds the parent name, the pillar name, the route name,
                // the other station, and the service.
                Assert.Equal(new[] { "駅前", "駅前[1]", "駅前線", "市役所", "平日" },
                    new[] { cell(0, 1), cell(1, 1), cell(2, 1), cell(3, 1), cell(4, 1) });
                // 時刻の行は6行目から04時, 05時, ...。04時の便は28時に重ねて出さない
                Assert.Equal(new[] { "04", "10", "07", "05", "08", "35", "28", " " },
                    new[] { cell(6, 1), cell(6, 2), cell(9, 1), cell(9, 2), cell(10, 1), cell(10, 2), cell(30, 1), cell(30, 2) });
                // The minute cells begin in column 1, after an empty column 0, with the hour in
                // column 1 and its minutes in column 2.
                Assert.Equal("", cell(9, 0));
                Assert.Equal("市役所_平日", book.GetSheetAt(1).SheetName);
                // Row 9 is hour 07 (6 + 7 − 4), and T1 arrives at 市役所 at 07:20.
                Assert.Equal("20", book.GetSheetAt(1).GetRow(9).GetCell(2).StringCellValue);
            }
        }
    }
}
