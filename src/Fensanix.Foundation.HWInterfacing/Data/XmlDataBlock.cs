/*
 * Wraps an XmlDocument and one of its nodes as a data block whose attributes and child elements
 * can be read and written. Blocks returned for children share the parent's document, so changes
 * made through any of them end up in one tree. GetContentAsString serializes that whole document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
namespace Fensanix.Foundation.HWInterfacing.Data
{
	public class XmlDataBlock : IDataBlock
	{
	    /// <summary>
	    /// When no node is given, the document's first element child node (the root element) is used.
	    /// </summary>
	    public XmlDataBlock(XmlDocument xmlDoc, XmlNode xmlNode)
        {
            XmlDoc = xmlDoc;
            XmlNode = xmlNode;

            if (XmlNode == null)
            {
                foreach (XmlNode node in XmlDoc.ChildNodes)
                {
                    // Declarations, comments and other non-element children are skipped; if there
                    // is no element child, XmlNode stays null.
                    if (node != null && node.NodeType == XmlNodeType.Element)
                    {
                        XmlNode = node;
                        break;
                    }
                }
            }
        }

        public XmlDataBlock(String name)
        {
            XmlDoc = new XmlDocument();
            // The new element becomes the document's root.
            XmlNode = XmlDoc.CreateElement(name);
            XmlDoc.AppendChild(XmlNode);
        }

        public XmlDocument XmlDoc { get; private set; }
        public XmlNode XmlNode { get; private set; }

        public String GetAttribute(String name)
        {
            XmlAttribute attr = XmlNode.Attributes[name];

            return (attr == null) ? null : attr.Value;
        }

        public KeyValuePair<string, string> GetAttribute(int index)
        {
            XmlAttribute attr = XmlNode.Attributes[index];

            // With no attribute, the default pair carries a null key and value.
            return (attr == null) ? new KeyValuePair<String, String>() : new KeyValuePair<String, String>(attr.Name, attr.Value);
        }

        public int GetAttributeCount()
        {
            return XmlNode.Attributes.Count;
        }

        /// <summary>
        /// index is the position of the last match, so start with -1. A null or empty name matches
        /// any child node.
        /// </summary>
        public IDataBlock GetChild(string name, ref Int32 index)
        {
            // The search resumes after the last match, e.g. index -1 starts at 0, and a match at 2
            // sets index to 2 so the next call starts at 3. ChildNodes is unfiltered, so an empty
            // name also returns text and comment nodes.
            for (int i = index + 1; i < XmlNode.ChildNodes.Count; ++i)
            {
                if (String.IsNullOrEmpty(name) || XmlNode.ChildNodes[i].Name == name)
                {
                    index = i;
                    return new XmlDataBlock(XmlDoc, XmlNode.ChildNodes[i]);
                }
            }

            return null;
        }

        public String GetName()
        {
            return XmlNode.Name;
        }

        public IDataBlock GetNewChild(String name)
        {
            return new XmlDataBlock(XmlDoc, XmlNode.AppendChild(XmlDoc.CreateElement(name)));
        }

        /// <summary>
        /// A null value removes the attribute rather than setting it to empty.
        /// </summary>
        public void SetAttribute(String name, String value)
        {
            if (value != null)
            {
                var attr = XmlNode.Attributes[name];

                if (attr == null)
                {
                    // The attribute is created through the owning document so it can be appended
                    // to this node.
                    attr = XmlDoc.CreateAttribute(name);
                    XmlNode.Attributes.Append(attr);
                }

                attr.Value = value;

                return;
            }

            // Attributes is null for non-element nodes.
            if (XmlNode.Attributes != null)
                XmlNode.Attributes.RemoveNamedItem(name);
        }

        public string GetContentAsString()
        {
            // Child blocks also return the whole document here, not just their own node.
            return XmlDoc.InnerXml;
        }
    }
}
