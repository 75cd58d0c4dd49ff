/*
 * Writes the stops of one timetable to a CSV file the user picks, with the timetable ID fixed at
 * construction. The reference button stores the chosen path in the read-only text box. The export
 * button checks that path, asks for confirmation, then calls WriteStopsCsv, which loads the rows
 * through GTFSAccess630 and writes a header from COLS followed by one line per stop. Export and
 * cancel end the dialog by setting DialogResult, and any exception is logged and shown and leaves
 * the form open.
 */
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DTO;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    /// <summary>
    /// GTFSFrm630 停留所ファイル出力
    /// </summary>
    /// <seealso cref="GTFSApp.Base.BaseForm" />
    public partial class GTFSFrm630 : BaseForm
    {
        /// <summary>
        /// 時刻表ID
        /// </summary>
        private readonly decimal timetableId;

        /// <summary>
        /// CSVの列（GTFSFrm620の取込と同じ名前・順番）
        /// </summary>
        private static readonly string[] COLS = { "StopId", "PillarId", "StopCode", "StopName", "PillarName", "StopLat", "StopLon", "ShortName", "EnglishName", "KanaName" };

        /// <summary>
        /// ロガー
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        public GTFSFrm630(decimal timetableId)
        {
            InitializeComponent();
            this.timetableId = timetableId;
            logger.Info($"パラメータ（timetableId:{timetableId}）");
        }

        /// <summary>
        /// 参照ボタンクリック
        /// </summary>
        private void BtnReference_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "CSVファイル(*.csv)|*.csv";
                    sfd.Title = "保存先のcsvファイルを選択してください";
                    sfd.FileName = "stops.csv";
                    sfd.RestoreDirectory = true;
                    sfd.InitialDirectory = Const.INITIAL_DIR;
                    // Cancelling the dialog keeps the previous path.
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        this.txtPath.Text = sfd.FileName;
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

        /// <summary>
        /// 出力ボタンクリック
        /// </summary>
        private void BtnExport_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // Path.GetExtension of an empty path is empty, so pressing export before choosing
                // a file fails here, while a path ending in .CSV passes because of the
                // lowercasing.
                if (!string.Equals(".csv", Path.GetExtension(txtPath.Text).ToLower()))
                {
                    ShowError(string.Format("{0}を選択してください。", "csvファイル"));
                    return;
                }

                if (ShowComfirm("出力を行います。" + Const.LF + "よろしいですか？") == DialogResult.No)
                {
                    return;
                }

                // If the query or the file write throws, the catch shows the error and
                // DialogResult stays unset, so the form remains open.
                WriteStopsCsv(txtPath.Text);

                ShowInfo("出力が正常に終了しました。");
                // On a modal form this closes it and returns OK to the caller.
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
        /// キャンセルボタンクリック
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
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
        /// 公開期間の停留所をCSVファイルに書き出します。
        /// </summary>
        /// <param name="path">出力パス</param>
        private void WriteStopsCsv(string path)
        {
            List<StopsCsvExportInfo> stops;
            using (BaseConnection conn = new BaseConnection())
            {
                // The connection is disposed before the file is opened, so it is not held while
                // writing.
                stops = new GTFSAccess630(conn).SelectStopsForCsv(timetableId);
            }

            using (CsvWriter writer = new CsvWriter(path))
            {
                // The header is written first, so an empty result still produces a file containing
                // only the header line.
                writer.WriteLineWithoutQuote(COLS);
                foreach (var s in stops)
                {
                    // Values must stay in the same order as COLS, so changing a column means
                    // changing both.
                    writer.WriteLine(new[] { s.StopId, s.PillarId, s.StopCode, s.StopName, s.PillarName, s.StopLat, s.StopLon, s.ShortName, s.EnglishName, s.KanaName });
                }
            }
        }
    }
}
