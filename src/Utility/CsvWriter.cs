/*
 * Writes CSV lines to a file as UTF-8 without a byte order mark, ending each line with CRLF. The
 * file is overwritten rather than appended to. Dispose must be called to flush and close it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace GTFSApp.Utility
{
    /// <summary>
    /// CSVファイル書き込みクラス（UTF-8、CRLF）
    /// </summary>
    public class CsvWriter : IDisposable
    {
        /// <summary>
        /// 書き込み先
        /// </summary>
        private readonly StreamWriter writer;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">出力パス</param>
        public CsvWriter(string path)
        {
            writer = new StreamWriter(path, false, new UTF8Encoding(false)) { NewLine = "\r\n" };
        }

        /// <summary>
        /// 各項目をダブルクォートで囲んで1行書く
        /// </summary>
        /// <param name="fields">項目</param>
        public void WriteLine(IEnumerable<string> fields)
        {
            // Null fields become "" and embedded quotes are doubled, so a"b is written as "a""b".
            writer.WriteLine(string.Join(",", fields.Select(f => "\"" + (f ?? string.Empty).Replace("\"", "\"\"") + "\"")));
        }

        /// <summary>
        /// 各項目をクォートせずに1行書く
        /// </summary>
        /// <param name="fields">項目</param>
        public void WriteLineWithoutQuote(IEnumerable<string> fields)
        {
            // No escaping is done: commas, quotes or line breaks inside a field are written as
            // they are, and null fields come out empty.
            writer.WriteLine(string.Join(",", fields));
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            writer.Dispose();
        }
    }
}
