/*
 * Builds a column of text boxes, one per entry in the config's Pads list, where each box holds a
 * button number that is written back into that list. Values arrive in one of two ways: typed
 * digits are parsed in TextChanged, or a gamepad press comes through the PadMonitor. A 20 ms timer
 * polls the monitor, and its Pressed event stores the number and runs SetPadValue on the UI
 * thread. SetPadValue fills the focused box and moves focus to the next visible row, or raises
 * OnProceedFocus past the last row. InitializeEditor must run before any input, because the
 * handlers use the config and name map it stores.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using KeyConfig.Config;
using KeyConfig.Map;
using KeyConfig.GamePadApi;

namespace KeyConfig
{
	/// <summary>
	/// パッド入力項目を格納するコントロールです
	/// </summary>
	public class PadEditor : EditorBase
	{
		private System.Windows.Forms.Timer tmrMain;

		/// <summary>
		/// GamePadを監視する対象
		/// </summary>
		private PadMonitor _padMonitor = null;
		/// <summary>
		/// キー入力値
		/// </summary>
		private int padValue;

		private List<TextBox> textBoxList = new List<TextBox>();

		private ShootingConfig _shootConfig;
		private KeyNameMap _nameMap;

		/// <summary>
		/// New
		/// </summary>
		public PadEditor()
		{
			tmrMain = new System.Windows.Forms.Timer();
			// The timer starts in the constructor, but Tick does nothing until InitializeEditor
			// has created a monitor.
			tmrMain.Interval = 20;
			tmrMain.Tick += new EventHandler(tmrMain_Tick);
			tmrMain.Start();
		}

		/// <summary>
		/// 初期化を行います
		/// </summary>
		/// <param name="config"></param>
		/// <param name="nameMap"></param>
		/// <param name="gamePad"></param>
		/// <param name="labelWidth"></param>
		/// <param name="textWidth"></param>
		/// <param name="labelHeight"></param>
		public void InitializeEditor(ShootingConfig config, KeyNameMap nameMap, GamePad gamePad, int labelWidth, int textWidth, int labelHeight)
		{
			if (config == null)
				throw new ArgumentNullException("config");

			if (nameMap == null)
				throw new ArgumentNullException("nameMap");

			_shootConfig = config;
			_nameMap = nameMap;

			this.BackColor = Color.Transparent;

			// Without a gamepad no monitor exists, so entries can only be edited by typing.
			if (gamePad != null)
			{
				_padMonitor = new PadMonitor(gamePad);
				_padMonitor.Pressed += new EventHandler<DataEventArgs<int>>(PadMonitor_Pressed);
			}

			// タイトル
			Label lblTitle = new Label();
			lblTitle.AutoSize = false;
			lblTitle.TextAlign = ContentAlignment.TopCenter;
			lblTitle.Text = SystemDic.GetDic("TextGamePadTitle");

			this.Controls.Add(lblTitle);


			// With the SORT flag at index 0 visible, hidden rows take no vertical space; otherwise
			// every row keeps its slot.
			bool sort = _nameMap.ParseVisible(0, "SORT");
			ListLabel label = new ListLabel();
			label.Top = labelHeight;
			label.UpdateTitle(GetTitles(), labelWidth, labelHeight, sort);


			this.Controls.Add(label);

			int y = 0;

			for (int i = 0; i < config.Pads.Count; i++)
			{
				TextBox textBox = new TextBox();
				textBox.Left = labelWidth + 8;
				textBox.Width = textWidth;
				// Rows start one labelHeight down, below the title label.
				textBox.Top = labelHeight * (y + 1);
				textBox.Text = config.Pads[i].ToString();

				bool visible = _nameMap.ParseVisible(i, "Button");

				textBox.Enabled = visible;
				textBox.Visible = visible;

				// Example: with 4 pads and row 2 hidden, y ends at 3 when sorted and 4 when not,
				// which sets the control height.
				if (!sort || visible)
				{
					y++;
				}

				textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
				textBox.TextChanged += new EventHandler(textBox_TextChanged);

				this.Controls.Add(textBox);
				textBoxList.Add(textBox);
			}

			// Requires a non-empty Pads list, since the width is taken from the last box.
			this.Width = textBoxList[textBoxList.Count - 1].Right;
			this.Height = labelHeight * (y + 1);

			lblTitle.Width = this.Width;

		}

		/// <summary>
		/// Yields one title per pad, empty for hidden rows, so titles line up with boxes by index.
		/// </summary>
		private IEnumerable<string> GetTitles()
		{
			for (int i = 0; i < _shootConfig.Pads.Count; i++)
			{
				if (_nameMap.ParseVisible(i, "Button"))
				{
					yield return _nameMap.Parse(i, "Button");
				}
				else
				{
					yield return "";
				}
			}
		}

		/// <summary>
		/// 押されたボタン番号をフォーカス中の項目に反映します
		/// </summary>
		private void SetPadValue()
		{
			for (int i = 0; i < textBoxList.Count; i++)
			{
				TextBox textBox = textBoxList[i];

				// Only the focused box takes the pad value; if no box has focus the press changes
				// nothing.
				if (textBox.Focused)
				{
					_shootConfig.Pads[i] = padValue;
					textBox.Text = padValue.ToString();

					// Walks forward from the edited row to the next row that can take focus,
					// raising OnProceedFocus once the last row is reached. Example: editing row 1
					// of 4 with row 2 hidden moves focus to row 3.
					for (;i <= textBoxList.Count - 1; i++)
					{
						if (i >= textBoxList.Count - 1)
						{
							OnProceedFocus(EventArgs.Empty);
							break;
						}
						else
						{
							// Rows at or beyond Keys.Count, or hidden by the name map, are
							// skipped.
							if (i + 1 >= _shootConfig.Keys.Count || _nameMap.ParseVisible((i + 1), "Button") == false)
								continue;

							textBoxList[i + 1].Focus();
							break;
						}
					}

					Edited = true;
					return;
				}
			}
		}

		/// <summary>
		/// ボタン番号以外を入力させないようにします
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Letters and the punctuation keys from Oem1 upward are suppressed, so digits, editing
			// and navigation keys still reach the box.
			if (Keys.A <= e.KeyCode && e.KeyCode <= Keys.Z)
			{
				e.SuppressKeyPress = true;
			}
			else
			{
				if (Keys.Oem1 <= e.KeyCode)
				{
					e.SuppressKeyPress = true;
				}
			}
		}

		/// <summary>
		/// キー入力値反映
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBox_TextChanged(object sender, EventArgs e)
		{
			TextBox textBox = sender as TextBox;

			int index = textBoxList.IndexOf(textBox);

			try
			{
				// Text that fails to parse, such as an empty box, makes the catch restore the
				// stored value, which raises TextChanged once more with valid text.
				int i = Convert.ToInt32(textBox.Text);
				_shootConfig.Pads[index] = i;
				Edited = true;
			}
			catch
			{
				textBox.Text = _shootConfig.Pads[index].ToString();
			}
		}

		internal Control FocusTarget
		{
			get
			{
				return textBoxList[0];
			}
		}

		/// <summary>
		/// ステータスを更新させます
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tmrMain_Tick(object sender, EventArgs e)
		{
			if (_padMonitor != null)
			{
				_padMonitor.Check();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				tmrMain.Dispose();
			}
			base.Dispose(disposing);
		}

		private void PadMonitor_Pressed(object sender, DataEventArgs<int> e)
		{
			if (this.IsDisposed) return;

			// The value is kept in a field because the ThreadStart delegate passed to Invoke takes
			// no arguments.
			padValue = e.Value;
			
			// Invoke runs SetPadValue on the UI thread and waits for it, since the press may be
			// reported from another thread.
			this.Invoke(new System.Threading.ThreadStart(SetPadValue));
		}
	}
}
