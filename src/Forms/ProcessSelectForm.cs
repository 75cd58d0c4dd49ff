/*
 * Shows only the designer layout, and each of its three buttons closes the form by returning its
 * own DialogResult to the caller.
 */
using GTFSApp.Base;

namespace GTFSApp.Forms
{
    /// <summary>
    /// 標柱の設定方法選択画面（登録済みの標柱から選ぶ：Yes、標柱を新規登録する：OK）
    /// </summary>
    public partial class ProcessSelectForm : BaseForm
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProcessSelectForm()
        {
            InitializeComponent();
        }
    }
}
