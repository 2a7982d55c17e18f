/*
 * Main window that loads the key configuration and the name dictionary, builds three editors side
 * by side over one shared ShootingConfig, and writes that config back on OK. Load runs in a fixed
 * order: game pad detection, config reading, then dictionary loading and control creation. The
 * first two warn and continue on failure, while a dictionary or layout failure sets initFailed and
 * exits. The editors report changes through EditedChanged, which updates a title mark, and pass
 * focus from key to pad to screen through ProceedFocus. Edited combines the three editors' flags
 * and drives the close prompt, and both OK and game launch clear it after saving.
 */
using KeyConfig.Config;
using KeyConfig.Map;
using KeyConfig.GamePadApi;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.ComponentModel;

namespace KeyConfig
{
    /// <summary>
    /// メインフォームを提供します。
    /// </summary>
    public partial class frmMain : Form
    {
        #region フィールド

        /// <summary>
        /// 設定ファイルのデータです。
        /// </summary>
        private ShootingConfig _shootConfig = null;

        /// <summary>
        /// 辞書ファイルのデータです。
        /// </summary>
        private KeyNameMap _nameMap = null;

        /// <summary>
        /// キーの動作を設定するコントロールです。
        /// </summary>
        private KeyEditor keyEditor = null;

        /// <summary>
        /// ボタンの動作を設定するコントロールです。
        /// </summary>
        private PadEditor padEditor = null;

        /// <summary>
        /// 画面表示モードを設定するコントロールです。
        /// </summary>
        private ScreenEditor screenEditor = null;

        /// <summary>
        /// コントローラの入力を受け取るオブジェクトです。
        /// </summary>
        private GamePad _gamePad = null;

        /// <summary>
        /// ボタンの割り当てを確認するためのフォームです。
        /// </summary>
        private frmPad padWindow = null;

        /// <summary>
        /// ユーザーアプリケーションの初期化に失敗したかを表します。
        /// </summary>
        /// <value>
        /// 初期化に失敗した場合は true。<br />
        /// それ以外は false。
        /// </value>
        private bool initFailed = false;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// <see cref="frmMain"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            // いきなり例外が発生するのを回避するためハンドラを登録します。
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// Load イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // The order matters because the pad object and the config must exist before
            // InitializeEditor builds the editors that take them. These first two steps run before
            // SystemDic.UpdateDic, so their error texts come from whatever SystemDic holds before
            // the dictionary file is read.
            DetectGamePad();
            ReadShootingConfig();
            InitializeEditor();
            if (initFailed)
            {
                // Application.Exit does not stop Load by itself, and keyEditor was not created.
                return;
            }
            // Puts the input caret in the key editor's first box, so key presses go straight to
            // the first key entry.
            this.ActiveControl = keyEditor.FocusTarget;
        }

        /// <summary>
        /// FormClosing イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 編集状態にある場合は警告を表示します。
            if (!initFailed && Edited)
            {
                // initFailed is tested first because Edited reads all three editors, which may not
                // exist after a failed start, and the short-circuit keeps Edited from being
                // evaluated then. Only OK lets the close continue.
                if (MessageBox.Show(
                    SystemDic.GetDic("ExitCancel"),
                    SystemDic.GetDic("WindowTitle"),
                    MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    e.Cancel = true;
                }
            }
            // 終了時にリソースを開放します。
            if (!e.Cancel && _gamePad != null)
            {
                // The pad is disposed only when the close actually goes ahead, so a cancelled
                // close keeps it working. It is null if detection failed.
                _gamePad.Dispose();
            }
        }

        #endregion

        #region プライベートメソッド

        #region システムを初期化時の処理

        /// <summary>
        /// コントローラが接続しているかを検査します。
        /// </summary>
        /// <remarks>
        /// <para>
        /// コントローラが接続されていない場合はエラー処理を行います。<br />
        /// </para>
        /// </remarks>
        private void DetectGamePad()
        {
            try
            {
                // Reading Handle creates the window handle if it does not exist yet. On failure
                // _gamePad stays null, start-up continues, and the pad editor and pad check window
                // are later given null.
                _gamePad = new GamePad(this.Handle);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    SystemDic.GetDic("ErrorReadGamePad"),
                    SystemDic.GetDic("WindowTitle"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                Program.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// 設定ファイルを読み込みます。
        /// </summary>
        /// <remarks>
        /// <para>
        /// この処理が成功すると、<see cref="_shootConfig"/> に読み取った
        /// 設定が格納されます。<br />
        /// </para>
        /// 
        /// <para>
        /// 設定ファイルが存在しない場合や、
        /// 設定ファイルに誤った値が設定されていた場合はエラー処理を行います。<br />
        /// </para>
        /// </remarks>
        private void ReadShootingConfig()
        {
            try
            {
                // On any read failure, a default-constructed ShootingConfig replaces the file's
                // data so the editors still get an object, and start-up continues after the
                // warning.
                _shootConfig = ShootingConfigReader.ReadFrom(KeyConfigPaths.ShootingIni);
            }
            catch (Exception ex)
            {
                _shootConfig = new ShootingConfig();
                MessageBox.Show(
                    SystemDic.GetDic("ErrorReadConfig"),
                    SystemDic.GetDic("WindowTitle"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                Program.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// 辞書ファイルを読み込み、GUIコントロールを初期化します。
        /// </summary>
        /// <remarks>
        /// <para>
        /// この処理が成功すると、<see cref="_nameMap"/> に読み取った
        /// 辞書が格納されます。<br />
        /// </para>
        /// 
        /// <para>
        /// 辞書ファイルが存在しない場合や、
        /// 辞書ファイルに誤った値が設定されていた場合はエラー処理を行います。<br />
        /// </para>
        /// </remarks>
        private void InitializeEditor()
        {
            try
            {
                // The dictionary is pushed into SystemDic before SystemMessagesEditor and
                // CreateComponents, because both read their texts through SystemDic.
                _nameMap = KeyNameMapReader.ReadFrom(KeyConfigPaths.Dictionary);
                SystemDic.UpdateDic(_nameMap);
                SystemMessagesEditor();
                CreateComponents();
            }
            catch (Exception ex)
            {
                // Any failure here, including one thrown while building the editors, is only
                // logged and shows no message box. initFailed tells Load to stop and FormClosing
                // to skip the unsaved-changes prompt.
                Program.WriteLog(ex.ToString());
                initFailed = true;
                Application.Exit();
            }
        }

        /// <summary>
        /// システムメッセージを編集します。
        /// </summary>
        private void SystemMessagesEditor()
        {
            // ウィンドウ要素にシステムメッセージを貼り付けるためプログラムに記載されている日本語を変更する

            // メニューバー
            this.Text = SystemDic.GetDic("WindowTitle");

            // ボタン
            btnOK.Text = SystemDic.GetDic("ButtonOKTitle");
            btnCancel.Text = SystemDic.GetDic("ButtonCancelTitle");
            btnCheck.Text = SystemDic.GetDic("ButtonCheckTitle");
            btnURL.Text = SystemDic.GetDic("ButtonURLTitle");
            btnGame.Text = SystemDic.GetDic("ButtonGameTitle");
        }

        /// <summary>
        /// GUIコントロールを生成します。
        /// </summary>
        private void CreateComponents()
        {
            // All three editors must exist before the sizing below, which reads keyEditor and
            // screenEditor bounds, and before Edited is read anywhere.
            CreateKeyEditor();
            CreatePadEditor();
            CreateScreenEditor();

            int width = screenEditor.Right + 8 + _nameMap.ParseLayout("LayoutRightMargin");
            int height;
            // Height follows whichever reaches lower: the key editor, or the screen editor plus a
            // button row. Example: with keyEditor.Bottom 300, screenEditor.Bottom 200 and a button
            // height of 24, 300 > 232, so height is 308 plus the bottom margin.
            if (keyEditor.Bottom > screenEditor.Bottom + btnOK.Height + 8)
            {
                height = keyEditor.Bottom + 8 + _nameMap.ParseLayout("LayoutBottomMargin");
            }
            else
            {
                height = screenEditor.Bottom + btnOK.Height + 16 + _nameMap.ParseLayout("LayoutBottomMargin");
            }
            // ClientSize must be set before the buttons are placed, because their positions are
            // computed from it.
            ClientSize = new Size(width, height);

            if (!string.IsNullOrEmpty(_nameMap.ParseBackgroundImagePath()))
            {
                this.BackgroundImageLayout = _nameMap.ParseBackgroundImageLayout();
                try
                {
                    // A missing or unreadable image is ignored and the form gets no background
                    // image, though the layout set just before still applies.
                    this.BackgroundImage = Image.FromFile(_nameMap.ParseBackgroundImagePath());
                }
                catch { }
            }

            // OK ボタン
            btnOK.Left = ClientSize.Width - btnOK.Width - 8;
            // Buttons are laid out right to left from the bottom-right corner, with 8 px between
            // OK and Cancel and 16 px between the others.
            btnOK.Top = ClientSize.Height - btnOK.Height - 8;
            // キャンセルボタン
            btnCancel.Left = btnOK.Left - btnCancel.Width - 8;
            btnCancel.Top = btnOK.Top;
            // パッド確認ボタン
            btnCheck.Left = btnCancel.Left - btnCheck.Width - 16;
            btnCheck.Top = btnOK.Top;

            // Entry 0 of the CHECK, URL and GAME groups in the name map decides whether each
            // button shows, and a hidden button is also disabled.
            btnCheck.Enabled = _nameMap.ParseVisible(0, "CHECK");
            btnCheck.Visible = _nameMap.ParseVisible(0, "CHECK");

            // HPを開くボタン
            if (_nameMap.ParseVisible(0, "CHECK"))
            {
                // Each button is placed left of the nearest visible button to its right, so hiding
                // one leaves no gap. The game button can fall back as far as Cancel.
                btnURL.Left = btnCheck.Left - btnURL.Width - 16;
            }
            else
            {
                btnURL.Left = btnCancel.Left - btnURL.Width - 16;
            }
            btnURL.Top = btnOK.Top;

            btnURL.Enabled = _nameMap.ParseVisible(0, "URL");
            btnURL.Visible = _nameMap.ParseVisible(0, "URL");

            // ゲーム実行ボタン
            if (_nameMap.ParseVisible(0, "URL"))
            {
                btnGame.Left = btnURL.Left - btnGame.Width - 16;
            }
            else if (_nameMap.ParseVisible(0, "CHECK"))
            {
                btnGame.Left = btnCheck.Left - btnGame.Width - 16;
            }
            else
            {
                btnGame.Left = btnCancel.Left - btnGame.Width - 16;
            }
            btnGame.Top = btnOK.Top;

            btnGame.Enabled = _nameMap.ParseVisible(0, "GAME");
            btnGame.Visible = _nameMap.ParseVisible(0, "GAME");
        }

        /// <summary>
        /// キー設定用の編集コントロールを生成します。
        /// </summary>
        private void CreateKeyEditor()
        {
            // The key editor sits at the top-left, and its label width, text width and row height
            // come from the dictionary's layout entries.
            keyEditor = new KeyEditor()
            {
                Left = 8,
                Top = 8,
            };
            keyEditor.InitializeEditor(
                _shootConfig,
                _nameMap,
                _nameMap.ParseLayout("LayoutLabelWidth"),
                _nameMap.ParseLayout("LayoutTextWidth"),
                _nameMap.ParseLayout("LayoutLabelHeight"));
            // EditedChanged refreshes the title mark, and ProceedFocus moves focus to the pad
            // editor once the last key box is done.
            keyEditor.EditedChanged += new EventHandler(EditorBase_EditedChanged);
            keyEditor.ProceedFocus += new EventHandler(keyEditor_ProceedFocus);

            this.Controls.Add(keyEditor);
        }

        /// <summary>
        /// パッド設定用の編集コントロールを生成します。
        /// </summary>
        private void CreatePadEditor()
        {
            // Left skips one editor column plus the section margin. Example: label 100, text 80
            // and margin 20 give 216, while the key editor starts at 8 and is 188 wide (100 + 8 +
            // 80), ending at 196 and leaving a 20 px gap.
            padEditor = new PadEditor()
            {
                Left = 16 + _nameMap.ParseLayout("LayoutLabelWidth") + _nameMap.ParseLayout("LayoutTextWidth") + _nameMap.ParseLayout("LayoutSectionMargin"),
                Top = 8,
            };
            padEditor.InitializeEditor(
                _shootConfig,
                _nameMap,
                _gamePad,
                _nameMap.ParseLayout("LayoutLabelWidth"),
                _nameMap.ParseLayout("LayoutTextWidth"),
                _nameMap.ParseLayout("LayoutLabelHeight"));
            padEditor.EditedChanged += new EventHandler(EditorBase_EditedChanged);
            padEditor.ProceedFocus += new EventHandler(padEditor_ProceedFocus);

            this.Controls.Add(padEditor);
        }

        /// <summary>
        /// 画面表示モード設定用の編集コントロールを生成します。
        /// </summary>
        private void CreateScreenEditor()
        {
            // Left is two such columns in, so with the same values it is 24 + 2 × 200 = 424.
            screenEditor = new ScreenEditor()
            {
                Left = 24 + (_nameMap.ParseLayout("LayoutLabelWidth") + _nameMap.ParseLayout("LayoutTextWidth") + _nameMap.ParseLayout("LayoutSectionMargin")) * 2,
                Top = 8,
            };
            // No ProceedFocus handler is wired for the screen editor, so the focus chain ends
            // here.
            screenEditor.InitializeEditor(_shootConfig, _nameMap);
            screenEditor.EditedChanged += new EventHandler(EditorBase_EditedChanged);

            this.Controls.Add(screenEditor);
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// 内部エディタの EditedChanged イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        private void EditorBase_EditedChanged(object sender, EventArgs e)
        {
            // Edited is the combined flag, so the asterisk stays while any of the three editors
            // has changes.
            if (Edited)
            {
                this.Text = string.Format("{0} *", SystemDic.GetDic("WindowTitle"));
            }
            else
            {
                this.Text = SystemDic.GetDic("WindowTitle");
            }
        }

        /// <summary>
        /// keyEditor の ProceedFocus イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        private void keyEditor_ProceedFocus(object sender, EventArgs e)
        {
            // Hands focus from the last key box to the pad editor's first target, and
            // padEditor_ProceedFocus does the same toward the screen editor.
            padEditor.FocusTarget.Focus();
        }

        /// <summary>
        /// padEditor の ProceedFocus イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        private void padEditor_ProceedFocus(object sender, EventArgs e)
        {
            screenEditor.FocusTarget.Focus();
        }

        /// <summary>
        /// Click イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        /// <remarks>
        /// 編集の内容を保存し、アプリケーションを終了します。
        /// </remarks>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Edited is cleared only after a successful write, so the Close below passes
                // FormClosing without the prompt. If the write fails, the form stays open with the
                // edits intact and the error is logged.
                ShootingConfigWriter.WriteTo(_shootConfig, KeyConfigPaths.ShootingIni);
                Edited = false;
                MessageBox.Show(SystemDic.GetDic("ExitSave"));
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    SystemDic.GetDic("ErrorWriteConfig"),
                    SystemDic.GetDic("WindowTitle"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                Program.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// Click イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        /// <remarks>
        /// アプリケーションを終了します。
        /// </remarks>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close goes through FormClosing, which asks for confirmation while there are unsaved
            // edits.
            Close();
        }

        /// <summary>
        /// Click イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        /// <remarks>
        /// 押されたボタンを確認するウィンドウを表示します。
        /// </remarks>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            // A closed pad window is disposed, so a new one is created in that case. Otherwise the
            // existing window is reused and brought forward instead of opening a second one.
            if (padWindow == null || padWindow.IsDisposed)
            {
                padWindow = new frmPad();
                padWindow.InitializeEditor(_gamePad);
            }
            padWindow.Show();
            padWindow.BringToFront();
        }

        /// <summary>
        /// Click イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        /// <remarks>
        /// 指定された Web ページへのリンクを表示します。
        /// </remarks>
        private void btnURL_Click(object sender, EventArgs e)
        {
            // An empty path from the dictionary shows the same error as a failed start.
            string urlPath = _nameMap.ParseURLLinkPath();
            if (string.IsNullOrEmpty(urlPath))
            {
                MessageBox.Show(
                    SystemDic.GetDic("ErrorNotURLLink"),
                    SystemDic.GetDic("WindowTitle"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
            else
            {
                Process browser = null;
                try
                {
                    // Only Win32Exception is caught here, and other exceptions go to the
                    // ThreadException handler. Process.Start can return null when no new process
                    // is started, which is why browser is checked before Dispose. Dispose releases
                    // the Process object without ending the browser.
                    browser = Process.Start(urlPath);
                }
                catch (Win32Exception)
                {
                    MessageBox.Show(
                        SystemDic.GetDic("ErrorNotURLLink"),
                        SystemDic.GetDic("WindowTitle"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                finally
                {
                    if (browser != null)
                    {
                        browser.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Click イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        /// <remarks>
        /// 指定された実行ファイルを実行します。
        /// </remarks>
        private void btnGame_Click(object sender, EventArgs e)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            // The game path comes from the dictionary, and the working directory is set to the
            // executable's folder so the game starts there.
            info.FileName = _nameMap.ParseGameExePath();
            if (string.IsNullOrEmpty(info.FileName))
            {
                MessageBox.Show(
                    SystemDic.GetDic("ErrorNotGameExe"),
                    SystemDic.GetDic("WindowTitle"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
            else
            {
                // ゲームの実行ファイルのパスを設定します。
                info.WorkingDirectory = Path.GetDirectoryName(_nameMap.ParseGameExePath());

                // 編集状態にある場合は保存します。
                // このプログラムとゲーム側で保存先を別々に指定した場合、
                // ゲーム末にこのプログラムに戻ると設定が反映されないように見えるため強制的に保存します。
                if (Edited)
                {
                    // A failed save is logged and reported but does not stop the launch. Edited
                    // then stays true, so the Close after starting the game brings up the
                    // unsaved-changes prompt.
                    try
                    {
                        ShootingConfigWriter.WriteTo(_shootConfig, KeyConfigPaths.ShootingIni);
                        Edited = false;
                        MessageBox.Show(SystemDic.GetDic("ExitSave"));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(
                            SystemDic.GetDic("ErrorWriteConfig"),
                            SystemDic.GetDic("WindowTitle"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                        Program.WriteLog(ex.ToString());
                    }
                }

                Process game = null;
                try
                {
                    // The window closes only after Process.Start succeeds. If Process.Start throws
                    // Win32Exception, the form stays open and game is still null.
                    game = Process.Start(info);
                    Close();
                }
                catch (Win32Exception)
                {
                    MessageBox.Show(
                        SystemDic.GetDic("ErrorNotRunExe"),
                        SystemDic.GetDic("WindowTitle"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    if (game != null)
                    {
                        game.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// ThreadException イベントを処理します。
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト。</param>
        /// <param name="e">イベント引数。</param>
        /// <remarks>
        /// 例外の内容を表示し、アプリケーションを終了します。
        /// </remarks>
        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Shows the full exception text, then sets initFailed before exiting, so FormClosing
            // skips reading Edited and its prompt, which depend on editors that may be missing.
            MessageBox.Show(e.Exception.ToString());
            initFailed = true;
            Application.Exit();
        }

        #endregion

        #endregion

        #region プロパティ

        /// <summary>
        /// 全部の編集コントロールの編集状態を取得または設定します。
        /// </summary>
        /// <value>
        /// 編集の状態。
        /// </value>
        internal bool Edited
        {
            // Reads all three editors without null checks, so it works only after CreateComponents
            // has built them. Code that can run after a failed start checks initFailed first.
            get { return keyEditor.Edited || padEditor.Edited || screenEditor.Edited; }
            // Setting it writes the same value into all three editors, which is how OK and the
            // game launch clear the unsaved state.
            set { keyEditor.Edited = padEditor.Edited = screenEditor.Edited = value; }
        }

        #endregion
    }
}
