/*
 * Gives the app's forms shared helpers: an Operation kind enum, pasting tab-separated clipboard
 * text into a DataGridView, showing and hiding a progress display, and modal message boxes for
 * information, Yes/No confirmation and errors. Each helper works on its own, and none needs
 * another to be called first.
 */
using GTFSApp.Utility;
using System.Linq;
using System.Windows.Forms;

namespace GTFSApp.Base
{
    /// <summary>
    /// フォーム基底クラス
    /// </summary>
    public class BaseForm : Form
    {
        /// <summary>
        /// 操作区分
        /// </summary>
        public enum Operation
        {
            ADD,
            UPDATE,
            DELETE,
            VIEW,
            NO_OPERATION
        }

        public bool isModify;

        #region 画面共通メソッド
        /// <summary>
        /// 貼り付けメソッド
        /// </summary>
        /// <param name="dgv">貼り付け先</param>
        public void PasteFromClipboard(DataGridView dgv)
        {
            // Only text clipboard contents are used; anything else, or an empty string, leaves the
            // grid unchanged.
            IDataObject dataObj = Clipboard.GetDataObject();
            if (dataObj == null || !dataObj.GetDataPresent(DataFormats.Text))
            {
                return;
            }

            string str = (string)dataObj.GetData(DataFormats.Text);
            if (!string.IsNullOrEmpty(str))
            {
                if (dgv.SelectedCells.Count == 0)
                {
                    return;
                }

                // The paste anchor takes the smallest column and the smallest row among the
                // selected cells separately, so it is the top-left corner of the selection's
                // bounding box even when that cell is not itself selected. Example: selected cells
                // (col 3, row 1) and (col 1, row 4) anchor at column 1, row 1.
                int startCol = dgv.SelectedCells.Cast<DataGridViewCell>().Min(c => c.ColumnIndex);
                int iCol = startCol;
                int iRow = dgv.SelectedCells.Cast<DataGridViewCell>().Min(c => c.RowIndex);
                if (iCol == -1 && iRow == -1)
                {
                    return;
                }

                // CRLF is folded to LF first, then both LF and CR split lines, so each of the
                // three line endings gives one entry per row. Empty entries, such as the one after
                // a trailing newline, are skipped without advancing the row.
                foreach (string line in str.Replace("\r\n", "\n").Split('\n', '\r'))
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        // Lines past the grid's last row are dropped; no rows are added.
                        if (iRow >= dgv.Rows.Count)
                        {
                            break;
                        }

                        // Each line restarts at the anchor column. Example: lines "a TAB b" and "c
                        // TAB d" pasted at column 1, row 2 fill [1,2]=a, [2,2]=b, [1,3]=c,
                        // [2,3]=d.
                        iCol = startCol;

                        foreach (string value in line.Split('\t'))
                        {
                            // Fields past the last column are dropped.
                            if (iCol >= dgv.Columns.Count)
                            {
                                break;
                            }
                            
                            // Each field is assigned as a string, and any conversion to the
                            // column's type is left to the grid.
                            dgv[iCol, iRow].Value = value;
                            iCol++;
                        }
                        iRow++;
                    }
                }
            }
        }

        /// <summary>
        /// プログレスバー表示メソッド
        /// </summary>
        public void OpenProgress()
        {
            // Pairs with CloseProgress, which passes the same argument to ProgressPop.StopShow.
            ProgressPop.StartShow(1);
        }

        /// <summary>
        /// プログレスバー非表示メソッド
        /// </summary>
        public void CloseProgress()
        {
            ProgressPop.StopShow(1);
        }

        /// <summary>
        /// メッセージ表示（Info）
        /// </summary>
        /// <param name="message">表示メッセージ</param>
        /// <returns>OK</returns>
        public DialogResult ShowInfo(string message)
        {
            return MessageBox.Show(
                    message,
                    "情報",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
        }

        /// <summary>
        /// メッセージ表示（Comfirm）
        /// </summary>
        /// <param name="message">表示メッセージ</param>
        /// <returns>Yes or No</returns>
        public DialogResult ShowComfirm(string message)
        {
            return MessageBox.Show(
                    message,
                    "確認",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
        }

        /// <summary>
        /// メッセージ表示（Error）
        /// </summary>
        /// <param name="message">表示メッセージ</param>
        /// <returns>OK</returns>
        public DialogResult ShowError(string message)
        {
            return MessageBox.Show(
                    message,
                    "エラー",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
        }
        #endregion
    }
}
