/*
 * Builds a fixed column of labels, one per title, stacked top to bottom, and sizes itself to fit
 * them; nothing can be changed after construction.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace KeyConfig.FormMainUserControl
{
    public class LabelList : UserControl
    {
        /// <summary>
        /// Labelのリストコントロールを初期化します
        /// </summary>
        /// <param name="aTitles">Labelに表示する文字列</param>
        /// <param name="aLabelWidth"><see cref="Label.Width"/></param>
        /// <param name="aLabelHeight"><see cref="Label.Height"/></param>
        /// <param name="aLabelIndent">左インデント</param>
        /// <param name="aLabelTextAlign"><see cref="Label.TextAlign"/></param>
        public LabelList(IEnumerable<string> aTitles,
            int aLabelWidth, int aLabelHeight, int aLabelIndent, ContentAlignment aLabelTextAlign)
        {
            int latestIndex = 0;
            int latestBottom = 0;
            Label label;
            foreach (var title in aTitles)
            {
                label = new Label();
                label.Left = aLabelIndent;
                // Each row is aLabelHeight tall, with the label moved 3 pixels down and made 3
                // pixels shorter. With a height of 20, label 0 spans 3–20 and label 1 spans 23–40.
                label.Top = latestIndex * aLabelHeight + 3;
                label.Height = aLabelHeight - 3;
                label.Width = aLabelWidth;
                label.Text = title;
                label.TextAlign = aLabelTextAlign;
                this.Controls.Add(label);
                latestBottom = label.Bottom;

                latestIndex++;
            }
            this.Width = aLabelIndent + aLabelWidth;
            // The height ends at the last label's Bottom, which is n × aLabelHeight, or 0 when
            // there are no titles.
            this.Height = latestBottom;
        }
    }
}
