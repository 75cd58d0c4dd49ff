namespace GTFSApp.Forms
{
    partial class PickupDropOffForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PickupDropOffForm));
            this.lblPickupType = new System.Windows.Forms.Label();
            this.lblDropOffType = new System.Windows.Forms.Label();
            this.btnExecute = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoPickupType0 = new System.Windows.Forms.RadioButton();
            this.rdoPickupType1 = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdoDropOffType0 = new System.Windows.Forms.RadioButton();
            this.rdoDropOffType1 = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPickupType
            // 
            this.lblPickupType.AutoSize = true;
            this.lblPickupType.Location = new System.Drawing.Point(20, 30);
            this.lblPickupType.Name = "lblPickupType";
            this.lblPickupType.Size = new System.Drawing.Size(50, 12);
            this.lblPickupType.TabIndex = 4;
            this.lblPickupType.Text = "乗車可否";
            // 
            // lblDropOffType
            // 
            this.lblDropOffType.AutoSize = true;
            this.lblDropOffType.Location = new System.Drawing.Point(20, 70);
            this.lblDropOffType.Name = "lblDropOffType";
            this.lblDropOffType.Size = new System.Drawing.Size(50, 12);
            this.lblDropOffType.TabIndex = 6;
            this.lblDropOffType.Text = "降車可否";
            // 
            // btnExecute
            // 
            this.btnExecute.Location = new System.Drawing.Point(20, 110);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(100, 34);
            this.btnExecute.TabIndex = 8;
            this.btnExecute.Text = "実行";
            this.btnExecute.UseVisualStyleBackColor = true;
            this.btnExecute.Click += new System.EventHandler(this.BtnExecute_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(140, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoPickupType1);
            this.panel1.Controls.Add(this.rdoPickupType0);
            this.panel1.Location = new System.Drawing.Point(100, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(147, 29);
            this.panel1.TabIndex = 10;
            // 
            // rdoPickupType0
            // 
            this.rdoPickupType0.AutoSize = true;
            this.rdoPickupType0.Location = new System.Drawing.Point(0, 7);
            this.rdoPickupType0.Name = "rdoPickupType0";
            this.rdoPickupType0.Size = new System.Drawing.Size(50, 16);
            this.rdoPickupType0.TabIndex = 0;
            this.rdoPickupType0.TabStop = true;
            this.rdoPickupType0.Text = "可能";
            this.rdoPickupType0.UseVisualStyleBackColor = true;
            // 
            // rdoPickupType1
            // 
            this.rdoPickupType1.AutoSize = true;
            this.rdoPickupType1.Location = new System.Drawing.Point(60, 7);
            this.rdoPickupType1.Name = "rdoPickupType1";
            this.rdoPickupType1.Size = new System.Drawing.Size(60, 16);
            this.rdoPickupType1.TabIndex = 1;
            this.rdoPickupType1.TabStop = true;
            this.rdoPickupType1.Text = "不可能";
            this.rdoPickupType1.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdoDropOffType1);
            this.panel2.Controls.Add(this.rdoDropOffType0);
            this.panel2.Location = new System.Drawing.Point(100, 60);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(147, 29);
            this.panel2.TabIndex = 11;
            // 
            // rdoDropOffType0
            // 
            this.rdoDropOffType0.AutoSize = true;
            this.rdoDropOffType0.Location = new System.Drawing.Point(0, 7);
            this.rdoDropOffType0.Name = "rdoDropOffType0";
            this.rdoDropOffType0.Size = new System.Drawing.Size(50, 16);
            this.rdoDropOffType0.TabIndex = 0;
            this.rdoDropOffType0.TabStop = true;
            this.rdoDropOffType0.Text = "可能";
            this.rdoDropOffType0.UseVisualStyleBackColor = true;
            // 
            // rdoDropOffType1
            // 
            this.rdoDropOffType1.AutoSize = true;
            this.rdoDropOffType1.Location = new System.Drawing.Point(60, 7);
            this.rdoDropOffType1.Name = "rdoDropOffType1";
            this.rdoDropOffType1.Size = new System.Drawing.Size(60, 16);
            this.rdoDropOffType1.TabIndex = 1;
            this.rdoDropOffType1.TabStop = true;
            this.rdoDropOffType1.Text = "不可能";
            this.rdoDropOffType1.UseVisualStyleBackColor = true;
            // 
            // PickupDropOffForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(260, 160);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnExecute);
            this.Controls.Add(this.lblDropOffType);
            this.Controls.Add(this.lblPickupType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PickupDropOffForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "乗車降車可否設定画面";
            this.Load += new System.EventHandler(this.PickupDropOffForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPickupType;
        private System.Windows.Forms.Label lblDropOffType;
        private System.Windows.Forms.Button btnExecute;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdoPickupType1;
        private System.Windows.Forms.RadioButton rdoPickupType0;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdoDropOffType1;
        private System.Windows.Forms.RadioButton rdoDropOffType0;
    }
}
