using System;
using GTFSApp.DTO;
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
        public void EnumLookups_GiveTheGtfsValuesAndDescriptions()
        {
            Assert.Equal("stop_times.txt", GTFSEnums.GTFSFile.StopTimes.GetDescription());
            Assert.Equal("t_fare_rules", GTFSEnums.GtfsTable.TFareRules.GetDescription());
            Assert.Equal("1", GTFSEnums.DirectionId.Outward.GetValue());
            Assert.Equal("", GTFSEnums.PickupType.NotSet.GetValue());
            // 公開区分: DBの値 → 表示名 → 列挙子（GTFSFrm100の一覧）
            string shown = "1".GetEnumFromValue<Timetables.StatusDescription>().GetDescription();
            Assert.Equal(Timetables.StatusDescription.UpClose, shown.GetEnumFromDescription<Timetables.StatusDescription>());
            Assert.Throws<InvalidOperationException>(() => "9".GetEnumFromValue<Timetables.StatusDescription>());
        }

        [Fact]
        public void ColumnNames_MapBetweenGtfsAndProperties()
        {
            Assert.Equal("shape_pt_lat", "ShapePtLat".ToSnakeCase());
            Assert.Equal("AgencyJp", "agency_jp".ToUpperCamelCase());
            Assert.Equal("FareAttributes", StringUtils.ToUpperCamelCase("fare_attributes"));
        }

        [Fact]
        public void DateAndTimeFormats_AcceptOnlyValidInput()
        {
            Assert.Equal("2020/08/01", "20200801".ToDisplayDate());
            Assert.Equal("20200801", "2020/08/01".ToDBDate());
            Assert.Equal("2020/0801", "2020/0801".ToDBDate());
            Assert.True(DateTimeUtils.CorrectDateFormat("2020/8/1", out string date));
            Assert.Equal("2020/08/01", date);
            Assert.False(DateTimeUtils.CorrectDateFormat("8/1", out _));
            Assert.True(DateTimeUtils.IsTimeFormat48h("25:10:00", "HH:mm:ss", out string late));
            Assert.Equal("25:10:00", late);
            Assert.Equal("07:05", "7:05:00".GetDisplayTime());
            Assert.False(DateTimeUtils.IsTimeFormat("7:5", "HH:mm", out _));
        }

        [Fact]
        public void RegistryValues_RoundTripThroughEncryption()
        {
            string encrypted = EncryptUtils.Encrypt("2026/12/13 10:00:00");
            Assert.NotEqual("2026/12/13 10:00:00", encrypted);
            Assert.Equal("2026/12/13 10:00:00", EncryptUtils.Decrypt(encrypted));
        }

        [Fact]
        public void Numbers_CheckRangesAndCommas()
        {
            Assert.True(NumberUtils.IsInRange("35.6812", -90, 90));
            Assert.False(NumberUtils.IsInRange("139.7", -90, 90));
            Assert.False(NumberUtils.IsInRange("abc", -90, 90));
            Assert.Equal("1,200", NumberUtils.NumberCommaAdd("1200"));
            Assert.Equal("1200", NumberUtils.NumberCommaRemoval("1,200"));
        }
    }
}
