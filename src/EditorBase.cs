/*
 * Base control for editors that keeps an edited flag and raises EditedChanged only when that flag
 * actually changes. It also offers a ProceedFocus event that subclasses can raise through the
 * overridable OnProceedFocus.
 */
using System;
using System.Windows.Forms;
using KeyConfig.Config;

namespace KeyConfig
{
	public class EditorBase : UserControl
	{
		internal event EventHandler EditedChanged;

		void OnEditedChanged(EventArgs e)
		{
			if (EditedChanged != null)
			{
				EditedChanged(this, e);
			}
		}

		internal event EventHandler ProceedFocus;
		protected virtual void OnProceedFocus(EventArgs e)
		{
			if (ProceedFocus != null)
			{
				ProceedFocus(this, e);
			}
		}

		private bool edited = false;

		public EditorBase()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		internal bool Edited
		{
			get { return edited; }
			set
			{
				// Setting the same value again raises nothing, so handlers fire once for each
				// change.
				if (edited != value)
				{
					edited = value;
					OnEditedChanged(EventArgs.Empty);
				}
			}
		}
	}
}
