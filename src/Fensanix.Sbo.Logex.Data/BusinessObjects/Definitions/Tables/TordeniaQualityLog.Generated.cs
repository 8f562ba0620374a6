/*
 * Holds fixed schema data for the quality log table: its name and description, an XML definition
 * that adds seven columns and a foreign key to the inherited internal-key columns, and nested
 * classes with each added column's name, description and length. A log row names a document line
 * by three columns, optionally links a reason code in TORDENIA_REAS with free text, and records
 * the operation code and operation type. Every LENGTH constant repeats a length from the XML, so a
 * size change has to be made in both places.
 */
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Schema constants for the quality log table TORDENIA_QLOG. Each row ties a document line
    /// (DocEntry, DocLine, ObjectType) to a reason.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaQualityLogTable
    {

        public TordeniaQualityLogTable()
        {
        }

        /// <summary>
        /// The table is named for quality logging, but its description speaks of disapproval of
        /// zone types, the same context named by the UseForZoneType flag on TORDENIA_REAS.
        /// </summary>
        public const string NAME = @"TORDENIA_QLOG";
        public const string DESCR = @"Logging of the reasons of quality disapproval of zone types";



    
        /// <summary>
        /// ReasonCode is a foreign key to TORDENIA_REAS.Code and is nullable, so a log row may have no
        /// reason. DocEntry, DocLine and ObjectType have no nullable attribute. ReasonCode length 8
        /// must stay in step with the Code column of TORDENIA_REAS.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_QLOG"" objectName=""TordeniaQualityLog"" descr=""Logging of the reasons of quality disapproval of zone types""><inherits>TordeniaDataInternalKeyColumnsV1</inherits><columnDef name=""DocEntry"" type=""INTEGER"" propertyName=""DocEntry"" descr=""DocumentEntry number"" /><columnDef name=""DocLine"" type=""INTEGER"" propertyName=""DocLine"" descr=""Document Linenumber"" /><columnDef name=""ObjectType"" type=""NVARCHAR"" length=""20"" propertyName=""ObjectType"" descr=""ObjectType"" /><columnDef name=""ReasonCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""ReasonCode"" descr=""ReasonCode"" /><columnDef name=""ReasonFreeText"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""ReasonFreeText"" descr=""The reason's extra information"" /><columnDef name=""QualityLogOperationCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""QualityLogOperationCode"" descr=""QualityLogOperationCode"" /><columnDef name=""QualityLogOperationType"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""QualityLogOperationType"" descr=""ObjectType that does a qualitylog"" /><foreignKey referencedTable=""TORDENIA_REAS"" flags=""Default""><column from=""ReasonCode"" to=""Code"" /></foreignKey></TableDefXml>";

        /// <summary>
        /// Uses the same internal-key base as the production order tables, so rows get that base's
        /// key columns rather than a master-data code.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            public Columns()
            {
            }

            /// <summary>
            /// DocEntry, DocLine and ObjectType have no nullable attribute, so each row needs all
            /// three of them to say which line of which document type it logs.
            /// </summary>
            public class DocEntry
            {
                public const string NAME = @"DocEntry";
                public const string DESCR = @"DocumentEntry number";
            }
            public class DocLine
            {
                public const string NAME = @"DocLine";
                public const string DESCR = @"Document Linenumber";
            }
            /// <summary>
            /// The document type is stored as text of up to 20 characters, not as an integer, so
            /// comparisons against it are string comparisons.
            /// </summary>
            public class ObjectType
            {
                public const string NAME = @"ObjectType";
                public const string DESCR = @"ObjectType";
                public const int LENGTH = 20;
            }
            public class ReasonCode
            {
                public const string NAME = @"ReasonCode";
                public const string DESCR = @"ReasonCode";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// Nullable and capped at 254 characters. The schema does not tie this column to the
            /// RequiresFreeText flag of TORDENIA_REAS, so a reason that asks for free text can
            /// still be stored without any.
            /// </summary>
            public class ReasonFreeText
            {
                public const string NAME = @"ReasonFreeText";
                public const string DESCR = @"The reason's extra information";
                public const int LENGTH = 254;
            }
            /// <summary>
            /// Nullable and up to 50 characters. It stands apart from ObjectType: that column types
            /// the document being logged, while this one and QualityLogOperationType describe the
            /// operation that wrote the log.
            /// </summary>
            public class QualityLogOperationCode
            {
                public const string NAME = @"QualityLogOperationCode";
                public const string DESCR = @"QualityLogOperationCode";
                public const int LENGTH = 50;
            }
            /// <summary>
            /// Its description calls it an object type, like ObjectType, yet it allows 50
            /// characters where ObjectType allows only 20.
            /// </summary>
            public class QualityLogOperationType
            {
                public const string NAME = @"QualityLogOperationType";
                public const string DESCR = @"ObjectType that does a qualitylog";
                public const int LENGTH = 50;
            }
        }
    }
}
