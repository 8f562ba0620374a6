/*
 * Event data that pairs a format string with an array of arguments, both plain settable
 * properties.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.Utilities {
    public class StringFormatEventArgs : EventArgs {
        private string m_format;
        private object[] m_arg;

        public string Format {
            get { return m_format; }
            set { m_format = value; }
        }

        public object[] Arg {
            get { return m_arg; }
            set { m_arg = value; }
        }
    }
}
