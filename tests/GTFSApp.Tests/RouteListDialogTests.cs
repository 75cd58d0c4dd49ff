/*
 * Tests for the stops export/import dialogs and for deleting a service day, run against a reset
 * database. The first test fills one period with a station, two poles and nine translations. It
 * exports them to a CSV with GTFSFrm630, imports that file into a second, empty period with
 * GTFSFrm620, and compares both periods. The second test seeds two service days, only one of which
 * a trip uses, and calls GTFSFrm150's DeleteService on each. The forms are never shown: their
 * private handlers are invoked, and any dialogs are answered through AsUser callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.Forms;
using Xunit;

namespace GTFSApp.Tests
{
    /// <summary>
    /// 経路一覧・停留所一覧のダイアログ（停留所ファイル出力と取込、運行日の削除）
    /// </summary>
    public class RouteListDialogTests
    {
        public RouteListDialogTests()
        {
            // xUnit creates a new instance for each test, so both tests start from an empty
            // database.
            TestDb.Reset();
        }

        [Fact]
        public void StopsCsv_WrittenByFrm630_ReadBackByFrm620IntoTheSameStops()
        {
            // from holds the source stops; to starts with no stops and receives only what the
            // import reads.
            decimal from, to;
            using (var conn = new BaseConnection())
            {
                var timetables = new TTimetableAccess(conn);
                from = timetables.GetNextTimetableId();
                timetables.Insert(new TTimetable(from, "2026冬", "A1", "20261201", "20270331"));
                to = timetables.GetNextTimetableId();
                timetables.Insert(new TTimetable(to, "2027春", "A1", "20270401", "20270930"));

                var stops = new TStopsAccess(conn);
                var translations = new TTranslationsAccess(conn);
                stops.Insert(new TStops { TimetableId = from, StopId = "P1", StopCode = "", StopName = "駅前", StopLat = 35.5m, StopLon = 139.5m, ZoneId = "", LocationType = "1", ParentStation = "" });
                stops.Insert(new TStops { TimetableId = from, StopId = "P1_1", StopCode = "1", StopName = "駅前 1番", StopLat = 35.51m, StopLon = 139.51m, ZoneId = "", LocationType = "0", ParentStation = "P1" });
                // This name contains a comma and double quotes, so it reads back equal only if the
                // export quotes and escapes it.
                stops.Insert(new TStops { TimetableId = from, StopId = "P1_2", StopCode = "2", StopName = "駅前, \"2番\"", StopLat = 35.52m, StopLon = 139.52m, ZoneId = "", LocationType = "0", ParentStation = "P1" });
                // Three stops times three languages gives the nine translations counted at the
                // end.
                foreach (var id in new[] { "P1", "P1_1", "P1_2" })
                {
                    foreach (var (lang, text) in new[] { ("ja", "駅前" + id), ("ja-Hrkt", "えきまえ" + id), ("en", "Ekimae " + id) })
                    {
                        translations.Insert(new TTranslationsV3 { TimetableId = from, TableName = "stops", FieldName = "stop_name", Language = lang, Translation = text, RecordId = id });
                    }
                }
            }

            // 停留所ファイル出力（GTFSFrm630）で保存先を選んで出力し、次の期間の停留所ファイル取込（GTFSFrm620）でそのファイルを選んで取り込む
            string path = Path.Combine(Path.GetTempPath(), "stops_roundtrip.csv");
            // Removing any earlier file keeps a leftover from passing the line count.
            File.Delete(path);
            using (var frm630 = new GTFSFrm630(from))
            {
                // The reference button opens a file chooser; ChooseFile types the path and accepts
                // it, which sets the export target.
                RouteEditorJobTests.AsUser(() => PeriodJobTests.Call(frm630, "BtnReference_Click", frm630, EventArgs.Empty), f => RouteListJobTests.ChooseFile(f, path));
                Assert.Equal(new[] { "確認:出力を行います。\nよろしいですか？", "情報:出力が正常に終了しました。" },
                    RouteEditorJobTests.AsUser(() => PeriodJobTests.Call(frm630, "BtnExport_Click", frm630, EventArgs.Empty)));
            }
            // Three stops give four lines, so the quoted name did not spill over onto an extra
            // line.
            Assert.Equal(4, File.ReadAllLines(path).Length);
            using (var frm620 = new GTFSFrm620(to))
            {
                // The same file is chosen in the importer, which writes into period to.
                RouteEditorJobTests.AsUser(() => PeriodJobTests.Call(frm620, "BtnReference_Click", frm620, EventArgs.Empty), f => RouteListJobTests.ChooseFile(f, path));
                Assert.Equal(new[] { "確認:取り込みを行います。\nよろしいですか？", "情報:取り込みが正常に終了しました。" },
                    RouteEditorJobTests.AsUser(() => PeriodJobTests.Call(frm620, "BtnImport_Click", frm620, EventArgs.Empty)));
            }

            using (var conn = new BaseConnection())
            {
                var stops = new TStopsAccess(conn);
                var translations = new TTranslationsAccess(conn);
                // TimetableId and ZoneId are left out of the projection. Anonymous types compare
                // by value, so the lists are compared field by field, in StopId order.
                object Stops(decimal id) => stops.Select(id.ToString()).OrderBy(s => s.StopId)
                    .Select(s => new { s.StopId, s.StopCode, s.StopName, s.StopLat, s.StopLon, s.LocationType, s.ParentStation }).ToList();
                // Translations are ordered by record and then by language, so the comparison does
                // not depend on the order the database returns.
                object Names(decimal id) => translations.SelectV3(id, "stops").OrderBy(t => t.RecordId).ThenBy(t => t.Language)
                    .Select(t => t.RecordId + "/" + t.Language + "/" + t.Translation).ToList();
                Assert.Equal(Stops(from), Stops(to));
                Assert.Equal(Names(from), Names(to));
                // Names returns object, so it is cast back to count the nine rows.
                Assert.Equal(9, ((List<string>)Names(to)).Count);
            }
        }

        [Fact]
        public void ServiceDelete_RefusedWhileARouteUsesIt_OtherwiseWithItsDates()
        {
            decimal id;
            using (var conn = new BaseConnection())
            {
                id = new TTimetableAccess(conn).GetNextTimetableId();
                new TTimetableAccess(conn).Insert(new TTimetable(id, "2026冬", "A1", "20261201", "20270331"));
                var calendars = new TCalendarAccess(conn);
                // The weekday flags are "1"/"0" strings; 平日 runs Monday to Friday and 土日 runs at
                // weekends.
                calendars.Insert(new TCalendar { TimetableId = id, ServiceId = "平日", Monday = "1", Tuesday = "1", Wednesday = "1", Thursday = "1", Friday = "1", Saturday = "0", Sunday = "0", StartDate = "20261201", EndDate = "20270331" });
                calendars.Insert(new TCalendar { TimetableId = id, ServiceId = "土日", Monday = "0", Tuesday = "0", Wednesday = "0", Thursday = "0", Friday = "0", Saturday = "1", Sunday = "1", StartDate = "20261201", EndDate = "20270331" });
                // An exception date on 土日, which the check at the end expects to be deleted
                // together with its service.
                new TCalendarDatesAccess(conn).Insert(new TCalendarDates { TimetableId = id, ServiceId = "土日", Date = "20261231", ExceptionType = "2" });
                new TRoutesAccess(conn).Insert(new TRoutes { TimetableId = id, RouteId = "R1", RouteLongName = "駅前線" });
                // Trip T1 of route R1 uses 平日, so that service is in use.
                new TTripsAccess(conn).Insert(new TTrips { TimetableId = id, TripId = "T1", RouteId = "R1", ServiceId = "平日" });
            }

            using (var frm = new GTFSFrm150(id))
            {
                // DeleteService returns the routes that use the service; a non-empty list means it
                // was not deleted.
                var users = (List<RouteName>)PeriodJobTests.Call(frm, "DeleteService", "平日");
                Assert.Equal("R1:駅前線", users.Single().RouteId + ":" + users.Single().Name);
                // An empty list means 土日 had no users and was deleted.
                Assert.Empty((List<RouteName>)PeriodJobTests.Call(frm, "DeleteService", "土日"));
            }

            using (var conn = new BaseConnection())
            {
                // Only 平日 remains, and 土日's calendar date is gone with it.
                Assert.Equal(new[] { "平日" }, new TCalendarAccess(conn).Select(id.ToString()).Select(c => c.ServiceId));
                Assert.Empty(new TCalendarDatesAccess(conn).Select(id.ToString()));
            }
        }
    }
}
