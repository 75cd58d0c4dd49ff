/*
 * Shows a table of errors by file, line and column in a read-only grid and closes on a button
 * click. Result must be set before the form is shown, because the grid binds to it only once, on
 * load.
 */
using System;
using System.Data;
using System.Reflection;
using GTFSApp.Base;
using log4net;

namespace SQLiteSample.Forms
{
    /// <summary>
    /// 取込エラー一覧画面
    /// </summary>
    public partial class GTFSFrm601 : BaseForm
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// エラー一覧（FileName, LineNo, Column, Message）
        /// </summary>
        public DataTable Result { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GTFSFrm601()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        private void GTFSFrm601_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // With AutoGenerateColumns off, only the table columns named FileName, LineNo,
                // Column and Message appear, each in its designer column; a null Result shows an
                // empty grid.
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
