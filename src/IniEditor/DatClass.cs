using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace KeyConfig.IniEditor
{
    /// <summary>
    /// CONFIG.DAT の内容 (画面のレイアウト、文言、表示・非表示、メッセージ、設定)
    /// </summary>
    public class DatClass
    {
        public DatClass()
        {
            LayoutLength = new Dictionary<string, int>();
            LayoutText = new Dictionary<string, string>();
            LayoutVisible = new Dictionary<string, bool>();
            SystemMessage = new Dictionary<string, string>();
            PadDialogLayoutText = new Dictionary<string, string>();
        }

        /// <summary>
        /// [LayoutLength] 余白や幅など (ピクセル)
        /// </summary>
        public Dictionary<string, int> LayoutLength { get; private set; }

        /// <summary>
        /// [LayoutText] メイン画面の文言
        /// </summary>
        public Dictionary<string, string> LayoutText { get; private set; }

        /// <summary>
        /// [LayoutVisible] 項目の表示・非表示
        /// </summary>
        public Dictionary<string, bool> LayoutVisible { get; private set; }

        /// <summary>
        /// [SystemMessage] メッセージボックスの文言
        /// </summary>
        public Dictionary<string, string> SystemMessage { get; private set; }

        /// <summary>
        /// [PadDialogLayoutText] パッド確認画面の文言
        /// </summary>
        public Dictionary<string, string> PadDialogLayoutText { get; private set; }

        /// <summary>
        /// [Setting] LabelTextAlign 項目名ラベルの文字の位置
        /// </summary>
        public ContentAlignment LabelTextAlign { get; set; }

        /// <summary>
        /// [Setting] BackgroundImagePath の完全パス (指定が無ければ空)
        /// </summary>
        public string BackgroundImageFullPath { get; set; }

        /// <summary>
        /// [Setting] BackgroundImageLayout 背景画像の配置
        /// </summary>
        public ImageLayout BackgroundImageLayout { get; set; }

        /// <summary>
        /// [Setting] UrlLinkPath HPのURL
        /// </summary>
        public string UrlLinkPath { get; set; }

        /// <summary>
        /// [Setting] GameExePath の完全パス (指定が無ければ空)
        /// </summary>
        public string GameExeFullPath { get; set; }
    }
}
