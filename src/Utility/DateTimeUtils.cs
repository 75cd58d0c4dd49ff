/*
 * Converts date and time strings between the display form and the storage form. Dates move between
 * yyyyMMdd and yyyy/MM/dd through exact parsing in IsDateFormat. Times are normalised through
 * IsTimeFormat48h, which first tries an ordinary clock parse and then accepts hours from 24 to 47
 * by testing the hour minus 24. Each converter returns its input unchanged when the conversion
 * does not apply.
 */
using System;
using System.Linq;

namespace GTFSApp.Utility
{
    public static class DateTimeUtils
    {
        /// <summary>
        /// 画面表示用の日付のフォーマットに変換する
        /// </summary>
        /// <param name="strDate"></param>
        /// <returns></returns>
        public static string ToDisplayDate(this string strDate)
        {
            DateTime tmpDate;
            // The provider is null, so parsing uses the current culture, and the '/' in these
            // patterns stands for that culture's date separator, both when parsing and when
            // formatting.
            if (IsDateFormat(strDate, "yyyyMMdd", out tmpDate))
            {
                return tmpDate.ToString("yyyy/MM/dd");
            }
            else
            {
                // Anything that does not parse exactly as yyyyMMdd, including null or an
                // impossible day, is passed back as given.
                return strDate;
            }
        }
        
        /// <summary>
        /// DB格納用の日付のフォーマットに変換する
        /// </summary>
        /// <param name="strDate"></param>
        /// <returns></returns>
        public static string ToDBDate(this string strDate)
        {
            DateTime tmpDate;
            // Reverse of ToDisplayDate. Only an exact yyyy/MM/dd string with a two-digit month and
            // day is rewritten; anything else is returned unchanged.
            if (IsDateFormat(strDate, "yyyy/MM/dd", out tmpDate))
            {
                return tmpDate.ToString("yyyyMMdd");
            }
            else
            {
                return strDate;
            }
        }

        /// <summary>
        /// 日付が指定のフォーマットになっているか
        /// </summary>
        /// <param name="date"></param>
        /// <param name="format"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        public static bool IsDateFormat(string date, string format, out DateTime d)
        {
            // Exact parse with no whitespace allowed. Null input gives false, and d holds
            // DateTime.MinValue on failure.
            return DateTime.TryParseExact(date, format, null, System.Globalization.DateTimeStyles.None, out d);
        }

        /// <summary>
        /// 画面表示用の時刻のフォーマットに変換する
        /// </summary>
        /// <param name="strTime"></param>
        /// <returns></returns>
        public static string GetDisplayTime(this string strTime)
        {
            // A null strTime throws here. Only three-part H:m:s values are converted, so a
            // two-part value such as 7:05 is returned as is.
            var splittedTime = strTime.Split(':');
            if (splittedTime.Length == 3) //時間の部分が1桁の場合は「03」のように変換する
            {
                string str ;
                // Each part is left-padded to two digits, so 7:5:0 becomes 07:05:00. A part longer
                // than two digits is left as it is.
                str = string.Join(":", splittedTime.Select(ss => ss.PadLeft(2, '0')));
                string outStr;
                // For 07:05:00 the ordinary parse gives 07:05. For 25:30:00 that parse fails, and
                // the branch for hours of 24 and above returns 25:30, dropping the seconds.
                if (IsTimeFormat48h(str, "HH:mm", out outStr))
                {
                    return outStr;
                }
                else
                {
                    // Returns the padded text when neither parse accepts it, for example with an
                    // hour of 48 or more.
                    return str;
                }
            }
            else
            {
                return strTime;
            }
          
        }

        /// <summary>
        /// カンマの無い時刻のフォーマットに変換する
        /// </summary>
        /// <param name="strTime"></param>
        /// <returns></returns>
        public static string GetNoColonTime(this string strTime)
        {
            string outStr;
            // Examples: 07:05:00 becomes 0705, 0705 stays 0705, and 25:30:00 becomes 2530. A value
            // such as 7:05 fails both paths, because its hour minus 24 is negative, and is
            // returned unchanged.
            if (IsTimeFormat48h(strTime, "HHmm", out outStr))
            {
                return outStr;
            }
            else
            {
                return strTime;
            }
        }

        /// <summary>
        /// 時刻が指定のフォーマットになっているか
        /// </summary>
        /// <param name="time"></param>
        /// <param name="format"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        public static bool IsTimeFormat(string time, string format, out DateTime d)
        {
            return DateTime.TryParseExact(time, format, null, System.Globalization.DateTimeStyles.None, out d);
        }

        /// <summary>
        /// 日付の形式を修正する
        /// </summary>
        /// <param name="date"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool CorrectDateFormat(string date,out string result)
        {
            // result stays null whenever false is returned. A null date throws in Regex.IsMatch.
            result = null;
            const string datePattern = @"(?<yyyy>\d{4})/(?<M>\d{1,2})/(?<d>\d{1,2})";
            // The pattern is not anchored, so it finds a date anywhere inside the text. It checks
            // only digit counts, not whether the month or day is in range.
            if (System.Text.RegularExpressions.Regex.IsMatch(date, datePattern) == false)
            {
                return false;
            }
            var match = System.Text.RegularExpressions.Regex.Match(date, datePattern);
            // When the month and day both already have two digits, the whole input is returned,
            // including any text around the match.
            if (match.Groups["M"].Value.Length == 2
                && match.Groups["d"].Value.Length == 2)
            {
                result = date;
                return true;
            }

            // Otherwise the result is rebuilt from the captured groups alone, so surrounding text
            // is dropped. A four-digit year followed by /3/7 becomes year/03/07, and year/12/7
            // becomes year/12/07.
            result = match.Groups["yyyy"].Value + "/";

            if (match.Groups["M"].Value.Length == 1)
            {
                result += "0" + match.Groups["M"].Value + "/";
            }
            else
            {
                result += match.Groups["M"].Value + "/";
            }

            if (match.Groups["d"].Value.Length == 1)
            {
                result += "0" + match.Groups["d"].Value;
            }
            else
            {
                result += match.Groups["d"].Value;
            }

            return true;
        }

        /// <summary>
        /// 24時以降も含めて、時刻が指定のフォーマットになっているか
        /// </summary>
        /// <param name="time"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static bool IsTimeFormat48h(string time, string format,out string st)
        {
            // st starts as the input, so callers get the original text back whenever false is
            // returned.
            st = time;
            string pattern = string.Empty;

            if (string.IsNullOrEmpty(time)) { return false; }

            DateTime d;
            DateTime tempdate;
            // A three-part input is first parsed as HH:mm:ss and then written in the requested
            // format, which lets a value with seconds come out as HH:mm or HHmm.
            if (time.Split(':').Length == 3)
            {
                if (IsTimeFormat(time, "HH:mm:ss", out d))
                {
                    st = d.ToString(format);
                    return true;
                }
            }
            else
            {
                // Otherwise the input must already match format exactly, for example 0705 for
                // HHmm.
                if (IsTimeFormat(time, format, out tempdate))
                {
                    st = tempdate.ToString(format);
                    return true;
                }
            }

            #region 24時以降の場合
            // Reached only when the ordinary parse failed. Each branch subtracts 24 from the hour
            // and checks the rest as a normal time, so hours 24 to 47 pass. Hours of 48 or more,
            // and hours below 24 whose ordinary parse failed, give false. On success st keeps the
            // original digits and is not reformatted.
            if (format.Equals("HH:mm:ss"))
            {
                pattern = @"(?<HH>\d{1,2}):(?<mm>\d{1,2}):(?<ss>\d{1,2})";
                if (System.Text.RegularExpressions.Regex.IsMatch(time, pattern) == false) { return false; }
                // Regex.Match takes the first occurrence anywhere in the string, since the
                // patterns are unanchored.
                var match = System.Text.RegularExpressions.Regex.Match(time, pattern);
                int t1 = (int.Parse(match.Groups["HH"].Value) - 24);
                // For example, 25:30:00 is tested as 01:30:00, which parses, so st becomes
                // 25:30:00.
                if (IsTimeFormat(t1.ToString().PadLeft(2, '0') + ":" + match.Groups["mm"].Value + ":" + match.Groups["ss"].Value, format, out d))
                {
                    st = match.Groups["HH"].Value + ":" + match.Groups["mm"].Value + ":" + match.Groups["ss"].Value;
                    return true;
                }
            }
            else if (format.Equals("HHmm"))
            {
                // The colon is optional here, so both 25:30 and 2530 match. For 25:30:00 only the
                // first two parts are captured, giving 2530.
                pattern = @"(?<HH>\d{1,2}):?(?<mm>\d{1,2})";
                if (System.Text.RegularExpressions.Regex.IsMatch(time, pattern) == false) { return false; }
                var match = System.Text.RegularExpressions.Regex.Match(time, pattern);
                int t1 = (int.Parse(match.Groups["HH"].Value) - 24);
                if (IsTimeFormat(t1.ToString().PadLeft(2, '0') + match.Groups["mm"].Value, format, out d))
                {
                    st = match.Groups["HH"].Value + match.Groups["mm"].Value;
                    return true;
                }
            }
            else if (format.Equals("HH:mm"))
            {
                // For a three-part input only hours and minutes are captured, so the seconds are
                // dropped from st.
                pattern = @"(?<HH>\d{1,2}):(?<mm>\d{1,2})";
                if (System.Text.RegularExpressions.Regex.IsMatch(time, pattern) == false) { return false; }
                var match = System.Text.RegularExpressions.Regex.Match(time, pattern);
                int t1 = (int.Parse(match.Groups["HH"].Value) - 24);
                if (IsTimeFormat(t1.ToString().PadLeft(2, '0') + ":" + match.Groups["mm"].Value, format, out d))
                {
                    st = match.Groups["HH"].Value + ":" + match.Groups["mm"].Value;
                    return true;
                }
            }
            #endregion

            // Also reached when format is none of the three handled patterns.
            return false;
        }
    }
}
