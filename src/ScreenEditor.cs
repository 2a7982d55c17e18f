/*
 * Edits the screen mode, screen filter, timer sync, frame rate and BGM and SE volumes held in a
 * ShootingConfig. InitializeEditor loads the config into the controls and shows or hides each
 * setting group by the name map. After that, every change handler writes straight into that same
 * config object and sets Edited. Each volume appears as both a track bar and a text box, and the
 * scroll and text handlers keep the two in step within 0 to 100.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using KeyConfig.Config;
using KeyConfig.Map;

namespace KeyConfig
{
	internal class ScreenEditor : EditorBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton rdbFullScreen;
		private System.Windows.Forms.RadioButton rdbWindow;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RadioButton rdbNoSync;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton rdbSync;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.RadioButton rdbFrame30;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton rdbFrame60;
		private System.Windows.Forms.RadioButton rdbFrame15;
		private System.Windows.Forms.RadioButton rdbFrame20;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.TrackBar trkBgmVolume;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.TrackBar trkSEVolume;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBgmVolume;
		private System.Windows.Forms.TextBox textSEVolume;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.RadioButton rdbNoScFilter;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.RadioButton rdbScFilter;
		/// <summary>
		/// Set by InitializeEditor and null until then; the change handlers dereference it, so
		/// InitializeEditor must run before the user can touch the controls.
		/// </summary>
		private ShootingConfig config;

		#region 諸設定

		/// <summary>
		/// Designer texts are replaced by strings looked up in SystemDic under fixed keys.
		/// </summary>
		internal ScreenEditor()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			label1.Text = SystemDic.GetDic("TextScreenTitle");
			rdbFullScreen.Text = SystemDic.GetDic("TextScreenFull");
			rdbWindow.Text = SystemDic.GetDic("TextScreenWindow");
			label9.Text = SystemDic.GetDic("TextFilterTitle");
			rdbScFilter.Text = SystemDic.GetDic("TextFilterOn");
			rdbNoScFilter.Text = SystemDic.GetDic("TextFilterOff");
			label2.Text = SystemDic.GetDic("TextTimerTitle");
			rdbSync.Text = SystemDic.GetDic("TextTimerOn");
			rdbNoSync.Text = SystemDic.GetDic("TextTimerOff");
			label3.Text = SystemDic.GetDic("TextFrameRateTitle");
			rdbFrame60.Text = SystemDic.GetDic("TextFrameRate60");
			rdbFrame30.Text = SystemDic.GetDic("TextFrameRate30");
			rdbFrame20.Text = SystemDic.GetDic("TextFrameRate20");
			rdbFrame15.Text = SystemDic.GetDic("TextFrameRate15");
			label4.Text = SystemDic.GetDic("TextBGMVolumeText");
			label11.Text = SystemDic.GetDic("TextSEVolumeText");
		}

		internal void InitializeEditor(ShootingConfig config, KeyNameMap nameMap)
		{
			//データ読み込み
			this.BackColor = Color.Transparent;
			this.config = config;
			if (config.FullScreen) rdbFullScreen.Checked = true;
			else rdbWindow.Checked = true;
			if (config.ScreenFilter) rdbScFilter.Checked = true;
			else rdbNoScFilter.Checked = true;
			if (config.SyncTimer) rdbSync.Checked = true;
			else rdbNoSync.Checked = true;
			// The buttons follow 60 / (SkipFrame + 1), so 2 gives 60 / 3 = 20 FPS; any value
			// outside 0 to 3 leaves every frame button unchecked.
			switch (config.SkipFrame)
			{
				case 0:
					rdbFrame60.Checked = true;
					break;
				case 1:
					rdbFrame30.Checked = true;
					break;
				case 2:
					rdbFrame20.Checked = true;
					break;
				case 3:
					rdbFrame15.Checked = true;
					break;
			}
			// A volume outside the track bar's 0 to 100 range makes this assignment throw; setting
			// the text box afterwards fires textBox_TextChanged, which sets Edited.
			trkBgmVolume.Value = config.BgmVolume;
			textBgmVolume.Text = config.BgmVolume.ToString();
			trkSEVolume.Value = config.SEVolume;
			textSEVolume.Text = config.SEVolume.ToString();

			//エディタの有効・無効
			panel1.Enabled = nameMap.ParseVisible(0, "SCREEN");
			panel1.Visible = nameMap.ParseVisible(0, "SCREEN");
			panel6.Enabled = nameMap.ParseVisible(0, "FILTER");
			panel6.Visible = nameMap.ParseVisible(0, "FILTER");
			panel2.Enabled = nameMap.ParseVisible(0, "TIMER");
			panel2.Visible = nameMap.ParseVisible(0, "TIMER");
			panel3.Enabled = nameMap.ParseVisible(0, "SKIP");
			panel3.Visible = nameMap.ParseVisible(0, "SKIP");
			panel4.Enabled = nameMap.ParseVisible(0, "BGM");
			panel4.Visible = nameMap.ParseVisible(0, "BGM");
			panel5.Enabled = nameMap.ParseVisible(0, "SE");
			panel5.Visible = nameMap.ParseVisible(0, "SE");

			// Loading fires the CheckedChanged and TextChanged handlers, which set Edited;
			// clearing it last makes a freshly loaded editor report no change.
			Edited = false;		//充分な初期化がなされていない場合は変更後の処理をしないように
		}
		
		private void rdbFullScreen_CheckedChanged(object sender, EventArgs e)
		{
			config.FullScreen = true;
			Edited = true;
		}

		private void rdbWindow_CheckedChanged(object sender, EventArgs e)
		{
			config.FullScreen = false;
			Edited = true;
		}

		private void rdbSync_CheckedChanged(object sender, EventArgs e)
		{
			config.SyncTimer = true;
			Edited = true;
		}

		private void rdbNoSync_CheckedChanged(object sender, EventArgs e)
		{
			config.SyncTimer = false;
			Edited = true;
		}

		private void rdbScFilter_CheckedChanged(object sender, EventArgs e)
		{
			config.ScreenFilter = true;
			Edited = true;
		}

		private void rdbNoScFilter_CheckedChanged(object sender, EventArgs e)
		{
			config.ScreenFilter = false;
			Edited = true;
		}

		private void rdbFrame60_CheckedChanged(object sender, EventArgs e)
		{
			config.SkipFrame = 0;
			Edited = true;
		}

		private void rdbFrame30_CheckedChanged(object sender, EventArgs e)
		{
			config.SkipFrame = 1;
			Edited = true;
		}

		private void rdbFrame20_CheckedChanged(object sender, EventArgs e)
		{
			config.SkipFrame = 2;
			Edited = true;
		}

		private void rdbFrame15_CheckedChanged(object sender, EventArgs e)
		{
			config.SkipFrame = 3;
			Edited = true;
		}

		internal Control FocusTarget
		{
			get { return rdbFullScreen; }
		}
		#endregion

		#region TrackBar Value Changed

		/// <summary>
		/// Scroll fires only when the user moves the bar, not when Value is set in code; writing
		/// the text box also runs textBox_TextChanged, which stores the same value again.
		/// </summary>
		private void trkBgmVolume_Scroll(object sender, EventArgs e)
		{
			textBgmVolume.Text = trkBgmVolume.Value.ToString();
			config.BgmVolume = trkBgmVolume.Value;
			Edited = true;
		}

		private void trkSEVolume_Scroll(object sender, EventArgs e)
		{
			textSEVolume.Text = trkSEVolume.Value.ToString();
			config.SEVolume = trkSEVolume.Value;
			Edited = true;
		}

		/// <summary>
		/// Blocks the letters A to Z and every key code from OemSemicolon upward, which covers the
		/// OEM punctuation keys; digits, number pad and editing keys pass. Text that arrives
		/// another way is still parsed in textBox_TextChanged.
		/// </summary>
		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (Keys.A <= e.KeyCode && e.KeyCode <= Keys.Z)
			{
				e.SuppressKeyPress = true;
				return;
			}
			if (Keys.OemSemicolon <= e.KeyCode)
			{
				e.SuppressKeyPress = true;
				return;
			}
		}

		/// <summary>
		/// Shared by both volume boxes and told apart by control name: any box not named
		/// textBgmVolume is handled as SE. A number is clamped to 0 to 100 and pushed to the track
		/// bar and config. Text that does not parse, such as an empty box after every digit is
		/// deleted, throws, and the box reverts to the track bar's value without setting Edited.
		/// </summary>
		private void textBox_TextChanged(object sender, EventArgs e)
		{
			TextBox t = sender as TextBox;

			try
			{
				int i = Convert.ToInt32(t.Text);
				if (i < 0) i = 0;
				else if (100 < i) i = 100;
				// Writes the normalized text back, e.g. 150 becomes 100 and 007 becomes 7; this
				// re-enters the handler with a value already in range.
				t.Text = i.ToString();
				if (t.Name.Equals("textBgmVolume"))
				{
					trkBgmVolume.Value = i;
					config.BgmVolume = i;
				}
				else
				{
					trkSEVolume.Value = i;
					config.SEVolume = i;
				}

				Edited = true;
			}
			catch
			{
				if (t.Name.Equals("textBgmVolume"))
				{
					t.Text = trkBgmVolume.Value.ToString();
				}
				else
				{
					t.Text = trkSEVolume.Value.ToString();
				}
			}
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.rdbFullScreen = new System.Windows.Forms.RadioButton();
			this.rdbWindow = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rdbNoSync = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.rdbSync = new System.Windows.Forms.RadioButton();
			this.panel3 = new System.Windows.Forms.Panel();
			this.rdbFrame15 = new System.Windows.Forms.RadioButton();
			this.rdbFrame20 = new System.Windows.Forms.RadioButton();
			this.rdbFrame30 = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.rdbFrame60 = new System.Windows.Forms.RadioButton();
			this.panel4 = new System.Windows.Forms.Panel();
			this.textBgmVolume = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.trkBgmVolume = new System.Windows.Forms.TrackBar();
			this.label4 = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.textSEVolume = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.trkSEVolume = new System.Windows.Forms.TrackBar();
			this.label11 = new System.Windows.Forms.Label();
			this.panel6 = new System.Windows.Forms.Panel();
			this.rdbNoScFilter = new System.Windows.Forms.RadioButton();
			this.label9 = new System.Windows.Forms.Label();
			this.rdbScFilter = new System.Windows.Forms.RadioButton();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trkBgmVolume)).BeginInit();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trkSEVolume)).BeginInit();
			this.panel6.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "画面セッティング";
			// 
			// rdbFullScreen
			// 
			this.rdbFullScreen.Location = new System.Drawing.Point(0, 24);
			this.rdbFullScreen.Name = "rdbFullScreen";
			this.rdbFullScreen.Size = new System.Drawing.Size(128, 16);
			this.rdbFullScreen.TabIndex = 1;
			this.rdbFullScreen.TabStop = true;
			this.rdbFullScreen.Text = "フルスクリーン (推奨)";
			this.rdbFullScreen.UseVisualStyleBackColor = true;
			this.rdbFullScreen.CheckedChanged += new System.EventHandler(this.rdbFullScreen_CheckedChanged);
			// 
			// rdbWindow
			// 
			this.rdbWindow.Location = new System.Drawing.Point(0, 48);
			this.rdbWindow.Name = "rdbWindow";
			this.rdbWindow.Size = new System.Drawing.Size(128, 16);
			this.rdbWindow.TabIndex = 2;
			this.rdbWindow.TabStop = true;
			this.rdbWindow.Text = "ウィンドウ";
			this.rdbWindow.UseVisualStyleBackColor = true;
			this.rdbWindow.CheckedChanged += new System.EventHandler(this.rdbWindow_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rdbWindow);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.rdbFullScreen);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(128, 64);
			this.panel1.TabIndex = 3;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.rdbNoSync);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.rdbSync);
			this.panel2.Location = new System.Drawing.Point(0, 80);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(128, 44);
			this.panel2.TabIndex = 4;
			// 
			// rdbNoSync
			// 
			this.rdbNoSync.Location = new System.Drawing.Point(64, 24);
			this.rdbNoSync.Name = "rdbNoSync";
			this.rdbNoSync.Size = new System.Drawing.Size(56, 16);
			this.rdbNoSync.TabIndex = 2;
			this.rdbNoSync.TabStop = true;
			this.rdbNoSync.Text = "OFF";
			this.rdbNoSync.UseVisualStyleBackColor = true;
			this.rdbNoSync.CheckedChanged += new System.EventHandler(this.rdbNoSync_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "タイマー同期";
			// 
			// rdbSync
			// 
			this.rdbSync.Location = new System.Drawing.Point(0, 24);
			this.rdbSync.Name = "rdbSync";
			this.rdbSync.Size = new System.Drawing.Size(56, 16);
			this.rdbSync.TabIndex = 1;
			this.rdbSync.TabStop = true;
			this.rdbSync.Text = "ON";
			this.rdbSync.UseVisualStyleBackColor = true;
			this.rdbSync.CheckedChanged += new System.EventHandler(this.rdbSync_CheckedChanged);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.rdbFrame15);
			this.panel3.Controls.Add(this.rdbFrame20);
			this.panel3.Controls.Add(this.rdbFrame30);
			this.panel3.Controls.Add(this.label3);
			this.panel3.Controls.Add(this.rdbFrame60);
			this.panel3.Location = new System.Drawing.Point(0, 140);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(264, 40);
			this.panel3.TabIndex = 5;
			// 
			// rdbFrame15
			// 
			this.rdbFrame15.AutoSize = true;
			this.rdbFrame15.Location = new System.Drawing.Point(192, 24);
			this.rdbFrame15.Name = "rdbFrame15";
			this.rdbFrame15.Size = new System.Drawing.Size(56, 16);
			this.rdbFrame15.TabIndex = 4;
			this.rdbFrame15.TabStop = true;
			this.rdbFrame15.Text = "15FPS";
			this.rdbFrame15.UseVisualStyleBackColor = true;
			this.rdbFrame15.CheckedChanged += new System.EventHandler(this.rdbFrame15_CheckedChanged);
			// 
			// rdbFrame20
			// 
			this.rdbFrame20.AutoSize = true;
			this.rdbFrame20.Location = new System.Drawing.Point(128, 24);
			this.rdbFrame20.Name = "rdbFrame20";
			this.rdbFrame20.Size = new System.Drawing.Size(56, 16);
			this.rdbFrame20.TabIndex = 3;
			this.rdbFrame20.TabStop = true;
			this.rdbFrame20.Text = "20FPS";
			this.rdbFrame20.UseVisualStyleBackColor = true;
			this.rdbFrame20.CheckedChanged += new System.EventHandler(this.rdbFrame20_CheckedChanged);
			// 
			// rdbFrame30
			// 
			this.rdbFrame30.AutoSize = true;
			this.rdbFrame30.Location = new System.Drawing.Point(64, 24);
			this.rdbFrame30.Name = "rdbFrame30";
			this.rdbFrame30.Size = new System.Drawing.Size(56, 16);
			this.rdbFrame30.TabIndex = 2;
			this.rdbFrame30.TabStop = true;
			this.rdbFrame30.Text = "30FPS";
			this.rdbFrame30.UseVisualStyleBackColor = true;
			this.rdbFrame30.CheckedChanged += new System.EventHandler(this.rdbFrame30_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(0, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(128, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "フレーム数";
			// 
			// rdbFrame60
			// 
			this.rdbFrame60.AutoSize = true;
			this.rdbFrame60.Location = new System.Drawing.Point(0, 24);
			this.rdbFrame60.Name = "rdbFrame60";
			this.rdbFrame60.Size = new System.Drawing.Size(56, 16);
			this.rdbFrame60.TabIndex = 1;
			this.rdbFrame60.TabStop = true;
			this.rdbFrame60.Text = "60FPS";
			this.rdbFrame60.UseVisualStyleBackColor = true;
			this.rdbFrame60.CheckedChanged += new System.EventHandler(this.rdbFrame60_CheckedChanged);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.textBgmVolume);
			this.panel4.Controls.Add(this.label7);
			this.panel4.Controls.Add(this.label8);
			this.panel4.Controls.Add(this.trkBgmVolume);
			this.panel4.Controls.Add(this.label4);
			this.panel4.Location = new System.Drawing.Point(0, 212);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(284, 56);
			this.panel4.TabIndex = 6;
			// 
			// textBgmVolume
			// 
			this.textBgmVolume.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBgmVolume.Location = new System.Drawing.Point(246, 27);
			this.textBgmVolume.Name = "textBgmVolume";
			this.textBgmVolume.Size = new System.Drawing.Size(26, 19);
			this.textBgmVolume.TabIndex = 8;
			this.textBgmVolume.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBgmVolume.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			// 
			// label7
			// 
			this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label7.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label7.Location = new System.Drawing.Point(8, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(24, 24);
			this.label7.TabIndex = 7;
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label8
			// 
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Location = new System.Drawing.Point(216, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(24, 24);
			this.label8.TabIndex = 4;
			this.label8.Text = "♪";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// trkBgmVolume
			// 
			this.trkBgmVolume.Location = new System.Drawing.Point(32, 16);
			this.trkBgmVolume.Maximum = 100;
			this.trkBgmVolume.Name = "trkBgmVolume";
			this.trkBgmVolume.Size = new System.Drawing.Size(184, 45);
			this.trkBgmVolume.TabIndex = 1;
			this.trkBgmVolume.TickFrequency = 10;
			this.trkBgmVolume.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.trkBgmVolume.Value = 50;
			this.trkBgmVolume.Scroll += new System.EventHandler(this.trkBgmVolume_Scroll);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(0, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(128, 16);
			this.label4.TabIndex = 0;
			this.label4.Text = "ボリューム (BGM)";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.textSEVolume);
			this.panel5.Controls.Add(this.label6);
			this.panel5.Controls.Add(this.label5);
			this.panel5.Controls.Add(this.trkSEVolume);
			this.panel5.Controls.Add(this.label11);
			this.panel5.Location = new System.Drawing.Point(0, 268);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(284, 56);
			this.panel5.TabIndex = 7;
			// 
			// textSEVolume
			// 
			this.textSEVolume.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textSEVolume.Location = new System.Drawing.Point(246, 27);
			this.textSEVolume.Name = "textSEVolume";
			this.textSEVolume.Size = new System.Drawing.Size(26, 19);
			this.textSEVolume.TabIndex = 7;
			this.textSEVolume.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textSEVolume.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			// 
			// label6
			// 
			this.label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label6.Location = new System.Drawing.Point(8, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(24, 24);
			this.label6.TabIndex = 6;
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label5.Location = new System.Drawing.Point(216, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(24, 24);
			this.label5.TabIndex = 5;
			this.label5.Text = "♪";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// trkSEVolume
			// 
			this.trkSEVolume.Location = new System.Drawing.Point(32, 16);
			this.trkSEVolume.Maximum = 100;
			this.trkSEVolume.Name = "trkSEVolume";
			this.trkSEVolume.Size = new System.Drawing.Size(184, 45);
			this.trkSEVolume.TabIndex = 1;
			this.trkSEVolume.TickFrequency = 10;
			this.trkSEVolume.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.trkSEVolume.Value = 50;
			this.trkSEVolume.Scroll += new System.EventHandler(this.trkSEVolume_Scroll);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(0, 0);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(128, 16);
			this.label11.TabIndex = 0;
			this.label11.Text = "ボリューム (SE)";
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.rdbNoScFilter);
			this.panel6.Controls.Add(this.label9);
			this.panel6.Controls.Add(this.rdbScFilter);
			this.panel6.Location = new System.Drawing.Point(136, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(128, 64);
			this.panel6.TabIndex = 8;
			// 
			// rdbNoScFilter
			// 
			this.rdbNoScFilter.Location = new System.Drawing.Point(0, 48);
			this.rdbNoScFilter.Name = "rdbNoScFilter";
			this.rdbNoScFilter.Size = new System.Drawing.Size(56, 16);
			this.rdbNoScFilter.TabIndex = 2;
			this.rdbNoScFilter.TabStop = true;
			this.rdbNoScFilter.Text = "OFF";
			this.rdbNoScFilter.UseVisualStyleBackColor = true;
			this.rdbNoScFilter.CheckedChanged += new System.EventHandler(this.rdbNoScFilter_CheckedChanged);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(0, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(128, 16);
			this.label9.TabIndex = 0;
			this.label9.Text = "画面フィルタ";
			// 
			// rdbScFilter
			// 
			this.rdbScFilter.Location = new System.Drawing.Point(0, 24);
			this.rdbScFilter.Name = "rdbScFilter";
			this.rdbScFilter.Size = new System.Drawing.Size(56, 16);
			this.rdbScFilter.TabIndex = 1;
			this.rdbScFilter.TabStop = true;
			this.rdbScFilter.Text = "ON";
			this.rdbScFilter.UseVisualStyleBackColor = true;
			this.rdbScFilter.CheckedChanged += new System.EventHandler(this.rdbScFilter_CheckedChanged);
			// 
			// ScreenEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel6);
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "ScreenEditor";
			this.Size = new System.Drawing.Size(284, 324);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trkBgmVolume)).EndInit();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trkSEVolume)).EndInit();
			this.panel6.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
