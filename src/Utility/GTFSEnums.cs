/*
 * Declares coded values for GTFS feed fields, files and database tables as enums nested in one
 * static class. Most members carry a string code in EnumExtentions.ValueAttribute, and many carry
 * a Description holding either a display label or, for GTFSFile and GtfsTable, a file or table
 * name. The codes do not follow member order in every enum: ExceptionType.Apply is member 0 with
 * code "1", Service.On is member 0 with "1" while Off has "0", and FareType.None is member 2 with
 * "-1". Code therefore has to read the attribute rather than cast a member to an integer.
 */
using System.ComponentModel;

namespace GTFSApp.Utility
{
    /// <summary>
    /// GTFS用列挙型
    /// </summary>
    public static class GTFSEnums
    {
        /// <summary>
        /// 行き帰り区分
        /// </summary>
        public enum DirectionId
        {
            /// <summary>
            /// 帰り
            /// </summary>
            [EnumExtentions.ValueAttribute("0")]
            Return,
            /// <summary>
            /// 行き
            /// </summary>
            [EnumExtentions.ValueAttribute("1")]
            Outward
        }

        /// <summary>
        /// 降車区分
        /// </summary>
        public enum DropOffType
        {
            /// <summary>
            /// Member order differs from code order here: NotSet is member 0, and Regularly is
            /// member 1 with code "0".
            /// </summary>
            [Description("設定なし")]
            [EnumExtentions.ValueAttribute("")]
            NotSet,
            [Description("降車可能")]
            [EnumExtentions.ValueAttribute("0")]
            Regularly,
            [Description("降車不可能")]
            [EnumExtentions.ValueAttribute("1")]
            NoDropOff
        }

        /// <summary>
        /// 発着倍数
        /// </summary>
        public enum ExceptionType
        {
            /// <summary>
            /// 有効
            /// </summary>
            [EnumExtentions.ValueAttribute("1")]
            Apply,
            /// <summary>
            /// 無効
            /// </summary>
            [EnumExtentions.ValueAttribute("2")]
            NonApply
        }

        /// <summary>
        /// 料金体系
        /// </summary>
        public enum FareType
        {
            /// <summary>
            /// UF
            /// </summary>
            [Description("UF")]
            [EnumExtentions.ValueAttribute("0")]
            Uniform,
            /// <summary>
            /// IF
            /// </summary>
            [Description("IF")]
            [EnumExtentions.ValueAttribute("1")]
            Individual,
            /// <summary>
            /// なし
            /// </summary>          
            [Description("")]
            [EnumExtentions.ValueAttribute("-1")]
            None
        }

        /// <summary>
        /// GTFSファイル種別
        /// </summary>
        public enum GTFSFile
        {
            /// <summary>
            /// The file name is read from Description, not from the member name: StopTimes maps to
            /// stop_times.txt and AgencyJp to agency_jp.txt.
            /// </summary>
            [Description("agency.txt")]
            Agency,
            [Description("agency_jp.txt")]
            AgencyJp,
            [Description("stops.txt")]
            Stops,
            [Description("routes.txt")]
            Routes,
            [Description("routes_jp.txt")]
            RoutesJp,
            [Description("trips.txt")]
            Trips,
            [Description("office_jp.txt")]
            OfficeJp,
            [Description("stop_times.txt")]
            StopTimes,
            [Description("calendar.txt")]
            Calendar,
            [Description("calendar_dates.txt")]
            CalendarDates,
            [Description("fare_attributes.txt")]
            FareAttributes,
            [Description("fare_rules.txt")]
            FareRules,
            [Description("shapes.txt")]
            Shapes,
            [Description("frequencies.txt")]
            Frequencies,
            [Description("transfers.txt")]
            Transfers,
            [Description("feed_info.txt")]
            FeedInfo,
            [Description("translations.txt")]
            Translations,
            [Description("pattern_jp.txt")]
            PatternJp
        }

        /// <summary>
        /// GTFSファイル形式
        /// </summary>
        public enum GtfsTable
        {
            /// <summary>
            /// Description holds the SQLite table name, and t_agency is the table TAgencyAccess
            /// works on. This enum and GTFSFile both have eighteen members but do not pair one to
            /// one: RoutesJp, OfficeJp, Frequencies and FeedInfo have no table here, while
            /// TFareArea, TTimetable, MCalendar and MHolidays have no file.
            /// </summary>
            [Description("t_agency")]
            TAgency,
            [Description("t_agency_jp")]
            TAgencyJp,
            [Description("t_calendar")]
            TCalendar,
            [Description("t_calendar_dates")]
            TCalendarDates,
            [Description("t_fare_area")]
            TFareArea,
            [Description("t_fare_attributes")]
            TFareAttributes,
            [Description("t_fare_rules")]
            TFareRules,
            [Description("t_pattern_jp")]
            TPatternJp,
            [Description("t_routes")]
            TRoutes,
            [Description("t_shapes")]
            TShapes,
            [Description("t_stops")]
            TStops,
            [Description("t_stop_times")]
            TStopTimes,
            [Description("t_timetable")]
            TTimetable,
            [Description("t_transfers")]
            TTransfers,
            [Description("t_translations")]
            TTranslations,
            [Description("t_trips")]
            TTrips,
            [Description("m_calendar")]
            MCalendar,
            [Description("m_holidays")]
            MHolidays
        }

        /// <summary>
        /// 貼り付け区分
        /// </summary>
        public enum PasteKbn
        {
            /// <summary>
            /// Codes here follow member order from "0" to "3", with None last.
            /// </summary>
            [EnumExtentions.ValueAttribute("0")]
            All,
            [EnumExtentions.ValueAttribute("1")]
            StopsOnly,
            [EnumExtentions.ValueAttribute("2")]
            TripsOnly,
            [EnumExtentions.ValueAttribute("3")]
            None
        }

        /// <summary>
        /// 支払い方法
        /// </summary>
        public enum PaymentMethod
        {
            /// <summary>
            /// AfterBoarding is member 0 with code "0" and BeforeBoarding member 1 with "1", so
            /// order and code agree here, and Description gives the label shown.
            /// </summary>
            [Description("乗車後に支払う")]
            [EnumExtentions.ValueAttribute("0")]
            AfterBoarding,
            [Description("乗車前に支払う")]
            [EnumExtentions.ValueAttribute("1")]
            BeforeBoarding
        }

        /// <summary>
        /// 乗車区分
        /// </summary>
        public enum PickupType
        {
            /// <summary>
            /// Same layout as DropOffType: NotSet is member 0, and Regularly is member 1 with code
            /// "0".
            /// </summary>
            [Description("設定なし")]
            [EnumExtentions.ValueAttribute("")]
            NotSet,
            [Description("乗車可能")]
            [EnumExtentions.ValueAttribute("0")]
            Regularly,
            [Description("乗車不可能")]
            [EnumExtentions.ValueAttribute("1")]
            NoPickup,
        }

        /// <summary>
        /// ○×　基調副正区分
        /// </summary>
        public enum Service
        {
            /// <summary>
            /// 有効
            /// </summary>
            [EnumExtentions.ValueAttribute("1")]
            On,
            /// <summary>
            /// 無効
            /// </summary>
            [EnumExtentions.ValueAttribute("0")]
            Off
        }

        /// <summary>
        /// 乗換区分
        /// </summary>
        public enum TransferKbn
        {
            /// <summary>
            /// Codes follow member order for the first three members, but UnlimitedTransfer is
            /// member 3 with code "-1", so casting the member gives 3, not its code.
            /// </summary>
            [Description("この料金で乗り換え不可")]
            [EnumExtentions.ValueAttribute("0")]
            NotTransfer,
            [Description("1度の乗り換えが可能")]
            [EnumExtentions.ValueAttribute("1")]
            OnceTransfer,
            [Description("2度の乗り換えが可能")]
            [EnumExtentions.ValueAttribute("2")]
            TwiceTransfer,
            [Description("乗り換え回数に制限なし")]
            [EnumExtentions.ValueAttribute("-1")]
            UnlimitedTransfer
        }

        /// <summary>
        /// 曜日
        /// </summary>
        public enum Week
        {
            /// <summary>
            /// Week starts at Monday with code "0" and ends at Sunday with "6", while
            /// System.DayOfWeek numbers Sunday as 0, so the two cannot be cast into each other.
            /// </summary>
            [EnumExtentions.ValueAttribute("0")]
            Monday,
            [EnumExtentions.ValueAttribute("1")]
            Tuesday,
            [EnumExtentions.ValueAttribute("2")]
            Wednesday,
            [EnumExtentions.ValueAttribute("3")]
            Thursday,
            [EnumExtentions.ValueAttribute("4")]
            Friday,
            [EnumExtentions.ValueAttribute("5")]
            Saturday,
            [EnumExtentions.ValueAttribute("6")]
            Sunday
        }
    }
}
