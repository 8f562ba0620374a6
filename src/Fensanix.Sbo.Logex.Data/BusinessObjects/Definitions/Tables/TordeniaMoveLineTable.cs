/*
 * Defines the database table TORDENIA_MVLI as constants: the table and archive names, the type it
 * extends, a full XML table definition and a nested Columns tree that holds one class per column.
 * Each column class carries the stored column name, a description and, where relevant, a length or
 * default value. Every one of these must agree with the matching attribute in TableDefXml, because
 * nothing in this code checks the two against each other. The Columns tree derives from the
 * inherited document line's Columns. Inherited columns such as LineNum are therefore reachable
 * here without being redeclared, and only DocEntry is redeclared to change its description.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The lines of the move.
    /// A move line is a Fensanix document line.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDocumentLineTable.Columns))]
    public class TordeniaMoveLineTable
    {
        /// <summary>
        /// Equals the name attribute of TableDefXml, so changing one without the other splits the
        /// definition in two.
        /// </summary>
        public const string NAME = "TORDENIA_MVLI";
        /// <summary>
        /// Same text as the descr attribute on the TableDefXml root and the summary above, so all
        /// three need editing together.
        /// </summary>
        public const string DESCR = "The lines of the move. A move line is a Fensanix document line.";
        /// <summary>
        /// Names the companion archive table that goes with archivable="true" in TableDefXml. It is
        /// formed by inserting AR_ after the prefix of NAME.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_MVLI";

        /// <summary>
        /// Gives the type whose table this one extends, the counterpart of the inherits element in
        /// TableDefXml. That inheritance is why the XML can index LineNum without a columnDef for
        /// it. It is a plain public static field, not a constant, so it can be reassigned at run
        /// time.
        /// </summary>
        public static Type InheritedType = typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDocumentLineTable);
        /// <summary>
        /// This XML is the real definition of TORDENIA_MVLI and must stay in step with the constants in
        /// Columns. The primary key is non-clustered, and a separate unique index on DocEntry plus
        /// LineNum makes each line number unique within one move. Every foreign key is declared
        /// with flags="Default", and the source, destination and master LUID columns all point to
        /// TORDENIA_LUID.InternalKey. The two other indexes serve lookups by BaseEntry and by
        /// DestLogUnitIdentKey and include the columns those lookups return.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_MVLI"" objectName=""TordeniaMoveLine"" descr=""The lines of the move. A move line is a Fensanix document line."" archivable=""true""><primaryKey clustered=""false"" /><inherits>TordeniaDocumentLine</inherits><columnRedef name=""DocEntry"" descr=""The move this line belongs to. Reference to TORDENIA_MVHE.DocEntry"" /><columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BaseType"" descr=""The type of the document this line is linking to."" /><columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""true"" propertyName=""BaseEntry"" descr=""The docentry of the document this line is linking to."" /><columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""The linenum of the document line this line is linking to."" /><columnDef name=""LineStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""LineStatus"" descr=""Status of the line: O - Open, C - Closed"" /><columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ItemCode"" descr=""The item code. Reference to OITM.ItemCode"" /><columnDef name=""Dscription"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""ItemDescription"" descr=""The description of the item involved"" /><columnDef name=""OpenQty"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQty"" descr=""The quantity that is still open on the line"" /><columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Quantity"" descr=""Quantity of items measured in Uom"" /><columnDef name=""Uom"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom"" descr=""Unit-of-measurement for this entry"" /><columnDef name=""QuantityPerUom"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityPerUom"" descr=""Quantity of items per Uom"" /><columnDef name=""Version"" type=""INTEGER"" propertyName=""Version"" descr=""Version of the record, increased on update"" /><columnDef name=""SrcStorLocCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""SourceStorageLocationCode"" descr=""The storage location where the item was originally stored. Reference to TORDENIA_OSSL.Code"" /><columnDef name=""SrcLogUnitIdentKey"" type=""INTEGER"" nullable=""true"" propertyName=""SourceLogisticUnitIdentificationKey"" descr=""The logistic unit where the item was originally on. Reference to TORDENIA_LUID.InternalKey"" /><columnDef name=""SrcQualityStatusCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""SourceQualityStatusCode"" descr=""The originally quality status of the item. Reference to TORDENIA_QYST.Code"" /><columnDef name=""DestStorLocCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""DestinationStorageLocationCode"" descr=""The storage location where the item is moved to. Reference to TORDENIA_OSSL.Code"" /><columnDef name=""DestLogUnitIdentKey"" type=""INTEGER"" nullable=""true"" propertyName=""DestinationLogisticUnitIdentificationKey"" descr=""The logistic unit where the item was moved to. Reference to TORDENIA_LUID.InternalKey"" /><columnDef name=""DestQualityStatusCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""DestinationQualityStatusCode"" descr=""The quality status the item got after the move. Reference to TORDENIA_QYST.Code"" /><columnDef name=""IsLogisticCarrier"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IsLogisticCarrier"" descr=""Indication if the item must be set as logistic carrier of the logistic unit. Y - the item is set as logistic carrier of the logistic unit, N - this item is not set as logistic carrier of the logistic unit."" /><columnDef name=""QuantityUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityUom2"" descr=""Quantity of items measured in Uom2"" /><columnDef name=""Uom2"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom2"" descr=""The secondary unit-of-measurement"" /><columnDef name=""OpenQtyUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQtyUom2"" descr=""The quantity that is still open on the line for the second UOM."" /><columnDef name=""ItemTransactionalInfoKey"" type=""INTEGER"" nullable=""true"" propertyName=""ItemTransactionalInfoKey"" descr=""Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey"" /><columnDef name=""ReasonCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""ReasonCode"" descr=""Reference to TORDENIA_REAS.Code"" /><columnDef name=""ReasonFreeText"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""ReasonFreeText"" descr=""The reason's extra information"" /><columnDef name=""BoxCode"" type=""NVARCHAR"" length=""30"" nullable=""true"" propertyName=""BoxCode"" descr=""The box code"" /><columnDef name=""Compartment"" type=""INTEGER"" nullable=""true"" propertyName=""Compartment"" descr=""The compartment of the box"" /><columnDef name=""MasterLUID"" type=""INTEGER"" nullable=""true"" propertyName=""MasterLUID"" descr=""The MasterLUID"" /><columnDef name=""Information1"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""Information1"" descr=""Additional information on the move"" /><columnDef name=""ReasonLocationCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ReasonLocationCode"" descr=""The storage location linked to the entered reason. Reference to TORDENIA_OSSL.Code"" /><foreignKey referencedTable=""TORDENIA_MVHE"" flags=""Default""><column from=""DocEntry"" to=""DocEntry"" /></foreignKey><foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""SrcStorLocCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_LUID"" flags=""Default""><column from=""SrcLogUnitIdentKey"" to=""InternalKey"" /></foreignKey><foreignKey referencedTable=""TORDENIA_QYST"" flags=""Default""><column from=""SrcQualityStatusCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""DestStorLocCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_LUID"" flags=""Default""><column from=""DestLogUnitIdentKey"" to=""InternalKey"" /></foreignKey><foreignKey referencedTable=""TORDENIA_QYST"" flags=""Default""><column from=""DestQualityStatusCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_ITRI"" flags=""Default""><column from=""ItemTransactionalInfoKey"" to=""InternalKey"" /></foreignKey><foreignKey referencedTable=""TORDENIA_REAS"" flags=""Default""><column from=""ReasonCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_LUID"" flags=""Default""><column from=""MasterLUID"" to=""InternalKey"" /></foreignKey><index unique=""true""><column name=""DocEntry"" /><column name=""LineNum"" /></index><index><column name=""BaseEntry"" /><includeColumn name=""BaseLine"" /><includeColumn name=""DestLogUnitIdentKey"" /></index><index><column name=""DestLogUnitIdentKey"" /><includeColumn name=""DocEntry"" /><includeColumn name=""LineNum"" /></index></TableDefXml>";

        #region Columns subclass

        /// <summary>
        /// The new modifier hides the base table's own Columns class. Because it also inherits from
        /// it, TordeniaMoveLineTable.Columns exposes both the columns added here and every column
        /// class declared in the base Columns.
        /// </summary>
        public new class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDocumentLineTable.Columns
        {
            /// <summary>
            /// Deriving from the base DocEntry column keeps its inherited constants, such as the
            /// name, reachable through this class. Only the description is replaced.
            /// </summary>
            public new class DocEntry : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDocumentLineTable.Columns.DocEntry
            {
                /// <summary>
                /// Hides the base DESCR and mirrors the columnRedef element in TableDefXml, which
                /// changes only the description of the inherited DocEntry.
                /// </summary>
                public new const string DESCR = "The move this line belongs to. Reference to TORDENIA_MVHE.DocEntry";
            }

            /// <summary>
            /// BaseType, BaseEntry and BaseLine together point at one line of another document, and
            /// all three are nullable, so a move line may have no base. TableDefXml indexes
            /// BaseEntry and includes BaseLine and DestLogUnitIdentKey in that index.
            /// </summary>
            public class BaseType
            {
                public const string NAME = "BaseType";
                public const string DESCR = "The type of the document this line is linking to.";
                public const int LENGTH = 20;
            }

            /// <summary>
            /// Integer column, so no LENGTH constant is declared. Lookups by base document go
            /// through the index on this column.
            /// </summary>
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
            /// A one-character status column whose DEFAULT_VALUE must match default="O" in
            /// TableDefXml. New lines therefore start open when no status is given.
            /// </summary>
            public class LineStatus
            {
                public const string NAME = "LineStatus";
                public const string DESCR = "Status of the line: O - Open, C - Closed";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "O";
            }

            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "The item code. Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }
            /// <summary>
            /// The stored column name is Dscription while the class and the XML propertyName are
            /// ItemDescription. Code that builds SQL must use NAME, not the class name.
            /// </summary>
            public class ItemDescription
            {
                public const string NAME = "Dscription";
                public const string DESCR = "The description of the item involved";
                public const int LENGTH = 254;
            }

            /// <summary>
            /// OpenQty, Quantity and QuantityPerUom are DECIMAL with precision 19 and scale 6 in
            /// TableDefXml, so they have no LENGTH constant. That shape allows 13 digits before the
            /// point and 6 after, so 1234.5 is held as 1234.500000.
            /// </summary>
            public class OpenQty
            {
                public const string NAME = "OpenQty";
                public const string DESCR = "The quantity that is still open on the line";
            }
            /// <summary>
            /// Nullable in TableDefXml, so a line can exist without a quantity, and readers must
            /// handle a missing value.
            /// </summary>
            public class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "Quantity of items measured in Uom";
            }
            /// <summary>
            /// Twenty characters, the same as Uom2, and like Uom2 it is nullable and has no foreign
            /// key in TableDefXml.
            /// </summary>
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
            /// Unlike nearly all columns added here, Version is declared without nullable="true"
            /// and without a default. Writes that create a line must therefore supply it.
            /// </summary>
            public class Version
            {
                public const string NAME = "Version";
                public const string DESCR = "Version of the record, increased on update";
            }
            /// <summary>
            /// The class name is the long form, while NAME holds the shorter stored name
            /// SrcStorLocCode. The XML propertyName uses the long form, the same as this class.
            /// </summary>
            public class SourceStorageLocationCode
            {
                public const string NAME = "SrcStorLocCode";
                public const string DESCR = "The storage location where the item was originally stored. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
            }
            /// <summary>
            /// Integer key with a foreign key to TORDENIA_LUID.InternalKey, one of three columns in
            /// this table that reference that same key.
            /// </summary>
            public class SourceLogisticUnitIdentificationKey
            {
                public const string NAME = "SrcLogUnitIdentKey";
                public const string DESCR = "The logistic unit where the item was originally on. Reference to TORDENIA_LUID.InternalKey";
            }
            public class SourceQualityStatusCode
            {
                public const string NAME = "SrcQualityStatusCode";
                public const string DESCR = "The originally quality status of the item. Reference to TORDENIA_QYST.Code";
                /// <summary>
                /// Eight characters, the same length as the TORDENIA_QYST codes this column is declared
                /// to reference.
                /// </summary>
                public const int LENGTH = 8;
            }

            /// <summary>
            /// Has its own foreign key to TORDENIA_OSSL.Code. Its length of 50 matches the source
            /// storage location column that references the same key.
            /// </summary>
            public class DestinationStorageLocationCode
            {
                public const string NAME = "DestStorLocCode";
                public const string DESCR = "The storage location where the item is moved to. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
            }
            /// <summary>
            /// Besides its foreign key, this column leads an index that includes DocEntry and
            /// LineNum. A lookup by destination unit can therefore return the owning move and line
            /// from the index alone.
            /// </summary>
            public class DestinationLogisticUnitIdentificationKey
            {
                public const string NAME = "DestLogUnitIdentKey";
                public const string DESCR = "The logistic unit where the item was moved to. Reference to TORDENIA_LUID.InternalKey";
            }
            /// <summary>
            /// Eight characters, matching SourceQualityStatusCode, since both are foreign keys to
            /// TORDENIA_QYST.Code.
            /// </summary>
            public class DestinationQualityStatusCode
            {
                public const string NAME = "DestQualityStatusCode";
                public const string DESCR = "The quality status the item got after the move. Reference to TORDENIA_QYST.Code";
                public const int LENGTH = 8;
            }

            /// <summary>
            /// A Y or N flag whose DEFAULT_VALUE must match default="N" in TableDefXml. A line is
            /// therefore not a carrier unless set to Y.
            /// </summary>
            public class IsLogisticCarrier
            {
                public const string NAME = "IsLogisticCarrier";
                public const string DESCR = "Indication if the item must be set as logistic carrier of the logistic unit. Y - the item is set as logistic carrier of the logistic unit, N - this item is not set as logistic carrier of the logistic unit.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }


            /// <summary>
            /// QuantityUom2, Uom2 and OpenQtyUom2 repeat the Quantity, Uom and OpenQty shapes for a
            /// second unit of measurement. All three are nullable, so a line may carry no second
            /// unit.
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
            /// <summary>
            /// DECIMAL(19,6) like OpenQty, and nullable, so it can be absent even when OpenQty has
            /// a value.
            /// </summary>
            public class OpenQtyUom2
            {
                public const string NAME = "OpenQtyUom2";
                public const string DESCR = "The quantity that is still open on the line for the second UOM.";
            }

            /// <summary>
            /// Integer key with a foreign key to TORDENIA_ITRI.InternalKey, and nullable in
            /// TableDefXml.
            /// </summary>
            public class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
                public const string DESCR = "Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }

            /// <summary>
            /// Eight characters, with a foreign key to TORDENIA_REAS.Code.
            /// </summary>
            public class ReasonCode
            {
                public const string NAME = "ReasonCode";
                public const string DESCR = "Reference to TORDENIA_REAS.Code";
                public const int LENGTH = 8;
            }

            /// <summary>
            /// Free text up to 254 characters with no foreign key, kept next to ReasonCode rather
            /// than in the referenced table.
            /// </summary>
            public class ReasonFreeText
            {
                public const string NAME = "ReasonFreeText";
                public const string DESCR = "The reason's extra information";
                public const int LENGTH = 254;
            }

            /// <summary>
            /// Thirty characters, nullable, and with no foreign key in TableDefXml.
            /// </summary>
            public class BoxCode
            {
                public const string NAME = "BoxCode";
                public const string DESCR = "The box code";
                public const int LENGTH = 30;
            }

            /// <summary>
            /// Integer column with no foreign key. It stands alone in TableDefXml, with no
            /// constraint that ties it to BoxCode.
            /// </summary>
            public class Compartment
            {
                public const string NAME = "Compartment";
                public const string DESCR = "The compartment of the box";
            }

            /// <summary>
            /// This column references TORDENIA_LUID.InternalKey through its own foreign key in
            /// TableDefXml, in addition to the source and destination unit keys.
            /// </summary>
            public class MasterLUID
            {
                /// <summary>
                /// Unlike most columns here, NAME, the class name and the XML propertyName are all
                /// the same string.
                /// </summary>
                public const string NAME = "MasterLUID";
                public const string DESCR = "The MasterLUID";
            }

            /// <summary>
            /// One hundred characters and nullable. It is the only free-text column here with that
            /// length.
            /// </summary>
            public class Information1
            {
                public const string NAME = "Information1";
                public const string DESCR = "Additional information on the move";
                public const int LENGTH = 100;
            }

            /// <summary>
            /// The 50-character length matches the two storage location code columns that do carry
            /// foreign keys to TORDENIA_OSSL.Code.
            /// </summary>
            public class ReasonLocationCode
            {
                /// <summary>
                /// This column is not among the foreign keys in TableDefXml, so the database does
                /// not enforce the TORDENIA_OSSL reference named in DESCR.
                /// </summary>
                public const string NAME = "ReasonLocationCode";
                /// <summary>
                /// The reference named in this text is not backed by a foreign key in TableDefXml.
                /// </summary>
                public const string DESCR = "The storage location linked to the entered reason. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
            }
        }

        #endregion
    }
}
