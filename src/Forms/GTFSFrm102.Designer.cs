namespace GTFSApp.Forms
{
    partial class GTFSFrm102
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

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTFSFrm102));
            this.pnlUp = new System.Windows.Forms.Panel();
            this.lblMessageItem = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pnlInput = new System.Windows.Forms.Panel();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPeriod = new System.Windows.Forms.Label();
            this.txtFeedVersion = new System.Windows.Forms.TextBox();
            this.lblFeedVersion = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.pnlUp.SuspendLayout();
            this.pnlInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUp
            // 
            this.pnlUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUp.Controls.Add(this.lblMessageItem);
            this.pnlUp.Controls.Add(this.lblMessage);
            this.pnlUp.Location = new System.Drawing.Point(12, 12);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(524, 55);
            this.pnlUp.TabIndex = 0;
            // 
            // lblMessageItem
            // 
            this.lblMessageItem.AutoSize = true;
            this.lblMessageItem.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMessageItem.ForeColor = System.Drawing.Color.Red;
            this.lblMessageItem.Location = new System.Drawing.Point(29, 46);
            this.lblMessageItem.Name = "lblMessageItem";
            this.lblMessageItem.Size = new System.Drawing.Size(0, 15);
            this.lblMessageItem.TabIndex = 1;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(15, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(288, 36);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "◆\u3000この画面では新規に時刻表データを作成します。\r\n\u3000\u3000入力が終わったら「登録」ボタンをクリックしてください。\r\n\u3000\u3000画面を終了する場合は「キャンセル」をクリックしてください。";
            // 
            // pnlInput
            // 
            this.pnlInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlInput.Controls.Add(this.dtpEndDate);
            this.pnlInput.Controls.Add(this.dtpStartDate);
            this.pnlInput.Controls.Add(this.label3);
            this.pnlInput.Controls.Add(this.lblPeriod);
            this.pnlInput.Controls.Add(this.txtFeedVersion);
            this.pnlInput.Controls.Add(this.lblFeedVersion);
            this.pnlInput.Location = new System.Drawing.Point(13, 77);
            this.pnlInput.Name = "pnlInput";
            this.pnlInput.Size = new System.Drawing.Size(523, 103);
            this.pnlInput.TabIndex = 1;
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Location = new System.Drawing.Point(253, 58);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(123, 19);
            this.dtpEndDate.TabIndex = 5;
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Location = new System.Drawing.Point(82, 58);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(123, 19);
            this.dtpStartDate.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(220, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "～";
            // 
            // lblPeriod
            // 
            this.lblPeriod.AutoSize = true;
            this.lblPeriod.Location = new System.Drawing.Point(17, 63);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new System.Drawing.Size(53, 12);
            this.lblPeriod.TabIndex = 2;
            this.lblPeriod.Text = "公開期間";
            // 
            // txtFeedVersion
            // 
            this.txtFeedVersion.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txtFeedVersion.Location = new System.Drawing.Point(82, 26);
            this.txtFeedVersion.Name = "txtFeedVersion";
            this.txtFeedVersion.Size = new System.Drawing.Size(424, 19);
            this.txtFeedVersion.TabIndex = 1;
            // 
            // lblFeedVersion
            // 
            this.lblFeedVersion.AutoSize = true;
            this.lblFeedVersion.Location = new System.Drawing.Point(17, 29);
            this.lblFeedVersion.Name = "lblFeedVersion";
            this.lblFeedVersion.Size = new System.Drawing.Size(41, 12);
            this.lblFeedVersion.TabIndex = 0;
            this.lblFeedVersion.Text = "改正日";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(330, 194);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 34);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "登録";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(436, 194);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.ForeColor = System.Drawing.Color.Red;
            this.btnDelete.Location = new System.Drawing.Point(13, 194);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 34);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "削除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // GTFSFrm102
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 240);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.pnlInput);
            this.Controls.Add(this.pnlUp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "GTFSFrm102";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = FORM_TITLE_REGIST;
            this.Load += new System.EventHandler(this.GTFSFrm102_Load);
            this.pnlUp.ResumeLayout(false);
            this.pnlUp.PerformLayout();
            this.pnlInput.ResumeLayout(false);
            this.pnlInput.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnlUp;
        private System.Windows.Forms.Label lblMessageItem;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Panel pnlInput;
        private System.Windows.Forms.Label lblFeedVersion;
        private System.Windows.Forms.TextBox txtFeedVersion;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblPeriod;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDelete;
    }
}
