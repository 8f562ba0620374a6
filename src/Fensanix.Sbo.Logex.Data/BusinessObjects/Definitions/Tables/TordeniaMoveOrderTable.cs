/*
 * Declares the schema of the move order header table TORDENIA_MOHE, whose DocEntry the line table
 * TORDENIA_MOLI references. TableDefXml inherits the TordeniaDocument columns and adds type,
 * status, priority, lock, due date, one-time move and warehouse columns, with two foreign keys to
 * TORDENIA_OSWH. The nested Columns classes repeat each added column's name and description, plus
 * the length and default where the XML gives them. The XML and the constants stay in step only by
 * hand.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The attribute receives the base Columns type that the nested Columns class derives from.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentTable.Columns))]
    public class TordeniaMoveOrderTable
    {
        /// <summary>
        /// Header table. TORDENIA_MOLI lines reference its DocEntry through a foreign key.
        /// </summary>
        public const string NAME = "TORDENIA_MOHE";
        /// <summary>
        /// Repeats the descr attribute of TableDefXml word for word.
        /// </summary>
        public const string DESCR = "List of move orders. A move order is a Fensanix document.";

        /// <summary>
        /// Separate name paired with archivable="true"; the line table uses TORDENIA_AR_MOLI in the
        /// same pattern.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_MOHE";

        /// <summary>
        /// The order-level columns are declared here, and the rest come from TordeniaDocument. Priority
        /// is an INTEGER defaulting to 200, so lower numbers mean higher priority: 100 is high and
        /// 300 is low. Both warehouse codes are non-nullable and each has its own foreign key to
        /// TORDENIA_OSWH. LockedBy has no declared foreign key.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_MOHE"" objectName=""TordeniaMoveOrder"" descr=""List of move orders. A move order is a Fensanix document."" archivable=""true"">
        <inherits>TordeniaDocument</inherits>
         <columnDef name=""ObjType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""ObjType"" descr=""The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)"" />
         <columnDef name=""Priority"" type=""INTEGER"" default=""200"" propertyName=""Priority"" descr=""The priority of the move order. 100 - High, 200 - Normal, 300 - Low""/>
         <columnDef name=""DocStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""DocStatus"" descr=""The document status. O - Open, C - Closed""/>
         <columnDef name=""MoveOrderType"" type=""CHAR"" length=""1"" default=""M"" propertyName=""MoveOrderType"" descr=""The move order type. M - Normal move order, A - Put away order, R - Replenishment order""/>
         <columnDef name=""MoveOrderStatus"" type=""CHAR"" length=""1"" default=""N"" propertyName=""MoveOrderStatus"" descr=""The status of the move order. N - Nothing is moved of this move order, C - Move order is closed, P - Move order is partially moved""/>
         <columnDef name=""DueDate"" type=""TIMESTAMP"" nullable=""true"" propertyName=""DueDate"" descr=""The due date of the move order""/>
         <columnDef name=""LockedBy"" type=""INTEGER"" nullable=""true"" propertyName=""LockedBy"" descr=""The user who locked the move order. Reference to OUSR.INTERNAL_K""/>
         <columnDef name=""MoveLogUnitIn1Time"" type=""CHAR"" length=""1"" default=""N"" propertyName=""MoveLogUnitIn1Time"" descr=""Indication if the move order can/must be moved in one time or not. N - Cannot be move in one time, Y - Can be moved in one time, M - Must be moved in one time""/>
         <columnDef name=""FromTordeniaWhsCode"" type=""NVARCHAR"" length=""50"" propertyName=""FromTordeniaWhsCode"" descr=""The source TORDENIA warehouse code. Reference to TORDENIA_OSWH.Code""/> 
         <columnDef name=""ToTordeniaWhsCode"" type=""NVARCHAR"" length=""50"" propertyName=""ToTordeniaWhsCode"" descr=""The destination TORDENIA warehouse code. Reference to TORDENIA_OSWH.Code""/>
         <columnDef name=""Remarks"" type=""NVARCHAR"" length=""255"" nullable=""true"" propertyName=""Remarks"" descr=""The remarks""/>
        <foreignKey referencedTable=""TORDENIA_OSWH"" flags=""Default"">
            <column from=""FromTordeniaWhsCode"" to=""Code"" />
        </foreignKey>
        <foreignKey referencedTable=""TORDENIA_OSWH"" flags=""Default"">
            <column from=""ToTordeniaWhsCode"" to=""Code"" />
        </foreignKey>
    </TableDefXml>";

        /// <summary>
        /// Must match the inherits element, TordeniaDocument.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDocumentTable);

        /// <summary>
        /// Here every NAME equals its class name, so column names and property names coincide. Only
        /// the columns declared in TableDefXml get a class; the inherited columns come through the
        /// base Columns.
        /// </summary>
        public class Columns : TordeniaDocumentTable.Columns
        {
            /// <summary>
            /// Declared with the same type, length and description as in TordeniaMoveTable. Going
            /// by its description, a move order would store its header table name, which is the
            /// NAME constant TORDENIA_MOHE.
            /// </summary>
            public class ObjType
            {
                public const string NAME = "ObjType";
                public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";
                public const int LENGTH = 20;
            }
            /// <summary>
            /// DEFAULT_VALUE is the string 200 although the column is INTEGER, the same text as the
            /// XML default attribute. It has no LENGTH because the column is numeric. Nothing in
            /// the XML limits values to 100, 200 and 300.
            /// </summary>
            public class Priority
            {
                public const string NAME = "Priority";
                public const string DESCR = "The priority of the move order. 100 - High, 200 - Normal, 300 - Low";
                public const string DEFAULT_VALUE = "200";
            }
            /// <summary>
            /// The open or closed flag of the document, separate from MoveOrderStatus, which tracks
            /// how much is moved. Neither is marked nullable, and each has its own default.
            /// </summary>
            public class DocStatus
            {
                public const string NAME = "DocStatus";
                public const string DESCR = "The document status. O - Open, C - Closed";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "O";
            }
            /// <summary>
            /// Defaults to M; put away and replenishment orders, A and R, are stored in the same
            /// table and differ only by this value.
            /// </summary>
            public class MoveOrderType
            {
                public const string NAME = "MoveOrderType";
                public const string DESCR = "The move order type. M - Normal move order, A - Put away order, R - Replenishment order";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "M";
            }
            /// <summary>
            /// Same letter set as MoveOrderLineStatus on the lines; nothing in these definitions
            /// derives one status from the other.
            /// </summary>
            public class MoveOrderStatus
            {
                public const string NAME = "MoveOrderStatus";
                public const string DESCR = "The status of the move order. N - Nothing is moved of this move order, C - Move order is closed, P - Move order is partially moved";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// TIMESTAMP and nullable, so an order may have no due date; this column has no LENGTH.
            /// </summary>
            public class DueDate
            {
                public const string NAME = "DueDate";
                public const string DESCR = "The due date of the move order";
            }
            /// <summary>
            /// Nullable INTEGER, so an order can exist with no locking user set.
            /// </summary>
            public class LockedBy
            {
                public const string NAME = "LockedBy";
                public const string DESCR = "The user who locked the move order. Reference to OUSR.INTERNAL_K";
            }
            /// <summary>
            /// CHAR(1) with three values rather than a yes or no flag: N, Y and M, defaulting to N.
            /// </summary>
            public class MoveLogUnitIn1Time
            {
                public const string NAME = "MoveLogUnitIn1Time";
                public const string DESCR = "Indication if the move order can/must be moved in one time or not. N - Cannot be move in one time, Y - Can be moved in one time, M - Must be moved in one time";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Not nullable and without a default, so every insert needs a value. Nothing in the
            /// XML requires it to differ from ToTordeniaWhsCode.
            /// </summary>
            public class FromTordeniaWhsCode
            {
                public const string NAME = "FromTordeniaWhsCode";
                public const string DESCR = "The source TORDENIA warehouse code. Reference to TORDENIA_OSWH.Code";
                public const int LENGTH = 50;
            }
            public class ToTordeniaWhsCode
            {
                public const string NAME = "ToTordeniaWhsCode";
                public const string DESCR = "The destination TORDENIA warehouse code. Reference to TORDENIA_OSWH.Code";
                public const int LENGTH = 50;
            }
            public class Remarks
            {
                public const string NAME = "Remarks";
                public const string DESCR = "The remarks";
                public const int LENGTH = 255;
            }
        }
    }
}
