/*
 * Event data naming the OSE tree node to delete, with the inherited Cancel flag.
 */
using System.ComponentModel;

namespace Fensanix.Sbo.Logex.Gui
{
    public class OseDeleteTreeNodeEventArgs : CancelEventArgs
    {
        private OseTreeNode m_node;
        public OseTreeNode Node
        {
            get { return m_node; }
            set { m_node = value; }
        }

        public OseDeleteTreeNodeEventArgs(OseTreeNode node)
        {
            // Sets the value through the property, so it goes through the same setter that
            // handlers use.
            Node = node;
        }
    }
}
