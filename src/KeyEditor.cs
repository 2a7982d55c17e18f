/*
 * Builds a column of read-only text boxes, one for each entry in config.Keys followed by four for
 * config.Arrows, and lets the user assign a key to an entry by pressing it while that box has
 * focus. InitializeEditor must run before FocusTarget is read or any key is handled. It stores the
 * config and name map that the KeyDown handler and GetTitles later read, and fills textBoxList,
 * whose indexes map one-to-one onto Keys and then Arrows. Each key press writes the key value
 * straight into the shared ShootingConfig and moves focus to the next visible box. After the last
 * box it raises ProceedFocus so the owner can move focus on.
 */
using KeyConfig.Config;
using KeyConfig.Map;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace KeyConfig
{
    /// <summary>
    /// キーの動作を設定するコントロールです。
    /// </summary>
    public class KeyEditor : EditorBase
    {
        #region フィールド

        /// <summary>
        /// 設定ファイルのデータです。
        /// </summary>
        private ShootingConfig _shootConfig = null;

        /// <summary>
        /// 辞書ファイルのデータです。
        /// </summary>
        private KeyNameMap _nameMap = null;

        /// <summary>
        /// キー入力を受け取る入力ボックスのリストです。
        /// </summary>
        /// <remarks>
        /// 入力ボックスの表示順は、ゲーム側でのキー配列と同一にします。
        /// </remarks>
        private List<TextBox> textBoxList = new List<TextBox>();

        #endregion

        #region コンストラクタ

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// 指定された設定ファイルのデータを使用してコントロールを初期化します。
        /// </summary>
        /// <param name="config">設定ファイルのデータ。</param>
        /// <param name="nameMap">辞書ファイルのデータ。</param>
        /// <param name="labelWidth">ラベルの幅 (ピクセル単位)。</param>
        /// <param name="textWidth">テキストボックスの幅 (ピクセル単位)。</param>
        /// <param name="labelHeight">ラベルの高さ (ピクセル単位)。</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="config"/> が null 参照です。<br />
        /// または <paramref name="nameMap"/> が null 参照です。
        /// </exception>
        internal void InitializeEditor(ShootingConfig config, KeyNameMap nameMap, int labelWidth, int textWidth, int labelHeight)
        {
            // Both arguments are checked before anything is stored, so a failed call leaves the
            // control unchanged.
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }
            if (nameMap == null)
            {
                throw new ArgumentNullException("map");
            }

            // These are kept in fields because txtKey_KeyDown and GetTitles read them later, and
            // they must be set before the title list is built below.
            _shootConfig = config;
            _nameMap = nameMap;

            this.BackColor = System.Drawing.Color.Transparent;

            // コントロール上方の項目名を設定します。
            Label lblKey = new Label()
            {
                AutoSize = false,
                TextAlign = System.Drawing.ContentAlignment.TopCenter,
                Text = SystemDic.GetDic("TextKeybordTitle"),
            };
            Controls.Add(lblKey);

            // コントロール左方の項目名を設定します。
            bool sort = _nameMap.ParseVisible(0, "SORT");
            ListLabel lblList = new ListLabel()
            {
                Top = labelHeight,
            };
            // GetTitles is an iterator, so it runs only when UpdateTitle enumerates it. It yields
            // one title per box, with an empty string for hidden entries, so titles line up with
            // the boxes in the same order. The sort flag comes from entry 0 of the SORT group.
            lblList.UpdateTitle(GetTitles(), labelWidth, labelHeight, sort);
            Controls.Add(lblList);
            // row counts the rows actually used, and box positions use row + 1 because row 0 holds
            // the heading label.
            int row = 0;

            // 入力ボックスを作成します。
            for (int i = 0; i < config.Keys.Count + 4; i++)
            {
                Keys key = Keys.None;
                if (i < config.Keys.Count)
                {
                    key = (Keys)(config.Keys[i]);
                }
                else
                {
                    // Indexes past the end of Keys map onto Arrows 0 to 3, so Arrows needs at
                    // least four entries. With three keys, i = 3 to 6 read Arrows[0] to Arrows[3].
                    key = (Keys)(config.Arrows[i - config.Keys.Count]);
                }
                // 入力ボックスの初期設定をします。
                TextBox txtKey = new TextBox()
                {
                    ReadOnly = true,
                    Multiline = true,
                    AcceptsTab = true,
                    Left = labelWidth + 8,
                    Width = textWidth,
                    Top = labelHeight * (row + 1),
                    Text = key.ToString(),
                };
                // Key entries take their visibility from the Button group and arrow entries from
                // the Arrow group, re-based to 0. A hidden box is also disabled so it cannot take
                // focus.
                if (i < config.Keys.Count)
                {
                    txtKey.Enabled = _nameMap.ParseVisible(i, "Button");
                    txtKey.Visible = _nameMap.ParseVisible(i, "Button");
                }
                else
                {
                    txtKey.Enabled = _nameMap.ParseVisible(i - config.Keys.Count, "Arrow");
                    txtKey.Visible = _nameMap.ParseVisible(i - config.Keys.Count, "Arrow");
                }
                // With sort on, a hidden box does not advance row, so the next box reuses its
                // position and the visible boxes stay packed. Example with three keys, key 1
                // hidden and sort on: box 0 is at labelHeight×1, boxes 1 and 2 are both at
                // labelHeight×2, and row ends at 2.
                if (!sort || txtKey.Visible)
                {
                    row++;
                }
                txtKey.KeyDown += new KeyEventHandler(txtKey_KeyDown);
                Controls.Add(txtKey);
                // Every box, visible or not, is added in config order, so its list index is the
                // config index that the KeyDown handler writes to.
                textBoxList.Add(txtKey);
            }

            // コントロールのサイズを調整します。
            this.Width = textBoxList[textBoxList.Count - 1].Right;
            // Height covers the heading plus the rows used, so boxes hidden under sort add no
            // height. The heading label is widened to the full control width.
            this.Height = labelHeight * (row + 1);
            lblKey.Width = this.Width;
        }

        #region イベント処理

        /// <summary>
        /// KeyDown イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            // The sender's position in textBoxList identifies the config slot: indexes below
            // Keys.Count are keys, and the rest are arrows.
            TextBox txtKey = sender as TextBox;
            int index = textBoxList.IndexOf(txtKey);

            // The box shows the Keys name of the pressed key, while the config stores its integer
            // KeyValue, the same form that InitializeEditor casts back to Keys.
            txtKey.Text = e.KeyCode.ToString();
            if (index < _shootConfig.Keys.Count)
            {
                _shootConfig.Keys[index] = e.KeyValue;
            }
            else
            {
                _shootConfig.Arrows[index - _shootConfig.Keys.Count] = e.KeyValue;
            }

            // Searches forward for the next visible box, and each hidden entry it skips just
            // advances index. Example with three keys: a press in box 2 tests box 3 against Arrow
            // entry 0 (2 − 3 + 1).
            for (; index <= textBoxList.Count - 1; index++)
            {
                if (index < textBoxList.Count - 1)
                {
                    if (index + 1 < _shootConfig.Keys.Count)
                    {
                        if (_nameMap.ParseVisible(index + 1, "Button"))
                        {
                            textBoxList[index + 1].Focus();
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (_nameMap.ParseVisible(index - _shootConfig.Keys.Count + 1, "Arrow"))
                        {
                            textBoxList[index + 1].Focus();
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    // When the search reaches the last box, either by a press there or after
                    // skipping hidden ones, ProceedFocus is raised so the owner moves focus to the
                    // next editor.
                    OnProceedFocus(EventArgs.Empty);
                    break;
                }
            }

            // Edited is set on every press, even when the same key is pressed again. Handled stops
            // the text box from processing the key any further.
            Edited = true;
            e.Handled = true;
        }

        #endregion
        #endregion

        #region プライベートメソッド

        /// <summary>
        /// コントロール左方の項目名を取得します。
        /// </summary>
        /// <returns>コントロール左方の項目名を含む列挙子。</returns>
        private IEnumerable<string> GetTitles()
        {
            // Follows the same box order as InitializeEditor, Keys first and then four Arrows, so
            // the n-th title belongs to the n-th box.
            for (int i = 0; i < _shootConfig.Keys.Count; i++)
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
            // This count of four must match the four extra boxes that InitializeEditor creates for
            // Arrows.
            for (int i = 0; i < 4; i++)
            {
                if (_nameMap.ParseVisible(i, "Arrow"))
                {
                    yield return _nameMap.Parse(i, "Arrow");
                }
                else
                {
                    yield return "";
                }
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 編集状態を変更するコントロールを取得します。
        /// </summary>
        /// <value>編集状態を変更するコントロール。</value>
        /// <remarks>
        /// このコントロールは複数の入力ボックスを持つため、
        /// 最初の入力ボックスを返します。
        /// </remarks>
        public Control FocusTarget { get { return textBoxList[0]; } }

        #endregion
    }
}
