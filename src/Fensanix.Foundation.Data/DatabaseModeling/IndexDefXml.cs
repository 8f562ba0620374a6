using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Foundation.Data.DatabaseModeling
{
    [Serializable]
    public class IndexDefXml
    {
        [XmlAttribute(@"unique")]
        public bool Unique;
        /// <summary>
        /// Set by XmlSerializer when the unique attribute is present; the attribute is written only
        /// while this is true.
        /// </summary>
        [XmlIgnore]
        public bool UniqueSpecified;
        [XmlAttribute(@"clustered")]
        public bool Clustered;
        [XmlIgnore]
        public bool ClusteredSpecified;
        [XmlAttribute(@"fromDbVersion")]
        public string FromDbVersion;
        [XmlAttribute(@"tillDbVersion")]
        public string TillDbVersion;

        /// <summary>
        /// Indexed columns (columns in index's key).
        /// </summary>
        [XmlElement(@"column")]
        public List<Column> Columns;

        /// <summary>
        /// The key column.
        /// </summary>
        [Serializable]
        [XmlType(@"KeyColumn")]
        public class Column
        {
            [XmlAttribute(@"name")]
            public string Name;
        }

        /// <summary>
        /// Columns that are included in the index
        /// </summary>
        [XmlElement(@"includeColumn")]
        public List<IncludeColumn> IncludeColumns;

        /// <summary>
        /// Column within the index.
        /// </summary>
        [Serializable]
        public class IncludeColumn
        {
            [XmlAttribute(@"name")]
            public string Name;
        }
    }
}
