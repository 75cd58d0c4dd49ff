namespace GTFSApp.Forms
{
    partial class GTFSFrm100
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTFSFrm100));
            this.pnlUp = new System.Windows.Forms.Panel();
            this.lblRepresentationAgency = new System.Windows.Forms.Label();
            this.cmbRepresentationAgency = new System.Windows.Forms.ComboBox();
            this.btnAddAgency = new System.Windows.Forms.Button();
            this.cmbAgency = new System.Windows.Forms.ComboBox();
            this.lblAgency = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.dgvTimeTable = new System.Windows.Forms.DataGridView();
            this.colTimetableId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAgencyId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReleaseStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFeedVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStartDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEndDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUpdatedDatetime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnEnd = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnAgency = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.cmsHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlUp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTimeTable)).BeginInit();
            this.cmsHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUp
            // 
            this.pnlUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUp.Controls.Add(this.lblRepresentationAgency);
            this.pnlUp.Controls.Add(this.cmbRepresentationAgency);
            this.pnlUp.Controls.Add(this.btnAddAgency);
            this.pnlUp.Controls.Add(this.cmbAgency);
            this.pnlUp.Controls.Add(this.lblAgency);
            this.pnlUp.Controls.Add(this.lblMessage);
            this.pnlUp.Location = new System.Drawing.Point(12, 12);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(876, 64);
            this.pnlUp.TabIndex = 0;
            // 
            // lblRepresentationAgency
            // 
            this.lblRepresentationAgency.AutoSize = true;
            this.lblRepresentationAgency.Location = new System.Drawing.Point(431, 10);
            this.lblRepresentationAgency.Name = "lblRepresentationAgency";
            this.lblRepresentationAgency.Size = new System.Drawing.Size(65, 12);
            this.lblRepresentationAgency.TabIndex = 5;
            this.lblRepresentationAgency.Text = "代表事業者";
            // 
            // cmbRepresentationAgency
            // 
            this.cmbRepresentationAgency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRepresentationAgency.FormattingEnabled = true;
            this.cmbRepresentationAgency.Location = new System.Drawing.Point(502, 7);
            this.cmbRepresentationAgency.Name = "cmbRepresentationAgency";
            this.cmbRepresentationAgency.Size = new System.Drawing.Size(260, 20);
            this.cmbRepresentationAgency.TabIndex = 4;
            // 
            // btnAddAgency
            // 
            this.btnAddAgency.ForeColor = System.Drawing.Color.Red;
            this.btnAddAgency.Location = new System.Drawing.Point(771, 14);
            this.btnAddAgency.Name = "btnAddAgency";
            this.btnAddAgency.Size = new System.Drawing.Size(100, 34);
            this.btnAddAgency.TabIndex = 3;
            this.btnAddAgency.Text = "事業者追加";
            this.btnAddAgency.UseVisualStyleBackColor = true;
            this.btnAddAgency.Click += new System.EventHandler(this.BtnAddAgency_Click);
            // 
            // cmbAgency
            // 
            this.cmbAgency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAgency.FormattingEnabled = true;
            this.cmbAgency.Location = new System.Drawing.Point(502, 34);
            this.cmbAgency.Name = "cmbAgency";
            this.cmbAgency.Size = new System.Drawing.Size(260, 20);
            this.cmbAgency.TabIndex = 2;
            this.cmbAgency.SelectedValueChanged += new System.EventHandler(this.CmbAgency_SelectedValueChanged);
            // 
            // lblAgency
            // 
            this.lblAgency.AutoSize = true;
            this.lblAgency.Location = new System.Drawing.Point(455, 38);
            this.lblAgency.Name = "lblAgency";
            this.lblAgency.Size = new System.Drawing.Size(41, 12);
            this.lblAgency.TabIndex = 1;
            this.lblAgency.Text = "事業者";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(15, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(328, 36);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "◆\u3000この画面では公開期間を切り替えます。処理を選択してください。\r\n \u3000\u3000新しく作る場合は「新規」ボタンをクリックしてください。\r\n\u3000\u3000\r\n";
            // 
            // dgvTimeTable
            // 
            this.dgvTimeTable.AllowUserToAddRows = false;
            this.dgvTimeTable.AllowUserToDeleteRows = false;
            this.dgvTimeTable.AllowUserToResizeRows = false;
            this.dgvTimeTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTimeTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTimetableId,
            this.colAgencyId,
            this.colReleaseStatus,
            this.colFeedVersion,
            this.colStartDate,
            this.colEndDate,
            this.colUpdatedDatetime});
            this.dgvTimeTable.Location = new System.Drawing.Point(12, 82);
            this.dgvTimeTable.MultiSelect = false;
            this.dgvTimeTable.Name = "dgvTimeTable";
            this.dgvTimeTable.ReadOnly = true;
            this.dgvTimeTable.RowHeadersVisible = false;
            this.dgvTimeTable.RowHeadersWidth = 82;
            this.dgvTimeTable.RowTemplate.Height = 21;
            this.dgvTimeTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTimeTable.Size = new System.Drawing.Size(763, 293);
            this.dgvTimeTable.TabIndex = 1;
            this.dgvTimeTable.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvTimeTable_CellDoubleClick);
            // 
            // colTimetableId
            // 
            this.colTimetableId.DataPropertyName = "TimetableId";
            this.colTimetableId.HeaderText = "ダイヤID";
            this.colTimetableId.MinimumWidth = 6;
            this.colTimetableId.Name = "colTimetableId";
            this.colTimetableId.ReadOnly = true;
            this.colTimetableId.Visible = false;
            this.colTimetableId.Width = 130;
            // 
            // colAgencyId
            // 
            this.colAgencyId.DataPropertyName = "AgencyId";
            this.colAgencyId.HeaderText = "事業者ID";
            this.colAgencyId.MinimumWidth = 6;
            this.colAgencyId.Name = "colAgencyId";
            this.colAgencyId.ReadOnly = true;
            this.colAgencyId.Visible = false;
            this.colAgencyId.Width = 125;
            // 
            // colReleaseStatus
            // 
            this.colReleaseStatus.DataPropertyName = "ReleaseStatus";
            this.colReleaseStatus.HeaderText = "公開区分";
            this.colReleaseStatus.MinimumWidth = 6;
            this.colReleaseStatus.Name = "colReleaseStatus";
            this.colReleaseStatus.ReadOnly = true;
            this.colReleaseStatus.Width = 125;
            // 
            // colFeedVersion
            // 
            this.colFeedVersion.DataPropertyName = "FeedVersion";
            this.colFeedVersion.HeaderText = "改正日";
            this.colFeedVersion.MinimumWidth = 6;
            this.colFeedVersion.Name = "colFeedVersion";
            this.colFeedVersion.ReadOnly = true;
            this.colFeedVersion.Width = 260;
            // 
            // colStartDate
            // 
            this.colStartDate.DataPropertyName = "StartDate";
            this.colStartDate.HeaderText = "公開開始日";
            this.colStartDate.MinimumWidth = 6;
            this.colStartDate.Name = "colStartDate";
            this.colStartDate.ReadOnly = true;
            this.colStartDate.Width = 125;
            // 
            // colEndDate
            // 
            this.colEndDate.DataPropertyName = "EndDate";
            this.colEndDate.HeaderText = "公開終了日";
            this.colEndDate.MinimumWidth = 6;
            this.colEndDate.Name = "colEndDate";
            this.colEndDate.ReadOnly = true;
            this.colEndDate.Width = 125;
            // 
            // colUpdatedDatetime
            // 
            this.colUpdatedDatetime.DataPropertyName = "UpdatedDatetime";
            this.colUpdatedDatetime.HeaderText = "最終更新日時";
            this.colUpdatedDatetime.MinimumWidth = 6;
            this.colUpdatedDatetime.Name = "colUpdatedDatetime";
            this.colUpdatedDatetime.ReadOnly = true;
            this.colUpdatedDatetime.Width = 125;
            // 
            // btnEnd
            // 
            this.btnEnd.ForeColor = System.Drawing.Color.Red;
            this.btnEnd.Location = new System.Drawing.Point(788, 341);
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.Size = new System.Drawing.Size(100, 34);
            this.btnEnd.TabIndex = 8;
            this.btnEnd.Text = "終了";
            this.btnEnd.UseVisualStyleBackColor = true;
            this.btnEnd.Click += new System.EventHandler(this.BtnEnd_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(788, 169);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(100, 34);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "新規";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(788, 212);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(100, 34);
            this.btnCopy.TabIndex = 5;
            this.btnCopy.Text = "複製";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.BtnCopy_Click);
            // 
            // btnAgency
            // 
            this.btnAgency.Location = new System.Drawing.Point(788, 82);
            this.btnAgency.Name = "btnAgency";
            this.btnAgency.Size = new System.Drawing.Size(100, 34);
            this.btnAgency.TabIndex = 2;
            this.btnAgency.Text = "事業者情報";
            this.btnAgency.UseVisualStyleBackColor = true;
            this.btnAgency.Click += new System.EventHandler(this.BtnAgency_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(788, 255);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(100, 34);
            this.btnImport.TabIndex = 6;
            this.btnImport.Text = "GTFS取込";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.BtnImport_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(788, 298);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(100, 34);
            this.btnExport.TabIndex = 7;
            this.btnExport.Text = "GTFS出力";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.BtnExport_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(788, 126);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(100, 34);
            this.btnEdit.TabIndex = 3;
            this.btnEdit.Text = "設定";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.BtnEdit_Click);
            // 
            // cmsHelp
            // 
            this.cmsHelp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem});
            this.cmsHelp.Name = "cmsHelp";
            this.cmsHelp.Size = new System.Drawing.Size(98, 26);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(97, 22);
            this.helpToolStripMenuItem.Text = "help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.HelpToolStripMenuItem_Click);
            // 
            // GTFSFrm100
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(903, 388);
            this.ContextMenuStrip = this.cmsHelp;
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnAgency);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnEnd);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.dgvTimeTable);
            this.Controls.Add(this.pnlUp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "GTFSFrm100";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "公開期間設定";
            this.Load += new System.EventHandler(this.GTFSFrm100_Load);
            this.pnlUp.ResumeLayout(false);
            this.pnlUp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTimeTable)).EndInit();
            this.cmsHelp.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlUp;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnEnd;
        private System.Windows.Forms.Button btnAdd;
        internal System.Windows.Forms.DataGridView dgvTimeTable;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnAgency;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.ComboBox cmbAgency;
        private System.Windows.Forms.Label lblAgency;
        private System.Windows.Forms.Button btnAddAgency;
        private System.Windows.Forms.ContextMenuStrip cmsHelp;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTimetableId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAgencyId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colReleaseStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFeedVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStartDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEndDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUpdatedDatetime;
        private System.Windows.Forms.Label lblRepresentationAgency;
        private System.Windows.Forms.ComboBox cmbRepresentationAgency;
    }
}
