/*
 * Modal dialog that collects a new route's ID, name, colors, parent route ID, direction and
 * per-language translations, and exposes them through properties that only this form can set. On
 * load it fills the translation grid from the translation table, leaving out Japanese, presets the
 * name from DefaultRouteName and the direction radio buttons from directionId, and pre-fills kana
 * and English readings derived from the name. Leaving the name box derives those readings again
 * unless the user has typed over them. Registering validates input against the routes stored for
 * the constructor's timetable, assigns an ID when the box is blank, converts the sample label's
 * colors to hex, builds the translations dictionary and sets DialogResult to OK.
 */
using GTFSApp.Base;
using GTFSApp.DAO.Table;
using GTFSApp.DTO.Table;
using GTFSApp.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GTFSApp.Forms
{
    public partial class RouteRegistForm : BaseForm
    {
        private const string ROUTE_NAME = "経路名";
        /// <summary>
        /// Backing fields for the result properties below; the properties are set only in
        /// BtnRegist_Click, so callers should read them after the dialog returns OK.
        /// </summary>
        private string _routeId;
        public string _routeName;
        public string _routeColor;
        public string _routeTextColor;
        public string _jpParentRouteId;
        /// <summary>
        /// Scopes every route lookup; ExistsRoute and GetNextRouteId pass it as a string to the
        /// routes DAO.
        /// </summary>
        public decimal TimetableId { get; private set; }
        public string RouteId
        {
            get { return this._routeId; }
            private set { this._routeId = value; }
        }
        public string RouteName
        {
            get { return this._routeName; }
            private set { this._routeName = value; }
        }
        public string RouteColor
        {
            get { return this._routeColor; }
            private set { this._routeColor = value; }
        }
        public string RouteTextColor
        {
            get { return this._routeTextColor; }
            private set { this._routeTextColor = value; }
        }

        public string JpParentRouteId
        {
            get { return this._jpParentRouteId; }
            private set { this._jpParentRouteId = value; }
        }

        /// <summary>
        /// Filled by CreateTranslations on register, keyed by language code, with a "ja" entry
        /// holding the route name and no keys for blank translations.
        /// </summary>
        public Dictionary<string, string> Translations
        {
            get { return this._translations; }
            private set { this._translations = value; }
        }

        /// <summary>
        /// Shown in the name box on load; if the name is left equal to it, TxtRouteName_Validated
        /// does not derive the readings again.
        /// </summary>
        public string DefaultRouteName { get; set; }
        public Dictionary<string, string> _translations = new Dictionary<string, string>();
        /// <summary>
        /// Read in InitData to preselect a direction, so it must be non-null before the form loads;
        /// on register it is overwritten with the Outward or Return value, or with an empty string
        /// when "未選択" is selected.
        /// </summary>
        public string directionId { get; set; }
        /// <summary>
        /// Last kana and English readings written by the form itself, so a cell still holding them
        /// counts as untouched and may be overwritten, while any other non-empty value counts as
        /// the user's input.
        /// </summary>
        private string _filledKana;
        private string _filledEn;

        /// <summary>
        /// log4net
        /// </summary>
        readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Cell-indexer keys that match the Name values given to the grid columns in the designer.
        /// </summary>
        private class TransColName
        {
            public static readonly string Id = "colId";
            public static readonly string Language = "colLanguage";
            public static readonly string LanguageJa = "colLanguageJa";
            public static readonly string Translation = "colTranslation";
        }

        public RouteRegistForm(decimal timetableId)
        {
            InitializeComponent();
            // With Fill mode, the translation column's FillWeight of 300 makes it take most of the
            // grid width.
            dgvTrans.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.TimetableId = timetableId;
            logger.Info($"パラメータ（{nameof(timetableId)}:{timetableId}）");
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void RouteRegistForm_Load(object sender, EventArgs e)
        {
            try
            {
                logger.Info($"START");
                if (!this.InitData())
                {
                    Close();
                    return;
                }
                // Puts the cursor in the name box, so the first focus change raises its Validated
                // event.
                ActiveControl = this.txtRouteName;
                logger.Info($"END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 入力補助
        /// 経路名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void TxtRouteName_Validated(object sender, EventArgs e)
        {
            try
            {
                logger.Info($"START");
                // Both lookups throw unless the grid holds exactly one "en" row and exactly one
                // "ja-Hrkt" row; the exception is caught and shown below.
                var translationCell_en = this.GetTranslationCell("en");
                var translationCell_ja_Hrkt = this.GetTranslationCell("ja-Hrkt");
                // Auto-fill runs only when the name is non-empty, differs from the preset default,
                // and both the English and kana cells are blank or still hold the auto-filled text,
                // so a translation the user has typed is never overwritten.
                if (string.IsNullOrEmpty(this.txtRouteName.Text) || this.txtRouteName.Text.Equals(this.DefaultRouteName) ||
                    (!string.IsNullOrEmpty(translationCell_en.Value?.ToString()) && translationCell_en.Value?.ToString() != this._filledEn) ||
                    (!string.IsNullOrEmpty(translationCell_ja_Hrkt.Value?.ToString()) && translationCell_ja_Hrkt.Value?.ToString() != this._filledKana))
                {
                    return;
                }

                // Kana is derived from the name, and English is derived from that kana rather than
                // from the original text; both are saved as the form's own values before being
                // written to the cells.
                string kanaName = StringUtils.GetConvertKana(this.txtRouteName.Text);
                translationCell_ja_Hrkt.Value = this._filledKana = kanaName;
                translationCell_en.Value = this._filledEn = StringUtils.GetConvertAlphabet(kanaName);
                logger.Info($"END");

            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 背景色ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void BtnBackColor_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info($"START");
                // The picker opens on the current sample color, and cancelling leaves the sample
                // unchanged; only the sample label holds the chosen colors until registration
                // reads them.
                ColorDialog dialog = new ColorDialog() { Color = this.lblSample.BackColor };
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.lblSample.BackColor = dialog.Color;
                }
                logger.Info($"END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 文字色ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void BtnTxtColor_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info($"START");
                ColorDialog dialog = new ColorDialog() { Color = this.lblSample.ForeColor };
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.lblSample.ForeColor = dialog.Color;
                }
                logger.Info($"END");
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
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info($"START");
                // Setting DialogResult closes a form shown with ShowDialog; no result properties
                // are set on this path.
                this.DialogResult = DialogResult.Cancel;
                logger.Info($"END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 登録ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void BtnRegist_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info($"START");
                // 入力チェック
                string retMsg;
                // IsValidInput may rewrite the ID and name boxes (trimmed text, auto-assigned ID),
                // so the assignments below read the normalized values.
                if (!IsValidInput(out retMsg))
                {
                    this.ShowError(retMsg);
                    return;
                }
                this.RouteId = this.txtRouteId.Text;
                this.RouteName = this.txtRouteName.Text;
                this.directionId = string.Empty;
                if (this.rdoOutward.Checked)
                {
                    this.directionId = GTFSEnums.DirectionId.Outward.GetValue();
                }
                else if (this.rdoReturn.Checked)
                {
                    this.directionId = GTFSEnums.DirectionId.Return.GetValue();
                }
                // Rebuilding the color from R, G and B drops alpha and any known or system-color
                // identity, so ToHtml yields "#RRGGBB" instead of a name; Substring(1) removes the
                // '#', so R=255, G=128, B=0 becomes "FF8000".
                this.RouteColor = ColorTranslator.ToHtml(Color.FromArgb(this.lblSample.BackColor.R, this.lblSample.BackColor.G, this.lblSample.BackColor.B)).Substring(1);
                this.RouteTextColor = ColorTranslator.ToHtml(Color.FromArgb(this.lblSample.ForeColor.R, this.lblSample.ForeColor.G, this.lblSample.ForeColor.B)).Substring(1);
                this.JpParentRouteId = this.txtJpParentRouteId.Text;
                // RouteName must already be set, because it becomes the "ja" entry.
                Translations = CreateTranslations(RouteName);
                this.DialogResult = DialogResult.OK;
                logger.Info($"END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private bool IsValidInput(out string message)
        {
            message = string.Empty;
            var errList = new List<string>();
            // Trimming is written back into the box, so the duplicate check and the stored ID both
            // use the trimmed text.
            this.txtRouteId.Text = StringUtils.TrimmingInputText(this.txtRouteId.Text);

            // 経路IDチェック
            if (!string.IsNullOrEmpty(this.txtRouteId.Text) && this.ExistsRoute(txtRouteId.Text))
            {
                errList.Add($"経路ID:{txtRouteId.Text}はすでに使用されています。");
            }
            else if (string.IsNullOrEmpty(this.txtRouteId.Text))
            {
                // This happens even if later checks fail, so on a retry the box already holds the
                // generated ID and it goes through the existence check.
                this.txtRouteId.Text = GetNextRouteId();
            }

            //経路名称チェック
            this.txtRouteName.Text = StringUtils.TrimmingInputText(this.txtRouteName.Text);
            // The kana reading is required along with the name; with no "ja-Hrkt" row
            // GetTranslationCell throws rather than reporting an error.
            string jaKana = StringUtils.TrimmingInputText(GetTranslation("ja-Hrkt"));

            // 経路名称
            if (string.IsNullOrEmpty(this.txtRouteName.Text))
            {
                errList.Add($"{ROUTE_NAME}を入力してください。");
            }
            if (string.IsNullOrEmpty(jaKana))
            {
                errList.Add($"{LangCode.GetDescription("ja-Hrkt")}を入力してください。");
            }

            // All messages are gathered and shown together, one per line, so a missing name and a
            // missing reading appear in a single error.
            if (0 < errList.Count)
            {
                message = string.Join(Environment.NewLine, errList);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private bool InitData()
        {
            // 経路名
            this.txtRouteName.Text = this.DefaultRouteName;

            // 翻訳テーブルから言語マスタ作成
            TranslationTable translationTable = new TranslationTable();
            this.dgvTrans.Rows.Clear();
            foreach (var item in translationTable.Items)
            {
                // Japanese has no grid row because CreateTranslations takes it from the route name
                // itself.
                if (item.Language == "ja")
                {
                    continue;
                }
                int recordNum = this.dgvTrans.Rows.Add();
                DataGridViewRow dataGridRow = this.dgvTrans.Rows[recordNum];
                dataGridRow.Cells[TransColName.Id].Value = item.Id;
                dataGridRow.Cells[TransColName.Language].Value = item.Language;
                dataGridRow.Cells[TransColName.LanguageJa].Value = LangCode.GetDescription(item.Language);
                dataGridRow.Cells[TransColName.Translation].Value = item.Translation;
                if (item.Language == "ja-Hrkt")
                {
                    // Selects the kana translation cell, the reading the user is most likely to
                    // need to correct.
                    dataGridRow.Cells[TransColName.Translation].Selected = true;
                }
            }
            // Defaults to "未選択"; any directionId that matches neither Outward nor Return,
            // including an empty string, keeps that choice.
            this.rdoOutward.Checked = false;
            this.rdoReturn.Checked = false;
            this.rdoNotSet.Checked = true;
            if (directionId.Equals(GTFSEnums.DirectionId.Outward.GetValue()))
            {
                this.rdoOutward.Checked = true;
                this.rdoReturn.Checked = false;
                this.rdoNotSet.Checked = false;
            }
            else if (directionId.Equals(GTFSEnums.DirectionId.Return.GetValue()))
            {
                this.rdoOutward.Checked = false;
                this.rdoReturn.Checked = true;
                this.rdoNotSet.Checked = false;
            }

            // The readings are set on every load without the checks used in
            // TxtRouteName_Validated, so any existing text in these cells is replaced.
            string kanaName = StringUtils.GetConvertKana(this.txtRouteName.Text);
            this.GetTranslationCell("ja-Hrkt").Value = this._filledKana = kanaName;
            this.GetTranslationCell("en").Value = this._filledEn = StringUtils.GetConvertAlphabet(kanaName);

            // No path in this method returns false.
            return true;
        }

        /// <summary>
        /// 翻訳セルの取得
        /// </summary>
        /// <param name="lang">言語</param>
        /// <returns>翻訳セル</returns>
        /// <remarks></remarks>
        private DataGridViewCell GetTranslationCell(string lang)
        {
            // Single requires exactly one row whose language matches, case-insensitively; zero or
            // several matches throw, and so does a row whose language value is null.
            DataGridViewRow row = this.dgvTrans.Rows.Cast<DataGridViewRow>()
                .Single(x => x.Cells[TransColName.Language].Value.ToString().ToLower() == lang.ToLower());
            return row.Cells[TransColName.Translation];
        }

        /// <summary>
        /// 単語の取得
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        private string GetTranslation(string lang)
        {
            // An empty cell gives an empty string rather than null, which keeps the trimming and
            // IsNullOrEmpty checks in the callers simple.
            var value = this.GetTranslationCell(lang).Value;
            if (value == null)
                return string.Empty;

            return value.ToString();
        }


        /// <summary>
        /// 経路情報の存在チェック
        /// </summary>
        /// <param name="routeId">経路ID</param>
        /// <returns>true:経路情報存在する, false:経路情報存在しない</returns>
        /// <remarks></remarks>
        private bool ExistsRoute(string routeId)
        {
            try
            {
                using (BaseConnection conn = new BaseConnection())
                {
                    TRoutesAccess dao = new TRoutesAccess(conn);
                    // Any returned row counts as a match; each call opens and disposes its own
                    // connection.
                    List<TRoutes> items = dao.Select(this.TimetableId.ToString(), routeId, null);
                    return 0 < items.Count;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // The error is logged here, then rethrown to the caller, whose handler shows the
                // message.
                throw ex;
            }
        }
        private string GetNextRouteId()
        {
            try
            {
                using (BaseConnection conn = new BaseConnection())
                {
                    TRoutesAccess dao = new TRoutesAccess(conn);
                    // The ID is computed for this timetable only; it is not reserved, so another
                    // registration before this one is saved could receive the same value.
                    return dao.GetNextRouteId(this.TimetableId.ToString());
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        private Dictionary<string, string> CreateTranslations(string routeName)
        {
            // 言語リスト作成
            List<string> languageList = new List<string>() { "ja" };
            // Japanese is listed first, followed by each grid row's language code in display
            // order.
            languageList.AddRange(this.dgvTrans.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[TransColName.Language].Value.ToString()));
            Dictionary<string, string> rtnDic = new Dictionary<string, string>();
            foreach (string lang in languageList)
            {
                // For example, name "A線" with ja-Hrkt "えーせん" and an empty en cell gives {ja: "A線",
                // ja-Hrkt: "えーせん"}, with no "en" key.
                string translation = lang == "ja" ? routeName : this.GetTranslation(lang);
                if (!string.IsNullOrEmpty(translation))
                {
                    rtnDic[lang] = translation;
                }
            }

            return rtnDic;
        }
    }
}
