// Stand-in for the outside route viewer (経路確認ツール) that GTFSApp starts from 確認ツール起動.
// The real viewer is a separate program, not part of this project; this one only opens a window
// saying which program it stands for, so that the launch can be seen working.
using System;
using System.Windows.Forms;

namespace RouteViewer
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "経路確認ツール（スタンドイン）", Width = 420, Height = 140 };
            form.Controls.Add(new Label
            {
                Text = "GTFSApp の経路確認ツールのスタンドインです。\n本来の確認ツールは別のプログラムです。",
                Dock = DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter
            });
            Application.Run(form);
        }
    }
}
