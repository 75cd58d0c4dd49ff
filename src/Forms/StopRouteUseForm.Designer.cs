namespace GTFSApp.Forms
{
    partial class StopRouteUseForm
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
            this.lblStop = new System.Windows.Forms.Label();
            this.dgvRoutes = new System.Windows.Forms.DataGridView();
            this.colRouteId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRouteShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRouteLongName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRoutes)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStop
            // 
            this.lblStop.AutoSize = true;
            this.lblStop.Location = new System.Drawing.Point(12, 15);
            this.lblStop.Name = "lblStop";
            this.lblStop.Size = new System.Drawing.Size(0, 12);
            this.lblStop.TabIndex = 0;
            // 
            // dgvRoutes
            // 
            this.dgvRoutes.AllowUserToAddRows = false;
            this.dgvRoutes.AllowUserToDeleteRows = false;
            this.dgvRoutes.AllowUserToResizeRows = false;
            this.dgvRoutes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRoutes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colRouteId,
            this.colRouteShortName,
            this.colRouteLongName});
            this.dgvRoutes.Location = new System.Drawing.Point(12, 40);
            this.dgvRoutes.MultiSelect = false;
            this.dgvRoutes.Name = "dgvRoutes";
            this.dgvRoutes.ReadOnly = true;
            this.dgvRoutes.RowHeadersVisible = false;
            this.dgvRoutes.RowTemplate.Height = 21;
            this.dgvRoutes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRoutes.Size = new System.Drawing.Size(460, 280);
            this.dgvRoutes.TabIndex = 1;
            this.dgvRoutes.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvRoutes_CellDoubleClick);
            // 
            // colRouteId
            // 
            this.colRouteId.HeaderText = "経路ID";
            this.colRouteId.Name = "colRouteId";
            this.colRouteId.ReadOnly = true;
            // 
            // colRouteShortName
            // 
            this.colRouteShortName.HeaderText = "経路略称";
            this.colRouteShortName.Name = "colRouteShortName";
            this.colRouteShortName.ReadOnly = true;
            // 
            // colRouteLongName
            // 
            this.colRouteLongName.HeaderText = "経路名";
            this.colRouteLongName.Name = "colRouteLongName";
            this.colRouteLongName.ReadOnly = true;
            this.colRouteLongName.Width = 240;
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(266, 332);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(100, 34);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "停車パターン編集";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.BtnEdit_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(372, 332);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 34);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // StopRouteUseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(484, 378);
            this.Controls.Add(this.lblStop);
            this.Controls.Add(this.dgvRoutes);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StopRouteUseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "停留所使用経路一覧";
            this.Load += new System.EventHandler(this.StopRouteUseForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRoutes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblStop;
        private System.Windows.Forms.DataGridView dgvRoutes;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRouteId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRouteShortName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRouteLongName;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnClose;
    }
}
