/*
 * Describes the TORDENIA_SSHL line table of a sales shipping, first as a TableDefXml string and
 * then as nested constant classes that repeat each column's database name, description and, for
 * text columns, length. The table builds on the TordeniaDocumentLine column set, so DocEntry and
 * LineNum come from there. DocEntry is only redescribed here, and a foreign key plus a unique
 * index tie each line to one TORDENIA_SSHH header. Besides status and version, a line carries an
 * optional link to a base document line, item and location references, quantities in two units of
 * measure, and two prices.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The attribute receives the Columns type of TordeniaDocumentLineTable, which is the same type
    /// this table's Columns class derives from.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentLineTable.Columns))]
    public class TordeniaSalesShippingLineTable
    {
        public const String NAME = "TORDENIA_SSHL";
        public const String DESCR = "Fensanix Sales Shipping (lines)";
        /// <summary>
        /// Separate name for the archive copy of the table; it goes with the archivable="true" flag
        /// below, since the XML itself does not name the archive table.
        /// </summary>
        public const String ARCHIVE_NAME = "TORDENIA_AR_SSHL";

        /// <summary>
        /// The unique index on DocEntry plus LineNum allows only one line per line number within a
        /// header. The foreign key requires the header row in TORDENIA_SSHH to exist, so a header
        /// must be written before its lines. Every DECIMAL has precision 19 and scale 6, giving up
        /// to 13 digits before the point and 6 after, e.g. 1234567890123.123456. Only Version and
        /// LineStatus lack nullable="true", and LineStatus defaults to "O". Price maps to the
        /// property UnitPrice, and U_TORDENIA_RIPI to ReturnableItemsPriceForOneItem.
        /// </summary>
        public const String TableDefXml = @"<TableDefXml name=""TORDENIA_SSHL"" objectName=""TordeniaSalesShippingLine"" descr=""Fensanix Sales Shipping (lines)"" archivable=""true"">" +
                                          @"<inherits>TordeniaDocumentLine</inherits>" +
                                          @"<columnRedef name=""DocEntry"" descr=""The Sales Shipping this line belongs to. Reference to TORDENIA_SSHH.DocEntry"" />" +
                                          @"<columnDef name=""Version"" type=""INTEGER"" propertyName=""Version"" descr=""Version of the record, increased on update"" />" +
                                          @"<columnDef name=""LineStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""LineStatus"" descr=""Status of the line: O - Open, C - Closed"" />" +
                                          @"<columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BaseType"" descr=""The type of the document this line is linking to."" />" +
                                          @"<columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""true"" propertyName=""BaseEntry"" descr=""The docentry of the document this line is linking to."" />" +
                                          @"<columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""The linenum of the document line this line is linking to."" />" +
                                          @"<columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ItemCode"" descr=""The item code. Reference to OITM.ItemCode"" />" +
                                          @"<columnDef name=""Dscription"" type=""NVARCHAR"" length=""200"" nullable=""true"" propertyName=""Dscription"" descr=""The description of the item involved"" />" +
                                          @"<columnDef name=""StorLocCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""StorLocCode"" descr=""The storage location where the items have been picked. Reference to TORDENIA_OSSL.Code"" />" +
                                          @"<columnDef name=""ItriKey"" type=""INTEGER"" nullable=""true"" propertyName=""ItriKey"" descr=""The item transactional information key of this article that contains the information of the batch, expiration date, ... of an article. Reference to TORDENIA_ITRI.InternalKey"" />" +
                                          @"<columnDef name=""QualityStatusCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""QualityStatusCode"" descr=""The quality status of the items that have to be picked. Reference to TORDENIA_QYST.Code"" />" +
                                          @"<columnDef name=""LogUnitIdentKey"" type=""INTEGER"" nullable=""true"" propertyName=""LogUnitIdentKey"" descr=""The logistic unit identification key where the items are stored that have to be picked. Reference to TORDENIA_LUID.InternalKey"" />" +
                                          @"<columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Quantity"" descr=""Quantity of items measured in Uom"" />" +
                                          @"<columnDef name=""OpenQty"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQty"" descr=""The quantity that is still open on the line"" />" +
                                          @"<columnDef name=""Uom"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom"" descr=""Unit-of-measurement for this entry"" />" +
                                          @"<columnDef name=""QuantityPerUom"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityPerUom"" descr=""Quantity of items per Uom"" />" +
                                          @"<columnDef name=""QuantityUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityUom2"" descr=""Quantity of items measured in Uom2"" />" +
                                          @"<columnDef name=""OpenQtyUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQtyUom2"" descr=""The quantity that is still open on the line for the second UOM."" />" +
                                          @"<columnDef name=""Uom2"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom2"" descr=""The secondary unit-of-measurement"" />" +
                                          @"<columnDef name=""Price"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""UnitPrice"" descr=""The unit price of the article"" />" +
                                          @"<columnDef name=""U_TORDENIA_RIPI"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""ReturnableItemsPriceForOneItem"" descr=""Ret.Items.Price"" />" +
                                          @"<foreignKey referencedTable=""TORDENIA_SSHH"" flags=""Default"">" +
                                          @"<column from=""DocEntry"" to=""DocEntry"" />" +
                                          @"</foreignKey>" +
                                          @"<index unique=""true"">" +
                                          @"<column name=""DocEntry"" />" +
                                          @"<column name=""LineNum"" />" +
                                          @"</index>" +
                                          @"</TableDefXml>";
        
        /// <summary>
        /// Must name the same table as the &lt;inherits&gt; element in the XML and the base class
        /// of Columns below; no code here checks that the three agree.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDocumentLineTable);

        /// <summary>
        /// Deriving from the parent's Columns makes every nested class of that parent reachable
        /// through this Columns class too, alongside the ones declared here.
        /// </summary>
        public class Columns : TordeniaDocumentLineTable.Columns
        {
            /// <summary>
            /// Declares only DESCR, which hides the base DocEntry's DESCR so the column is
            /// described as the header reference. NAME and any other constants of the base DocEntry
            /// are still reached through this class. The text must match the columnRedef descr in
            /// the XML.
            /// </summary>
            public class DocEntry : TordeniaDocumentLineTable.Columns.DocEntry
            {
                public const String DESCR = "The Sales Shipping this line belongs to. Reference to TORDENIA_SSHH.DocEntry";
            }

            /// <summary>
            /// INTEGER and not marked nullable; nothing in this definition increments it, so any
            /// code that updates a line has to raise it.
            /// </summary>
            public class Version
            {
                public const String NAME = "Version";
                public const String DESCR = "Version of the record, increased on update";
            }

            /// <summary>
            /// LENGTH and DEFAULT_VALUE mirror length="1" and default="O" in the XML, so a change
            /// to one needs the same change in the other.
            /// </summary>
            public class LineStatus
            {
                public const String NAME = "LineStatus";
                public const String DESCR = "Status of the line: O - Open, C - Closed";
                public const Int32 LENGTH = 1;
                public const String DEFAULT_VALUE = "O";
            }

            /// <summary>
            /// BaseType, BaseEntry and BaseLine are all nullable and together point at one line of
            /// another document: a type code of up to 20 characters, that document's entry, and its
            /// line number. A line with no base leaves all three null.
            /// </summary>
            public class BaseType
            {
                public const String NAME = "BaseType";
                public const String DESCR = "The type of the document this line is linking to.";
                public const Int32 LENGTH = 20;
            }

            public class BaseEntry
            {
                public const String NAME = "BaseEntry";
                public const String DESCR = "The docentry of the document this line is linking to.";
            }

            public class BaseLine
            {
                public const String NAME = "BaseLine";
                public const String DESCR = "The linenum of the document line this line is linking to.";
            }

            /// <summary>
            /// Only text columns carry a LENGTH constant, and each equals the XML length: 50 here,
            /// 200 for Dscription, 50 for StorLocCode, 8 for QualityStatusCode and 20 for both
            /// units of measure.
            /// </summary>
            public class ItemCode
            {
                public const String NAME = "ItemCode";
                public const String DESCR = "The item code. Reference to OITM.ItemCode";
                public const Int32 LENGTH = 50;
            }

            public class Dscription
            {
                public const String NAME = "Dscription";
                public const String DESCR = "The description of the item involved";
                public const Int32 LENGTH = 200;
            }

            public class StorLocCode
            {
                public const String NAME = "StorLocCode";
                public const String DESCR = "The storage location where the items have been picked. Reference to TORDENIA_OSSL.Code";
                public const Int32 LENGTH = 50;
            }

            /// <summary>
            /// ItriKey and LogUnitIdentKey are INTEGER keys into the InternalKey of other tables,
            /// while StorLocCode and QualityStatusCode hold text codes. The XML declares no foreign
            /// key for any of these four; its only foreign key goes to TORDENIA_SSHH.
            /// </summary>
            public class ItriKey
            {
                public const String NAME = "ItriKey";
                public const String DESCR = "The item transactional information key of this article that contains the information of the batch, expiration date, ... of an article. Reference to TORDENIA_ITRI.InternalKey";
            }

            public class QualityStatusCode
            {
                public const String NAME = "QualityStatusCode";
                public const String DESCR = "The quality status of the items that have to be picked. Reference to TORDENIA_QYST.Code";
                public const Int32 LENGTH = 8;
            }

            public class LogUnitIdentKey
            {
                public const String NAME = "LogUnitIdentKey";
                public const String DESCR = "The logistic unit identification key where the items are stored that have to be picked. Reference to TORDENIA_LUID.InternalKey";
            }

            /// <summary>
            /// Quantity and OpenQty are measured in Uom, QuantityUom2 and OpenQtyUom2 in Uom2; all
            /// four are nullable DECIMAL(19,6).
            /// </summary>
            public class Quantity
            {
                public const String NAME = "Quantity";
                public const String DESCR = "Quantity of items measured in Uom";
            }

            public class OpenQty
            {
                public const String NAME = "OpenQty";
                public const String DESCR = "The quantity that is still open on the line";
            }

            public class Uom
            {
                public const String NAME = "Uom";
                public const String DESCR = "Unit-of-measurement for this entry";
                public const Int32 LENGTH = 20;
            }

            public class QuantityPerUom
            {
                public const String NAME = "QuantityPerUom";
                public const String DESCR = "Quantity of items per Uom";
            }

            public class QuantityUom2
            {
                public const String NAME = "QuantityUom2";
                public const String DESCR = "Quantity of items measured in Uom2";
            }

            public class OpenQtyUom2
            {
                public const String NAME = "OpenQtyUom2";
                public const String DESCR = "The quantity that is still open on the line for the second UOM.";
            }

            public class Uom2
            {
                public const String NAME = "Uom2";
                public const String DESCR = "The secondary unit-of-measurement";
                public const Int32 LENGTH = 20;
            }

            /// <summary>
            /// The class name follows the property UnitPrice, while NAME is the database column
            /// Price, so SQL must use NAME and not the class name.
            /// </summary>
            public class UnitPrice
            {
                public const String NAME = "Price";
                public const String DESCR = "The unit price of the article";
            }

            /// <summary>
            /// NAME is the U_TORDENIA_RIPI database column. DESCR is the short text from the XML,
            /// not the property name ReturnableItemsPriceForOneItem.
            /// </summary>
            public class ReturnableItemsPriceForOneItem
            {
                public const String NAME = "U_TORDENIA_RIPI";
                public const String DESCR = "Ret.Items.Price";
            }
        }
    }
}
