namespace KeyConfig
{
    /// <summary>
    /// ファイル名と ini の初期値の一覧
    /// </summary>
    public static class ConstList
    {
        #region ファイル名 (作業フォルダ)

        /// <summary>
        /// 画面レイアウトと文言の dat ファイル
        /// </summary>
        public static readonly string FilePathDat = "CONFIG.DAT";

        /// <summary>
        /// ゲームの設定 ini ファイル
        /// </summary>
        public static readonly string FilePathIni = "CONFIG.INI";

        /// <summary>
        /// ログファイル
        /// </summary>
        public static readonly string FilePathLog = "KEYCONFIG.LOG.TXT";

        #endregion

        #region ini の初期値

        /// <summary>
        /// キーボードのボタン0～9 (Z X C V A S D F Q W)
        /// </summary>
        public static readonly int[] IniClassKeysDefault = { 90, 88, 67, 86, 65, 83, 68, 70, 81, 87 };

        /// <summary>
        /// カーソル (上 下 左 右)
        /// </summary>
        public static readonly int[] IniClassArrowsDefault = { 38, 40, 37, 39 };

        /// <summary>
        /// カーソルの ini キー名
        /// </summary>
        public static readonly string[] IniClassArrowsName = { "UP", "DOWN", "LEFT", "RIGHT" };

        /// <summary>
        /// カーソルの dat 項目名
        /// </summary>
        public static readonly string[] DatClassArrowsName = { "Up", "Down", "Left", "Right" };

        /// <summary>
        /// パッドのボタン0～9
        /// </summary>
        public static readonly int[] IniClassPadsDefault = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

        public static readonly bool IniClassFullScreenDefault = true;
        public static readonly int IniClassWindowSizeDefault = 0;
        public static readonly bool IniClassSyncTimerDefault = false;
        public static readonly int IniClassSkipFrameDefault = 0;
        public static readonly bool IniClassScreenFilterDefault = false;
        public static readonly int IniClassBgmVolumeDefault = 80;
        public static readonly int IniClassSeVolumeDefault = 80;

        #endregion
    }
}
