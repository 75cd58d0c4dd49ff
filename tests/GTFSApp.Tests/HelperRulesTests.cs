/*
 * Checks the date and time string helpers: converting between the slashed display date and the
 * eight-digit stored date, padding a loose date, accepting hours past 24 and rejecting minutes
 * that are not two digits.
 */
using GTFSApp.Utility;
using Xunit;

namespace GTFSApp.Tests
{
    /// <summary>
    /// 共通部品の規則（GTFS取込・出力、公開期間一覧、日付時刻入力が使うもの）
    /// </summary>
    public class HelperRulesTests
    {
        [Fact]
        public void DateAndTimeFormats_AcceptOnlyValidInput()
        {
            Assert.Equal("2020/08/01", "20200801".ToDisplayDate());
            Assert.Equal("20200801", "2020/08/01".ToDBDate());
            // A value not in the full yyyy/MM/dd shape comes back unchanged instead of losing its
            // slash.
            Assert.Equal("2020/0801", "2020/0801".ToDBDate());
            Assert.True(DateTimeUtils.CorrectDateFormat("2020/8/1", out string date));
            Assert.Equal("2020/08/01", date);
            Assert.False(DateTimeUtils.CorrectDateFormat("8/1", out _));
            Assert.True(DateTimeUtils.IsTimeFormat48h("25:10:00", "HH:mm:ss", out string late));
            Assert.Equal("25:10:00", late);
            Assert.Equal("07:05", "7:05:00".GetDisplayTime());
            Assert.False(DateTimeUtils.IsTimeFormat("7:5", "HH:mm", out _));
        }
    }
}
