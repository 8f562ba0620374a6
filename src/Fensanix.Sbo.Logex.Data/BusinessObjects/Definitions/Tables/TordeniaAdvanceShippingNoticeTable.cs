/*
 * Describes one database table, TORDENIA_ASND, entirely as constants: its name and description, an
 * XML definition that declares each column with its SQL type, length, nullability and default plus
 * four foreign keys, and a nested Columns class with one class of constants per declared column.
 * The table inherits the columns of TordeniaDataInternalKeyColumnsV2, which is named by the
 * inherits element of the XML and by the InheritedType field. Columns derives from that table's
 * Columns class, so inherited and own column names are reached through one type. Nothing is
 * computed at run time, and the nested constants repeat values written in the XML, so a column
 * change needs the same edit in both places.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Represents the definition of the TORDENIA_ASND table
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaAdvanceShippingNoticeTable
    {
        #region Constants
        /// <summary>
        /// Matches the name attribute of TableDefXml, which keeps its own literal copy, so renaming
        /// the table here alone leaves the two different.
        /// </summary>
        public const string NAME = "TORDENIA_ASND";
        /// <summary>
        /// Same text as the table-level descr attribute in TableDefXml.
        /// </summary>
        public const string DESCR = "Advance shipping notice";

        /// <summary>
        /// In this verbatim string each doubled quote is one quote character of the XML. Only
        /// ItemCode, Quantity, LineStatus, QuantityPerUom and IsLogisticCarrier lack
        /// nullable="true" and are therefore not null. Of these, the last three carry defaults.
        /// Every DECIMAL column uses precision 19 and scale 6, so a value keeps six digits after
        /// the point and at most 13 before it; 1234.5 is held as 1234.500000. Foreign keys exist
        /// only for ItemTransactionalInfoKey, LogUnitIdentKey, StorLocCode and ReasonCode.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_ASND"" objectName=""TordeniaAdvanceShippingNotice"" descr=""Advance shipping notice""><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BaseType"" descr=""Code for the type of document"" /><columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""true"" propertyName=""BaseEntry"" descr=""DocEntry of the document"" /><columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""LineNum for the line in the base document"" /><columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" propertyName=""ItemCode"" descr=""Reference to OITM.ItemCode"" /><columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" propertyName=""Quantity"" descr=""The inventory quantity"" /><columnDef name=""Uom"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom"" descr=""The UOM"" /><columnDef name=""SerialNum"" type=""NVARCHAR"" length=""36"" nullable=""true"" propertyName=""SerialNum"" descr=""Serial number"" /><columnDef name=""SSCC"" type=""NVARCHAR"" length=""18"" nullable=""true"" propertyName=""SSCC"" descr=""The SSCC"" /><columnDef name=""QuantityUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityUom2"" descr=""The quantity 2 that is locked. Only used if an article has 2 uoms."" /><columnDef name=""Uom2"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom2"" descr=""The UOM2. Only used if an article has 2 uoms."" /><columnDef name=""ItemTransactionalInfoKey"" type=""INTEGER"" nullable=""true"" propertyName=""ItemTransactionalInfoKey"" descr=""Item transaction information key (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey"" /><columnDef name=""LogUnitIdentKey"" type=""INTEGER"" nullable=""true"" propertyName=""LogUnitIdentKey"" descr=""LUID. Reference to TORDENIA_LUID.InternalKey"" /><columnDef name=""LogisticCarrierCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""LogisticCarrierCode"" descr=""The logistic carrier for the logistic unit"" /><columnDef name=""StorLocCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""StorLocCode"" descr=""The storage location code"" /><columnDef name=""CardCode"" type=""NVARCHAR"" length=""15"" nullable=""true"" propertyName=""CardCode"" descr=""The card code"" /><columnDef name=""CardName"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""CardName"" descr=""The card name"" /><columnDef name=""UF1"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""UF1"" descr=""User field 1. Any custom data can be stored here"" /><columnDef name=""UF2"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""UF2"" descr=""User field 2. Any custom data can be stored here"" /><columnDef name=""UF3"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""UF3"" descr=""User field 3. Any custom data can be stored here"" /><columnDef name=""GroupBy"" type=""INTEGER"" nullable=""true"" propertyName=""GroupBy"" descr=""The GroupBy"" /><columnDef name=""LineStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""LineStatus"" descr=""Status of the line: O - Open, C - Closed"" /><columnDef name=""MasterSSCC"" type=""NVARCHAR"" length=""18"" nullable=""true"" propertyName=""MasterSSCC"" descr=""The master SSCC"" /><columnDef name=""MasterLogUnitIdentKey"" type=""INTEGER"" nullable=""true"" propertyName=""MasterLogUnitIdentKey"" descr=""Master LUID. Reference to TORDENIA_LUID.InternalKey"" /><columnDef name=""ReasonCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""ReasonCode"" descr=""Reference to TORDENIA_REAS.Code"" /><columnDef name=""ReasonFreeText"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""ReasonFreeText"" descr=""The reason's extra information"" /><columnDef name=""QuantityPerUom"" type=""DECIMAL"" precision=""19"" scale=""6"" default=""1"" propertyName=""QuantityPerUom"" descr=""The quantity per uom"" /><columnDef name=""Usage"" type=""NVARCHAR"" length=""11"" nullable=""true"" propertyName=""Usage"" descr=""The Usage"" /><columnDef name=""UnitPrice"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""UnitPrice"" descr=""The unit price"" /><columnDef name=""IsLogisticCarrier"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IsLogisticCarrier"" descr=""Is the line for the logistic carrier? Y/N"" /><columnDef name=""POINumber"" type=""CHAR"" length=""5"" nullable=""true"" propertyName=""POINumber"" descr=""POI Number"" /><columnDef name=""FolioFrom"" type=""INTEGER"" nullable=""true"" propertyName=""FolioNumberFrom"" descr=""Folio number from"" /><columnDef name=""FolioTo"" type=""INTEGER"" nullable=""true"" propertyName=""FolioNumberTo"" descr=""Folio number to"" /><columnDef name=""BeasItemVersion"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BeasItemVersion"" descr=""Beas Item Version"" /><columnDef name=""NumAtCard"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""NumAtCard"" descr=""Supplier Ref. No."" /><foreignKey referencedTable=""TORDENIA_ITRI"" flags=""Default""><column from=""ItemTransactionalInfoKey"" to=""InternalKey"" /></foreignKey><foreignKey referencedTable=""TORDENIA_LUID"" flags=""Default""><column from=""LogUnitIdentKey"" to=""InternalKey"" /></foreignKey><foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""StorLocCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_REAS"" flags=""Default""><column from=""ReasonCode"" to=""Code"" /></foreignKey></TableDefXml>";
        #endregion

        #region Static fields
        /// <summary>
        /// Names the same base table as the inherits element of TableDefXml and as the base class
        /// of Columns; the three have to agree for the inherited columns to line up.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);
        #endregion

        /// <summary>
        /// Contains the column definitions for TORDENIA_ASND table
        /// </summary>
        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// Each nested class is named after the propertyName of one columnDef and holds the
            /// column name in NAME and its descr in DESCR. LENGTH appears only for NVARCHAR and
            /// CHAR columns, and DEFAULT_VALUE only for columns with a default attribute.
            /// </summary>
            public class BaseType
            {
                public const string NAME = "BaseType";
                public const string DESCR = "Code for the type of document";
                public const int LENGTH = 20;
            }
            /// <summary>
            /// BaseType, BaseEntry and BaseLine are all nullable, so a row may carry no base
            /// document reference at all; the two INTEGER columns have no LENGTH constant.
            /// </summary>
            public class BaseEntry
            {
                public const string NAME = "BaseEntry";
                public const string DESCR = "DocEntry of the document";
            }
            public class BaseLine
            {
                public const string NAME = "BaseLine";
                public const string DESCR = "LineNum for the line in the base document";
            }
            /// <summary>
            /// Not null, so every row needs an item code of up to 50 characters. TableDefXml
            /// declares no foreign key for it, so the reference named in DESCR is not enforced by
            /// this definition.
            /// </summary>
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }
            /// <summary>
            /// Not null DECIMAL(19,6) with no default, so every insert has to supply it. Precision
            /// and scale exist only in TableDefXml, not as constants here.
            /// </summary>
            public class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "The inventory quantity";
            }
            /// <summary>
            /// Nullable, so a quantity can be stored without a unit.
            /// </summary>
            public class Uom
            {
                public const string NAME = "Uom";
                public const string DESCR = "The UOM";
                public const int LENGTH = 20;
            }
            /// <summary>
            /// Holds up to 36 characters and is nullable; no uniqueness is declared for it.
            /// </summary>
            public class SerialNum
            {
                public const string NAME = "SerialNum";
                public const string DESCR = "Serial number";
                public const int LENGTH = 36;
            }
            /// <summary>
            /// Nullable 18-character column; MasterSSCC below uses the same length.
            /// </summary>
            public class SSCC
            {
                public const string NAME = "SSCC";
                public const string DESCR = "The SSCC";
                public const int LENGTH = 18;
            }
            /// <summary>
            /// QuantityUom2 and Uom2 are both nullable, so rows for articles with a single unit
            /// leave both empty.
            /// </summary>
            public class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
                public const string DESCR = "The quantity 2 that is locked. Only used if an article has 2 uoms.";
            }
            public class Uom2
            {
                public const string NAME = "Uom2";
                public const string DESCR = "The UOM2. Only used if an article has 2 uoms.";
                public const int LENGTH = 20;
            }
            /// <summary>
            /// Because of the foreign key to TORDENIA_ITRI.InternalKey, a value here must point to an
            /// existing row.
            /// </summary>
            public class ItemTransactionalInfoKey
            {
                /// <summary>
                /// The column is nullable, and a foreign key only constrains non-null values, so a
                /// row may also hold no key at all.
                /// </summary>
                public const string NAME = "ItemTransactionalInfoKey";
                public const string DESCR = "Item transaction information key (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }
            /// <summary>
            /// Because of the foreign key to TORDENIA_LUID.InternalKey, a value here must point to an
            /// existing row.
            /// </summary>
            public class LogUnitIdentKey
            {
                public const string NAME = "LogUnitIdentKey";
                public const string DESCR = "LUID. Reference to TORDENIA_LUID.InternalKey";
            }
            public class LogisticCarrierCode
            {
                public const string NAME = "LogisticCarrierCode";
                public const string DESCR = "The logistic carrier for the logistic unit";
                public const int LENGTH = 50;
            }
            /// <summary>
            /// Because of the foreign key to TORDENIA_OSSL.Code, a value here must be an existing
            /// storage location.
            /// </summary>
            public class StorLocCode
            {
                public const string NAME = "StorLocCode";
                public const string DESCR = "The storage location code";
                public const int LENGTH = 50;
            }
            /// <summary>
            /// CardCode allows 15 characters and CardName 100. No foreign key ties CardCode to
            /// another table in TableDefXml.
            /// </summary>
            public class CardCode
            {
                public const string NAME = "CardCode";
                public const string DESCR = "The card code";
                public const int LENGTH = 15;
            }
            public class CardName
            {
                public const string NAME = "CardName";
                public const string DESCR = "The card name";
                public const int LENGTH = 100;
            }
            /// <summary>
            /// UF1, UF2 and UF3 share length 254, the largest NVARCHAR length declared in this
            /// table, which ReasonFreeText also uses.
            /// </summary>
            public class UF1
            {
                public const string NAME = "UF1";
                public const string DESCR = "User field 1. Any custom data can be stored here";
                public const int LENGTH = 254;
            }
            public class UF2
            {
                public const string NAME = "UF2";
                public const string DESCR = "User field 2. Any custom data can be stored here";
                public const int LENGTH = 254;
            }
            public class UF3
            {
                public const string NAME = "UF3";
                public const string DESCR = "User field 3. Any custom data can be stored here";
                public const int LENGTH = 254;
            }
            /// <summary>
            /// Nullable INTEGER with no key or default in this definition.
            /// </summary>
            public class GroupBy
            {
                public const string NAME = "GroupBy";
                public const string DESCR = "The GroupBy";
            }
            /// <summary>
            /// One-character CHAR column whose DESCR lists O and C; the definition itself does not
            /// restrict it to those two values.
            /// </summary>
            public class LineStatus
            {
                public const string NAME = "LineStatus";
                public const string DESCR = "Status of the line: O - Open, C - Closed";
                public const int LENGTH = 1;
                /// <summary>
                /// Same text as default="O" in TableDefXml, so a row inserted without a status
                /// starts as O.
                /// </summary>
                public const string DEFAULT_VALUE = "O";
            }
            public class MasterSSCC
            {
                public const string NAME = "MasterSSCC";
                public const string DESCR = "The master SSCC";
                public const int LENGTH = 18;
            }
            /// <summary>
            /// Unlike LogUnitIdentKey, this column has no foreign key in TableDefXml, so the
            /// database does not check its value against TORDENIA_LUID.
            /// </summary>
            public class MasterLogUnitIdentKey
            {
                public const string NAME = "MasterLogUnitIdentKey";
                public const string DESCR = "Master LUID. Reference to TORDENIA_LUID.InternalKey";
            }
            /// <summary>
            /// Because of the foreign key to TORDENIA_REAS, a value here must be an existing reason
            /// code.
            /// </summary>
            public class ReasonCode
            {
                public const string NAME = "ReasonCode";
                public const string DESCR = "Reference to TORDENIA_REAS.Code";
                public const int LENGTH = 8;
            }
            public class ReasonFreeText
            {
                public const string NAME = "ReasonFreeText";
                public const string DESCR = "The reason's extra information";
                public const int LENGTH = 254;
            }
            /// <summary>
            /// The column is DECIMAL, but DEFAULT_VALUE is kept as the string "1", exactly as
            /// written in the default attribute; a caller needing a number has to convert it.
            /// </summary>
            public class QuantityPerUom
            {
                public const string NAME = "QuantityPerUom";
                public const string DESCR = "The quantity per uom";
                public const string DEFAULT_VALUE = "1";
            }
            public class Usage
            {
                public const string NAME = "Usage";
                public const string DESCR = "The Usage";
                public const int LENGTH = 11;
            }
            /// <summary>
            /// Nullable DECIMAL(19,6), so unlike Quantity it may be left empty.
            /// </summary>
            public class UnitPrice
            {
                public const string NAME = "UnitPrice";
                public const string DESCR = "The unit price";
            }
            /// <summary>
            /// Y/N flag in a single CHAR; because of default="N", a row that doesn't set it is
            /// stored as N.
            /// </summary>
            public class IsLogisticCarrier
            {
                public const string NAME = "IsLogisticCarrier";
                public const string DESCR = "Is the line for the logistic carrier? Y/N";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// The only CHAR column here longer than one character; it is nullable and holds up to
            /// 5 characters.
            /// </summary>
            public class POINumber
            {
                public const string NAME = "POINumber";
                public const string DESCR = "POI Number";
                public const int LENGTH = 5;
            }
            /// <summary>
            /// The class name follows propertyName FolioNumberFrom, while NAME holds the database
            /// column name FolioFrom, so SQL built from this class must use NAME, not the class
            /// name.
            /// </summary>
            public class FolioNumberFrom
            {
                public const string NAME = "FolioFrom";
                public const string DESCR = "Folio number from";
            }
            /// <summary>
            /// Same split as FolioNumberFrom: the class is named after the property, and NAME gives
            /// the column FolioTo.
            /// </summary>
            public class FolioNumberTo
            {
                public const string NAME = "FolioTo";
                public const string DESCR = "Folio number to";
            }
            public class BeasItemVersion
            {
                public const string NAME = "BeasItemVersion";
                public const string DESCR = "Beas Item Version";
                public const int LENGTH = 20;
            }
            /// <summary>
            /// Last columnDef in TableDefXml. A column appended to the XML needs its own nested
            /// class here to be reachable by constant name.
            /// </summary>
            public class NumAtCard
            {
                public const string NAME = "NumAtCard";
                public const string DESCR = "Supplier Ref. No.";
                public const int LENGTH = 100;
            }
        }
    }
}
