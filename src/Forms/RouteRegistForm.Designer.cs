namespace GTFSApp.Forms
{
    partial class RouteRegistForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RouteRegistForm));
            this.pnlUp = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdoNotSet = new System.Windows.Forms.RadioButton();
            this.rdoReturn = new System.Windows.Forms.RadioButton();
            this.rdoOutward = new System.Windows.Forms.RadioButton();
            this.lblDirectionId = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtRouteId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtJpParentRouteId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnTxtColor = new System.Windows.Forms.Button();
            this.btnBackColor = new System.Windows.Forms.Button();
            this.lblSample = new System.Windows.Forms.Label();
            this.lblRouteColor = new System.Windows.Forms.Label();
            this.txtRouteName = new System.Windows.Forms.TextBox();
            this.lblRouteName = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnRegist = new System.Windows.Forms.Button();
            this.dgvTrans = new System.Windows.Forms.DataGridView();
            this.colId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLanguage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLanguageJa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTranslation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlUp.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrans)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlUp
            // 
            this.pnlUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUp.Controls.Add(this.lblMessage);
            this.pnlUp.Location = new System.Drawing.Point(12, 12);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(524, 34);
            this.pnlUp.TabIndex = 0;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(15, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(225, 12);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "◆\u3000この画面で入力した経路名で登録します。\r\n";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.lblDirectionId);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtRouteId);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtJpParentRouteId);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnTxtColor);
            this.panel1.Controls.Add(this.btnBackColor);
            this.panel1.Controls.Add(this.lblSample);
            this.panel1.Controls.Add(this.lblRouteColor);
            this.panel1.Controls.Add(this.txtRouteName);
            this.panel1.Controls.Add(this.lblRouteName);
            this.panel1.Location = new System.Drawing.Point(12, 52);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(524, 194);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdoNotSet);
            this.panel2.Controls.Add(this.rdoReturn);
            this.panel2.Controls.Add(this.rdoOutward);
            this.panel2.Location = new System.Drawing.Point(106, 147);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 25);
            this.panel2.TabIndex = 12;
            // 
            // rdoNotSet
            // 
            this.rdoNotSet.AutoSize = true;
            this.rdoNotSet.Location = new System.Drawing.Point(135, 4);
            this.rdoNotSet.Name = "rdoNotSet";
            this.rdoNotSet.Size = new System.Drawing.Size(59, 16);
            this.rdoNotSet.TabIndex = 2;
            this.rdoNotSet.TabStop = true;
            this.rdoNotSet.Text = "未選択";
            this.rdoNotSet.UseVisualStyleBackColor = true;
            // 
            // rdoReturn
            // 
            this.rdoReturn.AutoSize = true;
            this.rdoReturn.Location = new System.Drawing.Point(67, 4);
            this.rdoReturn.Name = "rdoReturn";
            this.rdoReturn.Size = new System.Drawing.Size(47, 16);
            this.rdoReturn.TabIndex = 1;
            this.rdoReturn.TabStop = true;
            this.rdoReturn.Text = "復路";
            this.rdoReturn.UseVisualStyleBackColor = true;
            // 
            // rdoOutward
            // 
            this.rdoOutward.AutoSize = true;
            this.rdoOutward.Location = new System.Drawing.Point(1, 4);
            this.rdoOutward.Name = "rdoOutward";
            this.rdoOutward.Size = new System.Drawing.Size(47, 16);
            this.rdoOutward.TabIndex = 0;
            this.rdoOutward.TabStop = true;
            this.rdoOutward.Text = "往路";
            this.rdoOutward.UseVisualStyleBackColor = true;
            // 
            // lblDirectionId
            // 
            this.lblDirectionId.AutoSize = true;
            this.lblDirectionId.Location = new System.Drawing.Point(15, 154);
            this.lblDirectionId.Name = "lblDirectionId";
            this.lblDirectionId.Size = new System.Drawing.Size(53, 12);
            this.lblDirectionId.TabIndex = 11;
            this.lblDirectionId.Text = "往復区分";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label3.Location = new System.Drawing.Point(238, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(177, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "※未入力時は、自動で割り当てます";
            // 
            // txtRouteId
            // 
            this.txtRouteId.Location = new System.Drawing.Point(106, 22);
            this.txtRouteId.Name = "txtRouteId";
            this.txtRouteId.Size = new System.Drawing.Size(126, 19);
            this.txtRouteId.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "経路ID";
            // 
            // txtJpParentRouteId
            // 
            this.txtJpParentRouteId.Location = new System.Drawing.Point(106, 82);
            this.txtJpParentRouteId.Name = "txtJpParentRouteId";
            this.txtJpParentRouteId.Size = new System.Drawing.Size(403, 19);
            this.txtJpParentRouteId.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 85);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "方面・路線ID";
            // 
            // btnTxtColor
            // 
            this.btnTxtColor.Location = new System.Drawing.Point(172, 110);
            this.btnTxtColor.Name = "btnTxtColor";
            this.btnTxtColor.Size = new System.Drawing.Size(60, 23);
            this.btnTxtColor.TabIndex = 9;
            this.btnTxtColor.Text = "文字色";
            this.btnTxtColor.UseVisualStyleBackColor = true;
            this.btnTxtColor.Click += new System.EventHandler(this.BtnTxtColor_Click);
            // 
            // btnBackColor
            // 
            this.btnBackColor.Location = new System.Drawing.Point(106, 110);
            this.btnBackColor.Name = "btnBackColor";
            this.btnBackColor.Size = new System.Drawing.Size(60, 23);
            this.btnBackColor.TabIndex = 8;
            this.btnBackColor.Text = "背景色";
            this.btnBackColor.UseVisualStyleBackColor = true;
            this.btnBackColor.Click += new System.EventHandler(this.BtnBackColor_Click);
            // 
            // lblSample
            // 
            this.lblSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSample.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSample.Location = new System.Drawing.Point(254, 107);
            this.lblSample.Name = "lblSample";
            this.lblSample.Size = new System.Drawing.Size(100, 34);
            this.lblSample.TabIndex = 10;
            this.lblSample.Text = "サンプル";
            this.lblSample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblRouteColor
            // 
            this.lblRouteColor.AutoSize = true;
            this.lblRouteColor.Location = new System.Drawing.Point(15, 115);
            this.lblRouteColor.Name = "lblRouteColor";
            this.lblRouteColor.Size = new System.Drawing.Size(41, 12);
            this.lblRouteColor.TabIndex = 7;
            this.lblRouteColor.Text = "経路色";
            // 
            // txtRouteName
            // 
            this.txtRouteName.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txtRouteName.Location = new System.Drawing.Point(106, 52);
            this.txtRouteName.Name = "txtRouteName";
            this.txtRouteName.Size = new System.Drawing.Size(403, 19);
            this.txtRouteName.TabIndex = 4;
            this.txtRouteName.Validated += new System.EventHandler(this.TxtRouteName_Validated);
            // 
            // lblRouteName
            // 
            this.lblRouteName.AutoSize = true;
            this.lblRouteName.Location = new System.Drawing.Point(15, 55);
            this.lblRouteName.Name = "lblRouteName";
            this.lblRouteName.Size = new System.Drawing.Size(41, 12);
            this.lblRouteName.TabIndex = 3;
            this.lblRouteName.Text = "経路名";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(436, 377);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnRegist
            // 
            this.btnRegist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRegist.Location = new System.Drawing.Point(330, 377);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.Size = new System.Drawing.Size(100, 34);
            this.btnRegist.TabIndex = 3;
            this.btnRegist.Text = "登録";
            this.btnRegist.UseVisualStyleBackColor = true;
            this.btnRegist.Click += new System.EventHandler(this.BtnRegist_Click);
            // 
            // dgvTrans
            // 
            this.dgvTrans.AllowUserToAddRows = false;
            this.dgvTrans.AllowUserToDeleteRows = false;
            this.dgvTrans.AllowUserToResizeRows = false;
            this.dgvTrans.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvTrans.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTrans.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvTrans.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.dgvTrans.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTrans.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrans.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colId,
            this.colLanguage,
            this.colLanguageJa,
            this.colTranslation});
            this.dgvTrans.Location = new System.Drawing.Point(12, 252);
            this.dgvTrans.MultiSelect = false;
            this.dgvTrans.Name = "dgvTrans";
            this.dgvTrans.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvTrans.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTrans.RowHeadersVisible = false;
            this.dgvTrans.RowHeadersWidth = 62;
            this.dgvTrans.RowTemplate.Height = 21;
            this.dgvTrans.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTrans.Size = new System.Drawing.Size(524, 119);
            this.dgvTrans.TabIndex = 2;
            // 
            // colId
            // 
            this.colId.HeaderText = "id";
            this.colId.MinimumWidth = 8;
            this.colId.Name = "colId";
            this.colId.ReadOnly = true;
            this.colId.Visible = false;
            // 
            // colLanguage
            // 
            this.colLanguage.HeaderText = "language";
            this.colLanguage.MinimumWidth = 8;
            this.colLanguage.Name = "colLanguage";
            this.colLanguage.ReadOnly = true;
            this.colLanguage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colLanguage.Visible = false;
            // 
            // colLanguageJa
            // 
            this.colLanguageJa.HeaderText = "言語";
            this.colLanguageJa.MinimumWidth = 8;
            this.colLanguageJa.Name = "colLanguageJa";
            this.colLanguageJa.ReadOnly = true;
            this.colLanguageJa.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colTranslation
            // 
            this.colTranslation.FillWeight = 300F;
            this.colTranslation.HeaderText = "翻訳";
            this.colTranslation.MinimumWidth = 8;
            this.colTranslation.Name = "colTranslation";
            this.colTranslation.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // RouteRegistForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 417);
            this.Controls.Add(this.dgvTrans);
            this.Controls.Add(this.btnRegist);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlUp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "RouteRegistForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "経路登録";
            this.Load += new System.EventHandler(this.RouteRegistForm_Load);
            this.pnlUp.ResumeLayout(false);
            this.pnlUp.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrans)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnlUp;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnTxtColor;
        private System.Windows.Forms.Button btnBackColor;
        private System.Windows.Forms.Label lblSample;
        private System.Windows.Forms.Label lblRouteColor;
        private System.Windows.Forms.TextBox txtRouteName;
        private System.Windows.Forms.Label lblRouteName;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnRegist;
        private System.Windows.Forms.DataGridView dgvTrans;
        private System.Windows.Forms.DataGridViewTextBoxColumn colId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLanguage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLanguageJa;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTranslation;
        private System.Windows.Forms.TextBox txtJpParentRouteId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtRouteId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdoNotSet;
        private System.Windows.Forms.RadioButton rdoReturn;
        private System.Windows.Forms.RadioButton rdoOutward;
        private System.Windows.Forms.Label lblDirectionId;
    }
}
