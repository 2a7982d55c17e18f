namespace KeyConfig.Config
{
    /// <summary>
    /// iniファイルのセクション
    /// </summary>
    public class IniSections
    {
        /// <summary>
        /// iniファイルのキーのセクション
        /// </summary>
        public static readonly string Keys = "KEYCONFIG";
        /// <summary>
        /// iniファイルのパッドのセクション
        /// </summary>
        public static readonly string Pads = "PADCONFIG";
        /// <summary>
        /// iniファイルの画面のセクション
        /// </summary>
        public static readonly string Screen = "SCREEN";
        /// <summary>
        /// iniファイルの音のセクション
        /// </summary>
        public static readonly string Sound = "SOUND";
    }
}
