namespace GTFSApp.Forms
{
    partial class TripTimeInputForm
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTargetTrip = new System.Windows.Forms.Label();
            this.cmbTargetTrip = new System.Windows.Forms.ComboBox();
            this.lblTripTime = new System.Windows.Forms.Label();
            this.txtTripTime = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTargetTrip
            // 
            this.lblTargetTrip.AutoSize = true;
            this.lblTargetTrip.Location = new System.Drawing.Point(20, 23);
            this.lblTargetTrip.Name = "lblTargetTrip";
            this.lblTargetTrip.Size = new System.Drawing.Size(41, 12);
            this.lblTargetTrip.TabIndex = 0;
            this.lblTargetTrip.Text = "基準便";
            // 
            // cmbTargetTrip
            // 
            this.cmbTargetTrip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTargetTrip.FormattingEnabled = true;
            this.cmbTargetTrip.Location = new System.Drawing.Point(100, 20);
            this.cmbTargetTrip.Name = "cmbTargetTrip";
            this.cmbTargetTrip.Size = new System.Drawing.Size(100, 20);
            this.cmbTargetTrip.TabIndex = 1;
            // 
            // lblTripTime
            // 
            this.lblTripTime.AutoSize = true;
            this.lblTripTime.Location = new System.Drawing.Point(20, 63);
            this.lblTripTime.Name = "lblTripTime";
            this.lblTripTime.Size = new System.Drawing.Size(72, 12);
            this.lblTripTime.TabIndex = 2;
            this.lblTripTime.Text = "時刻(時:分)";
            // 
            // txtTripTime
            // 
            this.txtTripTime.Location = new System.Drawing.Point(100, 60);
            this.txtTripTime.MaxLength = 5;
            this.txtTripTime.Name = "txtTripTime";
            this.txtTripTime.Size = new System.Drawing.Size(100, 19);
            this.txtTripTime.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(20, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 34);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(140, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // TripTimeInputForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(260, 150);
            this.Controls.Add(this.lblTargetTrip);
            this.Controls.Add(this.cmbTargetTrip);
            this.Controls.Add(this.lblTripTime);
            this.Controls.Add(this.txtTripTime);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TripTimeInputForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "便時刻入力";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTargetTrip;
        private System.Windows.Forms.ComboBox cmbTargetTrip;
        private System.Windows.Forms.Label lblTripTime;
        private System.Windows.Forms.TextBox txtTripTime;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
