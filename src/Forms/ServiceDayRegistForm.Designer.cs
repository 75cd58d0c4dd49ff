namespace GTFSApp.Forms
{
    partial class ServiceDayRegistForm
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
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceDayRegistForm));
            this.txtServiceId = new System.Windows.Forms.TextBox();
            this.lblServiceId = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.dtpException = new System.Windows.Forms.DateTimePicker();
            this.btnRegist = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlUp = new System.Windows.Forms.Panel();
            this.lblMessageItem = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.rdoApply = new System.Windows.Forms.RadioButton();
            this.rdoNonApply = new System.Windows.Forms.RadioButton();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.lstApply = new System.Windows.Forms.ListBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lstNonApply = new System.Windows.Forms.ListBox();
            this.dgvWeek = new System.Windows.Forms.DataGridView();
            this.Monday = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Tuesday = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Wednesday = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Thursday = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Friday = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Saturday = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Sunday = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.pnlInput = new System.Windows.Forms.Panel();
            this.btnImport = new System.Windows.Forms.Button();
            this.llblUnSelectAll = new System.Windows.Forms.LinkLabel();
            this.llblSelectAll = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlUp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWeek)).BeginInit();
            this.pnlInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtServiceId
            // 
            this.txtServiceId.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtServiceId.Location = new System.Drawing.Point(90, 13);
            this.txtServiceId.Name = "txtServiceId";
            this.txtServiceId.Size = new System.Drawing.Size(377, 19);
            this.txtServiceId.TabIndex = 1;
            // 
            // lblServiceId
            // 
            this.lblServiceId.Location = new System.Drawing.Point(17, 10);
            this.lblServiceId.Name = "lblServiceId";
            this.lblServiceId.Size = new System.Drawing.Size(64, 25);
            this.lblServiceId.TabIndex = 0;
            this.lblServiceId.Text = "運行日";
            this.lblServiceId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(264, 42);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(31, 19);
            this.lblFrom.TabIndex = 4;
            this.lblFrom.Text = "～";
            this.lblFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStartDate
            // 
            this.lblStartDate.Location = new System.Drawing.Point(17, 39);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(68, 25);
            this.lblStartDate.TabIndex = 2;
            this.lblStartDate.Text = "サービス期間";
            this.lblStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEndDate.Location = new System.Drawing.Point(301, 42);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(166, 19);
            this.dtpEndDate.TabIndex = 5;
            // 
            // dtpException
            // 
            this.dtpException.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpException.Location = new System.Drawing.Point(17, 339);
            this.dtpException.Name = "dtpException";
            this.dtpException.Size = new System.Drawing.Size(238, 19);
            this.dtpException.TabIndex = 14;
            // 
            // btnRegist
            // 
            this.btnRegist.Location = new System.Drawing.Point(330, 448);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.Size = new System.Drawing.Size(100, 34);
            this.btnRegist.TabIndex = 2;
            this.btnRegist.Text = "登録";
            this.btnRegist.UseVisualStyleBackColor = true;
            this.btnRegist.Click += new System.EventHandler(this.BtnRegist_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(436, 448);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // pnlUp
            // 
            this.pnlUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUp.Controls.Add(this.lblMessageItem);
            this.pnlUp.Controls.Add(this.lblMessage);
            this.pnlUp.Location = new System.Drawing.Point(12, 9);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(521, 48);
            this.pnlUp.TabIndex = 0;
            // 
            // lblMessageItem
            // 
            this.lblMessageItem.AutoSize = true;
            this.lblMessageItem.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMessageItem.ForeColor = System.Drawing.Color.Red;
            this.lblMessageItem.Location = new System.Drawing.Point(26, 34);
            this.lblMessageItem.Name = "lblMessageItem";
            this.lblMessageItem.Size = new System.Drawing.Size(0, 15);
            this.lblMessageItem.TabIndex = 1;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(15, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(375, 24);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "◆\u3000この画面では作成した便に対して設定する運行日のパターンを登録します。\r\n\u3000\u3000運行日IDを決めて運行する曜日にチェックを入れてください。\r\n";
            // 
            // rdoApply
            // 
            this.rdoApply.AutoSize = true;
            this.rdoApply.Location = new System.Drawing.Point(272, 159);
            this.rdoApply.Name = "rdoApply";
            this.rdoApply.Size = new System.Drawing.Size(83, 16);
            this.rdoApply.TabIndex = 11;
            this.rdoApply.TabStop = true;
            this.rdoApply.Text = "運行適用日";
            this.rdoApply.UseVisualStyleBackColor = true;
            this.rdoApply.CheckedChanged += new System.EventHandler(this.RdoEffective_CheckedChanged);
            // 
            // rdoNonApply
            // 
            this.rdoNonApply.AutoSize = true;
            this.rdoNonApply.Location = new System.Drawing.Point(17, 159);
            this.rdoNonApply.Name = "rdoNonApply";
            this.rdoNonApply.Size = new System.Drawing.Size(83, 16);
            this.rdoNonApply.TabIndex = 10;
            this.rdoNonApply.TabStop = true;
            this.rdoNonApply.Text = "運行停止日";
            this.rdoNonApply.UseVisualStyleBackColor = true;
            this.rdoNonApply.CheckedChanged += new System.EventHandler(this.RdoExceptioin_CheckedChanged);
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStartDate.Location = new System.Drawing.Point(90, 42);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(166, 19);
            this.dtpStartDate.TabIndex = 3;
            // 
            // lstApply
            // 
            this.lstApply.FormattingEnabled = true;
            this.lstApply.ItemHeight = 12;
            this.lstApply.Location = new System.Drawing.Point(272, 181);
            this.lstApply.Name = "lstApply";
            this.lstApply.Size = new System.Drawing.Size(238, 148);
            this.lstApply.TabIndex = 13;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(352, 340);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(76, 23);
            this.btnDelete.TabIndex = 16;
            this.btnDelete.Text = "削除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(270, 340);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(76, 23);
            this.btnAdd.TabIndex = 15;
            this.btnAdd.Text = "追加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // lstNonApply
            // 
            this.lstNonApply.FormattingEnabled = true;
            this.lstNonApply.ItemHeight = 12;
            this.lstNonApply.Location = new System.Drawing.Point(17, 181);
            this.lstNonApply.Name = "lstNonApply";
            this.lstNonApply.Size = new System.Drawing.Size(238, 148);
            this.lstNonApply.TabIndex = 12;
            // 
            // dgvWeek
            // 
            this.dgvWeek.AllowUserToAddRows = false;
            this.dgvWeek.AllowUserToDeleteRows = false;
            this.dgvWeek.AllowUserToResizeRows = false;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
            headerCellStyle.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvWeek.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dgvWeek.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWeek.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Monday,
            this.Tuesday,
            this.Wednesday,
            this.Thursday,
            this.Friday,
            this.Saturday,
            this.Sunday});
            this.dgvWeek.Location = new System.Drawing.Point(17, 106);
            this.dgvWeek.Name = "dgvWeek";
            this.dgvWeek.RowHeadersVisible = false;
            this.dgvWeek.RowHeadersWidth = 62;
            this.dgvWeek.RowTemplate.Height = 21;
            this.dgvWeek.Size = new System.Drawing.Size(493, 43);
            this.dgvWeek.TabIndex = 9;
            this.dgvWeek.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DataGridView_CellBeginEdit);
            this.dgvWeek.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellEndEdit);
            // 
            // Monday
            // 
            this.Monday.DataPropertyName = "Monday";
            this.Monday.HeaderText = "月";
            this.Monday.MinimumWidth = 8;
            this.Monday.Name = "Monday";
            this.Monday.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Monday.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Monday.Width = 70;
            // 
            // Tuesday
            // 
            this.Tuesday.DataPropertyName = "Tuesday";
            this.Tuesday.HeaderText = "火";
            this.Tuesday.MinimumWidth = 8;
            this.Tuesday.Name = "Tuesday";
            this.Tuesday.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Tuesday.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Tuesday.Width = 70;
            // 
            // Wednesday
            // 
            this.Wednesday.DataPropertyName = "Wednesday";
            this.Wednesday.HeaderText = "水";
            this.Wednesday.MinimumWidth = 8;
            this.Wednesday.Name = "Wednesday";
            this.Wednesday.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Wednesday.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Wednesday.Width = 70;
            // 
            // Thursday
            // 
            this.Thursday.DataPropertyName = "Thursday";
            this.Thursday.HeaderText = "木";
            this.Thursday.MinimumWidth = 8;
            this.Thursday.Name = "Thursday";
            this.Thursday.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Thursday.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Thursday.Width = 70;
            // 
            // Friday
            // 
            this.Friday.DataPropertyName = "Friday";
            this.Friday.HeaderText = "金";
            this.Friday.MinimumWidth = 8;
            this.Friday.Name = "Friday";
            this.Friday.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Friday.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Friday.Width = 70;
            // 
            // Saturday
            // 
            this.Saturday.DataPropertyName = "Saturday";
            this.Saturday.HeaderText = "土";
            this.Saturday.MinimumWidth = 8;
            this.Saturday.Name = "Saturday";
            this.Saturday.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Saturday.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Saturday.Width = 70;
            // 
            // Sunday
            // 
            this.Sunday.DataPropertyName = "Sunday";
            this.Sunday.HeaderText = "日";
            this.Sunday.MinimumWidth = 8;
            this.Sunday.Name = "Sunday";
            this.Sunday.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Sunday.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Sunday.Width = 70;
            // 
            // pnlInput
            // 
            this.pnlInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlInput.Controls.Add(this.btnImport);
            this.pnlInput.Controls.Add(this.llblUnSelectAll);
            this.pnlInput.Controls.Add(this.llblSelectAll);
            this.pnlInput.Controls.Add(this.txtServiceId);
            this.pnlInput.Controls.Add(this.lblServiceId);
            this.pnlInput.Controls.Add(this.lblFrom);
            this.pnlInput.Controls.Add(this.label1);
            this.pnlInput.Controls.Add(this.lblStartDate);
            this.pnlInput.Controls.Add(this.dtpEndDate);
            this.pnlInput.Controls.Add(this.dtpException);
            this.pnlInput.Controls.Add(this.rdoApply);
            this.pnlInput.Controls.Add(this.rdoNonApply);
            this.pnlInput.Controls.Add(this.dtpStartDate);
            this.pnlInput.Controls.Add(this.lstApply);
            this.pnlInput.Controls.Add(this.btnDelete);
            this.pnlInput.Controls.Add(this.btnAdd);
            this.pnlInput.Controls.Add(this.lstNonApply);
            this.pnlInput.Controls.Add(this.dgvWeek);
            this.pnlInput.Location = new System.Drawing.Point(12, 63);
            this.pnlInput.Name = "pnlInput";
            this.pnlInput.Size = new System.Drawing.Size(521, 375);
            this.pnlInput.TabIndex = 1;
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(433, 340);
            this.btnImport.Margin = new System.Windows.Forms.Padding(2);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(76, 23);
            this.btnImport.TabIndex = 17;
            this.btnImport.Text = "CSV取込";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.BtnImport_Click);
            // 
            // llblUnSelectAll
            // 
            this.llblUnSelectAll.AutoSize = true;
            this.llblUnSelectAll.Location = new System.Drawing.Point(156, 91);
            this.llblUnSelectAll.Name = "llblUnSelectAll";
            this.llblUnSelectAll.Size = new System.Drawing.Size(58, 12);
            this.llblUnSelectAll.TabIndex = 8;
            this.llblUnSelectAll.TabStop = true;
            this.llblUnSelectAll.Text = "すべて解除";
            this.llblUnSelectAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LlblAll_LinkClicked);
            // 
            // llblSelectAll
            // 
            this.llblSelectAll.AutoSize = true;
            this.llblSelectAll.Location = new System.Drawing.Point(90, 91);
            this.llblSelectAll.Name = "llblSelectAll";
            this.llblSelectAll.Size = new System.Drawing.Size(58, 12);
            this.llblSelectAll.TabIndex = 7;
            this.llblSelectAll.TabStop = true;
            this.llblSelectAll.Text = "すべて選択";
            this.llblSelectAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LlblAll_LinkClicked);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(17, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 18);
            this.label1.TabIndex = 6;
            this.label1.Text = "運行区分";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ServiceDayRegistForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 494);
            this.Controls.Add(this.btnRegist);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pnlUp);
            this.Controls.Add(this.pnlInput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ServiceDayRegistForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "運行日登録";
            this.Load += new System.EventHandler(this.ServiceDayRegistForm_Load);
            this.pnlUp.ResumeLayout(false);
            this.pnlUp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWeek)).EndInit();
            this.pnlInput.ResumeLayout(false);
            this.pnlInput.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txtServiceId;
        private System.Windows.Forms.Label lblServiceId;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.DateTimePicker dtpException;
        private System.Windows.Forms.Panel pnlUp;
        private System.Windows.Forms.Label lblMessageItem;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.RadioButton rdoApply;
        private System.Windows.Forms.RadioButton rdoNonApply;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.ListBox lstApply;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox lstNonApply;
        private System.Windows.Forms.DataGridView dgvWeek;
        private System.Windows.Forms.Panel pnlInput;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Monday;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Tuesday;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Wednesday;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Thursday;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Friday;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Saturday;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Sunday;
        private System.Windows.Forms.LinkLabel llblUnSelectAll;
        private System.Windows.Forms.LinkLabel llblSelectAll;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnRegist;
        private System.Windows.Forms.Button btnCancel;
        protected internal System.Windows.Forms.Button btnImport;
    }
}
