/*
 * Pairs an integer key with a display name for list items. ToString formats the shown text, and
 * Equals lets an item be matched directly against an int or enum value by its key.
 */
using System;

namespace Fensanix.Foundation.CommonUI
{
    public class ComboBoxItemKeyName
    {
        #region Private fields
        private int m_key;
        private string m_name;
        #endregion

        public ComboBoxItemKeyName(int key, string name)
        {
            m_key = key;
            m_name = name;
        }

        #region Public properties

        public int Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        #endregion

        #region Public methods
        public override string ToString()
        {
            // A key of -99 shows as an empty string. Any other key gives the name and the key, so
            // key 5 with name "Open" shows "Open (5)".
            if (m_key == -99) {
                return "";
            }
            else {
                return String.Format("{0} ({1})", m_name, m_key);
            }
        }

        public override bool Equals(object obj)
        {
            // An int or enum argument is unboxed to int and compared with the key. Anything else
            // falls back to object's reference equality.
            if (obj != null && ((obj is int) || obj.GetType().IsEnum))
                return (int)obj == m_key;

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }

}
