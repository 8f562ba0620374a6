/*
 * Declares the schema of the pick list line table TORDENIA_PLLI as constants for the Sbo data
 * layer. It holds an XML table definition plus a nested Columns class that repeats each column's
 * name, description, length and default. The XML inherits the generic document line columns and
 * changes only the description of DocEntry. It then adds the pick list columns, six foreign keys
 * and three indexes. InheritedType, the inherits element and the base class of Columns all name
 * the same parent, and nothing here runs logic, so the XML text and the Columns constants have to
 * be kept in step by hand.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDocumentLineTable.Columns))]
    public class TordeniaPickListLineTable
    {
        /// <summary>
        /// Must match the name attribute at the start of TableDefXml; the string is written out in
        /// both places, so renaming the table means changing both.
        /// </summary>
        public const String NAME = "TORDENIA_PLLI";
        public const String DESCR = "The lines of the picklists";
        /// <summary>
        /// Name of the archive counterpart; the XML marks the table archivable, which is what gives
        /// this constant a use.
        /// </summary>
        public const String ARCHIVE_NAME = "TORDENIA_AR_PLLI";
        /// <summary>
        /// Built only from string literals joined with +, so it stays a compile-time constant; the
        /// #region lines inside the expression are preprocessor directives and add nothing to the
        /// text. LineNum, used by the unique index, is not declared here and comes in through the
        /// inherited TordeniaDocumentLine columns. The unique index lets a line number occur only
        /// once per pick list, the second index serves lookups by linked document line, and the
        /// third filters on BaseType, PickListLineStatus, LineStatus and InvLockLevel while
        /// carrying its included columns so such queries need not read the row.
        /// </summary>
        public const String TableDefXml =
              "<TableDefXml name=\"TORDENIA_PLLI\" objectName=\"TordeniaPickListLine\" descr=\"The lines of the picklists\" archivable=\"true\">"
            +   "<primaryKey clustered=\"false\" />"
            +   "<inherits>TordeniaDocumentLine</inherits>"
            +   "<columnRedef name=\"DocEntry\" descr=\"The pick list this line belongs to. Reference to TORDENIA_PLHE.DocEntry\" />"
            +   "<columnDef name=\"BaseType\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"BaseType\" descr=\"The type of the document this line is linking to.\" />"
            +   "<columnDef name=\"BaseEntry\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseEntry\" descr=\"The docentry of the document this line is linking to.\" />"
            +   "<columnDef name=\"BaseLine\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseLine\" descr=\"The linenum of the document line this line is linking to.\" />"
            +   "<columnDef name=\"LineStatus\" type=\"CHAR\" length=\"1\" default=\"O\" propertyName=\"LineStatus\" descr=\"Status of the line: O - Open, C - Closed\" />"
            +   "<columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"ItemCode\" descr=\"The item code. Reference to OITM.ItemCode\" />"
            +   "<columnDef name=\"Dscription\" type=\"NVARCHAR\" length=\"200\" nullable=\"true\" propertyName=\"Dscription\" descr=\"The description of the item involved\" />"
            +   "<columnDef name=\"OpenQty\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"OpenQty\" descr=\"The quantity that is still open on the line\" />"
            +   "<columnDef name=\"Quantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"Quantity\" descr=\"Quantity of items measured in Uom\" />"
            +   "<columnDef name=\"Uom\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"Uom\" descr=\"Unit-of-measurement for this entry\" />"
            +   "<columnDef name=\"QuantityPerUom\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QuantityPerUom\" descr=\"Quantity of items per Uom\" />"
            +   "<columnDef name=\"Version\" type=\"INTEGER\" propertyName=\"Version\" descr=\"Version of the record, increased on update\" />"
            +   "<columnDef name=\"QtyPicked\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QtyPicked\" descr=\"The quantity of items that is already picked\" />"
            +   "<columnDef name=\"StorLocCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"StorLocCode\" descr=\"The storage location where the items have to be picked. Reference to TORDENIA_OSSL.Code\" />"
            +   "<columnDef name=\"LogUnitIdentKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"LogUnitIdentKey\" descr=\"The logistic unit identification key where the items are stored that have to be picked. Reference to TORDENIA_LUID.InternalKey\" />"
            +   "<columnDef name=\"QualityStatusCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"QualityStatusCode\" descr=\"The quality status of the items that have to be picked. Reference to TORDENIA_QYST.Code\" />"
            +   "<columnDef name=\"PickListLineStatus\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"PickListLineStatus\" descr=\"The pick list status. N - Not ready (no locking is done on location level, no locations are assigned to the picklist line)"
                                                                                                                                 + ", R - Ready (locking is done on location level and a location is assigned to the picklist line)"
                                                                                                                                 + ", P - Everything is picked, C - Closed, F - Force close (is done when an operator does not count the number of collis correctly), T - Partially packed, K - Packed, L - Partially shipped (Tordenia sales shipping), S - Shipped (Tordenia sales shipping) "
                                                                                                                                 + "\" />"
            +   "<columnDef name=\"Sequence\" type=\"INTEGER\" nullable=\"true\" propertyName=\"Sequence\" descr=\"The sequence in which the items have to be picked. This is copied from the field TORDENIA_OSSL.Sequence\" />"
            +   "<columnDef name=\"ReasonCodeNotFullPicking\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"ReasonCodeNotFullPicking\" descr=\"The reason why the pick list line is not fully picked. Reference to TORDENIA_REAS.Code\" />"
            +   "<columnDef name=\"ReasonFreeTextNotFullPicking\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"ReasonFreeTextNotFullPicking\" descr=\"The reason's extra information\" />"
            +   "<columnDef name=\"InvLockLevel\" type=\"CHAR\" length=\"1\" default=\"D\" propertyName=\"InvLockLevel\" descr=\""
                                                                                                                                 + "The level the inventory is locked. This level determs also the fields that are filled in. If you have locking on quality status level then the fields storage location, item transaction information key and logistic unit key will not be filled in."
                                                                                                                                 + " D - Detail locking. Locking is done on itemCode, qualityStatusCode, itemTransInfoKey, logisticUnitKey and storageLocationCode;"
                                                                                                                                 + " L - Logistic unit locking. Locking is done on itemCode, qualityStatusCode, itemTransInfoKey and logisticUnitKey;"
                                                                                                                                 + " B - Item transaction information key locking. Locking is done on itemCode, qualityStatusCode and itemTransInfoKey;"
                                                                                                                                 + " Q - Quality locking. Locking is done on itemCode and qualityStatusCode"
                                                                                                                                 + "\" />"            
            +   "<columnDef name=\"SupplierPalletNumber\" type=\"NVARCHAR\" length=\"100\" nullable=\"true\" propertyName=\"SupplierPalletNumber\" descr=\"Not used anymore\" />"
            +   "<columnDef name=\"QtyPacked\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QtyPacked\" descr=\"The quantity of items that is already packed\" />"

            +   "<columnDef name=\"QuantityUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QuantityUom2\" descr=\"Quantity of items measured in Uom2\" />"
            +   "<columnDef name=\"Uom2\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"Uom2\" descr=\"The secondary unit-of-measurement\" />"
            +   "<columnDef name=\"OpenQtyUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"OpenQtyUom2\" descr=\"The quantity that is still open on the line for the second UOM.\" />"

            +   "<columnDef name=\"ItemTransactionalInfoKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"ItemTransactionalInfoKey\" descr=\"Item transactional information (Batch number, BBD, ...). The Reference to TORDENIA_ITRI.InternalKey\" />"
            +   "<columnDef name=\"ForceBatch\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"ForceBatch\" descr=\"Force to pick the proposed batch\" />"
            +   "<columnDef name=\"IsSampleOrder\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"IsSampleOrder\" descr=\"Is for a sample order\" />"
            +   "<columnDef name=\"WABoxCode\" type=\"NVARCHAR\" length=\"30\" nullable=\"true\" propertyName=\"WABoxCode\" descr=\"The code of the box. Is used for WA\" />"
            +   "<columnDef name=\"Division\" type=\"INTEGER\" nullable=\"true\" propertyName=\"Division\" descr=\"The division of the WA box\" />"
            +   "<columnDef name=\"SentToWAS\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"SentToWAS\" descr=\"Sent to WAS\" />"
            +   "<columnDef name=\"QtyPickedUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QtyPickedUom2\" descr=\"The quantity uom2 of items that is already picked\" />"
            +   "<columnDef name=\"QtyPackedUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QtyPackedUom2\" descr=\"The quantity uom2 of items that is already packed\" />"
            +   "<columnDef name=\"OriginalQuantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" default=\"-1\" propertyName=\"OriginalQuantity\" descr=\"The original quantity\" />"
            +   "<columnDef name=\"MinimumQuantityUom2Required\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"MinimumQuantityUom2Required\" descr=\"Is a minimum quantity Uom2 required?\" />"
            +   "<columnDef name=\"OriginalPickListLineNum\" type=\"INTEGER\" nullable=\"true\" propertyName=\"OriginalPickListLineNum\" descr=\"The original pick list line num. is used when a partial picking is performed, and a new pick list line is added.\" />"
            +   "<foreignKey referencedTable=\"TORDENIA_PLHE\" flags=\"Default\"><column from=\"DocEntry\" to=\"DocEntry\" /></foreignKey>"
            +   "<foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"StorLocCode\" to=\"Code\" /></foreignKey>"
            +   "<foreignKey referencedTable=\"TORDENIA_LUID\" flags=\"Default\"><column from=\"LogUnitIdentKey\" to=\"InternalKey\" /></foreignKey>"
            +   "<foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\"><column from=\"QualityStatusCode\" to=\"Code\" /></foreignKey>"
            +   "<foreignKey referencedTable=\"TORDENIA_REAS\" flags=\"Default\"><column from=\"ReasonCodeNotFullPicking\" to=\"Code\" /></foreignKey>"
            +   "<foreignKey referencedTable=\"TORDENIA_ITRI\" flags=\"Default\"><column from=\"ItemTransactionalInfoKey\" to=\"InternalKey\" /></foreignKey>"
            +   "<index unique=\"true\"><column name=\"DocEntry\" /><column name=\"LineNum\" /></index>"
            #region TORDENIA_PLLIndex02
            +   "<index><column name=\"BaseEntry\" /><column name=\"BaseLine\" /></index>"
            #endregion
            #region TORDENIA_PLLIndex03
            +   "<index><column name=\"BaseType\" /><column name=\"PickListLineStatus\" /><column name=\"LineStatus\" /><column name=\"InvLockLevel\" />"
            +     "<includeColumn name=\"DocEntry\" />"
            +     "<includeColumn name=\"LineNum\" />"
            +     "<includeColumn name=\"BaseEntry\" />"
            +     "<includeColumn name=\"BaseLine\" />"
            +     "<includeColumn name=\"StorLocCode\" />"
            +   "</index>"
            #endregion

            + "</TableDefXml>";

        /// <summary>
        /// Must name the same parent as the inherits element in TableDefXml and the base class of
        /// Columns below; it is a static field rather than a constant because a Type cannot be
        /// const.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDocumentLineTable);
        
        /// <summary>
        /// Deriving from the parent's Columns class makes the parent's nested column classes
        /// reachable through this type too, so inherited and local columns are both named as
        /// TordeniaPickListLineTable.Columns.X. Apart from DocEntry, each class declared here holds
        /// NAME and DESCR, plus LENGTH for the NVARCHAR and CHAR columns and DEFAULT_VALUE wherever
        /// the XML gives a default; numeric columns carry no LENGTH.
        /// </summary>
        public class Columns : TordeniaDocumentLineTable.Columns
        {
            /// <summary>
            /// Derives from the parent's DocEntry so members it does not redeclare stay reachable;
            /// the DESCR here hides any DESCR of the parent when read through this type and repeats
            /// the columnRedef text of the XML.
            /// </summary>
            public class DocEntry : TordeniaDocumentLineTable.Columns.DocEntry
            {
                public const string DESCR = "The pick list this line belongs to. Reference to TORDENIA_PLHE.DocEntry";
            }
        
            /// <summary>
            /// With BaseEntry and BaseLine it identifies the document line this pick line links to;
            /// all three are nullable, so a line can exist with no link, and the type is kept as
            /// text of up to 20 characters rather than a number.
            /// </summary>
            public class BaseType
            {
                public const string NAME = "BaseType";
                public const string DESCR = "The type of the document this line is linking to.";
                public const int LENGTH = 20;
            }
            
            /// <summary>
            /// Nullable integer holding the linked document's DocEntry; no foreignKey element
            /// constrains it, unlike the columns that reference a fixed table.
            /// </summary>
            public class BaseEntry
            {
                public const string NAME = "BaseEntry";
                public const string DESCR = "The docentry of the document this line is linking to.";
            }
            
            /// <summary>
            /// Nullable integer with the linked document's line number, read together with
            /// BaseEntry; the pair forms the second index.
            /// </summary>
            public class BaseLine
            {
                public const string NAME = "BaseLine";
                public const string DESCR = "The linenum of the document line this line is linking to.";
            }
            
            /// <summary>
            /// One character, O or C per its description, defaulting to O; it has no nullable
            /// attribute, so a row inserted without a value gets O.
            /// </summary>
            public class LineStatus
            {
                public const string NAME = "LineStatus";
                public const string DESCR = "Status of the line: O - Open, C - Closed";
                public const int LENGTH = 1;
                public const String DEFAULT_VALUE = "O";
            }
            
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "The item code. Reference to OITM.ItemCode";
                /// <summary>
                /// At most 50 characters; every InvLockLevel includes the item code in its lock.
                /// </summary>
                public const int LENGTH = 50;
            }
            
            public class Dscription
            {
                public const string NAME = "Dscription";
                public const string DESCR = "The description of the item involved";
                public const int LENGTH = 200;
            }
            
            /// <summary>
            /// DECIMAL(19,6) means 19 digits in total with 6 after the point, so values up to
            /// 9999999999999.999999 fit; every DECIMAL column of this table uses the same precision
            /// and scale.
            /// </summary>
            public class OpenQty
            {
                public const string NAME = "OpenQty";
                public const string DESCR = "The quantity that is still open on the line";
            }
        
            /// <summary>
            /// Counted in the unit stored in Uom, per its description, while QuantityPerUom gives
            /// how many items one such unit holds.
            /// </summary>
            public class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "Quantity of items measured in Uom";
            }
        
            /// <summary>
            /// Up to 20 characters, the same size as Uom2.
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
            /// Unlike most columns it is declared with neither nullable nor default, so an insert
            /// has to supply a value; per its description it is increased on each update.
            /// </summary>
            public class Version
            {
                public const string NAME = "Version";
                public const string DESCR = "Version of the record, increased on update";
            }
            
            /// <summary>
            /// Items already picked; its second-unit counterpart is QtyPickedUom2.
            /// </summary>
            public class QtyPicked
            {
                public const string NAME = "QtyPicked";
                public const string DESCR = "The quantity of items that is already picked";
            }
            
            /// <summary>
            /// Nullable foreign key to TORDENIA_OSSL.Code; left empty when the lock level is above
            /// detail level, as the InvLockLevel description states.
            /// </summary>
            public class StorLocCode
            {
                public const string NAME = "StorLocCode";
                public const string DESCR = "The storage location where the items have to be picked. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
            }
            
            /// <summary>
            /// Nullable foreign key to TORDENIA_LUID.InternalKey; the InvLockLevel description says
            /// it stays empty at lock level Q, and L is the coarsest level that still locks on it.
            /// </summary>
            public class LogUnitIdentKey
            {
                public const string NAME = "LogUnitIdentKey";
                public const string DESCR = "The logistic unit identification key where the items are stored that have to be picked. Reference to TORDENIA_LUID.InternalKey";
            }
            
            /// <summary>
            /// Nullable foreign key to TORDENIA_QYST.Code of at most 8 characters; every
            /// InvLockLevel locks on it together with the item code.
            /// </summary>
            public class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
                public const string DESCR = "The quality status of the items that have to be picked. Reference to TORDENIA_QYST.Code";
                public const int LENGTH = 8;
            }
            
            /// <summary>
            /// One-character code defaulting to N; the codes listed are N, R, P, C, F, T, K, L and
            /// S. DESCR reproduces the XML descr text including its trailing space, so the two read
            /// the same, and this column is the second key of the third index.
            /// </summary>
            public class PickListLineStatus
            {
                public const String NAME = "PickListLineStatus";
                public const string DESCR = "The pick list status. N - Not ready (no locking is done on location level, no locations are assigned to the picklist line)"
                                              + ", R - Ready (locking is done on location level and a location is assigned to the picklist line)"
                                              + ", P - Everything is picked, C - Closed, F - Force close (is done when an operator does not count the number of collis correctly), T - Partially packed, K - Packed, L - Partially shipped (Tordenia sales shipping), S - Shipped (Tordenia sales shipping) "
                                              + "";
                public const int LENGTH = 1;
                public const String DEFAULT_VALUE = "N";
            }
            
            /// <summary>
            /// Copied from the storage location, so later changes to TORDENIA_OSSL.Sequence do not
            /// reorder existing lines.
            /// </summary>
            public class Sequence
            {
                public const String NAME = "Sequence";
                public const string DESCR = "The sequence in which the items have to be picked. This is copied from the field TORDENIA_OSSL.Sequence";
            }
            
            /// <summary>
            /// Nullable foreign key to TORDENIA_REAS.Code, 8 characters like QualityStatusCode;
            /// ReasonFreeTextNotFullPicking adds up to 254 characters of extra text.
            /// </summary>
            public class ReasonCodeNotFullPicking
            {
                public const String NAME = "ReasonCodeNotFullPicking";
                public const string DESCR = "The reason why the pick list line is not fully picked. Reference to TORDENIA_REAS.Code";
                public const int LENGTH = 8;
            }
            
            public class ReasonFreeTextNotFullPicking
            {
                public const String NAME = "ReasonFreeTextNotFullPicking";
                public const string DESCR = "The reason's extra information";
                public const int LENGTH = 254;
            }
            
            /// <summary>
            /// Defaults to D, the finest level; each later level in the description drops one
            /// column from the lock: L drops the storage location, B also the logistic unit, Q also
            /// the item transactional info key. The level also governs which of those columns are
            /// filled, and it is the last key column of the third index.
            /// </summary>
            public class InvLockLevel
            {
                public const String NAME = "InvLockLevel";
                public const string DESCR = "The level the inventory is locked. This level determs also the fields that are filled in. If you have locking on quality status level then the fields storage location, item transaction information key and logistic unit key will not be filled in."
                                              + " D - Detail locking. Locking is done on itemCode, qualityStatusCode, itemTransInfoKey, logisticUnitKey and storageLocationCode;"
                                              + " L - Logistic unit locking. Locking is done on itemCode, qualityStatusCode, itemTransInfoKey and logisticUnitKey;"
                                              + " B - Item transaction information key locking. Locking is done on itemCode, qualityStatusCode and itemTransInfoKey;"
                                              + " Q - Quality locking. Locking is done on itemCode and qualityStatusCode";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "D";
            }
                        
            public class SupplierPalletNumber
            {
                public const string NAME = "SupplierPalletNumber";
                public const string DESCR = "Not used anymore";
                public const int LENGTH = 100;
            }
            
            /// <summary>
            /// Items already packed, kept beside QtyPicked; PickListLineStatus codes T and K
            /// describe partially packed and packed lines.
            /// </summary>
            public class QtyPacked
            {
                public const string NAME = "QtyPacked";
                public const string DESCR = "The quantity of items that is already packed";
            }

            /// <summary>
            /// QuantityUom2, Uom2, OpenQtyUom2, QtyPickedUom2 and QtyPackedUom2 mirror Quantity,
            /// Uom, OpenQty, QtyPicked and QtyPacked for a second unit, with the same nullable
            /// DECIMAL(19,6) or NVARCHAR(20) types as their first-unit partners.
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
            /// Nullable foreign key to TORDENIA_ITRI.InternalKey; empty at lock level Q.
            /// </summary>
            public class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
                public const string DESCR = "Item transactional information (Batch number, BBD, ...). The Reference to TORDENIA_ITRI.InternalKey";
            }

            /// <summary>
            /// One-character flag defaulting to N; the batch it refers to is reached through
            /// ItemTransactionalInfoKey, whose description mentions batch numbers.
            /// </summary>
            public class ForceBatch
            {
                public const string NAME = "ForceBatch";
                public const string DESCR = "Force to pick the proposed batch";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            
            /// <summary>
            /// Like ForceBatch, SentToWAS and MinimumQuantityUom2Required, a one-character flag
            /// that defaults to N.
            /// </summary>
            public class IsSampleOrder
            {
                public const string NAME = "IsSampleOrder";
                public const string DESCR = "Is for a sample order";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            
            /// <summary>
            /// Up to 30 characters; Division, a nullable integer, belongs to the same box per its
            /// description.
            /// </summary>
            public class WABoxCode
            {
                public const string NAME = "WABoxCode";
                public const string DESCR = "The code of the box. Is used for WA";
                public const int LENGTH = 30;
            }
            
            public class Division
            {
                public const string NAME = "Division";
                public const string DESCR = "The division of the WA box";
            }

            public class SentToWAS
            {
                public const string NAME = "SentToWAS";
                public const string DESCR = "Sent to WAS";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }

            public class QtyPickedUom2
            {
                public const string NAME = "QtyPickedUom2";
                public const string DESCR = "The quantity uom2 of items that is already picked";
            }

            public class QtyPackedUom2
            {
                public const string NAME = "QtyPackedUom2";
                public const string DESCR = "The quantity uom2 of items that is already packed";
            }

            /// <summary>
            /// Declared with a default of -1 and without nullable, unlike the other DECIMAL
            /// columns; DEFAULT_VALUE holds that default as the text -1, the same as the XML
            /// attribute, not as a number.
            /// </summary>
            public class OriginalQuantity
            {
                public const string NAME = "OriginalQuantity";
                public const string DESCR = "The original quantity";
                public const string DEFAULT_VALUE = "-1";
            }

            public class MinimumQuantityUom2Required
            {
                public const string NAME = "MinimumQuantityUom2Required";
                public const string DESCR = "Is a minimum quantity Uom2 required?";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            
            /// <summary>
            /// Nullable integer; per its description it is filled on the new line added when a
            /// partial picking splits a line, and holds the line number of the line it came from.
            /// </summary>
            public class OriginalPickListLineNum
            {
                public const string NAME = "OriginalPickListLineNum";
                public const string DESCR = "The original pick list line num. is used when a partial picking is performed, and a new pick list line is added.";
            }

       }
    }
}
