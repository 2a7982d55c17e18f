/*
 * Shows a small read-only status window for the gamepad. Three disabled check boxes report whether
 * DirectInput was created, a device was found and the device was acquired, and the title switches
 * to an error for the first failing step. Captions come from the dat object passed to the
 * constructor; InitializeEditor must then be called with the gamepad to fill in the state. While
 * alive, the window also shows unhandled UI-thread exceptions and closes itself, and it detaches
 * that handler when disposed.
 */
using KeyConfig.GamePadApi;
using KeyConfig.IniEditor;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace KeyConfig
{
    public class FormPad : Form
    {
        #region デザイナ

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            if( disposing )
            {
                // Removes the handler added in the constructor; delegates compare by target and
                // method, so this new instance matches it. Without this, the static event would
                // keep the disposed window referenced.
                Application.ThreadException -= new ThreadExceptionEventHandler( Application_ThreadException );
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
            this.chkDirectInput = new System.Windows.Forms.CheckBox();
            this.chkPad = new System.Windows.Forms.CheckBox();
            this.chkAccess = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkDirectInput
            // 
            this.chkDirectInput.AutoSize = true;
            this.chkDirectInput.Enabled = false;
            this.chkDirectInput.Location = new System.Drawing.Point(8, 8);
            this.chkDirectInput.Name = "chkDirectInput";
            this.chkDirectInput.Size = new System.Drawing.Size(118, 16);
            this.chkDirectInput.TabIndex = 1;
            this.chkDirectInput.Text = "DirectInput の認識";
            this.chkDirectInput.UseVisualStyleBackColor = true;
            // 
            // chkPad
            // 
            this.chkPad.AutoSize = true;
            this.chkPad.Enabled = false;
            this.chkPad.Location = new System.Drawing.Point(8, 32);
            this.chkPad.Name = "chkPad";
            this.chkPad.Size = new System.Drawing.Size(84, 16);
            this.chkPad.TabIndex = 2;
            this.chkPad.Text = "パッドの認識";
            this.chkPad.UseVisualStyleBackColor = true;
            // 
            // chkAccess
            // 
            this.chkAccess.AutoSize = true;
            this.chkAccess.Enabled = false;
            this.chkAccess.Location = new System.Drawing.Point(8, 56);
            this.chkAccess.Name = "chkAccess";
            this.chkAccess.Size = new System.Drawing.Size(106, 16);
            this.chkAccess.TabIndex = 3;
            this.chkAccess.Text = "アクセス権の確保";
            this.chkAccess.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(184, 48);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 24);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormPad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 77);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.chkAccess);
            this.Controls.Add(this.chkPad);
            this.Controls.Add(this.chkDirectInput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPad";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "環境カスタムプログラム";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The check boxes are disabled in the designer, so they only display state and cannot be
        /// toggled.
        /// </summary>
        private System.Windows.Forms.CheckBox chkDirectInput;
        private System.Windows.Forms.CheckBox chkPad;
        private System.Windows.Forms.CheckBox chkAccess;
        private System.Windows.Forms.Button btnClose;

        #endregion

        /// <summary>
        /// dat クラス
        /// </summary>
        private DatClass datClass;

        /// <summary>
        /// 仮初期化を行います
        /// </summary>
        public FormPad( DatClass aDatClass )
        {
            InitializeComponent();
            datClass = aDatClass;

            // テキストの読み込み
            Text = datClass.LayoutText["WindowTitle"];
            chkDirectInput.Text = datClass.PadDialogLayoutText["CheckDirectInput"];
            chkPad.Text = datClass.PadDialogLayoutText["CheckReadGamePad"];
            chkAccess.Text = datClass.PadDialogLayoutText["CheckAccessLevel"];
            btnClose.Text = datClass.PadDialogLayoutText["ButtonCloseTitle"];
            // Adds to the same process-wide event that FormMain handles, so both handlers run for
            // one exception.
            Application.ThreadException += new ThreadExceptionEventHandler( Application_ThreadException );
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
            // Shows the full exception text and closes only this window; FormMain's handler
            // separately logs the exception and exits.
            MessageBox.Show( e.Exception.ToString() );
            Close();
        }

        #region フォーム メソッド

        /// <summary>
        /// 初期化を行います
        /// </summary>
        /// <param name="pad">
        /// ゲームパッドクラス
        /// </param>
        internal void InitializeEditor( GamePad pad )
        {
            try
            {
                // 結果を表示する
                chkDirectInput.Checked = pad.DirectInputCreated;
                chkPad.Checked = pad.DeviceFound;
                chkAccess.Checked = pad.DeviceAcquired;
                // DeviceFound is checked before DeviceAcquired, so the title names only the
                // earlier failure; when both are true, the title set in the constructor stays.
                if( !pad.DeviceFound )
                {
                    Text = datClass.SystemMessage["ErrorNotFoundGamePad"];
                }
                else if( !pad.DeviceAcquired )
                {
                    Text = datClass.SystemMessage["ErrorNotEnterGamePad"];
                }
            }
            catch( Exception ex )
            {
                // If reading the flags throws, the text is shown and the window stays open with
                // whichever boxes were already set.
                MessageBox.Show( ex.ToString() );
            }
        }
        #endregion

        #region フォーム イベントハンドラー

        /// <summary>
        /// 閉じるボタンがクリックされたときの処理を行います
        /// </summary>
        /// <param name="sender">
        /// イベントの発行元
        /// </param>
        /// <param name="e">
        /// イベントの情報
        /// </param>
        private void btnClose_Click( object sender,EventArgs e )
        {
            // Closing this non-modal window disposes it, which FormMain's buttonCheck_Click
            // detects through IsDisposed to build a new one.
            Close();
        }
        #endregion
    }
}
