/*
 * Exercises the settings window end to end. FormMain starts inside a WorkFolder, its controls are
 * reached by field name through Field, and keys are typed through Press. After each edit the test
 * checks the IniClass behind the form. Other tests call EditorFile, DatClassConvert,
 * IniClassConvert, ShootingConfigReader, ShootingConfigWriter and KeyNameMapReader directly to pin
 * down the file formats.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using KeyConfig.Config;
using KeyConfig.FormMainUserControl;
using KeyConfig.IniEditor;
using KeyConfig.Map;
using KeyConfig.Util;
using Xunit;
using static KeyConfig.Tests.WorkFolder;

namespace KeyConfig.Tests
{
    /// <summary>
    /// 起動、キー・パッド・画面の編集、保存、キャンセル (CONFIG.DAT と CONFIG.INI)
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// This is the encoding that EditorFile and DatClassConvert use, so Japanese text in the
        /// written files survives the round trip.
        /// </summary>
        private static readonly Encoding ShiftJis = Encoding.GetEncoding("shift-jis");

        /// <summary>
        /// The edited values live in the form's iniClass field, and tests assert on it rather than
        /// only on control text.
        /// </summary>
        private static IniClass Ini(FormMain form)
        {
            return Field<IniClass>(form, "iniClass");
        }

        /// <summary>
        /// Single throws if the form holds none or several controls of type T.
        /// </summary>
        private static T Column<T>(FormMain form) where T : Control
        {
            return form.Controls.OfType<T>().Single();
        }

        [Fact]
        public void StartShowsTheThreeColumnsAndTheButtonsInDatTextsWithIniValues()
        {
            using (new WorkFolder())
            {
                // BUTTON0=75 sets the first key, shown as K, and BUTTON1 in the pad section sets
                // pad 1. Every other entry keeps its default.
                File.WriteAllText("CONFIG.INI", "[KEYCONFIG]\nBUTTON0=75\n[PADCONFIG]\nBUTTON1=7\n[SOUND]\nVOLUMEBGM=30\n");
                DatClass dat = DatClassConvert.ReadDatClass();
                FormMain form = StartMain();
                try
                {
                    Assert.Equal(dat.LayoutText["WindowTitle"], form.Text);
                    TextBox[] keys = Boxes(Column<UserControlKey>(form));
                    TextBox[] pads = Boxes(Column<UserControlPad>(form));
                    // There are 14 rows: the ten button keys followed by the four arrow keys.
                    Assert.Equal(14, keys.Length);
                    Assert.Equal(new[] { "K", "X" }, keys.Take(2).Select(t => t.Text));
                    Assert.Equal(new[] { "0", "7" }, pads.Take(2).Select(t => t.Text));
                    Assert.Equal("30", Field<TextBox>(Column<UserControlScreen>(form), "textBgm").Text);
                    foreach (string name in new[] { "buttonOk", "buttonCancel", "buttonCheck", "buttonUrl", "buttonGame" })
                    {
                        // Button captions follow a naming rule, so buttonOk takes
                        // LayoutText["ButtonOk"], and so on.
                        Assert.Equal(dat.LayoutText["B" + name.Substring(1)], Field<Button>(form, name).Text);
                    }
                }
                finally
                {
                    CloseMain(form);
                }
            }
        }

        [Fact]
        public void HiddenItemsAreLeftOutAndTheRowsBelowCloseUp()
        {
            using (var folder = new WorkFolder())
            {
                // Hiding button 2 removes its row in both the key and the pad columns. Hiding the
                // size item drops the window-size combo box.
                folder.EditDat("TextButton2Visible=True", "TextButton2Visible=False");
                folder.EditDat("TextSizeVisible=True", "TextSizeVisible=False");
                FormMain form = StartMain();
                try
                {
                    TextBox[] keys = Boxes(Column<UserControlKey>(form));
                    Assert.Equal(13, keys.Length);
                    Assert.Equal(9, Boxes(Column<UserControlPad>(form)).Length);
                    // Row 2 now shows button 3 (default V), and its Top is one row step below row
                    // 1, taken from the gap between rows 0 and 1.
                    Assert.Equal("V", keys[2].Text);
                    Assert.Equal(keys[1].Top + (keys[1].Top - keys[0].Top), keys[2].Top);

                    // 詰めた欄は元の番号 (ボタン3) に保存されます
                    Press(keys[2], Keys.B);
                    // Keys[1..3] are 88 (default), 67 (button 2, untouched) and 66 from the B
                    // pressed in the field shown at position 2.
                    Assert.Equal(new[] { 88, 67, 66 }, Ini(form).Keys.Skip(1).Take(3));

                    UserControlScreen screen = Column<UserControlScreen>(form);
                    Assert.Null(Field<ComboBox>(screen, "comboBoxSize"));
                    // With no size combo box, the filter check box moves up to sit 24 pixels below
                    // the screen combo box.
                    Assert.Equal(Field<ComboBox>(screen, "comboBoxScreen").Top + 24, Field<CheckBox>(screen, "checkBoxFilter").Top);
                }
                finally
                {
                    CloseMain(form);
                }
            }
        }

        [Fact]
        public void PressedKeyIsShownAndStoredAndFocusMovesOnToThePadColumn()
        {
            using (new WorkFolder())
            {
                DatClass dat = DatClassConvert.ReadDatClass();
                FormMain form = StartMain();
                try
                {
                    TextBox[] keys = Boxes(Column<UserControlKey>(form));
                    TextBox[] pads = Boxes(Column<UserControlPad>(form));
                    Press(keys[0], Keys.K);
                    Assert.Equal("K", keys[0].Text);
                    Assert.Equal(75, Ini(form).Keys[0]);
                    Assert.True(keys[1].Focused);
                    // The " *" suffix appears after the first edit.
                    Assert.Equal(dat.LayoutText["WindowTitle"] + " *", form.Text);

                    // keys[13] is the last arrow row and is stored in Arrows[3]. F5 is stored as
                    // 116, and leaving this row moves focus to the first pad field.
                    Press(keys[13], Keys.F5);
                    Assert.Equal(116, Ini(form).Arrows[3]);
                    Assert.True(pads[0].Focused);
                }
                finally
                {
                    CloseMain(form);
                }
            }
        }

        [Fact]
        public void PadFieldTakesTypedNumbersOnly()
        {
            using (new WorkFolder())
            {
                FormMain form = StartMain();
                try
                {
                    TextBox pad = Boxes(Column<UserControlPad>(form))[2];
                    // Setting Text directly stores the number. At key-down, letters are suppressed
                    // while digit keys pass.
                    pad.Text = "12";
                    Assert.Equal(12, Ini(form).Pads[2]);
                    Assert.True(Press(pad, Keys.A).SuppressKeyPress);
                    Assert.False(Press(pad, Keys.D3).SuppressKeyPress);
                    // Text that is not a number rolls back to the previous value, and IniClass
                    // stays at 12.
                    pad.Text = "1x";
                    Assert.Equal("12", pad.Text);
                    Assert.Equal(12, Ini(form).Pads[2]);
                    Assert.True(form.Edited);
                }
                finally
                {
                    CloseMain(form);
                }
            }
        }

        [Fact]
        public void ScreenAndSoundChoicesAreStored()
        {
            using (new WorkFolder())
            {
                FormMain form = StartMain();
                try
                {
                    UserControlScreen screen = Column<UserControlScreen>(form);
                    IniClass ini = Ini(form);
                    // Screen index 1 stores FullScreen as false. The size and frame-rate indexes
                    // are stored as plain integers, so 3 and 2.
                    Field<ComboBox>(screen, "comboBoxScreen").SelectedIndex = 1;
                    Field<ComboBox>(screen, "comboBoxSize").SelectedIndex = 3;
                    Field<CheckBox>(screen, "checkBoxFilter").Checked = true;
                    Field<CheckBox>(screen, "checkBoxTimer").Checked = true;
                    Field<ComboBox>(screen, "comboBoxFrameRate").SelectedIndex = 2;
                    Assert.Equal(new object[] { false, 3, true, true, 2 },
                        new object[] { ini.FullScreen, ini.WindowSize, ini.ScreenFilter, ini.SyncTimer, ini.SkipFrame });

                    TextBox bgm = Field<TextBox>(screen, "textBgm");
                    // Values above 100 are clamped to 100 in the box, in IniClass and on the track
                    // bar. An empty box becomes 0.
                    bgm.Text = "150";
                    Assert.Equal("100", bgm.Text);
                    Assert.Equal(100, ini.BgmVolume);
                    Assert.Equal(100, Field<TrackBar>(screen, "trackBarBgm").Value);
                    bgm.Text = "";
                    Assert.Equal("0", bgm.Text);
                    Assert.Equal(0, ini.BgmVolume);
                    Assert.True(Press(bgm, Keys.Q).SuppressKeyPress);

                    // スライダーを動かすと数字の欄と値が変わります
                    TrackBar se = Field<TrackBar>(screen, "trackBarSe");
                    se.Value = 40;
                    // Assigning Value does not raise Scroll, so OnScroll is invoked through
                    // reflection to act like a user drag.
                    typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(se, new object[] { EventArgs.Empty });
                    Assert.Equal("40", Field<TextBox>(screen, "textSe").Text);
                    Assert.Equal(40, ini.SeVolume);
                }
                finally
                {
                    CloseMain(form);
                }
            }
        }

        [Fact]
        public void SavedValuesGoToTheIniBesideItsOtherLinesAndShowAtTheNextStart()
        {
            using (new WorkFolder())
            {
                // The file holds a comment, an unrelated section and one sound entry, and all of
                // these must survive the save.
                File.WriteAllText("CONFIG.INI", "; コメント\n[OTHER]\nX=1\n[SOUND]\nVOLUMESE=10\n", ShiftJis);
                FormMain form = StartMain();
                Press(Boxes(Column<UserControlKey>(form))[0], Keys.K);
                Field<ComboBox>(Column<UserControlScreen>(form), "comboBoxScreen").SelectedIndex = 1;
                // OK ボタンが書き込むもの
                IniClassConvert.WriteIniClass(Ini(form));
                CloseMain(form);

                string[] lines = File.ReadAllLines("CONFIG.INI", ShiftJis);
                // Expected order: untouched lines first, then VOLUMESE rewritten with its read
                // value 10, then VOLUMEBGM inserted at the end of the existing SOUND section.
                // KEYCONFIG follows as the first section appended, starting with BUTTON0=75 from
                // the K press.
                Assert.Equal(new[] { "; コメント", "[OTHER]", "X=1", "[SOUND]", "VOLUMESE=10", "VOLUMEBGM=80", "[KEYCONFIG]", "BUTTON0=75" }, lines.Take(8));
                // Screen index 1 is saved as FULL=0.
                Assert.Contains("FULL=0", lines);

                form = StartMain();
                try
                {
                    Assert.Equal("K", Boxes(Column<UserControlKey>(form))[0].Text);
                    Assert.Equal(1, Field<ComboBox>(Column<UserControlScreen>(form), "comboBoxScreen").SelectedIndex);
                    // A freshly started form reports no edits even though its values differ from
                    // the defaults.
                    Assert.False(form.Edited);
                }
                finally
                {
                    CloseMain(form);
                }
            }
        }

        [Fact]
        public void CancelWithoutEditsClosesAtOnce()
        {
            using (new WorkFolder())
            {
                FormMain form = StartMain();
                Assert.False(form.Edited);
                Field<Button>(form, "buttonCancel").PerformClick();
                // A short pump lets the close run before IsDisposed is checked. Nothing holds the
                // close back when Edited is false.
                Pump(20);
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void IniReadGivesTheDefaultForWhatIsMissingAndMatchesNamesInAnyCase()
        {
            using (new WorkFolder())
            {
                // A fresh work folder has no CONFIG.INI, so the int reader returns its default 5.
                Assert.Equal(5, EditorFile.ReadValue("SCREEN", "SIZE", 5, "CONFIG.INI"));
                // Lower-case [screen] and full still match SCREEN and FULL, and the spaces around
                // '=' are trimmed. Size=3 reads as true because any nonzero number is true. SKIP
                // lives only in [OTHER] and SOUND is absent, so both give their defaults.
                File.WriteAllText("CONFIG.INI", "[screen]\nfull = 0\nSize=3\n[OTHER]\nSKIP=2\n");
                Assert.False(EditorFile.ReadValue("SCREEN", "FULL", true, "CONFIG.INI"));
                Assert.True(EditorFile.ReadValue("SCREEN", "size", false, "CONFIG.INI"));
                Assert.Equal(1, EditorFile.ReadValue("SCREEN", "SKIP", 1, "CONFIG.INI"));
                Assert.Equal(9, EditorFile.ReadValue("SOUND", "VOLUMESE", 9, "CONFIG.INI"));
            }
        }

        [Fact]
        public void IniValueThatIsNoNumberFailsTheReadAndTheFallbackHoldsTheDefaults()
        {
            using (new WorkFolder())
            {
                File.WriteAllText("CONFIG.INI", "[KEYCONFIG]\nBUTTON3=abc\n");
                // BUTTON3=abc makes int.Parse throw, and that fails the whole read.
                Assert.Throws<FormatException>(() => IniClassConvert.ReadIniClass());

                // FormMain は読み込みに失敗すると new IniClass() の初期値を使います
                IniClass fallback = new IniClass();
                Assert.Equal(ConstList.IniClassKeysDefault, fallback.Keys);
                Assert.Equal(ConstList.IniClassArrowsDefault, fallback.Arrows);
                Assert.Equal(ConstList.IniClassPadsDefault, fallback.Pads);
                // The defaults equal the ConstList arrays but are separate arrays, so editing an
                // IniClass cannot alter the constants.
                Assert.NotSame(ConstList.IniClassKeysDefault, fallback.Keys);
            }
        }

        [Fact]
        public void IniWriteReplacesOrAddsTheKeyKeepsEveryOtherLineAndFailsOnAFolder()
        {
            using (new WorkFolder())
            {
                EditorFile.WriteValue("SOUND", "VOLUMEBGM", 80, "NEW.INI");
                // With no file, WriteValue creates it holding just the new section and key.
                Assert.Equal(new[] { "[SOUND]", "VOLUMEBGM=80" }, File.ReadAllLines("NEW.INI"));

                File.WriteAllText("CONFIG.INI", "; top\n[KEYCONFIG]\nbutton0=1\nUP=38\n\n[SCREEN]\nFULL=1\n");
                EditorFile.WriteValue("KEYCONFIG", "BUTTON0", 75, "CONFIG.INI");
                EditorFile.WriteValue("KEYCONFIG", "DOWN", 40, "CONFIG.INI");
                EditorFile.WriteValue("SCREEN", "FULL", false, "CONFIG.INI");
                // button0 is matched without regard to case and rewritten as BUTTON0=75. DOWN goes
                // in after UP, ahead of the blank line that ends KEYCONFIG. FULL false is stored
                // as 0.
                Assert.Equal(new[] { "; top", "[KEYCONFIG]", "BUTTON0=75", "UP=38", "DOWN=40", "", "[SCREEN]", "FULL=0" },
                    File.ReadAllLines("CONFIG.INI"));

                File.Delete("CONFIG.INI");
                Directory.CreateDirectory("CONFIG.INI");
                // File.Exists is false for a folder, so WriteValue starts from no lines, and the
                // final File.WriteAllLines onto the folder throws UnauthorizedAccessException.
                Assert.Throws<UnauthorizedAccessException>(() => IniClassConvert.WriteIniClass(new IniClass()));
            }
        }

        [Fact]
        public void MissingOrBrokenDatFailsTheRead()
        {
            using (var folder = new WorkFolder())
            {
                // abc in the integer section fails int.Parse, a line with no '=' fails the format
                // check, and a deleted file fails ReadAllLines.
                folder.EditDat("LayoutLabelHeight=24", "LayoutLabelHeight=abc");
                Assert.Throws<FormatException>(() => DatClassConvert.ReadDatClass());
                folder.EditDat("LayoutLabelHeight=abc", "LayoutLabelHeight 24");
                Assert.Throws<FormatException>(() => DatClassConvert.ReadDatClass());
                File.Delete("CONFIG.DAT");
                Assert.Throws<FileNotFoundException>(() => DatClassConvert.ReadDatClass());
            }
        }

        [Fact]
        public void DatPathsAreMadeFullAgainstTheWorkingFolderAndAnEmptyOneStaysEmpty()
        {
            using (var folder = new WorkFolder())
            {
                DatClass dat = DatClassConvert.ReadDatClass();
                // GameExePath=game.sh resolves against the working folder, while the empty
                // BackgroundImagePath stays empty.
                Assert.Equal(Path.Combine(folder.Path, "game.sh"), dat.GameExeFullPath);
                Assert.Equal("", dat.BackgroundImageFullPath);
                Assert.Equal(System.Drawing.ContentAlignment.MiddleRight, dat.LabelTextAlign);
            }
        }

        [Fact]
        public void OlderWindowConfigIsWrittenAndReadInTheSameIniLayout()
        {
            using (new WorkFolder())
            {
                // Unlike EditorFile, this reader refuses a missing file.
                Assert.Throws<FileNotFoundException>(() => ShootingConfigReader.ReadFrom("CONFIG.INI"));
                ShootingConfig config = new ShootingConfig();
                config.Keys[0] = 75;
                config.Arrows[3] = 68;
                config.Pads[9] = 3;
                config.FullScreen = false;
                config.SkipFrame = 2;
                config.SEVolume = 10;
                ShootingConfigWriter.WriteTo(config, "CONFIG.INI");

                // IniClassConvert reads back the same values that ShootingConfigWriter wrote, so
                // both use the same sections and key names.
                IniClass ini = IniClassConvert.ReadIniClass();
                Assert.Equal(new object[] { 75, 68, 3, false, 2, 10 },
                    new object[] { ini.Keys[0], ini.Arrows[3], ini.Pads[9], ini.FullScreen, ini.SkipFrame, ini.SeVolume });
                // Reading back through ShootingConfigReader returns the edited keys, arrows and
                // flags unchanged.
                ShootingConfig back = ShootingConfigReader.ReadFrom("CONFIG.INI");
                Assert.Equal(config.Keys, back.Keys);
                Assert.Equal(config.Arrows, back.Arrows);
                Assert.Equal(new object[] { false, 2, 10 }, new object[] { back.FullScreen, back.SkipFrame, back.SEVolume });
            }
        }

        [Fact]
        public void OlderWindowDictionarySkipsCommentLines()
        {
            using (new WorkFolder())
            {
                // Lines starting with '#', even after leading spaces, are skipped, and the spaces
                // around '=' are trimmed from the name and the value.
                File.WriteAllText("MAP.DAT", "# 名前=値\n  # 名前=値\nBUTTON0 = ショット\n", ShiftJis);
                Assert.Equal("ショット", KeyNameMapReader.ReadFrom("MAP.DAT").Parse(0, "Button"));
            }
        }
    }
}
