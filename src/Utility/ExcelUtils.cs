/*
 * Helpers for filling NPOI workbook templates and naming output files. Template cells whose whole
 * text is ${Name} are mapping cells. SetMappingDataForRow finds them in a row with IsMappingCell.
 * It overwrites each one with the string property of that name, read by reflection from the data
 * object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace GTFSApp.Utility
{
    /// <summary>
    /// Excelユーティリティクラス（テンプレートのマッピングセルは値が「${プロパティ名}」のセル）
    /// </summary>
    public static class ExcelUtils
    {
        /// <summary>
        /// マッピング記号（${プロパティ名}）
        /// </summary>
        private static readonly Regex MAPPING_MARK = new Regex(@"^\$\{(\w+)\}$");

        /// <summary>
        /// ブック名の記号処理（Excelが開けない記号を「_」に置き換える）
        /// </summary>
        /// <param name="bookName">ブック名（ファイル名）</param>
        /// <returns>置き換え後のブック名</returns>
        public static string ReplaceBookName(string bookName)
        {
            // Each of \ / : * ? " < > | [ ] becomes "_", so "A/B" becomes "A_B".
            return Regex.Replace(bookName, @"[\\/:*?""<>|\[\]]", "_");
        }

        /// <summary>
        /// シート名の記号処理（使えない記号を「_」に置き換え、31文字までにする）
        /// </summary>
        /// <param name="sheetName">シート名</param>
        /// <returns>置き換え後のシート名</returns>
        public static string ReplaceSheetName(string sheetName)
        {
            return WorkbookUtil.CreateSafeSheetName(sheetName, '_');
        }

        /// <summary>
        /// セルの値を文字列で取得
        /// </summary>
        /// <param name="cell">セル</param>
        /// <returns>セルの値</returns>
        public static string GetCellValueString(ICell cell)
        {
            return cell.ToString();
        }

        /// <summary>
        /// マッピングセル（値が「${プロパティ名}」）かどうか
        /// </summary>
        /// <param name="cell">セル</param>
        /// <returns>マッピングセルの場合true</returns>
        public static bool IsMappingCell(ICell cell)
        {
            // The type check comes first so StringCellValue is only read from string cells; the
            // pattern must cover the whole text, so "x${Name}" is not a mapping cell.
            return cell.CellType == CellType.String && MAPPING_MARK.IsMatch(cell.StringCellValue);
        }

        /// <summary>
        /// マッピングセルにデータの同名プロパティの値を設定
        /// </summary>
        /// <param name="cells">行のセル</param>
        /// <param name="data">データ</param>
        public static void SetMappingDataForRow(IEnumerable<ICell> cells, object data)
        {
            foreach (ICell cell in cells.Where(c => IsMappingCell(c)))
            {
                string name = MAPPING_MARK.Match(cell.StringCellValue).Groups[1].Value;
                // Group 1 is the name, e.g. RouteId from ${RouteId}, and the property lookup is
                // exact and case-sensitive. A missing property gives null and throws
                // NullReferenceException. A property that is not a string fails the cast. Once
                // written, the cell no longer holds the mark.
                cell.SetCellValue((string)data.GetType().GetProperty(name).GetValue(data));
            }
        }
    }
}
