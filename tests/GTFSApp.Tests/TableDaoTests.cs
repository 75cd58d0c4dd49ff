/*
 * Checks that TTimetableAccess hands out consecutive period ids, with the first ending in 001. It
 * also checks that Utils.DeleteAllForTimetable removes one period's rows from both the period and
 * stop tables while the other period is left intact. The constructor runs before each test, so
 * each test starts from a fresh empty database.
 */
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using Xunit;

namespace GTFSApp.Tests
{
    /// <summary>
    /// テーブルDAO（公開期間の番号付けと削除）
    /// </summary>
    public class TableDaoTests
    {
        public TableDaoTests()
        {
            TestDb.Reset();
        }

        [Fact]
        public void Timetable_NumberingAndDeleteOfAllItsRows()
        {
            using (var conn = new BaseConnection())
            {
                var timetables = new TTimetableAccess(conn);
                decimal first = timetables.GetNextTimetableId();
                timetables.Insert(new TTimetable(first, "2026冬", "A1", "20261201", "20270331"));
                decimal second = timetables.GetNextTimetableId();
                timetables.Insert(new TTimetable(second, "2027春", "A1", "20270401", "20270930"));

                // For example, a first id ending in 001 is followed by one ending in 002.
                Assert.Equal(first + 1, second);
                Assert.EndsWith("001", first.ToString());

                // Both periods use stop id S1, so the delete must filter by period id and not by
                // stop id.
                new TStopsAccess(conn).Insert(new TStops { TimetableId = first, StopId = "S1", StopName = "駅前", StopLat = 35.1m, StopLon = 139.1m, LocationType = "0" });
                new TStopsAccess(conn).Insert(new TStops { TimetableId = second, StopId = "S1", StopName = "駅前", StopLat = 35.1m, StopLon = 139.1m, LocationType = "0" });

                Utils.DeleteAllForTimetable(conn, first);

                // Select takes the period id as a string; the stop query gets null as its second
                // argument.
                Assert.Empty(timetables.Select(first.ToString()));
                Assert.Empty(new TStopsAccess(conn).Select(first.ToString(), null));
                Assert.Single(timetables.Select(second.ToString()));
                Assert.Single(new TStopsAccess(conn).Select(second.ToString(), null));
            }
        }
    }
}
