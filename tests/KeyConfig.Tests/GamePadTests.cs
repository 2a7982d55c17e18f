/*
 * Drives the pad column and the pad check window through gamepad.txt, whose text names the buttons
 * currently pressed, separated by spaces. Hold writes that file and pumps messages so the 20 ms
 * monitor sees the change. Other tests call PadMonitor.Check directly or build a UserControlPad
 * without a pad.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using KeyConfig.FormMainUserControl;
using KeyConfig.GamePadApi;
using KeyConfig.IniEditor;
using Xunit;
using static KeyConfig.Tests.WorkFolder;

namespace KeyConfig.Tests
{
    /// <summary>
    /// ゲームパッド (gamepad.dll の代替が gamepad.txt から押されたボタンを読みます)
    /// </summary>
    public class GamePadTests
    {
        /// <summary>
        /// ボタンを押した状態にして、パッドの監視 (20ms ごと) が読むまで待ちます
        /// </summary>
        private static void Hold(string buttons)
        {
            File.WriteAllText("gamepad.txt", buttons);
            // 150 ms leaves room for several 20 ms polls before the test looks.
            Pump(150);
        }

        [Fact]
        public void PadButtonIsCapturedIntoTheFocusedFieldAndFocusMovesOn()
        {
            using (new WorkFolder())
            {
                FormMain form = StartMain();
                try
                {
                    IniClass ini = Field<IniClass>(form, "iniClass");
                    TextBox[] pads = Boxes(form.Controls.OfType<UserControlPad>().Single());
                    pads[0].Focus();
                    Hold("5");
                    // Releasing before the next press matters, because a held button is reported
                    // only once.
                    Hold("");
                    Assert.Equal("5", pads[0].Text);
                    Assert.Equal(5, ini.Pads[0]);
                    Assert.True(pads[1].Focused);
                    // The trailing " *" in the title marks the form as edited.
                    Assert.EndsWith(" *", form.Text);

                    Hold("3 4");
                    Hold("");
                    // Two buttons at once are ignored, so pad 1 keeps its default of 1.
                    Assert.Equal(1, ini.Pads[1]);

                    pads[9].Focus();
                    Hold("7");
                    Hold("");
                    Assert.Equal(7, ini.Pads[9]);
                    // From the last pad field, focus leaves the column for the screen combo box.
                    Assert.True(Field<ComboBox>(form.Controls.OfType<UserControlScreen>().Single(), "comboBoxScreen").Focused);
                }
                finally
                {
                    CloseMain(form);
                }
            }
        }

        [Fact]
        public void HeldButtonIsReportedOnceAndTwoButtonsAtOnceNotAtAll()
        {
            using (new WorkFolder())
            using (GamePad pad = new GamePad(IntPtr.Zero))
            {
                var pressed = new List<int>();
                var monitor = new PadMonitor(pad);
                monitor.Pressed += (sender, e) => pressed.Add(e.Value);
                // Check is called by hand once for each state. The expected list holds 5 for the
                // first press, nothing while 5 stays held, when 6 joins or when it drops back to 5
                // alone, then 5 again after the empty release, and 31 for the last line.
                foreach (string buttons in new[] { "5", "5", "5 6", "5", "", "5", "31 32" })
                {
                    File.WriteAllText("gamepad.txt", buttons);
                    monitor.Check();
                }
                Assert.Equal(new[] { 5, 5, 31 }, pressed);
            }
        }

        [Fact]
        public void CheckButtonOpensOnePadWindowShowingThePadState()
        {
            using (new WorkFolder())
            {
                DatClass dat = DatClassConvert.ReadDatClass();
                // With gamepad.txt present but empty, the window is expected to show all three
                // checks ticked.
                File.WriteAllText("gamepad.txt", "");
                FormMain form = StartMain();
                try
                {
                    Button check = Field<Button>(form, "buttonCheck");
                    check.PerformClick();
                    FormPad first = Field<FormPad>(form, "formPad");
                    Assert.True(first.Visible);
                    Assert.Equal(dat.LayoutText["WindowTitle"], first.Text);
                    Assert.Equal(new[] { true, true, true }, first.Controls.OfType<CheckBox>().Select(c => c.Checked));
                    Assert.Equal(dat.PadDialogLayoutText["ButtonCloseTitle"], first.Controls.OfType<Button>().Single().Text);
                    check.PerformClick();
                    // A second click while the window is open reuses it rather than opening
                    // another.
                    Assert.Same(first, Field<FormPad>(form, "formPad"));

                    first.Close();
                    // Removing gamepad.txt makes the next window report no pad: its title becomes
                    // the ErrorNotFoundGamePad message, and only the DirectInput check stays
                    // ticked.
                    File.Delete("gamepad.txt");
                    check.PerformClick();
                    FormPad second = Field<FormPad>(form, "formPad");
                    Assert.NotSame(first, second);
                    Assert.Equal(dat.SystemMessage["ErrorNotFoundGamePad"], second.Text);
                    // The boxes are looked up by caption, so the assertions do not depend on their
                    // order.
                    var boxes = second.Controls.OfType<CheckBox>().ToDictionary(c => c.Text, c => c.Checked);
                    Assert.True(boxes[dat.PadDialogLayoutText["CheckDirectInput"]]);
                    Assert.False(boxes[dat.PadDialogLayoutText["CheckReadGamePad"]]);
                    Assert.False(boxes[dat.PadDialogLayoutText["CheckAccessLevel"]]);
                    second.Close();
                }
                finally
                {
                    CloseMain(form);
                }
            }
        }

        [Fact]
        public void WithoutAPadThePadFieldsStillTakeTypedNumbers()
        {
            using (new WorkFolder())
            {
                // gamepad.dll が無いとき FormMain はパッド無しでこう作ります
                IniClass ini = new IniClass();
                // Typed digits must still reach IniClass and set Edited when no pad is attached.
                var control = new UserControlPad(null);
                control.InitializeEditor(ini, DatClassConvert.ReadDatClass(), null);
                Boxes(control)[3].Text = "8";
                Assert.Equal(8, ini.Pads[3]);
                Assert.True(control.Edited);
            }
        }
    }
}
