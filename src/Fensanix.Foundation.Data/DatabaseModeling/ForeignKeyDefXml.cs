/*
 * Maps one foreign key to XML for XmlSerializer. It holds the referenced table, ForeignKeyFlags
 * written by name, the version range and the list of column pairs read from repeated 'column'
 * elements, each pair given by its 'from' and 'to' attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Foundation.Data.DatabaseModeling
{
    [Serializable]
    public class ForeignKeyDefXml
    {
        [XmlAttribute("referencedTable")]
        public string ReferencedTable;
        [XmlAttribute("flags")]
        public ForeignKeyFlags Flags;
        [XmlAttribute("fromDbVersion")]
        public string FromDbVersion;
        [XmlAttribute("tillDbVersion")]
        public string TillDbVersion;

        [XmlElement("column")]
        public List<Column> Columns;

        [Serializable]
        public class Column
        {
            [XmlAttribute("from")]
            public string From;
            [XmlAttribute("to")]
            public string To;
        }
    }
}
