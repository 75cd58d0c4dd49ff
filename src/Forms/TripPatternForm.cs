/*
 * Edits a stop-pattern record and a trip headsign in a dialog whose four detail fields can be
 * shown or hidden. A constructor fills the text boxes, either with the headsign alone or with the
 * headsign and the fields of a TPatternJp. The Load handler collapses the form, then checks the
 * detail box if any detail field has text. On OK the trimmed text goes into tPatternJp and
 * tripHeadsign and the form closes with OK, so callers should read those two properties only after
 * that result.
 */
using GTFSApp.Base;
using GTFSApp.DTO.Table;
using System;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    /// <summary>
    /// 停車パターンform
    /// </summary>
    public partial class TripPatternForm : BaseForm
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// TPatternJpテーブルDTO
        /// </summary>
        public TPatternJp tPatternJp { get; set; } = new TPatternJp();

        /// <summary>
        /// 便行先
        /// </summary>
        public string tripHeadsign { get; set; } = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tripHeadsign">便行先</param>
        public TripPatternForm(string tripHeadsign)
        {
            InitializeComponent();

            // The detail text boxes stay empty here, so Load leaves the detail section collapsed.
            this.txtTripHeadsign.Text = tripHeadsign;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tripHeadsign">便行先</param>
        /// <param name="patternJp">TPatternJpテーブルDTO</param>
        public TripPatternForm(string tripHeadsign, TPatternJp patternJp)
        {
            InitializeComponent();

            this.txtJpPatternId.Text = patternJp.JpPatternId;
            this.txtTripHeadsign.Text = tripHeadsign;
            this.txtRouteUpdateDate.Text = patternJp.RouteUpdateDate;
            this.txtOriginStop.Text = patternJp.OriginStop;
            this.txtViaStop.Text = patternJp.ViaStop;
            this.txtDestinationStop.Text = patternJp.DestinationStop;
        }

        private void TripPatternForm_Load(object sender, EventArgs e)
        {
            // The designer lays the form out with the detail fields in place; this removes the 100
            // pixels they take and moves both buttons up to match. For example, a 250-high client
            // area becomes 150 and the OK button moves from Y 212 to 112.
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height - 100);
            btnOK.Location = new System.Drawing.Point(btnOK.Location.X, btnOK.Location.Y - 100);
            btnCancel.Location = new System.Drawing.Point(btnCancel.Location.X, btnCancel.Location.Y - 100);

            // どれか値が入力されているとき
            // 詳細設定をチェック状態にする
            if (!string.IsNullOrEmpty(txtRouteUpdateDate.Text) || !string.IsNullOrEmpty(txtOriginStop.Text) || !string.IsNullOrEmpty(txtViaStop.Text) || !string.IsNullOrEmpty(txtDestinationStop.Text))
            {
                // Checking the box raises CheckedChanged, which shows the fields and adds the 100
                // pixels back. The collapse above must therefore run first, or the form would grow
                // to 350.
                this.chkboxDetail.Checked = true;
            }
        }

        /// <summary>
        /// 詳細設定が変更されたとき
        /// </summary>
        /// <param name="sender">コントロール</param>
        /// <param name="e">イベント</param>
        private void chkboxDetail_CheckedChanged(object sender, EventArgs e)
        {
            // Each toggle shifts the height and both buttons by exactly 100 pixels. The layout
            // stays consistent because CheckedChanged fires only on a real change, so expand and
            // collapse always alternate.
            if (chkboxDetail.Checked)
            {
                lblRouteUpdateDate.Visible = true;
                lblOriginStop.Visible = true;
                lblViaStop.Visible = true;
                lblDestinationStop.Visible = true;
                txtRouteUpdateDate.Visible = true;
                txtOriginStop.Visible = true;
                txtViaStop.Visible = true;
                txtDestinationStop.Visible = true;

                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height + 100);
                btnOK.Location = new System.Drawing.Point(btnOK.Location.X, btnOK.Location.Y + 100);
                btnCancel.Location = new System.Drawing.Point(btnCancel.Location.X, btnCancel.Location.Y + 100);
            }
            else
            {
                lblRouteUpdateDate.Visible = false;
                lblOriginStop.Visible = false;
                lblViaStop.Visible = false;
                lblDestinationStop.Visible = false;
                txtRouteUpdateDate.Visible = false;
                txtOriginStop.Visible = false;
                txtViaStop.Visible = false;
                txtDestinationStop.Visible = false;

                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height - 100);
                btnOK.Location = new System.Drawing.Point(btnOK.Location.X, btnOK.Location.Y - 100);
                btnCancel.Location = new System.Drawing.Point(btnCancel.Location.X, btnCancel.Location.Y - 100);
            }
        }

        /// <summary>
        /// OKボタン押下処理
        /// </summary>
        /// <param name="sender">コントロール</param>
        /// <param name="e">イベント</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            logger.Info("START");

            // Each field is trimmed, and a blank or whitespace-only entry is stored as null.
            // Hidden detail fields are still read, so text typed before unchecking the box is
            // kept.
            tPatternJp.JpPatternId = string.IsNullOrEmpty(txtJpPatternId.Text.Trim()) ? null : txtJpPatternId.Text.Trim();
            tPatternJp.RouteUpdateDate = string.IsNullOrEmpty(txtRouteUpdateDate.Text.Trim()) ? null : txtRouteUpdateDate.Text.Trim();
            tPatternJp.OriginStop = string.IsNullOrEmpty(txtOriginStop.Text.Trim()) ? null : txtOriginStop.Text.Trim();
            tPatternJp.ViaStop = string.IsNullOrEmpty(txtViaStop.Text.Trim()) ? null : txtViaStop.Text.Trim();
            tPatternJp.DestinationStop = string.IsNullOrEmpty(txtDestinationStop.Text.Trim()) ? null : txtDestinationStop.Text.Trim();

            // Unlike the pattern fields, a blank headsign becomes an empty string, not null.
            this.tripHeadsign = txtTripHeadsign.Text.Trim();

            // Setting DialogResult closes a form shown with ShowDialog, after both properties have
            // been filled.
            DialogResult = DialogResult.OK;

            logger.Info("END");
        }

        /// <summary>
        /// Cancelボタン押下処理
        /// </summary>
        /// <param name="sender">コントロール</param>
        /// <param name="e">イベント</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Closes without writing tPatternJp or tripHeadsign.
                DialogResult = DialogResult.Cancel;
                logger.Info("END");
            }
            catch (Exception ex)
            {
                // エラーログ
                logger.Error(ex);
                // エラー表示
                ShowError(ex.Message);
            }
        }
    }
}
