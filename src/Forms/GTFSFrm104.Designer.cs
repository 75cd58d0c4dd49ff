namespace GTFSApp.Forms {
    partial class GTFSFrm104 {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTFSFrm104));
            this.pnlUp = new System.Windows.Forms.Panel();
            this.lblMessageItem = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblFromPeriod = new System.Windows.Forms.Label();
            this.lblMark = new System.Windows.Forms.Label();
            this.lblFromRevision = new System.Windows.Forms.Label();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblKara = new System.Windows.Forms.Label();
            this.lblToPeriod = new System.Windows.Forms.Label();
            this.txtFeedVersion = new System.Windows.Forms.TextBox();
            this.lblToTimetable = new System.Windows.Forms.Label();
            this.lblFromTimetable = new System.Windows.Forms.Label();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlUp.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUp
            // 
            this.pnlUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUp.Controls.Add(this.lblMessageItem);
            this.pnlUp.Controls.Add(this.lblMessage);
            this.pnlUp.Location = new System.Drawing.Point(12, 12);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(524, 64);
            this.pnlUp.TabIndex = 0;
            // 
            // lblMessageItem
            // 
            this.lblMessageItem.AutoSize = true;
            this.lblMessageItem.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMessageItem.ForeColor = System.Drawing.Color.Red;
            this.lblMessageItem.Location = new System.Drawing.Point(14, 60);
            this.lblMessageItem.Name = "lblMessageItem";
            this.lblMessageItem.Size = new System.Drawing.Size(0, 15);
            this.lblMessageItem.TabIndex = 1;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(15, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(283, 36);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "◆　下記の改正データを複写します。\r\n　　入力が終わったら「次へ進む」ボタンをクリックしてください。\r\n　　画面を終了する場合は「終了」をクリックしてくだ" +
    "さい。";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblFromPeriod);
            this.panel1.Controls.Add(this.lblMark);
            this.panel1.Controls.Add(this.lblFromRevision);
            this.panel1.Controls.Add(this.dtpEndDate);
            this.panel1.Controls.Add(this.dtpStartDate);
            this.panel1.Controls.Add(this.lblKara);
            this.panel1.Controls.Add(this.lblToPeriod);
            this.panel1.Controls.Add(this.txtFeedVersion);
            this.panel1.Controls.Add(this.lblToTimetable);
            this.panel1.Controls.Add(this.lblFromTimetable);
            this.panel1.Location = new System.Drawing.Point(13, 83);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(523, 173);
            this.panel1.TabIndex = 1;
            // 
            // lblFromPeriod
            // 
            this.lblFromPeriod.Location = new System.Drawing.Point(83, 54);
            this.lblFromPeriod.Name = "lblFromPeriod";
            this.lblFromPeriod.Size = new System.Drawing.Size(424, 12);
            this.lblFromPeriod.TabIndex = 2;
            // 
            // lblMark
            // 
            this.lblMark.AutoSize = true;
            this.lblMark.Location = new System.Drawing.Point(221, 71);
            this.lblMark.Name = "lblMark";
            this.lblMark.Size = new System.Drawing.Size(17, 12);
            this.lblMark.TabIndex = 3;
            this.lblMark.Text = "▼";
            // 
            // lblFromRevision
            // 
            this.lblFromRevision.Location = new System.Drawing.Point(83, 27);
            this.lblFromRevision.Name = "lblFromRevision";
            this.lblFromRevision.Size = new System.Drawing.Size(424, 12);
            this.lblFromRevision.TabIndex = 1;
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Location = new System.Drawing.Point(254, 130);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(123, 19);
            this.dtpEndDate.TabIndex = 9;
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Location = new System.Drawing.Point(83, 130);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(123, 19);
            this.dtpStartDate.TabIndex = 7;
            // 
            // lblKara
            // 
            this.lblKara.AutoSize = true;
            this.lblKara.Location = new System.Drawing.Point(221, 135);
            this.lblKara.Name = "lblKara";
            this.lblKara.Size = new System.Drawing.Size(17, 12);
            this.lblKara.TabIndex = 8;
            this.lblKara.Text = "～";
            // 
            // lblToPeriod
            // 
            this.lblToPeriod.AutoSize = true;
            this.lblToPeriod.Location = new System.Drawing.Point(18, 135);
            this.lblToPeriod.Name = "lblToPeriod";
            this.lblToPeriod.Size = new System.Drawing.Size(53, 12);
            this.lblToPeriod.TabIndex = 6;
            this.lblToPeriod.Text = "公開期間";
            // 
            // txtFeedVersion
            // 
            this.txtFeedVersion.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txtFeedVersion.Location = new System.Drawing.Point(83, 95);
            this.txtFeedVersion.Name = "txtFeedVersion";
            this.txtFeedVersion.Size = new System.Drawing.Size(424, 19);
            this.txtFeedVersion.TabIndex = 5;
            // 
            // lblToTimetable
            // 
            this.lblToTimetable.AutoSize = true;
            this.lblToTimetable.Location = new System.Drawing.Point(18, 98);
            this.lblToTimetable.Name = "lblToTimetable";
            this.lblToTimetable.Size = new System.Drawing.Size(41, 12);
            this.lblToTimetable.TabIndex = 4;
            this.lblToTimetable.Text = "複製先";
            // 
            // lblFromTimetable
            // 
            this.lblFromTimetable.AutoSize = true;
            this.lblFromTimetable.Location = new System.Drawing.Point(18, 27);
            this.lblFromTimetable.Name = "lblFromTimetable";
            this.lblFromTimetable.Size = new System.Drawing.Size(41, 12);
            this.lblFromTimetable.TabIndex = 0;
            this.lblFromTimetable.Text = "複製元";
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(326, 266);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(100, 34);
            this.btnCopy.TabIndex = 2;
            this.btnCopy.Text = "複製";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.BtnCopy_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(436, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // GTFSFrm104
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 312);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlUp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "GTFSFrm104";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "複製";
            this.Load += new System.EventHandler(this.GTFSFrm104_Load);
            this.pnlUp.ResumeLayout(false);
            this.pnlUp.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlUp;
        public System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblMessageItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblToTimetable;
        private System.Windows.Forms.Label lblFromTimetable;
        private System.Windows.Forms.Label lblMark;
        private System.Windows.Forms.Label lblFromRevision;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.Label lblKara;
        private System.Windows.Forms.Label lblToPeriod;
        private System.Windows.Forms.TextBox txtFeedVersion;
        private System.Windows.Forms.Label lblFromPeriod;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnCancel;
    }
}
