/*
 * Lets the user assign a pad button number to each visible game button, either by typing digits or
 * by pressing a button on the game pad. InitializeEditor must run after construction: it lays out
 * a header, a LabelList of titles and one TextBox per visible button in matching rows. Typed text
 * is parsed into iniClass.Pads on every change. When a game pad exists, a 20 ms timer polls
 * PadMonitor, whose Pressed event writes the button into the focused box and moves focus onward.
 * Edited records whether anything changed after initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using KeyConfig.Util;
using KeyConfig.IniEditor;
using System.Drawing;
using KeyConfig.GamePadApi;

namespace KeyConfig.FormMainUserControl
{
    public class UserControlPad : UserControlBase
    {
        /// <summary>
        /// These are the visible text boxes in display order; textBoxListIndex holds, at the same
        /// position, the Pads slot that each box edits. With only pads 0 and 2 visible, the lists
        /// are [box0, box1] and [0, 2].
        /// </summary>
        List<TextBox> textBoxList = new List<TextBox>();
        List<int> textBoxListIndex = new List<int>();

        private IniClass iniClass;
        private DatClass datClass;

        private Timer tmrMain;
        PadMonitor padMonitor;
        int padValue;
        public UserControlPad(GamePad aGamePad)
        {
            // The timer starts only when a game pad is given, but its ticks do nothing until
            // InitializeEditor has created padMonitor.
            if (aGamePad != null)
            {
                this.tmrMain = new Timer() { Interval = 20 };
                this.tmrMain.Tick += this.tmrMain_Tick;
                this.tmrMain.Start();
            }
        }

        /// <summary>
        /// CAPRICE.INIを元に、このユーザコントロールを初期化します。
        /// </summary>
        /// <param name="aIniClass">CAPRICE.INIを読み込んだ<see cref="IniClass"/>クラスのインスタンス</param>
        /// <param name="aDatClass">CONFIG.DATを読み込んだ<see cref="DatClass"/>クラスのインスタンス</param>
        public void InitializeEditor(IniClass aIniClass, DatClass aDatClass, GamePad aGamePad)
        {
            if (aIniClass == null)
            {
                throw new ArgumentNullException("iniClass");
            }
            if (aDatClass == null)
            {
                throw new ArgumentNullException("datClass");
            }

            iniClass = aIniClass;
            datClass = aDatClass;

            int LabelWidth = datClass.LayoutLength["LayoutLabelWidth"];
            int LabelWidthMargin = datClass.LayoutLength["LayoutLabelWidthMargin"];
            int TextWidth = datClass.LayoutLength["LayoutTextWidth"];
            int LabelHeight = datClass.LayoutLength["LayoutLabelHeight"];
            int LabelIndent = datClass.LayoutLength["LayoutLabelIndent"];

            this.SuspendLayout();
            this.BackColor = Color.Transparent;

            // ゲームパッド入力状態の監視設定
            if (aGamePad != null)
            {
                padMonitor = new PadMonitor(aGamePad);
                padMonitor.Pressed += PadMonitor_Pressed;
            }

            // The labels start one row down, leaving row 0 for the header. GetTitles uses the same
            // visibility test as the loop below, so label k and text box k share a row.
            LabelList labelList = new LabelList(
                GetTitles(),
                LabelWidth,
                LabelHeight,
                LabelIndent,
                datClass.LabelTextAlign)
            {
                Top = LabelHeight
            };
            this.Controls.Add(labelList);

            // indexTextBox counts only visible buttons, so hidden ones leave no gap; box k sits at
            // LabelHeight × (k + 1).
            int indexTextBox = 0;
            for (int i = 0; i < ConstList.IniClassPadsDefault.Length; i++)
            {
                if (datClass.LayoutVisible[string.Format("TextButton{0:D}Visible", i)])
                {
                    // 対応するテキストボックスを作成
                    var textBox = new TextBox()
                    {
                        Left = LabelIndent + LabelWidth + LabelWidthMargin,
                        Top = LabelHeight * (indexTextBox + 1),
                        Width = TextWidth,
                        Text = iniClass.Pads[i].ToString()
                    };

                    // The handlers are attached after Text is set in the initializer, so filling
                    // in the stored value does not fire textBox_TextChanged.
                    textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
                    textBox.TextChanged += new EventHandler(textBox_TextChanged);
                    this.Controls.Add(textBox);
                    textBoxList.Add(textBox);
                    textBoxListIndex.Add(i);

                    indexTextBox++;
                }
            }

            // 見出しラベル
            if (textBoxList.Count > 0)
            {
                var labelHeader = new Label()
                {
                    Size = new Size(LabelIndent + LabelWidth + LabelWidthMargin + TextWidth, LabelHeight),
                    Text = datClass.LayoutText["TextGamePadTitle"]
                };
                this.Controls.Add(labelHeader);
            }

            this.Width = LabelIndent + LabelWidth + LabelWidthMargin + TextWidth;
            // The height is one row for the header plus one per visible box. With none visible,
            // the control is still one row tall but has no header.
            this.Height = LabelHeight * (indexTextBox + 1);
            this.ResumeLayout(false);
            this.PerformLayout();

            // Loaded values count as unedited; only later typing or pad presses set Edited.
            this.Edited = false;
        }

        IEnumerable<string> GetTitles()
        {
            for (int i = 0; i < ConstList.IniClassPadsDefault.Length; i++)
            {
                if (datClass.LayoutVisible[string.Format("TextButton{0:D}Visible", i)])
                {
                    yield return datClass.LayoutText[string.Format("TextButton{0:D}", i)];
                }
            }
        }

        /// <summary>
        /// Letters and keys from OemSemicolon upward are dropped. Digits, number pad keys and
        /// editing keys such as Backspace have lower codes and pass through.
        /// </summary>
        void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // テキストボックス内でのスペルミスによる
            // 終了防止のためキー入力を制限する。

            if (Keys.A <= e.KeyCode && e.KeyCode <= Keys.Z)
            {
                e.SuppressKeyPress = true; return;
            }

            // Also blocks every key code from OemSemicolon up, punctuation included.
            if (Keys.OemSemicolon <= e.KeyCode) // 特殊キー(";"キーなども含む)
            {
                e.SuppressKeyPress = true; return;
            }
        }

        void textBox_TextChanged(object sender, EventArgs e)
        {
            // テキストボックスの実態を数値に変換して保存する
            TextBox textBox = sender as TextBox;
            // Maps the sender back to its Pads slot through the two parallel lists.
            int textBoxIndex = textBoxListIndex[textBoxList.IndexOf(textBox)];

            try
            {
                // Non-numeric, empty or out-of-range text throws here. The catch then writes back
                // the stored value, which fires this handler again with text that parses.
                int value = Convert.ToInt32(textBox.Text);
                iniClass.Pads[textBoxIndex] = value;
                this.Edited = true;
            }
            catch
            {
                // 異常値入力時は直前の値に戻す
                textBox.Text = iniClass.Pads[textBoxIndex].ToString();
            }
        }

        /// <summary>
        /// Returns the first text box so the caller can focus it, or null when no button is
        /// visible.
        /// </summary>
        internal Control FocusTarget
        {
            get
            {
                if (textBoxList.Count <= 0)
                {
                    return null;
                }

                return textBoxList[0];
            }
        }

        private void tmrMain_Tick(object sender, EventArgs e)
        {
            if (padMonitor != null)
            {
                padMonitor.Check();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && tmrMain != null)
            {
                tmrMain.Dispose();
            }
            base.Dispose(disposing);
        }

        private void PadMonitor_Pressed(object sender, DataEventArgs<int> e)
        {
            // Skips the Invoke once the control has been disposed.
            if (this.IsDisposed)
            {
                // 既に開放した場合は
                // 以下の処理を行わないようにする
                return;
            }

            this.padValue = e.Value;
            // テキストボックスにアクセスするのでInvoke()でメインスレッド上から実行する
            this.Invoke(new System.Threading.ThreadStart(SetPadValue));
        }

        private void SetPadValue()
        {
            for (int i = 0; i < textBoxList.Count; i++)
            {
                var textBox = textBoxList[i];
                int textBoxIndex = textBoxListIndex[i];

                // Only the focused box takes the value; if no box has focus, the press is ignored.
                if (textBox.Focused)
                {
                    this.iniClass.Pads[textBoxIndex] = padValue;
                    textBox.Text = padValue.ToString();
                    // This loop body runs only once. For any box but the last, it focuses the next
                    // box and breaks. For the last box, it calls OnProceedFocus, and the increment
                    // then ends the loop.
                    for (; i <= textBoxList.Count - 1; i++)
                    {
                        if (i < textBoxList.Count - 1)
                        {
                            textBoxList[i + 1].Focus();
                            break;
                        }
                        else
                        {
                            this.OnProceedFocus(EventArgs.Empty);
                        }
                    }

                    this.Edited = true;
                    return;
                }
            }
        }
    }
}
