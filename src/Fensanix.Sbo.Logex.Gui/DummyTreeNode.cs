using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Gui
{
    /// <summary>
    /// Dummy tree node used for lazy loading
    /// </summary>
    public class DummyTreeNode : TreeNode
    {
        public DummyTreeNode() { }

        protected DummyTreeNode(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context)
        { }

        /// <summary>
        /// Indicates whether this tree node has dummy node
        /// </summary>
        public bool HasDummyNode
        {
            get
            {
                // A node counts as having the placeholder only when it is the first child with the
                // exact text.
                return (Nodes.Count > 0) && (Nodes[0].Text == "@@Dummy@@");
            }
        }

        /// <summary>
        /// Adds the dummy node
        /// </summary>
        public void AddDummyNode()
        {
            // First delete all existing nodes
            Nodes.Clear();

            // Then add a new, dummy, node - this is needed to expand a node
            // that actually has no children - the dummy node is replaced
            // with the real children nodes later
            Nodes.Add(new TreeNode("@@Dummy@@"));
        }

        /// <summary>
        /// Only the first child is checked, so call this before adding real children, or a
        /// placeholder at a later index stays.
        /// </summary>
        public void RemoveDummyNode()
        {
            if (Nodes.Count > 0 && Nodes[0].Text == "@@Dummy@@")
            {
                Nodes[0].Remove();
            }
        }
    }
}
