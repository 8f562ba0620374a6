using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Foundation.Data.DatabaseModeling
{
    /// <summary>
    /// Table Definition as represented in Xml.
    /// </summary>
    [Serializable]
    public class TableDefXml
    {
        [XmlAttribute(@"name")]
        public string Name;
        [XmlAttribute(@"objectName")]
        public string ObjectName;
        [XmlAttribute(@"descr")]
        public string Description;

        /// <summary>
        /// Primary key, if defined.
        /// </summary>
        [XmlElement(@"primaryKey")]
        public IndexDefXml PrimaryKey;

        [XmlAttribute(@"archivable")]
        public bool Archivable;
        [XmlIgnore]
        public bool ArchivableSpecified;

        [XmlElement(@"inherits")]
        public string Inherits;

        [XmlAttribute(@"fromDbVersion")]
        public string FromDbVersion;
        [XmlAttribute(@"tillDbVersion")]
        public string TillDbVersion;

        /// <summary>
        /// Base table definition in inheritance chain.
        /// </summary>
        [XmlIgnore]
        public TableDefXml InheritedTableDef;

        public override string ToString()
        {
            return string.Format(@"TableDef: Name = {0}, ObjectName = {1}", Name, ObjectName);
        }

        /// <summary>
        /// Column redefinitions (for inherited tables).
        /// </summary>
        [XmlElement(@"columnRedef")]
        public List<ColumnRedefXml> ColumnRedefs;

        /// <summary>
        /// Column definitions.
        /// </summary>
        [XmlElement(@"columnDef")]
        public List<ColumnDefXml> ColumnDefs;

        /// <summary>
        /// Foreign key definitions.
        /// </summary>
        [XmlElement(@"foreignKey")]
        public List<ForeignKeyDefXml> ForeignKeys;

        /// <summary>
        /// Index definitions.
        /// </summary>
        [XmlElement(@"index")]
        public List<IndexDefXml> Indices;

        /// <summary>
        /// The inheritance layout this definition was built with; not serialized.
        /// </summary>
        [XmlIgnore]
        public TableDefLayout Layout;
    }

    /// <summary>
    /// Object carrying a set of user defined attributes.
    /// </summary>
    public interface ISupportsUserAttributes
    {
        TordeniaDictionary<string, object> UserAttributes { get; }
    }

    /// <summary>
    /// Identifies the table definition cross-inheritance layout of a given table definition XML.
    /// </summary>
    public enum TableDefLayout
    {
        /// <summary>
        /// Derived table definition does not contain columns of its inherited base.
        /// </summary>
        IgnoreInheritance,
        /// <summary>
        /// The base table definition is referenced through 'InheritedTableDef'.
        /// </summary>
        FollowInheritance,
        /// <summary>
        /// The base and derived columns are stored together in 'columnDef'.
        /// </summary>
        FlattenInheritance
    }
}

namespace Fensanix.Foundation.Data.DbClient
{
    /// <summary>
    /// Index flags.
    /// </summary>
    [Flags]
    public enum IndexFlags
    {
        Delete          = -1,
        Default         =  0,
        PrimaryKey      =  1,
        Unique          =  2,
        Clustered       =  4,
        NonClustered    =  8
    }

    /// <summary>
    /// Foreign key flags.
    /// </summary>
    [Flags]
    public enum ForeignKeyFlags
    {
        DeleteKey           = -1,
        Default             =  0,
        OnUpdateCascade     =  1,
        OnDeleteCascade     =  2
    }

    /// <summary>
    /// Query by Example flags.
    /// </summary>
    [Flags]
    public enum QBF
    {
        Translate = 1,
        TranslateOff = 2,
        /// <summary>
        /// Push and Pop use high bits, so they combine with the low translate bits without
        /// clashing.
        /// </summary>
        Push = 1 << 26,
        Pop = 1 << 27,
        /// <summary>
        /// The set bits (even positions below Push); their clear bits sit one position above.
        /// </summary>
        MaskSetFlags = 0x01555555
    }
        
    /// <summary>
    /// Column flags.
    /// </summary>
    [Flags]
    public enum ColumnFlags
    {
        None = 0,
        NotNullable = 1,
        Nullable = 2,
        Identity = 4,
        PrimaryKey = 8
    }

    /// <summary>
    /// Database server type.
    /// </summary>
    public enum DbServerType
    {
        HANA,
        MSSQL
    }
}
