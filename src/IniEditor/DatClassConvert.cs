/*
 * Parses CONFIG.DAT from the working folder into a DatClass. Lines are read as Shift-JIS and
 * routed by the current [section] into the matching dictionary. [Setting] entries are gathered
 * apart and turned into the typed properties only after the whole file has been read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace KeyConfig.IniEditor
{
    public static class DatClassConvert
    {
        /// <summary>
        /// CONFIG.DATを読み込みます。
        /// </summary>
        /// <remarks>
        /// セクションは <see cref="DatClass"/> のメンバー名、1行に 名前=値、# で始まる行は注釈です。
        /// ファイルが無い場合や値が正しくない場合は例外になります。
        /// </remarks>
        /// <returns><see cref="DatClass"/></returns>
        public static DatClass ReadDatClass()
        {
            DatClass datClass = new DatClass();
            Dictionary<string, string> setting = new Dictionary<string, string>();
            string section = null;

            // A missing file makes ReadAllLines throw FileNotFoundException.
            foreach (string line in File.ReadAllLines(ConstList.FilePathDat, Encoding.GetEncoding("shift-jis")))
            {
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#"))
                {
                    continue;
                }
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    section = text.Substring(1, text.Length - 2);
                    continue;
                }

                int equal = text.IndexOf('=');
                // A line with no '=' or one that starts with '=' is a format error, and the
                // message quotes the untrimmed line.
                if (equal <= 0)
                {
                    throw new FormatException(string.Format("{0}: {1}", ConstList.FilePathDat, line));
                }
                string name = text.Substring(0, equal).Trim();
                string value = text.Substring(equal + 1).Trim();

                // Entries before the first header reach the default case with a null section and
                // throw. A name repeated within a section makes Dictionary.Add throw. A value that
                // int.Parse or bool.Parse rejects throws FormatException.
                switch (section)
                {
                    case "LayoutLength": datClass.LayoutLength.Add(name, int.Parse(value)); break;
                    case "LayoutText": datClass.LayoutText.Add(name, value); break;
                    case "LayoutVisible": datClass.LayoutVisible.Add(name, bool.Parse(value)); break;
                    case "SystemMessage": datClass.SystemMessage.Add(name, value); break;
                    case "PadDialogLayoutText": datClass.PadDialogLayoutText.Add(name, value); break;
                    case "Setting": setting.Add(name, value); break;
                    default: throw new FormatException(string.Format("{0}: [{1}] {2}", ConstList.FilePathDat, section, line));
                }
            }

            // All five Setting names must be present, or the indexer throws KeyNotFoundException.
            // Enum.Parse expects member names such as MiddleRight.
            datClass.LabelTextAlign = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), setting["LabelTextAlign"]);
            datClass.BackgroundImageFullPath = FullPath(setting["BackgroundImagePath"]);
            datClass.BackgroundImageLayout = (ImageLayout)Enum.Parse(typeof(ImageLayout), setting["BackgroundImageLayout"]);
            datClass.UrlLinkPath = setting["UrlLinkPath"];
            datClass.GameExeFullPath = FullPath(setting["GameExePath"]);

            return datClass;
        }

        /// <summary>
        /// 作業フォルダを基準にした完全パスにします。空の場合は空のままです。
        /// </summary>
        private static string FullPath(string aPath)
        {
            // A relative path resolves against the current directory, so game.sh becomes the
            // working folder joined with game.sh.
            return (aPath.Length == 0) ? "" : Path.GetFullPath(aPath);
        }
    }
}
