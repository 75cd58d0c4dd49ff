/*
 * Starts the application: configures log4net, prepares Windows Forms rendering, records the
 * first-boot date once, runs the main form until it closes, then saves user settings.
 */
using System;
using System.Windows.Forms;
using GTFSApp.Forms;
using GTFSApp.Properties;
using GTFSApp.Utility;

namespace GTFSApp
{
    /// <summary>
    /// アプリケーションのエントリポイント
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// メインエントリポイント
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // ログはローカルのアプリフォルダに出力する（App.config）
            log4net.GlobalContext.Properties["LogDir"] = Const.LOCAL_APP_PAHT;
            // The LogDir property is set before this call so that the configuration read here can
            // use it.
            log4net.Config.XmlConfigurator.Configure();

            Application.EnableVisualStyles();
            // Both calls must come before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);

            // 試用期間の起算日として初回起動日を記録する
            if (GTFSFrm100.IsFirstBoot())
            {
                Utils.RegisterFirstBootDate(DateTime.Now);
            }

            // Blocks until the main form closes; the settings save below runs only after that.
            Application.Run(new GTFSFrm100());

            // チュートリアル表示の設定を保存する
            Settings.Default.Save();
        }
    }
}
