/*
 * Entry point: before running MainForm, it points an empty RecvPath setting at the user's Desktop,
 * so received files always have a target folder.
 */
using System;
using System.Windows.Forms;

namespace iTransfer
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for clipboard and drag-and-drop.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //首次启动时接收目录为桌面
            if (String.IsNullOrEmpty(Properties.Settings.Default.RecvPath))
            {
                Properties.Settings.Default.RecvPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
