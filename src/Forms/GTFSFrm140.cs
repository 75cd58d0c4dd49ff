/*
 * Edits one route of a timetable. On load it reads the route, its route-long-name translations and
 * the direction of the route's first trip, fills the name, parent route ID, colour sample,
 * translation grid and direction buttons, and keeps those values as a baseline. Typing a new name
 * can prefill the kana and English translations. Registering asks for confirmation and checks the
 * input, then in one transaction rewrites the route, replaces its translations, sets the direction
 * on every trip of the route and refreshes the timetable's update date. Cancel compares the screen
 * with the baseline and asks before discarding changes. The kana and English handling needs
 * exactly one grid row for "ja-Hrkt" and one for "en".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using System.Data.SQLite;
using GTFSApp.Base;
using System.Reflection;
using GTFSApp.DAO.Table;
using GTFSApp.Utility;
using GTFSApp.DTO.Table;

namespace GTFSApp.Forms
{
    /// <summary>
    /// 経路名設定画面
    /// </summary>
    public partial class GTFSFrm140 : BaseForm
    {
        /// <summary>
        /// Holds the Name values given to the grid columns in the designer, so cells are read and
        /// written by column name rather than by position; renaming a column in the designer
        /// requires renaming it here as well.
        /// </summary>
        private class TransColName
        {
            public static readonly string Id = "colId";
            public static readonly string Language = "colLanguage";
            public static readonly string LanguageJa = "colLanguageJa";
            public static readonly string Translation = "colTranslation";
        }

        /// <summary>
        /// Used as the field label in the missing-name message that CheckInput builds.
        /// </summary>
        private const string ROUTE_NAME = "経路名";

        /// <summary>登録した経路ID</summary>
        public string RegisterRouteId { get; private set; }
        /// <summary>時刻表ID</summary>
        private decimal TimetableId { get; }
        /// <summary>経路ID</summary>
        private string RouteId { get; }

        /// <summary>直前に登録した経路名</summary>
        private string currentRouteName;
        /// <summary>初期化行ーデータ</summary>
        private TRoutes initRoute;
        /// <summary>初期化翻訳テーブル</summary>
        private TranslationTable initTransTable;
        /// <summary>初期化サンプル背景Color</summary>
        private Color initSampleBackColor;
        /// <summary>初期化サンプル文字Color</summary>
        private Color initSampleForeColor;
        /// <summary>初期化方向</summary>
        private string initDirectionId;

        /// <summary>
        /// Logger named after this form's type; each handler logs START and END around its work and
        /// logs any exception it catches.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public GTFSFrm140(decimal timetableId, string routeId)
        {
            InitializeComponent();
            // Fill mode shares the grid width by FillWeight. Only the language-name column
            // (default weight 100) and the translation column (weight 300) are visible, so the
            // translation column gets three quarters of the width.
            dgvTrans.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            // Both IDs stay fixed for the life of the form; loading and saving both find the route
            // by them.
            TimetableId = timetableId;
            RouteId = routeId;
            logger.Info(string.Format("パラメータ（timetableId:{0}, routeId:{1}）", timetableId, routeId));
        }

        /// <summary>
        /// 画面Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GTFSFrm140_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // 表示データ取得
                if (!InitData())
                {
                    // When InitData fails it has already shown the error, so the form closes
                    // instead of showing an empty editor.
                    Close();
                    return;
                }
                // Recording the loaded name stops the Validated handler from treating the initial
                // name as newly typed when the user leaves the box without editing it.
                currentRouteName = txtRouteName.Text;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 経路名Validated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtRouteName_Validated(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // 翻訳入力補助
                DataGridViewCell targetEn = GetTranslationCell("en");
                DataGridViewCell targetKana = GetTranslationCell("ja-Hrkt");

                // Prefilling runs only when the name is non-empty, differs from the last name
                // handled, and both the English and kana cells are still blank, so text already in
                // either cell is never overwritten. For example, if "A" is loaded with empty cells
                // and the user types "B", both cells are filled; a later change to "C" does
                // nothing because the cells now hold values.
                if (string.IsNullOrEmpty(txtRouteName.Text)
                    || txtRouteName.Text.Equals(currentRouteName)
                    || !string.IsNullOrEmpty(targetEn.Value?.ToString())
                    || !string.IsNullOrEmpty(targetKana.Value?.ToString()))
                {
                    return;
                }

                // The name is recorded before conversion, so leaving the box again with the same
                // name skips the conversion even if it produced empty text.
                currentRouteName = txtRouteName.Text;
                string kanaValue = txtRouteName.Text.GetConvertKana();
                targetKana.Value = kanaValue;
                // The English text is converted from the kana result, not from the original name.
                targetEn.Value = kanaValue.GetConvertAlphabet();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnBackColor_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // The dialog opens on the sample's current colour. A choice only recolours the
                // sample label; CreateRouteData reads the colour back from the label when saving.
                ColorDialog dialog = new ColorDialog { Color = lblSample.BackColor };
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    lblSample.BackColor = dialog.Color;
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
        /// 文字色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnTxtColor_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Same pattern as the background colour, acting on the sample's text colour
                // instead.
                ColorDialog dialog = new ColorDialog { Color = lblSample.ForeColor };
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    lblSample.ForeColor = dialog.Color;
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
        /// キャンセル
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // IsModify compares the screen with the values stored by SetInitialValue, so a
                // form with no changes closes without asking.
                if (IsModify())
                {
                    // Any answer other than Yes keeps the form open with its edits.
                    if (ShowComfirm("変更されていますが、画面を閉じますか？") != DialogResult.Yes)
                    {
                        return;
                    }
                }
                // When the form was shown with ShowDialog, setting DialogResult closes it and
                // returns Cancel to the caller.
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
        /// 登録/更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRegist_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // UpdateProc returns false when the user answers No or the input check fails; the
                // form then stays open with its contents unchanged.
                if (!UpdateProc())
                {
                    return;
                }
                // OK is reported only after UpdateData has committed.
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
        /// 入力チェック
        /// </summary>
        private string CheckInput()
        {
            List<string> checkMassege = new List<string>();
            // The result of TrimmingInputText is written back into the textbox, so the trimmed
            // name is the one that gets saved and compared.
            txtRouteName.Text = txtRouteName.Text.TrimmingInputText();
            // The kana is read from the "ja-Hrkt" grid row, which must exist; without that row
            // GetTranslationCell throws and the Register handler shows the error.
            string kanaText = GetTranslation("ja-Hrkt").TrimmingInputText();

            if (string.IsNullOrEmpty(txtRouteName.Text))
            {
                checkMassege.Add(string.Format("{0}を入力してください。", ROUTE_NAME));
            }

            if (string.IsNullOrEmpty(kanaText))
            {
                checkMassege.Add(string.Format("{0}を入力してください。", LangCode.GetDescription("ja-Hrkt")));
            }

            // An empty string means the input passed. With both fields blank the result has two
            // lines, with the name message first.
            return string.Join(Environment.NewLine, checkMassege);
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        private bool UpdateProc()
        {
            try
            {
                // Confirmation comes before validation, so the user is asked even when the input
                // is then rejected; only a No answer stops here.
                if (ShowComfirm("更新します。\nよろしいですか？") == DialogResult.No)
                {
                    return false;
                }
                // 入力チェック
                string errMassage = CheckInput();
                if (errMassage.Length > 0)
                {
                    ShowError(errMassage);
                    return false;
                }
                // 更新処理
                UpdateData();
                // Reached only after UpdateData returns, which happens only after its commit.
                ShowInfo("更新しました。");
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void UpdateData()
        {
            // One connection and one transaction cover every write below, so the route, its
            // translations, its trips and the timetable update date are committed together or
            // rolled back together.
            using (BaseConnection conn = new BaseConnection())
            {
                SQLiteTransaction trans = conn.BeginTransaction();
                try
                {
                    TRoutesAccess routesAccess = new TRoutesAccess(conn);
                    TTranslationsAccess transAccess = new TTranslationsAccess(conn);
                    TTripsAccess tripAccess = new TTripsAccess(conn);

                    /* 経路情報更新 */
                    TRoutes updRoutes = CreateRouteData(RouteId);
                    // CreateRouteData builds the whole row from the screen and from initRoute, so
                    // route fields this screen does not show are copied from the loaded route.
                    routesAccess.Update(updRoutes);

                    /* 翻訳情報更新 */
                    // 既存翻訳情報削除
                    if (!string.IsNullOrEmpty(RouteId))
                    {
                        // The old translations are removed by record id, and then any translations
                        // keyed by the old name that nothing uses are removed. Together with the
                        // inserts below, this replaces the route's translation set inside the same
                        // transaction.
                        transAccess.Delete(TimetableId, TTranslationsAccess.TableName.Routes, TTranslationsAccess.FieldName.RouteLongName, RouteId, null);
                        transAccess.DeleteIfUnused(TimetableId, TTranslationsAccess.TableName.Routes, TTranslationsAccess.FieldName.RouteLongName, initRoute.RouteLongName);
                    }

                    // 翻訳情報追加
                    foreach (var translation in CreateTranslations(TTranslationsAccess.FieldName.RouteLongName, updRoutes.RouteLongName, updRoutes.RouteId))
                    {
                        // The list always starts with a "ja" entry holding the route name (when
                        // the name is non-empty), followed by one entry for each grid language
                        // that has text.
                        transAccess.Insert(translation);
                    }

                    /* Trips.txt情報更新 */
                    string directionId = string.Empty;
                    // Uses the same mapping as IsModify: the outward and return buttons give their
                    // enum values, and "not set" leaves an empty string.
                    if (rdoOutward.Checked)
                    {
                        directionId = GTFSEnums.DirectionId.Outward.GetValue();
                    }
                    else if (rdoReturn.Checked)
                    {
                        directionId = GTFSEnums.DirectionId.Return.GetValue();
                    }

                    // The same direction is written to every trip of the route, so per-trip values
                    // that differed before are overwritten. With "not set" chosen the direction
                    // becomes an empty string. The trips' headsigns are kept.
                    foreach (var trip in tripAccess.SelectForRouteId(updRoutes.TimetableId.ToString(), updRoutes.RouteId))
                    {
                        trip.DirectionId = directionId;
                        tripAccess.Update(trip);
                    }

                    /* 更新日更新 */
                    TTimetableAccess timetableAccess = new TTimetableAccess(conn);
                    // The timetable's update date is refreshed inside the same transaction, after
                    // all route data has been written.
                    timetableAccess.UpdateToUpdateDate(TimetableId.ToString());

                    // コミット
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback undoes every write made in this transaction. The exception then
                    // passes to UpdateProc, which logs it and rethrows it to the Register handler.
                    trans.Rollback();
                    logger.Error(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// DTOデータ作成
        /// </summary>
        /// <returns>Routesデータ</returns>
        private TRoutes CreateRouteData(string routeId)
        {
            // Agency ID and short name come from the loaded route; the long name and parent route
            // ID come from the textboxes. The literal "3" is always passed in the position after
            // the long name. Each colour is rebuilt from its red, green and blue parts, so ToHtml
            // returns "#RRGGBB" even for a system colour such as the label's inherited default
            // background. Substring(1) then drops the "#", so (255, 128, 0) is saved as "FF8000".
            return new TRoutes(TimetableId, routeId, initRoute.AgencyId, initRoute.RouteShortName, txtRouteName.Text
                , "3"
                , ColorTranslator.ToHtml(Color.FromArgb(lblSample.BackColor.R, lblSample.BackColor.G, lblSample.BackColor.B)).Substring(1)
                , ColorTranslator.ToHtml(Color.FromArgb(lblSample.ForeColor.R, lblSample.ForeColor.G, lblSample.ForeColor.B)).Substring(1)
                , txtJpParentRouteId.Text, null, null);
        }

        /// <summary>
        /// 翻訳データ作成
        /// </summary>
        /// <param name="fieldName">カラム名</param>
        /// <param name="routeName">経路名</param>
        /// <param name="routeId">経路ID</param>
        /// <returns>翻訳データ</returns>
        private List<TTranslationsV3> CreateTranslations(string fieldName, string routeName, string routeId)
        {
            // "ja" always comes first and takes its text from the route name; the other languages
            // follow in grid order, read from the hidden language column that InitData filled. For
            // example, name "N" with grid rows ja-Hrkt = "K" and en empty gives two records, ja
            // and ja-Hrkt.
            List<string> langList = new List<string> { "ja" };
            langList.AddRange(dgvTrans.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[TransColName.Language].Value.ToString()));

            List<TTranslationsV3> returnValue = new List<TTranslationsV3>();
            foreach (var lang in langList)
            {
                string translation;
                if (lang == "ja")
                {
                    translation = routeName;
                }
                else
                {
                    translation = GetTranslation(lang);
                }

                // Blank translations produce no record, so clearing a cell removes that language
                // once the old records have been deleted.
                if (!string.IsNullOrEmpty(translation))
                {
                    // Each record is keyed to the route by RecordId, which is the same key Delete
                    // uses on the next save.
                    returnValue.Add(new TTranslationsV3()
                    {
                        TimetableId = TimetableId,
                        TableName = TTranslationsAccess.TableName.Routes,
                        FieldName = fieldName,
                        Language = lang,
                        Translation = translation,
                        RecordId = routeId
                    });
                }
            }
            return returnValue;
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        private bool InitData()
        {
            // 経路取得
            TRoutes route = GetRoute(TimetableId, RouteId);
            // The direction is read before the null check on the route; a route with no trips
            // reads as "not set".
            string directionId = GetDirectionId(TimetableId, RouteId);

            if (route == null)
            {
                // The error is shown here, so the Load handler only has to close the form.
                ShowError(string.Format("経路が存在しません。\n経路({0})", RouteId));
                return false;
            }

            // 翻訳情報取得
            TranslationTable trans = GetTranslations(TimetableId, route.RouteId, route.RouteLongName);

            // 値設定
            txtRouteName.Text = route.RouteLongName;
            // Controls are filled before SetInitialValue runs, so the baseline matches what the
            // user first sees, including default colours.
            txtJpParentRouteId.Text = route.JpParentRouteId;
            // Colours are stored without "#", so it is added back for FromHtml. An empty value
            // leaves the label's default colour, and that default becomes the baseline.
            if (!string.IsNullOrEmpty(route.RouteColor))
            {
                lblSample.BackColor = ColorTranslator.FromHtml("#" + route.RouteColor);
            }

            if (!string.IsNullOrEmpty(route.RouteTextColor))
            {
                lblSample.ForeColor = ColorTranslator.FromHtml("#" + route.RouteTextColor);
            }

            // The "ja" record is skipped because the route name textbox holds that text;
            // CreateTranslations adds it back from the textbox on save.
            dgvTrans.Rows.Clear();
            foreach (var item in trans.Items)
            {
                if (item.Language == "ja")
                {
                    continue;
                }

                // The hidden id and language columns keep the record ID and the language code; the
                // visible column shows the description from LangCode.
                int rowIndex = dgvTrans.Rows.Add();
                DataGridViewRow row = dgvTrans.Rows[rowIndex];
                row.Cells[TransColName.Id].Value = item.Id;
                row.Cells[TransColName.Language].Value = item.Language;
                row.Cells[TransColName.LanguageJa].Value = LangCode.GetDescription(item.Language);
                row.Cells[TransColName.Translation].Value = item.Translation;

                // Selects the kana cell, so it is highlighted when the form opens.
                if (item.Language == "ja-Hrkt")
                {
                    row.Cells[TransColName.Translation].Selected = true;
                }
            }
            // The buttons start at "not set". Only a direction equal to the outward or return
            // value changes that, so an empty value or any other value stays "not set".
            rdoOutward.Checked = false;
            rdoReturn.Checked = false;
            rdoNotSet.Checked = true;

            if (directionId.Equals(GTFSEnums.DirectionId.Outward.GetValue()))
            {
                rdoOutward.Checked = true;
                rdoReturn.Checked = false;
                rdoNotSet.Checked = false;
            }
            else if (directionId.Equals(GTFSEnums.DirectionId.Return.GetValue()))
            {
                rdoOutward.Checked = false;
                rdoReturn.Checked = true;
                rdoNotSet.Checked = false;
            }

            // 編集用に初期化値保持
            SetInitialValue(route, trans, directionId);
            return true;
        }

        /// <summary>
        /// 経路取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="routeId">経路ID</param>
        /// <returns>経路</returns>
        private TRoutes GetRoute(decimal timetableId, string routeId)
        {
            TRoutes route = null;
            try
            {
                using (BaseConnection conn = new BaseConnection())
                {
                    TRoutesAccess routesAccess = new TRoutesAccess(conn);
                    List<TRoutes> routes = routesAccess.Select(timetableId.ToString(), routeId, null);
                    // Only the first matching row is used. An empty result gives null, which
                    // InitData reports as a missing route.
                    route = (routes.Count > 0 ? routes[0] : null);
                }
                return route;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 経路の方面を取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="routeId">経路ID</param>
        /// <returns>方向（0:往路、1:復路）</returns>
        private string GetDirectionId(decimal timetableId, string routeId)
        {
            try
            {
                using (BaseConnection conn = new BaseConnection())
                {
                    TTripsAccess tripAccess = new TTripsAccess(conn);
                    // 経路の便からdirectionIdを取得する。経路にまとまらないものはとりあえず最初に見つけた便で比較する。
                    return tripAccess.SelectForRouteId(timetableId.ToString(), routeId).FirstOrDefault()?.DirectionId ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 翻訳情報取得
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="routeId">経路ID</param>
        /// <param name="routeName">経路名</param>
        /// <returns>翻訳テーブル</returns>
        private TranslationTable GetTranslations(decimal timetableId, string routeId, string routeName)
        {
            try
            {
                using (BaseConnection conn = new BaseConnection())
                {
                    TTranslationsAccess transAccess = new TTranslationsAccess(conn);

                    // 経路IDをもとに翻訳情報を取得
                    List<TTranslationsV3> trans = transAccess.SelectV3(timetableId, TTranslationsAccess.TableName.Routes, TTranslationsAccess.FieldName.RouteLongName, routeId, null);
                    // A route with no translation records under its ID falls back to records
                    // matched by the route name. On save, new records are inserted under the route
                    // ID, and DeleteIfUnused removes records keyed by the old name.
                    if (trans.Count == 0)
                    {
                        // 取得できない場合は経路名をもとに取得
                        trans = transAccess.SelectByValue(timetableId, TTranslationsAccess.TableName.Routes, TTranslationsAccess.FieldName.RouteLongName, routeName);
                    }

                    // 翻訳情報をキー, 翻訳文の辞書に変換
                    return new TranslationTable(trans);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 翻訳テーブルキャッシュ保持
        /// </summary>
        /// <param name="transTable">翻訳情報テーブル</param>
        private void SetInitialValue(TRoutes route, TranslationTable transTable, string directionId)
        {
            // initRoute also supplies the agency ID, the short name and the old name used during
            // saving, so it must be set before UpdateData runs; a successful InitData always sets
            // it.
            initRoute = route;
            initTransTable = transTable;
            initSampleBackColor = lblSample.BackColor;
            initSampleForeColor = lblSample.ForeColor;
            initDirectionId = directionId;
        }

        /// <summary>
        /// 初期化データからの変更有無
        /// </summary>
        /// <returns></returns>
        private bool IsModify()
        {
            // Only languages that have a row in the grid are compared, each against the value
            // loaded for it.
            bool isSameTransTable = dgvTrans.Rows.Cast<DataGridViewRow>()
                .Select(row => row.Cells[TransColName.Language].Value.ToString())
                .All(lang => initTransTable[lang] == GetTranslation(lang));

            string directionId = string.Empty;
            if (rdoOutward.Checked)
            {
                directionId = GTFSEnums.DirectionId.Outward.GetValue();
            }
            else if (rdoReturn.Checked)
            {
                directionId = GTFSEnums.DirectionId.Return.GetValue();
            }

            // A difference in the name, the parent route ID, any translation, either colour or the
            // direction counts as a change; colours are compared as Color values.
            return !(string.Equals(initRoute.RouteLongName, txtRouteName.Text)
                && string.Equals(initRoute.JpParentRouteId, txtJpParentRouteId.Text)
                && isSameTransTable)
                || !initSampleBackColor.Equals(lblSample.BackColor)
                || !initSampleForeColor.Equals(lblSample.ForeColor)
                || !initDirectionId.Equals(directionId);

        }

        /// <summary>
        /// 翻訳入力欄取得
        /// </summary>
        /// <returns>翻訳入力欄</returns>
        private DataGridViewCell GetTranslationCell(string lang)
        {
            // Matching ignores case, so "EN" finds "en". Single throws when no row, or more than
            // one row, has the language, and the calling handler shows that as an error.
            return dgvTrans.Rows.Cast<DataGridViewRow>()
                .Single(row => row.Cells[TransColName.Language].Value.ToString().ToLower() == lang.ToLower()).Cells[TransColName.Translation];
        }

        /// <summary>
        /// 翻訳取得
        /// </summary>
        /// <param name="lang">言語</param>
        /// <returns></returns>
        private string GetTranslation(string lang)
        {
            object value = GetTranslationCell(lang).Value;
            // An empty cell reads as an empty string, never as null.
            return value == null ? string.Empty : value.ToString();
        }
    }
}
