/*
 * Shows the outcome of an import to the user. The caller sets ResultMessage and Result before the
 * form loads, and the load handler puts the message in a label and binds the table to the grid.
 * Each handler logs START and END. On an exception it logs the exception and shows its message
 * instead of letting it propagate.
 */
using System;
using System.Data;
using System.Reflection;
using GTFSApp.Base;
using log4net;

namespace SQLiteSample.Forms
{
    /// <summary>
    /// 取込結果画面
    /// </summary>
    public partial class GTFSFrm602 : BaseForm
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 登録した経路（RouteName）
        /// </summary>
        public DataTable Result { get; set; }

        /// <summary>
        /// 結果メッセージ
        /// </summary>
        public string ResultMessage { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GTFSFrm602()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        private void GTFSFrm602_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Both properties are read only at load time, so setting them after the form has
                // loaded does not update the screen.
                this.lblMessage.Text = this.ResultMessage;
                this.dgvResult.DataSource = this.Result;
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 閉じるボタンクリック
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                this.Close();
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
