/*
 * Holds UI and message texts keyed by name. The static constructor fills in the defaults, and
 * UpdateDic can later replace them from a KeyNameMap. GetDic falls back to returning the key
 * itself when it is unknown, so callers get a visible name instead of an exception.
 */
using System.Collections.Generic;
using KeyConfig.Map;

namespace KeyConfig
{
    /// <summary>
    /// システムメッセージの文章を保持しておくクラス
    /// </summary>
    public static class SystemDic
    {
        /// <summary>
        /// Dictionary.Add throws on a repeated key, so every key here must be unique. Only keys
        /// added here can later be replaced by UpdateDic.
        /// </summary>
        static SystemDic()
        {
            dic.Add("WindowTitle", "環境カスタムプログラム");
            dic.Add("ButtonOKTitle", "OK");
            dic.Add("ButtonCancelTitle", "キャンセル");
            dic.Add("ButtonCheckTitle", "パッド確認");
            dic.Add("ButtonURLTitle", "HPを開く");
            dic.Add("ButtonGameTitle", "ゲーム起動");
            dic.Add("TextKeybordTitle", "-  キーボード用コンフィグ  -");
            dic.Add("TextGamePadTitle", "-      パッド用コンフィグ      -");
            dic.Add("TextScreenTitle", "画面セッティング");
            dic.Add("TextScreenFull", "フルスクリーン(推奨)");
            dic.Add("TextScreenWindow", "ウィンドウ");
            dic.Add("TextFilterTitle", "画面フィルタ");
            dic.Add("TextFilterOn", "ON");
            dic.Add("TextFilterOff", "OFF");
            dic.Add("TextTimerTitle", "タイマー同期");
            dic.Add("TextTimerOn", "ON");
            dic.Add("TextTimerOff", "OFF");
            dic.Add("TextFrameRateTitle", "フレーム数");
            dic.Add("TextFrameRate60", "60FPS");
            dic.Add("TextFrameRate30", "30FPS");
            dic.Add("TextFrameRate20", "20FPS");
            dic.Add("TextFrameRate15", "15FPS");
            dic.Add("TextBGMVolumeText", "ボリューム (BGM)");
            dic.Add("TextSEVolumeText", "ボリューム (SE)");
            dic.Add("ButtonCloseTitle", "閉じる");
            dic.Add("CheckDirectInput", "DirectInput の認識");
            dic.Add("CheckReadGamePad", "パッドの認識");
            dic.Add("CheckAccessLevel", "アクセス権の確保");
            dic.Add("ExitCancel", "保存しないで終了しますか？");
            dic.Add("ExitSave", "保存しました。");
            dic.Add("ErrorReadGamePad", "ゲームパッドの検出中にエラーが発生しました。");
            dic.Add("ErrorReadConfig", "CONFIG.INI の読み取り中にエラーが発生しました。");
            dic.Add("ErrorWriteConfig", "CONFIG.INI の書き込み中にエラーが発生しました。");
            dic.Add("ErrorNotFoundGamePad", "パッドが見つかりません");
            dic.Add("ErrorNotEnterGamePad", "パッドの入力が取得できません");
            dic.Add("ErrorNotCreateDirectInput", "DirectInput の作成に失敗しました。");
            dic.Add("ErrorNotGameExe", "EXEファイルが見つかりません。");
            dic.Add("ErrorNotRunExe", "ゲームが起動できませんでした。");
            dic.Add("ErrorNotURLLink", "HPを開くことができませんでした。");
        }

        /// <summary>
        /// Static field initializers run before the static constructor body, so dic already exists
        /// when the Add calls run, even though it is declared below them.
        /// </summary>
        private static readonly Dictionary<string, string> dic = new Dictionary<string, string>();

        /// <summary>
        /// 要素を取得します。未定義名はそのまま返します。
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns></returns>
        public static string GetDic(string name)
        {
            // For example, "ButtonOKTitle" gives "OK" and "Foo" gives "Foo". A null name makes
            // ContainsKey throw ArgumentNullException.
            if (dic.ContainsKey(name))
            {
                return dic[name];
            }
            return name;
        }

        /// <summary>
        /// フレンドリ名の定義から更新する
        /// </summary>
        /// <param name="nameMap"></param>
        public static void UpdateDic(KeyNameMap nameMap)
        {
            // The keys are copied into a list first, because assigning dic[key] while enumerating
            // dic.Keys directly would invalidate the enumerator.
            IList<string> keys = new List<string>(dic.Keys);
            foreach (string key in keys)
            {
                // A text is replaced only when ParseSystemMessages returns something other than
                // the key itself. For a replaced key, ParseSystemMessages is called twice.
                if (nameMap.ParseSystemMessages(key) != key)
                {
                    dic[key] = nameMap.ParseSystemMessages(key);
                }
            }
        }
    }
}
