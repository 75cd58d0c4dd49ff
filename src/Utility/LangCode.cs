/*
 * Turns translation language codes into Japanese display names, returning any unknown code
 * unchanged so it can still be shown.
 */
using System.Collections.Generic;

namespace GTFSApp.Utility
{
    /// <summary>
    /// 翻訳の言語コード
    /// </summary>
    public static class LangCode
    {
        /// <summary>
        /// 言語コードと表示名
        /// </summary>
        private static readonly Dictionary<string, string> DESCRIPTIONS = new Dictionary<string, string>
        {
            { "ja", "日本語" },
            { "ja-Hrkt", "よみがな" },
            { "en", "英語" },
            { "zh-Hans", "中国語（簡体字）" },
            { "zh-Hant", "中国語（繁体字）" },
            { "ko", "韓国語" },
            { "de", "ドイツ語" },
            { "fr", "フランス語" },
            { "es", "スペイン語" }
        };

        /// <summary>
        /// 言語コードの表示名を取得する
        /// </summary>
        /// <param name="code">言語コード</param>
        /// <returns>表示名、登録の無いコードはそのまま</returns>
        public static string GetDescription(string code)
        {
            // The null check avoids TryGetValue, which throws on a null key; the lookup is
            // case-sensitive, so "ko" finds its name but "KO" is returned as "KO".
            return code != null && DESCRIPTIONS.TryGetValue(code, out string description) ? description : code;
        }
    }
}
