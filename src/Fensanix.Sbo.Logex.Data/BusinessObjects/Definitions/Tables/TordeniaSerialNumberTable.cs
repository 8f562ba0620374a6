/*
 * Describes the TORDENIA_SENU serial number table as constants. TableDefXml is built at compile
 * time by joining NAME, DESCR and two Columns names into one string. The nested Columns class
 * repeats each column's name, description, length and default for use in code. The XML inherits
 * the key columns of TordeniaDataInternalKeyColumnsV2, which matches InheritedType and the base of
 * Columns. It then adds thirteen columns, four foreign keys and one unique index. Only the index
 * reads from Columns, so every other name and length in the XML is a literal that must be kept
 * equal to its Columns constant by hand.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Takes the base table's Columns type, the same type the nested Columns class below derives
    /// from, not this table's own Columns.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaSerialNumberTable
    {

        public const string NAME = "TORDENIA_SENU";
        public const string DESCR = "Tordenia serial number";
        /// <summary>
        /// Separate archive table name; the XML marks the table archivable but does not embed this
        /// name.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_SENU";

        /// <summary>
        /// Every piece joined here is a const, so the whole definition is itself a compile-time
        /// constant. The unique index on ItemCode plus SerialNumber lets a serial number recur
        /// across items but not within one item: (A, SN1) and (B, SN1) can coexist, but a second
        /// (A, SN1) is refused. SerialNumber, ItemCode and Status carry no nullable attribute. LUID
        /// has a foreign key to TORDENIA_LUID while PackedOnLuid has none, and ItemCode names OITM
        /// only in its descr.
        /// </summary>
        public const string TableDefXml =
@"<TableDefXml name=""" + NAME + @""" objectName=""TordeniaSerialNumber"" descr=""" + DESCR + @""" archivable=""true"">
    <inherits>TordeniaDataInternalKeyColumnsV2</inherits>
    <columnDef 
        name=""SerialNumber"" 
        type=""NVARCHAR"" 
        length=""36"" 
        propertyName=""SerialNumber"" 
        descr=""Serial number""
    />
    <columnDef 
        name=""InStock"" 
        type=""CHAR"" 
        length=""1"" 
        nullable=""true"" 
        default=""N"" 
        propertyName=""InStock"" 
        descr=""In stock?""
    />
    <columnDef
        name=""ItriKey""
        type=""INTEGER""
        nullable=""true""
        propertyName=""ItriKey""
        descr=""Item transactional info key""
    /> 
    <columnDef
        name=""ItemCode""
        type=""NVARCHAR""
        length=""50""
        propertyName=""ItemCode""
        descr=""Item code. Reference to OITM.ItemCode""
    />
    <columnDef
        name=""TordeniaWhsCode""
        type=""NVARCHAR""
        length=""50""
        nullable=""true""
        propertyName=""TordeniaWarehouseCode""
        descr=""TordeniaWarehouseCode. Reference to TORDENIA_OSWH.Code""
    />
    <columnDef
        name=""LUID""
        type=""INTEGER""
        nullable=""true""
        propertyName=""Luid""
        descr=""Luid. Reference to TORDENIA_LUID.InternalKey""
    />
    <columnDef
        name=""Information1""
        type=""NVARCHAR""
        length=""254""
        nullable=""true""
        propertyName=""Information1""
        descr=""Information 1""
    />
    <columnDef
        name=""Information2""
        type=""NVARCHAR""
        length=""254""
        nullable=""true""
        propertyName=""Information2""
        descr=""Information 2""
    />
    <columnDef
        name=""PoolCode""
        type=""NVARCHAR""
        length=""50""
        nullable=""true""
        propertyName=""PoolCode""
        descr=""Pool code""
    />
    <columnDef
        name=""Status""
        type=""NVARCHAR""
        length=""1""
        default=""F""
        propertyName=""Status""
        descr=""Status""
    />
    <columnDef
        name=""ReservationBaseType""
        type=""NVARCHAR""
        length=""20""
        nullable=""true""
        propertyName=""ReservationBaseType""
        descr=""Reservation base type""
    />
    <columnDef
        name=""ReservationBaseEntry""
        type=""INTEGER""
        nullable=""true""
        propertyName=""ReservationBaseEntry""
        descr=""ReservationBaseEntry""
    />
    <columnDef
        name=""PackedOnLuid""
        type=""INTEGER""
        nullable=""true""
        propertyName=""PackedOnLuid""
        descr=""Packed on LIUD""
    />
    <foreignKey referencedTable=""TORDENIA_ITRI"" flags=""Default"">
        <column from=""ItriKey"" to=""InternalKey""/>
    </foreignKey>
    <foreignKey referencedTable=""TORDENIA_OSWH"" flags=""Default"">
        <column from=""TordeniaWhsCode"" to=""Code""/>
    </foreignKey>
    <foreignKey referencedTable=""TORDENIA_SNPL"" flags=""Default"">
        <column from=""PoolCode"" to=""Code""/>
    </foreignKey>
    <foreignKey referencedTable=""TORDENIA_LUID"" flags=""Default"">
        <column from=""LUID"" to=""InternalKey""/>
    </foreignKey>
    <index unique=""true"">
        <column name=""" + Columns.ItemCode.NAME + @"""/>
        <column name=""" + Columns.SerialNumber.NAME + @"""/>
    </index>
</TableDefXml>";
        /// <summary>
        /// Mirrors the inherits element of the XML; changing one without the other leaves the code
        /// and the definition disagreeing about the base columns.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);
        /// <summary>
        /// Deriving from the base table's Columns makes the inherited key column constants
        /// reachable through this class too, next to the table's own.
        /// </summary>
        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            public class SerialNumber
            {
                /// <summary>
                /// Embedded in the unique index of TableDefXml, so changing it moves the index
                /// while the columnDef name stays the literal SerialNumber.
                /// </summary>
                public const string NAME = "SerialNumber";
                public const string DESCR = "Serial number";
                public const int LENGTH = 36;
            }

            public class InStock
            {
                public const string NAME = "InStock";
                public const string DESCR = "In stock?";
                public const int LENGTH = 1;
                /// <summary>
                /// Matches default N in the XML; this column is CHAR, while Status is NVARCHAR.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            public class ItriKey
            {
                public const string NAME = "ItriKey";
                public const string DESCR = "Item transactional info key";
            }

            public class ItemCode
            {
                /// <summary>
                /// Second column of the unique index; as with SerialNumber, changing this constant
                /// alone would point the index at a column the XML does not define.
                /// </summary>
                public const string NAME = "ItemCode";
                public const string DESCR = "Item code. Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The class name follows the property name, while NAME holds the column name
            /// TordeniaWhsCode used in the XML and its foreign key to TORDENIA_OSWH.Code.
            /// </summary>
            public class TordeniaWarehouseCode
            {
                public const string NAME = "TordeniaWhsCode";
                public const string DESCR = "TordeniaWarehouseCode. Reference to TORDENIA_OSWH.Code";
                public const int LENGTH = 50;
            }

            public class Luid
            {
                public const string NAME = "LUID";
                public const string DESCR = "Luid. Reference to TORDENIA_LUID.InternalKey";
            }

            public class Information1
            {
                public const string NAME = "Information1";
                public const string DESCR = "Information 1";
                public const int LENGTH = 254;
            }

            public class Information2
            {
                public const string NAME = "Information2";
                public const string DESCR = "Information 2";
                public const int LENGTH = 254;
            }

            /// <summary>
            /// Backs the foreign key from PoolCode to TORDENIA_SNPL.Code.
            /// </summary>
            public class PoolCode
            {
                public const string NAME = "PoolCode";
                public const string DESCR = "Pool code";
                public const int LENGTH = 50;
            }

            public class Status
            {
                public const string NAME = "Status";
                public const string DESCR = "Status";
                public const int LENGTH = 1;
                /// <summary>
                /// Matches default F in the XML; Status has a default but no nullable attribute,
                /// while InStock has both.
                /// </summary>
                public const string DEFAULT_VALUE = "F";
            }

            public class ReservationBaseType
            {
                public const string NAME = "ReservationBaseType";
                public const string DESCR = "Reservation base type";
                public const int LENGTH = 20;
            }

            /// <summary>
            /// There is no LENGTH constant here or for the other INTEGER columns, since their
            /// columnDefs give no length.
            /// </summary>
            public class ReservationBaseEntry
            {
                public const string NAME = "ReservationBaseEntry";
                public const string DESCR = "ReservationBaseEntry";
            }

            public class PackedOnLuid
            {
                public const string NAME = "PackedOnLuid";
                public const string DESCR = "Packed on LIUD";
            }
        }
    }
}
