namespace GTFSApp.Forms
{
    partial class PillarSelectForm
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
            this.dgvPillars = new System.Windows.Forms.DataGridView();
            this.colStopId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParentStationName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStopName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPillars)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvPillars
            // 
            this.dgvPillars.AllowUserToAddRows = false;
            this.dgvPillars.AllowUserToDeleteRows = false;
            this.dgvPillars.AllowUserToResizeRows = false;
            this.dgvPillars.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPillars.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStopId,
            this.colParentStationName,
            this.colStopName});
            this.dgvPillars.Location = new System.Drawing.Point(12, 12);
            this.dgvPillars.MultiSelect = false;
            this.dgvPillars.Name = "dgvPillars";
            this.dgvPillars.ReadOnly = true;
            this.dgvPillars.RowHeadersVisible = false;
            this.dgvPillars.RowTemplate.Height = 21;
            this.dgvPillars.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPillars.Size = new System.Drawing.Size(460, 320);
            this.dgvPillars.TabIndex = 0;
            this.dgvPillars.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvPillars_CellDoubleClick);
            // 
            // colStopId
            // 
            this.colStopId.HeaderText = "標柱ID";
            this.colStopId.Name = "colStopId";
            this.colStopId.ReadOnly = true;
            this.colStopId.Width = 100;
            // 
            // colParentStationName
            // 
            this.colParentStationName.HeaderText = "停留所名";
            this.colParentStationName.Name = "colParentStationName";
            this.colParentStationName.ReadOnly = true;
            this.colParentStationName.Width = 170;
            // 
            // colStopName
            // 
            this.colStopName.HeaderText = "標柱名";
            this.colStopName.Name = "colStopName";
            this.colStopName.ReadOnly = true;
            this.colStopName.Width = 170;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(266, 344);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 34);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(372, 344);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PillarSelectForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 390);
            this.Controls.Add(this.dgvPillars);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PillarSelectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "標柱選択";
            this.Load += new System.EventHandler(this.PillarSelectForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPillars)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvPillars;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStopId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParentStationName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStopName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
