namespace GTFSApp.Forms
{
    partial class GTFSFrm610
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTFSFrm610));
            this.btnExport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.pnlUnit = new System.Windows.Forms.Panel();
            this.rdoRepresentationAgency = new System.Windows.Forms.RadioButton();
            this.rdoAgency = new System.Windows.Forms.RadioButton();
            this.lblUnit = new System.Windows.Forms.Label();
            this.lblGtfsVersion = new System.Windows.Forms.Label();
            this.pnlVerRdo = new System.Windows.Forms.Panel();
            this.rdoVer3 = new System.Windows.Forms.RadioButton();
            this.rdoVer2 = new System.Windows.Forms.RadioButton();
            this.btnReference = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblGtfs = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDetail = new System.Windows.Forms.Label();
            this.lblOverview = new System.Windows.Forms.Label();
            this.pnlBody.SuspendLayout();
            this.pnlUnit.SuspendLayout();
            this.pnlVerRdo.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(330, 240);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(100, 34);
            this.btnExport.TabIndex = 9;
            this.btnExport.Text = "出力";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.BtnExport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(436, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // pnlBody
            // 
            this.pnlBody.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBody.Controls.Add(this.pnlUnit);
            this.pnlBody.Controls.Add(this.lblUnit);
            this.pnlBody.Controls.Add(this.lblGtfsVersion);
            this.pnlBody.Controls.Add(this.pnlVerRdo);
            this.pnlBody.Controls.Add(this.btnReference);
            this.pnlBody.Controls.Add(this.txtPath);
            this.pnlBody.Controls.Add(this.lblGtfs);
            this.pnlBody.Location = new System.Drawing.Point(12, 101);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(524, 133);
            this.pnlBody.TabIndex = 1;
            // 
            // pnlUnit
            // 
            this.pnlUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUnit.Controls.Add(this.rdoRepresentationAgency);
            this.pnlUnit.Controls.Add(this.rdoAgency);
            this.pnlUnit.Location = new System.Drawing.Point(125, 89);
            this.pnlUnit.Name = "pnlUnit";
            this.pnlUnit.Size = new System.Drawing.Size(229, 30);
            this.pnlUnit.TabIndex = 6;
            // 
            // rdoRepresentationAgency
            // 
            this.rdoRepresentationAgency.AutoSize = true;
            this.rdoRepresentationAgency.Location = new System.Drawing.Point(130, 6);
            this.rdoRepresentationAgency.Name = "rdoRepresentationAgency";
            this.rdoRepresentationAgency.Size = new System.Drawing.Size(83, 16);
            this.rdoRepresentationAgency.TabIndex = 8;
            this.rdoRepresentationAgency.Text = "代表事業者";
            this.rdoRepresentationAgency.UseVisualStyleBackColor = true;
            // 
            // rdoAgency
            // 
            this.rdoAgency.AutoSize = true;
            this.rdoAgency.Checked = true;
            this.rdoAgency.Location = new System.Drawing.Point(13, 6);
            this.rdoAgency.Name = "rdoAgency";
            this.rdoAgency.Size = new System.Drawing.Size(71, 16);
            this.rdoAgency.TabIndex = 7;
            this.rdoAgency.TabStop = true;
            this.rdoAgency.Text = "各事業者";
            this.rdoAgency.UseVisualStyleBackColor = true;
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(31, 98);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(53, 12);
            this.lblUnit.TabIndex = 6;
            this.lblUnit.Text = "出力単位";
            // 
            // lblGtfsVersion
            // 
            this.lblGtfsVersion.AutoSize = true;
            this.lblGtfsVersion.Location = new System.Drawing.Point(31, 59);
            this.lblGtfsVersion.Name = "lblGtfsVersion";
            this.lblGtfsVersion.Size = new System.Drawing.Size(79, 12);
            this.lblGtfsVersion.TabIndex = 3;
            this.lblGtfsVersion.Text = "出力フォーマット";
            // 
            // pnlVerRdo
            // 
            this.pnlVerRdo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlVerRdo.Controls.Add(this.rdoVer3);
            this.pnlVerRdo.Controls.Add(this.rdoVer2);
            this.pnlVerRdo.Location = new System.Drawing.Point(125, 50);
            this.pnlVerRdo.Name = "pnlVerRdo";
            this.pnlVerRdo.Size = new System.Drawing.Size(229, 30);
            this.pnlVerRdo.TabIndex = 3;
            // 
            // rdoVer3
            // 
            this.rdoVer3.AutoSize = true;
            this.rdoVer3.Checked = true;
            this.rdoVer3.Location = new System.Drawing.Point(130, 6);
            this.rdoVer3.Name = "rdoVer3";
            this.rdoVer3.Size = new System.Drawing.Size(86, 16);
            this.rdoVer3.TabIndex = 5;
            this.rdoVer3.TabStop = true;
            this.rdoVer3.Text = "GTFS 第3版";
            this.rdoVer3.UseVisualStyleBackColor = true;
            // 
            // rdoVer2
            // 
            this.rdoVer2.AutoSize = true;
            this.rdoVer2.Location = new System.Drawing.Point(13, 6);
            this.rdoVer2.Name = "rdoVer2";
            this.rdoVer2.Size = new System.Drawing.Size(86, 16);
            this.rdoVer2.TabIndex = 4;
            this.rdoVer2.Text = "GTFS 第2版";
            this.rdoVer2.UseVisualStyleBackColor = true;
            // 
            // btnReference
            // 
            this.btnReference.Location = new System.Drawing.Point(448, 20);
            this.btnReference.Name = "btnReference";
            this.btnReference.Size = new System.Drawing.Size(57, 23);
            this.btnReference.TabIndex = 2;
            this.btnReference.Text = "参照...";
            this.btnReference.UseVisualStyleBackColor = true;
            this.btnReference.Click += new System.EventHandler(this.BtnReference_Click);
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(125, 22);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(317, 19);
            this.txtPath.TabIndex = 1;
            // 
            // lblGtfs
            // 
            this.lblGtfs.AutoSize = true;
            this.lblGtfs.Location = new System.Drawing.Point(31, 25);
            this.lblGtfs.Name = "lblGtfs";
            this.lblGtfs.Size = new System.Drawing.Size(76, 12);
            this.lblGtfs.TabIndex = 0;
            this.lblGtfs.Text = "出力先フォルダ";
            // 
            // pnlHeader
            // 
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.label1);
            this.pnlHeader.Controls.Add(this.lblDetail);
            this.pnlHeader.Controls.Add(this.lblOverview);
            this.pnlHeader.Location = new System.Drawing.Point(12, 12);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(524, 83);
            this.pnlHeader.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(276, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "画面を終了する場合は「終了」ボタンをクリックしてください。";
            // 
            // lblDetail
            // 
            this.lblDetail.AutoSize = true;
            this.lblDetail.Location = new System.Drawing.Point(36, 32);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(287, 12);
            this.lblDetail.TabIndex = 1;
            this.lblDetail.Text = "出力先フォルダを選択し、「作成」ボタンをクリックしてください。";
            // 
            // lblOverview
            // 
            this.lblOverview.AutoSize = true;
            this.lblOverview.Location = new System.Drawing.Point(15, 10);
            this.lblOverview.Name = "lblOverview";
            this.lblOverview.Size = new System.Drawing.Size(369, 12);
            this.lblOverview.TabIndex = 0;
            this.lblOverview.Text = "◆　この画面では登録したダイヤの情報をGTFS-JPファイルとして出力します。";
            // 
            // GTFSFrm610
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 287);
            this.ControlBox = false;
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GTFSFrm610";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GTFS出力";
            this.pnlBody.ResumeLayout(false);
            this.pnlBody.PerformLayout();
            this.pnlUnit.ResumeLayout(false);
            this.pnlUnit.PerformLayout();
            this.pnlVerRdo.ResumeLayout(false);
            this.pnlVerRdo.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblDetail;
        private System.Windows.Forms.Label lblOverview;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Button btnReference;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblGtfs;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rdoVer2;
        private System.Windows.Forms.Panel pnlVerRdo;
        private System.Windows.Forms.RadioButton rdoVer3;
        private System.Windows.Forms.Label lblGtfsVersion;
        private System.Windows.Forms.Panel pnlUnit;
        private System.Windows.Forms.RadioButton rdoRepresentationAgency;
        private System.Windows.Forms.RadioButton rdoAgency;
        private System.Windows.Forms.Label lblUnit;
    }
}
