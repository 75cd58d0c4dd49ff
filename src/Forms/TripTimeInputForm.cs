/*
 * Modal dialog that asks for a reference trip and a time in HH:mm. The constructor fills the combo
 * box with one entry per trip, preselects the last one and shows the old time. OK validates the
 * text, stores the 1-based trip number and the raw text in the read-only properties, and closes
 * with DialogResult.OK. Callers should read TargetTrip and InputTripTime only after that result.
 */
using GTFSApp.Base;
using GTFSApp.Utility;
using log4net;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    /// <summary>
    /// 便時刻入力画面（便追加・時刻シフト）
    /// </summary>
    public partial class TripTimeInputForm : BaseForm
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 基準便の番号（1～便数）
        /// </summary>
        public int TargetTrip { get; private set; }

        /// <summary>
        /// 入力された時刻（HH:mm）
        /// </summary>
        public string InputTripTime { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="oldTime">元の時刻</param>
        /// <param name="tripCount">便数</param>
        public TripTimeInputForm(string oldTime, int tripCount)
        {
            InitializeComponent();
            // Entries are numbered from 1, so with tripCount 3 the list holds 便1 to 便3 and the
            // preselected index 2 is 便3.
            for (int i = 1; i <= tripCount; i++)
            {
                cmbTargetTrip.Items.Add(string.Format("便{0}", i));
            }
            //最後の便を基準便の初期値とする
            cmbTargetTrip.SelectedIndex = tripCount - 1;
            txtTripTime.Text = oldTime;
            logger.Info($"パラメータ（oldTime:{oldTime}, tripCount:{tripCount}）");
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Invalid text leaves both properties unset and the dialog open; the parsed time
                // is discarded and only the text is kept.
                if (!DateTimeUtils.IsTimeFormat(txtTripTime.Text, "HH:mm", out DateTime time))
                {
                    ShowError("時時:分分(00:00～23:59)で入力してください。");
                    return;
                }
                // The index is 0-based, so the third entry (index 2) gives TargetTrip 3.
                TargetTrip = cmbTargetTrip.SelectedIndex + 1;
                InputTripTime = txtTripTime.Text;
                // Setting DialogResult on a modally shown form closes it.
                DialogResult = DialogResult.OK;
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }
    }
}
