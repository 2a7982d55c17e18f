/*
 * Builds a key-assignment page from an IniClass, which holds the key codes, and a DatClass, which
 * holds sizes, visibility flags and texts. InitializeEditor lays out a title row, a label column
 * and one read-only TextBox for each visible keyboard button and arrow entry, with keyboard
 * entries first. Pressing a key in a box writes its KeyValue into iniClass.Keys or Arrows. It then
 * moves focus to the next box, or raises ProceedFocus after the last one, and sets Edited.
 * textBoxList and textBoxListIndex are parallel lists filled together, one entry per visible box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using KeyConfig.IniEditor;
using System.Drawing;

namespace KeyConfig.FormMainUserControl {
	public class UserControlKey : UserControlBase {
		public UserControlKey() { }

		private IniClass iniClass;
		private DatClass datClass;

		/// <summary>
		/// Throws ArgumentNullException when either argument is null, before any state is stored.
		/// </summary>
		internal void InitializeEditor(IniClass aIniClass, DatClass aDatClass) {

			// 引数をnullチェック
			if(aIniClass == null) throw new ArgumentNullException("iniClass");
			if(aDatClass == null) throw new ArgumentNullException("datClass");

			// 引数をメンバ変数に格納
			this.iniClass = aIniClass;
			this.datClass = aDatClass;

			// datClassのレイアウト値を変数に格納
			int labelWidth = datClass.LayoutLength["LayoutLabelWidth"];
			int labelWidthMargin = datClass.LayoutLength["LayoutLabelWidthMargin"];
			int textWidth = datClass.LayoutLength["LayoutTextWidth"];
			int labelHeight = datClass.LayoutLength["LayoutLabelHeight"];
			int labelIndent = datClass.LayoutLength["LayoutLabelIndent"];

			// 自身のレイアウトを設定
			this.SuspendLayout();
			// Row 0 holds the title, so labels and boxes start at labelHeight.
			this.BackColor = Color.Transparent;

			// LabelListのラベルの入力順を表示
			var labelList = new LabelList(GetTitles(), labelWidth, labelHeight, labelIndent, datClass.LabelTextAlign) { Top = labelHeight };
			this.Controls.Add(labelList);

			// TextBoxを生成
			TextBox textBox;
			int isVisibleCount = 0;
			// i is a combined slot index: with, for example, 8 keys and 4 arrows, i 0 to 7 reads
			// Keys[i] and i 8 to 11 reads Arrows[i - 8].
			for(int i = 0; i < ConstList.IniClassKeysDefault.Length + ConstList.IniClassArrowsDefault.Length; i++) {

				Keys tmpKeys = Keys.None;
				bool visible;

				// キーの取得と使うかの判定
				if(i < ConstList.IniClassKeysDefault.Length) {
					// キーボード
					tmpKeys = (Keys)iniClass.Keys[i];
					// The visibility key is built from the slot, e.g. i = 3 gives
					// "TextButton3Visible".
					visible = datClass.LayoutVisible[string.Format("TextButton{0:D}Visible", i)];
				} else {
					// カーソル
					tmpKeys = (Keys)iniClass.Arrows[i - ConstList.IniClassKeysDefault.Length];
					visible = datClass.LayoutVisible["Text" + ConstList.DatClassArrowsName[i - ConstList.IniClassKeysDefault.Length] + "Visible"];
				}

				// Hidden entries get no box and leave isVisibleCount unchanged, so visible boxes
				// stack with no gaps.
				if(visible == false) continue;

				textBox = new TextBox {
					ReadOnly = true, // ユーザーが文字を入力できないようにする
					Multiline = true, // TextBoxの高さを変更可能にする
					AcceptsTab = true, // 複数行TextBoxではタブコードが使用できるようにするらしい
					Left = labelIndent + labelWidth + labelWidthMargin,
					Top = labelHeight * (isVisibleCount + 1),
					Width = textWidth,
					Text = tmpKeys.ToString(),
				};
				textBox.KeyDown += txtKey_KeyDown;
				this.Controls.Add(textBox);
				textBoxList.Add(textBox);
				// Stores the slot index at the same position as the box, so the key handler can
				// map a box back to its array element.
				textBoxListIndex.Add(i);

				// 表示するコントロールをカウント
				isVisibleCount++;
			}

			// "キーボードタイトル"を作成
			if(this.textBoxList.Count > 0) {
				var label = new Label { Size = new Size(labelIndent + labelWidth + labelWidthMargin + textWidth, labelHeight), Text = datClass.LayoutText["TextKeybordTitle"] };
				this.Controls.Add(label);
			}

			// レイアウトを設定
			this.Width = labelIndent + labelWidth + labelWidthMargin + textWidth;
			// The height covers the title row plus one row per visible box, e.g. 5 boxes give 6 *
			// labelHeight.
			this.Height = labelHeight * (isVisibleCount + 1);
			this.ResumeLayout(false);
			this.PerformLayout();

			// 変更があるかをクリア
			Edited = false;
		}
		/// <summary>
		/// Yields titles in the same order and with the same visibility tests as the box loop, so
		/// label n lines up with box n.
		/// </summary>
		private IEnumerable<string> GetTitles() {

			// 表示するボタン一覧成型
			for(int i = 0; i < ConstList.IniClassKeysDefault.Length; i++) {
				if(datClass.LayoutVisible[string.Format("TextButton{0:D}Visible", i)]) {
					yield return datClass.LayoutText[string.Format("TextButton{0:D}", i)];
				}
			}
			for(int i = 0; i < ConstList.IniClassArrowsDefault.Length; i++) {
				if(datClass.LayoutVisible["Text" + ConstList.DatClassArrowsName[i] + "Visible"]) {
					yield return datClass.LayoutText["Text" + ConstList.DatClassArrowsName[i]];
				}
			}
		}

		// イベント
		private void txtKey_KeyDown(object sender, KeyEventArgs e) {

			// sender捕捉対策
			TextBox txt = sender as TextBox;
			int index = textBoxList.IndexOf(txt);
			// Converts the box's list position into its combined slot index to choose Keys or
			// Arrows below.
			int textBoxListIndex = this.textBoxListIndex[this.textBoxList.IndexOf(txt)];

			// 表記を変更
			txt.Text = e.KeyCode.ToString();

			// 同時に記憶領域に保存
			if(textBoxListIndex < ConstList.IniClassKeysDefault.Length) {
				// キーボードの時
				iniClass.Keys[textBoxListIndex] = e.KeyValue;
			} else {
				// カーソルの時
				iniClass.Arrows[textBoxListIndex - ConstList.IniClassKeysDefault.Length] = e.KeyValue;
			}

			// 次のTextBoxにフォーカスを当てる
			if(index < this.textBoxList.Count - 1) {
				// 次があるならフォーカスを当てる
				this.textBoxList[index + 1].Focus();
			} else {
				// 次がないならformMainのタブコントロールをフォーカスさせる
				OnProceedFocus(EventArgs.Empty);
			}

			// 変更が加えられたというのを記録
			this.Edited = true;

			// keyPressのCtrl-Aによる文字全選択処理を阻止
			e.Handled = true;
		}

		/// <summary>初期でフォーカスされるべきコントロールを取得します</summary>
		/// <value>TextBoxを返すものとする</value>
		public Control FocusTarget {
			get {
				// Returns null when every entry is hidden and no box exists.
				if(textBoxList.Count <= 0) return null;
				return textBoxList[0];
			}
		}

		/// <summary>
		/// Boxes in on-screen order; textBoxListIndex holds each one's slot index at the same
		/// position.
		/// </summary>
		private List<TextBox> textBoxList = new List<TextBox>();
		private List<int> textBoxListIndex = new List<int>();
	}
}
