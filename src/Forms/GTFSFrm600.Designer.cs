namespace GTFSApp.Forms
{
    partial class GTFSFrm600
    {
        /// <summary>
        /// 必要なデザイナー変数です。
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTFSFrm600));
            this.pnlBody = new System.Windows.Forms.Panel();
            this.rdoFolder = new System.Windows.Forms.RadioButton();
            this.rdoZip = new System.Windows.Forms.RadioButton();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.pgbProgressBar = new System.Windows.Forms.ProgressBar();
            this.lblProgressDescription = new System.Windows.Forms.Label();
            this.btnReference = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblGtfs = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblDetail = new System.Windows.Forms.Label();
            this.lblOverview = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.pnlBody.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBody
            // 
            this.pnlBody.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBody.Controls.Add(this.rdoFolder);
            this.pnlBody.Controls.Add(this.rdoZip);
            this.pnlBody.Controls.Add(this.pnlProgress);
            this.pnlBody.Controls.Add(this.btnReference);
            this.pnlBody.Controls.Add(this.txtPath);
            this.pnlBody.Controls.Add(this.lblGtfs);
            this.pnlBody.Location = new System.Drawing.Point(12, 101);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(524, 171);
            this.pnlBody.TabIndex = 1;
            // 
            // rdoFolder
            // 
            this.rdoFolder.AutoSize = true;
            this.rdoFolder.Location = new System.Drawing.Point(145, 20);
            this.rdoFolder.Name = "rdoFolder";
            this.rdoFolder.Size = new System.Drawing.Size(117, 16);
            this.rdoFolder.TabIndex = 5;
            this.rdoFolder.Text = "フォルダ指定取込み";
            this.rdoFolder.UseVisualStyleBackColor = true;
            // 
            // rdoZip
            // 
            this.rdoZip.AutoSize = true;
            this.rdoZip.Checked = true;
            this.rdoZip.Location = new System.Drawing.Point(17, 21);
            this.rdoZip.Name = "rdoZip";
            this.rdoZip.Size = new System.Drawing.Size(108, 16);
            this.rdoZip.TabIndex = 4;
            this.rdoZip.TabStop = true;
            this.rdoZip.Text = "Zipファイル取込み";
            this.rdoZip.UseVisualStyleBackColor = true;
            this.rdoZip.CheckedChanged += new System.EventHandler(this.rdoZip_CheckedChanged);
            // 
            // pnlProgress
            // 
            this.pnlProgress.Controls.Add(this.pgbProgressBar);
            this.pnlProgress.Controls.Add(this.lblProgressDescription);
            this.pnlProgress.Location = new System.Drawing.Point(17, 95);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(488, 55);
            this.pnlProgress.TabIndex = 3;
            // 
            // pgbProgressBar
            // 
            this.pgbProgressBar.Location = new System.Drawing.Point(0, 15);
            this.pgbProgressBar.Name = "pgbProgressBar";
            this.pgbProgressBar.Size = new System.Drawing.Size(488, 23);
            this.pgbProgressBar.TabIndex = 2;
            // 
            // lblProgressDescription
            // 
            this.lblProgressDescription.AutoSize = true;
            this.lblProgressDescription.Location = new System.Drawing.Point(-2, 0);
            this.lblProgressDescription.Name = "lblProgressDescription";
            this.lblProgressDescription.Size = new System.Drawing.Size(47, 12);
            this.lblProgressDescription.TabIndex = 1;
            this.lblProgressDescription.Text = "処理中...";
            // 
            // btnReference
            // 
            this.btnReference.Location = new System.Drawing.Point(448, 54);
            this.btnReference.Name = "btnReference";
            this.btnReference.Size = new System.Drawing.Size(57, 23);
            this.btnReference.TabIndex = 2;
            this.btnReference.Text = "参照...";
            this.btnReference.UseVisualStyleBackColor = true;
            this.btnReference.Click += new System.EventHandler(this.BtnReference_Click);
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(109, 56);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(333, 19);
            this.txtPath.TabIndex = 1;
            // 
            // lblGtfs
            // 
            this.lblGtfs.AutoSize = true;
            this.lblGtfs.Location = new System.Drawing.Point(17, 59);
            this.lblGtfs.Name = "lblGtfs";
            this.lblGtfs.Size = new System.Drawing.Size(88, 12);
            this.lblGtfs.TabIndex = 0;
            this.lblGtfs.Text = "GTFS-JPファイル";
            // 
            // pnlHeader
            // 
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.lblDetail);
            this.pnlHeader.Controls.Add(this.lblOverview);
            this.pnlHeader.Location = new System.Drawing.Point(12, 12);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(524, 83);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblDetail
            // 
            this.lblDetail.AutoSize = true;
            this.lblDetail.Location = new System.Drawing.Point(36, 32);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(342, 24);
            this.lblDetail.TabIndex = 1;
            this.lblDetail.Text = "GTFS-JPのzipファイルを選択し、「取り込み」ボタンをクリックしてください。\r\n画面を終了する場合は「終了」ボタンをクリックしてください。";
            // 
            // lblOverview
            // 
            this.lblOverview.AutoSize = true;
            this.lblOverview.Location = new System.Drawing.Point(15, 10);
            this.lblOverview.Name = "lblOverview";
            this.lblOverview.Size = new System.Drawing.Size(249, 12);
            this.lblOverview.TabIndex = 0;
            this.lblOverview.Text = "◆\u3000この画面ではGTFS-JPファイルを取り込みます。";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(436, 279);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(330, 278);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(100, 34);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "取り込み";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.BtnImport_Click);
            // 
            // GTFSFrm600
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 325);
            this.ControlBox = false;
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GTFSFrm600";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GTFS取込";
            this.pnlBody.ResumeLayout(false);
            this.pnlBody.PerformLayout();
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblGtfs;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblOverview;
        private System.Windows.Forms.Label lblDetail;
        private System.Windows.Forms.Button btnReference;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Panel pnlProgress;
        private System.Windows.Forms.ProgressBar pgbProgressBar;
        private System.Windows.Forms.Label lblProgressDescription;
        private System.Windows.Forms.RadioButton rdoFolder;
        private System.Windows.Forms.RadioButton rdoZip;
    }
}
