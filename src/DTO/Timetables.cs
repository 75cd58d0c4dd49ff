using System.ComponentModel;
using GTFSApp.Utility;

namespace GTFSApp.DTO
{
    /// <summary>
    /// 公開期間（時刻表）一覧の行
    /// </summary>
    public class Timetables
    {
        /// <summary>
        /// 公開区分
        /// </summary>
        public enum StatusDescription
        {
            [Description("公開終了")]
            [EnumExtentions.ValueAttribute("0")]
            Closed,
            [Description("公開終了間近")]
            [EnumExtentions.ValueAttribute("1")]
            UpClose,
            [Description("公開中")]
            [EnumExtentions.ValueAttribute("2")]
            Published,
            [Description("公開前")]
            [EnumExtentions.ValueAttribute("3")]
            BeforePublish
        }

        public decimal TimetableId { get; set; }
        public string FeedVersion { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string ReleaseStatus { get; set; }
        public string UpdatedDatetime { get; set; }
    }
}
