/*
 * Declares the schema of the move order line table TORDENIA_MOLI as string constants. TableDefXml
 * holds the full definition: the inherited document line columns, the columns added here, seven
 * foreign keys and a unique index. The nested Columns classes repeat each added column's database
 * name and description, plus the length and default for character columns, so code can use them
 * without parsing the XML. Columns derives from the document line Columns class, so inherited and
 * added columns are reached through one type. Nothing ties the XML to the constants at compile
 * time, so a column change has to be made in both places.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The attribute receives the base Columns type that the nested Columns class below derives
    /// from.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentLineTable.Columns))]
    public class TordeniaMoveOrderLineTable
    {
        /// <summary>
        /// Same string as the name attribute in TableDefXml; a rename has to change both.
        /// </summary>
        public const string NAME = "TORDENIA_MOLI";
        /// <summary>
        /// Repeats the descr attribute of TableDefXml word for word.
        /// </summary>
        public const string DESCR = "The lines of the move orders. A move order line is a Fensanix document line.";

        /// <summary>
        /// Separate table name paired with archivable="true" in TableDefXml; the header table uses
        /// the same TORDENIA_AR_ pattern for TORDENIA_AR_MOHE.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_MOLI";

        /// <summary>
        /// Verbatim string, so every attribute quote is doubled. Columns from TordeniaDocumentLine,
        /// including DocEntry and LineNum, come from the inherits element and are not repeated
        /// here. Each propertyName must match the property on the TordeniaMoveOrderLine object.
        /// DECIMAL(19,6) leaves 13 digits before the point, so the largest quantity is
        /// 9999999999999.999999. Source and destination storage locations both reference TORDENIA_OSSL,
        /// and source and destination logistic units both reference TORDENIA_LUID, through separate
        /// foreign keys. The unique index on DocEntry plus LineNum means two lines of one move
        /// order can never share a line number.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_MOLI"" objectName=""TordeniaMoveOrderLine"" descr=""The lines of the move orders. A move order line is a Fensanix document line."" archivable=""true"">
        <inherits>TordeniaDocumentLine</inherits>
        <columnRedef name=""DocEntry"" descr=""The move order this line belongs to. Reference to TORDENIA_MOHE.DocEntry"" />
        <columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BaseType"" descr=""The type of the document this line is linking to."" />
        <columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""true"" propertyName=""BaseEntry"" descr=""The docentry of the document this line is linking to."" />
        <columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""The linenum of the document line this line is linking to."" />
        <columnDef name=""LineStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""LineStatus"" descr=""Status of the line: O - Open, C - Closed"" />
        <columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ItemCode"" descr=""The item code. Reference to OITM.ItemCode"" />
        <columnDef name=""Dscription"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""ItemDescription"" descr=""The description of the item involved"" />
        <columnDef name=""OpenQty"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQty"" descr=""The quantity that is still open on the line"" />
        <columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Quantity"" descr=""Quantity of items measured in Uom"" />
        <columnDef name=""Uom"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom"" descr=""Unit-of-measurement for this entry"" />
        <columnDef name=""QuantityPerUom"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityPerUom"" descr=""Quantity of items per Uom"" />
        <columnDef name=""Version"" type=""INTEGER"" propertyName=""Version"" descr=""Version of the record, increased on update"" />
        <columnDef name=""MoveOrderLineStatus"" type=""CHAR"" length=""1"" default=""N"" propertyName=""MoveOrderLineStatus"" descr=""The status of the move order. N - Nothing is moved of this move order, C - Move order is closed, P - Move order is partially moved"" />
        <columnDef name=""SrcStorLocCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""SourceStorageLocationCode"" descr=""The source storage location code where the items can be found. Reference to TORDENIA_OSSL.Code"" />
        <columnDef name=""SrcLogUnitIdentKey"" type=""INTEGER"" nullable=""true"" propertyName=""SourceLogisticUnitIdentificationKey"" descr=""The logistic unit where the items can be found now. Reference to TORDENIA_LUID.InternalKey"" />
        <columnDef name=""DestStorLocCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""DestinationStorageLocationCode"" descr=""The destination storage location code where the items must be moved to. Reference to TORDENIA_OSSL.Code"" />
        <columnDef name=""DestLogUnitIdentKey"" type=""INTEGER"" nullable=""true"" propertyName=""DestinationLogisticUnitIdentificationKey"" descr=""The logistic unit where the items must be moved to. Reference to TORDENIA_LUID.InternalKey"" />
        <columnDef name=""QualityStatusCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""QualityStatusCode"" descr=""The quality status code of the item that must be moved. Reference to TORDENIA_QYST.Code"" />
        <columnDef name=""QuantityUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityUom2"" descr=""Quantity of items measured in Uom2"" />
        <columnDef name=""Uom2"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom2"" descr=""The secondary unit-of-measurement"" />
        <columnDef name=""OpenQtyUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQtyUom2"" descr=""The quantity that is still open on the line for the second UOM."" />
        <columnDef name=""ItemTransactionalInfoKey"" type=""INTEGER"" nullable=""true"" propertyName=""ItemTransactionalInfoKey"" descr=""Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey"" />
        <columnDef name=""StockLevel"" type=""CHAR"" length=""1"" default=""D"" propertyName=""StockLevel"" descr=""The level of stock identification"" />
         <columnDef name=""WABoxCode"" type=""NVARCHAR"" length=""30"" nullable=""true"" propertyName=""WaBoxCode"" descr=""The code of the box. Is used for WA"" />
         <columnDef name=""Division"" type=""INTEGER"" nullable=""true"" propertyName=""Division"" descr=""The division of the WA box"" />
            <columnDef name=""SrcMasterLogUnitIdentKey"" type=""INTEGER"" nullable=""true"" propertyName=""SourceMasterLogisticUnitIdentificationKey"" descr=""The master logistic unit where the items can be found. Reference to TORDENIA_LUID.InternalKey"" />
        <foreignKey referencedTable=""TORDENIA_MOHE"" flags=""Default"">
            <column from=""DocEntry"" to=""DocEntry"" />
        </foreignKey>
        <foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default"">
            <column from=""SrcStorLocCode"" to=""Code"" />
        </foreignKey>
        <foreignKey referencedTable=""TORDENIA_LUID"" flags=""Default"">
            <column from=""SrcLogUnitIdentKey"" to=""InternalKey"" />
        </foreignKey>
        <foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default"">
            <column from=""DestStorLocCode"" to=""Code"" />
        </foreignKey>
        <foreignKey referencedTable=""TORDENIA_LUID"" flags=""Default"">
            <column from=""DestLogUnitIdentKey"" to=""InternalKey"" />
        </foreignKey>
        <foreignKey referencedTable=""TORDENIA_QYST"" flags=""Default"">
            <column from=""QualityStatusCode"" to=""Code"" />
        </foreignKey>
        <foreignKey referencedTable=""TORDENIA_ITRI"" flags=""Default"">
            <column from=""ItemTransactionalInfoKey"" to=""InternalKey"" />
        </foreignKey>
        <index unique=""true"">
            <column name=""DocEntry"" />
            <column name=""LineNum"" />
        </index>
    </TableDefXml>";

        /// <summary>
        /// Code-side counterpart of the inherits element: the XML names the base by object name,
        /// TordeniaDocumentLine, and this field names it by its table class.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDocumentLineTable);

        /// <summary>
        /// Each nested class is named after the XML propertyName, while its NAME holds the database
        /// column name. ItemDescription therefore maps to Dscription and SourceStorageLocationCode
        /// to SrcStorLocCode. Only columns declared or redefined in TableDefXml get a class here;
        /// the other columns come through the inherited base members.
        /// </summary>
        public class Columns : TordeniaDocumentLineTable.Columns         
        {
            /// <summary>
            /// Derives from the base DocEntry class, so its other members carry over, and its new
            /// DESCR equals the columnRedef descr in TableDefXml.
            /// </summary>
            public class DocEntry : TordeniaDocumentLineTable.Columns.DocEntry
            {
                public new const string DESCR = "The move order this line belongs to. Reference to TORDENIA_MOHE.DocEntry";
            }
            /// <summary>
            /// BaseType, BaseEntry and BaseLine together point at one line of another document: its
            /// type, its document key and its line number. All three are nullable and none has a
            /// foreign key, so a line need not link to anything, and the database does not check
            /// the link.
            /// </summary>
            public class BaseType
            {
                public const string NAME = "BaseType";
                public const string DESCR = "The type of the document this line is linking to.";
                public const int LENGTH = 20;
            }
            public class BaseEntry
            {
                public const string NAME = "BaseEntry";
                public const string DESCR = "The docentry of the document this line is linking to.";
            }
            public class BaseLine
            {
                public const string NAME = "BaseLine";
                public const string DESCR = "The linenum of the document line this line is linking to.";
            }
            /// <summary>
            /// The XML does not mark this column nullable, and it defaults to O, so a new line
            /// starts open. LENGTH and DEFAULT_VALUE repeat the XML's length and default.
            /// </summary>
            public class LineStatus
            {
                public const string NAME = "LineStatus";
                public const string DESCR = "Status of the line: O - Open, C - Closed";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "O";
            }
            /// <summary>
            /// The description names OITM.ItemCode, but TableDefXml declares no foreignKey element
            /// for this column.
            /// </summary>
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "The item code. Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }
            /// <summary>
            /// NAME has to stay Dscription to match the column name in TableDefXml, even though the
            /// class follows the property name ItemDescription.
            /// </summary>
            public class ItemDescription
            {
                public const string NAME = "Dscription";
                public const string DESCR = "The description of the item involved";
                public const int LENGTH = 254;
            }
            /// <summary>
            /// DECIMAL(19,6) like Quantity, so it has no LENGTH; numeric columns in this class
            /// carry only NAME and DESCR.
            /// </summary>
            public class OpenQty
            {
                public const string NAME = "OpenQty";
                public const string DESCR = "The quantity that is still open on the line";
            }
            /// <summary>
            /// Measured in the unit held in Uom; QuantityUom2 and OpenQtyUom2 do the same job for
            /// Uom2.
            /// </summary>
            public class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "Quantity of items measured in Uom";
            }
            public class Uom
            {
                public const string NAME = "Uom";
                public const string DESCR = "Unit-of-measurement for this entry";
                public const int LENGTH = 20;
            }
            public class QuantityPerUom
            {
                public const string NAME = "QuantityPerUom";
                public const string DESCR = "Quantity of items per Uom";
            }
            /// <summary>
            /// Declared without nullable and without a default, unlike the other non-nullable
            /// columns of this table, which each carry a default: LineStatus O, MoveOrderLineStatus
            /// N and StockLevel D.
            /// </summary>
            public class Version
            {
                public const string NAME = "Version";
                public const string DESCR = "Version of the record, increased on update";
            }
            /// <summary>
            /// Uses the same N, C and P letters and the same description as MoveOrderStatus on the
            /// header table, with default N. LineStatus is a separate open or closed flag on the
            /// same row.
            /// </summary>
            public class MoveOrderLineStatus
            {
                public const string NAME = "MoveOrderLineStatus";
                public const string DESCR = "The status of the move order. N - Nothing is moved of this move order, C - Move order is closed, P - Move order is partially moved";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Nullable, as are the destination code and both logistic unit keys, so a line can
            /// leave either end unset.
            /// </summary>
            public class SourceStorageLocationCode
            {
                public const string NAME = "SrcStorLocCode";
                public const string DESCR = "The source storage location code where the items can be found. Reference to TORDENIA_OSSL.Code";
                /// <summary>
                /// 50 characters, the same length as TORDENIA_OSSL.Code in the other definitions.
                /// </summary>
                public const int LENGTH = 50;
            }
            public class SourceLogisticUnitIdentificationKey
            {
                public const string NAME = "SrcLogUnitIdentKey";
                public const string DESCR = "The logistic unit where the items can be found now. Reference to TORDENIA_LUID.InternalKey";
            }
            public class DestinationStorageLocationCode
            {
                public const string NAME = "DestStorLocCode";
                public const string DESCR = "The destination storage location code where the items must be moved to. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
            }
            public class DestinationLogisticUnitIdentificationKey
            {
                public const string NAME = "DestLogUnitIdentKey";
                public const string DESCR = "The logistic unit where the items must be moved to. Reference to TORDENIA_LUID.InternalKey";
            }
            public class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
                public const string DESCR = "The quality status code of the item that must be moved. Reference to TORDENIA_QYST.Code";
                /// <summary>
                /// 8 characters, matching the length used for the TORDENIA_QYST reference.
                /// </summary>
                public const int LENGTH = 8;
            }
            /// <summary>
            /// Second-unit counterpart of Quantity; OpenQtyUom2 pairs with it the way OpenQty pairs
            /// with Quantity.
            /// </summary>
            public class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
                public const string DESCR = "Quantity of items measured in Uom2";
            }
            public class Uom2
            {
                public const string NAME = "Uom2";
                public const string DESCR = "The secondary unit-of-measurement";
                public const int LENGTH = 20;
            }
            public class OpenQtyUom2
            {
                public const string NAME = "OpenQtyUom2";
                public const string DESCR = "The quantity that is still open on the line for the second UOM.";
            }
            /// <summary>
            /// TableDefXml declares a foreign key from this column to TORDENIA_ITRI.InternalKey.
            /// </summary>
            public class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
                public const string DESCR = "Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }
            /// <summary>
            /// Not nullable, with default D; neither the XML nor these constants give the letters
            /// any meaning.
            /// </summary>
            public class StockLevel
            {
                public const string NAME = "StockLevel";
                public const string DESCR = "The level of stock identification";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "D";
            }
            /// <summary>
            /// NAME is WABoxCode with both letters upper case, while the class and the XML
            /// propertyName are WaBoxCode.
            /// </summary>
            public class WaBoxCode
            {
                public const string NAME = "WABoxCode";
                public const string DESCR = "The code of the box. Is used for WA";
                public const int LENGTH = 30;
            }
            /// <summary>
            /// Nullable INTEGER with no foreign key, so it has no LENGTH.
            /// </summary>
            public class Division
            {
                public const string NAME = "Division";
                public const string DESCR = "The division of the WA box";
            }
            /// <summary>
            /// The description names TORDENIA_LUID.InternalKey, but unlike the source and
            /// destination logistic unit keys, this column has no foreignKey element in
            /// TableDefXml.
            /// </summary>
            public class SourceMasterLogisticUnitIdentificationKey
            {
                public const string NAME = "SrcMasterLogUnitIdentKey";
                public const string DESCR = "The master logistic unit where the items can be found. Reference to TORDENIA_LUID.InternalKey";
            }
        }
    }
}
