/*
 * Gives each test its own temporary working folder holding copies of three files from the test
 * binaries folder, and makes it the process's current directory until Dispose restores the old
 * directory and deletes the copy. The static helpers drive a FormMain: show it and pump messages,
 * close it with Edited cleared, read private fields, send KeyDown and run the message loop for a
 * set time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace KeyConfig.Tests
{
    /// <summary>
    /// プログラムの起動フォルダと同じ中身 (CONFIG.DAT, gamepad.dll, game.sh) の一時フォルダを作業フォルダにします
    /// </summary>
    public sealed class WorkFolder : IDisposable
    {
        /// <summary>
        /// Captured when the instance is created, before the constructor changes directory, so
        /// Dispose can return to it.
        /// </summary>
        private readonly string previous = Directory.GetCurrentDirectory();

        public string Path { get; private set; }

        public WorkFolder()
        {
            // The "N" format gives 32 hex digits without hyphens, so each instance gets a distinct
            // folder.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "keyconfig-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            foreach (string name in new[] { "CONFIG.DAT", "gamepad.dll", "game.sh" })
            {
                File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), System.IO.Path.Combine(Path, name));
            }
            // Done last so relative paths, such as "CONFIG.DAT" in EditDat, resolve inside the
            // copy.
            Directory.SetCurrentDirectory(Path);
        }

        public void Dispose()
        {
            // Restored first, since Windows cannot delete a folder that is the current directory.
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(Path, true);
        }

        /// <summary>
        /// 作業フォルダの CONFIG.DAT の1行を置き換えます
        /// </summary>
        public void EditDat(string line, string newLine)
        {
            var encoding = System.Text.Encoding.GetEncoding("shift-jis");
            string text = File.ReadAllText("CONFIG.DAT", encoding);
            // Fails the test when the line is absent instead of rewriting an unchanged file;
            // Replace swaps every occurrence.
            Assert.Contains(line, text);
            File.WriteAllText("CONFIG.DAT", text.Replace(line, newLine), encoding);
        }

        // 画面の操作

        /// <summary>
        /// FormMain を表示します (Load まで済ませます)
        /// </summary>
        public static FormMain StartMain()
        {
            var form = new FormMain();
            form.Show();
            Pump(50);
            return form;
        }

        /// <summary>
        /// 確認のメッセージボックスを出さずに閉じます
        /// </summary>
        public static void CloseMain(FormMain form)
        {
            if (!form.IsDisposed)
            {
                form.Edited = false;
                form.Close();
                form.Dispose();
            }
        }

        /// <summary>
        /// フォームの private フィールドを取り出します
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            // Throws if the field does not exist or its value is not a T.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static TextBox[] Boxes(Control parent)
        {
            // Only direct children are returned, not text boxes inside nested containers.
            return parent.Controls.OfType<TextBox>().ToArray();
        }

        /// <summary>
        /// キーを押したときの KeyDown をコントロールに送ります
        /// </summary>
        public static KeyEventArgs Press(Control control, Keys key)
        {
            var e = new KeyEventArgs(key);
            // Calls the protected handler directly, so focus is not needed; the returned args let
            // the caller check Handled or SuppressKeyPress.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
            Pump(10);
            return e;
        }

        /// <summary>
        /// メッセージループを回します (タイマーとフォーカス)
        /// </summary>
        public static void Pump(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            // The loop body always runs at least once, so Pump(0) still processes pending
            // messages; with the 5 ms sleep, Pump(50) makes about ten passes.
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (watch.ElapsedMilliseconds < milliseconds);
        }
    }
}
