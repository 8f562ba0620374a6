/*
 * Event data carrying a WinForms DialogResult fixed at construction and read-only afterwards.
 */
using System;
using System.Windows.Forms;

namespace Fensanix.Foundation.SboGui.Forms {
	public class DialogResultChangedEventArgs : EventArgs {
		private DialogResult m_dialogResult;
		public DialogResult DialogResult {
			get { return m_dialogResult; }
		}

		public DialogResultChangedEventArgs(DialogResult dialogResult) {
			m_dialogResult = dialogResult;
		}
	}
}
