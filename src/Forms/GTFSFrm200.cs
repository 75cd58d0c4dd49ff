/*
 * Loads the shape points for one timetable, route and pattern key into dgvShapes and saves the
 * edited list back. SetShapes reads the points through GTFSAccess200 and binds them as a
 * BindingList<ShapesInfo>; the insert, delete, move, KML import and clipboard paste handlers then
 * change that list, and RegistShapes writes it out. Every handler casts dgvShapes.DataSource back
 * to BindingList<ShapesInfo>, so each place that replaces the data source (load, import, paste)
 * binds that type. SetShapes records isNew and initShapeId, and RegistShapes later reads them to
 * choose between a new shape ID and a delete-then-insert of the loaded one. The inherited isModify
 * flag is set by every edit path and checked when the form is cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Logic;
using GTFSApp.Utility;

namespace GTFSApp.Forms
{
    /// <summary>
    /// 描画データ登録画面
    /// </summary>
    public class GTFSFrm200 : BaseForm
    {
        /// <summary>メッセージ 詳細行数</summary>
        private const string MSG_DETAIL_ROW_NUM = "({0}行目)";

        /// <summary>フォルダダイアログ用フィルタ</summary>
        private const string FOLDER_FILTER = "KMLファイル(*.kml)|*.kml";

        /// <summary>フォルダダイアログ用タイトル</summary>
        private const string FOLDER_TITLE = "KMLファイルを選択してください";

        #region フィールド

        /// <summary>ロガー</summary>
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>時刻表ID</summary>
        public decimal TimetableId { get; private set; }

        /// <summary>路線ID</summary>
        public string RouteId { get; private set; }

        /// <summary>事業者用経路ID</summary>
        public string JpPatternId { get; private set; }

        /// <summary>新規フラグ(初期表示時Shapeレコードがなかった場合にtrue)</summary>
        private bool isNew = false;

        /// <summary>初期表示時の形状ID</summary>
        private string initShapeId;

        /// <summary>編集前値</summary>
        private string cellBeginValue = string.Empty;

        #endregion

        #region イベント

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="routeId">路線ID</param>
        /// <param name="jpPatternId">事業者用経路ID</param>
        public GTFSFrm200(decimal timetableId, string routeId, string jpPatternId)
        {
            // The designer code creates the controls and attaches every event handler. The three
            // keys stored below are read only later, by SetShapes during Load and by RegistShapes.
            InitializeComponent();

            // パラメータ判定
            this.TimetableId = timetableId;
            this.RouteId = routeId;
            this.JpPatternId = jpPatternId;

            // Logs the three keys so that each log entry can be tied to the pattern being edited.
            logger.Info($"パラメータ（TimetableId:{ timetableId }, RouteId:{ routeId }, JpPatternId:{ jpPatternId }）");
        }

        /// <summary>
        /// フォームロード
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント </param>
        private void GTFSFrm200_Load(object sender, EventArgs e)
        {
            // If SetShapes throws, the error is logged and shown, and the grid is left without the
            // bound list.
            try
            {
                logger.Info("START");

                // 形状リストを設定
                SetShapes();

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// [挿入]ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント </param>
        private void BtnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // カレント行取得
                int rowIndex = dgvShapes.CurrentRow != null ? dgvShapes.CurrentRow.Index : 0;

                // カレント位置に空データを挿入する
                BindingList<ShapesInfo> shapeList = (BindingList<ShapesInfo>)dgvShapes.DataSource;
                // The blank item goes in at the current row index and pushes that row and the rows
                // below it down by one. With no current row it goes to the top. Example: current
                // row 2 of 5 items puts the blank at index 2, and the old index 2 moves to 3.
                shapeList.Insert(rowIndex, new ShapesInfo());

                // 順序再設定
                ResetSeq();
                // ResetSeq has just renumbered the list to 1..n. In the example above, the six
                // items now carry sequences 1 to 6.
                isModify = true;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// [削除]ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント </param>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // -1 stands for "no current row", which the check below turns into an early
                // return.
                int rowIndex = dgvShapes.CurrentRow != null ? dgvShapes.CurrentRow.Index : -1;

                if (rowIndex < 0)
                {
                    // 初期値の場合それ以上処理しない
                    return;
                }
                // The item is removed from the bound list rather than from the grid. Direct row
                // deletion is turned off in the designer (AllowUserToDeleteRows = false).
                BindingList<ShapesInfo> shapeList = (BindingList<ShapesInfo>)dgvShapes.DataSource;
                // 指定行の要素を削除する
                shapeList.RemoveAt(rowIndex);

                // 順序再設定
                ResetSeq();

                // 要素0件の場合
                if (shapeList.Count == 0)
                {
                    // With no items left there is no row to select, so the method returns before
                    // the selection and flag steps below.
                    return;
                }

                // 行数を超える場合は最後に
                rowIndex = (rowIndex < shapeList.Count) ? rowIndex : shapeList.Count - 1;
                // Keeps the cursor at the same index, or on the new last item when the deleted
                // item was last. Example: deleting index 4 of 5 items leaves 4 items, so the
                // cursor moves to index 3. The current column (CurrentCellAddress.X) is kept.
                dgvShapes.CurrentCell = dgvShapes[dgvShapes.CurrentCellAddress.X, rowIndex];
                dgvShapes.CurrentCell.Selected = true;
                isModify = true;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// [上へ]ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント </param>
        private void BtnUp_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                int rowIndex = dgvShapes.CurrentRow != null ? dgvShapes.CurrentRow.Index : -1;

                // Covers both "no current row" (-1) and the first row (0), which has nothing above
                // it.
                if (rowIndex < 1)
                {
                    return;
                }

                BindingList<ShapesInfo> shapeList = (BindingList<ShapesInfo>)dgvShapes.DataSource;

                // Both the items and their ShapePtSeq values are swapped. This keeps the sequence
                // column equal to 1..n in display order. Example: index 2 (seq 3) and index 1 (seq
                // 2) trade places, and the item now at index 1 carries seq 2.
                ShapesInfo targetRow = shapeList[rowIndex];
                ShapesInfo destRow = shapeList[rowIndex - 1];

                // 配列上の順序を入れ替えても、DataGridView上の順序と[順序]の値が合わなくなるので
                // 順序の値も入れ替える
                decimal targetSeq = targetRow.ShapePtSeq;
                decimal destSeq = destRow.ShapePtSeq;
                targetRow.ShapePtSeq = destSeq;
                destRow.ShapePtSeq = targetSeq;

                // BindingListの値を入れ替える
                shapeList[rowIndex] = destRow;
                shapeList[rowIndex - 1] = targetRow;

                // Moves the cursor and the selection to follow the moved item, so repeated clicks
                // keep moving the same point.
                dgvShapes.CurrentCell = dgvShapes[dgvShapes.CurrentCellAddress.X, rowIndex - 1];
                dgvShapes.Rows[rowIndex - 1].Selected = true;
                isModify = true;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// [下へ]ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント </param>
        private void BtnDown_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // The grid keeps a new-row placeholder at the end. Rows.Count is therefore the
                // item count plus one, and Rows.Count - 2 is the last real item. Example: 3 items
                // give 4 rows, so index 2 cannot move down.
                int rowIndex = dgvShapes.CurrentRow != null ? dgvShapes.CurrentRow.Index : -1;

                // 空データ行を除いて１番下の場合
                if ((rowIndex < 0) || (rowIndex == dgvShapes.Rows.Count - 2))
                {
                    return;
                }

                BindingList<ShapesInfo> shapeList = (BindingList<ShapesInfo>)dgvShapes.DataSource;

                // Swaps in the same way as BtnUp_Click, here with the item below, so the sequence
                // values stay in display order.
                ShapesInfo targetRow = shapeList[rowIndex];
                ShapesInfo destRow = shapeList[rowIndex + 1];

                // 配列上の順序を入れ替えても、DataGridView上の順序と[順序]の値が合わなくなるので
                // 順序の値も入れ替える
                decimal targetSeq = targetRow.ShapePtSeq;
                decimal destSeq = destRow.ShapePtSeq;
                targetRow.ShapePtSeq = destSeq;
                destRow.ShapePtSeq = targetSeq;

                // BindingListの値を入れ替える
                shapeList[rowIndex] = destRow;
                shapeList[rowIndex + 1] = targetRow;

                // The cursor follows the moved item down one row.
                dgvShapes.CurrentCell = dgvShapes[dgvShapes.CurrentCellAddress.X, rowIndex + 1];
                dgvShapes.Rows[rowIndex + 1].Selected = true;
                isModify = true;
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// [参照]ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント </param>
        private void BtnReference_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // KMLファイルの絶対パスを取得
                string kmlFilepath = GetKMLFilePath();

                // GetKMLFilePath returns an empty string when the dialog is cancelled, so a
                // previously chosen path stays in the box.
                if (!string.IsNullOrEmpty(kmlFilepath))
                {
                    // 入力テキストにセット
                    txtPath.Text = kmlFilepath;
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// [取込]ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント </param>
        private void BtnImport_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // 入力チェック
                string kmlFilepath = txtPath.Text.ToString();

                // txtPath is read-only and filled only through the reference dialog, so this empty
                // check catches "no file chosen yet".
                if (string.IsNullOrEmpty(kmlFilepath))
                {
                    ShowError($"{ "ファイル" }を選択してください。");

                    return;
                }

                // 既存データがある場合、メッセージを表示する
                string message = (dgvShapes.Rows.Count == 1) ?
                                      "KMLファイルを取り込みます。" :
                                      $"KMLファイルを取り込みます。\n現在入力されている緯度・経度はクリアされますがよろしいですか？";

                // Rows.Count == 1 above means only the new-row placeholder exists. In that case
                // the prompt leaves out the warning that the current points will be cleared. Any
                // answer other than No goes on with the import.
                if (ShowComfirm(message) == DialogResult.No)
                {
                    return;
                }

                // KMLファイル情報取得
                KmlImporter kmlImporter = new KmlImporter();

                // The result carries a success flag, an error message, and the imported ShapesInfo
                // list used below.
                var result = kmlImporter.LoadRouteShapes(kmlFilepath);

                // On failure the grid is left unchanged and the importer's message is shown.
                if (!result.Result)
                {
                    // KMLファイルが不正な場合、異常終了する
                    ShowError(result.ErrorMessage);

                    return;
                }

                // KMLファイルから通過ポイント情報を取得し、度分秒に変換する
                foreach (ShapesInfo shape in result.ImportShapes)
                {
                    // 緯度
                    shape.ShapePtLat = NumberUtils.ToDegree(shape.ShapePtLat);

                    // 経度
                    shape.ShapePtLon = NumberUtils.ToDegree(shape.ShapePtLon);
                }

                // DataGridViewを更新
                dgvShapes.DataSource = new BindingList<ShapesInfo>(result.ImportShapes);

                // 画面修正状態変更
                isModify = true;

                // The imported list replaces the grid's data source as a new BindingList. Unlike
                // insert, delete and paste, this path does not call ResetSeq, so the imported
                // items keep the ShapePtSeq values the importer gave them.
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// [キャンセル]ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント </param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // The && short-circuits, so the confirmation appears only when something has
                // changed. Any answer other than Yes keeps the form open.
                if (isModify && ShowComfirm("変更されていますが、画面を閉じますか？") != DialogResult.Yes)
                {
                    return;
                }

                // Setting DialogResult on a modal form closes it and returns Cancel to the caller.
                DialogResult = DialogResult.Cancel;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// [登録]ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント </param>
        private void BtnRegist_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // The confirmation comes before validation, so the user confirms first and then
                // sees any input errors.
                if (ShowComfirm("登録します。\nよろしいですか？") == DialogResult.No)
                {
                    return;
                }

                // 登録前チェック
                if (!IsOkRegistData())
                {
                    // IsOkRegistData has already shown the collected errors, so the form stays
                    // open for correction.
                    return;
                }

                // 登録
                RegistShapes();

                // 完了メッセージを表示
                ShowInfo("登録しました。");

                // DialogResult is set only after RegistShapes returns without throwing, so OK
                // means the transaction committed.
                DialogResult = DialogResult.OK;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// DataGridView DefaultValuesNeeded イベント
        /// </summary>
        private void DgvShapes_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            try
            {
                logger.Info("START");

                // This event fires when the user enters the grid's new row, and it fills that
                // row's read-only sequence cell.
                BindingList<ShapesInfo> shapeList = (BindingList<ShapesInfo>)dgvShapes.DataSource;

                // The very first row (index 0) always starts at 1.
                decimal shapePtSeq = 1;

                // 先頭行でない(2行目以降の)場合最大値を設定
                if (e.Row.Index > 0)
                {
                    // Reads the item at Count - 2, the one before the last, and adds 1 to its
                    // sequence. Example: if that item has seq 7, the new row gets 8.
                    shapePtSeq = shapeList[shapeList.Count - 2].ShapePtSeq + 1;
                }

                e.Row.Cells[colShapePtSeq.Name].Value = shapePtSeq;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 形状リストを設定する
        /// </summary>
        private void SetShapes()
        {
            // The list comes from the database and is bound to the grid below, even when it is
            // empty.
            List<ShapesInfo> shapeList = null;

            // The connection is disposed as soon as the read finishes, before any UI work.
            using (BaseConnection baseConnection = new BaseConnection())
            {
                // データベース接続してデータ取得
                GTFSAccess200 access = new GTFSAccess200(baseConnection);
                // The timetable, route and pattern keys from the constructor select which points
                // are loaded.
                shapeList = access.GetShapes(this.TimetableId, this.RouteId, this.JpPatternId);
            }

            // With no rows, isNew is set and initShapeId stays unset. RegistShapes then requests a
            // fresh shape ID and skips the delete.
            if (shapeList.Count == 0)
            {
                // レコードが０だった場合新規フラグをｏｎ
                isNew = true;
            }
            // レコードがあった場合
            else
            {
                // Only the first item's ShapeId is kept. RegistShapes deletes by this ID and
                // writes it to every inserted point.
                isNew = false;
                // 初期表示の形状IDを保持しておく
                initShapeId = shapeList[0].ShapeId;

                // 緯度経度を度分秒に変換する
                foreach (ShapesInfo shape in shapeList)
                {
                    // 緯度
                    shape.ShapePtLat = NumberUtils.ToDegree(shape.ShapePtLat);

                    // 経度
                    shape.ShapePtLon = NumberUtils.ToDegree(shape.ShapePtLon);
                }
            }

            // DataGridViewのDataSource再設定
            dgvShapes.DataSource = new BindingList<ShapesInfo>(shapeList);
        }

        /// <summary>
        /// 登録前の入力チェックを行う
        /// </summary>
        /// <returns>true:OK,false:NG</returns>
        private bool IsOkRegistData()
        {
            // Errors from every row are collected and shown together, not stopped at the first
            // one.
            List<string> errMsgList = new List<string>();

            // データグリッドビューのデータソースを取得
            List<ShapesInfo> shapeList = ((BindingList<ShapesInfo>)dgvShapes.DataSource).ToList();

            // データが0件の場合
            if (shapeList.Count == 0)
            {
                // An empty list gives a single message without a row number.
                errMsgList.Add($"{"緯度・経度"}を入力してください。");
            }
            else
            {
                // The counter is 1-based and follows list order, which matches the sequence
                // column. Example: the third item gets the suffix "(3行目)".
                int row = 0;
                foreach (ShapesInfo shape in shapeList)
                {
                    // 行番号
                    row++;
                    // Fills the row-number template, giving for example "(3行目)" for row 3.
                    string detailrow = string.Format(MSG_DETAIL_ROW_NUM, row);

                    // 緯度・経度のいずれかに入力が無い場合
                    if (string.IsNullOrEmpty(shape.ShapePtLat) || (string.IsNullOrEmpty(shape.ShapePtLon)))
                    {
                        // 緯度・経度を入力してください。
                        errMsgList.Add(($"{ "緯度・経度" }を入力してください。") + detailrow);

                        // A row with a blank latitude or longitude gets only this message, and the
                        // range checks are skipped. A row with both values filled can get both
                        // range messages.
                        continue;
                    }

                    // 緯度が-90～90の範囲でない場合
                    if (!NumberUtils.IsInRange(shape.ShapePtLat, -90, 90))
                    {
                        // 緯度は-90～90の範囲で入力してください。
                        errMsgList.Add(($"{ "緯度" }は{ -90 }～{ 90 }の範囲で入力してください。") + detailrow);
                    }

                    // 経度が-180～180の範囲でない場合
                    if (!NumberUtils.IsInRange(shape.ShapePtLon, -180, 180))
                    {
                        // 経度は-180～180の範囲で入力してください。
                        errMsgList.Add(($"{ "経度" }は{ -180 }～{ 180 }の範囲で入力してください。")  + detailrow);
                    }
                }
            }

            // エラー件数が1件以上の場合　エラー表示
            if (errMsgList.Count() > 0)
            {
                // All messages go into one dialog, one per line.
                ShowError(string.Join(Environment.NewLine, errMsgList));

                // Returning false keeps BtnRegist_Click from calling RegistShapes.
                return false;
            }

            // Reached only when the list is non-empty and no row produced a message.
            return true;
        }

        /// <summary>
        /// 登録処理を行う
        /// </summary>
        private void RegistShapes()
        {
            // The shape, trip and timetable access objects below all share this connection and its
            // transaction, so all the writes commit or roll back together.
            using (BaseConnection baseConnection = new BaseConnection())
            {
                // 通過ポイントテーブルアクセスクラス
                TShapesAccess tShapesAccess = new TShapesAccess(baseConnection);

                // 便テーブルアクセスクラス
                TTripsAccess tTripsAccess = new TTripsAccess(baseConnection);

                // トランザクション実施
                var tran = baseConnection.BeginTransaction();

                // isNew decides the shape ID: a new one from GetNextShapeId for this timetable, or
                // else the initShapeId captured at load.
                try
                {
                    // 形状IDの最大値を取得する
                    string shapeId = isNew ? tShapesAccess.GetNextShapeId(this.TimetableId) : initShapeId;

                    // データの新規・更新有無にかかわらず、一旦今あるデータドロップしてインサート

                    // 初期表示時に形状レコードが無かった(新規登録だった)場合のみ、処理しない
                    if (isNew == false)
                    {
                        // 初期表示時に取得した形状IDでDELETE
                        TShapes deleteTarget = new TShapes()
                        {
                            TimetableId = this.TimetableId,
                            ShapeId = shapeId
                        };
                        // Deleting every point with the loaded shape ID before inserting makes the
                        // save a full replacement. Points the user removed disappear, and the rest
                        // are written again with their current sequence values.
                        tShapesAccess.Delete(deleteTarget);
                    }

                    // 画面上の通過ポイントを保存する
                    foreach (ShapesInfo shapePoint in ((BindingList<ShapesInfo>)dgvShapes.DataSource).ToList())
                    {
                        // Each grid item becomes one row under the same shape ID. decimal.Parse
                        // throws on text it cannot read, which the catch below turns into a
                        // rollback.
                        TShapes shapes = new TShapes()
                        {
                            TimetableId = this.TimetableId,
                            ShapeId = shapeId,
                            ShapePtLat = decimal.Parse(shapePoint.ShapePtLat),
                            ShapePtLon = decimal.Parse(shapePoint.ShapePtLon),
                            ShapePtSequence = shapePoint.ShapePtSeq
                        };
                        // 通過ポイント情報を保存する
                        tShapesAccess.Insert(shapes);
                    }

                    // Links the shape ID to the trips selected by this timetable, route and
                    // pattern, inside the same transaction as the point writes.
                    TTrips trips = new TTrips()
                    {
                        TimetableId = this.TimetableId,
                        RouteId = this.RouteId,
                        ShapeId = shapeId,
                        JpPatternId = this.JpPatternId
                    };

                    // 便テーブルのShape情報を更新する
                    tTripsAccess.UpdateForRouteId(trips);

                    TTimetableAccess tTimetableAccess = new TTimetableAccess(baseConnection);
                    // Updates the timetable's update date, keyed by the timetable ID as a string,
                    // as the last step before commit.
                    tTimetableAccess.UpdateToUpdateDate(this.TimetableId.ToString());

                    // トランザクションコミット
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // ロールバック
                    tran.Rollback();

                    // 例外送出
                    logger.Error(ex);
                    // Rethrows after the rollback so that BtnRegist_Click shows the error and does
                    // not set DialogResult.OK.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 順序を再設定する
        /// </summary>
        private void ResetSeq()
        {
            // Reads the list from the grid, so callers must bind a new list before calling this,
            // as btnPaste_Click does.
            BindingList<ShapesInfo> shapeList = (BindingList<ShapesInfo>)dgvShapes.DataSource;

            // Renumbers by position, 1..n. Example: after deleting the second of sequences
            // 1,2,3,4, the rest become 1,2,3.
            for (int i = 0; i < shapeList.Count; i++)
            {
                // 1から置き換え
                shapeList[i].ShapePtSeq = i + 1;
            }
        }

        /// <summary>
        /// KMLファイルの参照ダイアログを表示する
        /// </summary>
        private string GetKMLFilePath()
        {
            // The filter limits the choice to .kml files. RestoreDirectory puts the process's
            // current directory back after the dialog closes.
            OpenFileDialog ofdOpen = new OpenFileDialog
            {
                Filter = FOLDER_FILTER,
                Title = FOLDER_TITLE,
                RestoreDirectory = true
            };

            // Only an OK answer returns a path. Cancel falls through to the empty string that
            // BtnReference_Click ignores.
            if (ofdOpen.ShowDialog() == DialogResult.OK)
            {
                return ofdOpen.FileName;
            }

            return string.Empty;
        }

        /// <summary>
        /// データテーブルのCellBeginEditイベント
        /// </summary>
        private void DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The handler uses sender instead of dgvShapes, so it works for any DataGridView it is
            // attached to.
            DataGridView dataGridView = sender as DataGridView;

            // Header cells report negative indexes and have no value to record.
            if (dataGridView is null || e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            try
            {
                logger.Info("START");

                // 編集前の値を保存する
                if (dataGridView[e.ColumnIndex, e.RowIndex].Value != null)
                {
                    // The value is stored as a string so that CellEndEdit can compare text. A null
                    // value is stored as an empty string.
                    cellBeginValue = dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString();
                }
                else
                {
                    cellBeginValue = string.Empty;
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// データテーブルのCellEndEditイベント
        /// </summary>
        private void DataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Pairs with DataGridView_CellBeginEdit, which stored the value before editing in
            // cellBeginValue.
            DataGridView dataGridView = sender as DataGridView;

            if (dataGridView is null || e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            try
            {
                logger.Info("START");

                // 編集前と値が変わっていたら、修正状態フラグをONにする
                if (dataGridView[e.ColumnIndex, e.RowIndex].Value != null && !string.Equals(this.cellBeginValue, dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString()))
                {
                    // The flag is set only when the new value's text differs from the stored one.
                    // A cell left null after editing leaves the flag unchanged.
                    isModify = true;
                }

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// [コピー]ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // データグリッドビューのデータソースを取得
                List<ShapesInfo> shapeList = ((BindingList<ShapesInfo>)dgvShapes.DataSource).ToList();
                // Each item becomes "seq,lat,lon", for example "1,35.5,139.5". This is the
                // three-field form that btnPaste_Click accepts.
                var copyShapes = shapeList.Select(s => $"{s.ShapePtSeq},{s.ShapePtLat},{s.ShapePtLon}");

                // With no items the joined text is empty, and Clipboard.SetText throws on empty
                // text. The catch below shows that error.
                Clipboard.SetText(string.Join(Environment.NewLine, copyShapes));

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// [ペースト]ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント </param>
        private void btnPaste_Click(object sender, EventArgs e)
        {
            // 半角空白および改行コードを除去する。
            char[] trimChar = { (char)' ', (char)'\r' };
            try
            {
                logger.Info("START");

                // The clipboard is read once, as a data object, so its format can be checked
                // before the text is fetched.
                IDataObject data = Clipboard.GetDataObject();

                // テキスト以外の形式の場合はペーストしない
                if (!data.GetDataPresent(DataFormats.Text))
                {
                    // Throwing here sends the message to the shared catch, and the grid is left
                    // unchanged.
                    throw new Exception("テキストデータのみペーストできます。");
                }

                // The points are built into a separate list and bound only at the end, so a bad
                // line leaves the current grid untouched.
                BindingList<ShapesInfo> shapeList = new BindingList<ShapesInfo>();

                // The text is split on '\n' only, and each line's trailing '\r' is trimmed below,
                // so both LF and CRLF text parse.
                string[] textLines = ((string)data.GetData(DataFormats.Text)).Split('\n');

                for (int row = 0; row < textLines.Length; row++)
                {
                    // Spaces and carriage returns are removed from both ends of the line.
                    string trimedText = textLines[row].Trim(trimChar);

                    if (string.IsNullOrEmpty(trimedText))
                    {
                        // Blank lines, including the empty piece after a final newline, are
                        // skipped.
                        continue;
                    }
                    decimal shapePtLat = 0;
                    decimal shapePtLon = 0;

                    bool isConvert;
                    string[] splitText = trimedText.Split(',');

                    // Two fields are read as lat,lon. Three fields are read as seq,lat,lon, and
                    // the first field is ignored. Example: "1,35.5,139.5" and "35.5,139.5" give
                    // the same point. decimal.TryParse uses the current culture.
                    if (splitText.Length == 2)
                    {
                        isConvert = decimal.TryParse(splitText[0], out shapePtLat)
                            && decimal.TryParse(splitText[1], out shapePtLon);
                    }
                    else if (splitText.Length == 3)
                    {
                        isConvert = decimal.TryParse(splitText[1], out shapePtLat)
                            && decimal.TryParse(splitText[2], out shapePtLon);
                    }
                    else
                    {
                        // Any other field count fails the line.
                        isConvert = false;
                    }

                    if (isConvert == false)
                    {
                        // row + 1 is the line number in the clipboard text, with skipped blank
                        // lines still counted.
                        throw new Exception($"ペーストできる形式ではありません。（{row + 1}行目）\n{trimedText}");
                    }

                    // The values are stored as the decimal's text, so the grid shows the parsed
                    // form rather than the raw clipboard text.
                    shapeList.Add(new ShapesInfo() { ShapePtLat = $"{shapePtLat}", ShapePtLon = $"{shapePtLon}" });
                }

                // DataGridViewを更新
                dgvShapes.DataSource = shapeList;
                // ResetSeq runs after binding because it reads the list from dgvShapes.DataSource.
                // It numbers the pasted points 1..n.
                ResetSeq();
                isModify = true;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// [確認ツール起動]ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント </param>
        private void btnRouteViewer_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // 確認ツール起動
                Utils.StratUpRouteViewer();

                logger.Info("END");
            }
            catch (System.ComponentModel.Win32Exception win32Error)
            {
                // Win32Exception is caught before the general Exception so its ErrorCode can be
                // logged as well.
                logger.Info($"ErrorCode:{win32Error.ErrorCode}");
                logger.Error(win32Error);
                ShowError(win32Error.Message);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }
        #endregion

        #region デザイナー定義

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container when one exists, then lets the base form
            // release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTFSFrm200));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnRegist = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.pnlUp = new System.Windows.Forms.Panel();
            this.lblLineage = new System.Windows.Forms.Label();
            this.btnInsert = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.dgvShapes = new System.Windows.Forms.DataGridView();
            this.colShapeId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colShapePtSeq = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colShapePtLat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colShapePtLon = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblSelectKML = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnReference = new System.Windows.Forms.Button();
            this.btnPaste = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnRouteViewer = new System.Windows.Forms.Button();
            this.pnlUp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShapes)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(399, 556);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnRegist
            // 
            this.btnRegist.Location = new System.Drawing.Point(293, 556);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.Size = new System.Drawing.Size(100, 34);
            this.btnRegist.TabIndex = 12;
            this.btnRegist.Text = "登録";
            this.btnRegist.UseVisualStyleBackColor = true;
            this.btnRegist.Click += new System.EventHandler(this.BtnRegist_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(399, 122);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(100, 23);
            this.btnImport.TabIndex = 3;
            this.btnImport.Text = "取り込み";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.BtnImport_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(399, 292);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(100, 23);
            this.btnDown.TabIndex = 8;
            this.btnDown.Text = "▼下";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.BtnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(399, 263);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(100, 23);
            this.btnUp.TabIndex = 7;
            this.btnUp.Text = "▲上";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.BtnUp_Click);
            // 
            // pnlUp
            // 
            this.pnlUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUp.Controls.Add(this.lblLineage);
            this.pnlUp.Location = new System.Drawing.Point(7, 13);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(492, 70);
            this.pnlUp.TabIndex = 0;
            // 
            // lblLineage
            // 
            this.lblLineage.AutoSize = true;
            this.lblLineage.Location = new System.Drawing.Point(13, 12);
            this.lblLineage.Name = "lblLineage";
            this.lblLineage.Size = new System.Drawing.Size(292, 36);
            this.lblLineage.TabIndex = 0;
            this.lblLineage.Text = "◆\u3000この画面では通過ポイントを指定する場合に設定します。\r\n\u3000\u3000入力が終わったら「保存」ボタンをクリックしてください。\r\n\u3000\u3000画面を終了する場合は「閉じる」をクリックしてください。";
            this.lblLineage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnInsert
            // 
            this.btnInsert.Location = new System.Drawing.Point(399, 191);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(100, 23);
            this.btnInsert.TabIndex = 5;
            this.btnInsert.Text = "挿入";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.BtnInsert_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.ForeColor = System.Drawing.Color.Red;
            this.btnDelete.Location = new System.Drawing.Point(399, 220);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 23);
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "削除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // dgvShapes
            // 
            this.dgvShapes.AllowUserToDeleteRows = false;
            this.dgvShapes.AllowUserToResizeRows = false;
            this.dgvShapes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvShapes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colShapeId,
            this.colShapePtSeq,
            this.colShapePtLat,
            this.colShapePtLon});
            this.dgvShapes.Location = new System.Drawing.Point(12, 175);
            this.dgvShapes.Name = "dgvShapes";
            this.dgvShapes.RowHeadersVisible = false;
            this.dgvShapes.RowHeadersWidth = 62;
            this.dgvShapes.RowTemplate.Height = 21;
            this.dgvShapes.Size = new System.Drawing.Size(361, 362);
            this.dgvShapes.TabIndex = 4;
            this.dgvShapes.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DataGridView_CellBeginEdit);
            this.dgvShapes.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellEndEdit);
            this.dgvShapes.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.DgvShapes_DefaultValuesNeeded);
            // 
            // colShapeId
            // 
            this.colShapeId.DataPropertyName = "ShapeId";
            this.colShapeId.Frozen = true;
            this.colShapeId.HeaderText = "描画ID";
            this.colShapeId.MinimumWidth = 8;
            this.colShapeId.Name = "colShapeId";
            this.colShapeId.Visible = false;
            this.colShapeId.Width = 150;
            // 
            // colShapePtSeq
            // 
            this.colShapePtSeq.DataPropertyName = "ShapePtSeq";
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.colShapePtSeq.DefaultCellStyle = dataGridViewCellStyle1;
            this.colShapePtSeq.Frozen = true;
            this.colShapePtSeq.HeaderText = "順序";
            this.colShapePtSeq.MinimumWidth = 8;
            this.colShapePtSeq.Name = "colShapePtSeq";
            this.colShapePtSeq.ReadOnly = true;
            this.colShapePtSeq.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colShapePtSeq.Width = 60;
            // 
            // colShapePtLat
            // 
            this.colShapePtLat.DataPropertyName = "ShapePtLat";
            this.colShapePtLat.Frozen = true;
            this.colShapePtLat.HeaderText = "緯度";
            this.colShapePtLat.MinimumWidth = 8;
            this.colShapePtLat.Name = "colShapePtLat";
            this.colShapePtLat.Width = 140;
            // 
            // colShapePtLon
            // 
            this.colShapePtLon.DataPropertyName = "ShapePtLon";
            this.colShapePtLon.Frozen = true;
            this.colShapePtLon.HeaderText = "経度";
            this.colShapePtLon.MinimumWidth = 8;
            this.colShapePtLon.Name = "colShapePtLon";
            this.colShapePtLon.Width = 140;
            // 
            // lblSelectKML
            // 
            this.lblSelectKML.AutoSize = true;
            this.lblSelectKML.Location = new System.Drawing.Point(12, 104);
            this.lblSelectKML.Name = "lblSelectKML";
            this.lblSelectKML.Size = new System.Drawing.Size(237, 12);
            this.lblSelectKML.TabIndex = 0;
            this.lblSelectKML.Text = "KMLファイルを取り込むか、直接入力してください。";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(12, 124);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(301, 19);
            this.txtPath.TabIndex = 1;
            // 
            // btnReference
            // 
            this.btnReference.Location = new System.Drawing.Point(316, 122);
            this.btnReference.Name = "btnReference";
            this.btnReference.Size = new System.Drawing.Size(57, 23);
            this.btnReference.TabIndex = 2;
            this.btnReference.Text = "参照...";
            this.btnReference.UseVisualStyleBackColor = true;
            this.btnReference.Click += new System.EventHandler(this.BtnReference_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.Location = new System.Drawing.Point(399, 364);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(100, 23);
            this.btnPaste.TabIndex = 10;
            this.btnPaste.Text = "ペースト";
            this.btnPaste.UseVisualStyleBackColor = true;
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(399, 335);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(100, 23);
            this.btnCopy.TabIndex = 9;
            this.btnCopy.Text = "コピー";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnRouteViewer
            // 
            this.btnRouteViewer.Location = new System.Drawing.Point(399, 415);
            this.btnRouteViewer.Name = "btnRouteViewer";
            this.btnRouteViewer.Size = new System.Drawing.Size(100, 36);
            this.btnRouteViewer.TabIndex = 11;
            this.btnRouteViewer.Text = "確認ツール\r\n起動";
            this.btnRouteViewer.UseVisualStyleBackColor = true;
            this.btnRouteViewer.Click += new System.EventHandler(this.btnRouteViewer_Click);
            // 
            // GTFSFrm200
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 602);
            this.Controls.Add(this.btnRouteViewer);
            this.Controls.Add(this.btnPaste);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnReference);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.lblSelectKML);
            this.Controls.Add(this.dgvShapes);
            this.Controls.Add(this.pnlUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnRegist);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GTFSFrm200";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "描画データ登録";
            this.Load += new System.EventHandler(this.GTFSFrm200_Load);
            this.pnlUp.ResumeLayout(false);
            this.pnlUp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShapes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The designer's component container, released in Dispose.
        /// </summary>
        private IContainer components;
        private Button btnCancel;
        private Button btnRegist;
        private Button btnImport;
        private Button btnDown;
        private Button btnUp;
        private Panel pnlUp;
        private Label lblLineage;
        private Button btnInsert;
        private Button btnDelete;
        /// <summary>
        /// Its columns bind to ShapesInfo properties by DataPropertyName. The sequence column is
        /// read-only and not sortable, so display order always equals list order.
        /// </summary>
        private DataGridView dgvShapes;
        private DataGridViewTextBoxColumn colShapeId;
        private DataGridViewTextBoxColumn colShapePtSeq;
        private DataGridViewTextBoxColumn colShapePtLat;
        private DataGridViewTextBoxColumn colShapePtLon;
        private Label lblSelectKML;
        /// <summary>
        /// Read-only, so a path can only come from the reference dialog.
        /// </summary>
        private TextBox txtPath;
        private Button btnReference;
        private Button btnPaste;
        private Button btnCopy;
        private Button btnRouteViewer;


        #endregion
    }
}
