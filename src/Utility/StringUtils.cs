/*
 * String conversions for naming and readings. ToSnakeCase and ToUpperCamelCase convert between
 * property names and underscore names. TrimmingInputText strips half- and full-width blanks, and
 * GetConvertKana folds katakana into hiragana. GetConvertAlphabet turns hiragana into capitalised
 * romaji through the ROMAJI table. Characters outside that table, including katakana, pass through
 * unchanged, so hiragana input such as GetConvertKana's output gives the fullest result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace GTFSApp.Utility
{
    /// <summary>
    /// 文字列ユーティリティクラス
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// ひらがなとローマ字の対応（拗音を先に置く）
        /// </summary>
        private static readonly Dictionary<string, string> ROMAJI = new Dictionary<string, string>
        {
            {"きゃ","kya"},{"きゅ","kyu"},{"きょ","kyo"},{"しゃ","sha"},{"しゅ","shu"},{"しょ","sho"},
            {"ちゃ","cha"},{"ちゅ","chu"},{"ちょ","cho"},{"にゃ","nya"},{"にゅ","nyu"},{"にょ","nyo"},
            {"ひゃ","hya"},{"ひゅ","hyu"},{"ひょ","hyo"},{"みゃ","mya"},{"みゅ","myu"},{"みょ","myo"},
            {"りゃ","rya"},{"りゅ","ryu"},{"りょ","ryo"},{"ぎゃ","gya"},{"ぎゅ","gyu"},{"ぎょ","gyo"},
            {"じゃ","ja"},{"じゅ","ju"},{"じょ","jo"},{"びゃ","bya"},{"びゅ","byu"},{"びょ","byo"},
            {"ぴゃ","pya"},{"ぴゅ","pyu"},{"ぴょ","pyo"},
            {"あ","a"},{"い","i"},{"う","u"},{"え","e"},{"お","o"},
            {"か","ka"},{"き","ki"},{"く","ku"},{"け","ke"},{"こ","ko"},
            {"さ","sa"},{"し","shi"},{"す","su"},{"せ","se"},{"そ","so"},
            {"た","ta"},{"ち","chi"},{"つ","tsu"},{"て","te"},{"と","to"},
            {"な","na"},{"に","ni"},{"ぬ","nu"},{"ね","ne"},{"の","no"},
            {"は","ha"},{"ひ","hi"},{"ふ","fu"},{"へ","he"},{"ほ","ho"},
            {"ま","ma"},{"み","mi"},{"む","mu"},{"め","me"},{"も","mo"},
            {"や","ya"},{"ゆ","yu"},{"よ","yo"},
            {"ら","ra"},{"り","ri"},{"る","ru"},{"れ","re"},{"ろ","ro"},
            {"わ","wa"},{"を","o"},{"ん","n"},
            {"が","ga"},{"ぎ","gi"},{"ぐ","gu"},{"げ","ge"},{"ご","go"},
            {"ざ","za"},{"じ","ji"},{"ず","zu"},{"ぜ","ze"},{"ぞ","zo"},
            {"だ","da"},{"ぢ","ji"},{"づ","zu"},{"で","de"},{"ど","do"},
            {"ば","ba"},{"び","bi"},{"ぶ","bu"},{"べ","be"},{"ぼ","bo"},
            {"ぱ","pa"},{"ぴ","pi"},{"ぷ","pu"},{"ぺ","pe"},{"ぽ","po"},
            {"ぁ","a"},{"ぃ","i"},{"ぅ","u"},{"ぇ","e"},{"ぉ","o"},{"ゃ","ya"},{"ゅ","yu"},{"ょ","yo"},
            {"ー",""},{"　"," "}
        };

        /// <summary>
        /// UpperCamelCaseをsnake_caseに変換する（AgencyId → agency_id）
        /// </summary>
        /// <param name="str">変換元</param>
        /// <returns>変換後</returns>
        public static string ToSnakeCase(this string str)
        {
            // Every capital except the first gets an underscore before it: "AgencyId" gives
            // "agency_id", and consecutive capitals are split, so "GTFSId" gives "g_t_f_s_id".
            return Regex.Replace(str, "(?<!^)([A-Z])", "_$1").ToLower();
        }

        /// <summary>
        /// snake_caseをUpperCamelCaseに変換する（agency_jp → AgencyJp）
        /// </summary>
        /// <param name="str">変換元</param>
        /// <returns>変換後</returns>
        public static string ToUpperCamelCase(this string str)
        {
            // Empty parts from leading or doubled underscores are dropped and the rest of each
            // part is lowercased, so "route__ID" gives "RouteId".
            return string.Concat(str.Split('_').Where(s => s.Length > 0).Select(s => char.ToUpper(s[0]) + s.Substring(1).ToLower()));
        }

        /// <summary>
        /// 入力文字列の前後の空白（全角を含む）を取り除く
        /// </summary>
        /// <param name="str">入力文字列</param>
        /// <returns>変換後</returns>
        public static string TrimmingInputText(this string str)
        {
            // Null returns null; only the listed characters are removed, and only at the two ends.
            return str?.Trim(' ', '　', '\t', '\r', '\n');
        }

        /// <summary>
        /// 読み仮名（ひらがな）を取得する。カタカナはひらがなに変換し、それ以外の文字はそのまま残す
        /// </summary>
        /// <param name="str">変換元</param>
        /// <returns>ひらがな</returns>
        public static string GetConvertKana(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            // Katakana ァ (U+30A1) to ヶ (U+30F6) sit 0x60 above the matching hiragana, so カ U+30AB
            // becomes か U+304B; the long-vowel mark ー is outside the range and kept.
            return new string(str.Select(c => ('ァ' <= c && c <= 'ヶ') ? (char)(c - 0x60) : c).ToArray());
        }

        /// <summary>
        /// ひらがなをローマ字（ヘボン式）に変換する
        /// </summary>
        /// <param name="str">ひらがな</param>
        /// <returns>ローマ字</returns>
        public static string GetConvertAlphabet(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            StringBuilder sb = new StringBuilder();
            // doubleNext records a preceding small っ, which is dropped itself and doubles the
            // first consonant of the next sound.
            bool doubleNext = false;
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == 'っ')
                {
                    // A trailing っ sets the flag with no sound after it, so it adds nothing to the
                    // result.
                    doubleNext = true;
                    continue;
                }

                string romaji;
                // Two-character pairs are tried before single characters, so a contracted sound
                // such as きょ maps to "kyo" instead of "ki" plus "yo"; i++ then skips the second
                // character.
                string key = i + 1 < str.Length ? str.Substring(i, 2) : null;
                if (key != null && ROMAJI.TryGetValue(key, out romaji))
                {
                    i++;
                }
                else if (!ROMAJI.TryGetValue(str[i].ToString(), out romaji))
                {
                    // Characters absent from the table, such as kanji or Latin letters, are copied
                    // unchanged.
                    romaji = str[i].ToString();
                }

                if (doubleNext && romaji.Length > 0)
                {
                    // Sounds starting with "ch" take "t" instead: まっちゃ gives "ma", then "cha"
                    // becomes "tcha", so the result is "Matcha". An empty mapping such as ー clears
                    // the flag without doubling.
                    romaji = (romaji.StartsWith("ch") ? "t" : romaji.Substring(0, 1)) + romaji;
                }
                doubleNext = false;
                sb.Append(romaji);
            }

            string result = sb.ToString();
            // Only the first character is uppercased, so きょう gives "Kyou".
            return result.Length > 0 ? char.ToUpper(result[0]) + result.Substring(1) : result;
        }
    }
}
