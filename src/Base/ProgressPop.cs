using System.Collections.Generic;
using System.Windows.Forms;

namespace GTFSApp.Base
{
    /// <summary>
    /// 処理中表示ウィンドウ
    /// </summary>
    public class ProgressPop : Form
    {
        /// <summary>
        /// 表示中のウィンドウ（表示番号ごと）
        /// </summary>
        private static readonly Dictionary<int, ProgressPop> shown = new Dictionary<int, ProgressPop>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private ProgressPop()
        {
            this.Text = "処理中";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new System.Drawing.Size(280, 60);
            this.Controls.Add(new ProgressBar
            {
                Style = ProgressBarStyle.Marquee,
                Location = new System.Drawing.Point(20, 18),
                Size = new System.Drawing.Size(240, 24)
            });
        }

        /// <summary>
        /// 処理中表示を開始する
        /// </summary>
        /// <param name="no">表示番号</param>
        public static void StartShow(int no)
        {
            if (shown.ContainsKey(no))
            {
                return;
            }
            var pop = new ProgressPop();
            shown.Add(no, pop);
            pop.Show();
            pop.Refresh();
        }

        /// <summary>
        /// 処理中表示を終了する
        /// </summary>
        /// <param name="no">表示番号</param>
        public static void StopShow(int no)
        {
            if (shown.TryGetValue(no, out ProgressPop pop))
            {
                shown.Remove(no);
                pop.Close();
                pop.Dispose();
            }
        }
    }
}
