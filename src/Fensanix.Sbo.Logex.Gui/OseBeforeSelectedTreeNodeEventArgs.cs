/*
 * Event data carried to handlers before an OSE tree node is selected: a designer type, an OSE type
 * and an OSE code, plus a Cancel flag. Because the properties are settable, a handler can both
 * read and replace these values through the same instance.
 */
using System;

namespace Fensanix.Sbo.Logex.Gui
{
    public class OseBeforeSelectedTreeNodeEventArgs : System.EventArgs
    {
        private Type m_designerType;
        public Type DesignerType
        {
            get { return m_designerType; }
            set { m_designerType = value; }
        }

        private Type m_oseType;
        public Type OseType
        {
            get { return m_oseType; }
            set { m_oseType = value; }
        }

        private string m_oseCode;
        public string OseCode
        {
            get { return m_oseCode; }
            set { m_oseCode = value; }
        }

        /// <summary>
        /// Starts false, and the constructor does not touch it, so only a setter call after
        /// construction changes it.
        /// </summary>
        private bool m_cancel = false;
        public bool Cancel
        {
            get { return m_cancel; }
            set { m_cancel = value; }
        }

        public OseBeforeSelectedTreeNodeEventArgs(Type designerType, Type oseType, string oseCode)
        {
            m_designerType = designerType;
            m_oseType = oseType;
            m_oseCode = oseCode;
        }
    }
}
