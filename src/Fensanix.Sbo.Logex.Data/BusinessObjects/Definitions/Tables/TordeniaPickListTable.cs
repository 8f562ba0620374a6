/*
 * Defines the TORDENIA_PLHE pick list header table as constants: table, description and archive
 * names, and an XML definition. That definition inherits the document base columns and adds 26
 * columns, eight foreign keys and five indexes. A nested Columns class repeats, per column, its
 * name, description and any length and default. DocStatus and PickListStatus, together with the
 * lock, print and move columns, record how far a pick list has come. Other tables such as
 * TORDENIA_PIOP refer back to it by DocEntry. No code runs here, and any column change needs the
 * same edit in the XML and in the matching class.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The attribute points at the inherited TordeniaDocumentTable columns, so the columns of the base
    /// layout are described alongside the ones declared here.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentTable.Columns))]
    public class TordeniaPickListTable
    {
        /// <summary>
        /// NAME equals the root name attribute of the XML. Other definitions refer to this table by
        /// it; TORDENIA_PIOP, for instance, describes PickListDocEntry as a reference to
        /// TORDENIA_PLHE.DocEntry.
        /// </summary>
        public const string NAME = "TORDENIA_PLHE";
        public const string DESCR = "List of picklists";
        /// <summary>
        /// Goes with archivable="true" in the XML and is formed, like the TORDENIA_PIOP archive
        /// name, by inserting AR_ after TORDENIA_.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_PLHE";

        /// <summary>
        /// Three of the eight foreign keys point at TORDENIA_OSSL.Code. The indexes are a composite
        /// one on DocEntry, ShipToAddress and CardCode; single ones on DocStatus, RouteKey and
        /// WaveKey; and one on PickListStatus that includes WaveKey, so a filter on status can read
        /// the wave key from the index. DocEntry is not among these columnDefs, so it must come
        /// through the inherits element.
        /// </summary>
        public const string TableDefXml =
@"<TableDefXml name=""TORDENIA_PLHE"" objectName=""TordeniaPickList"" descr=""List of picklists"" archivable=""true"">
    <inherits>TordeniaDocument</inherits>
    <columnDef name=""ObjType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""ObjType"" descr=""The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)"" />
    <columnDef name=""DocStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""DocStatus"" descr=""The document status. O - Open, C - Closed"" />
    <columnDef name=""CardCode"" type=""NVARCHAR"" length=""15"" nullable=""true"" propertyName=""CardCode"" descr=""The business partner for who the picklist is. Reference to OCRD.CardCode"" />
    <columnDef name=""ShipToAddress"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""ShipToAddress"" descr=""The ship to adress. Is copied from the sales order."" />
    <columnDef name=""ShipToCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ShipToCode"" descr=""The ship to code. Is copied from the sales order."" />
    <columnDef name=""DestStorLocCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""DestStorLocCode"" descr=""The location where the items must be stored after picking. Most of the times this is a dock. Reference to TORDENIA_OSSL.Code"" />
    <columnDef name=""PickListProposalEntry"" type=""INTEGER"" nullable=""true"" propertyName=""PickListProposalEntry"" descr=""The picklist proposal of this picklist. Reference to TORDENIA_PLPH.DocEntry"" />
    <columnDef name=""Priority"" type=""INTEGER"" default=""200"" propertyName=""Priority"" descr=""The priority of the pick list. 100 - High, 200 - Normal, 300 - Low"" />
    <columnDef name=""DueDate"" type=""TIMESTAMP"" propertyName=""DueDate"" descr=""The due date."" />
    <columnDef name=""LockedBy"" type=""INTEGER"" nullable=""true"" propertyName=""LockedBy"" descr=""Not used anymore."" />
    <columnDef name=""PickListStatus"" type=""CHAR"" length=""1"" default=""N"" propertyName=""PickListStatus"" descr=""The pick list status. N - Not ready (no locking is done on location level, no locations are assigned to the picklist line), A - Partially ready (some lines are ready and some lines are not ready), R - Ready (locking is done on location level and a location is assigned to the picklist line), I - Some lines are picked and some lines not, P - Everything is picked, E - The picklist is partially delivered, C - Closed, F - Force close (is done when an operator does not count the number of collis correctly), T - Partially packed, K - Packed, L - Partially shipped (Tordenia sales shipping), S - Shipped (Tordenia sales shipping)  "" />
    <columnDef name=""RouteKey"" type=""INTEGER"" nullable=""true"" propertyName=""RouteKey"" descr=""The route this picklist belongs to. Reference to TORDENIA_RTHE.DocEntry"" />
    <columnDef name=""ReasonCodeNotFullShipping"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""ReasonCodeNotFullShipping"" descr=""Reason that is filled in when not all the logistic units can be loaded of this picklist. Reference to OUSR.INTERNAL_K"" />
    <columnDef name=""ReasonFreeTextNotFullShipping"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""ReasonFreeTextNotFullShipping"" descr=""User entered reason-text that is filled in when not all the logistic units can be loaded of this picklist."" />
    <columnDef name=""WaveKey"" type=""INTEGER"" nullable=""true"" propertyName=""WaveKey"" descr=""The wave this picklist belongs to. Reference to TORDENIA_WAVE.InternalKey"" />
    <columnDef name=""PickPackRemarks"" type=""NVARCHAR"" length=""-1"" nullable=""true"" propertyName=""PickPackRemarks"" descr=""The pick and pack remarks."" />    
    <columnDef name=""IsCustomerCollect"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IsCustomerCollect"" descr=""Is the customer collecting the goods"" />
    <columnDef name=""PickListType"" type=""NVARCHAR"" length=""50"" default=""S"" propertyName=""PickListType"" descr=""PickList type""  />
    <columnDef name=""IsPrinted"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IsPrinted"" descr=""Is the picklist printed?"" />
    <columnDef name=""MultiPickingMovLoc"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""MultiPickingMovLoc"" descr=""Multi-picking movable location"" />
    <columnDef name=""LastPrintDateTime"" type=""TIMESTAMP"" nullable=""true"" propertyName=""LastPrintDateTime"" descr=""Date time of the last print job."" />
	<columnDef name=""PackedLockedBy"" type=""INTEGER"" nullable=""true"" propertyName=""PackedLockedBy"" descr=""Displays user who locked for packing"" />
    <columnDef name=""MoveToWarehouse"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""MoveToWarehouse"" descr=""The destination warehouse for the move"" />
    <columnDef name=""MoveToLocationCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""MoveToLocationCode"" descr=""The destination location for the move"" />
    <columnDef name=""PickObjType"" type=""NVARCHAR"" length=""20"" default=""Sales"" propertyName=""PickObjType"" descr=""Pick object type""  />
    <columnDef name=""CardName"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""CardName"" descr=""The name of the business partner. Is copied from the sales order.""/>
    <foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""DestStorLocCode"" to=""Code"" /></foreignKey>
    <foreignKey referencedTable=""TORDENIA_PLPH"" flags=""Default""><column from=""PickListProposalEntry"" to=""DocEntry"" /></foreignKey>
    <foreignKey referencedTable=""TORDENIA_RTHE"" flags=""Default""><column from=""RouteKey"" to=""DocEntry"" /></foreignKey>
    <foreignKey referencedTable=""TORDENIA_REAS"" flags=""Default""><column from=""ReasonCodeNotFullShipping"" to=""Code"" /></foreignKey>
    <foreignKey referencedTable=""TORDENIA_WAVE"" flags=""Default""><column from=""WaveKey"" to=""InternalKey"" /></foreignKey>
    <foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""MultiPickingMovLoc"" to=""Code"" /></foreignKey>
	<foreignKey referencedTable=""TORDENIA_OSWH"" flags=""Default""><column from=""MoveToWarehouse"" to=""Code"" /></foreignKey>
    <foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""MoveToLocationCode"" to=""Code"" /></foreignKey>	
    <index><column name=""DocEntry""/><column name=""ShipToAddress""/><column name=""CardCode""/></index>
    <index><column name=""DocStatus""/></index>
    <index><column name=""RouteKey""/></index>
    <index><column name=""WaveKey"" /></index>
	<index><column name=""PickListStatus"" /><includeColumn name=""WaveKey"" /></index>
</TableDefXml>";

        /// <summary>
        /// Must name the same type as the inherits element in the XML, TordeniaDocument, so that code
        /// reading the C# side sees the same base columns.
        /// </summary>
        static public Type InheritedType = typeof(TordeniaDocumentTable);

        /// <summary>
        /// Derives from the TordeniaDocumentTable columns, matching InheritedType, and declares one
        /// class per columnDef in the XML, 26 in all. Each NAME equals its columnDef name and each
        /// DESCR repeats its descr text.
        /// </summary>
        public class Columns : TordeniaDocumentTable.Columns
        {
            /// <summary>
            /// Nullable text of up to 20 characters. DESCR gives it two meanings, a table name or
            /// an object type, so a reader must know where the document comes from to read the
            /// value.
            /// </summary>
            public class ObjType
            {
                public const string NAME = "ObjType";
                public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";
                public const int LENGTH = 20;
            }

            public class DocStatus
            {
                public const string NAME = "DocStatus";
                public const string DESCR = "The document status. O - Open, C - Closed";
                public const int LENGTH = 1;
                /// <summary>
                /// Starts as O and, per DESCR, takes O or C. PickListStatus further down tracks
                /// finer progress, and this definition does not tie the two columns together.
                /// </summary>
                public const string DEFAULT_VALUE = "O";
            }

            /// <summary>
            /// Up to 15 characters. No foreign key is declared in the XML for the OCRD reference.
            /// CardName further down keeps the partner name beside it.
            /// </summary>
            public class CardCode
            {
                public const string NAME = "CardCode";
                public const string DESCR = "The business partner for who the picklist is. Reference to OCRD.CardCode";
                public const int LENGTH = 15;
            }

            /// <summary>
            /// Together with DocEntry and CardCode this column forms the first, composite index in
            /// the XML. Like ShipToCode, it has no foreign key.
            /// </summary>
            public class ShipToAddress
            {
                public const string NAME = "ShipToAddress";
                public const string DESCR = "The ship to adress. Is copied from the sales order.";
                public const int LENGTH = 254;
            }

            public class ShipToCode
            {
                public const string NAME = "ShipToCode";
                public const string DESCR = "The ship to code. Is copied from the sales order.";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// Nullable, so a pick list can exist without a destination location; when filled it
            /// must be an existing TORDENIA_OSSL code.
            /// </summary>
            public class DestStorLocCode
            {
                public const string NAME = "DestStorLocCode";
                public const string DESCR = "The location where the items must be stored after picking. Most of the times this is a dock. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// Nullable key to TORDENIA_PLPH.DocEntry.
            /// </summary>
            public class PickListProposalEntry
            {
                public const string NAME = "PickListProposalEntry";
                public const string DESCR = "The picklist proposal of this picklist. Reference to TORDENIA_PLPH.DocEntry";
            }

            public class Priority
            {
                public const string NAME = "Priority";
                public const string DESCR = "The priority of the pick list. 100 - High, 200 - Normal, 300 - Low";
                /// <summary>
                /// The column is INTEGER, but DEFAULT_VALUE is the text 200, the same text as the
                /// XML default. Per DESCR a lower number means higher priority, so an ascending
                /// sort puts 100 (High) before 300 (Low).
                /// </summary>
                public const string DEFAULT_VALUE = "200";
            }

            /// <summary>
            /// TIMESTAMP that is neither nullable nor defaulted, so every insert must supply a due
            /// date.
            /// </summary>
            public class DueDate
            {
                public const string NAME = "DueDate";
                public const string DESCR = "The due date.";
            }

            /// <summary>
            /// A nullable INTEGER in the XML with no foreign key. PackedLockedBy further down is a
            /// separate column of the same kind.
            /// </summary>
            public class LockedBy
            {
                public const string NAME = "LockedBy";
                public const string DESCR = "Not used anymore.";
            }

            public class PickListStatus
            {
                public const string NAME = "PickListStatus";
                public const string DESCR = "The pick list status. N - Not ready (no locking is done on location level, no locations are assigned to the picklist line), A - Partially ready (some lines are ready and some lines are not ready), R - Ready (locking is done on location level and a location is assigned to the picklist line), I - Some lines are picked and some lines not, P - Everything is picked, E - The picklist is partially delivered, C - Closed, F - Force close (is done when an operator does not count the number of collis correctly), T - Partially packed, K - Packed, L - Partially shipped (Tordenia sales shipping), S - Shipped (Tordenia sales shipping)  ";
                public const int LENGTH = 1;
                /// <summary>
                /// Defaults to N, so a new pick list starts as not ready. DESCR lists twelve
                /// letters, but the XML has no constraint holding the column to them. DESCR ends in
                /// two spaces, exactly as the XML descr does.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// Nullable key to TORDENIA_RTHE.DocEntry with its own index, so pick lists can be
            /// looked up per route.
            /// </summary>
            public class RouteKey
            {
                public const string NAME = "RouteKey";
                public const string DESCR = "The route this picklist belongs to. Reference to TORDENIA_RTHE.DocEntry";
            }

            /// <summary>
            /// The XML foreign key points this column at TORDENIA_REAS.Code, not at the table named in
            /// the description. The length of 8 matches the ReasonCode column of TORDENIA_PIOP.
            /// </summary>
            public class ReasonCodeNotFullShipping
            {
                public const string NAME = "ReasonCodeNotFullShipping";
                public const string DESCR = "Reason that is filled in when not all the logistic units can be loaded of this picklist. Reference to OUSR.INTERNAL_K";
                public const int LENGTH = 8;
            }

            /// <summary>
            /// Free text of up to 254 characters with no key, the same length as ReasonFreeText in
            /// TORDENIA_PIOP.
            /// </summary>
            public class ReasonFreeTextNotFullShipping
            {
                public const string NAME = "ReasonFreeTextNotFullShipping";
                public const string DESCR = "User entered reason-text that is filled in when not all the logistic units can be loaded of this picklist.";
                public const int LENGTH = 254;
            }

            /// <summary>
            /// Keyed to TORDENIA_WAVE.InternalKey rather than a DocEntry. It appears in two
            /// indexes: its own, and as the included column of the PickListStatus index.
            /// </summary>
            public class WaveKey
            {
                public const string NAME = "WaveKey";
                public const string DESCR = "The wave this picklist belongs to. Reference to TORDENIA_WAVE.InternalKey";
            }

            public class PickPackRemarks
            {
                public const string NAME = "PickPackRemarks";
                public const string DESCR = "The pick and pack remarks.";
                /// <summary>
                /// LENGTH repeats the XML length of -1 exactly. It is the only negative length in
                /// this table, so code checking text against LENGTH cannot treat this one as a
                /// plain upper bound.
                /// </summary>
                public const int LENGTH = -1;
            }

            public class IsCustomerCollect
            {
                public const string NAME = "IsCustomerCollect";
                public const string DESCR = "Is the customer collecting the goods";
                public const int LENGTH = 1;
                /// <summary>
                /// CHAR(1) flag that starts at N.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            public class PickListType
            {
                public const string NAME = "PickListType";
                public const string DESCR = "PickList type";
                public const int LENGTH = 50;
                /// <summary>
                /// Unlike the one-letter flags, this column holds up to 50 characters, though its
                /// default is the single letter S. The XML lists no other values.
                /// </summary>
                public const string DEFAULT_VALUE = "S";
            }

            public class IsPrinted
            {
                public const string NAME = "IsPrinted";
                public const string DESCR = "Is the picklist printed?";
                public const int LENGTH = 1;
                /// <summary>
                /// Starts at N. LastPrintDateTime is a separate nullable column, and the definition
                /// does not force the two to agree.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// This column and MoveToLocationCode both carry foreign keys to TORDENIA_OSSL.Code, just
            /// like DestStorLocCode, so they may only hold existing location codes or null.
            /// </summary>
            public class MultiPickingMovLoc
            {
                public const string NAME = "MultiPickingMovLoc";
                public const string DESCR = "Multi-picking movable location";
                public const int LENGTH = 50;
            }

            public class LastPrintDateTime
            {
                public const string NAME = "LastPrintDateTime";
                public const string DESCR = "Date time of the last print job.";
            }

            /// <summary>
            /// Nullable INTEGER with no foreign key in the XML.
            /// </summary>
            public class PackedLockedBy
            {
                public const string NAME = "PackedLockedBy";
                public const string DESCR = "Displays user who locked for packing";
            }

            /// <summary>
            /// Keyed to TORDENIA_OSWH.Code, the only foreign key in this table to that table.
            /// MoveToLocationCode is keyed separately to TORDENIA_OSSL.Code, and no key links that
            /// location to this warehouse.
            /// </summary>
            public class MoveToWarehouse
            {
                public const string NAME = "MoveToWarehouse";
                public const string DESCR = "The destination warehouse for the move";
                public const int LENGTH = 50;
            }

            public class MoveToLocationCode
            {
                public const string NAME = "MoveToLocationCode";
                public const string DESCR = "The destination location for the move";
                public const int LENGTH = 50;
            }

            public class PickObjType
            {
                public const string NAME = "PickObjType";
                public const string DESCR = "Pick object type";
                public const int LENGTH = 20;
                /// <summary>
                /// Defaults to the word Sales rather than a one-letter code, within a limit of 20
                /// characters. The column is not nullable, so every row carries a value.
                /// </summary>
                public const string DEFAULT_VALUE = "Sales";
            }

            public class CardName
            {
                public const string NAME = "CardName";
                public const string DESCR = "The name of the business partner. Is copied from the sales order.";
                /// <summary>
                /// Name of up to 100 characters kept beside CardCode, with no key.
                /// </summary>
                public const int LENGTH = 100;
            }
        }
    }
}
