namespace GTFSApp.Forms
{
    partial class ProcessSelectForm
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnSelectPillar = new System.Windows.Forms.Button();
            this.btnRegistPillar = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(20, 20);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(300, 24);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "標柱が登録されていません。\r\n標柱の設定方法を選択してください。";
            // 
            // btnSelectPillar
            // 
            this.btnSelectPillar.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnSelectPillar.Location = new System.Drawing.Point(20, 60);
            this.btnSelectPillar.Name = "btnSelectPillar";
            this.btnSelectPillar.Size = new System.Drawing.Size(150, 34);
            this.btnSelectPillar.TabIndex = 1;
            this.btnSelectPillar.Text = "登録済みの標柱から選択";
            this.btnSelectPillar.UseVisualStyleBackColor = true;
            // 
            // btnRegistPillar
            // 
            this.btnRegistPillar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnRegistPillar.Location = new System.Drawing.Point(176, 60);
            this.btnRegistPillar.Name = "btnRegistPillar";
            this.btnRegistPillar.Size = new System.Drawing.Size(150, 34);
            this.btnRegistPillar.TabIndex = 2;
            this.btnRegistPillar.Text = "標柱を新規登録";
            this.btnRegistPillar.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(332, 60);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ProcessSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(452, 110);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnSelectPillar);
            this.Controls.Add(this.btnRegistPillar);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcessSelectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "標柱設定方法選択";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnSelectPillar;
        private System.Windows.Forms.Button btnRegistPillar;
        private System.Windows.Forms.Button btnCancel;
    }
}
