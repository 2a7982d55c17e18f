/*
 * Starts the Windows Forms application with FormMain as the main window, and offers a helper that
 * appends log text to ConstList.FilePathLog.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace KeyConfig
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }

        public static void WriteLog(string text)
        {
            // Each entry is followed by a blank line.
            File.AppendAllText(ConstList.FilePathLog, text + Environment.NewLine + Environment.NewLine);
        }
    }
}
