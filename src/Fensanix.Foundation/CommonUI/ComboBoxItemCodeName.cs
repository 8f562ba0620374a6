/*
 * Pairs a code string with a display name for list items, and its ToString builds the shown text:
 * either the name alone or the name followed by the code in parentheses.
 */
using System;

namespace Fensanix.Foundation.CommonUI
{
    public class ComboBoxItemCodeName
    {
        #region Private fields
        private string m_code;
        private string m_name;
        #endregion
        
        public ComboBoxItemCodeName(string code, string name)
        {
            m_code = code;
            m_name = name;
        }

        #region Public properties

        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public string Name {
            get { return m_name; }
            set { m_name = value; }
        }
        #endregion

        #region Public methods
        public override string ToString()
        {
            // A null or empty code shows only the name. For example, name "Bolts" with no code
            // gives "Bolts", and code "B1" gives "Bolts (B1)".
            if (string.IsNullOrEmpty(m_code))
            {
                return Convert.ToString(m_name);
            }
            else
            {
                return String.Format("{0} ({1})", m_name, m_code);
            }
        }
        #endregion
    }
}
