/*
 * Defines, as constants, the schema of seven database tables: the lock summary, start/stop times,
 * stored files, interface monitor lines and headers, interface types and inventory details. Each
 * table class has a NAME and DESCR, an ARCHIVE_NAME where the XML sets archivable="true", and a
 * TableDefXml string that declares the columns, keys, foreign keys and indexes. Its nested Columns
 * class repeats each column's name, description and, for character columns, its length. These
 * values are written twice, once in the XML and once in the constants, so editing one without the
 * other leaves them disagreeing. Tables built on a base table name it three times: in
 * InheritedType, in the <inherits> element, and in the class their Columns derives from. The
 * foreign keys set a creation order: TORDENIA_INTY rows come before TORDENIA_IMHE rows, and those
 * before TORDENIA_IMLI rows.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Attributes;
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The attribute, InheritedType and the XML &lt;inherits&gt; element all point at the
    /// TordeniaDataInternalKeyColumnsV1 base, so a change of base has to be made in all three
    /// places.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaDocumentLineLockTable
    {
        /// <summary>
        /// Must stay identical to the name attribute inside TableDefXml, since both spell
        /// TORDENIA_DOLL independently.
        /// </summary>
        public const string NAME = "TORDENIA_DOLL";
        public const string DESCR = "Summary of locked inventory quantities per document line";

        /// <summary>
        /// Holds the base table type whose columns this table gains, mirroring
        /// &lt;inherits&gt;TordeniaDataInternalKeyColumnsV1&lt;/inherits&gt;.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

        /// <summary>
        /// ObjType, DocEntry, LineNum and LockedQuantity are required, while BatchNum,
        /// LockedQuantityUom2 and Uom2 are nullable, so an unbatched line or one without a second
        /// unit leaves those empty. The XML declares no primary key, foreign key or index of its
        /// own. DECIMAL(19,6) keeps 6 digits after the point and at most 13 before, so a lock of
        /// 12.5 is stored as 12.500000.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_DOLL"" objectName=""TordeniaDocumentLineLock"" descr=""Summary of locked inventory quantities per document line""><inherits>TordeniaDataInternalKeyColumnsV1</inherits><columnDef name=""ObjType"" type=""NVARCHAR"" length=""20"" propertyName=""ObjType"" descr=""Type of the document for which the lock is held"" /><columnDef name=""DocEntry"" type=""INTEGER"" propertyName=""DocEntry"" descr=""DocEntry of the document for which the lock is held"" /><columnDef name=""LineNum"" type=""INTEGER"" propertyName=""LineNum"" descr=""LineNum of the line of the document for which the lock is held"" /><columnDef name=""BatchNum"" type=""NVARCHAR"" length=""36"" nullable=""true"" propertyName=""BatchNum"" descr=""The batch number of the line of the document for which the lock is held"" /><columnDef name=""LockedQuantity"" type=""DECIMAL"" precision=""19"" scale=""6"" propertyName=""LockedQuantity"" descr=""The quantity of items locked"" /><columnDef name=""LockedQuantityUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""LockedQuantityUom2"" descr=""The quantity of items locked measured in Uom2"" /><columnDef name=""Uom2"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom2"" descr=""The secondary unit-of-measurement"" /></TableDefXml>";

        /// <summary>
        /// Deriving from the base Columns makes the base's nested column classes reachable through
        /// this class as well, because C# inherits nested types as members.
        /// </summary>
        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            /// <summary>
            /// LENGTH 20 matches length="20" on the NVARCHAR ObjType column. Only character columns
            /// in this file carry a LENGTH constant; INTEGER, DECIMAL and TIMESTAMP columns have
            /// none.
            /// </summary>
            public class ObjType
            {
                public const string NAME = "ObjType";
                public const string DESCR = "Type of the document for which the lock is held";
                public const int LENGTH = 20;
            }

            /// <summary>
            /// DocEntry and LineNum together name the document line that holds the lock, alongside
            /// ObjType. The XML does not make these three unique.
            /// </summary>
            public class DocEntry
            {
                public const string NAME = "DocEntry";
                public const string DESCR = "DocEntry of the document for which the lock is held";
            }

            public class LineNum
            {
                public const string NAME = "LineNum";
                public const string DESCR = "LineNum of the line of the document for which the lock is held";
            }

            /// <summary>
            /// 36 matches length="36". The column is nullable, so a line without batches can hold a
            /// lock with BatchNum left empty.
            /// </summary>
            public class BatchNum
            {
                public const string NAME = "BatchNum";
                public const string DESCR = "The batch number of the line of the document for which the lock is held";
                public const int LENGTH = 36;
            }

            /// <summary>
            /// This is the one required quantity, DECIMAL(19,6). Its Uom2 counterpart below may be
            /// null.
            /// </summary>
            public class LockedQuantity
            {
                public const string NAME = "LockedQuantity";
                public const string DESCR = "The quantity of items locked";
            }

            /// <summary>
            /// Nullable, and meaningful together with the Uom2 column that names the unit it is
            /// measured in.
            /// </summary>
            public class LockedQuantityUom2
            {
                public const string NAME = "LockedQuantityUom2";
                public const string DESCR = "The quantity of items locked measured in Uom2";
            }

            public class Uom2
            {
                public const string NAME = "Uom2";
                public const string DESCR = "The secondary unit-of-measurement";
                public const int LENGTH = 20;
            }
        }
    }

    /// <summary>
    /// This table inherits from the V2 internal key columns, not V1 as TORDENIA_DOLL does. The
    /// attribute, InheritedType and &lt;inherits&gt; all say V2.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaDocumentStartStopTimeTable
    {
        public const string NAME = "TORDENIA_DSST";
        public const string DESCR = "Document start stop time";
        /// <summary>
        /// Present because the XML sets archivable="true". TORDENIA_DOLL has neither the flag nor
        /// an ARCHIVE_NAME.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_DSST";

        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>
        /// GroupDSST is a foreign key back into TORDENIA_DSST itself, pointing at the InternalKey of
        /// another start/stop row. A row can therefore name a grouping row in the same table, and
        /// that row must already exist when the reference is stored. The column is nullable, so an
        /// ungrouped row leaves it empty.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_DSST"" objectName=""TordeniaDocumentStartStopTime"" descr=""Document start stop time"" archivable=""true""><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BaseType"" descr=""Code for the type of document causing the log"" /><columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""true"" propertyName=""BaseEntry"" descr=""DocEntry of the document causing the log"" /><columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""LineNum for the line in the document linked to the log"" /><columnDef name=""StartDateTime"" type=""TIMESTAMP"" nullable=""true"" propertyName=""StartDateTime"" descr=""The start date time"" /><columnDef name=""StopDateTime"" type=""TIMESTAMP"" nullable=""true"" propertyName=""StopDateTime"" descr=""The stop date time"" /><columnDef name=""OperationType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""OperationType"" descr=""The operation type"" /><columnDef name=""GroupDSST"" type=""INTEGER"" nullable=""true"" propertyName=""GroupedDocEntry"" descr=""The docentry of the grouped Document start stop time"" /><foreignKey referencedTable=""TORDENIA_DSST"" flags=""Default""><column from=""GroupDSST"" to=""InternalKey"" /></foreignKey></TableDefXml>";

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// BaseType, BaseEntry and BaseLine are all nullable and have no foreign key in the
            /// XML, so the schema does not check that the referenced document line exists.
            /// </summary>
            public class BaseType
            {
                public const string NAME = "BaseType";
                public const string DESCR = "Code for the type of document causing the log";
                public const int LENGTH = 20;
            }

            public class BaseEntry
            {
                public const string NAME = "BaseEntry";
                public const string DESCR = "DocEntry of the document causing the log";
            }

            public class BaseLine
            {
                public const string NAME = "BaseLine";
                public const string DESCR = "LineNum for the line in the document linked to the log";
            }

            /// <summary>
            /// StartDateTime and StopDateTime are both nullable TIMESTAMPs, so a row can be stored
            /// with a start before any stop is known. The XML has no rule that stop must follow
            /// start.
            /// </summary>
            public class StartDateTime
            {
                public const string NAME = "StartDateTime";
                public const string DESCR = "The start date time";
            }

            public class StopDateTime
            {
                public const string NAME = "StopDateTime";
                public const string DESCR = "The stop date time";
            }

            /// <summary>
            /// 20 matches length="20". The XML lists no allowed values for the operation type.
            /// </summary>
            public class OperationType
            {
                public const string NAME = "OperationType";
                public const string DESCR = "The operation type";
                public const int LENGTH = 20;
            }

            /// <summary>
            /// The class and propertyName are GroupedDocEntry, but the column is named GroupDSST.
            /// Code that builds SQL must use NAME, not the class name.
            /// </summary>
            public class GroupedDocEntry
            {
                public const string NAME = "GroupDSST";
                public const string DESCR = "The docentry of the grouped Document start stop time";
            }
        }
    }

    /// <summary>
    /// This table has no base table, no attribute and no InheritedType. Every column is declared in
    /// its own XML.
    /// </summary>
    public class TordeniaFilesTable
    {
        public const string NAME = "TORDENIA_FILES";
        public const string DESCR = "TORDENIA files";

        /// <summary>
        /// The primary key is the combination of AppId, AppVersion and FileName. For example, (1,
        /// "2.0", "a.txt") and (1, "2.1", "a.txt") can coexist, but a second (1, "2.0", "a.txt")
        /// breaks the key. These columns use VARCHAR, not NVARCHAR, and Data is a BLOB with
        /// length="-1".
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_FILES"" objectName=""TordeniaFiles"" descr=""TORDENIA files""><columnDef name=""AppId"" type=""INTEGER"" primaryKey=""true"" propertyName=""AppId"" descr=""The application ID"" /><columnDef name=""AppVersion"" type=""VARCHAR"" length=""20"" primaryKey=""true"" propertyName=""AppVersion"" descr=""The application version"" /><columnDef name=""FileName"" type=""VARCHAR"" length=""240"" primaryKey=""true"" propertyName=""FileName"" descr=""The file name"" /><columnDef name=""Data"" type=""BLOB"" length=""-1"" propertyName=""Data"" descr=""The data of the file"" /></TableDefXml>";

        /// <summary>
        /// Unlike the other Columns classes, this one derives from nothing, because the table
        /// inherits no columns.
        /// </summary>
        public class Columns
        {
            /// <summary>
            /// AppId is an INTEGER and the first part of the three-column primary key.
            /// </summary>
            public class AppId
            {
                public const string NAME = "AppId";
                public const string DESCR = "The application ID";
            }

            public class AppVersion
            {
                public const string NAME = "AppVersion";
                public const string DESCR = "The application version";
            }

            public class FileName
            {
                public const string NAME = "FileName";
                public const string DESCR = "The file name";
            }

            /// <summary>
            /// Data is the only non-key column and is not nullable, so each stored file row must
            /// carry a value.
            /// </summary>
            public class Data
            {
                public const string NAME = "Data";
                public const string DESCR = "The data of the file";
            }
        }
    }

    /// <summary>
    /// The base is TordeniaDocumentLineTable, the same type named by InheritedType and
    /// &lt;inherits&gt;TordeniaDocumentLine&lt;/inherits&gt;.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentLineTable.Columns))]
    public class TordeniaInterfaceMonitorLineTable
    {
        /// <summary>
        /// TORDENIA_IMLI rows depend on TORDENIA_IMHE rows through DocEntry, so this table is the
        /// last in the interface monitor chain to receive data.
        /// </summary>
        public const string NAME = "TORDENIA_IMLI";
        public const string DESCR = "Interface monitor line. This is a Fensanix basic document line.";
        /// <summary>
        /// TORDENIA_AR_IMLI is the archive counterpart of TORDENIA_IMLI, matching archivable="true".
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_IMLI";

        /// <summary>
        /// Holds the base line table type, so this table gains the columns of TordeniaDocumentLine.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaDocumentLineTable);

        /// <summary>
        /// The line table declares its primary key as nonclustered and adds a unique index on
        /// DocEntry plus LineNum, so no two lines of one monitor header can share a line number.
        /// Its foreign key ties DocEntry to TORDENIA_IMHE, so a header row must exist before its lines
        /// are written.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_IMLI"" objectName=""TordeniaInterfaceMonitorLine"" descr=""Interface monitor line. This is a Fensanix basic document line."" archivable=""true""><primaryKey clustered=""false"" /><inherits>TordeniaDocumentLine</inherits><columnDef name=""LineStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""LineStatus"" descr=""Status of the line: O - Open, C - Closed"" /><columnDef name=""Version"" type=""INTEGER"" propertyName=""Version"" descr=""Version of the record, increased on update"" /><columnDef name=""CreateDateTime"" type=""TIMESTAMP"" propertyName=""CreateDateTime"" descr=""The Create Date Time"" /><columnDef name=""ProcessType"" type=""CHAR"" length=""1"" propertyName=""ProcessType"" descr=""The Process Type"" /><columnDef name=""Message"" type=""NVARCHAR"" length=""-1"" nullable=""true"" propertyName=""Message"" descr=""The message"" /><columnDef name=""UserSign"" type=""INTEGER"" propertyName=""UserSign"" descr=""The user who added the line"" /><foreignKey referencedTable=""TORDENIA_IMHE"" flags=""Default""><column from=""DocEntry"" to=""DocEntry"" /></foreignKey><index unique=""true""><column name=""DocEntry"" /><column name=""LineNum"" /></index></TableDefXml>";

        /// <summary>
        /// Inherits the base line column classes, so DocEntry and LineNum used by the unique index
        /// can be reached through this class when the base declares them.
        /// </summary>
        public class Columns : TordeniaDocumentLineTable.Columns
        {
            /// <summary>
            /// DEFAULT_VALUE copies default="O", so a line inserted without a status starts as
            /// Open. The XML restricts the single character to no set of values.
            /// </summary>
            public class LineStatus
            {
                public const string NAME = "LineStatus";
                public const string DESCR = "Status of the line: O - Open, C - Closed";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "O";
            }

            /// <summary>
            /// Version is a required INTEGER with no default in the XML, so every insert must
            /// supply it.
            /// </summary>
            public class Version
            {
                public const string NAME = "Version";
                public const string DESCR = "Version of the record, increased on update";
            }

            /// <summary>
            /// CreateDateTime is a required TIMESTAMP with no default, so it must be set on insert.
            /// </summary>
            public class CreateDateTime
            {
                public const string NAME = "CreateDateTime";
                public const string DESCR = "The Create Date Time";
            }

            /// <summary>
            /// ProcessType is a required CHAR(1). Its allowed values are not listed in the XML or
            /// the DESCR.
            /// </summary>
            public class ProcessType
            {
                public const string NAME = "ProcessType";
                public const string DESCR = "The Process Type";
                public const int LENGTH = 1;
            }

            /// <summary>
            /// LENGTH is -1, copied from length="-1", rather than a character count. It is the only
            /// negative LENGTH in this file, and a check such as text.Length &lt;= LENGTH would
            /// reject every string, so code must handle it on its own.
            /// </summary>
            public class Message
            {
                public const string NAME = "Message";
                public const string DESCR = "The message";
                public const int LENGTH = -1;
            }

            /// <summary>
            /// UserSign is a required INTEGER with no foreign key, so the schema does not check it
            /// against any user table.
            /// </summary>
            public class UserSign
            {
                public const string NAME = "UserSign";
                public const string DESCR = "The user who added the line";
            }
        }
    }

    /// <summary>
    /// The base is TordeniaDocument2Table, the same type named by InheritedType and
    /// &lt;inherits&gt;TordeniaDocument2&lt;/inherits&gt;.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocument2Table.Columns))]
    public class TordeniaInterfaceMonitorTable
    {
        /// <summary>
        /// TORDENIA_IMLI's foreign key on DocEntry refers to this name, so the header table must
        /// exist before the line table.
        /// </summary>
        public const string NAME = "TORDENIA_IMHE";
        public const string DESCR = "Interface monitor. This is a Fensanix basic document.";
        public const string ARCHIVE_NAME = "TORDENIA_AR_IMHE";

        /// <summary>
        /// Holds the base header type whose columns, including the DocEntry referenced by the
        /// lines, this table gains.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaDocument2Table);

        /// <summary>
        /// InterfaceTypeCode is required and is a foreign key to TORDENIA_INTY.Code, so the interface
        /// type must be created before any monitor header that uses it.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_IMHE"" objectName=""TordeniaInterfaceMonitor"" descr=""Interface monitor. This is a Fensanix basic document."" archivable=""true""><inherits>TordeniaDocument2</inherits><columnDef name=""DocStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""DocStatus"" descr=""The document status. O - Open, C - Closed"" /><columnDef name=""ObjType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""ObjType"" descr=""The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)"" /><columnDef name=""InterfaceTypeCode"" type=""NVARCHAR"" length=""50"" propertyName=""InterfaceTypeCode"" descr=""The Interface Type Code"" /><columnDef name=""Direction"" type=""CHAR"" length=""1"" propertyName=""Direction"" descr=""The direction of the interface. (I)mport - (E)xport"" /><columnDef name=""FileName"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""FileName"" descr=""The file name of the object to interface"" /><columnDef name=""InterfaceStatus"" type=""CHAR"" length=""1"" default=""N"" propertyName=""InterfaceStatus"" descr=""The status of the interface monitor"" /><columnDef name=""LinkedDocEntry"" type=""INTEGER"" nullable=""true"" propertyName=""LinkedDocEntry"" descr=""The linked doc entry"" /><columnDef name=""LinkedDocNum"" type=""INTEGER"" nullable=""true"" propertyName=""LinkedDocNum"" descr=""The linked doc num"" /><columnDef name=""Key"" type=""NVARCHAR"" length=""250"" nullable=""true"" propertyName=""Key"" descr=""The key (string) of the interfaced object."" /><columnDef name=""NumberOfRetries"" type=""INTEGER"" nullable=""true"" propertyName=""NumberOfRetries"" descr=""The number of retries"" /><foreignKey referencedTable=""TORDENIA_INTY"" flags=""Default""><column from=""InterfaceTypeCode"" to=""Code"" /></foreignKey></TableDefXml>";

        /// <summary>
        /// Inherits the base document column classes, so their constants can also be reached as
        /// TordeniaInterfaceMonitorTable.Columns members.
        /// </summary>
        public class Columns : TordeniaDocument2Table.Columns
        {
            /// <summary>
            /// DEFAULT_VALUE copies default="O", so a new header is Open unless a value is given.
            /// </summary>
            public class DocStatus
            {
                public const string NAME = "DocStatus";
                public const string DESCR = "The document status. O - Open, C - Closed";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "O";
            }
            /// <summary>
            /// ObjType is nullable, unlike the required ObjType in TORDENIA_DOLL, so a monitor
            /// header can be stored without a document type.
            /// </summary>
            public class ObjType
            {
                public const string NAME = "ObjType";
                public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";
                public const int LENGTH = 20;
            }
            /// <summary>
            /// 50 matches length="50". The column is required and must hold an existing
            /// TORDENIA_INTY.Code because of the foreign key.
            /// </summary>
            public class InterfaceTypeCode
            {
                public const string NAME = "InterfaceTypeCode";
                public const string DESCR = "The Interface Type Code";
                public const int LENGTH = 50;
            }
            public class Direction
            {
                public const string NAME = "Direction";
                public const string DESCR = "The direction of the interface. (I)mport - (E)xport";
                public const int LENGTH = 1;
            }
            public class FileName
            {
                public const string NAME = "FileName";
                public const string DESCR = "The file name of the object to interface";
                /// <summary>
                /// 254 matches length="254" for FileName in TORDENIA_IMHE. This is a different column
                /// from FileName in TORDENIA_FILES, which is VARCHAR 240.
                /// </summary>
                public const int LENGTH = 254;
            }
            /// <summary>
            /// The default is "N", not the "O" used by DocStatus, so a new header starts with two
            /// different single-letter statuses.
            /// </summary>
            public class InterfaceStatus
            {
                public const string NAME = "InterfaceStatus";
                public const string DESCR = "The status of the interface monitor";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// LinkedDocEntry and LinkedDocNum are nullable INTEGERs without a foreign key, so the
            /// linked document is not checked by the schema.
            /// </summary>
            public class LinkedDocEntry
            {
                public const string NAME = "LinkedDocEntry";
                public const string DESCR = "The linked doc entry";
            }

            public class LinkedDocNum
            {
                public const string NAME = "LinkedDocNum";
                public const string DESCR = "The linked doc num";
            }

            /// <summary>
            /// 250 matches length="250". Key is nullable, so a monitor header need not name the
            /// interfaced object.
            /// </summary>
            public class Key
            {
                public const string NAME = "Key";
                public const string DESCR = "The key (string) of the interfaced object.";
                public const int LENGTH = 250;
            }

            /// <summary>
            /// NumberOfRetries is nullable, so readers can meet both null and 0 and must treat each
            /// explicitly.
            /// </summary>
            public class NumberOfRetries
            {
                public const string NAME = "NumberOfRetries";
                public const string DESCR = "The number of retries";
            }
        }
    }

    /// <summary>
    /// The base is TordeniaUserTableMasterDataV2Table, which also supplies every column of this
    /// table.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV2Table.Columns))]
    public class TordeniaInterfaceTypeTable
    {
        /// <summary>
        /// TORDENIA_IMHE.InterfaceTypeCode refers to this table's Code, so an interface type row
        /// must exist before any header uses it.
        /// </summary>
        public const string NAME = "TORDENIA_INTY";
        public const string DESCR = "List of interface types";

        /// <summary>
        /// Holds the master-data base type. With no columns of its own, this is the only source of
        /// the table's columns.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaUserTableMasterDataV2Table);

        /// <summary>
        /// This table adds no columns of its own. Every column, including the Code that TORDENIA_IMHE
        /// refers to, comes from TordeniaUserTableMasterDataV2.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_INTY"" objectName=""TordeniaInterfaceType"" descr=""List of interface types""><inherits>TordeniaUserTableMasterDataV2</inherits></TableDefXml>";

        /// <summary>
        /// The class body is empty. The base column classes are reached through inheritance from
        /// this name.
        /// </summary>
        public class Columns : TordeniaUserTableMasterDataV2Table.Columns
        {
        }
    }

    /// <summary>
    /// This table inherits nothing and declares its own InternalKey, and it has no certification
    /// attribute.
    /// </summary>
    public class TordeniaInventoryDetailTable
    {
        public const string NAME = "TORDENIA_INVD";
        public const string DESCR = "Inventory details";
        /// <summary>
        /// Present because the XML sets archivable="true".
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_INVD";

        /// <summary>
        /// There are four foreign keys, to TORDENIA_OSSL, TORDENIA_LUID, TORDENIA_QYST and
        /// TORDENIA_ITRI. The first index covers DocEntry, TransType and DocLineNum and includes
        /// LogUnitIdentKey and Quantity, so a lookup on those three keys that reads only those two
        /// values can be served from the index alone. The second index leads with ItemCode, so it
        /// helps only queries that filter on ItemCode first. Only ItemCode, Quantity, StorLocCode
        /// and QuantityPerUom are required, besides InternalKey.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_INVD"" objectName=""TordeniaInventoryDetail"" descr=""Inventory details"" archivable=""true""><columnDef name=""InternalKey"" type=""INTEGER"" identity=""true"" primaryKey=""true"" propertyName=""InternalKey"" descr=""Unique key identifying the record"" /><columnDef name=""TransType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""TransType"" descr=""Transaction type"" /><columnDef name=""DocEntry"" type=""INTEGER"" nullable=""true"" propertyName=""DocEntry"" descr=""The document internal number"" /><columnDef name=""DocNum"" type=""INTEGER"" nullable=""true"" propertyName=""DocNum"" descr=""The document number"" /><columnDef name=""DocDate"" type=""TIMESTAMP"" nullable=""true"" propertyName=""DocDate"" descr=""The document date"" /><columnDef name=""DocLineNum"" type=""INTEGER"" nullable=""true"" propertyName=""DocLineNum"" descr=""The document line number"" /><columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BaseType"" descr=""Type of document from which this inventory entry is a result"" /><columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""true"" propertyName=""BaseEntry"" descr=""DocEntry of the document from which this inventory entry is a result"" /><columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""LineNum of the line of the document from which this inventory entry is a result"" /><columnDef name=""CardCode"" type=""NVARCHAR"" length=""15"" nullable=""true"" propertyName=""CardCode"" descr=""The business partner code. Reference to OCRD.CardCode"" /><columnDef name=""CardName"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""CardName"" descr=""The business partner name. Copy of OCRD.CardName"" /><columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" propertyName=""ItemCode"" descr=""Item code. Reference to OITM.ItemCode"" /><columnDef name=""ItemName"" type=""NVARCHAR"" length=""200"" nullable=""true"" propertyName=""ItemName"" descr=""Copy of OITM.ItemName"" /><columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" propertyName=""Quantity"" descr=""Quantity of items measured in Uom"" /><columnDef name=""StorLocCode"" type=""NVARCHAR"" length=""50"" propertyName=""StorLocCode"" descr=""Storage location code. Reference to TORDENIA_OSSL.Code"" /><columnDef name=""SerialNum"" type=""NVARCHAR"" length=""17"" nullable=""true"" propertyName=""SerialNum"" descr=""The serial number"" /><columnDef name=""LogUnitIdentKey"" type=""INTEGER"" nullable=""true"" propertyName=""LogUnitIdentKey"" descr=""Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey"" /><columnDef name=""CreatedBy"" type=""INTEGER"" nullable=""true"" propertyName=""CreatedBy"" descr=""Key of the user that created the record"" /><columnDef name=""CreateDate"" type=""TIMESTAMP"" nullable=""true"" propertyName=""CreateDate"" descr=""Date of creation of the record"" /><columnDef name=""CreateTime"" type=""INTEGER"" nullable=""true"" propertyName=""CreateTime"" descr=""Time of creation of the record"" /><columnDef name=""SSCC"" type=""NVARCHAR"" length=""18"" nullable=""true"" propertyName=""SSCC"" descr=""SSCC for the LUID where this inventory item is on"" /><columnDef name=""QualityStatusCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""QualityStatusCode"" descr=""Quality status code. Reference to TORDENIA_QYST.Code"" /><columnDef name=""Uom"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom"" descr=""Unit-of-measurement for this entry"" /><columnDef name=""QuantityPerUom"" type=""DECIMAL"" precision=""19"" scale=""6"" propertyName=""QuantityPerUom"" descr=""Quantity of items per Uom"" /><columnDef name=""QuantityUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityUom2"" descr=""Quantity of items measured in Uom2"" /><columnDef name=""Uom2"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom2"" descr=""The secondary unit-of-measurement"" /><columnDef name=""ItemTransactionalInfoKey"" type=""INTEGER"" nullable=""true"" propertyName=""ItemTransactionalInfoKey"" descr=""Item transactional information (Batch number, BBD, ...) Reference to TORDENIA_ITRI.InternalKey"" /><foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""StorLocCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_LUID"" flags=""Default""><column from=""LogUnitIdentKey"" to=""InternalKey"" /></foreignKey><foreignKey referencedTable=""TORDENIA_QYST"" flags=""Default""><column from=""QualityStatusCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_ITRI"" flags=""Default""><column from=""ItemTransactionalInfoKey"" to=""InternalKey"" /></foreignKey><index><column name=""DocEntry"" /><column name=""TransType"" /><column name=""DocLineNum"" /><includeColumn name=""LogUnitIdentKey"" /><includeColumn name=""Quantity"" /></index><index><column name=""ItemCode"" /><column name=""StorLocCode"" /><column name=""ItemTransactionalInfoKey"" /><column name=""SerialNum"" /><column name=""LogUnitIdentKey"" /><column name=""QualityStatusCode"" /></index><index><column name=""StorLocCode"" /><column name=""CreateDate"" /></index><index><column name=""LogUnitIdentKey"" /></index></TableDefXml>";

        public class Columns
        {
            /// <summary>
            /// InternalKey is declared identity="true" and primaryKey="true", so the database
            /// assigns its value and inserts leave it out.
            /// </summary>
            public class InternalKey
            {
                public const string NAME = "InternalKey";
                public const string DESCR = "Unique key identifying the record";
            }

            /// <summary>
            /// TransType is the second column of the first index, after DocEntry and before
            /// DocLineNum.
            /// </summary>
            public class TransType
            {
                public const string NAME = "TransType";
                public const string DESCR = "Transaction type";
                public const int LENGTH = 20;
            }

            public class DocEntry
            {
                public const string NAME = "DocEntry";
                public const string DESCR = "The document internal number";
            }

            public class DocNum
            {
                public const string NAME = "DocNum";
                public const string DESCR = "The document number";
            }

            public class DocDate
            {
                public const string NAME = "DocDate";
                public const string DESCR = "The document date";
            }

            public class DocLineNum
            {
                public const string NAME = "DocLineNum";
                public const string DESCR = "The document line number";
            }

            /// <summary>
            /// BaseType, BaseEntry and BaseLine are nullable and have no foreign key, so the source
            /// document line is not checked by the schema.
            /// </summary>
            public class BaseType
            {
                public const string NAME = "BaseType";
                public const string DESCR = "Type of document from which this inventory entry is a result";
                public const int LENGTH = 20;
            }

            public class BaseEntry
            {
                public const string NAME = "BaseEntry";
                public const string DESCR = "DocEntry of the document from which this inventory entry is a result";
            }

            public class BaseLine
            {
                public const string NAME = "BaseLine";
                public const string DESCR = "LineNum of the line of the document from which this inventory entry is a result";
            }

            /// <summary>
            /// 15 matches length="15". CardCode is nullable and, despite its DESCR, has no foreign
            /// key in this XML.
            /// </summary>
            public class CardCode
            {
                public const string NAME = "CardCode";
                public const string DESCR = "The business partner code. Reference to OCRD.CardCode";
                public const int LENGTH = 15;
            }

            /// <summary>
            /// 100 matches length="100". CardName is nullable, and the DESCR calls it a copy of
            /// OCRD.CardName.
            /// </summary>
            public class CardName
            {
                public const string NAME = "CardName";
                public const string DESCR = "The business partner name. Copy of OCRD.CardName";
                public const int LENGTH = 100;
            }

            /// <summary>
            /// 50 matches length="50". ItemCode is required and leads the second index.
            /// </summary>
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "Item code. Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }

            public class ItemName
            {
                public const string NAME = "ItemName";
                public const string DESCR = "Copy of OITM.ItemName";
                public const int LENGTH = 200;
            }

            /// <summary>
            /// Quantity is a required DECIMAL(19,6) and is an included column of the first index.
            /// </summary>
            public class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "Quantity of items measured in Uom";
            }

            /// <summary>
            /// 50 matches length="50". StorLocCode is required and is a foreign key to
            /// TORDENIA_OSSL.Code, so the storage location must exist first. It also leads the
            /// third index, together with CreateDate.
            /// </summary>
            public class StorLocCode
            {
                public const string NAME = "StorLocCode";
                public const string DESCR = "Storage location code. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// 17 matches length="17". SerialNum is nullable and is the fourth column of the second
            /// index.
            /// </summary>
            public class SerialNum
            {
                public const string NAME = "SerialNum";
                public const string DESCR = "The serial number";
                public const int LENGTH = 17;
            }

            /// <summary>
            /// LogUnitIdentKey is a nullable foreign key to TORDENIA_LUID.InternalKey. It has an
            /// index of its own and appears in the second index and as an included column of the
            /// first.
            /// </summary>
            public class LogUnitIdentKey
            {
                public const string NAME = "LogUnitIdentKey";
                public const string DESCR = "Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey";
            }

            public class CreatedBy
            {
                public const string NAME = "CreatedBy";
                public const string DESCR = "Key of the user that created the record";
            }

            /// <summary>
            /// The date and the time of creation are separate columns, a TIMESTAMP and an INTEGER.
            /// CreateDate is the second column of the third index.
            /// </summary>
            public class CreateDate
            {
                public const string NAME = "CreateDate";
                public const string DESCR = "Date of creation of the record";
            }

            public class CreateTime
            {
                public const string NAME = "CreateTime";
                public const string DESCR = "Time of creation of the record";
            }

            /// <summary>
            /// 18 matches length="18", the length of a GS1 Serial Shipping Container Code.
            /// </summary>
            public class SSCC
            {
                public const string NAME = "SSCC";
                public const string DESCR = "SSCC for the LUID where this inventory item is on";
                public const int LENGTH = 18;
            }

            public class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
                public const string DESCR = "Quality status code. Reference to TORDENIA_QYST.Code";
                /// <summary>
                /// 8 matches length="8" for QualityStatusCode, which is also the foreign key to
                /// TORDENIA_QYST.Code.
                /// </summary>
                public const int LENGTH = 8;
            }

            /// <summary>
            /// 20 matches length="20". Uom is nullable, although Quantity, measured in it, is
            /// required.
            /// </summary>
            public class Uom
            {
                public const string NAME = "Uom";
                public const string DESCR = "Unit-of-measurement for this entry";
                public const int LENGTH = 20;
            }

            /// <summary>
            /// QuantityPerUom is required, unlike QuantityUom2, so every inventory row must carry
            /// it.
            /// </summary>
            public class QuantityPerUom
            {
                public const string NAME = "QuantityPerUom";
                public const string DESCR = "Quantity of items per Uom";
            }

            public class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
                public const string DESCR = "Quantity of items measured in Uom2";
            }

            /// <summary>
            /// 20 matches length="20". Uom2 is nullable, the same as the Uom2 columns of
            /// TORDENIA_DOLL.
            /// </summary>
            public class Uom2
            {
                public const string NAME = "Uom2";
                public const string DESCR = "The secondary unit-of-measurement";
                public const int LENGTH = 20;
            }

            /// <summary>
            /// ItemTransactionalInfoKey is a nullable foreign key to TORDENIA_ITRI.InternalKey and
            /// the third column of the second index.
            /// </summary>
            public class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
                public const string DESCR = "Item transactional information (Batch number, BBD, ...) Reference to TORDENIA_ITRI.InternalKey";
            }
        }
    }
}
