/*
 * Describes the database table that holds the lines of a POD, as constants only, with no runtime
 * logic. The TableDefXml string declares the columns, their types, lengths, nullability and
 * defaults. It links each line to its POD header through DocEntry and to a pick list header
 * through PickListDocEntry. It adds a unique index on DocEntry plus LineNum and a plain index on
 * PickListDocEntry plus PickListLineNum. The nested Columns class repeats each XML column as a
 * NAME and DESCR constant, and adds LENGTH for every NVARCHAR and CHAR column, so other code can
 * use these names instead of literal strings. A column changed in one place must be changed the
 * same way in the other: its name, description, length or default in the XML must match the
 * constants, for example 18 for SSCC in both.
 */
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The POD Line table (TORDENIA_PDLI).
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentLineTable.Columns))]
    public class TordeniaPODLineTable
    {
        #region Static Fields

        /// <summary>
        /// Name.
        /// </summary>
        public const string NAME = "TORDENIA_PDLI";

        /// <summary>
        /// Description.
        /// </summary>
        public const string DESCR = "The lines of the POD";

		/// <summary>
		/// Inherited type.
		/// </summary>
		public static Type InheritedType = typeof(TordeniaDocumentLineTable);

        /// <summary>
        /// Archive table name.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_PDLI";

        /// <summary>
        /// Table definition XML.
        /// </summary>
        public const string TableDefXml =
            @"<TableDefXml name=""TORDENIA_PDLI"" objectName=""TordeniaPODLine"" descr=""The lines of the POD"" archivable=""true"">" +
            @"<inherits>TordeniaDocumentLine</inherits>" +
            @"<columnRedef name=""DocEntry"" descr=""The POD this line belongs to. Reference to TORDENIA_PDHE.DocEntry"" />" +
            @"<columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BaseType"" descr=""The type of the document this line is linking to."" />" +
            @"<columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""true"" propertyName=""BaseEntry"" descr=""The docentry of the document this line is linking to."" />" +
            @"<columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""The linenum of the document line this line is linking to."" />" +
            @"<columnDef name=""LineStatus"" type=""CHAR"" length=""1"" nullable=""true"" default=""O"" propertyName=""LineStatus"" descr=""Status of the line: O - Open, C - Closed"" />" +
            @"<columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ItemCode"" descr=""The item code. Reference to OITM.ItemCode"" />" +
            @"<columnDef name=""Dscription"" type=""NVARCHAR"" length=""200"" nullable=""true"" propertyName=""Dscription"" descr=""The description of the item involved"" />" +
            @"<columnDef name=""OpenQty"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQty"" descr=""The quantity that is still open on the line"" />" +
            @"<columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Quantity"" descr=""Quantity of items measured in Uom"" />" +
            @"<columnDef name=""Uom"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom"" descr=""Unit-of-measurement for this entry"" />" +
            @"<columnDef name=""QuantityPerUom"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityPerUom"" descr=""Quantity of items per Uom"" />" +
            @"<columnDef name=""Version"" type=""INTEGER"" propertyName=""Version"" descr=""Version of the record, increased on update"" />" +
            @"<columnDef name=""QuantityUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityUom2"" descr=""Quantity of items measured in Uom2"" />" +
            @"<columnDef name=""Uom2"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom2"" descr=""The secondary unit-of-measurement"" />" +
            @"<columnDef name=""OpenQtyUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQtyUom2"" descr=""The quantity that is still open on the line for the second UOM."" />" +
            @"<columnDef name=""PickListDocEntry"" type=""INTEGER"" propertyName=""PickListDocEntry"" descr=""The docentry of the document this line is linking to."" />" +
            @"<columnDef name=""PickListLineNum"" type=""INTEGER"" nullable=""true"" propertyName=""PickListLineNum"" descr=""The linenum of the document line this line is linking to."" />" +
            @"<columnDef name=""ExpectedQuantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""ExpectedQuantity"" descr=""Expected quantity of items measured in inventory Uom"" />" +
            @"<columnDef name=""DeliveredQuantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""DeliveredQuantity"" descr=""Delivered quantity of items measured in inventory Uom"" />" +
            @"<columnDef name=""Status"" type=""CHAR"" length=""1"" default=""D"" propertyName=""Status"" descr=""The status. D - Delivered; F - Failure"" />" +
            @"<columnDef name=""ErrorDescription"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""ErrorDescription"" descr=""The description of the error."" />" +
            @"<columnDef name=""SSCC"" type=""NVARCHAR"" length=""18"" nullable=""true"" propertyName=""SSCC"" descr=""The SSCC code."" />" +
            @"<columnDef name=""BatchNumber"" type=""NVARCHAR"" length=""36"" nullable=""true"" propertyName=""BatchNumber"" descr=""The batchnumber. "" />" +
            @"<foreignKey referencedTable=""TORDENIA_PLHE"" flags=""Default"">" +
            @"<column from=""PickListDocEntry"" to=""DocEntry"" />" +
            @"</foreignKey>" +
            @"<foreignKey referencedTable=""TORDENIA_PDHE"" flags=""Default"">" +
            @"<column from=""DocEntry"" to=""DocEntry"" />" +
            @"</foreignKey>" +
            @"<index unique=""true"">" +
            @"<column name=""DocEntry"" />" +
            @"<column name=""LineNum"" />" +
            @"</index>" +
            @"<index>" +
            @"<column name=""PickListDocEntry"" />" +
            @"<column name=""PickListLineNum"" />" +
            @"</index>" +
            @"</TableDefXml>";

        #endregion

        #region Nested Types

        ///<inheritdoc />
        public class Columns : TordeniaDocumentLineTable.Columns
        {
            #region Class Methods

            #endregion

            #region Nested Types

            /// <summary>
            /// Code redefinition.
            /// </summary>
            public new class DocEntry : TordeniaDocumentLineTable.Columns.DocEntry //Reference to TORDENIA_PDHE.DocEntry
            {
                #region Static Fields

                /// <summary>
                /// Description.
                /// </summary>
                public new const string DESCR = "The POD this line belongs to. Reference to TORDENIA_PDHE.DocEntry";

                #endregion
            }

            /// <summary>
            /// The type of the document this line is linking to.
            /// </summary>
            public class BaseType
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "BaseType";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The type of the document this line is linking to.";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 20;

                #endregion
            }
            /// <summary>
            /// The docentry of the document this line is linking to.
            /// </summary>
            public class BaseEntry
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "BaseEntry";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The docentry of the document this line is linking to.";

                #endregion
            }

            /// <summary>
            /// The linenum of the document line this line is linking to.
            /// </summary>
            public class BaseLine
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "BaseLine";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The linenum of the document line this line is linking to.";

                #endregion
            }

            /// <summary>
            /// Describes Line Status
            /// </summary>
            public class LineStatus
            {
                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "LineStatus";
                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Status of the line: O - Open, C - Closed";
                /// <summary>
                /// Length.
                /// </summary>
                public const int LENGTH = 1;
                /// <summary>
                /// O - open
                /// </summary>
                public const string DEFAULT_VALUE = "O";
            }

            /// <summary>
            /// The item code.
            /// </summary>
            public class ItemCode
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "ItemCode";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The item code. Reference to OITM.ItemCode";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 50;

                #endregion
            }

            /// <summary>
            /// The description of the item.
            /// </summary>
            public class Dscription
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Dscription";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The description of the item involved";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 200;

                #endregion
            }

            /// <summary>
            /// The open quantity.
            /// </summary>
            public class OpenQty
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "OpenQty";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The quantity that is still open on the line";

                #endregion
            }

            /// <summary>
            /// The quantity.
            /// </summary>
            public class Quantity
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Quantity";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Quantity of items measured in Uom";

                #endregion
            }

            /// <summary>
            /// The unit-of-measurement.
            /// </summary>
            public class Uom
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Uom";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Unit-of-measurement for this entry";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 20;

                #endregion
            }

            /// <summary>
            /// The quantity per unit-of-measurement.
            /// </summary>
            public class QuantityPerUom
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "QuantityPerUom";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Quantity of items per Uom";

                #endregion
            }

            /// <summary>
            /// A version field.
            /// </summary>
            public class Version
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Version";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Version of the record, increased on update";

                #endregion
            }

            /// <summary>
            /// The secondary quantity.
            /// </summary>
            public class QuantityUom2
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "QuantityUom2";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Quantity of items measured in Uom2";

                #endregion
            }

            /// <summary>
            /// The secondary unit-of-measurement.
            /// </summary>
            public class Uom2
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Uom2";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The secondary unit-of-measurement";

                /// <summary>
                /// The length.
                /// </summary>
                public const Int32 LENGTH = 20;

                #endregion
            }

            /// <summary>
            /// An open quantity in the second UOM.
            /// </summary>
            public class OpenQtyUom2
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "OpenQtyUom2";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The quantity that is still open on the line for the second UOM.";

                #endregion
            }

            /// <summary>
            /// The docentry of the pick list.
            /// </summary>
            public class PickListDocEntry
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "PickListDocEntry";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The docentry of the document this line is linking to.";

                #endregion
            }

            /// <summary>
            /// The linenum of the pick list line.
            /// </summary>
            public class PickListLineNum
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "PickListLineNum";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The linenum of the document line this line is linking to.";

                #endregion
            }

            /// <summary>
            /// A quantity field.
            /// </summary>
            public class ExpectedQuantity
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "ExpectedQuantity";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Expected quantity of items measured in inventory Uom";

                #endregion
            }

            /// <summary>
            /// A quantity field.
            /// </summary>
            public class DeliveredQuantity
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "DeliveredQuantity";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Delivered quantity of items measured in inventory Uom";

                #endregion
            }

            /// <summary>
            /// The status of the line.
            /// </summary>
            public class Status
            {
                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Status";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The status. D - Delivered; F - Failure";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 1;

                /// <summary>
                /// Default value.
                /// </summary>
                public const String DEFAULT_VALUE = "D";
            }

            /// <summary>
            /// The error description in case status = F (failure).
            /// </summary>
            public class ErrorDescription
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "ErrorDescription";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The description of the error.";
                /// <summary>
                /// Must equal length="254" on the ErrorDescription column in TableDefXml. The
                /// column is nullable, so a line with the default status D can leave it empty, and
                /// text longer than 254 characters does not fit the column.
                /// </summary>
                public const Int32 LENGTH = 254;

                #endregion
            }

            /// <summary>
            /// The SSCC
            /// </summary>
            public class SSCC
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "SSCC";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The SSCC code.";
                /// <summary>
                /// Matches length="18" on the SSCC column in TableDefXml, which is the fixed
                /// 18-digit length of a GS1 SSCC. It is also the length of the MasterSSCC and SSCC
                /// user fields on the sales delivery packages table, so values copied between these
                /// columns fit without being cut.
                /// </summary>
                public const Int32 LENGTH = 18;

                #endregion
            }

            /// <summary>
            /// The batchnumber.
            /// </summary>
            public class BatchNumber
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "BatchNumber";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The batchnumber. ";
                /// <summary>
                /// Matches length="36" on the nullable BatchNumber column in TableDefXml, so lines
                /// for items without a batch can leave it null. If this length changes, change the
                /// XML attribute too, because nothing ties the two values together.
                /// </summary>
                public const Int32 LENGTH = 36;

                #endregion
            }

            #endregion
        }
        #endregion
    }
}
