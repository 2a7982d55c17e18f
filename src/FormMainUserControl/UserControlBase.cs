/*
 * Base for editor pages: it enables transparent back colours, keeps an Edited flag whose setter
 * raises EditedChanged only on a real change, and offers ProceedFocus for subclasses to hand focus
 * onward.
 */
using System;
using System.Windows.Forms;

namespace KeyConfig.FormMainUserControl {
	public class UserControlBase : UserControl {

		private System.ComponentModel.IContainer components = null;

		internal event EventHandler EditedChanged;
		internal event EventHandler ProceedFocus;

		public UserControlBase() {

			// 透明化有効
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
		private void OnEditedChanged(EventArgs e) {
			if(EditedChanged != null) EditedChanged(this, e);
		}
		protected virtual void OnProceedFocus(EventArgs e) {
			if(this.ProceedFocus != null) this.ProceedFocus(this, e);
		}
		internal bool Edited {
			get { return edited; }
			set {
				// Setting the same value again raises no event, so listeners see only transitions.
				if(edited != value) {
					edited = value;
					OnEditedChanged(EventArgs.Empty);
				}
			}
		}
		private bool edited;

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
