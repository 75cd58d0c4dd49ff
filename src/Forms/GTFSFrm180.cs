/*
 * Shows the stops of one timetable in a grid and lets the user search, add, edit, delete, import
 * and export stops, and open the list of routes that use a stop. Every refresh goes through
 * SetStopsList, which queries GTFSAccess180 with the timetable id and the current search text,
 * then rewrites the grid rows in place. The new, edit and double-click actions open GTFSFrm181 as
 * a modal dialog; on OK they refresh the list and reselect the stop by id through SelectByStopId.
 * A delete first checks route usage, then runs one transaction on the same connection. Each event
 * handler catches its own exceptions, logs them and shows the message.
 */
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DAO.Table;
using GTFSApp.DTO;
using GTFSApp.DTO.Table;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    public class GTFSFrm180 : BaseForm
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The grid's cells are looked up by these strings, so each must equal the Name given to a
        /// column in InitializeComponent. Indexing Cells with a name that matches no column throws.
        /// </summary>
        private class StopColName
        {
            public static readonly string IsParent = "colIsParent";
            public static readonly string StopId = "colStopId";
            public static readonly string StopName = "colStopName";
            public static readonly string HasParent = "colHasParent";
            public static readonly string RouteUseCount = "colRouteUseCount";
        }

        /// <summary>
        /// Fixed at construction, this id scopes every query, dialog, delete and update the form
        /// makes.
        /// </summary>
        private readonly decimal timetableId;

        /// <summary>
        /// Used only to open StopRouteUseForm.
        /// </summary>
        private readonly string agencyId;

        private IContainer components;
        private TextBox txtSearch;
        private Button btnSearch;
        private Button btnNew;
        private Button btnEdit;
        private Button btnDelete;
        private Button btnClose;
        private Button btnExport;
        private Button btnImport;
        private Button btnRouteList;
        private DataGridView dgvRecords;
        private DataGridViewTextBoxColumn colIsParent;
        private DataGridViewTextBoxColumn colStopId;
        private DataGridViewTextBoxColumn colStopName;
        private DataGridViewTextBoxColumn colHasParent;
        private DataGridViewTextBoxColumn colRouteUseCount;

        public GTFSFrm180(decimal timetableId, string agencyId)
        {
            InitializeComponent();
            // With Fill, the columns split the grid width by FillWeight: 15, 50, 100 (the default,
            // since colStopName sets none), 15 and 30. The stop name column gets about half the
            // width.
            dgvRecords.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            colHasParent.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            colRouteUseCount.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            this.timetableId = timetableId;
            this.agencyId = agencyId;
            logger.Info($"パラメータ（timetableId:{timetableId}）");
        }

        private void GTFSFrm180_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // The first load passes no search text, so searchText stays at its default of
                // null.
                SetStopsList(timetableId);

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                SetStopsList(timetableId, txtSearch.Text);

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }
        
        private void BtnNew_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // A null stop id opens the dialog for a new stop. After OK, RegisteredStopId is
                // used to find and scroll to the new row. The refresh keeps the current filter, so
                // if the new stop does not match it, no row is found and nothing scrolls.
                using (var frm = new GTFSFrm181(timetableId, null, null))
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        SetStopsList(timetableId, txtSearch.Text);
                        var row = SelectByStopId(frm.RegisteredStopId);
                        if (row != null)
                        {
                            dgvRecords.FirstDisplayedScrollingRowIndex = row.Index;
                        }
                    }
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void BtnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                if (dgvRecords.SelectedRows.Count == 0)
                {
                    ShowError("停留所を選択してください。");
                    return;
                }
                // MultiSelect is false, so SelectedRows holds at most this one row.
                var stopId = dgvRecords.SelectedRows[0].Cells[StopColName.StopId].Value.ToString();

                using (var frm = new GTFSFrm181(timetableId, stopId, null))
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        SetStopsList(timetableId, txtSearch.Text);
                        SelectByStopId(stopId);
                    }
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                if (dgvRecords.SelectedRows.Count == 0)
                {
                    ShowError("停留所を選択してください。");
                    return;
                }
                var selectedRow = dgvRecords.SelectedRows[0];
                var stopId = selectedRow.Cells[StopColName.StopId].Value.ToString();
                var stopName = selectedRow.Cells[StopColName.StopName].Value.ToString();
                // The index is saved before the grid is rebuilt so that a neighbouring row can be
                // selected after the delete.
                var selectedIdx = selectedRow.Index;

                if(ShowComfirm($"{stopName}を削除します。\nよろしいですか？") != DialogResult.Yes)
                {
                    return;
                }

                // One connection serves both the usage check and the delete.
                using (var conn = new BaseConnection())
                {
                    // IsUsingStop has already shown the reason to the user, so this just stops
                    // without deleting.
                    if(IsUsingStop(conn, stopId))
                    {
                        return;
                    }
                    DeleteStop(conn, stopId, stopName);
                }

                SetStopsList(timetableId, txtSearch.Text);

                // The next selection is clamped to the new last row. Deleting row 4 of 5 leaves 4
                // rows, so min(4, 3) gives 3. Deleting the only row gives -1, so nothing is
                // selected.
                var nextIdx = Math.Min(selectedIdx, dgvRecords.RowCount - 1);
                if(0 <= nextIdx)
                {
                    dgvRecords.Rows[nextIdx].Selected = true;
                }

                ShowInfo("削除しました。");

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Returns true when any route of this timetable references the stop. Only the first route
        /// returned is named in the message.
        /// </summary>
        private bool IsUsingStop(BaseConnection conn, string stopId)
        {
            var dao = new GTFSAccess180(conn);
            var relatedRoutes = dao.GetRelatedRoutesName(timetableId, stopId);
            if (relatedRoutes.Count > 0)
            {
                RouteName name = relatedRoutes[0];
                ShowError($"経路（{name.RouteId}:{name.Name}）で使用されているため削除できません。");
                return true;
            }
            return false;
        }

        /// <summary>
        /// The stop delete, both translation deletes and the timetable update share one
        /// transaction. Any failure rolls them all back and rethrows to BtnDelete_Click, which
        /// shows the message.
        /// </summary>
        private void DeleteStop(BaseConnection conn, string stopId, string stopName)
        {
            using (var transaction = conn.BeginTransaction())
            {
                try
                {
                    // 停留所テーブル更新
                    var accessT = new TStopsAccess(conn);

                    var stop = new TStops()
                    {
                        TimetableId = timetableId,
                        StopId = stopId,
                    };

                    accessT.DeleteWithPoles(stop);

                    // 翻訳フィールド:停留所
                    var accessTransT = new TTranslationsAccess(conn);
                    // This translation delete is keyed by the stop id. The next call is keyed by
                    // the stop name text instead.
                    accessTransT.Delete(timetableId, TTranslationsAccess.TableName.Stops, TTranslationsAccess.FieldName.StopName, stopId, null);
                    accessTransT.DeleteIfUnused(timetableId, TTranslationsAccess.TableName.Stops, TTranslationsAccess.FieldName.StopName, stopName);

                    // 時刻表テーブル(最終更新日)更新
                    var accessTimetableT = new TTimetableAccess(conn);
                    // The timetable access takes the id as a string, so the decimal is converted
                    // here.
                    accessTimetableT.UpdateToUpdateDate(timetableId.ToString());

                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    logger.Error(ex);
                    throw ex;
                }
            }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                Close();

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void SetStopsList(decimal timetableId, string searchText = null)
        {
            var list = new List<GTFSDto180>();
            using (var conn = new BaseConnection())
            {
                var dao = new GTFSAccess180(conn);
                list = dao.Select(timetableId, searchText);
            }

            // Existing rows are reused rather than cleared. Rows are overwritten by index, added
            // when the list is longer than the grid, and trimmed from the end when it is shorter.
            // For example, with 10 rows shown and 7 results, rows 0 to 6 are overwritten and rows
            // 9, 8 and 7 are removed.
            dgvRecords.SuspendLayout();

            var count = list.Count;
            for (var i = 0; i < count; i++)
            {
                if (dgvRecords.RowCount <= i)
                {
                    dgvRecords.Rows.Add();
                }

                var r = dgvRecords.Rows[i];
                var dto = list[i];

                // A stop with any non-empty parent station gets a mark in the parent column.
                var hasParent = !string.IsNullOrEmpty(dto.ParentStation);
                // In GTFS stops data, location_type 1 marks a station, which is shown here as a
                // parent.
                var isParent = dto.LocationType == "1";

                r.Cells[StopColName.IsParent].Value = isParent ? "親" : "";
                r.Cells[StopColName.StopId].Value = dto.StopId;
                r.Cells[StopColName.StopName].Value = dto.StopName;
                r.Cells[StopColName.HasParent].Value = hasParent ? "〇" : "";
                // The count is stored as returned by the query, not formatted.
                r.Cells[StopColName.RouteUseCount].Value = dto.RouteUseCount;
            }
            while (list.Count < dgvRecords.RowCount)
            {
                var idx = dgvRecords.RowCount - 1;
                dgvRecords.Rows.RemoveAt(idx);
            }

            dgvRecords.ResumeLayout();
        }

        private DataGridViewRow SelectByStopId(string stopId)
        {
            DataGridViewRow row = null;

            try
            {
                // SingleOrDefault throws if two rows share the id. Any exception here is shown,
                // not rethrown, and the method then returns null.
                row = dgvRecords.Rows.Cast<DataGridViewRow>().SingleOrDefault(r => (r.Cells[StopColName.StopId].Value.ToString() == stopId));
                if(row != null)
                {
                    row.Selected = true;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }

            return row;
        }

        /// <summary>
        /// Works like the edit button, except that an empty selection is ignored without a message.
        /// </summary>
        private void dgvRecords_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                if (dgvRecords.SelectedRows.Count == 0)
                {
                    return;
                }

                var stopId = dgvRecords.SelectedRows[0].Cells[StopColName.StopId].Value.ToString();

                using (var frm = new GTFSFrm181(timetableId, stopId, null))
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        SetStopsList(timetableId, txtSearch.Text);
                        SelectByStopId(stopId);
                    }
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void BtnImport_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // The grid is refreshed only when the import dialog returns OK.
                using (var frm = new GTFSFrm620(timetableId))
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        SetStopsList(timetableId, txtSearch.Text);
                    }
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void BtnExport_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Export does not change the stops, so the list is not refreshed.
                using (var frm = new GTFSFrm630(timetableId))
                {
                    frm.ShowDialog();
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void BtnRouteList_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                if (dgvRecords.SelectedRows.Count == 0)
                {
                    ShowError("停留所を選択してください。");
                    return;
                }
                var selectedRow = dgvRecords.SelectedRows[0];
                var stopId = selectedRow.Cells[StopColName.StopId].Value.ToString();
                var stopName = selectedRow.Cells[StopColName.StopName].Value.ToString();

                using (var frm = new StopRouteUseForm(timetableId, agencyId, stopId, stopName))
                {
                    // The list is refreshed and the stop reselected whatever the dialog returns.
                    frm.ShowDialog();

                    SetStopsList(timetableId, txtSearch.Text);
                    SelectByStopId(stopId);
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void TxtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                logger.Info("START");

                // KeyData equals Keys.Return only with no modifier keys, so Shift+Enter does not
                // search. BtnSearch_Click is called directly and catches its own errors.
                if (e.KeyData == Keys.Return)
                {
                    // Enterキー押下
                    BtnSearch_Click(sender, e);
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /**
         * 「Enter」「Esc」を受け取った際に発生する「親フォームの既定ボタンクリック操作」を抑止する。
         */
        private void TxtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyDown fires before KeyPress, so setting Handled here does not stop the search
            // started in TxtSearch_KeyDown.
            if (e.KeyChar == (char)Keys.Enter || e.KeyChar == (char)Keys.Escape)
            {
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All columns are read-only and unsortable. The grid allows one full-row selection and no
        /// user adds or deletes, so rows change only through SetStopsList and selection only
        /// through the user and the handlers above. Each column's Name here must match the keys in
        /// StopColName.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GTFSFrm180));
            this.txtSearch = new TextBox();
            this.btnSearch = new Button();
            this.btnNew = new Button();
            this.btnEdit = new Button();
            this.btnDelete = new Button();
            this.btnClose = new Button();
            this.btnExport = new Button();
            this.btnImport = new Button();
            this.btnRouteList = new Button();
            this.dgvRecords = new DataGridView();
            this.colIsParent = new DataGridViewTextBoxColumn();
            this.colStopId = new DataGridViewTextBoxColumn();
            this.colStopName = new DataGridViewTextBoxColumn();
            this.colHasParent = new DataGridViewTextBoxColumn();
            this.colRouteUseCount = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dgvRecords)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSearch
            // 
            this.txtSearch.ImeMode = ImeMode.On;
            this.txtSearch.Location = new Point(12, 18);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new Size(364, 19);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.KeyDown += new KeyEventHandler(this.TxtSearch_KeyDown);
            this.txtSearch.KeyPress += new KeyPressEventHandler(this.TxtSearch_KeyPress);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new Point(382, 15);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(100, 25);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "検索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new EventHandler(this.BtnSearch_Click);
            // 
            // btnNew
            // 
            this.btnNew.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNew.Location = new Point(588, 57);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new Size(100, 34);
            this.btnNew.TabIndex = 3;
            this.btnNew.Text = "新規";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new EventHandler(this.BtnNew_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEdit.Location = new Point(588, 118);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(100, 34);
            this.btnEdit.TabIndex = 4;
            this.btnEdit.Text = "編集";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new EventHandler(this.BtnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDelete.ForeColor = Color.Red;
            this.btnDelete.Location = new Point(588, 179);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(100, 34);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "削除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.BtnDelete_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(588, 423);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(100, 34);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.BtnClose_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnExport.Location = new Point(588, 362);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(100, 34);
            this.btnExport.TabIndex = 8;
            this.btnExport.Text = "停留所ファイル\r\n出力";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.BtnExport_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnImport.Location = new Point(588, 301);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(100, 34);
            this.btnImport.TabIndex = 7;
            this.btnImport.Text = "停留所ファイル\r\n取込";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new EventHandler(this.BtnImport_Click);
            // 
            // btnRouteList
            // 
            this.btnRouteList.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRouteList.Location = new Point(588, 240);
            this.btnRouteList.Name = "btnRouteList";
            this.btnRouteList.Size = new Size(100, 34);
            this.btnRouteList.TabIndex = 6;
            this.btnRouteList.Text = "使用経路一覧";
            this.btnRouteList.UseVisualStyleBackColor = true;
            this.btnRouteList.Click += new EventHandler(this.BtnRouteList_Click);
            // 
            // dgvRecords
            // 
            this.dgvRecords.AllowUserToAddRows = false;
            this.dgvRecords.AllowUserToDeleteRows = false;
            this.dgvRecords.AllowUserToResizeRows = false;
            this.dgvRecords.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvRecords.BackgroundColor = SystemColors.Window;
            this.dgvRecords.BorderStyle = BorderStyle.None;
            this.dgvRecords.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgvRecords.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRecords.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRecords.Columns.AddRange(new DataGridViewColumn[] {
            this.colIsParent,
            this.colStopId,
            this.colStopName,
            this.colHasParent,
            this.colRouteUseCount});
            this.dgvRecords.Location = new Point(12, 57);
            this.dgvRecords.MultiSelect = false;
            this.dgvRecords.Name = "dgvRecords";
            this.dgvRecords.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgvRecords.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvRecords.RowHeadersVisible = false;
            this.dgvRecords.RowHeadersWidth = 62;
            this.dgvRecords.RowTemplate.Height = 21;
            this.dgvRecords.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dgvRecords.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvRecords.Size = new Size(570, 397);
            this.dgvRecords.TabIndex = 2;
            this.dgvRecords.DoubleClick += new EventHandler(this.dgvRecords_DoubleClick);
            // 
            // colIsParent
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colIsParent.DefaultCellStyle = dataGridViewCellStyle3;
            this.colIsParent.FillWeight = 15F;
            this.colIsParent.HeaderText = "";
            this.colIsParent.Name = "colIsParent";
            this.colIsParent.ReadOnly = true;
            this.colIsParent.Resizable = DataGridViewTriState.False;
            this.colIsParent.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colStopId
            // 
            this.colStopId.FillWeight = 50F;
            this.colStopId.HeaderText = "ID";
            this.colStopId.Name = "colStopId";
            this.colStopId.ReadOnly = true;
            this.colStopId.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colStopName
            // 
            this.colStopName.HeaderText = "停留所・標柱名";
            this.colStopName.Name = "colStopName";
            this.colStopName.ReadOnly = true;
            this.colStopName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colHasParent
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colHasParent.DefaultCellStyle = dataGridViewCellStyle4;
            this.colHasParent.FillWeight = 15F;
            this.colHasParent.HeaderText = "親";
            this.colHasParent.Name = "colHasParent";
            this.colHasParent.ReadOnly = true;
            this.colHasParent.Resizable = DataGridViewTriState.False;
            this.colHasParent.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colRouteUseCount
            // 
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colRouteUseCount.DefaultCellStyle = dataGridViewCellStyle5;
            this.colRouteUseCount.FillWeight = 30F;
            this.colRouteUseCount.HeaderText = "使用経路数";
            this.colRouteUseCount.Name = "colRouteUseCount";
            this.colRouteUseCount.ReadOnly = true;
            this.colRouteUseCount.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // GTFSFrm180
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(695, 466);
            this.Controls.Add(this.dgvRecords);
            this.Controls.Add(this.btnRouteList);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtSearch);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GTFSFrm180";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "停留所一覧";
            this.Load += new EventHandler(this.GTFSFrm180_Load);
            ((ISupportInitialize)(this.dgvRecords)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
