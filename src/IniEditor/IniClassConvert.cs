/*
 * Reads and writes the settings held by IniClass to the INI file at ConstList.FilePathIni through
 * Util.EditorFile, key by key. ReadIniClass and WriteIniClass visit the same sections and keys, so
 * a written value is read back into the same field. Key and pad bindings go to KEYCONFIG and
 * PADCONFIG, and display and sound settings go to SCREEN and SOUND.
 */
using System;

namespace KeyConfig.IniEditor
{
    public static class IniClassConvert
    {
        /// <summary>
        /// The path is read once, when the class is first used.
        /// </summary>
        static string filePath = ConstList.FilePathIni;

        /// <summary>
        /// CAPRICE.INIの設定を読み込みます。
        /// </summary>
        /// <returns><see cref="IniClass"/></returns>
        public static IniClass ReadIniClass()
        {
            IniClass iniClass = new IniClass();

            // Loop bounds come from the default arrays, so Keys, Arrows and Pads need at least
            // that many entries. Keys are named BUTTON0, BUTTON1 and so on, with the matching
            // ConstList default passed as the fallback.
            for (int i = 0; i < ConstList.IniClassKeysDefault.Length; i++)
            {
                iniClass.Keys[i] = Util.EditorFile.ReadValue("KEYCONFIG", string.Format("BUTTON{0:D}", i), ConstList.IniClassKeysDefault[i], filePath);
            }
            for (int i = 0; i < ConstList.IniClassArrowsDefault.Length; i++)
            {
                // Arrow key names come from IniClassArrowsName, paired with IniClassArrowsDefault
                // by index.
                iniClass.Arrows[i] = Util.EditorFile.ReadValue("KEYCONFIG", ConstList.IniClassArrowsName[i], ConstList.IniClassArrowsDefault[i], filePath);
            }
            for (int i = 0; i < ConstList.IniClassPadsDefault.Length; i++)
            {
                iniClass.Pads[i] = Util.EditorFile.ReadValue("PADCONFIG", string.Format("BUTTON{0:D}", i), ConstList.IniClassPadsDefault[i], filePath);
            }
            
            // For these settings, the fallback is the field's current value, so a fresh IniClass
            // supplies the default.
            iniClass.FullScreen = Util.EditorFile.ReadValue("SCREEN", "FULL", iniClass.FullScreen, filePath);
            iniClass.WindowSize = Util.EditorFile.ReadValue("SCREEN", "SIZE", iniClass.WindowSize, filePath);
            iniClass.SyncTimer = Util.EditorFile.ReadValue("SCREEN", "TIMER", iniClass.SyncTimer, filePath);
            iniClass.SkipFrame = Util.EditorFile.ReadValue("SCREEN", "SKIP", iniClass.SkipFrame, filePath);
            iniClass.ScreenFilter = Util.EditorFile.ReadValue("SCREEN", "FILTER", iniClass.ScreenFilter, filePath);

            iniClass.BgmVolume = Util.EditorFile.ReadValue("SOUND", "VOLUMEBGM", iniClass.BgmVolume, filePath);
            iniClass.SeVolume = Util.EditorFile.ReadValue("SOUND", "VOLUMESE", iniClass.SeVolume, filePath);

            return iniClass;
        }

        /// <summary>
        /// CAPRICE.INIに設定を書き込みます。
        /// </summary>
        /// <param name="aIniClass">CAPRICE.INIに書き込む内容</param>
        public static void WriteIniClass(IniClass aIniClass)
        {
            if (aIniClass == null)
            {
                throw new ArgumentNullException("IniClass");
            }

            // The loops and key names mirror ReadIniClass. Changing a name or a count in one
            // method but not the other means a saved value is no longer read back into the same
            // field.
            for (int i = 0; i < ConstList.IniClassKeysDefault.Length; i++)
            {
                Util.EditorFile.WriteValue("KEYCONFIG", string.Format("BUTTON{0:D}", i), aIniClass.Keys[i], filePath);
            }
            for (int i = 0; i < ConstList.IniClassArrowsDefault.Length; i++)
            {
                Util.EditorFile.WriteValue("KEYCONFIG", ConstList.IniClassArrowsName[i], aIniClass.Arrows[i], filePath);
            }
            for (int i = 0; i < ConstList.IniClassPadsDefault.Length; i++)
            {
                Util.EditorFile.WriteValue("PADCONFIG", string.Format("BUTTON{0:D}", i), aIniClass.Pads[i], filePath);
            }

            Util.EditorFile.WriteValue("SCREEN", "FULL", aIniClass.FullScreen, filePath);
            Util.EditorFile.WriteValue("SCREEN", "SIZE", aIniClass.WindowSize, filePath);
            Util.EditorFile.WriteValue("SCREEN", "TIMER", aIniClass.SyncTimer, filePath);
            Util.EditorFile.WriteValue("SCREEN", "SKIP", aIniClass.SkipFrame, filePath);
            Util.EditorFile.WriteValue("SCREEN", "FILTER", aIniClass.ScreenFilter, filePath);

            Util.EditorFile.WriteValue("SOUND", "VOLUMEBGM", aIniClass.BgmVolume, filePath);
            Util.EditorFile.WriteValue("SOUND", "VOLUMESE", aIniClass.SeVolume, filePath);
        }
    }
}
