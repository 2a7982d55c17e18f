/*
 * Reads display names, visibility flags, layout sizes, paths, background settings and messages
 * from a string table, falling back to defaults when an entry is missing or invalid. Button and
 * arrow lookups first build keys such as BUTTON3 or UP. The table is kept by reference, so later
 * changes to it show up in subsequent lookups.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace KeyConfig.Map
{
	public class KeyNameMap
	{
		Dictionary<string, string> table;

		private string[] arrows = new string[]
		{
			"UP", "DOWN", "LEFT", "RIGHT"
		};

		public KeyNameMap(Dictionary<string,string>table)
		{
			if (table == null)
			{
				throw new ArgumentNullException("table");
			}

			this.table = table;
		}

		public string Parse(int index, string Category)
		{
			string key = null;
			// For Arrow, the index must be 0–3, mapping to UP, DOWN, LEFT and RIGHT; for Button,
			// index 3 gives BUTTON3.
			switch (Category)
			{
				case "Arrow":
					key = arrows[index];
					break;
				case "Button":
					key = string.Format("BUTTON{0:D}", index);
					break;
			}

			if (table.ContainsKey(key))
			{
				return table[key];
			}

			// Without a table entry, the built key itself, such as BUTTON3, is returned as the
			// name.
			return key;
		}

		public bool ParseVisible(int index, string Category)
		{
			string key = null;

			switch (Category)
			{
				case "Arrow":
					key = arrows[index] + "_VISIBLE";
					break;
				case "Button":
					key = string.Format("BUTTON{0:D}", index) + "_VISIBLE";
					break;
				default:
					// Other categories use their own name, so Pad becomes Pad_VISIBLE.
					key = Category + "_VISIBLE";
					break;
			}

			if (table.ContainsKey(key))
			{
				// Only a value equal to False, ignoring case, hides the item; any other value or a
				// missing key means visible.
				if (table[key].Equals("False", StringComparison.OrdinalIgnoreCase))
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			return true;
		}

		public int ParseLayout(string name)
		{
			int min = 50;
			int max = 500;
			int defaultValue = 88;

			switch (name)
			{
				case "LayoutLabelWidth":
					min = 50;
					max = 500;
					defaultValue = 88;
					break;

				case "LayoutLabelHeight":
					min = 20;
					max = 32;
					defaultValue = 24;
					break;

				case "LayoutTextWidth":
					min = 48;
					max = 96;
					defaultValue = 64;
					break;

				case "LayoutSectionMargin":
					min = 8;
					max = 96;
					defaultValue = 32;
					break;

				case "LayoutRightMargin":
					min = 0;
					max = 96;
					defaultValue = 0;
					break;
				case "LayoutBottomMargin":
					min = 0;
					max = 96;
					defaultValue = 0;
					break;
				default:
					// Unknown names return 0 without reading the table.
					return 0;
			}

			// Parsed values are clamped into range: a LayoutLabelHeight of 40 becomes 32 and one
			// of 10 becomes 20, while text that cannot be parsed gives the default 24.
			if (table.ContainsKey(name))
			{
				try
				{
					int value = Convert.ToInt32(table[name]);

					if (value < min)
					{
						return min;
					}
					else if (value > max)
					{
						return max;
					}
					else
					{
						return value;
					}
				}
				catch (Exception)
				{
					return defaultValue;
				}
			}
			else
			{
				return defaultValue;
			}
		}

		public string ParseURLLinkPath()
		{
			string url = "URLLinkPath";

			if (table.ContainsKey(url))
			{
				System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"(?<url>http(s)?://[^\s]+)");
				System.Text.RegularExpressions.Match m;

				// Returns the first http or https URL found anywhere in the value, ending at
				// whitespace; a value with no such URL gives an empty string.
				if (string.IsNullOrEmpty(table[url]) || (m = r.Match(table[url])) == System.Text.RegularExpressions.Match.Empty)
				{
					return "";
				}
				else
				{
					return m.Groups["url"].Value.Trim();
				}
			}

			return "";
		}

		public string ParseGameExePath()
		{
			string exe = "GameExePath";

			if (table.ContainsKey(exe))
			{
				// Relative paths resolve against the current directory, and the full path is
				// returned only when a file exists there.
				if (string.IsNullOrEmpty(table[exe]) || !System.IO.File.Exists(System.IO.Path.GetFullPath(table[exe])))
				{
					return "";
				}
				else
				{
					return System.IO.Path.GetFullPath(table[exe]);
				}
			}

			return "";
		}

		public string ParseBackgroundImagePath()
		{
			string image = "BackgroundImagePath";

			if (table.ContainsKey(image))
			{
				// The literal value Disable turns the background off, just as an empty value or a
				// missing file does.
				if (table[image] == "Disable" || string.IsNullOrEmpty(table[image]) || !System.IO.File.Exists(System.IO.Path.GetFullPath(table[image])))
				{
					return "";
				}
				else
				{
					return System.IO.Path.GetFullPath(table[image]);
				}
			}

			return "";
		}

		public ImageLayout ParseBackgroundImageLayout()
		{
			string imageLayout = "BackgroundImageLayout";

			if (table.ContainsKey(imageLayout))
			{
				// Matching is case-sensitive, so tile or any other unknown value gives None.
				if (table[imageLayout].Equals("Tile"))
				{
					return ImageLayout.Tile;
				}
				else if (table[imageLayout].Equals("Center"))
				{
					return ImageLayout.Center;
				}
				else if (table[imageLayout].Equals("Stretch"))
				{
					return ImageLayout.Stretch;
				}
				else if (table[imageLayout].Equals("Zoom"))
				{
					return ImageLayout.Zoom;
				}
				else
				{
					return ImageLayout.None;
				}
			}

			return ImageLayout.None;
		}

		public string ParseSystemMessages(string name)
		{
			// A missing message key returns the key itself, so the name serves as the default
			// text.
			if (table.ContainsKey(name))
			{
				return table[name];
			}
			else
			{
				return name;
			}
		}
	}
}
