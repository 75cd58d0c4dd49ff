namespace GTFSApp.Forms
{
    partial class RoutePatternForm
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

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutePatternForm));
            this.cmsSchedules = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.smiShift = new System.Windows.Forms.ToolStripMenuItem();
            this.smiPickupDropOff = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPasteTrip = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRegist = new System.Windows.Forms.Button();
            this.tabSchedules = new System.Windows.Forms.TabControl();
            this.btnDownStops = new System.Windows.Forms.Button();
            this.btnUpStops = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblRouteName = new System.Windows.Forms.Label();
            this.lblLineage = new System.Windows.Forms.Label();
            this.lblCaution = new System.Windows.Forms.Label();
            this.btnAddStops = new System.Windows.Forms.Button();
            this.btnDelStops = new System.Windows.Forms.Button();
            this.btnDelTrip = new System.Windows.Forms.Button();
            this.btnAddTrip = new System.Windows.Forms.Button();
            this.btnClearTrip = new System.Windows.Forms.Button();
            this.btnAddService = new System.Windows.Forms.Button();
            this.btnDelService = new System.Windows.Forms.Button();
            this.btnClearTimeTable = new System.Windows.Forms.Button();
            this.btnPasteTimeTable = new System.Windows.Forms.Button();
            this.lblFrmMode = new System.Windows.Forms.Label();
            this.cmsHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCopyStops = new System.Windows.Forms.Button();
            this.btnRouteViewer = new System.Windows.Forms.Button();
            this.btnPatternJpSetting = new System.Windows.Forms.Button();
            this.gboxPatternJp = new System.Windows.Forms.GroupBox();
            this.lblPatternJpId = new System.Windows.Forms.Label();
            this.gboxDirectionId = new System.Windows.Forms.GroupBox();
            this.lblDirectionId = new System.Windows.Forms.Label();
            this.cmsSchedules.SuspendLayout();
            this.panel1.SuspendLayout();
            this.cmsHelp.SuspendLayout();
            this.gboxPatternJp.SuspendLayout();
            this.gboxDirectionId.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsSchedules
            // 
            this.cmsSchedules.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.cmsSchedules.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smiShift,
            this.smiPickupDropOff});
            this.cmsSchedules.Name = "cmsSchedules";
            this.cmsSchedules.Size = new System.Drawing.Size(159, 48);
            this.cmsSchedules.Opening += new System.ComponentModel.CancelEventHandler(this.cmsSchedules_Opening);
            // 
            // smiShift
            // 
            this.smiShift.Name = "smiShift";
            this.smiShift.Size = new System.Drawing.Size(158, 22);
            this.smiShift.Text = "通過時刻のシフト";
            this.smiShift.Click += new System.EventHandler(this.SmiShift_Click);
            // 
            // smiPickupDropOff
            // 
            this.smiPickupDropOff.Name = "smiPickupDropOff";
            this.smiPickupDropOff.Size = new System.Drawing.Size(158, 22);
            this.smiPickupDropOff.Text = "乗車降車可否";
            this.smiPickupDropOff.Click += new System.EventHandler(this.SmiPickupDropOff_Click);
            // 
            // btnPasteTrip
            // 
            this.btnPasteTrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPasteTrip.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnPasteTrip.Location = new System.Drawing.Point(852, 414);
            this.btnPasteTrip.Name = "btnPasteTrip";
            this.btnPasteTrip.Size = new System.Drawing.Size(100, 23);
            this.btnPasteTrip.TabIndex = 13;
            this.btnPasteTrip.Text = "便貼付";
            this.btnPasteTrip.UseVisualStyleBackColor = true;
            this.btnPasteTrip.Click += new System.EventHandler(this.BtnPasteTrip_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(816, 583);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(136, 42);
            this.btnClose.TabIndex = 19;
            this.btnClose.Text = "キャンセル";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnRegist
            // 
            this.btnRegist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRegist.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnRegist.Location = new System.Drawing.Point(674, 583);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.Size = new System.Drawing.Size(136, 42);
            this.btnRegist.TabIndex = 18;
            this.btnRegist.Text = "登録";
            this.btnRegist.UseVisualStyleBackColor = true;
            this.btnRegist.Click += new System.EventHandler(this.BtnRegist_Click);
            // 
            // tabSchedules
            // 
            this.tabSchedules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabSchedules.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tabSchedules.Location = new System.Drawing.Point(12, 52);
            this.tabSchedules.Name = "tabSchedules";
            this.tabSchedules.SelectedIndex = 0;
            this.tabSchedules.Size = new System.Drawing.Size(834, 502);
            this.tabSchedules.TabIndex = 2;
            // 
            // btnDownStops
            // 
            this.btnDownStops.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDownStops.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDownStops.Location = new System.Drawing.Point(852, 266);
            this.btnDownStops.Name = "btnDownStops";
            this.btnDownStops.Size = new System.Drawing.Size(100, 23);
            this.btnDownStops.TabIndex = 9;
            this.btnDownStops.Text = "▼下へ";
            this.btnDownStops.UseVisualStyleBackColor = true;
            this.btnDownStops.Click += new System.EventHandler(this.BtnDownStops_Click);
            // 
            // btnUpStops
            // 
            this.btnUpStops.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpStops.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnUpStops.Location = new System.Drawing.Point(852, 237);
            this.btnUpStops.Name = "btnUpStops";
            this.btnUpStops.Size = new System.Drawing.Size(100, 23);
            this.btnUpStops.TabIndex = 8;
            this.btnUpStops.Text = "▲上へ";
            this.btnUpStops.UseVisualStyleBackColor = true;
            this.btnUpStops.Click += new System.EventHandler(this.BtnUpStops_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblRouteName);
            this.panel1.Controls.Add(this.lblLineage);
            this.panel1.Location = new System.Drawing.Point(12, 9);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(834, 37);
            this.panel1.TabIndex = 0;
            // 
            // lblRouteName
            // 
            this.lblRouteName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblRouteName.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblRouteName.Location = new System.Drawing.Point(47, 5);
            this.lblRouteName.Name = "lblRouteName";
            this.lblRouteName.Size = new System.Drawing.Size(777, 25);
            this.lblRouteName.TabIndex = 1;
            this.lblRouteName.Text = "経路名称";
            this.lblRouteName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLineage
            // 
            this.lblLineage.AutoSize = true;
            this.lblLineage.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblLineage.Location = new System.Drawing.Point(3, 9);
            this.lblLineage.Name = "lblLineage";
            this.lblLineage.Size = new System.Drawing.Size(39, 16);
            this.lblLineage.TabIndex = 0;
            this.lblLineage.Text = "経路";
            this.lblLineage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCaution
            // 
            this.lblCaution.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCaution.AutoSize = true;
            this.lblCaution.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCaution.ForeColor = System.Drawing.Color.Red;
            this.lblCaution.Location = new System.Drawing.Point(16, 557);
            this.lblCaution.Name = "lblCaution";
            this.lblCaution.Size = new System.Drawing.Size(241, 16);
            this.lblCaution.TabIndex = 17;
            this.lblCaution.Text = "１０００便までしか登録できません。";
            // 
            // btnAddStops
            // 
            this.btnAddStops.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddStops.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnAddStops.Location = new System.Drawing.Point(852, 208);
            this.btnAddStops.Name = "btnAddStops";
            this.btnAddStops.Size = new System.Drawing.Size(100, 23);
            this.btnAddStops.TabIndex = 7;
            this.btnAddStops.Text = "標柱追加";
            this.btnAddStops.UseVisualStyleBackColor = true;
            this.btnAddStops.Click += new System.EventHandler(this.BtnAddStops_Click);
            // 
            // btnDelStops
            // 
            this.btnDelStops.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelStops.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDelStops.ForeColor = System.Drawing.Color.Red;
            this.btnDelStops.Location = new System.Drawing.Point(852, 295);
            this.btnDelStops.Name = "btnDelStops";
            this.btnDelStops.Size = new System.Drawing.Size(100, 23);
            this.btnDelStops.TabIndex = 10;
            this.btnDelStops.Text = "停留所削除";
            this.btnDelStops.UseVisualStyleBackColor = true;
            this.btnDelStops.Click += new System.EventHandler(this.BtnDelStops_Click);
            // 
            // btnDelTrip
            // 
            this.btnDelTrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelTrip.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDelTrip.ForeColor = System.Drawing.Color.Red;
            this.btnDelTrip.Location = new System.Drawing.Point(852, 369);
            this.btnDelTrip.Name = "btnDelTrip";
            this.btnDelTrip.Size = new System.Drawing.Size(100, 23);
            this.btnDelTrip.TabIndex = 12;
            this.btnDelTrip.Text = "便削除";
            this.btnDelTrip.UseVisualStyleBackColor = true;
            this.btnDelTrip.Click += new System.EventHandler(this.BtnDelTrip_Click);
            // 
            // btnAddTrip
            // 
            this.btnAddTrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddTrip.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnAddTrip.Location = new System.Drawing.Point(852, 340);
            this.btnAddTrip.Name = "btnAddTrip";
            this.btnAddTrip.Size = new System.Drawing.Size(100, 23);
            this.btnAddTrip.TabIndex = 11;
            this.btnAddTrip.Text = "便追加";
            this.btnAddTrip.UseVisualStyleBackColor = true;
            this.btnAddTrip.Click += new System.EventHandler(this.BtnAddTrip_Click);
            // 
            // btnClearTrip
            // 
            this.btnClearTrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearTrip.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClearTrip.ForeColor = System.Drawing.Color.Red;
            this.btnClearTrip.Location = new System.Drawing.Point(852, 443);
            this.btnClearTrip.Name = "btnClearTrip";
            this.btnClearTrip.Size = new System.Drawing.Size(100, 23);
            this.btnClearTrip.TabIndex = 14;
            this.btnClearTrip.Text = "便クリア";
            this.btnClearTrip.UseVisualStyleBackColor = true;
            this.btnClearTrip.Click += new System.EventHandler(this.BtnClearTrip_Click);
            // 
            // btnAddService
            // 
            this.btnAddService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddService.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnAddService.Location = new System.Drawing.Point(852, 60);
            this.btnAddService.Name = "btnAddService";
            this.btnAddService.Size = new System.Drawing.Size(100, 23);
            this.btnAddService.TabIndex = 3;
            this.btnAddService.Text = "運行日追加";
            this.btnAddService.UseVisualStyleBackColor = true;
            this.btnAddService.Click += new System.EventHandler(this.BtnAddService_Click);
            // 
            // btnDelService
            // 
            this.btnDelService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelService.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDelService.ForeColor = System.Drawing.Color.Red;
            this.btnDelService.Location = new System.Drawing.Point(852, 89);
            this.btnDelService.Name = "btnDelService";
            this.btnDelService.Size = new System.Drawing.Size(100, 23);
            this.btnDelService.TabIndex = 4;
            this.btnDelService.Text = "運行日削除";
            this.btnDelService.UseVisualStyleBackColor = true;
            this.btnDelService.Click += new System.EventHandler(this.BtnDelService_Click);
            // 
            // btnClearTimeTable
            // 
            this.btnClearTimeTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearTimeTable.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClearTimeTable.ForeColor = System.Drawing.Color.Red;
            this.btnClearTimeTable.Location = new System.Drawing.Point(852, 163);
            this.btnClearTimeTable.Name = "btnClearTimeTable";
            this.btnClearTimeTable.Size = new System.Drawing.Size(100, 23);
            this.btnClearTimeTable.TabIndex = 6;
            this.btnClearTimeTable.Text = "時刻表クリア";
            this.btnClearTimeTable.UseVisualStyleBackColor = true;
            this.btnClearTimeTable.Click += new System.EventHandler(this.BtnClearTimeTable_Click);
            // 
            // btnPasteTimeTable
            // 
            this.btnPasteTimeTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPasteTimeTable.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnPasteTimeTable.Location = new System.Drawing.Point(852, 134);
            this.btnPasteTimeTable.Name = "btnPasteTimeTable";
            this.btnPasteTimeTable.Size = new System.Drawing.Size(100, 23);
            this.btnPasteTimeTable.TabIndex = 5;
            this.btnPasteTimeTable.Text = "時刻表貼付";
            this.btnPasteTimeTable.UseVisualStyleBackColor = true;
            this.btnPasteTimeTable.Click += new System.EventHandler(this.BtnPasteTimeTable_Click);
            // 
            // lblFrmMode
            // 
            this.lblFrmMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFrmMode.AutoSize = true;
            this.lblFrmMode.BackColor = System.Drawing.Color.Cyan;
            this.lblFrmMode.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblFrmMode.ForeColor = System.Drawing.Color.Red;
            this.lblFrmMode.Location = new System.Drawing.Point(852, 9);
            this.lblFrmMode.Name = "lblFrmMode";
            this.lblFrmMode.Padding = new System.Windows.Forms.Padding(10, 2, 9, 2);
            this.lblFrmMode.Size = new System.Drawing.Size(100, 37);
            this.lblFrmMode.TabIndex = 1;
            this.lblFrmMode.Text = "作成";
            this.lblFrmMode.TextAlign = System.Drawing.ContentAlignment.BottomRight;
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
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.HelpToolStripMenuItem_Click);
            // 
            // btnCopyStops
            // 
            this.btnCopyStops.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopyStops.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCopyStops.Location = new System.Drawing.Point(852, 488);
            this.btnCopyStops.Name = "btnCopyStops";
            this.btnCopyStops.Size = new System.Drawing.Size(100, 23);
            this.btnCopyStops.TabIndex = 15;
            this.btnCopyStops.Text = "標柱コピー";
            this.btnCopyStops.UseVisualStyleBackColor = true;
            this.btnCopyStops.Click += new System.EventHandler(this.btnCopyStops_Click);
            // 
            // btnRouteViewer
            // 
            this.btnRouteViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRouteViewer.Location = new System.Drawing.Point(852, 518);
            this.btnRouteViewer.Name = "btnRouteViewer";
            this.btnRouteViewer.Size = new System.Drawing.Size(100, 36);
            this.btnRouteViewer.TabIndex = 16;
            this.btnRouteViewer.Text = "確認ツール\r\n起動";
            this.btnRouteViewer.UseVisualStyleBackColor = true;
            this.btnRouteViewer.Click += new System.EventHandler(this.btnRouteViewer_Click);
            // 
            // btnPatternJpSetting
            // 
            this.btnPatternJpSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPatternJpSetting.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnPatternJpSetting.Location = new System.Drawing.Point(430, 10);
            this.btnPatternJpSetting.Name = "btnPatternJpSetting";
            this.btnPatternJpSetting.Size = new System.Drawing.Size(60, 28);
            this.btnPatternJpSetting.TabIndex = 20;
            this.btnPatternJpSetting.Text = "設定";
            this.btnPatternJpSetting.UseVisualStyleBackColor = true;
            this.btnPatternJpSetting.Visible = false;
            this.btnPatternJpSetting.Click += new System.EventHandler(this.btnPatternJpSetting_Click);
            // 
            // gboxPatternJp
            // 
            this.gboxPatternJp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gboxPatternJp.Controls.Add(this.lblPatternJpId);
            this.gboxPatternJp.Controls.Add(this.btnPatternJpSetting);
            this.gboxPatternJp.Location = new System.Drawing.Point(172, 583);
            this.gboxPatternJp.Name = "gboxPatternJp";
            this.gboxPatternJp.Size = new System.Drawing.Size(496, 42);
            this.gboxPatternJp.TabIndex = 21;
            this.gboxPatternJp.TabStop = false;
            this.gboxPatternJp.Text = "停車パターン";
            // 
            // lblPatternJpId
            // 
            this.lblPatternJpId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPatternJpId.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblPatternJpId.Location = new System.Drawing.Point(3, 14);
            this.lblPatternJpId.Name = "lblPatternJpId";
            this.lblPatternJpId.Size = new System.Drawing.Size(326, 20);
            this.lblPatternJpId.TabIndex = 21;
            this.lblPatternJpId.Text = "停車パターンID";
            this.lblPatternJpId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gboxDirectionId
            // 
            this.gboxDirectionId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gboxDirectionId.Controls.Add(this.lblDirectionId);
            this.gboxDirectionId.Location = new System.Drawing.Point(19, 584);
            this.gboxDirectionId.Name = "gboxDirectionId";
            this.gboxDirectionId.Size = new System.Drawing.Size(147, 41);
            this.gboxDirectionId.TabIndex = 22;
            this.gboxDirectionId.TabStop = false;
            this.gboxDirectionId.Text = "往復区分";
            // 
            // lblDirectionId
            // 
            this.lblDirectionId.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDirectionId.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblDirectionId.Location = new System.Drawing.Point(39, 13);
            this.lblDirectionId.Name = "lblDirectionId";
            this.lblDirectionId.Size = new System.Drawing.Size(69, 18);
            this.lblDirectionId.TabIndex = 0;
            this.lblDirectionId.Text = "区分名";
            this.lblDirectionId.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // RoutePatternForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(964, 637);
            this.ContextMenuStrip = this.cmsHelp;
            this.Controls.Add(this.gboxDirectionId);
            this.Controls.Add(this.tabSchedules);
            this.Controls.Add(this.gboxPatternJp);
            this.Controls.Add(this.btnRouteViewer);
            this.Controls.Add(this.btnCopyStops);
            this.Controls.Add(this.lblFrmMode);
            this.Controls.Add(this.lblCaution);
            this.Controls.Add(this.btnClearTimeTable);
            this.Controls.Add(this.btnPasteTimeTable);
            this.Controls.Add(this.btnDelService);
            this.Controls.Add(this.btnAddService);
            this.Controls.Add(this.btnClearTrip);
            this.Controls.Add(this.btnDelTrip);
            this.Controls.Add(this.btnAddTrip);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnDownStops);
            this.Controls.Add(this.btnUpStops);
            this.Controls.Add(this.btnDelStops);
            this.Controls.Add(this.btnAddStops);
            this.Controls.Add(this.btnRegist);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPasteTrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RoutePatternForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "経路・時刻表作成・編集画面";
            this.Load += new System.EventHandler(this.RoutePatternForm_Load);
            this.cmsSchedules.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.cmsHelp.ResumeLayout(false);
            this.gboxPatternJp.ResumeLayout(false);
            this.gboxDirectionId.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnPasteTrip;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnRegist;
        private System.Windows.Forms.TabControl tabSchedules;
        private System.Windows.Forms.Button btnDownStops;
        private System.Windows.Forms.Button btnUpStops;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblLineage;
        private System.Windows.Forms.Button btnAddStops;
        private System.Windows.Forms.Button btnDelStops;
        private System.Windows.Forms.Button btnDelTrip;
        private System.Windows.Forms.Button btnAddTrip;
        private System.Windows.Forms.Label lblCaution;
        private System.Windows.Forms.ContextMenuStrip cmsSchedules;
        private System.Windows.Forms.ToolStripMenuItem smiShift;
        private System.Windows.Forms.ToolStripMenuItem smiPickupDropOff;
        private System.Windows.Forms.Button btnClearTrip;
        private System.Windows.Forms.Button btnAddService;
        private System.Windows.Forms.Button btnDelService;
        private System.Windows.Forms.Button btnClearTimeTable;
        private System.Windows.Forms.Button btnPasteTimeTable;
        private System.Windows.Forms.Label lblFrmMode;
        private System.Windows.Forms.ContextMenuStrip cmsHelp;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Label lblRouteName;
        private System.Windows.Forms.Button btnCopyStops;
        private System.Windows.Forms.Button btnRouteViewer;
        private System.Windows.Forms.Button btnPatternJpSetting;
        private System.Windows.Forms.GroupBox gboxPatternJp;
        private System.Windows.Forms.Label lblPatternJpId;
        private System.Windows.Forms.GroupBox gboxDirectionId;
        private System.Windows.Forms.Label lblDirectionId;
    }
}
