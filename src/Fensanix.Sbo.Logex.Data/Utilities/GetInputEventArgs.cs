/*
 * Event data that carries a caption and text for an input request, and a Result string that the
 * handler fills in.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.Utilities {
    public class GetInputEventArgs : EventArgs {
        /// <summary>
        /// Nothing in this class assigns this constant to Result, which stays null until someone
        /// sets it.
        /// </summary>
        public const string DEFAULT_RESULT = "CONFIRM";

        private string m_caption;
        private string m_text;
        private string m_result;

        public string Caption {
            get { return m_caption; }
            set { m_caption = value; }
        }

        public string Text {
            get { return m_text; }
            set { m_text = value; }
        }

        public string Result {
            get { return m_result; }
            set { m_result = value; }
        }
    }
}
