/*
 * Shows three read-only check boxes reporting whether DirectInput was created, a device was found
 * and the device was acquired, plus a close button. After designer setup, the visible texts are
 * replaced by SystemDic lookups. InitializeEditor fills the boxes from a GamePad and, when the
 * device is missing or not acquired, replaces the window title with an error text. While the form
 * is alive it shows any unhandled UI-thread exception and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using KeyConfig.GamePadApi;

namespace KeyConfig
{
	/// <summary>
	/// ゲームパッドの認識状態を表示するフォームです。
	/// </summary>
	public class frmPad : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private CheckBox chkDirectInput;
		private CheckBox chkPad;
		private CheckBox chkAccess;
		private Button btnClose;

		/// <summary>
		/// New
		/// </summary>
		public frmPad()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// These lookups must follow InitializeComponent, because they overwrite the designer's
			// default texts.
			this.Text = SystemDic.GetDic("WindowTitle");

			this.chkDirectInput.Text = SystemDic.GetDic("CheckDirectInput");
			this.chkPad.Text = SystemDic.GetDic("CheckReadGamePad");
			this.chkAccess.Text = SystemDic.GetDic("CheckAccessLevel");

			this.btnClose.Text = SystemDic.GetDic("ButtonCloseTitle");

			// Dispose removes this handler with a new delegate of the same target and method,
			// which delegate equality matches.
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
		}

		private void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			System.Windows.Forms.MessageBox.Show(e.Exception.ToString());
			this.Close();
		}

		/// <summary>
		/// パッドの状態を確認させます
		/// </summary>
		internal void InitializeEditor(GamePad pad)
		{
			try
			{
				this.chkDirectInput.Checked = pad.DirectInputCreated;
				this.chkPad.Checked = pad.DeviceFound;
				this.chkAccess.Checked = pad.DeviceAcquired;

				// A missing device takes precedence, so the not-acquired message appears only when
				// a device was found.
				if (!pad.DeviceFound)
				{
					this.Text = SystemDic.GetDic("ErrorNotFoundGamePad");
				}
				else if (!pad.DeviceAcquired)
				{
					this.Text = SystemDic.GetDic("ErrorNotEnterGamePad");
				}
			}
			catch (Exception ex)
			{
				// Errors while reading the pad state are shown in a message box instead of
				// propagating to the caller.
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// 閉じる
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// クリーンアップ処理
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				Application.ThreadException -= new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
			}

			base.Dispose(disposing);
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
			// frmPad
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
	}
}
