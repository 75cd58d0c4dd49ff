using System;
using System.Windows.Forms;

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
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
