/*
 * Loads name=value pairs from a Shift-JIS file into a KeyMap, one pair per matching line.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using KeyConfig.Map;

namespace KeyConfig.Map
{
    static class KeyMapReader
    {

        internal static KeyMap ReadFrom(string path)
        {
            // A missing file gives an empty map, so Parse returns every name unchanged.
            if (!File.Exists(path))
            {
                return new KeyMap(
                    new Dictionary<string, string>()
                );
            }

            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("shift-jis")))
            {
                Dictionary<string, string> keymap = new Dictionary<string, string>();
                // The key runs to the last '='. Lines without '=' are skipped, and '#' lines are
                // not treated as comments.
                Regex rKey = new Regex(@"(?<key>[^=].*)[=](?<value>.*)");

                while (sr.Peek() != -1)
                {
                    string line = sr.ReadLine();
                    Match m;

                    if ((m = rKey.Match(line)) != Match.Empty)
                    {
                        // Add throws ArgumentException on a repeated key, which ends the load.
                        keymap.Add(m.Groups["key"].Value, m.Groups["value"].Value);
                    }
                }

                return new KeyMap(keymap);
            }
        }
    }
}
