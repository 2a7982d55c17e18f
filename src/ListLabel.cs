/*
 * Builds a vertical column of right-aligned labels, one per title, then sizes the control to fit
 * them.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace KeyConfig
{
	public class ListLabel : UserControl
	{
		public void UpdateTitle(IEnumerable<string> titles, int labelWidth, int labelHeight, bool sortVisible)
		{
			int count = 0;
			int bottom = 0;

			foreach (string title in titles)
			{
				// When sortVisible is set, null or empty titles are skipped without taking a row,
				// so later labels move up.
				if (sortVisible && string.IsNullOrEmpty(title))
				{
					continue;
				}

				// Row n is placed at n*labelHeight+3 and is 8 pixels shorter than a row; for
				// example, labelHeight 24 puts row 2 at top 51 with height 16.
				Label l = new Label
				{
					TextAlign = System.Drawing.ContentAlignment.TopRight,
					Top = count * labelHeight + 3,
					Height = labelHeight - 8,
					Width = labelWidth,
					Text = title,
				};

				this.Controls.Add(l);

				bottom = l.Bottom;
				count++;
			}

			this.Width = labelWidth;
			// If no label is added, bottom stays 0 and the control gets zero height.
			this.Height = bottom;
		}
	}
}
