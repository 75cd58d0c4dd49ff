/*
 * Dialog that takes an activation key from the user and saves it, encrypted, in the current user's
 * registry. The register button runs a fixed chain: confirmation, then CheckInput, then
 * RegisterActivateKey. It sets DialogResult to OK only when all three pass. The cancel button sets
 * Cancel, and either result closes the dialog when it is shown modally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GTFSApp.Base;
using GTFSApp.Utility;
using Microsoft.Win32;

namespace GTFSApp.Forms
{
    public class GTFSFrm400 : BaseForm
    {
        private readonly log4net.ILog logger =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors (1)

        public GTFSFrm400()
        {
            logger.Info("START");
            InitializeComponent();
            logger.Info("END");
        }

        #endregion Constructors

        #region Methods (7)

        // Protected Methods (1) 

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

        // Private Methods (6) 
        private void GTFSFrm400_Load(object sender, EventArgs e)
        {
            logger.Info("START");
            logger.Info("END");
        }

        private void ButtonResister_Click(object sender, EventArgs e)
        {
            try
            {
                logger.Info("START");
                // Any answer other than No continues, and validation comes after the confirmation,
                // so an empty key is reported only once the user has agreed.
                if (ShowComfirm("登録します。\nよろしいですか？") == DialogResult.No) return;
                if (!CheckInput()) return;
                // RegisterActivateKey has already logged and shown any exception, so a false
                // result just leaves the dialog open without another message.
                if (!RegisterActivateKey())
                {
                    return;
                }

                ShowInfo("登録しました。");
                DialogResult = DialogResult.OK;
                logger.Info("END");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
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
        /// 入力チェック
        /// </summary>
        /// <returns></returns>
        private bool CheckInput()
        {
            // Errors are gathered and shown together, one per line. The only check here is that
            // the key is not empty.
            var errors = new List<string>();

            //入力値の取得
            textBoxInputKey.Text = StringUtils.TrimmingInputText(textBoxInputKey.Text);

            //入力チェック
            if (string.IsNullOrEmpty(textBoxInputKey.Text))
            {
                errors.Add(string.Format("{0}を入力してください。", "アクティベーションキー"));
            }

            if (errors.Count > 0)
            {
                ShowError(String.Join(Environment.NewLine, errors));
                return false;
            }

            return true;
        }

        /// <summary>
        /// アクティベーションキー登録
        /// </summary>
        private bool RegisterActivateKey()
        {
            try
            {
                // 登録用のレジストリキーを開く
                RegistryKey regkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\GTFSApp");

                //keyが取得できた場合のみ登録する
                if (regkey != null)
                {
                    string enc = EncryptUtils.Encrypt(textBoxInputKey.Text);
                    // Only the encrypted form is stored, under the value name Activate, and it
                    // replaces any earlier entry.
                    regkey.SetValue("Activate", enc);

                    //開いたキーを閉じる
                    regkey.Close();
                    return true;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ShowError(ex.Message);
            }

            // Reached when the subkey could not be obtained or an exception was caught.
            return false;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTFSFrm400));
            this.buttonRegister = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxInputKey = new System.Windows.Forms.TextBox();
            this.labelActivate = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonRegister
            // 
            this.buttonRegister.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonRegister.Location = new System.Drawing.Point(154, 51);
            this.buttonRegister.Margin = new System.Windows.Forms.Padding(2);
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Size = new System.Drawing.Size(63, 28);
            this.buttonRegister.TabIndex = 1;
            this.buttonRegister.Text = "登録";
            this.buttonRegister.UseVisualStyleBackColor = true;
            this.buttonRegister.Click += new System.EventHandler(this.ButtonResister_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonCancel.Location = new System.Drawing.Point(220, 51);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(63, 28);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // textBoxInputKey
            // 
            this.textBoxInputKey.Location = new System.Drawing.Point(7, 25);
            this.textBoxInputKey.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxInputKey.Name = "textBoxInputKey";
            this.textBoxInputKey.Size = new System.Drawing.Size(278, 19);
            this.textBoxInputKey.TabIndex = 0;
            // 
            // labelActivate
            // 
            this.labelActivate.AutoSize = true;
            this.labelActivate.Location = new System.Drawing.Point(7, 6);
            this.labelActivate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelActivate.Name = "labelActivate";
            this.labelActivate.Size = new System.Drawing.Size(195, 12);
            this.labelActivate.TabIndex = 3;
            this.labelActivate.Text = "アクティベーションキーを登録してください。";
            // 
            // GTFSFrm400
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(295, 87);
            this.Controls.Add(this.labelActivate);
            this.Controls.Add(this.textBoxInputKey);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonRegister);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GTFSFrm400";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "アクティベーションキー登録";
            this.Load += new System.EventHandler(this.GTFSFrm400_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Methods

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonRegister;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxInputKey;
        private System.Windows.Forms.Label labelActivate;
    }
}
