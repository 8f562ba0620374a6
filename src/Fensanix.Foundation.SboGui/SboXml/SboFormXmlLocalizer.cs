using System;
using System.Collections.Generic;
using System.Xml;
using Fensanix.Foundation.Globalization;
using System.Diagnostics;

namespace Fensanix.Foundation.SboGui.SboXml
{
    /// <summary>
    /// Writes localized titles and captions straight into a form's XML document, driven by resource
    /// property names.
    /// </summary>
    public class SboFormXmlLocalizer
    {
        /// <summary>
        /// The items action node of the form.
        /// </summary>
        private XmlNode m_itemActionNodes;

        /// <summary>
        /// The resource store that holds the localized texts.
        /// </summary>
        private IResourceStore m_resStore;
        
        /// <summary>
        /// The form XML to localize.
        /// </summary>
        private XmlDocument m_xmlDoc;

        public SboFormXmlLocalizer(XmlDocument xmlDoc, IResourceStore resStore)
        {
            m_xmlDoc = xmlDoc;
            // Taken once at construction, so items added to the document afterwards are found only
            // if they sit under this same node.
            m_itemActionNodes = m_xmlDoc.SelectSingleNode("Application/forms/action/form/items/action");
            m_resStore = resStore;
        }

        /// <summary>
        /// Sets the localized texts of the resource key on the form.
        /// If uid is null, the title of the form is set,
        /// otherwise the caption and column titles of the item with the given uid are set.
        /// </summary>
        /// <param name="uid">The uid of the item, or null for the form.</param>
        /// <param name="locKey">The resource key.</param>
        public void Localize(string uid, string locKey)
        {
            XmlNode node;

            if (uid == null)
            {
                XmlNode form = m_xmlDoc.SelectSingleNode("Application/forms/action/form");
                IDictionary<string, object> resourceDict = m_resStore.GetPropertyValues(locKey);
                if (resourceDict != null)
                {
                    foreach (KeyValuePair<string, object> resourceValue in resourceDict)
                    {
                        if (resourceValue.Key == "Title")
                        {
                            node = form.SelectSingleNode("@title");
                            if (node != null)
                                node.Value = resourceValue.Value.ToString();
                            else
                                Debugger.Break();
                        }
                    }
                }
                else
                    Debugger.Break();
            }
            else
            {
                // The uid is inserted into the XPath unquoted, so a uid containing an apostrophe
                // breaks the query. With a missing item the lookups further down throw a
                // NullReferenceException once the debugger break is passed.
                XmlNode item = m_itemActionNodes.SelectSingleNode("item[@uid='" + uid + "']");
                if (item == null)
                    System.Diagnostics.Debugger.Break();
                IDictionary<string, object> resourceDictItem = m_resStore.GetPropertyValues(locKey);
                if (resourceDictItem != null)
                {
                    foreach (KeyValuePair<string, object> resourceValue in resourceDictItem)
                    {
                        // column property in the form "Columns[index].Name"
                        if (resourceValue.Key.StartsWith("Columns["))
                        {
                            // For "Columns[2].Title" the index is 2, counted from 8, the length of
                            // "Columns["; the property name starts two characters after ']' to
                            // skip the dot.
                            int locIdx = resourceValue.Key.IndexOf(']', 8);
                            int colIdx = Convert.ToInt32(resourceValue.Key.Substring(8, locIdx - 8));
                            if (resourceValue.Key.Substring(locIdx + 2) == "Title")
                            {
                                // XPath positions are one-based, so resource index 0 maps to
                                // column[1].
                                node = item.SelectSingleNode("specific/columns/action/column[" + (colIdx + 1) + "]/@title");
                                if (node != null)
                                    node.Value = resourceValue.Value.ToString();
                                else
                                    Debugger.Break();
                            }
                        }
                        else if (resourceValue.Key == "Caption")
                        {
                            node = item.SelectSingleNode("specific/@caption");
                            if (node != null)
                                node.Value = resourceValue.Value.ToString();
                            else
                                Debugger.Break();
                        }
                    }
                }
                else
                    Debugger.Break();
            }
        }
    }
}
