/*
 * Shows tutorial PDFs for the application's screens inside one reusable help window. Callers use
 * the static ShowTutorial, which takes the cached form from Instance, points its browser at the
 * chosen PDF through SetFile, and then shows or activates it. The combo box lists every
 * TutorialFile member, and picking one routes back through SetFile. SetFile also moves the combo
 * box to the matching entry with its handler detached, so the two never trigger each other. The
 * check box writes the user's choice into the tutorialHide setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GTFSApp.DTO;
using GTFSApp.Base;
using GTFSApp.Utility;
using GTFSApp.Properties;

namespace GTFSApp.Forms
{
    public class GTFSFrm020 : BaseForm
    {
        private readonly log4net.ILog logger =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Properties (2)

        const string FILE_PATH = @"file://{0}/Tutorial/{1}.pdf";

        /// <summary>
        /// Folder of the executing assembly, read once in the constructor and used by every SetFile
        /// call to build the PDF path.
        /// </summary>
        private readonly string appDir;

        private static GTFSFrm020 _instance;
        /// <summary>
        /// Lazily created shared form. A form closed after Show() is disposed, so IsDisposed forces
        /// a fresh instance instead of reusing a dead one.
        /// </summary>
        private static GTFSFrm020 Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new GTFSFrm020();
                }
                return _instance;
            }
        }

        #endregion Properties

        #region Methods (10)

        // Public Methods (1) 

        /// <summary>
        /// インスタンスを生成して表示する。
        /// </summary>
        public static void ShowTutorial(TutorialFile tutorialFile = TutorialFile.Frm100)
        {
            GTFSFrm020 instance = Instance;
            // SetFile runs before Show, so even a new form starts navigating to the requested
            // document with the combo box on the matching entry.
            instance.SetFile(tutorialFile);

            // Display the existing form of the new member variable
            if (!instance.Visible)
            {
                // A hidden or new form is shown modelessly, while an already visible one is only
                // brought to the front with its new document.
                instance.Show();
            }
            else
            {
                instance.Activate();
            }
        }

        // Private Methods (9) 

        #region Constructors (2)

        public GTFSFrm020()
        {
            InitializeComponent();

            //実行ファイルの場所を取得
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            this.appDir = Path.GetDirectoryName(myAssembly.Location);

            //チェック状態の設定
            chkTutorialHide.Checked = Settings.Default.tutorialHide;

            {
                // ハンドラ解除(以下のパラメータ設定でイベントが動いちゃうから)
                cmbTutorialFile.SelectedIndexChanged -= CmbTutorialFile_SelectedIndexChanged;

                //列挙型から取得したコレクションをDataSourceに設定
                var items = new List<ComboBoxItem>();
                // Enum.GetValues returns members in underlying-value order, so the entries appear
                // as Frm100, Frm110, Frm165, Frm198.
                foreach (var item in Enum.GetValues(typeof(TutorialFile)))
                {
                    items.Add(new ComboBoxItem
                    {
                        InnerValue = ((Enum) item).GetValue(),
                        DisplayValue = EnumExtentions.GetDescription<TutorialFile>((Enum) item)
                    });
                }

                // Binding the list selects its first item, which would otherwise fire the handler
                // before ValueMember is set. The handler is reattached only after both members are
                // configured.
                cmbTutorialFile.DataSource = items;
                cmbTutorialFile.ValueMember = "InnerValue";
                cmbTutorialFile.DisplayMember = "DisplayValue";

                // ハンドラ設定
                cmbTutorialFile.SelectedIndexChanged += CmbTutorialFile_SelectedIndexChanged;
            }

            // Stops dropped files from navigating the browser away and turns off its context menu
            // and keyboard shortcuts.
            webBrowser.AllowWebBrowserDrop = false;
            webBrowser.IsWebBrowserContextMenuEnabled = false;
            webBrowser.WebBrowserShortcutsEnabled = false;
        }

        #endregion Constructors

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SetFile(TutorialFile tutorialFile)
        {
            // The member name, not its description, forms the file name, so each PDF must be named
            // exactly like its enum member.
            webBrowser.Navigate(string.Format(GTFSFrm020.FILE_PATH, this.appDir, tutorialFile.ToString()));
            webBrowser.Refresh();

            // Detaching keeps the SelectedValue assignment from raising SelectedIndexChanged,
            // which would call SetFile again and repeat the navigation.
            cmbTutorialFile.SelectedIndexChanged -= CmbTutorialFile_SelectedIndexChanged;
            cmbTutorialFile.SelectedValue = tutorialFile.GetValue();
            cmbTutorialFile.SelectedIndexChanged += CmbTutorialFile_SelectedIndexChanged;
        }
        /// <summary>
        /// 閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEnd_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                this.Close();
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        // Event Handlers (5) 
        private void ChkTutorialHide_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                Settings.Default.tutorialHide = chkTutorialHide.Checked;

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void CmbTutorialFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");

                // SelectedValue is turned into text, parsed as an integer and mapped to a member
                // by underlying value. This resolves correctly only while the stored value's text
                // is that integer, as the Value attributes here are (Frm165 has 2).
                TutorialFile tutorialFile = (TutorialFile) Enum.ToObject(typeof(TutorialFile), Int32.Parse(cmbTutorialFile.SelectedValue.ToString()));

                // 選択した内容でブラウザのドキュメントを指定
                SetFile(tutorialFile);

                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        #endregion Methods

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        #region Enums (1)

        /// <summary>
        ///  チュートリアルファイル情報
        /// </summary>
        public enum TutorialFile : int
        {
            /// <summary>
            /// The Description is the combo box label and the member name is the PDF name. A new
            /// member needs a Value equal to its underlying integer for the selection handler to
            /// find it.
            /// </summary>
            [Description("公開期間設定画面")]
            [EnumExtentions.Value("0")]
            Frm100,
            [Description("経路一覧画面")]
            [EnumExtentions.Value("1")]
            Frm110,
            [Description("運賃設定画面")]
            [EnumExtentions.Value("2")]
            Frm165,
            [Description("経路・時刻表作成・編集画面")]
            [EnumExtentions.Value("3")]
            Frm198
        }
        #endregion Enums

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnEnd = new System.Windows.Forms.Button();
            this.chkTutorialHide = new System.Windows.Forms.CheckBox();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.cmbTutorialFile = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnEnd
            // 
            this.btnEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnd.Location = new System.Drawing.Point(687, 545);
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.Size = new System.Drawing.Size(100, 34);
            this.btnEnd.TabIndex = 3;
            this.btnEnd.Text = "閉じる";
            this.btnEnd.UseVisualStyleBackColor = true;
            this.btnEnd.Click += new System.EventHandler(this.BtnEnd_Click);
            // 
            // chkTutorialHide
            // 
            this.chkTutorialHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkTutorialHide.AutoSize = true;
            this.chkTutorialHide.Location = new System.Drawing.Point(324, 14);
            this.chkTutorialHide.Name = "chkTutorialHide";
            this.chkTutorialHide.Size = new System.Drawing.Size(224, 16);
            this.chkTutorialHide.TabIndex = 1;
            this.chkTutorialHide.Text = "今後、起動時にチュートリアルを表示しない";
            this.chkTutorialHide.UseVisualStyleBackColor = true;
            this.chkTutorialHide.CheckedChanged += new System.EventHandler(this.ChkTutorialHide_CheckedChanged);
            // 
            // webBrowser
            // 
            this.webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser.Location = new System.Drawing.Point(12, 38);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(775, 497);
            this.webBrowser.TabIndex = 2;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            // 
            // cmbTutorialFile
            // 
            this.cmbTutorialFile.FormattingEnabled = true;
            this.cmbTutorialFile.Location = new System.Drawing.Point(13, 10);
            this.cmbTutorialFile.Name = "cmbTutorialFile";
            this.cmbTutorialFile.Size = new System.Drawing.Size(289, 20);
            this.cmbTutorialFile.TabIndex = 0;
            this.cmbTutorialFile.SelectedIndexChanged += new System.EventHandler(this.CmbTutorialFile_SelectedIndexChanged);
            // 
            // GTFSFrm020
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 587);
            this.Controls.Add(this.cmbTutorialFile);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.chkTutorialHide);
            this.Controls.Add(this.btnEnd);
            this.HelpButton = true;
            this.Name = "GTFSFrm020";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ヘルプ";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnEnd;
        private System.Windows.Forms.CheckBox chkTutorialHide;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.ComboBox cmbTutorialFile;
    }
}
