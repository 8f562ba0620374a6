/*
 * Serializes an action element: its type attribute, with datasource children written directly and
 * no wrapper element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml
{
    public class SboXmlUserDataSourceAction
    {
        [XmlAttribute("type")]
        public String Type { get; set; }

        [XmlElement("datasource")]
        public List<SboXmlUserDataSource> DataSource = new List<SboXmlUserDataSource>();
    }
}
