/*
 * Saves a ShootingConfig under the same sections and key names that ShootingConfigReader looks up,
 * with one EditorFile.WriteValue call per entry. Each call rereads and rewrites the whole file. An
 * existing key is replaced in place, a new one lands at the end of its section, and lines the
 * config does not own stay as they are.
 */
using KeyConfig.Util;

namespace KeyConfig.Config
{
    /// <summary>
    /// <see cref="ShootingConfig"/> を CONFIG.INI に書き込みます (IniClassConvert と同じ配置)
    /// </summary>
    static class ShootingConfigWriter
    {
        /// <summary>
        /// ファイルのほかの行はそのまま残します。
        /// </summary>
        internal static void WriteTo(ShootingConfig config, string path)
        {
            for (int i = 0; i < config.Keys.Count; i++)
            {
                EditorFile.WriteValue(IniSections.Keys, string.Format("BUTTON{0:D}", i), config.Keys[i], path);
            }
            for (int i = 0; i < config.Arrows.Count; i++)
            {
                EditorFile.WriteValue(IniSections.Keys, ConstList.IniClassArrowsName[i], config.Arrows[i], path);
            }
            for (int i = 0; i < config.Pads.Count; i++)
            {
                EditorFile.WriteValue(IniSections.Pads, string.Format("BUTTON{0:D}", i), config.Pads[i], path);
            }

            // Booleans go out as 1 or 0, and the reader turns 0 back into false and any other
            // integer into true.
            EditorFile.WriteValue(IniSections.Screen, "FULL", config.FullScreen, path);
            EditorFile.WriteValue(IniSections.Screen, "TIMER", config.SyncTimer, path);
            EditorFile.WriteValue(IniSections.Screen, "SKIP", config.SkipFrame, path);
            EditorFile.WriteValue(IniSections.Screen, "FILTER", config.ScreenFilter, path);
            EditorFile.WriteValue(IniSections.Sound, "VOLUMEBGM", config.BgmVolume, path);
            EditorFile.WriteValue(IniSections.Sound, "VOLUMESE", config.SEVolume, path);
        }
    }
}
