/*
 * Fills a fresh ShootingConfig from an INI file one entry at a time through EditorFile, which
 * rereads the whole file on every lookup. An absent entry keeps the default handed in and is not
 * an error, while a missing file or a value that int.Parse rejects makes the read throw.
 */
using System.IO;
using KeyConfig.Util;

namespace KeyConfig.Config
{
    /// <summary>
    /// CONFIG.INI を <see cref="ShootingConfig"/> に読み込みます (IniClassConvert と同じ配置)
    /// </summary>
    static class ShootingConfigReader
    {
        /// <summary>
        /// 無い項目は初期値のままです。ファイルが無い場合や値が正しくない場合は例外になります。
        /// </summary>
        internal static ShootingConfig ReadFrom(string path)
        {
            // EditorFile.ReadValue returns the default for a missing file, so without this check
            // an absent file would silently yield an all-default config.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(null, path);
            }

            ShootingConfig config = new ShootingConfig();
            for (int i = 0; i < config.Keys.Count; i++)
            {
                // {0:D} adds no padding, so i = 0 reads key BUTTON0 and i = 9 reads BUTTON9. The
                // default comes from the ConstList array at the same index, so config.Keys may not
                // be longer than that array.
                config.Keys[i] = EditorFile.ReadValue(IniSections.Keys, string.Format("BUTTON{0:D}", i), ConstList.IniClassKeysDefault[i], path);
            }
            for (int i = 0; i < config.Arrows.Count; i++)
            {
                config.Arrows[i] = EditorFile.ReadValue(IniSections.Keys, ConstList.IniClassArrowsName[i], ConstList.IniClassArrowsDefault[i], path);
            }
            for (int i = 0; i < config.Pads.Count; i++)
            {
                config.Pads[i] = EditorFile.ReadValue(IniSections.Pads, string.Format("BUTTON{0:D}", i), ConstList.IniClassPadsDefault[i], path);
            }

            // The screen and sound lookups default to whatever the new ShootingConfig already
            // holds, not to a ConstList value.
            config.FullScreen = EditorFile.ReadValue(IniSections.Screen, "FULL", config.FullScreen, path);
            config.SyncTimer = EditorFile.ReadValue(IniSections.Screen, "TIMER", config.SyncTimer, path);
            config.SkipFrame = EditorFile.ReadValue(IniSections.Screen, "SKIP", config.SkipFrame, path);
            config.ScreenFilter = EditorFile.ReadValue(IniSections.Screen, "FILTER", config.ScreenFilter, path);
            config.BgmVolume = EditorFile.ReadValue(IniSections.Sound, "VOLUMEBGM", config.BgmVolume, path);
            config.SEVolume = EditorFile.ReadValue(IniSections.Sound, "VOLUMESE", config.SEVolume, path);

            return config;
        }
    }
}
