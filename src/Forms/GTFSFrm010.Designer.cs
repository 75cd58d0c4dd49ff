namespace GTFSApp.Forms
{
    partial class GTFSFrm010
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、マネージ リソースを破棄しない場合は false を指定します。</param>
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTFSFrm010));
			this.pnlUp = new System.Windows.Forms.Panel();
			this.lblMessageItem = new System.Windows.Forms.Label();
			this.lblMessage = new System.Windows.Forms.Label();
			this.pnlInput = new System.Windows.Forms.Panel();
			this.btnDetail = new System.Windows.Forms.Button();
			this.txtAgencyURL = new System.Windows.Forms.TextBox();
			this.txtAgencyId = new System.Windows.Forms.TextBox();
			this.txtAgencyName = new System.Windows.Forms.TextBox();
			this.lblAgencyURL = new System.Windows.Forms.Label();
			this.lblAgencyId = new System.Windows.Forms.Label();
			this.lblAgencyName = new System.Windows.Forms.Label();
			this.btnRegist = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.lblRepresentationAgency = new System.Windows.Forms.Label();
			this.cmbRepresentationAgency = new System.Windows.Forms.ComboBox();
			this.pnlUp.SuspendLayout();
			this.pnlInput.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlUp
			// 
			this.pnlUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlUp.Controls.Add(this.lblMessageItem);
			this.pnlUp.Controls.Add(this.lblMessage);
			this.pnlUp.Location = new System.Drawing.Point(12, 12);
			this.pnlUp.Name = "pnlUp";
			this.pnlUp.Size = new System.Drawing.Size(776, 116);
			this.pnlUp.TabIndex = 0;
			// 
			// lblMessageItem
			// 
			this.lblMessageItem.AutoSize = true;
			this.lblMessageItem.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblMessageItem.ForeColor = System.Drawing.Color.Red;
			this.lblMessageItem.Location = new System.Drawing.Point(34, 64);
			this.lblMessageItem.Name = "lblMessageItem";
			this.lblMessageItem.Size = new System.Drawing.Size(292, 15);
			this.lblMessageItem.TabIndex = 1;
			this.lblMessageItem.Text = "事業者（自治体）の名称を入力してください。";
			// 
			// lblMessage
			// 
			this.lblMessage.AutoSize = true;
			this.lblMessage.Location = new System.Drawing.Point(17, 11);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(307, 36);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "◆　この画面では事業者の情報を登録します。\r\n　　入力が終わったら「次へ進む」ボ" +
    "タンをクリックしてください。\r\n　　画面を終了する場合は「保存して終了」をクリック" +
    "してください。";
			// 
			// pnlInput
			// 
			this.pnlInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlInput.Controls.Add(this.cmbRepresentationAgency);
			this.pnlInput.Controls.Add(this.lblRepresentationAgency);
			this.pnlInput.Controls.Add(this.btnDetail);
			this.pnlInput.Controls.Add(this.txtAgencyURL);
			this.pnlInput.Controls.Add(this.txtAgencyId);
			this.pnlInput.Controls.Add(this.txtAgencyName);
			this.pnlInput.Controls.Add(this.lblAgencyURL);
			this.pnlInput.Controls.Add(this.lblAgencyId);
			this.pnlInput.Controls.Add(this.lblAgencyName);
			this.pnlInput.Location = new System.Drawing.Point(12, 134);
			this.pnlInput.Name = "pnlInput";
			this.pnlInput.Size = new System.Drawing.Size(776, 194);
			this.pnlInput.TabIndex = 1;
			// 
			// btnDetail
			// 
			this.btnDetail.Location = new System.Drawing.Point(586, 153);
			this.btnDetail.Name = "btnDetail";
			this.btnDetail.Size = new System.Drawing.Size(168, 23);
			this.btnDetail.TabIndex = 6;
			this.btnDetail.Text = "詳細設定";
			this.btnDetail.UseVisualStyleBackColor = true;
			this.btnDetail.Click += new System.EventHandler(this.BtnDetail_Click);
			// 
			// txtAgencyURL
			// 
			this.txtAgencyURL.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txtAgencyURL.Location = new System.Drawing.Point(138, 113);
			this.txtAgencyURL.Name = "txtAgencyURL";
			this.txtAgencyURL.Size = new System.Drawing.Size(616, 19);
			this.txtAgencyURL.TabIndex = 5;
			this.txtAgencyURL.Tag = "バス情報のサイトURLを入力してください。";
			// 
			// txtAgencyId
			// 
			this.txtAgencyId.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txtAgencyId.Location = new System.Drawing.Point(138, 80);
			this.txtAgencyId.Name = "txtAgencyId";
			this.txtAgencyId.Size = new System.Drawing.Size(152, 19);
			this.txtAgencyId.TabIndex = 3;
			this.txtAgencyId.Tag = "法人番号を入力してください。（数字15桁）";
			// 
			// txtAgencyName
			// 
			this.txtAgencyName.ImeMode = System.Windows.Forms.ImeMode.On;
			this.txtAgencyName.Location = new System.Drawing.Point(138, 47);
			this.txtAgencyName.Name = "txtAgencyName";
			this.txtAgencyName.Size = new System.Drawing.Size(616, 19);
			this.txtAgencyName.TabIndex = 1;
			this.txtAgencyName.Tag = "事業者（自治体）の名称を入力してください。";
			// 
			// lblAgencyURL
			// 
			this.lblAgencyURL.AutoSize = true;
			this.lblAgencyURL.ForeColor = System.Drawing.Color.Red;
			this.lblAgencyURL.Location = new System.Drawing.Point(17, 116);
			this.lblAgencyURL.Name = "lblAgencyURL";
			this.lblAgencyURL.Size = new System.Drawing.Size(75, 12);
			this.lblAgencyURL.TabIndex = 4;
			this.lblAgencyURL.Tag = "事業者HPのトップページのURLを入力してください。";
			this.lblAgencyURL.Text = "★事業者URL";
			// 
			// lblAgencyId
			// 
			this.lblAgencyId.AutoSize = true;
			this.lblAgencyId.ForeColor = System.Drawing.Color.Red;
			this.lblAgencyId.Location = new System.Drawing.Point(17, 83);
			this.lblAgencyId.Name = "lblAgencyId";
			this.lblAgencyId.Size = new System.Drawing.Size(65, 12);
			this.lblAgencyId.TabIndex = 2;
			this.lblAgencyId.Tag = "法人番号を入力してください。（数字15桁）";
			this.lblAgencyId.Text = "★法人番号";
			// 
			// lblAgencyName
			// 
			this.lblAgencyName.AutoSize = true;
			this.lblAgencyName.ForeColor = System.Drawing.Color.Red;
			this.lblAgencyName.Location = new System.Drawing.Point(17, 50);
			this.lblAgencyName.Name = "lblAgencyName";
			this.lblAgencyName.Size = new System.Drawing.Size(113, 12);
			this.lblAgencyName.TabIndex = 0;
			this.lblAgencyName.Tag = "事業者（自治体）の名称を入力してください。";
			this.lblAgencyName.Text = "★事業者（自治体）名";
			// 
			// btnRegist
			// 
			this.btnRegist.Location = new System.Drawing.Point(582, 346);
			this.btnRegist.Name = "btnRegist";
			this.btnRegist.Size = new System.Drawing.Size(100, 34);
			this.btnRegist.TabIndex = 3;
			this.btnRegist.Text = "登録";
			this.btnRegist.UseVisualStyleBackColor = true;
			this.btnRegist.Click += new System.EventHandler(this.BtnRegist_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(688, 346);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 34);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// btnImport
			// 
			this.btnImport.Location = new System.Drawing.Point(12, 346);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(100, 34);
			this.btnImport.TabIndex = 2;
			this.btnImport.Text = "GTFS取込";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new System.EventHandler(this.BtnImport_Click);
			// 
			// lblRepresentationAgency
			// 
			this.lblRepresentationAgency.AutoSize = true;
			this.lblRepresentationAgency.ForeColor = System.Drawing.Color.Red;
			this.lblRepresentationAgency.Location = new System.Drawing.Point(17, 16);
			this.lblRepresentationAgency.Name = "lblRepresentationAgency";
			this.lblRepresentationAgency.Size = new System.Drawing.Size(77, 12);
			this.lblRepresentationAgency.TabIndex = 7;
			this.lblRepresentationAgency.Tag = "代表事業者を選択してください。";
			this.lblRepresentationAgency.Text = "★代表事業者";
			// 
			// cmbRepresentationAgency
			// 
			this.cmbRepresentationAgency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRepresentationAgency.FormattingEnabled = true;
			this.cmbRepresentationAgency.Location = new System.Drawing.Point(138, 13);
			this.cmbRepresentationAgency.Name = "cmbRepresentationAgency";
			this.cmbRepresentationAgency.Size = new System.Drawing.Size(232, 20);
			this.cmbRepresentationAgency.TabIndex = 8;
			// 
			// GTFSFrm010
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 392);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.pnlUp);
			this.Controls.Add(this.pnlInput);
			this.Controls.Add(this.btnRegist);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "GTFSFrm010";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = FORM_TITLE_REGIST;
			this.Load += new System.EventHandler(this.GTFSFrm010_Load);
			this.pnlUp.ResumeLayout(false);
			this.pnlUp.PerformLayout();
			this.pnlInput.ResumeLayout(false);
			this.pnlInput.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlUp;
        private System.Windows.Forms.Label lblMessageItem;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Panel pnlInput;
        private System.Windows.Forms.Button btnDetail;
        private System.Windows.Forms.TextBox txtAgencyURL;
        private System.Windows.Forms.TextBox txtAgencyId;
        private System.Windows.Forms.TextBox txtAgencyName;
        private System.Windows.Forms.Label lblAgencyURL;
        private System.Windows.Forms.Label lblAgencyId;
        private System.Windows.Forms.Label lblAgencyName;
        private System.Windows.Forms.Button btnRegist;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.ComboBox cmbRepresentationAgency;
        private System.Windows.Forms.Label lblRepresentationAgency;
    }
}
