namespace GTFSApp.Forms {
    partial class GTFSFrm110 {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTFSApp.Forms.GTFSFrm110));
            this.pnlUp = new System.Windows.Forms.Panel();
            this.txtSelectedTimeTable = new System.Windows.Forms.TextBox();
            this.lblTimeTable = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoPatternId = new System.Windows.Forms.RadioButton();
            this.rdoParentRouteId = new System.Windows.Forms.RadioButton();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtRoute = new System.Windows.Forms.TextBox();
            this.lblCalendar = new System.Windows.Forms.Label();
            this.cmbServiceId = new System.Windows.Forms.ComboBox();
            this.lblRoute = new System.Windows.Forms.Label();
            this.pnlResult = new System.Windows.Forms.Panel();
            this.dgvRouteList = new System.Windows.Forms.DataGridView();
            this.RouteId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RouteName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.JpParentRouteId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.JpPatternId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DirectionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TripHeadsign = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TripsCnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ServiceId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShapeFlg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FareFlg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblMenu = new System.Windows.Forms.Label();
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.btnPatternJpCreate = new System.Windows.Forms.Button();
            this.btnPatternJpUpdate = new System.Windows.Forms.Button();
            this.btnDeleteRoute = new System.Windows.Forms.Button();
            this.btnSetFare = new System.Windows.Forms.Button();
            this.btnSetShapes = new System.Windows.Forms.Button();
            this.btnStops = new System.Windows.Forms.Button();
            this.btnCreateCopy = new System.Windows.Forms.Button();
            this.btnSettingRoute = new System.Windows.Forms.Button();
            this.btnEnd = new System.Windows.Forms.Button();
            this.btnCreateReturn = new System.Windows.Forms.Button();
            this.btnPrintTimeTable = new System.Windows.Forms.Button();
            this.btnCreateRoute = new System.Windows.Forms.Button();
            this.btnSetCalendar = new System.Windows.Forms.Button();
            this.cmsHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlUp.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRouteList)).BeginInit();
            this.pnlMenu.SuspendLayout();
            this.cmsHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUp
            // 
            this.pnlUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUp.Controls.Add(this.txtSelectedTimeTable);
            this.pnlUp.Controls.Add(this.lblTimeTable);
            this.pnlUp.Controls.Add(this.lblMessage);
            this.pnlUp.Location = new System.Drawing.Point(12, 12);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(1061, 51);
            this.pnlUp.TabIndex = 0;
            // 
            // txtSelectedTimeTable
            // 
            this.txtSelectedTimeTable.Enabled = false;
            this.txtSelectedTimeTable.Location = new System.Drawing.Point(602, 14);
            this.txtSelectedTimeTable.Margin = new System.Windows.Forms.Padding(2);
            this.txtSelectedTimeTable.Name = "txtSelectedTimeTable";
            this.txtSelectedTimeTable.ReadOnly = true;
            this.txtSelectedTimeTable.Size = new System.Drawing.Size(358, 19);
            this.txtSelectedTimeTable.TabIndex = 2;
            // 
            // lblTimeTable
            // 
            this.lblTimeTable.AutoSize = true;
            this.lblTimeTable.Location = new System.Drawing.Point(540, 17);
            this.lblTimeTable.Name = "lblTimeTable";
            this.lblTimeTable.Size = new System.Drawing.Size(57, 12);
            this.lblTimeTable.TabIndex = 1;
            this.lblTimeTable.Text = "選択ダイヤ";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(15, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(492, 24);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "◆　作成済みの時刻表の一覧です。任意の経路を選択後、右側のボタンから各種をクリックしてください。\r\n　　処理が終わったら「終了」ボタンをクリックしてください。";
            // 
            // pnlSearch
            // 
            this.pnlSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSearch.Controls.Add(this.groupBox1);
            this.pnlSearch.Controls.Add(this.btnSearch);
            this.pnlSearch.Controls.Add(this.txtRoute);
            this.pnlSearch.Controls.Add(this.lblCalendar);
            this.pnlSearch.Controls.Add(this.cmbServiceId);
            this.pnlSearch.Controls.Add(this.lblRoute);
            this.pnlSearch.Location = new System.Drawing.Point(12, 69);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(1061, 42);
            this.pnlSearch.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoPatternId);
            this.groupBox1.Controls.Add(this.rdoParentRouteId);
            this.groupBox1.Location = new System.Drawing.Point(720, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(228, 34);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "表示切替";
            // 
            // rdoPatternId
            // 
            this.rdoPatternId.AutoSize = true;
            this.rdoPatternId.Location = new System.Drawing.Point(122, 13);
            this.rdoPatternId.Name = "rdoPatternId";
            this.rdoPatternId.Size = new System.Drawing.Size(95, 16);
            this.rdoPatternId.TabIndex = 1;
            this.rdoPatternId.Text = "停車パターンID";
            this.rdoPatternId.UseVisualStyleBackColor = true;
            // 
            // rdoParentRouteId
            // 
            this.rdoParentRouteId.AutoSize = true;
            this.rdoParentRouteId.Checked = true;
            this.rdoParentRouteId.Location = new System.Drawing.Point(17, 13);
            this.rdoParentRouteId.Name = "rdoParentRouteId";
            this.rdoParentRouteId.Size = new System.Drawing.Size(77, 16);
            this.rdoParentRouteId.TabIndex = 0;
            this.rdoParentRouteId.TabStop = true;
            this.rdoParentRouteId.Text = "方面・路線";
            this.rdoParentRouteId.UseVisualStyleBackColor = true;
            this.rdoParentRouteId.CheckedChanged += new System.EventHandler(this.rdoParentRouteId_CheckedChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(593, 8);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(100, 23);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "検索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.BtnSearch_Click);
            // 
            // txtRoute
            // 
            this.txtRoute.Location = new System.Drawing.Point(60, 9);
            this.txtRoute.Margin = new System.Windows.Forms.Padding(2);
            this.txtRoute.Name = "txtRoute";
            this.txtRoute.Size = new System.Drawing.Size(287, 19);
            this.txtRoute.TabIndex = 1;
            this.txtRoute.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtRoute_KeyDown);
            this.txtRoute.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtRoute_KeyPress);
            // 
            // lblCalendar
            // 
            this.lblCalendar.AutoSize = true;
            this.lblCalendar.Location = new System.Drawing.Point(363, 13);
            this.lblCalendar.Name = "lblCalendar";
            this.lblCalendar.Size = new System.Drawing.Size(41, 12);
            this.lblCalendar.TabIndex = 2;
            this.lblCalendar.Text = "運行日";
            // 
            // cmbServiceId
            // 
            this.cmbServiceId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbServiceId.FormattingEnabled = true;
            this.cmbServiceId.Location = new System.Drawing.Point(410, 8);
            this.cmbServiceId.Name = "cmbServiceId";
            this.cmbServiceId.Size = new System.Drawing.Size(162, 20);
            this.cmbServiceId.TabIndex = 3;
            // 
            // lblRoute
            // 
            this.lblRoute.AutoSize = true;
            this.lblRoute.Location = new System.Drawing.Point(14, 13);
            this.lblRoute.Name = "lblRoute";
            this.lblRoute.Size = new System.Drawing.Size(41, 12);
            this.lblRoute.TabIndex = 0;
            this.lblRoute.Text = "経路名";
            // 
            // pnlResult
            // 
            this.pnlResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlResult.Controls.Add(this.dgvRouteList);
            this.pnlResult.Controls.Add(this.lblMenu);
            this.pnlResult.Controls.Add(this.pnlMenu);
            this.pnlResult.Location = new System.Drawing.Point(12, 117);
            this.pnlResult.Name = "pnlResult";
            this.pnlResult.Size = new System.Drawing.Size(1061, 479);
            this.pnlResult.TabIndex = 2;
            // 
            // dgvRouteList
            // 
            this.dgvRouteList.AllowUserToAddRows = false;
            this.dgvRouteList.AllowUserToDeleteRows = false;
            this.dgvRouteList.AllowUserToResizeRows = false;
            this.dgvRouteList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvRouteList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRouteList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.RouteId,
            this.RouteName,
            this.JpParentRouteId,
            this.JpPatternId,
            this.DirectionName,
            this.TripHeadsign,
            this.TripsCnt,
            this.StartTime,
            this.ServiceId,
            this.ShapeFlg,
            this.FareFlg});
            this.dgvRouteList.Location = new System.Drawing.Point(3, 3);
            this.dgvRouteList.MultiSelect = false;
            this.dgvRouteList.Name = "dgvRouteList";
            this.dgvRouteList.ReadOnly = true;
            this.dgvRouteList.RowHeadersVisible = false;
            this.dgvRouteList.RowHeadersWidth = 82;
            this.dgvRouteList.RowTemplate.Height = 21;
            this.dgvRouteList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRouteList.Size = new System.Drawing.Size(921, 469);
            this.dgvRouteList.TabIndex = 0;
            this.dgvRouteList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvRouteList_CellDoubleClick);
            // 
            // RouteId
            // 
            this.RouteId.DataPropertyName = "RouteId";
            this.RouteId.HeaderText = "経路ID";
            this.RouteId.Name = "RouteId";
            this.RouteId.ReadOnly = true;
            // 
            // RouteName
            // 
            this.RouteName.DataPropertyName = "RouteName";
            this.RouteName.HeaderText = "経路名";
            this.RouteName.Name = "RouteName";
            this.RouteName.ReadOnly = true;
            this.RouteName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // JpParentRouteId
            // 
            this.JpParentRouteId.DataPropertyName = "JpParentRouteId";
            this.JpParentRouteId.HeaderText = "方面・路線";
            this.JpParentRouteId.Name = "JpParentRouteId";
            this.JpParentRouteId.ReadOnly = true;
            this.JpParentRouteId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // JpPatternId
            // 
            this.JpPatternId.DataPropertyName = "JpPatternId";
            this.JpPatternId.HeaderText = "停車パターンID";
            this.JpPatternId.Name = "JpPatternId";
            this.JpPatternId.ReadOnly = true;
            // 
            // DirectionName
            // 
            this.DirectionName.DataPropertyName = "DirectionName";
            this.DirectionName.FillWeight = 55F;
            this.DirectionName.HeaderText = "往復区分";
            this.DirectionName.Name = "DirectionName";
            this.DirectionName.ReadOnly = true;
            // 
            // TripHeadsign
            // 
            this.TripHeadsign.DataPropertyName = "TripHeadsign";
            this.TripHeadsign.HeaderText = "便行先";
            this.TripHeadsign.Name = "TripHeadsign";
            this.TripHeadsign.ReadOnly = true;
            this.TripHeadsign.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // TripsCnt
            // 
            this.TripsCnt.DataPropertyName = "TripsCnt";
            this.TripsCnt.FillWeight = 30F;
            this.TripsCnt.HeaderText = "便数";
            this.TripsCnt.Name = "TripsCnt";
            this.TripsCnt.ReadOnly = true;
            this.TripsCnt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // StartTime
            // 
            this.StartTime.DataPropertyName = "StartTime";
            this.StartTime.FillWeight = 50F;
            this.StartTime.HeaderText = "始業時間";
            this.StartTime.Name = "StartTime";
            this.StartTime.ReadOnly = true;
            this.StartTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ServiceId
            // 
            this.ServiceId.DataPropertyName = "ServiceId";
            this.ServiceId.HeaderText = "運行日";
            this.ServiceId.Name = "ServiceId";
            this.ServiceId.ReadOnly = true;
            this.ServiceId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ServiceId.Visible = false;
            // 
            // ShapeFlg
            // 
            this.ShapeFlg.DataPropertyName = "ShapeFlg";
            this.ShapeFlg.FillWeight = 50F;
            this.ShapeFlg.HeaderText = "描画データ";
            this.ShapeFlg.Name = "ShapeFlg";
            this.ShapeFlg.ReadOnly = true;
            this.ShapeFlg.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FareFlg
            // 
            this.FareFlg.DataPropertyName = "FareFlg";
            this.FareFlg.FillWeight = 50F;
            this.FareFlg.HeaderText = "運賃登録";
            this.FareFlg.Name = "FareFlg";
            this.FareFlg.ReadOnly = true;
            this.FareFlg.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lblMenu
            // 
            this.lblMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMenu.AutoSize = true;
            this.lblMenu.Location = new System.Drawing.Point(957, 6);
            this.lblMenu.Name = "lblMenu";
            this.lblMenu.Size = new System.Drawing.Size(64, 12);
            this.lblMenu.TabIndex = 1;
            this.lblMenu.Text = "選択メニュー";
            // 
            // pnlMenu
            // 
            this.pnlMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMenu.Controls.Add(this.btnPatternJpCreate);
            this.pnlMenu.Controls.Add(this.btnPatternJpUpdate);
            this.pnlMenu.Controls.Add(this.btnDeleteRoute);
            this.pnlMenu.Controls.Add(this.btnSetFare);
            this.pnlMenu.Controls.Add(this.btnSetShapes);
            this.pnlMenu.Controls.Add(this.btnStops);
            this.pnlMenu.Controls.Add(this.btnCreateCopy);
            this.pnlMenu.Controls.Add(this.btnSettingRoute);
            this.pnlMenu.Controls.Add(this.btnEnd);
            this.pnlMenu.Controls.Add(this.btnCreateReturn);
            this.pnlMenu.Controls.Add(this.btnPrintTimeTable);
            this.pnlMenu.Controls.Add(this.btnCreateRoute);
            this.pnlMenu.Controls.Add(this.btnSetCalendar);
            this.pnlMenu.Location = new System.Drawing.Point(930, 14);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new System.Drawing.Size(121, 458);
            this.pnlMenu.TabIndex = 2;
            // 
            // btnPatternJpCreate
            // 
            this.btnPatternJpCreate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnPatternJpCreate.Location = new System.Drawing.Point(9, 344);
            this.btnPatternJpCreate.Name = "btnPatternJpCreate";
            this.btnPatternJpCreate.Size = new System.Drawing.Size(100, 27);
            this.btnPatternJpCreate.TabIndex = 12;
            this.btnPatternJpCreate.Text = "停車パターン作成";
            this.btnPatternJpCreate.UseVisualStyleBackColor = false;
            this.btnPatternJpCreate.Click += new System.EventHandler(this.btnPatternJpCreate_Click);
            // 
            // btnPatternJpUpdate
            // 
            this.btnPatternJpUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnPatternJpUpdate.Location = new System.Drawing.Point(9, 379);
            this.btnPatternJpUpdate.Name = "btnPatternJpUpdate";
            this.btnPatternJpUpdate.Size = new System.Drawing.Size(100, 27);
            this.btnPatternJpUpdate.TabIndex = 11;
            this.btnPatternJpUpdate.Text = "停車パターン編集";
            this.btnPatternJpUpdate.UseVisualStyleBackColor = false;
            this.btnPatternJpUpdate.Click += new System.EventHandler(this.btnPatternJpUpdate_Click);
            // 
            // btnDeleteRoute
            // 
            this.btnDeleteRoute.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.btnDeleteRoute.ForeColor = System.Drawing.Color.Red;
            this.btnDeleteRoute.Location = new System.Drawing.Point(9, 208);
            this.btnDeleteRoute.Name = "btnDeleteRoute";
            this.btnDeleteRoute.Size = new System.Drawing.Size(100, 27);
            this.btnDeleteRoute.TabIndex = 6;
            this.btnDeleteRoute.Text = "経路削除";
            this.btnDeleteRoute.UseVisualStyleBackColor = false;
            this.btnDeleteRoute.Click += new System.EventHandler(this.BtnDeleteRoute_Click);
            // 
            // btnSetFare
            // 
            this.btnSetFare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnSetFare.Location = new System.Drawing.Point(9, 241);
            this.btnSetFare.Name = "btnSetFare";
            this.btnSetFare.Size = new System.Drawing.Size(100, 27);
            this.btnSetFare.TabIndex = 7;
            this.btnSetFare.Text = "運賃設定";
            this.btnSetFare.UseVisualStyleBackColor = false;
            this.btnSetFare.Click += new System.EventHandler(this.BtnSetFare_Click);
            // 
            // btnSetShapes
            // 
            this.btnSetShapes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.btnSetShapes.Location = new System.Drawing.Point(9, 175);
            this.btnSetShapes.Name = "btnSetShapes";
            this.btnSetShapes.Size = new System.Drawing.Size(100, 27);
            this.btnSetShapes.TabIndex = 5;
            this.btnSetShapes.Text = "描画データ";
            this.btnSetShapes.UseVisualStyleBackColor = false;
            this.btnSetShapes.Click += new System.EventHandler(this.BtnSetShapes_Click);
            // 
            // btnStops
            // 
            this.btnStops.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnStops.Location = new System.Drawing.Point(9, 275);
            this.btnStops.Name = "btnStops";
            this.btnStops.Size = new System.Drawing.Size(100, 27);
            this.btnStops.TabIndex = 8;
            this.btnStops.Text = "停留所設定";
            this.btnStops.UseVisualStyleBackColor = false;
            this.btnStops.Click += new System.EventHandler(this.BtnStops_Click);
            // 
            // btnCreateCopy
            // 
            this.btnCreateCopy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btnCreateCopy.Location = new System.Drawing.Point(9, 43);
            this.btnCreateCopy.Name = "btnCreateCopy";
            this.btnCreateCopy.Size = new System.Drawing.Size(100, 27);
            this.btnCreateCopy.TabIndex = 1;
            this.btnCreateCopy.Text = "時刻表複製";
            this.btnCreateCopy.UseVisualStyleBackColor = false;
            this.btnCreateCopy.Click += new System.EventHandler(this.BtnCreateCopy_Click);
            // 
            // btnSettingRoute
            // 
            this.btnSettingRoute.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.btnSettingRoute.Location = new System.Drawing.Point(9, 142);
            this.btnSettingRoute.Name = "btnSettingRoute";
            this.btnSettingRoute.Size = new System.Drawing.Size(100, 27);
            this.btnSettingRoute.TabIndex = 4;
            this.btnSettingRoute.Text = "経路名設定";
            this.btnSettingRoute.UseVisualStyleBackColor = false;
            this.btnSettingRoute.Click += new System.EventHandler(this.BtnEditRouteName_Click);
            // 
            // btnEnd
            // 
            this.btnEnd.Location = new System.Drawing.Point(9, 415);
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.Size = new System.Drawing.Size(100, 27);
            this.btnEnd.TabIndex = 10;
            this.btnEnd.Text = "閉じる";
            this.btnEnd.UseVisualStyleBackColor = true;
            this.btnEnd.Click += new System.EventHandler(this.BtnEnd_Click);
            // 
            // btnCreateReturn
            // 
            this.btnCreateReturn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btnCreateReturn.Location = new System.Drawing.Point(9, 76);
            this.btnCreateReturn.Name = "btnCreateReturn";
            this.btnCreateReturn.Size = new System.Drawing.Size(100, 27);
            this.btnCreateReturn.TabIndex = 2;
            this.btnCreateReturn.Text = "復路作成";
            this.btnCreateReturn.UseVisualStyleBackColor = false;
            this.btnCreateReturn.Click += new System.EventHandler(this.BtnCreateReturn_Click);
            // 
            // btnPrintTimeTable
            // 
            this.btnPrintTimeTable.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btnPrintTimeTable.Location = new System.Drawing.Point(9, 109);
            this.btnPrintTimeTable.Name = "btnPrintTimeTable";
            this.btnPrintTimeTable.Size = new System.Drawing.Size(100, 27);
            this.btnPrintTimeTable.TabIndex = 3;
            this.btnPrintTimeTable.Text = "時刻表印刷";
            this.btnPrintTimeTable.UseVisualStyleBackColor = false;
            this.btnPrintTimeTable.Click += new System.EventHandler(this.BtnPrintTimeTable_Click);
            // 
            // btnCreateRoute
            // 
            this.btnCreateRoute.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btnCreateRoute.Location = new System.Drawing.Point(9, 11);
            this.btnCreateRoute.Name = "btnCreateRoute";
            this.btnCreateRoute.Size = new System.Drawing.Size(100, 27);
            this.btnCreateRoute.TabIndex = 0;
            this.btnCreateRoute.Text = "時刻表作成";
            this.btnCreateRoute.UseVisualStyleBackColor = false;
            this.btnCreateRoute.Click += new System.EventHandler(this.BtnCreateRoute_Click);
            // 
            // btnSetCalendar
            // 
            this.btnSetCalendar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnSetCalendar.Location = new System.Drawing.Point(9, 310);
            this.btnSetCalendar.Name = "btnSetCalendar";
            this.btnSetCalendar.Size = new System.Drawing.Size(100, 27);
            this.btnSetCalendar.TabIndex = 9;
            this.btnSetCalendar.Text = "運行日設定";
            this.btnSetCalendar.UseVisualStyleBackColor = false;
            this.btnSetCalendar.Click += new System.EventHandler(this.BtnSetCalendar_Click);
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
            // GTFSFrm110
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1084, 606);
            this.ContextMenuStrip = this.cmsHelp;
            this.Controls.Add(this.pnlResult);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.pnlUp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1009, 645);
            this.Name = "GTFSFrm110";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "経路一覧";
            this.Load += new System.EventHandler(this.GTFSFrm110_Load);
            this.pnlUp.ResumeLayout(false);
            this.pnlUp.PerformLayout();
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlResult.ResumeLayout(false);
            this.pnlResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRouteList)).EndInit();
            this.pnlMenu.ResumeLayout(false);
            this.cmsHelp.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlUp;
        private System.Windows.Forms.Label lblTimeTable;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Panel pnlSearch;
        private System.Windows.Forms.Label lblCalendar;
        private System.Windows.Forms.ComboBox cmbServiceId;
        private System.Windows.Forms.Label lblRoute;
        private System.Windows.Forms.Panel pnlResult;
        private System.Windows.Forms.DataGridView dgvRouteList;
        private System.Windows.Forms.Panel pnlMenu;
        private System.Windows.Forms.Label lblMenu;
        private System.Windows.Forms.Button btnEnd;
        private System.Windows.Forms.Button btnPrintTimeTable;
        private System.Windows.Forms.Button btnSetCalendar;
        private System.Windows.Forms.TextBox txtRoute;
        private System.Windows.Forms.TextBox txtSelectedTimeTable;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnSetShapes;
        private System.Windows.Forms.Button btnCreateReturn;
        private System.Windows.Forms.Button btnCreateRoute;
        private System.Windows.Forms.Button btnSettingRoute;
        private System.Windows.Forms.Button btnCreateCopy;
        private System.Windows.Forms.Button btnStops;
        private System.Windows.Forms.Button btnSetFare;
        private System.Windows.Forms.Button btnDeleteRoute;
        private System.Windows.Forms.ContextMenuStrip cmsHelp;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdoPatternId;
        private System.Windows.Forms.RadioButton rdoParentRouteId;
        private System.Windows.Forms.Button btnPatternJpCreate;
        private System.Windows.Forms.Button btnPatternJpUpdate;
        private System.Windows.Forms.DataGridViewTextBoxColumn RouteId;
        private System.Windows.Forms.DataGridViewTextBoxColumn RouteName;
        private System.Windows.Forms.DataGridViewTextBoxColumn JpParentRouteId;
        private System.Windows.Forms.DataGridViewTextBoxColumn JpPatternId;
        private System.Windows.Forms.DataGridViewTextBoxColumn DirectionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn TripHeadsign;
        private System.Windows.Forms.DataGridViewTextBoxColumn TripsCnt;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ServiceId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShapeFlg;
        private System.Windows.Forms.DataGridViewTextBoxColumn FareFlg;



    }
}
