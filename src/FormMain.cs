/*
 * Builds the main settings window. On load it reads the dat data that holds every caption, margin
 * and message, then the ini settings, then probes for a gamepad, and places three editor user
 * controls side by side with a row of buttons below them. The dat data must load first, because
 * every later step and every error message reads from it; if it fails, the form sets initFailed
 * and asks the application to exit. The editors share one ini object and one gamepad object and
 * report changes through EditedChanged. The combined Edited property marks the title and drives
 * saving in OK and game launch, and the unsaved-changes prompt on close.
 */
using KeyConfig.FormMainUserControl;
using KeyConfig.GamePadApi;
using KeyConfig.IniEditor;
using KeyConfig.Util;
using KeyConfig.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace KeyConfig
{
    /// <summary>
    /// Real setup happens in FormMain_Load rather than the constructor, because the window handle
    /// needed by GamePad and the dat captions are only used once the form loads.
    /// </summary>
    public class FormMain : Form
    {
        #region デザイナ

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases designer components only on an explicit Dispose, not from a finalizer; the
        /// gamepad is released separately in FormMain_FormClosing.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonOk.AutoSize = true;
            this.buttonOk.Location = new System.Drawing.Point(197, 227);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(116, 227);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormMain
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.Text = "環境カスタムプログラム";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Designer-made buttons; CreateButton later replaces their captions and positions from the
        /// dat data, while the click handlers wired in InitializeComponent stay as they are.
        /// </summary>
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;

        #endregion

        #region フィールド

        /// <summary>
        /// ini クラス
        /// </summary>
        private IniClass iniClass;

        /// <summary>
        /// dat クラス
        /// </summary>
        private DatClass datClass;

        /// <summary>
        /// キー設定のユーザコントロールクラス
        /// </summary>
        private UserControlKey userControlKey;

        /// <summary>
        /// ゲームパッド設定のユーザコントロールクラス
        /// </summary>
        private UserControlPad userControlPad;

        /// <summary>
        /// 画面設定のユーザコントロールクラス
        /// </summary>
        private UserControlScreen userControlScreen;

        /// <summary>
        /// 動作確認ボタン
        /// </summary>
        private Button buttonCheck;

        /// <summary>
        /// URLリンクボタン
        /// </summary>
        private Button buttonUrl;

        /// <summary>
        /// ゲーム起動ボタン
        /// </summary>
        private Button buttonGame;

        /// <summary>
        /// ゲームパッドクラス
        /// </summary>
        private GamePad gamePad;

        /// <summary>
        /// ゲームパッドステート確認画面クラス
        /// </summary>
        private FormPad formPad;

        /// <summary>
        /// 初期化に失敗したか
        /// </summary>
        private bool initFailed;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 仮初期化を行います
        /// </summary>
        public FormMain()
        {
            InitializeComponent();
            // Subscribes to the process-wide event for unhandled UI-thread exceptions, so any
            // uncaught error in a handler is logged, reported and ends the application.
            Application.ThreadException += new ThreadExceptionEventHandler( Application_ThreadException );
        }

        #endregion

        #region メソッド

        /// <summary>
        /// データのロード完了後に発生するイベントハンドラです
        /// </summary>
        /// <param name="sender">
        /// イベント発行元
        /// </param>
        /// <param name="e">
        /// イベント引数
        /// </param>
        private void FormMain_Load(object sender,EventArgs e)
        {
            // dat クラスを読み込みます
            ReadDatClass();
            // Without dat data there are no layout values or captions, so the rest of setup is
            // skipped; Application.Exit has already been requested by ReadDatClass.
            if( initFailed )
            {
                return;
            }

            // ini クラスを読み込みます
            ReadIniClass();

            // ゲームパッドを認識します
            DetectGamePad();

            // フォームを初期化します
            SuspendLayout();
            // Columns are placed left to right, each starting after the previous control's Right
            // plus the section margin. For example, with left margin 8, key editor width 200 and
            // section margin 10, the pad editor's Left is 218. Because each position depends on
            // the one before, these calls must keep this order.
            CreateUserControlKey( datClass.LayoutLength["LayoutLeftMargin"],datClass.LayoutLength["LayoutTopMargin"] );
            CreateUserControlPad( (userControlKey.Right + datClass.LayoutLength["LayoutSectionMargin"]),datClass.LayoutLength["LayoutTopMargin"] );
            CreateUserControlScreen( (userControlPad.Right + datClass.LayoutLength["LayoutSectionMargin"]),datClass.LayoutLength["LayoutTopMargin"] );
            // CreateThisLayout measures the editors' final positions, and CreateButton measures
            // the resulting ClientSize, so both run after the editors and in this order.
            CreateThisLayout();
            CreateButton();
            ResumeLayout();

            // キー設定にフォーカスします
            ActiveControl = userControlKey.FocusTarget;
        }

        /// <summary>
        /// DatClass を読み込みます
        /// </summary>
        private void ReadDatClass()
        {
            // dat クラスを読み込みます
            try
            {
                // A failure here is fatal to startup, since every later caption, margin and
                // message is looked up in datClass.
                datClass = DatClassConvert.ReadDatClass();
            }
            catch( Exception ex )
            {
                Program.WriteLog( ex.ToString() );
                MessageBox.Show( "Read Error KeyConfig.Dat","Dat File Read Error",
                    MessageBoxButtons.OK,MessageBoxIcon.Warning );
                // initFailed stops FormMain_Load from continuing and suppresses the
                // unsaved-changes prompt in FormMain_FormClosing, where the editors read by Edited
                // would not exist.
                initFailed = true;
                Application.Exit();
                return;
            }
        }

        /// <summary>
        /// ini クラスを読み込みます
        /// </summary>
        private void ReadIniClass()
        {
            // ini クラスを読み込みます
            try
            {
                // Runs after ReadDatClass so that the error message below can be taken from
                // datClass.
                iniClass = IniClassConvert.ReadIniClass();
            }
            catch( Exception ex )
            {
                // 初期値で ini クラスを作成します
                Program.WriteLog( ex.ToString() );
                // An unreadable ini falls back to a default-constructed IniClass, so the user can
                // still edit and save instead of the program stopping.
                iniClass = new IniClass();
                MessageBox.Show( datClass.SystemMessage["ErrorReadIniConfig"],datClass.LayoutText["WindowTitle"],
                    MessageBoxButtons.OK,MessageBoxIcon.Warning );
            }
        }

        /// <summary>
        /// ゲームパッドをチェックします
        /// </summary>
        private void DetectGamePad()
        {
            // ゲームパッドの認識を行います
            if( File.Exists( "gamepad.dll") )
            {
                // ゲームパッドを確認します
                try
                {
                    // Construction is attempted only when gamepad.dll exists, looked up relative
                    // to the current directory; the form's window handle is passed to the gamepad.
                    gamePad = new GamePad( Handle );
                }
                catch( Exception ex )
                {
                    // 初期化に失敗しても起動できるようにします
                    if( gamePad != null )
                    {
                        gamePad.Dispose();
                    }
                    // With gamePad null the form still starts: the pad editor receives null and
                    // CreateButton does not create the check button.
                    gamePad = null;
                    Program.WriteLog( ex.ToString() );
                    MessageBox.Show( datClass.SystemMessage["ErrorReadGamePad"], datClass.LayoutText["WindowTitle"],
                        MessageBoxButtons.OK,MessageBoxIcon.Warning );
                }
            }
            else
            {
                // 一応、state の再生確認機能は残します
                gamePad = null;
                // A missing DLL is reported but does not stop startup; the same null-gamePad path
                // as a failed construction follows.
                MessageBox.Show( datClass.SystemMessage["ErrorNotFoundGamePadDll"], datClass.LayoutText["WindowTitle"],
                    MessageBoxButtons.OK,MessageBoxIcon.Warning );
            }
        }

        /// <summary>
        /// キー設定のユーザコントロールを作成します
        /// </summary>
        /// <param name="aLeft">
        /// X位置
        /// </param>
        /// <param name="aTop">
        /// Y位置
        /// </param>
        private void CreateUserControlKey( int aLeft,int aTop )
        {
            // All three editors receive the same iniClass instance, and buttonOk_Click writes that
            // instance without reading anything back from the editors.
            userControlKey = new UserControlKey();
            userControlKey.Left = aLeft;
            userControlKey.Top = aTop;
            userControlKey.InitializeEditor( iniClass,datClass );
            // The three editors share one EditedChanged handler, which recomputes the title from
            // the combined Edited flag.
            userControlKey.EditedChanged += new EventHandler( UserControlBase_EditedChanged );
            // ProceedFocus chains focus from the key editor to the pad editor, and the pad editor
            // chains on to the screen editor; the screen editor has no onward link.
            userControlKey.ProceedFocus += new EventHandler( UserControlKey_ProceedFocus );
            Controls.Add( userControlKey );
        }

        /// <summary>
        /// ゲームパッド設定のユーザコントロールを作成します
        /// </summary>
        /// <param name="aLeft">
        /// X位置
        /// </param>
        /// <param name="aTop">
        /// Y位置
        /// </param>
        private void CreateUserControlPad( int aLeft,int aTop )
        {
            // gamePad may be null here and is passed to both the constructor and InitializeEditor.
            userControlPad = new UserControlPad( gamePad );
            userControlPad.Left = aLeft;
            userControlPad.Top = aTop;
            userControlPad.InitializeEditor( iniClass,datClass,gamePad );
            userControlPad.EditedChanged += new EventHandler( UserControlBase_EditedChanged );
            userControlPad.ProceedFocus += new EventHandler( UserControlPad_ProceedFocus );
            Controls.Add( userControlPad );
        }

        /// <summary>
        /// 画面設定のユーザコントロールを作成します
        /// </summary>
        /// <param name="aLeft">
        /// X位置
        /// </param>
        /// <param name="aTop">
        /// Y位置
        /// </param>
        private void CreateUserControlScreen( int aLeft,int aTop )
        {
            userControlScreen = new UserControlScreen();
            userControlScreen.Left = aLeft;
            userControlScreen.Top = aTop;
            userControlScreen.InitializeEditor( iniClass,datClass );
            userControlScreen.EditedChanged += new EventHandler( UserControlBase_EditedChanged );
            Controls.Add( userControlScreen );
        }

        /// <summary>
        /// ユーザコントロールの 編集状態に変化があると発生するイベントハンドラです
        /// </summary>
        /// <param name="sender">
        /// イベント発行元
        /// </param>
        /// <param name="e">
        /// イベント引数
        /// </param>
        private void UserControlBase_EditedChanged( object sender,EventArgs e )
        {
            // Edited ORs the three editors' flags, so the marker stays while any one editor still
            // has changes; a title of "X" becomes "X *".
            if( Edited )
            {
                // 値が変わっている場合
                Text = string.Format( "{0} *",datClass.LayoutText["WindowTitle"] );
            }
            else
            {
                // 値が変わっていない場合
                Text = datClass.LayoutText["WindowTitle"];
            }
        }

        /// <summary>
        /// ユーザコントロール(キー設定)のフォーカスが移譲した際に発生するイベントハンドラです
        /// </summary>
        /// <param name="sender">
        /// イベント発行元
        /// </param>
        /// <param name="e">
        /// イベント引数
        /// </param>
        private void UserControlKey_ProceedFocus( object sender,EventArgs e )
        {
            // フォーカスを移譲する
            if( userControlPad.FocusTarget != null )
            {
                // When the next editor exposes no FocusTarget, focus stays where it is.
                userControlPad.FocusTarget.Focus();
            }
        }

        /// <summary>
        /// ユーザコントロール(ゲームパッド設定)のフォーカスが移譲した際に発生するイベントハンドラです
        /// </summary>
        /// <param name="sender">
        /// イベント発行元
        /// </param>
        /// <param name="e">
        /// イベント引数
        /// </param>
        private void UserControlPad_ProceedFocus( object sender, EventArgs e )
        {
            // フォーカスを移譲する
            if( userControlScreen.FocusTarget != null )
            {
                userControlScreen.FocusTarget.Focus();
            }
        }

        /// <summary>
        /// フォームの外見を作成します
        /// </summary>
        private void CreateThisLayout()
        {
            // フォームの大きさを図ります
            int width = userControlScreen.Right + datClass.LayoutLength["LayoutRightMargin"];
            int height;
            // The height must fit the taller of the key editor and the screen editor plus the
            // button row below it. Example: key Bottom 300, screen Bottom 200, button margin 8,
            // button height 23; 300 > 231, so height is 300 plus the bottom margin.
            if( userControlKey.Bottom > (userControlScreen.Bottom + datClass.LayoutLength["LayoutButtonMargin"] + buttonOk.Height) )
            {
                height = userControlKey.Bottom + datClass.LayoutLength["LayoutBottomMargin"];
            }
            else
            {
                height = userControlScreen.Bottom + datClass.LayoutLength["LayoutButtonMargin"] + buttonOk.Height + datClass.LayoutLength["LayoutBottomMargin"];
            }

            // 指定された大きさよりも フォームが小さくなる場合は、指定された大きさを補正します
            if( width < datClass.LayoutLength["LayoutAllWidth"] )
            {
                width = datClass.LayoutLength["LayoutAllWidth"];
            }
            if( height < datClass.LayoutLength["LayoutAllHeight"] )
            {
                height = datClass.LayoutLength["LayoutAllHeight"];
            }

            // フォームを設定します
            Text = datClass.LayoutText["WindowTitle"];
            // ClientSize must be final here, because CreateButton anchors every button to its
            // bottom-right corner.
            ClientSize = new Size( width,height );
            // Any exception from Image.FromFile leaves the form without a background instead of
            // stopping startup.
            if( !string.IsNullOrEmpty( datClass.BackgroundImageFullPath ) )
            {
                BackgroundImageLayout = datClass.BackgroundImageLayout;
                try
                {
                    BackgroundImage = Image.FromFile( datClass.BackgroundImageFullPath);
                }
                catch
                {
                    BackgroundImage = null;
                }
            }
        }

        /// <summary>
        /// ボタンを作成します
        /// </summary>
        private void CreateButton()
        {
            // The button margin doubles as the horizontal gap between buttons, and left tracks the
            // left edge of the most recently placed button, so each optional button goes to the
            // left of the previous one.
            int width = datClass.LayoutLength["LayoutButtonMargin"];
            int left = 0;

            // 確定ボタン
            buttonOk.Text = datClass.LayoutText["ButtonOk"];
            // Example: client width 600, OK width 75, right margin 10 gives OK Left 515; Cancel
            // width 75 with gap 8 then gives Cancel Left 432.
            left = buttonOk.Left = ClientSize.Width - buttonOk.Width - datClass.LayoutLength["LayoutRightMargin"];
            buttonOk.Top = ClientSize.Height - buttonOk.Height - datClass.LayoutLength["LayoutBottomMargin"];

            // キャンセルボタン
            buttonCancel.Text = datClass.LayoutText["ButtonCancel"];
            left = buttonCancel.Left = left - buttonCancel.Width - width;
            buttonCancel.Top = buttonOk.Top;

            // 動作確認ボタン
            if( datClass.LayoutVisible["ButtonCheckVisible"] && gamePad != null )
            {
                buttonCheck = new Button();
                buttonCheck.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Right );
                buttonCheck.AutoSize = true;
                buttonCheck.Size = new Size( 80,24 );
                buttonCheck.Text = datClass.LayoutText["ButtonCheck"];
                buttonCheck.UseVisualStyleBackColor = true;
                left = buttonCheck.Left = left - buttonCheck.Width - width;
                buttonCheck.Top = buttonOk.Top;
                buttonCheck.Click += new EventHandler( buttonCheck_Click );
                Controls.Add( buttonCheck );
            }

            // URLボタン
            if( datClass.LayoutVisible["ButtonUrlVisible"] )
            {
                buttonUrl = new Button();
                buttonUrl.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Right );
                buttonUrl.AutoSize = true;
                buttonUrl.Size = new Size( 80,24 );
                buttonUrl.Text = datClass.LayoutText["ButtonUrl"];
                buttonUrl.UseVisualStyleBackColor = true;
                left = buttonUrl.Left = left - buttonUrl.Width - width;
                buttonUrl.Top = buttonOk.Top;
                buttonUrl.Click += new EventHandler( buttonUrl_Click );
                Controls.Add( buttonUrl );
            }

            // ゲーム起動ボタン
            if( datClass.LayoutVisible["ButtonGameVisible"] )
            {
                buttonGame = new Button();
                buttonGame.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Right );
                buttonGame.AutoSize = true;
                buttonGame.Size = new Size( 80,24 );
                buttonGame.Text = datClass.LayoutText["ButtonGame"];
                buttonGame.UseVisualStyleBackColor = true;
                // left is not updated here because the game button is the last in the row.
                buttonGame.Left = left - buttonGame.Width - width;
                buttonGame.Top = buttonOk.Top;
                buttonGame.Click += new EventHandler( buttonGame_Click );
                Controls.Add( buttonGame );
            }
        }

        /// <summary>
        /// 確定ボタンをクリックすると発生するイベントハンドラです
        /// </summary>
        /// <param name="sender">
        /// イベント発行元
        /// </param>
        /// <param name="e">
        /// イベント引数
        /// </param>
        private void buttonOk_Click( object sender,EventArgs e )
        {
            // ini 書き込み中のエラーをキャッチします
            try
            {
                // Edited is cleared before Close so FormMain_FormClosing does not ask about
                // unsaved changes. On a write failure the exception skips both lines, and the form
                // stays open with its edit state unchanged.
                IniClassConvert.WriteIniClass( iniClass );
                Edited = false;
                MessageBox.Show( datClass.SystemMessage["ExitSave"] );
                Close();
            }
            catch( Exception ex )
            {
                Program.WriteLog( ex.ToString() );
                MessageBox.Show( datClass.SystemMessage["ErrorWriteIniConfig"],datClass.LayoutText["WindowTitle"],
                    MessageBoxButtons.OK,MessageBoxIcon.Warning );
            }
        }

        /// <summary>
        /// キャンセルボタンをクリックすると発生するイベントハンドラです
        /// </summary>
        /// <param name="sender">
        /// イベント発行元
        /// </param>
        /// <param name="e">
        /// イベント引数
        /// </param>
        private void buttonCancel_Click( object sender,EventArgs e )
        {
            // Close still runs FormMain_FormClosing, so unsaved edits bring up the confirmation
            // prompt before the window goes.
            Close();
        }

        /// <summary>
        /// 動作確認ボタンをクリックすると発生するイベントハンドラです
        /// </summary>
        /// <param name="sender">
        /// イベント発行元
        /// </param>
        /// <param name="e">
        /// イベント引数
        /// </param>
        private void buttonCheck_Click( object sender,EventArgs e )
        {
            // 再生画面が閉じられている場合は新しくフォームを作る
            if( formPad == null || formPad.IsDisposed )
            {
                // The status window is reused while it is open and rebuilt once it has been
                // closed, since closing a form shown with Show disposes it. gamePad is non-null
                // here because the check button exists only in that case.
                formPad = new FormPad( datClass );
                formPad.InitializeEditor( gamePad );
            }

            // フォームを表示します
            formPad.Show();
            formPad.BringToFront();
        }

        /// <summary>
        /// URLリンクボタンをクリックすると発生するイベントハンドラです
        /// </summary>
        /// <param name="sender">
        /// イベント発行元
        /// </param>
        /// <param name="e">
        /// イベント引数
        /// </param>
        private void buttonUrl_Click( object sender,EventArgs e )
        {
            Process p = null;
            try
            {
                // Process.Start opens UrlLinkPath through the shell; only Win32Exception is
                // caught, and any returned Process object is disposed at once without waiting for
                // it.
                p = Process.Start( datClass.UrlLinkPath );
            }
            catch( System.ComponentModel.Win32Exception )
            {
                MessageBox.Show( datClass.SystemMessage["ErrorNotUrlLink"], datClass.LayoutText["WindowTitle"],
                    MessageBoxButtons.OK,MessageBoxIcon.Warning );
            }
            finally
            {
                if( p != null )
                {
                    p.Dispose();
                }
            }
        }

        /// <summary>
        /// ゲーム起動ボタンをクリックすると発生するイベントハンドラです
        /// </summary>
        /// <param name="sender">
        /// イベント発行元
        /// </param>
        /// <param name="e">
        /// イベント引数
        /// </param>
        private void buttonGame_Click( object sender,EventArgs e )
        {
            // 変更されていれば 保存する
            if( Edited )
            {
                // ini 書き込み中のエラーをキャッチします
                try
                {
                    // A failed save does not stop the launch below; only the message is shown and
                    // Edited stays true.
                    IniClassConvert.WriteIniClass( iniClass );
                    Edited = false;
                    MessageBox.Show( datClass.SystemMessage["ExitSave"] );
                }
                catch( Exception ex )
                {
                    Program.WriteLog( ex.ToString() );
                    MessageBox.Show( datClass.SystemMessage["ErrorWriteIniConfig"],datClass.LayoutText["WindowTitle"],
                        MessageBoxButtons.OK,MessageBoxIcon.Warning );
                }
            }

            // ゲームを起動する
            try
            {
                // An ArgumentException anywhere in this block is reported with the same message as
                // a missing target.
                RunShortcut runShortcut = new RunShortcut( datClass.GameExeFullPath);

                // ショートカットが存在しない場合は起動できないのでメッセージを表示する
                if(!runShortcut.checkFileExist() )
                {
                    MessageBox.Show( datClass.SystemMessage["ErrorNotRunExe"], datClass.LayoutText["WindowTitle"],
                        MessageBoxButtons.OK, MessageBoxIcon.Warning );
                }
                else
                {
                    // ゾーンIDが 3 になっていたら、ゾーンIDを直してから起動する
                    if( runShortcut.getZoneId() == "3" )
                    {
                        runShortcut.setZoneId( "0" );
                    }

                    // ゲームを起動する
                    runShortcut.runShortcut();
                    // After a successful save Edited is false, so the window closes without a
                    // prompt; if the save failed, FormMain_FormClosing still asks the user.
                    Close();
                }
            }
            catch( ArgumentException )
            {
                // 指定されたゲームのパスが間違っている可能性があり、ゲームが起動しないため
                MessageBox.Show( datClass.SystemMessage["ErrorNotRunExe"], datClass.LayoutText["WindowTitle"],
                    MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
            catch
            // 知らない例外であれば、例外機能へ誘導する
            {
                // Any other exception is rethrown so that it reaches Application_ThreadException,
                // which logs it and exits.
                throw;
            }
        }

        /// <summary>
        /// 閉じるボタンが押されると発生するイベントハンドラです
        /// </summary>
        /// <param name="sender">
        /// イベント発行元
        /// </param>
        /// <param name="e">
        /// イベント引数
        /// </param>
        private void FormMain_FormClosing( object sender,FormClosingEventArgs e )
        {
            // フォームが閉じられる前に確認画面を挟む
            if( ( !initFailed ) && Edited )
            {
                // Any answer other than OK cancels the close, which also keeps the gamepad alive
                // below.
                DialogResult result = MessageBox.Show( datClass.SystemMessage["ExitCancel"], datClass.LayoutText["WindowTitle"], MessageBoxButtons.OKCancel );
                if( result != DialogResult.OK )
                {
                    // キャンセル
                    e.Cancel = true;
                }
            }

            // ゲームパッドをDisposeします
            if( !e.Cancel  && gamePad != null )
            {
                // The gamepad is disposed only when the close will actually go ahead; after a
                // cancelled close it stays in use by the pad editor.
                gamePad.Dispose();
            }
        }

        /// <summary>
        /// 未処理の例外が発生した際に発生するイベントハンドラです
        /// </summary>
        /// <param name="sender">
        /// イベント発行元
        /// </param>
        /// <param name="e">
        /// イベント引数
        /// </param>
        private void Application_ThreadException( object sender,ThreadExceptionEventArgs e )
        {
            // Logs the exception, then sets initFailed so that the FormClosing raised by
            // Application.Exit skips the unsaved-changes prompt.
            Program.WriteLog( e.Exception.ToString() );
            MessageBox.Show( datClass.SystemMessage["ErrorUnexpected"], datClass.LayoutText["WindowTitle"],
                MessageBoxButtons.OK, MessageBoxIcon.Warning );
            initFailed = true;
            Application.Exit();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 値が変更されれば true、そうでなければ false を関連付けます
        /// </summary>
        internal Boolean Edited
        {
            get
            {
                // Reads all three editors, so it is only valid after FormMain_Load has created
                // them.
                return userControlKey.Edited || userControlPad.Edited || userControlScreen.Edited;
            }
            set
            {
                // Assigns the same value to all three editors, for example false after a
                // successful save.
                userControlKey.Edited = userControlPad.Edited = userControlScreen.Edited = value;
            }
        }
        #endregion
    }
}
