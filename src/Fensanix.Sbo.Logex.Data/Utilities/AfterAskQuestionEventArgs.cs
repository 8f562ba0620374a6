/*
 * Event data that carries a message text and a flag saying whether to wait for input; both are
 * plain settable properties.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.Utilities {
    public class AfterAskQuestionEventArgs : EventArgs {
        private string m_message;
        private bool m_waitForInput;

        public string Message {
            get { return m_message; }
            set { m_message = value; }
        }

        public bool WaitForInput {
            get { return m_waitForInput; }
            set { m_waitForInput = value; }
        }
    }
}
