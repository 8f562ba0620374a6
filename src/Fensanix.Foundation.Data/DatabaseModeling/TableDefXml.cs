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
        /// Query modes the SQL commands switch on around one expression (even bit) and off again
        /// (the bit above it). The builder keeps them in its active flags; the text the commands
        /// append is written out as given.
        /// </summary>
        NO_SUBQUERY_BRACKETS = 1 << 2,
        SPACE_AFTER = 1 << 4,
        ESCAPE_ZEROES = 1 << 6,
        ENABLE_ZERO_ESCAPE = 1 << 7,
        UPPERCASE = 1 << 8,
        UPPER_OFF = 1 << 9,
        APPEND_TO_NEW_LINE = 1 << 10,
        APPEND_TO_SAME_LINE = 1 << 11,
        NO_AS = 1 << 12,
        RESET_NO_AS = 1 << 13,
        CaseSensitiveDatabaseField = 1 << 14,
        CaseSensitiveGetNameRestore = 1 << 15,
        QBF_CAST_AS_NVARCHAR = 1 << 16,
        QBF_CAST_AS_NCLOB = 1 << 17,
        W_TABLE_COL_EQ_VAL_AS_TABLE_COL = 1 << 18,
        NEXT_VALUE = 1 << 19,
        MINQUERYPARAMETRIZE_OFF = 1 << 21,
        PARENTHESIS = 1 << 22,
        APPEND_SELECT = 1 << 23,
        HanaSyntax = 1 << 24,
        /// <summary>
        /// Marks a point in the query (a separator, a closing part); changes no flag.
        /// </summary>
        ACTION_SEARCH = 0,
        AND = 0,
        UpdatingDEL = 0,
        NewLine = 0,
        ApostrophesToQuotes = 0,
        /// <summary>
        /// Clears every flag set above (all clear bits), back to the builder's default.
        /// </summary>
        CLEAR = 0x02AAAAAA,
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
        MSSQL,
        Oracle
    }
}
