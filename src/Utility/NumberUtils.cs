/*
 * Static helpers that check and reformat numeric text from the screens: an inclusive range check,
 * adding and removing thousands separators, and a fixed decimal-degree format. The parsing helpers
 * return the input unchanged, or false, when the text is not a number.
 */
using System.Globalization;

namespace GTFSApp.Utility
{
    /// <summary>
    /// 数値ユーティリティクラス
    /// </summary>
    public static class NumberUtils
    {
        /// <summary>
        /// 数値が範囲内か
        /// </summary>
        /// <param name="value">数値文字列</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <returns>数値で範囲内の場合はtrue</returns>
        public static bool IsInRange(string value, decimal min, decimal max)
        {
            // Float style rejects thousands separators, so "1,200" gives false; both bounds are
            // inclusive, and null or empty text gives false.
            return decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal d)
                && min <= d && d <= max;
        }

        /// <summary>
        /// 3桁ごとにカンマを付ける（1200 → 1,200）
        /// </summary>
        /// <param name="value">数値文字列</param>
        /// <returns>カンマ付き文字列、数値でない場合はそのまま</returns>
        public static string NumberCommaAdd(string value)
        {
            // Commas are stripped first and parsing uses the current culture. The format keeps at
            // most two decimals, so "1200.456" becomes "1,200.46"; null passes through as null.
            return decimal.TryParse(NumberCommaRemoval(value), out decimal d) ? d.ToString("#,0.##") : value;
        }

        /// <summary>
        /// カンマを取り除く（1,200 → 1200）
        /// </summary>
        /// <param name="value">カンマ付き文字列</param>
        /// <returns>カンマなし文字列</returns>
        public static string NumberCommaRemoval(string value)
        {
            // The null-conditional makes null input return null instead of throwing.
            return value?.Replace(",", "");
        }

        /// <summary>
        /// 緯度経度を度（10進数）の表記にする
        /// </summary>
        /// <param name="value">緯度経度</param>
        /// <returns>度の表記、数値でない場合はそのまま</returns>
        public static string ToDegree(string value)
        {
            // At least one and at most six decimals: "35" becomes "35.0" and "139.1234567" becomes
            // "139.123457".
            return decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal d)
                ? d.ToString("0.0#####", CultureInfo.InvariantCulture) : value;
        }
    }
}
