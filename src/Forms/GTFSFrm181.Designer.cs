namespace GTFSApp.Forms
{
    partial class GTFSFrm181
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTFSFrm181));
            this.lblStopId = new System.Windows.Forms.Label();
            this.txtStopName = new System.Windows.Forms.TextBox();
            this.lblRealName = new System.Windows.Forms.Label();
            this.dgvPoles = new System.Windows.Forms.DataGridView();
            this.colPoleId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PoleName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PoleNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Latitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Longitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ZoneId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUsed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParentStation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbxStop = new System.Windows.Forms.GroupBox();
            this.lblStopIdDescription = new System.Windows.Forms.Label();
            this.lblLocationType = new System.Windows.Forms.Label();
            this.txtStopId = new System.Windows.Forms.TextBox();
            this.gbParentStation = new System.Windows.Forms.GroupBox();
            this.cmbParentStation = new System.Windows.Forms.ComboBox();
            this.pnlLocationType = new System.Windows.Forms.Panel();
            this.rdoLocationType0 = new System.Windows.Forms.RadioButton();
            this.rdoLocationType1 = new System.Windows.Forms.RadioButton();
            this.dgvTrans = new System.Windows.Forms.DataGridView();
            this.colId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLanguage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLanguageJa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTranslation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoles)).BeginInit();
            this.gbxStop.SuspendLayout();
            this.gbParentStation.SuspendLayout();
            this.pnlLocationType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrans)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStopId
            // 
            this.lblStopId.AutoSize = true;
            this.lblStopId.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblStopId.Location = new System.Drawing.Point(17, 59);
            this.lblStopId.Name = "lblStopId";
            this.lblStopId.Size = new System.Drawing.Size(53, 16);
            this.lblStopId.TabIndex = 2;
            this.lblStopId.Text = "標柱ID";
            this.lblStopId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtStopName
            // 
            this.txtStopName.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtStopName.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtStopName.Location = new System.Drawing.Point(110, 21);
            this.txtStopName.Name = "txtStopName";
            this.txtStopName.Size = new System.Drawing.Size(521, 23);
            this.txtStopName.TabIndex = 1;
            this.txtStopName.Validated += new System.EventHandler(this.txtStopName_Validated);
            // 
            // lblRealName
            // 
            this.lblRealName.AutoSize = true;
            this.lblRealName.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblRealName.Location = new System.Drawing.Point(17, 24);
            this.lblRealName.Name = "lblRealName";
            this.lblRealName.Size = new System.Drawing.Size(55, 16);
            this.lblRealName.TabIndex = 0;
            this.lblRealName.Text = "標柱名";
            this.lblRealName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvPoles
            // 
            this.dgvPoles.AllowUserToAddRows = false;
            this.dgvPoles.AllowUserToDeleteRows = false;
            this.dgvPoles.AllowUserToResizeRows = false;
            this.dgvPoles.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvPoles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvPoles.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPoles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvPoles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPoles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPoleId,
            this.PoleName,
            this.PoleNumber,
            this.Latitude,
            this.Longitude,
            this.ZoneId,
            this.colUsed,
            this.ParentStation});
            this.dgvPoles.Location = new System.Drawing.Point(20, 137);
            this.dgvPoles.MultiSelect = false;
            this.dgvPoles.Name = "dgvPoles";
            this.dgvPoles.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvPoles.RowHeadersVisible = false;
            this.dgvPoles.RowHeadersWidth = 62;
            this.dgvPoles.RowTemplate.Height = 21;
            this.dgvPoles.Size = new System.Drawing.Size(611, 50);
            this.dgvPoles.TabIndex = 4;
            this.dgvPoles.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DataGridView_CellBeginEdit);
            this.dgvPoles.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellEndEdit);
            // 
            // colPoleId
            // 
            this.colPoleId.HeaderText = "標柱ID";
            this.colPoleId.Name = "colPoleId";
            this.colPoleId.ReadOnly = true;
            this.colPoleId.Visible = false;
            this.colPoleId.Width = 125;
            // 
            // PoleName
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PoleName.DefaultCellStyle = dataGridViewCellStyle2;
            this.PoleName.HeaderText = "標柱名";
            this.PoleName.Name = "PoleName";
            this.PoleName.ReadOnly = true;
            this.PoleName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PoleName.Visible = false;
            this.PoleName.Width = 170;
            // 
            // PoleNumber
            // 
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PoleNumber.DefaultCellStyle = dataGridViewCellStyle3;
            this.PoleNumber.HeaderText = "標柱番号";
            this.PoleNumber.Name = "PoleNumber";
            this.PoleNumber.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.PoleNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PoleNumber.Visible = false;
            // 
            // Latitude
            // 
            dataGridViewCellStyle4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Latitude.DefaultCellStyle = dataGridViewCellStyle4;
            this.Latitude.FillWeight = 200F;
            this.Latitude.HeaderText = "緯度";
            this.Latitude.Name = "Latitude";
            this.Latitude.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Latitude.Width = 200;
            // 
            // Longitude
            // 
            dataGridViewCellStyle5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Longitude.DefaultCellStyle = dataGridViewCellStyle5;
            this.Longitude.FillWeight = 200F;
            this.Longitude.HeaderText = "経度";
            this.Longitude.Name = "Longitude";
            this.Longitude.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Longitude.Width = 200;
            // 
            // ZoneId
            // 
            this.ZoneId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ZoneId.DefaultCellStyle = dataGridViewCellStyle6;
            this.ZoneId.HeaderText = "運賃エリアID";
            this.ZoneId.Name = "ZoneId";
            this.ZoneId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ZoneId.Visible = false;
            this.ZoneId.Width = 150;
            // 
            // colUsed
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.colUsed.DefaultCellStyle = dataGridViewCellStyle7;
            this.colUsed.FillWeight = 80F;
            this.colUsed.HeaderText = "使用中";
            this.colUsed.Name = "colUsed";
            this.colUsed.ReadOnly = true;
            this.colUsed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colUsed.Width = 80;
            // 
            // ParentStation
            // 
            this.ParentStation.HeaderText = "親ID";
            this.ParentStation.Name = "ParentStation";
            this.ParentStation.Visible = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(460, 333);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 34);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "登録";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(566, 333);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // gbxStop
            // 
            this.gbxStop.Controls.Add(this.lblStopIdDescription);
            this.gbxStop.Controls.Add(this.lblLocationType);
            this.gbxStop.Controls.Add(this.txtStopId);
            this.gbxStop.Controls.Add(this.gbParentStation);
            this.gbxStop.Controls.Add(this.lblRealName);
            this.gbxStop.Controls.Add(this.txtStopName);
            this.gbxStop.Controls.Add(this.dgvPoles);
            this.gbxStop.Controls.Add(this.lblStopId);
            this.gbxStop.Controls.Add(this.pnlLocationType);
            this.gbxStop.Location = new System.Drawing.Point(12, 12);
            this.gbxStop.Name = "gbxStop";
            this.gbxStop.Size = new System.Drawing.Size(654, 199);
            this.gbxStop.TabIndex = 0;
            this.gbxStop.TabStop = false;
            this.gbxStop.Text = "標柱情報";
            // 
            // lblStopIdDescription
            // 
            this.lblStopIdDescription.AutoSize = true;
            this.lblStopIdDescription.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblStopIdDescription.ForeColor = System.Drawing.Color.Red;
            this.lblStopIdDescription.Location = new System.Drawing.Point(273, 60);
            this.lblStopIdDescription.Name = "lblStopIdDescription";
            this.lblStopIdDescription.Size = new System.Drawing.Size(348, 15);
            this.lblStopIdDescription.TabIndex = 8;
            this.lblStopIdDescription.Text = "XXX_00\u3000左記の形式で登録ください（00部は乗り場）";
            this.lblStopIdDescription.Visible = false;
            // 
            // lblLocationType
            // 
            this.lblLocationType.AutoSize = true;
            this.lblLocationType.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblLocationType.Location = new System.Drawing.Point(19, 100);
            this.lblLocationType.Name = "lblLocationType";
            this.lblLocationType.Size = new System.Drawing.Size(39, 16);
            this.lblLocationType.TabIndex = 5;
            this.lblLocationType.Text = "区分";
            this.lblLocationType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtStopId
            // 
            this.txtStopId.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtStopId.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtStopId.Location = new System.Drawing.Point(110, 56);
            this.txtStopId.Name = "txtStopId";
            this.txtStopId.Size = new System.Drawing.Size(152, 23);
            this.txtStopId.TabIndex = 3;
            // 
            // gbParentStation
            // 
            this.gbParentStation.Controls.Add(this.cmbParentStation);
            this.gbParentStation.Location = new System.Drawing.Point(280, 82);
            this.gbParentStation.Name = "gbParentStation";
            this.gbParentStation.Size = new System.Drawing.Size(351, 48);
            this.gbParentStation.TabIndex = 7;
            this.gbParentStation.TabStop = false;
            this.gbParentStation.Text = "親停留所";
            // 
            // cmbParentStation
            // 
            this.cmbParentStation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParentStation.Enabled = false;
            this.cmbParentStation.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbParentStation.FormattingEnabled = true;
            this.cmbParentStation.Location = new System.Drawing.Point(8, 14);
            this.cmbParentStation.Name = "cmbParentStation";
            this.cmbParentStation.Size = new System.Drawing.Size(335, 24);
            this.cmbParentStation.TabIndex = 2;
            // 
            // pnlLocationType
            // 
            this.pnlLocationType.Controls.Add(this.rdoLocationType0);
            this.pnlLocationType.Controls.Add(this.rdoLocationType1);
            this.pnlLocationType.Location = new System.Drawing.Point(110, 87);
            this.pnlLocationType.Name = "pnlLocationType";
            this.pnlLocationType.Size = new System.Drawing.Size(168, 42);
            this.pnlLocationType.TabIndex = 6;
            // 
            // rdoLocationType0
            // 
            this.rdoLocationType0.AutoSize = true;
            this.rdoLocationType0.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoLocationType0.Location = new System.Drawing.Point(104, 11);
            this.rdoLocationType0.Name = "rdoLocationType0";
            this.rdoLocationType0.Size = new System.Drawing.Size(57, 20);
            this.rdoLocationType0.TabIndex = 1;
            this.rdoLocationType0.Text = "標柱";
            this.rdoLocationType0.UseVisualStyleBackColor = true;
            this.rdoLocationType0.CheckedChanged += new System.EventHandler(this.rdoLocationType1_CheckedChanged);
            // 
            // rdoLocationType1
            // 
            this.rdoLocationType1.AutoSize = true;
            this.rdoLocationType1.Checked = true;
            this.rdoLocationType1.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoLocationType1.Location = new System.Drawing.Point(7, 11);
            this.rdoLocationType1.Name = "rdoLocationType1";
            this.rdoLocationType1.Size = new System.Drawing.Size(73, 20);
            this.rdoLocationType1.TabIndex = 0;
            this.rdoLocationType1.TabStop = true;
            this.rdoLocationType1.Text = "停留所";
            this.rdoLocationType1.UseVisualStyleBackColor = true;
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
            dataGridViewCellStyle8.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dgvTrans.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dgvTrans.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrans.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colId,
            this.colLanguage,
            this.colLanguageJa,
            this.colTranslation});
            this.dgvTrans.Location = new System.Drawing.Point(12, 217);
            this.dgvTrans.MultiSelect = false;
            this.dgvTrans.Name = "dgvTrans";
            this.dgvTrans.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvTrans.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dgvTrans.RowHeadersVisible = false;
            this.dgvTrans.RowHeadersWidth = 62;
            this.dgvTrans.RowTemplate.Height = 21;
            this.dgvTrans.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTrans.Size = new System.Drawing.Size(654, 110);
            this.dgvTrans.TabIndex = 1;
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
            dataGridViewCellStyle10.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.colLanguageJa.DefaultCellStyle = dataGridViewCellStyle10;
            this.colLanguageJa.HeaderText = "言語";
            this.colLanguageJa.MinimumWidth = 8;
            this.colLanguageJa.Name = "colLanguageJa";
            this.colLanguageJa.ReadOnly = true;
            this.colLanguageJa.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colTranslation
            // 
            dataGridViewCellStyle11.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.colTranslation.DefaultCellStyle = dataGridViewCellStyle11;
            this.colTranslation.FillWeight = 300F;
            this.colTranslation.HeaderText = "翻訳";
            this.colTranslation.MinimumWidth = 8;
            this.colTranslation.Name = "colTranslation";
            this.colTranslation.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // GTFSFrm181
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 376);
            this.Controls.Add(this.dgvTrans);
            this.Controls.Add(this.gbxStop);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "GTFSFrm181";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "停留所情報登録・編集";
            this.Load += new System.EventHandler(this.GTFSFrm181_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoles)).EndInit();
            this.gbxStop.ResumeLayout(false);
            this.gbxStop.PerformLayout();
            this.gbParentStation.ResumeLayout(false);
            this.pnlLocationType.ResumeLayout(false);
            this.pnlLocationType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrans)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblRealName;
        private System.Windows.Forms.TextBox txtStopName;
        private System.Windows.Forms.DataGridView dgvPoles;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblStopId;
        private System.Windows.Forms.GroupBox gbxStop;
        private System.Windows.Forms.DataGridView dgvTrans;
        private System.Windows.Forms.DataGridViewTextBoxColumn colId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLanguage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLanguageJa;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTranslation;
        private System.Windows.Forms.TextBox txtStopId;
        private System.Windows.Forms.Label lblLocationType;
        private System.Windows.Forms.Panel pnlLocationType;
        private System.Windows.Forms.ComboBox cmbParentStation;
        private System.Windows.Forms.RadioButton rdoLocationType0;
        private System.Windows.Forms.RadioButton rdoLocationType1;
        private System.Windows.Forms.GroupBox gbParentStation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPoleId;
        private System.Windows.Forms.DataGridViewTextBoxColumn PoleName;
        private System.Windows.Forms.DataGridViewTextBoxColumn PoleNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Latitude;
        private System.Windows.Forms.DataGridViewTextBoxColumn Longitude;
        private System.Windows.Forms.DataGridViewTextBoxColumn ZoneId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUsed;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParentStation;
        private System.Windows.Forms.Label lblStopIdDescription;
    }
}
