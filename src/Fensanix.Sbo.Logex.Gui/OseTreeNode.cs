using System;
using System.Drawing;
using System.Runtime.Serialization;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Sbo.Logex.Gui
{
    /// <summary>
    /// Node of the organizational structure tree: one element (company, warehouse, zone, ...) with
    /// the type names of its business object, designer and icon, and the number of its children
    /// stored in the database.
    /// </summary>
    public class OseTreeNode : DummyTreeNode
    {
        private string m_oseCode;
        private string m_oseName;
        private string m_iconTypeAsString;
        private bool m_isActive = true;

        public OseTreeNode() { }

        protected OseTreeNode(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context)
        { }

        public Localizer ScreenLocalizer { get; set; }

        public string OseCode
        {
            get { return m_oseCode; }
            set { m_oseCode = value; UpdateNodeText(); }
        }

        public string OseName
        {
            get { return m_oseName; }
            set { m_oseName = value; UpdateNodeText(); }
        }

        public string OseTypeAsString { get; set; }

        public string DesignerTypeAsString { get; set; }

        /// <summary>
        /// Type name of the icon; it is also the key of the icon in the tree's image list.
        /// </summary>
        public string IconTypeAsString
        {
            get { return m_iconTypeAsString; }
            set
            {
                m_iconTypeAsString = value;
                ImageKey = value;
                SelectedImageKey = value;
            }
        }

        public Type OseType
        {
            get { return string.IsNullOrEmpty(OseTypeAsString) ? null : TypeResolver.GetType(OseTypeAsString, false); }
        }

        public Type DesignerType
        {
            get { return string.IsNullOrEmpty(DesignerTypeAsString) ? null : TypeResolver.GetType(DesignerTypeAsString, false); }
        }

        /// <summary>
        /// Number of children the element has in the database.
        /// </summary>
        public int NumberOfDBLeaves { get; set; }

        public bool HasDBLeaves
        {
            get { return NumberOfDBLeaves > 0; }
        }

        public double Quantity { get; set; }

        public bool IsActive
        {
            get { return m_isActive; }
            set
            {
                m_isActive = value;
                ForeColor = value ? SystemColors.WindowText : Color.Gray;
            }
        }

        public bool IsStorageLocation { get; set; }

        public new OseTreeNode Parent
        {
            get { return base.Parent as OseTreeNode; }
        }

        /// <summary>
        /// Code of the parent element, null for a node without parent.
        /// </summary>
        public string ParentCode
        {
            get { return Parent?.OseCode; }
        }

        /// <summary>
        /// Text without the count of children: "Name ( Code )", or the node name while the element
        /// has no code yet.
        /// </summary>
        public string GetDefaultText()
        {
            if (string.IsNullOrEmpty(m_oseCode))
                return Name;
            return m_oseName + " ( " + m_oseCode + " )";
        }

        /// <summary>
        /// Sets the text from name and code, followed by " | " and the number of loaded children
        /// when there are any.
        /// </summary>
        public void UpdateNodeText()
        {
            int count = HasDummyNode ? 0 : Nodes.Count;
            Text = count > 0 ? GetDefaultText() + " | (" + count + ")" : GetDefaultText();
        }

        public override object Clone()
        {
            OseTreeNode clone = (OseTreeNode)base.Clone();
            clone.ScreenLocalizer = ScreenLocalizer;
            clone.m_oseCode = m_oseCode;
            clone.m_oseName = m_oseName;
            clone.OseTypeAsString = OseTypeAsString;
            clone.DesignerTypeAsString = DesignerTypeAsString;
            clone.IconTypeAsString = IconTypeAsString;
            clone.NumberOfDBLeaves = NumberOfDBLeaves;
            clone.Quantity = Quantity;
            clone.IsActive = IsActive;
            clone.IsStorageLocation = IsStorageLocation;
            clone.Text = Text;
            return clone;
        }
    }
}
