/*
 * Tests for the route-pattern editor (RoutePatternForm). Each test starts from a freshly reset
 * database seeded with one period, a parent stop P1 with its pole S1, two stops without a parent,
 * and three service days. Pasted builds a new-route editor, creates the 平日 service and runs the
 * paste handler on tab-separated clipboard text. PasteAndRegister then runs the private register
 * handler, and RouteR1 fills in route ID R1 in the route dialog. The tests read back the routes,
 * trips and stop times that were written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.Forms;
using Xunit;

namespace GTFSApp.Tests
{
    /// <summary>
    /// 経路・時刻表作成画面（RoutePatternForm）：時刻表貼付から登録まで、標柱選択
    /// </summary>
    public class RouteEditorTests
    {
        /// <summary>
        /// Timetable ID that Seed created for this test instance; every read-back query uses its
        /// string form.
        /// </summary>
        private readonly decimal id;

        public RouteEditorTests()
        {
            // xUnit builds a new instance for each test, so every test reseeds an empty database.
            id = Seed();
        }

        /// <summary>
        /// 空のDBに公開期間、停留所（駅前＝親停留所、標柱 駅前 1番・市役所・病院）と運行日を登録する
        /// </summary>
        internal static decimal Seed()
        {
            // The reset must run first so that the seeded rows are the only data, and the IDs the
            // tests expect (P1, S1 to S3) do not collide.
            TestDb.Reset();
            decimal id;
            using (var conn = new BaseConnection())
            {
                // The ID is taken before the period row is inserted, and every child row below
                // reuses it.
                id = new TTimetableAccess(conn).GetNextTimetableId();
                new TTimetableAccess(conn).Insert(new TTimetable(id, "2026冬", "A1", "20261201", "20270331"));
                var stops = new TStopsAccess(conn);
                // P1 is a station (location type 1) and S1 points to it through ParentStation; the
                // pasted timetable refers to poles by StopName, so "駅前 1番" ends up as S1.
                stops.Insert(new TStops { TimetableId = id, StopId = "P1", StopName = "駅前", StopLat = 35.5m, StopLon = 139.5m, LocationType = "1", ParentStation = "" });
                foreach (var (stopId, name, parent) in new[] { ("S1", "駅前 1番", "P1"), ("S2", "市役所", ""), ("S3", "病院", "") })
                {
                    stops.Insert(new TStops { TimetableId = id, StopId = stopId, StopName = name, StopLat = 35.5m, StopLon = 139.5m, LocationType = "0", ParentStation = parent });
                }
                foreach (string service in new[] { "平日", "土日祝日", "全日" })
                {
                    new TCalendarAccess(conn).Insert(new TCalendar { TimetableId = id, ServiceId = service, StartDate = "20261201", EndDate = "20270331" });
                }
            }
            return id;
        }

        /// <summary>
        /// 経路・時刻表作成画面（事業者A1）
        /// </summary>
        internal class Editor : RoutePatternForm
        {
            /// <summary>
            /// The first constructor opens a new route for service 平日; the second opens an existing
            /// route in a given mode. Both fix agency A1 to match the seeded period.
            /// </summary>
            public Editor(decimal timetableId) : base(timetableId, "A1", "平日") { }
            public Editor(decimal timetableId, string routeId, string mode) : base(timetableId, "A1", routeId, "", "", mode) { }
        }

        /// <summary>
        /// 経路編集画面（RouteRegistForm）には経路ID R1 を入れて登録する
        /// </summary>
        internal static void RouteR1(Form dialog)
        {
            // Every form that opens during the action reaches this callback, so it acts only on
            // the route registration dialog.
            if (!(dialog is RouteRegistForm))
            {
                return;
            }
            PeriodJobTests.Control<TextBox>(dialog, "txtRouteId").Text = "R1";
            RouteEditorJobTests.Click(dialog, "btnRegist");
        }

        /// <summary>
        /// RoutePatternFormの非公開メソッドを呼ぶ
        /// </summary>
        internal static object Call(RoutePatternForm frm, string method, params object[] args)
        {
            return PeriodJobTests.Call(frm, method, args);
        }

        /// <summary>
        /// 新規経路の画面（運行日「平日」）に時刻表を貼り付ける（標柱名、便ごとの時刻をタブ区切り）
        /// </summary>
        internal static Editor Pasted(decimal id, params string[] lines)
        {
            var frm = new Editor(id);
            // The 平日 service is created before the paste; the registered trips carry it as their
            // ServiceId.
            Call(frm, "CreateService", "平日");
            // Each argument is one stop row: the pole name, then one time per trip column, with
            // tabs between the columns.
            Clipboard.SetText(string.Join(Environment.NewLine, lines));
            Call(frm, "BtnPasteTimeTable_Click", null, EventArgs.Empty);
            return frm;
        }

        /// <summary>
        /// 時刻表を貼り付けて登録する
        /// </summary>
        private List<string> PasteAndRegister(params string[] lines)
        {
            using (var frm = Pasted(id, lines))
            {
                // AsUser runs the register handler and passes each dialog to RouteR1; the returned
                // list holds the messages shown, in order.
                return RouteEditorJobTests.AsUser(() => Call(frm, "BtnRegist_Click", null, EventArgs.Empty), RouteR1);
            }
        }

        [Fact]
        public void Register_WritesTheRouteItsTripsAndTheirStopTimes()
        {
            // 便2は市役所に停まらない。便3は24時過ぎ
            Assert.Equal(new[] { "確認:登録します。\nよろしいですか？", "情報:登録しました。" }, PasteAndRegister("駅前 1番\t7:00\t8:00\t24:30", "市役所\t7:10\t\t24:40", "病院\t7:20\t8:15\t24:50"));

            using (var conn = new BaseConnection())
            {
                // The long name joins the first and the last pole with ～.
                Assert.Equal("駅前 1番～病院", new TRoutesAccess(conn).Select(id.ToString(), "R1", null).Single().RouteLongName);
                var trips = new TTripsAccess(conn).SelectForRouteId(id.ToString(), "R1");
                // Trip IDs are route_service_HHMM of each trip's first time; 24:30 stays 2430
                // rather than wrapping to 0030.
                Assert.Equal(new[] { "R1_平日_0700", "R1_平日_0800", "R1_平日_2430" }, trips.Select(t => t.TripId));
                Assert.All(trips, t => Assert.Equal("平日", t.ServiceId));
                // Each stop time is formatted as sequence:stop:arrival:pickup-drop-off, ordered by
                // sequence.
                string StopTimes(string tripId) => string.Join(" ", new TStopTimesAccess(conn).Select(id.ToString(), tripId).OrderBy(st => st.StopSequence)
                    .Select(st => $"{st.StopSequence}:{st.StopId}:{st.ArrivalTime}:{st.PickupType}{st.DropOffType}"));
                // 始発は降車不可（drop_off_type 1）、終点は乗車不可（pickup_type 1）、時刻のない停留所は飛ばして通過順を振り直す
                Assert.Equal("1:S1:07:00:00:01 2:S2:07:10:00:00 3:S3:07:20:00:10", StopTimes("R1_平日_0700"));
                // Trip 2 has a blank cell at 市役所, so S3 moves up to sequence 2. Its first and last
                // stops still get 01 and 10.
                Assert.Equal("1:S1:08:00:00:01 2:S3:08:15:00:10", StopTimes("R1_平日_0800"));
            }
        }

        [Fact]
        public void Register_RefusesTwoTripsWithTheSameStopsAndFirstTime()
        {
            // Both trips start at 7:00 over the same poles. Contains only checks the error
            // message, not the others shown with it.
            Assert.Contains("エラー:一経路内で始発時刻が同一の便が存在します。", PasteAndRegister("駅前 1番\t7:00\t7:00", "病院\t7:20\t7:30"));
            using (var conn = new BaseConnection())
            {
                // A refused registration writes no route row.
                Assert.Empty(new TRoutesAccess(conn).Select(id.ToString(), "R1", null));
            }
        }
    }
}
