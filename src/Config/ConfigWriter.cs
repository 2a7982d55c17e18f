/*
 * Writes a ConfigData as Shift-JIS, INI-style text and reads such text back into a ConfigData.
 * ConfigWriter emits three sections in a fixed order: key, pad, then screen. Each section has a
 * '#' comment line and a bracketed header, and blank lines separate the sections. ConfigReader
 * takes the text line by line, strips comments, switches its current section on a header and
 * passes each name=value line to the handler registered for that section. The section state
 * carries across lines, so each entry belongs to the most recent header. Anything before the first
 * header, or under an unknown header, is dropped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace KeyConfig.Config
{
    class ConfigWriter : IDisposable
    {
        #region const

        /// <summary>
        /// Comment text written above each section header; the reader discards these lines on
        /// input.
        /// </summary>
        private static class SectionComment
        {
            public static readonly string
                Key = "キーボード用のコンフィグ、キーをASCIIコードで記述（１０進数）";
            public static readonly string
                Pad = "パッド用のコンフィグ、ボタン番号を記述";
            public static readonly string
                Screen = "画面セッティング";

        }
        
        /// <summary>
        /// These header names must match the SectionFinder patterns, or written entries read back
        /// into the wrong list or are dropped.
        /// </summary>
        private static class SectionName
        {
            public static readonly string
                Key = "KEYCONFIG";

            public static readonly string
                Pad = "PADCONFIG";

            public static readonly string
                Screen = "SCREEN";
        }

        #endregion



        /// <summary>
        /// Close flushes this writer and closes it, and closing it also closes the caller's stream.
        /// </summary>
        private StreamWriter sw;


        #region member

        public ConfigWriter(Stream input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            sw = new StreamWriter(input, Encoding.GetEncoding("shift-jis"));
        }

        /// <summary>
        /// The reader does not depend on the order of the sections, only on each header coming
        /// before its entries.
        /// </summary>
        internal void Write(ConfigData config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            WriteKeySection(config.KeyList);
            WriteSeparator();
            WritePadSection(config.PadList);
            WriteSeparator();
            // The bool SyncTimer converts to SyncTimer, and its Expression is written as the TIMER
            // value.
            WriteScreenSection(config.FullScreen, config.SyncTimer, config.SkipFrame);
        }

        #endregion


        #region private method
        /// <summary>
        /// Writes one name=value line per pair in list order, so ("UP", 38) becomes UP=38; an empty
        /// list leaves only the comment and the header. A name containing '#' or '=' does not read
        /// back as written, because the reader cuts each line at the first '#' and splits it at the
        /// last '='.
        /// </summary>
        private void WriteKeySection(List<KeyValuePair<string, int>> keyList)
        {
            WriteComment(SectionComment.Key);
            WriteSectionName(SectionName.Key);
            for (int i = 0; i < keyList.Count; i++)
            {
                string line = string.Format(
                    "{0}={1}", keyList[i].Key, keyList[i].Value
                );
                sw.WriteLine(line);
            }
        }

        /// <summary>
        /// Values are plain decimal numbers, so Convert.ToInt32 in the reader parses them back.
        /// </summary>
        private void WritePadSection(List<KeyValuePair<string, int>> padList)
        {
            WriteComment(SectionComment.Pad);
            WriteSectionName(SectionName.Pad);
            for (int i = 0; i < padList.Count; i++)
            {
                string line = string.Format(
                    "{0}={1}", padList[i].Key, padList[i].Value
                );
                sw.WriteLine(line);
            }
        }

        /// <summary>
        /// FULL is written as 1 or 0, and the reader treats any value other than "0" as true. SKIP
        /// uses the D format, so 3 becomes SKIP=3 and -2 becomes SKIP=-2.
        /// </summary>
        private void WriteScreenSection(bool fullScreen, SyncTimer sync, int skip)
        {
            WriteComment(SectionComment.Screen);
            WriteSectionName(SectionName.Screen);
            sw.WriteLine(string.Format("FULL={0}", fullScreen ? "1" : "0"));
            sw.WriteLine(string.Format("TIMER={0}", sync.Expression));
            sw.WriteLine(string.Format("SKIP={0:D}", skip));
        }

        /// <summary>
        /// The reader skips this empty line because empty lines return early there.
        /// </summary>
        private void WriteSeparator()
        {
            sw.WriteLine();
        }

        private void WriteComment(string title)
        {
            sw.WriteLine(string.Format("#{0}", title));
        }

        private void WriteSectionName(string name)
        {
            sw.WriteLine(string.Format("[{0}]", name));
        }
        #endregion


        #region IDisposable メンバ

        /// <summary>
        /// Flushes buffered text before closing; Dispose only forwards here.
        /// </summary>
        internal void Close()
        {
            sw.Flush();
            sw.Close();
        }

        public void Dispose()
        {
            Close();
        }

        #endregion
    }

    /// <summary>
    /// Each Read call builds a new ConfigData, but the current section state and the underlying
    /// reader persist between calls.
    /// </summary>
    class ConfigReader
    {
        /// <summary>
        /// The patterns are not anchored, so a header is found anywhere in a line. Any line holding
        /// bracketed text is taken as a header and is never read as an entry.
        /// </summary>
        private class SectionFinder
        {
            private static Regex rKey   = new Regex(@"\[KEYCONFIG\]");
            private static Regex rPad   = new Regex(@"\[PADCONFIG\]");
            private static Regex rScreen= new Regex(@"\[SCREEN\]");
            /// <summary>
            /// Checked last so the three known headers win; any other [name] switches to Ignored.
            /// </summary>
            private static Regex rIgnored = new Regex(@"\[.*\]");

            internal static SectionState? Detect(string line)
            {
                if (rKey.IsMatch(line))     return SectionState.Key;
                if (rPad.IsMatch(line))     return SectionState.Pad;
                if (rScreen.IsMatch(line))  return SectionState.Screen;
                if (rIgnored.IsMatch(line)) return SectionState.Ignored;

                // Null means the line is not a header, and the caller parses it as an entry.
                return null;
            }
        }

        enum SectionState
        {
            Key = 0,
            Pad = 1,
            Screen = 2,
            Ignored = 3,
        }

        
        private StreamReader sr;
        /// <summary>
        /// The greedy key group runs to the last '=': "UP=38" gives key UP and code 38, and "A=B=1"
        /// gives key A=B and code 1. A key cannot start with '=', so "=5" does not match. Neither
        /// group is trimmed.
        /// </summary>
        private Regex rKeyValue = new Regex(@"(?<key>[^=].*)[=](?<code>.*)");
        private ConfigData config;

        /// <summary>
        /// Starting as Ignored drops entries that come before the first header.
        /// </summary>
        SectionState state = SectionState.Ignored;

        /// <summary>
        /// All four states are registered in the constructor, so the lookup in ReadSectionLine
        /// always finds a handler.
        /// </summary>
        private Dictionary<SectionState, Action<string, string>> stateReader
            = new Dictionary<SectionState, Action<string, string>>();


        internal ConfigReader(Stream input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            sr = new StreamReader(input, Encoding.GetEncoding("shift-jis"));

            stateReader.Add(SectionState.Key, ReadKey);
            stateReader.Add(SectionState.Pad, ReadPad);
            stateReader.Add(SectionState.Screen, ReadScreen);
            stateReader.Add(SectionState.Ignored, ReadIgnored);
        }

        internal ConfigData Read()
        {
            config = new ConfigData();
            // Peek returns -1 at end of stream. The stream is left open for the caller.
            while (sr.Peek() != -1)
            {
                ReadLine(sr.ReadLine());
            }
            return config;
        }

        private void ReadLine(string line)
        {
            // Comments are stripped first, so a line such as "[SCREEN] #x" still switches the
            // section.
            line = TrimComment(line);
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            SectionState? newState = SectionFinder.Detect(line);
            if (newState != null)
            {
                // Later entries go to this section until the next header.
                state = newState.Value;
                return;
            }

            ReadSectionLine(line);
        }

        private void ReadSectionLine(string line)
        {
            Match m = rKeyValue.Match(line);

            // Lines without the name=value form are silently ignored.
            if (m != Match.Empty)
            {
                string key = m.Groups["key"].Value;
                string value = m.Groups["code"].Value;

                stateReader[state](key, value);
            }
        }

        /// <summary>
        /// A '#' in the first column drops the whole line. A '#' further along cuts the line there,
        /// so "UP=38 #arrow" becomes "UP=38 ".
        /// </summary>
        private string TrimComment(string line)
        {
            int commentStart = line.IndexOf('#');

            if (commentStart == 0)
            { // ignored regulary
                return null;
            }
            else if (commentStart > 0)
            {
                return line.Substring(0, commentStart);
            }
            else
            {
                return line;
            }
        }

        /// <summary>
        /// Duplicate names are appended, not replaced. A non-numeric value makes Convert.ToInt32
        /// throw FormatException, and that ends Read with no result.
        /// </summary>
        private void ReadKey(string key, string value)
        {
            config.KeyList.Add(new KeyValuePair<string, int>(key, Convert.ToInt32(value)));
        }

        private void ReadPad(string key, string value)
        {
            config.PadList.Add(new KeyValuePair<string, int>(key, Convert.ToInt32(value)));
        }

        /// <summary>
        /// Keys are compared exactly and case-sensitively, and unknown keys are skipped. FULL and
        /// TIMER are true for any value except "0".
        /// </summary>
        private void ReadScreen(string key, string value)
        {
            if (key == "FULL")      config.FullScreen = (value != "0");
            else if (key == "TIMER")config.SyncTimer = (value != "0");
            else if (key == "SKIP") config.SkipFrame = Convert.ToInt32(value);
        }

        private void ReadIgnored(string key, string value)
        {
            // nop
        }

        /// <summary>
        /// The file is opened read-only but shared for reading and writing. The using block closes
        /// the stream after the whole file is parsed.
        /// </summary>
        internal static ConfigData ReadFrom(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return new ConfigReader(fs).Read();
            }
        }
    }
}
