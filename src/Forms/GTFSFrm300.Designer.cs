using System;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO; 
using GTFSApp.DAO.Table;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using log4net;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.IO.Compression;

namespace GTFSApp.Forms
{
    partial class GTFSFrm300
    {
        private const string FOLDER_FILTER = "xlsxファイル(*.xlsx)|*.xlsx";
        private const string FOLDER_TITLE = "保存先を選択してください";
        struct ScheduleForHour
        {
            public string Time { get; set; }
            public string Minutes { get; set; }
        }

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(GTFSFrm300));
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cmbPillar = new System.Windows.Forms.ComboBox();
            this.lblPillar = new System.Windows.Forms.Label();
            this.cmbStartTime = new System.Windows.Forms.ComboBox();
            this.cmbEndTime = new System.Windows.Forms.ComboBox();
            this.lblDisplayTime = new System.Windows.Forms.Label();
            this.lblKara = new System.Windows.Forms.Label();
            this.pnlRouteRdo = new System.Windows.Forms.Panel();
            this.rdoAllRoute = new System.Windows.Forms.RadioButton();
            this.rdoSelectRoute = new System.Windows.Forms.RadioButton();
            this.pnlRouteRdo.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPrint.Location = new System.Drawing.Point(14, 146);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(100, 34);
            this.btnPrint.TabIndex = 7;
            this.btnPrint.Text = "印刷";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(120, 146);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // cmbPillar
            // 
            this.cmbPillar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPillar.FormattingEnabled = true;
            this.cmbPillar.Location = new System.Drawing.Point(14, 24);
            this.cmbPillar.Name = "cmbPillar";
            this.cmbPillar.Size = new System.Drawing.Size(204, 20);
            this.cmbPillar.TabIndex = 1;
            this.cmbPillar.SelectedIndexChanged += new System.EventHandler(this.CmbPillar_SelectedIndexChanged);
            // 
            // lblPillar
            // 
            this.lblPillar.AutoSize = true;
            this.lblPillar.Location = new System.Drawing.Point(12, 9);
            this.lblPillar.Name = "lblPillar";
            this.lblPillar.Size = new System.Drawing.Size(41, 12);
            this.lblPillar.TabIndex = 0;
            this.lblPillar.Text = "標柱名";
            // 
            // cmbStartTime
            // 
            this.cmbStartTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStartTime.FormattingEnabled = true;
            this.cmbStartTime.Location = new System.Drawing.Point(14, 67);
            this.cmbStartTime.Name = "cmbStartTime";
            this.cmbStartTime.Size = new System.Drawing.Size(84, 20);
            this.cmbStartTime.TabIndex = 3;
            // 
            // cmbEndTime
            // 
            this.cmbEndTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEndTime.FormattingEnabled = true;
            this.cmbEndTime.Location = new System.Drawing.Point(134, 67);
            this.cmbEndTime.Name = "cmbEndTime";
            this.cmbEndTime.Size = new System.Drawing.Size(84, 20);
            this.cmbEndTime.TabIndex = 5;
            // 
            // lblDisplayTime
            // 
            this.lblDisplayTime.AutoSize = true;
            this.lblDisplayTime.Location = new System.Drawing.Point(12, 52);
            this.lblDisplayTime.Name = "lblDisplayTime";
            this.lblDisplayTime.Size = new System.Drawing.Size(53, 12);
            this.lblDisplayTime.TabIndex = 2;
            this.lblDisplayTime.Text = "表示時間";
            // 
            // lblKara
            // 
            this.lblKara.AutoSize = true;
            this.lblKara.Location = new System.Drawing.Point(108, 71);
            this.lblKara.Name = "lblKara";
            this.lblKara.Size = new System.Drawing.Size(17, 12);
            this.lblKara.TabIndex = 4;
            this.lblKara.Text = "～";
            // 
            // pnlRouteRdo
            // 
            this.pnlRouteRdo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRouteRdo.Controls.Add(this.rdoAllRoute);
            this.pnlRouteRdo.Controls.Add(this.rdoSelectRoute);
            this.pnlRouteRdo.Location = new System.Drawing.Point(14, 101);
            this.pnlRouteRdo.Name = "pnlRouteRdo";
            this.pnlRouteRdo.Size = new System.Drawing.Size(204, 33);
            this.pnlRouteRdo.TabIndex = 6;
            // 
            // rdoAllRoute
            // 
            this.rdoAllRoute.AutoSize = true;
            this.rdoAllRoute.Location = new System.Drawing.Point(115, 7);
            this.rdoAllRoute.Name = "rdoAllRoute";
            this.rdoAllRoute.Size = new System.Drawing.Size(59, 16);
            this.rdoAllRoute.TabIndex = 1;
            this.rdoAllRoute.TabStop = true;
            this.rdoAllRoute.Text = "全経路";
            this.rdoAllRoute.UseVisualStyleBackColor = true;
            // 
            // rdoSelectRoute
            // 
            this.rdoSelectRoute.AutoSize = true;
            this.rdoSelectRoute.Location = new System.Drawing.Point(15, 7);
            this.rdoSelectRoute.Name = "rdoSelectRoute";
            this.rdoSelectRoute.Size = new System.Drawing.Size(71, 16);
            this.rdoSelectRoute.TabIndex = 0;
            this.rdoSelectRoute.TabStop = true;
            this.rdoSelectRoute.Text = "選択経路";
            this.rdoSelectRoute.UseVisualStyleBackColor = true;
            // 
            // GTFSFrm300
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(233, 192);
            this.Controls.Add(this.pnlRouteRdo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblPillar);
            this.Controls.Add(this.lblKara);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.cmbPillar);
            this.Controls.Add(this.cmbEndTime);
            this.Controls.Add(this.lblDisplayTime);
            this.Controls.Add(this.cmbStartTime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GTFSFrm300";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "時刻表印刷画面";
            this.Load += new System.EventHandler(this.GTFSFrm300_Load);
            this.pnlRouteRdo.ResumeLayout(false);
            this.pnlRouteRdo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cmbPillar;
        private System.Windows.Forms.Label lblPillar;
        private System.Windows.Forms.ComboBox cmbStartTime;
        private System.Windows.Forms.ComboBox cmbEndTime;
        private System.Windows.Forms.Label lblDisplayTime;
        private System.Windows.Forms.Label lblKara;
        private System.Windows.Forms.Panel pnlRouteRdo;
        private System.Windows.Forms.RadioButton rdoAllRoute;
        private System.Windows.Forms.RadioButton rdoSelectRoute;
    }
}
