/*
 * Carries a key press on a form item to handlers as a cancellable event argument. The constructor
 * copies the pressed character, the before-action flag, the item id and the column id out of the
 * item event, so these values stay as they were at construction and the source event object is not
 * kept.
 */
using System.ComponentModel;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Controls
{
    public class KeyDownEventArgs : CancelEventArgs
    {
        private char m_key = '\0';
        private bool m_beforeAction;
        private string m_itemID = null;
        private string m_columnID = null;

        public KeyDownEventArgs(ItemEventArgs args)
        {
            m_key = args.CharPressed;
            m_beforeAction = args.BeforeAction;
            m_itemID = args.ItemUID;
            m_columnID = args.ColumnID;
        }

        public char Key
        {
            get
            {
                return m_key;
            }
        }

        public string ItemId
        {
            get { return m_itemID; }
            set { m_itemID = value; }
        }

        public string ColumnId
        {
            get { return m_columnID; }
            set { m_columnID = value; }
        }

        public bool BeforeAction
        {
            get
            {
                return m_beforeAction;
            }
            // Only code in this assembly can change the flag; to handlers outside it is read-only.
            internal set
            {
                m_beforeAction = value;
            }
        }
    }
}
