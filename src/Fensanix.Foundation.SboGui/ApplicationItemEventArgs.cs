/*
 * Carries an SBO UI item event to handlers. It holds the form UID and an ItemEventArgs wrapper
 * built from the COM ItemEvent, and inherits a settable Cancel from CancelEventArgs.
 */
using System;
using System.ComponentModel;

namespace Fensanix.Foundation.SboGui {

	public class ApplicationItemEventArgs : CancelEventArgs {
		private string m_formUID;
		private ItemEventArgs m_itemEvent;

        [System.CLSCompliant(false)]
        public ApplicationItemEventArgs(string formUID, SAPbouiCOM.ItemEvent pVal) {
            m_formUID = formUID;
            m_itemEvent = new ItemEventArgs(pVal);
        }

		public string FormUID {
			get { return m_formUID; }
			internal set { m_formUID = value; }
		}

		public ItemEventArgs ItemEventArgs {
			get { return m_itemEvent; }
		}

        [System.CLSCompliant(false)]
        public SAPbouiCOM.ItemEvent EventData {
            // Returns the COM object held inside the wrapper.
            get { return m_itemEvent.InternalSboItemEventObject; }
        }
    }
}
