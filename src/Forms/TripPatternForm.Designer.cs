namespace GTFSApp.Forms
{
    partial class TripPatternForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TripPatternForm));
            this.lblJpPatternId = new System.Windows.Forms.Label();
            this.lblRouteUpdateDate = new System.Windows.Forms.Label();
            this.lblOriginStop = new System.Windows.Forms.Label();
            this.lblViaStop = new System.Windows.Forms.Label();
            this.lblDestinationStop = new System.Windows.Forms.Label();
            this.chkboxDetail = new System.Windows.Forms.CheckBox();
            this.txtJpPatternId = new System.Windows.Forms.TextBox();
            this.txtRouteUpdateDate = new System.Windows.Forms.TextBox();
            this.txtOriginStop = new System.Windows.Forms.TextBox();
            this.txtViaStop = new System.Windows.Forms.TextBox();
            this.txtDestinationStop = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblTripHeadsign = new System.Windows.Forms.Label();
            this.txtTripHeadsign = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblJpPatternId
            // 
            this.lblJpPatternId.AutoSize = true;
            this.lblJpPatternId.Location = new System.Drawing.Point(12, 17);
            this.lblJpPatternId.Name = "lblJpPatternId";
            this.lblJpPatternId.Size = new System.Drawing.Size(77, 12);
            this.lblJpPatternId.TabIndex = 99;
            this.lblJpPatternId.Text = "停車パターンID";
            // 
            // lblRouteUpdateDate
            // 
            this.lblRouteUpdateDate.AutoSize = true;
            this.lblRouteUpdateDate.Location = new System.Drawing.Point(12, 112);
            this.lblRouteUpdateDate.Name = "lblRouteUpdateDate";
            this.lblRouteUpdateDate.Size = new System.Drawing.Size(69, 12);
            this.lblRouteUpdateDate.TabIndex = 99;
            this.lblRouteUpdateDate.Text = "ダイヤ改正日";
            this.lblRouteUpdateDate.Visible = false;
            // 
            // lblOriginStop
            // 
            this.lblOriginStop.AutoSize = true;
            this.lblOriginStop.Location = new System.Drawing.Point(13, 137);
            this.lblOriginStop.Name = "lblOriginStop";
            this.lblOriginStop.Size = new System.Drawing.Size(29, 12);
            this.lblOriginStop.TabIndex = 99;
            this.lblOriginStop.Text = "起点";
            this.lblOriginStop.Visible = false;
            // 
            // lblViaStop
            // 
            this.lblViaStop.AutoSize = true;
            this.lblViaStop.Location = new System.Drawing.Point(13, 162);
            this.lblViaStop.Name = "lblViaStop";
            this.lblViaStop.Size = new System.Drawing.Size(41, 12);
            this.lblViaStop.TabIndex = 99;
            this.lblViaStop.Text = "経過地";
            this.lblViaStop.Visible = false;
            // 
            // lblDestinationStop
            // 
            this.lblDestinationStop.AutoSize = true;
            this.lblDestinationStop.Location = new System.Drawing.Point(13, 186);
            this.lblDestinationStop.Name = "lblDestinationStop";
            this.lblDestinationStop.Size = new System.Drawing.Size(29, 12);
            this.lblDestinationStop.TabIndex = 99;
            this.lblDestinationStop.Text = "終点";
            this.lblDestinationStop.Visible = false;
            // 
            // chkboxDetail
            // 
            this.chkboxDetail.AutoSize = true;
            this.chkboxDetail.Location = new System.Drawing.Point(13, 79);
            this.chkboxDetail.Name = "chkboxDetail";
            this.chkboxDetail.Size = new System.Drawing.Size(72, 16);
            this.chkboxDetail.TabIndex = 3;
            this.chkboxDetail.Text = "詳細設定";
            this.chkboxDetail.UseVisualStyleBackColor = true;
            this.chkboxDetail.CheckedChanged += new System.EventHandler(this.chkboxDetail_CheckedChanged);
            // 
            // txtJpPatternId
            // 
            this.txtJpPatternId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJpPatternId.Location = new System.Drawing.Point(116, 14);
            this.txtJpPatternId.Name = "txtJpPatternId";
            this.txtJpPatternId.Size = new System.Drawing.Size(249, 19);
            this.txtJpPatternId.TabIndex = 1;
            // 
            // txtRouteUpdateDate
            // 
            this.txtRouteUpdateDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRouteUpdateDate.Location = new System.Drawing.Point(116, 109);
            this.txtRouteUpdateDate.Name = "txtRouteUpdateDate";
            this.txtRouteUpdateDate.Size = new System.Drawing.Size(249, 19);
            this.txtRouteUpdateDate.TabIndex = 4;
            this.txtRouteUpdateDate.Visible = false;
            // 
            // txtOriginStop
            // 
            this.txtOriginStop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOriginStop.Location = new System.Drawing.Point(116, 134);
            this.txtOriginStop.Name = "txtOriginStop";
            this.txtOriginStop.Size = new System.Drawing.Size(249, 19);
            this.txtOriginStop.TabIndex = 5;
            this.txtOriginStop.Visible = false;
            // 
            // txtViaStop
            // 
            this.txtViaStop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtViaStop.Location = new System.Drawing.Point(116, 159);
            this.txtViaStop.Name = "txtViaStop";
            this.txtViaStop.Size = new System.Drawing.Size(249, 19);
            this.txtViaStop.TabIndex = 6;
            this.txtViaStop.Visible = false;
            // 
            // txtDestinationStop
            // 
            this.txtDestinationStop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDestinationStop.Location = new System.Drawing.Point(116, 183);
            this.txtDestinationStop.Name = "txtDestinationStop";
            this.txtDestinationStop.Size = new System.Drawing.Size(249, 19);
            this.txtDestinationStop.TabIndex = 7;
            this.txtDestinationStop.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(231, 212);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(64, 27);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(301, 212);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(64, 27);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblTripHeadsign
            // 
            this.lblTripHeadsign.AutoSize = true;
            this.lblTripHeadsign.Location = new System.Drawing.Point(13, 48);
            this.lblTripHeadsign.Name = "lblTripHeadsign";
            this.lblTripHeadsign.Size = new System.Drawing.Size(41, 12);
            this.lblTripHeadsign.TabIndex = 99;
            this.lblTripHeadsign.Text = "便行先";
            // 
            // txtTripHeadsign
            // 
            this.txtTripHeadsign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTripHeadsign.Location = new System.Drawing.Point(116, 45);
            this.txtTripHeadsign.Name = "txtTripHeadsign";
            this.txtTripHeadsign.Size = new System.Drawing.Size(249, 19);
            this.txtTripHeadsign.TabIndex = 2;
            // 
            // TripPatternForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(379, 250);
            this.Controls.Add(this.txtTripHeadsign);
            this.Controls.Add(this.lblTripHeadsign);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtDestinationStop);
            this.Controls.Add(this.txtViaStop);
            this.Controls.Add(this.txtOriginStop);
            this.Controls.Add(this.txtRouteUpdateDate);
            this.Controls.Add(this.txtJpPatternId);
            this.Controls.Add(this.chkboxDetail);
            this.Controls.Add(this.lblDestinationStop);
            this.Controls.Add(this.lblViaStop);
            this.Controls.Add(this.lblOriginStop);
            this.Controls.Add(this.lblRouteUpdateDate);
            this.Controls.Add(this.lblJpPatternId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TripPatternForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "停車パターン設定";
            this.Load += new System.EventHandler(this.TripPatternForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblJpPatternId;
        private System.Windows.Forms.Label lblRouteUpdateDate;
        private System.Windows.Forms.Label lblOriginStop;
        private System.Windows.Forms.Label lblViaStop;
        private System.Windows.Forms.Label lblDestinationStop;
        private System.Windows.Forms.CheckBox chkboxDetail;
        private System.Windows.Forms.TextBox txtJpPatternId;
        private System.Windows.Forms.TextBox txtRouteUpdateDate;
        private System.Windows.Forms.TextBox txtOriginStop;
        private System.Windows.Forms.TextBox txtViaStop;
        private System.Windows.Forms.TextBox txtDestinationStop;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblTripHeadsign;
        private System.Windows.Forms.TextBox txtTripHeadsign;
    }
}
