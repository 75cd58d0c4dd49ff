namespace GTFSApp.Forms
{
    partial class GTFSFrm165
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTFSFrm165));
            this.btnRegist = new System.Windows.Forms.Button();
            this.pnlUp = new System.Windows.Forms.Panel();
            this.rdoUniform = new System.Windows.Forms.RadioButton();
            this.rdoIndividual = new System.Windows.Forms.RadioButton();
            this.pnlIndividual = new System.Windows.Forms.Panel();
            this.btnExistingFareApply = new System.Windows.Forms.Button();
            this.cmbExistingFare = new System.Windows.Forms.ComboBox();
            this.lblExistingFare = new System.Windows.Forms.Label();
            this.lblFare = new System.Windows.Forms.Label();
            this.cmbPaymentIndividual = new System.Windows.Forms.ComboBox();
            this.lblPaymentMethod = new System.Windows.Forms.Label();
            this.lblSelectionExplanation = new System.Windows.Forms.Label();
            this.lblSelection = new System.Windows.Forms.Label();
            this.btnFareApply = new System.Windows.Forms.Button();
            this.btnDeleteFare = new System.Windows.Forms.Button();
            this.btnAddFare = new System.Windows.Forms.Button();
            this.btnSelectAllSection = new System.Windows.Forms.Button();
            this.dgvFareAttribute = new System.Windows.Forms.DataGridView();
            this.colPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlUniform = new System.Windows.Forms.Panel();
            this.cmbTransfer = new System.Windows.Forms.ComboBox();
            this.cmbPaymentUniform = new System.Windows.Forms.ComboBox();
            this.lblTransfer = new System.Windows.Forms.Label();
            this.lblPaymentTiming = new System.Windows.Forms.Label();
            this.lblUnit = new System.Windows.Forms.Label();
            this.txtUniformFare = new System.Windows.Forms.TextBox();
            this.lblUniformFare = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dgvTriangularTable = new System.Windows.Forms.DataGridView();
            this.colStopId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStopName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtLineage = new System.Windows.Forms.TextBox();
            this.lblLineage = new System.Windows.Forms.Label();
            this.cmsHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlUp.SuspendLayout();
            this.pnlIndividual.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFareAttribute)).BeginInit();
            this.pnlUniform.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTriangularTable)).BeginInit();
            this.panel1.SuspendLayout();
            this.cmsHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRegist
            // 
            this.btnRegist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRegist.Location = new System.Drawing.Point(636, 866);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.Size = new System.Drawing.Size(100, 34);
            this.btnRegist.TabIndex = 3;
            this.btnRegist.Text = "登録";
            this.btnRegist.UseVisualStyleBackColor = true;
            this.btnRegist.Click += new System.EventHandler(this.BtnRegist_Click);
            // 
            // pnlUp
            // 
            this.pnlUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUp.Controls.Add(this.rdoUniform);
            this.pnlUp.Controls.Add(this.rdoIndividual);
            this.pnlUp.Controls.Add(this.pnlIndividual);
            this.pnlUp.Controls.Add(this.pnlUniform);
            this.pnlUp.Location = new System.Drawing.Point(12, 55);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(836, 413);
            this.pnlUp.TabIndex = 1;
            // 
            // rdoUniform
            // 
            this.rdoUniform.AutoSize = true;
            this.rdoUniform.Location = new System.Drawing.Point(21, 260);
            this.rdoUniform.Name = "rdoUniform";
            this.rdoUniform.Size = new System.Drawing.Size(71, 16);
            this.rdoUniform.TabIndex = 2;
            this.rdoUniform.TabStop = true;
            this.rdoUniform.Text = "均一運賃";
            this.rdoUniform.UseVisualStyleBackColor = true;
            this.rdoUniform.CheckedChanged += new System.EventHandler(this.RdoIndividual_CheckedChanged);
            // 
            // rdoIndividual
            // 
            this.rdoIndividual.AutoSize = true;
            this.rdoIndividual.Location = new System.Drawing.Point(21, 9);
            this.rdoIndividual.Name = "rdoIndividual";
            this.rdoIndividual.Size = new System.Drawing.Size(71, 16);
            this.rdoIndividual.TabIndex = 0;
            this.rdoIndividual.TabStop = true;
            this.rdoIndividual.Text = "個別運賃";
            this.rdoIndividual.UseVisualStyleBackColor = true;
            this.rdoIndividual.CheckedChanged += new System.EventHandler(this.RdoIndividual_CheckedChanged);
            // 
            // pnlIndividual
            // 
            this.pnlIndividual.BackColor = System.Drawing.SystemColors.Control;
            this.pnlIndividual.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlIndividual.Controls.Add(this.btnExistingFareApply);
            this.pnlIndividual.Controls.Add(this.cmbExistingFare);
            this.pnlIndividual.Controls.Add(this.lblExistingFare);
            this.pnlIndividual.Controls.Add(this.lblFare);
            this.pnlIndividual.Controls.Add(this.cmbPaymentIndividual);
            this.pnlIndividual.Controls.Add(this.lblPaymentMethod);
            this.pnlIndividual.Controls.Add(this.lblSelectionExplanation);
            this.pnlIndividual.Controls.Add(this.lblSelection);
            this.pnlIndividual.Controls.Add(this.btnFareApply);
            this.pnlIndividual.Controls.Add(this.btnDeleteFare);
            this.pnlIndividual.Controls.Add(this.btnAddFare);
            this.pnlIndividual.Controls.Add(this.btnSelectAllSection);
            this.pnlIndividual.Controls.Add(this.dgvFareAttribute);
            this.pnlIndividual.Location = new System.Drawing.Point(17, 19);
            this.pnlIndividual.Name = "pnlIndividual";
            this.pnlIndividual.Size = new System.Drawing.Size(799, 235);
            this.pnlIndividual.TabIndex = 1;
            // 
            // btnExistingFareApply
            // 
            this.btnExistingFareApply.Location = new System.Drawing.Point(696, 202);
            this.btnExistingFareApply.Name = "btnExistingFareApply";
            this.btnExistingFareApply.Size = new System.Drawing.Size(85, 23);
            this.btnExistingFareApply.TabIndex = 12;
            this.btnExistingFareApply.Text = "運賃適用";
            this.btnExistingFareApply.UseVisualStyleBackColor = true;
            this.btnExistingFareApply.Click += new System.EventHandler(this.BtnExistingFareApply_Click);
            // 
            // cmbExistingFare
            // 
            this.cmbExistingFare.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExistingFare.FormattingEnabled = true;
            this.cmbExistingFare.Location = new System.Drawing.Point(134, 204);
            this.cmbExistingFare.Name = "cmbExistingFare";
            this.cmbExistingFare.Size = new System.Drawing.Size(558, 20);
            this.cmbExistingFare.TabIndex = 11;
            // 
            // lblExistingFare
            // 
            this.lblExistingFare.AutoSize = true;
            this.lblExistingFare.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblExistingFare.Location = new System.Drawing.Point(14, 207);
            this.lblExistingFare.Name = "lblExistingFare";
            this.lblExistingFare.Size = new System.Drawing.Size(93, 12);
            this.lblExistingFare.TabIndex = 10;
            this.lblExistingFare.Text = "★既存運賃 適用";
            // 
            // lblFare
            // 
            this.lblFare.AutoSize = true;
            this.lblFare.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFare.Location = new System.Drawing.Point(14, 14);
            this.lblFare.Name = "lblFare";
            this.lblFare.Size = new System.Drawing.Size(41, 12);
            this.lblFare.TabIndex = 0;
            this.lblFare.Text = "★運賃";
            // 
            // cmbPaymentIndividual
            // 
            this.cmbPaymentIndividual.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPaymentIndividual.FormattingEnabled = true;
            this.cmbPaymentIndividual.Location = new System.Drawing.Point(134, 135);
            this.cmbPaymentIndividual.Name = "cmbPaymentIndividual";
            this.cmbPaymentIndividual.Size = new System.Drawing.Size(194, 20);
            this.cmbPaymentIndividual.TabIndex = 5;
            // 
            // lblPaymentMethod
            // 
            this.lblPaymentMethod.AutoSize = true;
            this.lblPaymentMethod.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPaymentMethod.Location = new System.Drawing.Point(14, 138);
            this.lblPaymentMethod.Name = "lblPaymentMethod";
            this.lblPaymentMethod.Size = new System.Drawing.Size(93, 12);
            this.lblPaymentMethod.TabIndex = 4;
            this.lblPaymentMethod.Text = "★支払いタイミング";
            // 
            // lblSelectionExplanation
            // 
            this.lblSelectionExplanation.AutoSize = true;
            this.lblSelectionExplanation.Location = new System.Drawing.Point(190, 174);
            this.lblSelectionExplanation.Name = "lblSelectionExplanation";
            this.lblSelectionExplanation.Size = new System.Drawing.Size(99, 12);
            this.lblSelectionExplanation.TabIndex = 8;
            this.lblSelectionExplanation.Text = "に運賃を設定します";
            // 
            // lblSelection
            // 
            this.lblSelection.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblSelection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSelection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblSelection.Location = new System.Drawing.Point(134, 168);
            this.lblSelection.Name = "lblSelection";
            this.lblSelection.Size = new System.Drawing.Size(52, 24);
            this.lblSelection.TabIndex = 7;
            this.lblSelection.Text = "選択中";
            this.lblSelection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnFareApply
            // 
            this.btnFareApply.Location = new System.Drawing.Point(295, 168);
            this.btnFareApply.Name = "btnFareApply";
            this.btnFareApply.Size = new System.Drawing.Size(85, 23);
            this.btnFareApply.TabIndex = 9;
            this.btnFareApply.Text = "運賃適用";
            this.btnFareApply.UseVisualStyleBackColor = true;
            this.btnFareApply.Click += new System.EventHandler(this.BtnFareApply_Click);
            // 
            // btnDeleteFare
            // 
            this.btnDeleteFare.Location = new System.Drawing.Point(241, 45);
            this.btnDeleteFare.Name = "btnDeleteFare";
            this.btnDeleteFare.Size = new System.Drawing.Size(85, 23);
            this.btnDeleteFare.TabIndex = 3;
            this.btnDeleteFare.Text = "運賃削除";
            this.btnDeleteFare.UseVisualStyleBackColor = true;
            this.btnDeleteFare.Click += new System.EventHandler(this.BtnDeleteFare_Click);
            // 
            // btnAddFare
            // 
            this.btnAddFare.Location = new System.Drawing.Point(241, 14);
            this.btnAddFare.Name = "btnAddFare";
            this.btnAddFare.Size = new System.Drawing.Size(85, 23);
            this.btnAddFare.TabIndex = 2;
            this.btnAddFare.Text = "運賃追加";
            this.btnAddFare.UseVisualStyleBackColor = true;
            this.btnAddFare.Click += new System.EventHandler(this.BtnAddFare_Click);
            // 
            // btnSelectAllSection
            // 
            this.btnSelectAllSection.Location = new System.Drawing.Point(16, 169);
            this.btnSelectAllSection.Name = "btnSelectAllSection";
            this.btnSelectAllSection.Size = new System.Drawing.Size(85, 23);
            this.btnSelectAllSection.TabIndex = 6;
            this.btnSelectAllSection.Text = "全区間選択";
            this.btnSelectAllSection.UseVisualStyleBackColor = true;
            this.btnSelectAllSection.Click += new System.EventHandler(this.BtnSelectAllSection_Click);
            // 
            // dgvFareAttribute
            // 
            this.dgvFareAttribute.AllowUserToAddRows = false;
            this.dgvFareAttribute.AllowUserToDeleteRows = false;
            this.dgvFareAttribute.AllowUserToResizeColumns = false;
            this.dgvFareAttribute.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvFareAttribute.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvFareAttribute.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFareAttribute.ColumnHeadersVisible = false;
            this.dgvFareAttribute.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPrice});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvFareAttribute.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvFareAttribute.Location = new System.Drawing.Point(134, 14);
            this.dgvFareAttribute.MultiSelect = false;
            this.dgvFareAttribute.Name = "dgvFareAttribute";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvFareAttribute.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvFareAttribute.RowHeadersVisible = false;
            this.dgvFareAttribute.RowHeadersWidth = 62;
            this.dgvFareAttribute.RowTemplate.Height = 21;
            this.dgvFareAttribute.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFareAttribute.Size = new System.Drawing.Size(90, 108);
            this.dgvFareAttribute.TabIndex = 1;
            this.dgvFareAttribute.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvFareAttribute_CellEndEdit);
            this.dgvFareAttribute.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.DgvFareAttribute_CellValidating);
            // 
            // colPrice
            // 
            this.colPrice.DataPropertyName = "Price";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "#,0.##";
            dataGridViewCellStyle4.NullValue = null;
            this.colPrice.DefaultCellStyle = dataGridViewCellStyle4;
            this.colPrice.HeaderText = "★運賃";
            this.colPrice.MinimumWidth = 8;
            this.colPrice.Name = "colPrice";
            this.colPrice.Width = 70;
            // 
            // pnlUniform
            // 
            this.pnlUniform.BackColor = System.Drawing.SystemColors.Control;
            this.pnlUniform.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUniform.Controls.Add(this.cmbTransfer);
            this.pnlUniform.Controls.Add(this.cmbPaymentUniform);
            this.pnlUniform.Controls.Add(this.lblTransfer);
            this.pnlUniform.Controls.Add(this.lblPaymentTiming);
            this.pnlUniform.Controls.Add(this.lblUnit);
            this.pnlUniform.Controls.Add(this.txtUniformFare);
            this.pnlUniform.Controls.Add(this.lblUniformFare);
            this.pnlUniform.Location = new System.Drawing.Point(17, 270);
            this.pnlUniform.Name = "pnlUniform";
            this.pnlUniform.Size = new System.Drawing.Size(799, 125);
            this.pnlUniform.TabIndex = 3;
            // 
            // cmbTransfer
            // 
            this.cmbTransfer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTransfer.FormattingEnabled = true;
            this.cmbTransfer.Location = new System.Drawing.Point(134, 89);
            this.cmbTransfer.Name = "cmbTransfer";
            this.cmbTransfer.Size = new System.Drawing.Size(194, 20);
            this.cmbTransfer.TabIndex = 6;
            // 
            // cmbPaymentUniform
            // 
            this.cmbPaymentUniform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPaymentUniform.FormattingEnabled = true;
            this.cmbPaymentUniform.Location = new System.Drawing.Point(134, 52);
            this.cmbPaymentUniform.Name = "cmbPaymentUniform";
            this.cmbPaymentUniform.Size = new System.Drawing.Size(194, 20);
            this.cmbPaymentUniform.TabIndex = 4;
            // 
            // lblTransfer
            // 
            this.lblTransfer.AutoSize = true;
            this.lblTransfer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTransfer.Location = new System.Drawing.Point(21, 96);
            this.lblTransfer.Name = "lblTransfer";
            this.lblTransfer.Size = new System.Drawing.Size(41, 12);
            this.lblTransfer.TabIndex = 5;
            this.lblTransfer.Text = "★乗換";
            // 
            // lblPaymentTiming
            // 
            this.lblPaymentTiming.AutoSize = true;
            this.lblPaymentTiming.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPaymentTiming.Location = new System.Drawing.Point(19, 57);
            this.lblPaymentTiming.Name = "lblPaymentTiming";
            this.lblPaymentTiming.Size = new System.Drawing.Size(93, 12);
            this.lblPaymentTiming.TabIndex = 3;
            this.lblPaymentTiming.Text = "★支払いタイミング";
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(216, 19);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(17, 12);
            this.lblUnit.TabIndex = 2;
            this.lblUnit.Text = "円";
            // 
            // txtUniformFare
            // 
            this.txtUniformFare.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtUniformFare.Location = new System.Drawing.Point(134, 17);
            this.txtUniformFare.Name = "txtUniformFare";
            this.txtUniformFare.Size = new System.Drawing.Size(76, 19);
            this.txtUniformFare.TabIndex = 1;
            this.txtUniformFare.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblUniformFare
            // 
            this.lblUniformFare.AutoSize = true;
            this.lblUniformFare.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUniformFare.Location = new System.Drawing.Point(21, 19);
            this.lblUniformFare.Name = "lblUniformFare";
            this.lblUniformFare.Size = new System.Drawing.Size(65, 12);
            this.lblUniformFare.TabIndex = 0;
            this.lblUniformFare.Text = "★均一運賃";
            this.lblUniformFare.Click += new System.EventHandler(this.lblUniformFare_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(748, 866);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // dgvTriangularTable
            // 
            this.dgvTriangularTable.AllowUserToAddRows = false;
            this.dgvTriangularTable.AllowUserToDeleteRows = false;
            this.dgvTriangularTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTriangularTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvTriangularTable.ColumnHeadersHeight = 34;
            this.dgvTriangularTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTriangularTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStopId,
            this.colStopName});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTriangularTable.DefaultCellStyle = dataGridViewCellStyle6;
            this.dgvTriangularTable.GridColor = System.Drawing.SystemColors.AppWorkspace;
            this.dgvTriangularTable.Location = new System.Drawing.Point(12, 474);
            this.dgvTriangularTable.Name = "dgvTriangularTable";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTriangularTable.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dgvTriangularTable.RowHeadersVisible = false;
            this.dgvTriangularTable.RowHeadersWidth = 62;
            this.dgvTriangularTable.RowTemplate.Height = 21;
            this.dgvTriangularTable.Size = new System.Drawing.Size(836, 386);
            this.dgvTriangularTable.TabIndex = 2;
            // 
            // colStopId
            // 
            this.colStopId.DataPropertyName = "StopId";
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Info;
            this.colStopId.DefaultCellStyle = dataGridViewCellStyle8;
            this.colStopId.Frozen = true;
            this.colStopId.HeaderText = "停留所ID";
            this.colStopId.MinimumWidth = 8;
            this.colStopId.Name = "colStopId";
            this.colStopId.ReadOnly = true;
            this.colStopId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colStopId.Visible = false;
            this.colStopId.Width = 150;
            // 
            // colStopName
            // 
            this.colStopName.DataPropertyName = "StopName";
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Info;
            this.colStopName.DefaultCellStyle = dataGridViewCellStyle9;
            this.colStopName.Frozen = true;
            this.colStopName.HeaderText = "乗車口＼降車口";
            this.colStopName.MinimumWidth = 8;
            this.colStopName.Name = "colStopName";
            this.colStopName.ReadOnly = true;
            this.colStopName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colStopName.Width = 150;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.txtLineage);
            this.panel1.Controls.Add(this.lblLineage);
            this.panel1.Location = new System.Drawing.Point(13, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(835, 42);
            this.panel1.TabIndex = 0;
            // 
            // txtLineage
            // 
            this.txtLineage.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtLineage.Location = new System.Drawing.Point(59, 9);
            this.txtLineage.Multiline = true;
            this.txtLineage.Name = "txtLineage";
            this.txtLineage.ReadOnly = true;
            this.txtLineage.Size = new System.Drawing.Size(756, 23);
            this.txtLineage.TabIndex = 1;
            this.txtLineage.TabStop = false;
            // 
            // lblLineage
            // 
            this.lblLineage.AutoSize = true;
            this.lblLineage.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblLineage.Location = new System.Drawing.Point(13, 12);
            this.lblLineage.Name = "lblLineage";
            this.lblLineage.Size = new System.Drawing.Size(39, 16);
            this.lblLineage.TabIndex = 0;
            this.lblLineage.Text = "経路";
            this.lblLineage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmsHelp
            // 
            this.cmsHelp.ImageScalingSize = new System.Drawing.Size(24, 24);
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
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // GTFSFrm165
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(861, 907);
            this.ContextMenuStrip = this.cmsHelp;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dgvTriangularTable);
            this.Controls.Add(this.btnRegist);
            this.Controls.Add(this.pnlUp);
            this.Controls.Add(this.btnCancel);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GTFSFrm165";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "運賃設定";
            this.Load += new System.EventHandler(this.GTFSFrm165_Load);
            this.pnlUp.ResumeLayout(false);
            this.pnlUp.PerformLayout();
            this.pnlIndividual.ResumeLayout(false);
            this.pnlIndividual.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFareAttribute)).EndInit();
            this.pnlUniform.ResumeLayout(false);
            this.pnlUniform.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTriangularTable)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.cmsHelp.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvFareAttribute;
        private System.Windows.Forms.Panel pnlUp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlIndividual;
        private System.Windows.Forms.Label lblSelectionExplanation;
        private System.Windows.Forms.Label lblSelection;
        private System.Windows.Forms.Button btnFareApply;
        private System.Windows.Forms.Button btnSelectAllSection;
        private System.Windows.Forms.Button btnRegist;
        private System.Windows.Forms.Button btnDeleteFare;
        private System.Windows.Forms.Button btnAddFare;
        private System.Windows.Forms.ComboBox cmbPaymentIndividual;
        private System.Windows.Forms.Label lblPaymentMethod;
        private System.Windows.Forms.Label lblFare;
        private System.Windows.Forms.DataGridView dgvTriangularTable;
        private System.Windows.Forms.Panel pnlUniform;
        private System.Windows.Forms.ComboBox cmbTransfer;
        private System.Windows.Forms.ComboBox cmbPaymentUniform;
        private System.Windows.Forms.Label lblTransfer;
        private System.Windows.Forms.Label lblPaymentTiming;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.TextBox txtUniformFare;
        private System.Windows.Forms.Label lblUniformFare;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtLineage;
        private System.Windows.Forms.Label lblLineage;
        private System.Windows.Forms.RadioButton rdoUniform;
        private System.Windows.Forms.RadioButton rdoIndividual;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrice;
        private System.Windows.Forms.ContextMenuStrip cmsHelp;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStopId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStopName;
        private System.Windows.Forms.Button btnExistingFareApply;
        private System.Windows.Forms.ComboBox cmbExistingFare;
        private System.Windows.Forms.Label lblExistingFare;
    }
}
