/*
 * Builds a settings panel for screen and sound options from layout data, and keeps INI-backed
 * values in step with the controls the user edits. InitializeEditor reads sizes, visibility flags
 * and captions from the DAT data. It stacks one row per visible screen option beside a label
 * column from GetTitles, appends BGM and SE volume panels below, and then sets its own size. Each
 * control's handler writes its new value straight into the shared INI object and raises the Edited
 * flag. Volume track bars and text boxes mirror each other through handlers that tell BGM from SE
 * by control Name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using KeyConfig.IniEditor;

namespace KeyConfig.FormMainUserControl
{
    /// <summary>
    /// 設定画面のユーザーコントロール
    /// </summary>
    public class UserControlScreen : UserControlBase
    {
        #region メンバー変数

        /// <summary>
        /// INIファイルのデータ
        /// </summary>
        private IniClass iniClass;

        /// <summary>
        /// DATファイルのデータ
        /// </summary>
        private DatClass datClass;

        #endregion

        #region コントロールを格納する変数

        /// <summary>
        /// 全画面・ウィンドウ切り替えを行うコンボボックス
        /// </summary>
        private ComboBox comboBoxScreen;

        /// <summary>
        /// ウィンドウサイズを切り替えるコンボボックス
        /// </summary>
        private ComboBox comboBoxSize;

        /// <summary>
        /// 画面フィルタのチェックボックス
        /// </summary>
        private CheckBox checkBoxFilter;

        /// <summary>
        /// タイマーの同期のチェックボックス
        /// </summary>
        private CheckBox checkBoxTimer;

        /// <summary>
        /// フレームレートを切り替えるコンボボックス
        /// </summary>
        private ComboBox comboBoxFrameRate;

        /// <summary>
        /// BGM音量を格納するパネル
        /// </summary>
        private Panel panelBgm;

        /// <summary>
        /// BGM音量のラベル
        /// </summary>
        private Label labelBgm;

        /// <summary>
        /// BGM音量の最小値ラベル
        /// </summary>
        private Label labelBgmMin;

        /// <summary>
        /// パーセント表記用のBGM音量トラックバー
        /// </summary>
        private TrackBar trackBarBgm;

        /// <summary>
        /// BGM音量の最大値ラベル
        /// </summary>
        private Label labelBgmMax;

        /// <summary>
        /// 現在のBGM音量テキストボックス
        /// </summary>
        private TextBox textBgm;

        /// <summary>
        /// SE音量を格納するパネル
        /// </summary>
        private Panel panelSe;

        /// <summary>
        /// SE音量のラベル
        /// </summary>
        private Label labelSe;

        /// <summary>
        /// SE音量の最小値ラベル
        /// </summary>
        private Label labelSeMin;

        /// <summary>
        /// パーセント表記用のSE音量トラックバー
        /// </summary>
        private TrackBar trackBarSe;

        /// <summary>
        /// SE音量の最大値ラベル
        /// </summary>
        private Label labelSeMax;

        /// <summary>
        /// 現在のSE音量テキストボックス
        /// </summary>
        private TextBox textSe;

        #endregion

        #region ユーザーコントロール初期化

        /// <summary>
        /// エディタが起動されたときにユーザーコントロールの外見を初期化します
        /// </summary>
        /// <param name="aIniClass">INIファイルのデータ</param>
        /// <param name="aDatClass">DATファイルのデータ</param>
        internal void InitializeEditor(IniClass aIniClass, DatClass aDatClass)
        {
            if (aIniClass == null) throw new ArgumentNullException("iniClass");
            if (aDatClass == null) throw new ArgumentNullException("datClass");

            // Both objects are kept for the handlers and FocusTarget, which read them long after
            // this call returns, so every other member depends on InitializeEditor having run
            // first.
            iniClass = aIniClass;
            datClass = aDatClass;

            // Each lookup uses the dictionary indexer, so a key missing from the DAT layout data
            // throws here before any control is built.
            int layoutLabelHeight = datClass.LayoutLength["LayoutLabelHeight"];
            int layoutScreenLabelWidth = datClass.LayoutLength["LayoutScreenLabelWidth"];
            int layoutScreenLabelWidthMargin = datClass.LayoutLength["LayoutScreenLabelWidthMargin"];
            int layoutScreenTextWidth = datClass.LayoutLength["LayoutScreenTextWidth"];
            int layoutScreenTextMargin = datClass.LayoutLength["LayoutScreenTextMargin"];
            int layoutScreenHeight = datClass.LayoutLength["LayoutScreenHeight"];
            int layoutLabelIndent = datClass.LayoutLength["LayoutLabelIndent"];
            int layoutScreenVolumeHeightMargin = datClass.LayoutLength["LayoutScreenVolumeHeightMargin"];
            int layoutScreenVolumeHeight = datClass.LayoutLength["LayoutScreenVolumeHeight"];

            int baseHeight = 0;

            // Layout is suspended while many children are added and positioned, then resumed once
            // at the end with ResumeLayout(false) followed by a single PerformLayout.
            SuspendLayout();

            BackColor = Color.Transparent;

            // The label column and the option rows are built only when at least one of the five
            // screen options is visible; otherwise baseHeight stays 0 and the volume panels start
            // at the top.
            if (
                datClass.LayoutVisible["TextScreenVisible"] ||
                datClass.LayoutVisible["TextSizeVisible"] ||
                datClass.LayoutVisible["TextFilterVisible"] ||
                datClass.LayoutVisible["TextTimerVisible"] ||
                datClass.LayoutVisible["TextFrameRateVisible"])
            {
                // Labels come from GetTitles in the same order as the rows below, so label N lines
                // up with the control in row N. The list starts at layoutLabelHeight, leaving the
                // top band for the title label added later.
                LabelList labelList = new LabelList(GetTitles(), layoutScreenLabelWidth, layoutScreenHeight, layoutLabelIndent, datClass.LabelTextAlign)
                {
                    Top = layoutLabelHeight
                };
                Controls.Add(labelList);

                // count is the index of the next row; each visible option takes the row at count
                // and then increments it, so hidden options leave no gap.
                int count = 0;

                if (datClass.LayoutVisible["TextScreenVisible"])
                {
                    comboBoxScreen = new ComboBox
                    {
                        DropDownStyle = ComboBoxStyle.DropDownList
                    };
                    comboBoxScreen.Items.Add(datClass.LayoutText["TextScreenFull"]);
                    comboBoxScreen.Items.Add(datClass.LayoutText["TextScreenWindow"]);
                    // The control column starts right of the label column. For example, with
                    // indent 8, label width 100 and margin 8, x = 116; with label height 16, row
                    // height 24 and count 1, y = 16 + 24 = 40.
                    comboBoxScreen.Location = new Point(layoutLabelIndent + layoutScreenLabelWidth + layoutScreenLabelWidthMargin, layoutLabelHeight + layoutScreenHeight * count);
                    comboBoxScreen.Size = new Size(layoutScreenTextWidth, 20);
                    comboBoxScreen.SelectedIndexChanged += new EventHandler(comboBoxScreen_SelectedIndexChanged);
                    Controls.Add(comboBoxScreen);

                    // The handler is attached before this assignment, so it runs now, copies the
                    // value back into iniClass and sets Edited; the reset at the end of this
                    // method clears that. Index 0 means full screen and 1 means window, matching
                    // the item order above.
                    comboBoxScreen.SelectedIndex = (iniClass.FullScreen == true ? 0 : 1);

                    count++;
                }

                if (datClass.LayoutVisible["TextSizeVisible"])
                {
                    comboBoxSize = new ComboBox
                    {
                        DropDownStyle = ComboBoxStyle.DropDownList
                    };
                    comboBoxSize.Items.Add(datClass.LayoutText["TextSizeDefault"]);
                    comboBoxSize.Items.Add(datClass.LayoutText["TextSizeX1"]);
                    comboBoxSize.Items.Add(datClass.LayoutText["TextSizeX2"]);
                    comboBoxSize.Items.Add(datClass.LayoutText["TextSizeX3"]);
                    comboBoxSize.Items.Add(datClass.LayoutText["TextSizeX4"]);
                    comboBoxSize.Location = new Point(layoutLabelIndent + layoutScreenLabelWidth + layoutScreenLabelWidthMargin, layoutLabelHeight + layoutScreenHeight * count);
                    comboBoxSize.Size = new Size(layoutScreenTextWidth, 20);
                    comboBoxSize.SelectedIndexChanged += new EventHandler(comboBoxSize_SelectedIndexChanged);
                    Controls.Add(comboBoxSize);

                    // WindowSize is used directly as the item index, so it follows the order the
                    // items were added above (Default, X1, X2, X3, X4); SelectedIndex accepts only
                    // -1 through 4 here.
                    comboBoxSize.SelectedIndex = iniClass.WindowSize;

                    count++;
                }

                if (datClass.LayoutVisible["TextFilterVisible"])
                {
                    checkBoxFilter = new CheckBox
                    {
                        AutoSize = true,
                        Location = new Point(layoutLabelIndent + layoutScreenLabelWidth + layoutScreenLabelWidthMargin, layoutLabelHeight + layoutScreenHeight * count),
                        Size = new Size(layoutScreenTextWidth, 16),
                        Text = datClass.LayoutText["TextFilterCheck"],
                        UseVisualStyleBackColor = true
                    };
                    checkBoxFilter.CheckedChanged += new EventHandler(checkBoxFilter_CheckedChanged);
                    Controls.Add(checkBoxFilter);

                    // Assigning Checked raises CheckedChanged only if the state actually changes;
                    // either way Edited is reset at the end.
                    checkBoxFilter.Checked = iniClass.ScreenFilter;

                    count++;
                }

                if (datClass.LayoutVisible["TextTimerVisible"])
                {
                    checkBoxTimer = new CheckBox
                    {
                        AutoSize = true,
                        Location = new Point(layoutLabelIndent + layoutScreenLabelWidth + layoutScreenLabelWidthMargin, layoutLabelHeight + layoutScreenHeight * count),
                        Size = new Size(layoutScreenTextWidth, 16),
                        Text = datClass.LayoutText["TextTimerCheck"],
                        UseVisualStyleBackColor = true
                    };
                    checkBoxTimer.CheckedChanged += new EventHandler(checkBoxTimer_CheckedChanged);
                    Controls.Add(checkBoxTimer);

                    checkBoxTimer.Checked = iniClass.SyncTimer;

                    count++;
                }

                if (datClass.LayoutVisible["TextFrameRateVisible"])
                {
                    comboBoxFrameRate = new ComboBox
                    {
                        DropDownStyle = ComboBoxStyle.DropDownList
                    };
                    comboBoxFrameRate.Items.Add(datClass.LayoutText["TextFrameRate60"]);
                    comboBoxFrameRate.Items.Add(datClass.LayoutText["TextFrameRate30"]);
                    comboBoxFrameRate.Items.Add(datClass.LayoutText["TextFrameRate20"]);
                    comboBoxFrameRate.Items.Add(datClass.LayoutText["TextFrameRate15"]);
                    comboBoxFrameRate.Location = new Point(layoutLabelIndent + layoutScreenLabelWidth + layoutScreenLabelWidthMargin, layoutLabelHeight + layoutScreenHeight * count);
                    comboBoxFrameRate.Size = new Size(layoutScreenTextWidth, 20);
                    comboBoxFrameRate.SelectedIndexChanged += new EventHandler(comboBoxFrameRate_SelectedIndexChanged);
                    Controls.Add(comboBoxFrameRate);

                    // SkipFrame is used as an index into the four items in the order added: the
                    // 60, 30, 20 and 15 captions.
                    comboBoxFrameRate.SelectedIndex = iniClass.SkipFrame;

                    count++;
                }

                if (count > 0)
                {
                    // baseHeight becomes the top of the first volume panel. With label height 16,
                    // row height 24, three rows and a volume margin of 8, it is 16 + 72 + 8 = 96.
                    baseHeight = layoutLabelHeight + layoutScreenHeight * count + layoutScreenVolumeHeightMargin;
                }
            }

            if (datClass.LayoutVisible["TextBgmVisible"])
            {
                // The panel sits at x = indent and is as wide as the rest of the row, so its right
                // edge matches the control width set below. baseHeight then advances so the SE
                // panel stacks directly under it.
                CreateBgmVolume(layoutLabelIndent, baseHeight, layoutScreenLabelWidth + layoutScreenLabelWidthMargin + layoutScreenTextWidth + layoutScreenTextMargin, layoutScreenVolumeHeight);
                baseHeight += layoutScreenVolumeHeight;
            }

            if (datClass.LayoutVisible["TextSeVisible"])
            {
                CreateSeVolume(layoutLabelIndent, baseHeight, layoutScreenLabelWidth + layoutScreenLabelWidthMargin + layoutScreenTextWidth + layoutScreenTextMargin, layoutScreenVolumeHeight);
                baseHeight += layoutScreenVolumeHeight;
            }

            // The title label is added only when something is shown. It keeps the default location
            // (0,0) and spans the full width with one row's height, above the label column.
            if (baseHeight > 0)
            {
                Label labelTitle = new Label
                {
                    Size = new Size(layoutLabelIndent + layoutScreenLabelWidth + layoutScreenLabelWidthMargin + layoutScreenTextWidth + layoutScreenTextMargin, layoutScreenHeight),
                    Text = datClass.LayoutText["TextSystemTitle"]
                };
                Controls.Add(labelTitle);
            }

            Width = layoutLabelIndent + layoutScreenLabelWidth + layoutScreenLabelWidthMargin + layoutScreenTextWidth + layoutScreenTextMargin;
            // Height covers all shown rows and panels; it is 0 when nothing is visible.
            Height = baseHeight;

            ResumeLayout(false);
            PerformLayout();

            // Cleared last because setting the initial values above fired the change handlers,
            // which mark the control as edited even though the user has changed nothing yet.
            Edited = false;
        }

        #endregion

        #region タイトル名を配列にして渡すメソッド

        /// <summary>
        /// タイトル名を配列にして渡します
        /// </summary>
        /// <returns>5個のタイトル名</returns>
        private IEnumerable<string> GetTitles()
        {
            // Yields one title per visible option, in the same order and with the same flags
            // InitializeEditor uses to stack rows, so the label column matches the controls. When
            // none of the five are visible, it yields a single empty string instead.
            if (datClass.LayoutVisible["TextScreenVisible"]) yield return datClass.LayoutText["TextScreenTitle"];
            if (datClass.LayoutVisible["TextSizeVisible"]) yield return datClass.LayoutText["TextSizeTitle"];
            if (datClass.LayoutVisible["TextFilterVisible"]) yield return datClass.LayoutText["TextFilterTitle"];
            if (datClass.LayoutVisible["TextTimerVisible"]) yield return datClass.LayoutText["TextTimerTitle"];
            if (datClass.LayoutVisible["TextFrameRateVisible"]) yield return datClass.LayoutText["TextFrameRateTitle"];
            if (
                datClass.LayoutVisible["TextScreenVisible"] == false &&
                datClass.LayoutVisible["TextSizeVisible"] == false &&
                datClass.LayoutVisible["TextFilterVisible"] == false &&
                datClass.LayoutVisible["TextTimerVisible"] == false &&
                datClass.LayoutVisible["TextFrameRateVisible"] == false) yield return "";
        }

        #endregion

        #region 全画面・ウィンドウ選択

        /// <summary>
        /// 全画面・ウィンドウ選択で選択したインデックス番号を格納し、編集してあることを控えます
        /// </summary>
        /// <param name="sender">コンボボックス</param>
        /// <param name="e">クリックイベント</param>
        private void comboBoxScreen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The two branches mirror the item order set in InitializeEditor. Any other index,
            // such as -1, leaves FullScreen unchanged but still marks the control as edited.
            if (comboBoxScreen.SelectedIndex == 0) { iniClass.FullScreen = true; }
            else if (comboBoxScreen.SelectedIndex == 1) { iniClass.FullScreen = false; }
            Edited = true;
        }

        #endregion

        #region ウィンドウサイズ

        /// <summary>
        /// ウィンドウサイズで選択したインデックス番号を格納し、編集してあることを控えます
        /// </summary>
        /// <param name="sender">コンボボックス</param>
        /// <param name="e">クリックイベント</param>
        private void comboBoxSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index is stored as is, so the INI value keeps the same index order as
            // the combo box items.
            iniClass.WindowSize = comboBoxSize.SelectedIndex;
            Edited = true;
        }

        #endregion

        #region フィルタ

        /// <summary>
        /// フィルタがチェック状態なら規定のフィルタを適用するかどうかを格納し、編集してあることを控えます
        /// </summary>
        /// <param name="sender">チェックボックス</param>
        /// <param name="e">クリックイベント</param>
        private void checkBoxFilter_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox state is copied directly, so the INI value always follows what is
            // shown.
            iniClass.ScreenFilter = checkBoxFilter.Checked;
            Edited = true;
        }

        #endregion

        #region タイマーの同期

        /// <summary>
        /// タイマーの同期がチェック状態なら同期を行うかどうかを格納し、編集してあることを控えます
        /// </summary>
        /// <param name="sender">チェックボックス</param>
        /// <param name="e">クリックイベント</param>
        private void checkBoxTimer_CheckedChanged(object sender, EventArgs e)
        {
            iniClass.SyncTimer = checkBoxTimer.Checked;
            Edited = true;
        }

        #endregion

        #region フレームレート

        /// <summary>
        /// フレームレートで選択したインデックス番号を格納し、編集してあることを控えます
        /// </summary>
        /// <param name="sender">コンボボックス</param>
        /// <param name="e">クリックイベント</param>
        private void comboBoxFrameRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the item index rather than a rate, matching how InitializeEditor reads
            // SkipFrame back as SelectedIndex.
            iniClass.SkipFrame = comboBoxFrameRate.SelectedIndex;
            Edited = true;
        }

        #endregion

        #region BGM音量

        /// <summary>
        /// BGM音量を作成します
        /// </summary>
        /// <param name="aLeft">位置</param>
        /// <param name="aTop">位置</param>
        /// <param name="aWidth">幅</param>
        /// <param name="aHeight">高さ</param>
        private void CreateBgmVolume(int aLeft, int aTop, int aWidth, int aHeight)
        {
            // Builds a self-contained panel: a caption, a min marker, a 0–100 track bar, a max
            // marker and a numeric text box. All positions are relative to the panel, which is
            // then placed at (aLeft, aTop).
            this.panelBgm = new Panel();
            this.labelBgm = new Label();
            this.labelBgmMin = new Label();
            this.trackBarBgm = new TrackBar();
            this.labelBgmMax = new Label();
            this.textBgm = new TextBox();

            this.panelBgm.SuspendLayout();
            // BeginInit and EndInit bracket the track bar's property setup so its range and value
            // are applied together once EndInit runs.
            this.trackBarBgm.BeginInit();

            this.labelBgm.Location = new Point(0, 0);
            this.labelBgm.Size = new Size(128, 16);
            this.labelBgm.Text = datClass.LayoutText["TextBgmVolumeTitle"];

            this.labelBgmMin.BorderStyle = BorderStyle.FixedSingle;
            this.labelBgmMin.Location = new Point(8, 24);
            this.labelBgmMin.Size = new Size(24, 24);
            this.labelBgmMin.Text = "";
            this.labelBgmMin.TextAlign = ContentAlignment.MiddleCenter;

            // The bar starts after the 24-wide min marker at x=8 and ends where the max marker
            // begins. With aWidth 300, it spans 32 to 244, the max marker 244 to 268, and the text
            // box 274 to 300.
            trackBarBgm.Location = new Point(32, 16);
            trackBarBgm.Maximum = 100;
            trackBarBgm.Size = new Size(aWidth - 88, 45);
            // trackBar_Scroll uses this Name to tell the BGM bar from the SE bar, so it must stay
            // in step with the string compared there.
            trackBarBgm.Name = "trackBarBgm";
            trackBarBgm.TickFrequency = 10;
            trackBarBgm.TickStyle = TickStyle.TopLeft;
            // Minimum keeps its default of 0 and Maximum is 100, so the bar's range matches the
            // 0–100 clamp in textBox_TextChanged.
            trackBarBgm.Value = iniClass.BgmVolume;
            trackBarBgm.Scroll += (sender, e) => trackBar_Scroll(sender, e);

            labelBgmMax.BorderStyle = BorderStyle.FixedSingle;
            labelBgmMax.Location = new Point(aWidth - 56, 24);
            labelBgmMax.Size = new Size(24, 24);
            labelBgmMax.Text = "♪";
            labelBgmMax.TextAlign = ContentAlignment.MiddleCenter;

            this.textBgm.ImeMode = ImeMode.Disable;
            this.textBgm.Location = new Point(aWidth - 24 - 2, 27);
            this.textBgm.Size = new Size(26, 19);
            // textBox_TextChanged compares this Name to choose BGM; any other name is treated as
            // SE.
            this.textBgm.Name = "textBgmVolume";
            // Set before TextChanged is attached, so filling in the starting value does not run
            // the handler or set Edited.
            this.textBgm.Text = iniClass.BgmVolume.ToString();
            this.textBgm.TextChanged += new EventHandler(textBox_TextChanged);
            // KeyDown filters typed keys before they reach the text; TextChanged then validates
            // whatever text results.
            this.textBgm.KeyDown += (sender, e) => textBox_KeyDown(sender, e);

            this.panelBgm.Controls.Add(this.labelBgm);
            this.panelBgm.Controls.Add(this.labelBgmMin);
            this.panelBgm.Controls.Add(this.trackBarBgm);
            this.panelBgm.Controls.Add(this.labelBgmMax);
            this.panelBgm.Controls.Add(this.textBgm);
            this.panelBgm.Location = new Point(aLeft, aTop);
            this.panelBgm.Size = new Size(aWidth, aHeight);
            this.Controls.Add(this.panelBgm);

            this.trackBarBgm.EndInit();
            this.panelBgm.ResumeLayout(false);
            this.panelBgm.PerformLayout();
        }

        #endregion

        #region SE音量

        /// <summary>
        /// SE音量を作成します
        /// </summary>
        /// <param name="aLeft">位置</param>
        /// <param name="aTop">位置</param>
        /// <param name="aWidth">幅</param>
        /// <param name="aHeight">高さ</param>
        private void CreateSeVolume(int aLeft, int aTop, int aWidth, int aHeight)
        {
            // Same structure and geometry as the BGM panel, bound to SeVolume and named for the SE
            // branches of the shared handlers.
            this.panelSe = new Panel();
            this.labelSe = new Label();
            this.labelSeMin = new Label();
            this.trackBarSe = new TrackBar();
            this.labelSeMax = new Label();
            this.textSe = new TextBox();

            this.panelSe.SuspendLayout();
            this.trackBarSe.BeginInit();

            this.labelSe.Location = new Point(0, 0);
            this.labelSe.Size = new Size(128, 16);
            this.labelSe.Text = datClass.LayoutText["TextSeVolumeTitle"];

            this.labelSeMin.BorderStyle = BorderStyle.FixedSingle;
            this.labelSeMin.Location = new Point(8, 24);
            this.labelSeMin.Size = new Size(24, 24);
            this.labelSeMin.Text = "";
            this.labelSeMin.TextAlign = ContentAlignment.MiddleCenter;

            trackBarSe.Location = new Point(32, 16);
            trackBarSe.Maximum = 100;
            trackBarSe.Size = new Size(aWidth - 88, 45);
            // Must match the "trackBarSe" string checked in trackBar_Scroll.
            trackBarSe.Name = "trackBarSe";
            trackBarSe.TickFrequency = 10;
            trackBarSe.TickStyle = TickStyle.TopLeft;
            trackBarSe.Value = iniClass.SeVolume;
            trackBarSe.Scroll += (sender, e) => trackBar_Scroll(sender, e);

            labelSeMax.BorderStyle = BorderStyle.FixedSingle;
            labelSeMax.Location = new Point(aWidth - 56, 24);
            labelSeMax.Size = new Size(24, 24);
            labelSeMax.Text = "♪";
            labelSeMax.TextAlign = ContentAlignment.MiddleCenter;

            this.textSe.ImeMode = ImeMode.Disable;
            this.textSe.Location = new Point(aWidth - 24 - 2, 27);
            this.textSe.Size = new Size(26, 19);
            // Any name other than "textBgmVolume" sends textBox_TextChanged to the SE branch.
            this.textSe.Name = "textSeVolume";
            // Filled in before the TextChanged handler is attached, so the initial value does not
            // mark the control as edited.
            this.textSe.Text = iniClass.SeVolume.ToString();
            this.textSe.TextChanged += new EventHandler(textBox_TextChanged);
            this.textSe.KeyDown += (sender, e) => textBox_KeyDown(sender, e);

            this.panelSe.Controls.Add(this.labelSe);
            this.panelSe.Controls.Add(this.labelSeMin);
            this.panelSe.Controls.Add(this.trackBarSe);
            this.panelSe.Controls.Add(this.labelSeMax);
            this.panelSe.Controls.Add(this.textSe);
            this.panelSe.Location = new Point(aLeft, aTop);
            this.panelSe.Size = new Size(aWidth, aHeight);
            this.Controls.Add(this.panelSe);

            this.trackBarSe.EndInit();

            this.panelSe.ResumeLayout(false);
            this.panelSe.PerformLayout();
        }

        #endregion

        #region トラックバー

        /// <summary>
        /// トラックバーを動かしたとき数値をINIファイルに格納し、編集してあることを控えます
        /// </summary>
        /// <param name="sender">トラックバー</param>
        /// <param name="e">クリックイベント</param>
        private void trackBar_Scroll(object sender, EventArgs e)
        {
            // One handler serves both bars, and the branch is chosen by the Name given in
            // CreateBgmVolume or CreateSeVolume. A bar with neither name updates nothing but still
            // sets Edited.
            TrackBar trackBar = sender as TrackBar;

            if (trackBar.Name == "trackBarBgm")
            {
                // Changing the text raises textBox_TextChanged, which parses the same number and
                // writes it again to the bar and the INI value, so the two stay equal.
                textBgm.Text = trackBarBgm.Value.ToString();
                iniClass.BgmVolume = trackBarBgm.Value;
            }
            else if (trackBar.Name == "trackBarSe")
            {
                textSe.Text = trackBarSe.Value.ToString();
                iniClass.SeVolume = trackBarSe.Value;
            }

            Edited = true;
        }

        #endregion

        #region テキストボックス

        /// <summary>
        /// テキストボックスに文字を入れると数値を格納し、編集してあることを控えます
        /// </summary>
        /// <param name="sender">テキストボックス</param>
        /// <param name="e">クリックイベント</param>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Shared by both volume text boxes. Input is parsed, clamped to 0–100 and written back
            // to the box, the matching track bar and the INI value.
            TextBox textBox = sender as TextBox;
            try
            {
                // Convert.ToInt32 throws FormatException for empty or non-numeric text and
                // OverflowException for values beyond Int32, so both go to the catch block.
                int Volume = Convert.ToInt32(textBox.Text);

                // 数字が0～100に収まっていなければ0または100に変更
                if (Volume < 0) Volume = 0;
                else if (Volume > 100) Volume = 100;

                // If clamping changed the string, for example "150" becoming "100", this
                // assignment raises TextChanged again; the nested run finds 100 in range and
                // stores it.
                textBox.Text = Volume.ToString();
                if (textBox.Name == "textBgmVolume")
                {
                    trackBarBgm.Value = Volume;
                    iniClass.BgmVolume = Volume;
                }
                else
                {
                    trackBarSe.Value = Volume;
                    iniClass.SeVolume = Volume;
                }

                Edited = true;
            }
            catch
            {
                // Recovery differs by content. Empty text becomes "0" and zeroes the bar and INI
                // value, while any other unparsable text, such as an oversized number from a
                // paste, is replaced by the bar's current value, which is left unchanged.
                if (textBox.Name == "textBgmVolume")
                {
                    // 数字に正しく変更できなかったときは0にするか、そのままにする
                    if (textBox.Text == "")
                    {
                        // Assigning "0" raises TextChanged again, which parses it cleanly, stores
                        // 0 and sets Edited.
                        textBox.Text = "0";
                        trackBarBgm.Value = 0;
                        iniClass.BgmVolume = 0;
                    }
                    else
                    {
                        // Restores the last good value shown on the bar; this reassignment raises
                        // TextChanged, which parses it and sets Edited.
                        textBox.Text = trackBarBgm.Value.ToString();
                    }
                }
                else
                {
                    if (textBox.Text == "")
                    {
                        textBox.Text = "0";
                        trackBarSe.Value = 0;
                        iniClass.SeVolume = 0;
                    }
                    else
                    {
                        textBox.Text = trackBarSe.Value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 半角数字以外はキーが効かないようにします
        /// </summary>
        /// <param name="sender">テキストボックス</param>
        /// <param name="e">キーイベント</param>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Letters A–Z and every key code from OemSemicolon upward, such as the punctuation
            // keys, are suppressed. Digit keys D0–D9, NumPad0–NumPad9, Backspace, Delete and the
            // arrow keys have codes outside these ranges and pass through. Pasted text bypasses
            // this check and is handled in TextChanged.
            if (Keys.A <= e.KeyCode && e.KeyCode <= Keys.Z)
            {
                e.SuppressKeyPress = true;
            }
            else if (Keys.OemSemicolon <= e.KeyCode)
            {
                e.SuppressKeyPress = true;
            }
        }

        #endregion
        #region フォーカスさせられるコントロールの取得

        /// <summary>
        /// フォーカスさせられるコントロールを取得します
        /// </summary>
        internal Control FocusTarget
        {
            get
            {
                // Returns the first visible control in the same top-to-bottom order
                // InitializeEditor builds them, from the screen options down to the BGM and SE
                // bars. It returns null when none is visible, and it needs datClass, so it is read
                // only after InitializeEditor.
                if (datClass.LayoutVisible["TextScreenVisible"]) return comboBoxScreen;
                else if (datClass.LayoutVisible["TextSizeVisible"]) return comboBoxSize;
                else if (datClass.LayoutVisible["TextFilterVisible"]) return checkBoxFilter;
                else if (datClass.LayoutVisible["TextTimerVisible"]) return checkBoxTimer;
                else if (datClass.LayoutVisible["TextFrameRateVisible"]) return comboBoxFrameRate;
                else if (datClass.LayoutVisible["TextBgmVisible"]) return trackBarBgm;
                else if (datClass.LayoutVisible["TextSeVisible"]) return trackBarSe;

                return null;
            }
        }
        #endregion
    }
}
