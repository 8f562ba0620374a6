/*
 * Gives XML serialization the data-sources shape: a userdatasources list of action elements and a
 * DataTables list of DataTable elements, both starting empty rather than null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.SboGui.SboXml
{
    public class SboXmlDataSources
    {
        [XmlArray("userdatasources")]
        [XmlArrayItem("action")]
        public List<SboXmlUserDataSourceAction> UserDataSources = new List<SboXmlUserDataSourceAction>();


        [XmlArray("DataTables")]
        [XmlArrayItem("DataTable")]
        public List<SboXmlDataTable> DataTables = new List<SboXmlDataTable>();
    }
}
