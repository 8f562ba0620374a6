/*
 * Defines the TORDENIA_PIOP table as constants: table and archive names, an XML table definition
 * with columns and foreign keys, the inherited base type, and a nested Columns class. The table
 * holds one log row per pick, pack, print or skip action on a pick list. Nothing here runs; other
 * code reads the XML and the constants. Each nested class repeats the name and descr text of its
 * XML columnDef, plus its length and default where it has them. A column change therefore needs
 * the same edit in the XML and in its class, or the two sides no longer agree.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The attribute gets the V1 base Columns type. Columns below derives from that same base and
    /// InheritedType names it, so changing the base means changing all three and the XML inherits
    /// element together.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaPickOperationTable
    {
        /// <summary>
        /// NAME must equal the name attribute of the XML root. Foreign keys in the XML name their
        /// target tables by these upper-case names too, such as TORDENIA_PLLI.
        /// </summary>
        public const string NAME = "TORDENIA_PIOP";
        public const string DESCR = "Logging of who did a pick/pack operation on a certain pick list";
        /// <summary>
        /// Goes with archivable="true" in the XML and is formed by inserting AR_ after the
        /// TORDENIA_ prefix of NAME.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_PIOP";

        /// <summary>
        /// The composite foreign key to TORDENIA_PLLI pairs PickListDocEntry with the nullable
        /// PickListLineNum. A row therefore refers to a whole pick list when the line is null, and
        /// to one line when it is filled.
        /// </summary>
        public const string TableDefXml =
@"<TableDefXml name=""TORDENIA_PIOP"" objectName=""TordeniaPickOperation"" descr=""Logging of who did a pick/pack operation on a certain pick list"" archivable=""true"">
    <inherits>TordeniaDataInternalKeyColumnsV1</inherits>
    <columnDef name=""PickListDocEntry"" type=""INTEGER"" propertyName=""PickListDocEntry"" descr=""The pick list. Reference to TORDENIA_PLHE.DocEntry"" />
    <columnDef name=""PickListLineNum"" type=""INTEGER"" nullable=""true"" propertyName=""PickListLineNum"" descr=""The pick list line. Reference to TORDENIA_PLLI.LineNum"" />
    <columnDef name=""MoveDocEntry"" type=""INTEGER"" nullable=""true"" propertyName=""MoveDocEntry"" descr=""The move of the operation. Reference to TORDENIA_MVHE.DocEntry"" />
    <columnDef name=""MoveLineNum"" type=""INTEGER"" nullable=""true"" propertyName=""MoveLineNum"" descr=""The move line of the operation. Reference to TORDENIA_MVLI.LineNum"" />
    <columnDef name=""PickOperationType"" type=""CHAR"" length=""1"" default=""P"" propertyName=""PickOperationType"" descr=""The pick operation. P - Pick operation, A - Pack operation, R - Print, S - Skipped first suggested location"" />
    <columnDef name=""ExecutedByUser"" type=""INTEGER"" propertyName=""ExecutedByUser"" descr=""The user who executed this operation. Reference to OUSR.INTERNAL_K"" />
    <columnDef name=""ReasonCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""ReasonCode"" descr=""Reason code. Reference to TORDENIA_REAS.Code."" />
    <columnDef name=""ReasonFreeText"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""ReasonFreeText"" descr=""The reason's extra information"" />
    <columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ItemCode"" descr=""The item code"" />
    <columnDef name=""SuggestedLocationCodes"" type=""NVARCHAR"" length=""4000"" nullable=""true"" propertyName=""SuggestedLocationCodes"" descr=""The codes of the suggested pick locations of the operation. Reference to TORDENIA_OSSL.Code"" />
    <columnDef name=""PickLocationCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""PickLocationCode"" descr=""The code of the pick location of the operation. Reference to TORDENIA_OSSL.Code"" />
    <columnDef name=""Itri"" type=""INTEGER"" nullable=""true"" propertyName=""Itri"" descr=""The itri of the operation. Reference to TORDENIA_ITRI.InternalKey"" />
    <columnDef name=""RemainingQuantityToPick"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""RemainingQuantityToPick"" descr=""The remaining quantity on the pick list line."" />
    <foreignKey referencedTable=""TORDENIA_PLLI"" flags=""Default""><column from=""PickListDocEntry"" to=""DocEntry"" /><column from=""PickListLineNum"" to=""LineNum"" /></foreignKey>
    <foreignKey referencedTable=""TORDENIA_MVLI"" flags=""Default""><column from=""MoveDocEntry"" to=""DocEntry"" /><column from=""MoveLineNum"" to=""LineNum"" /></foreignKey>
    <foreignKey referencedTable=""TORDENIA_REAS"" flags=""Default""><column from=""ReasonCode"" to=""Code"" /></foreignKey>
    <foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""PickLocationCode"" to=""Code"" /></foreignKey>
    <foreignKey referencedTable=""TORDENIA_ITRI"" flags=""Default""><column from=""Itri"" to=""InternalKey"" /></foreignKey>
</TableDefXml>";

/// <summary>
/// Must stay the same base type as the inherits element in the XML, TordeniaDataInternalKeyColumnsV1.
/// </summary>
static public System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

/// <summary>
/// Deriving from the base Columns class keeps the inherited key column classes reachable through
/// this type, next to the thirteen declared here, one per columnDef in the XML.
/// </summary>
public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            /// <summary>
            /// This is the only required reference in this table. The XML has no direct foreign key
            /// from it to TORDENIA_PLHE, only the composite key to TORDENIA_PLLI.
            /// </summary>
            public class PickListDocEntry
            {
                /// <summary>
                /// Integer columns in this class carry only NAME and DESCR, while text columns also
                /// carry a LENGTH that matches the XML length.
                /// </summary>
                public const string NAME = "PickListDocEntry";
                public const string DESCR = "The pick list. Reference to TORDENIA_PLHE.DocEntry";
            }

            public class PickListLineNum
            {
                public const string NAME = "PickListLineNum";
                public const string DESCR = "The pick list line. Reference to TORDENIA_PLLI.LineNum";
            }

            /// <summary>
            /// The move columns are nullable and together form a composite foreign key to TORDENIA_MVLI,
            /// so an operation can be logged without any move.
            /// </summary>
            public class MoveDocEntry
            {
                public const string NAME = "MoveDocEntry";
                public const string DESCR = "The move of the operation. Reference to TORDENIA_MVHE.DocEntry";
            }

            public class MoveLineNum
            {
                public const string NAME = "MoveLineNum";
                public const string DESCR = "The move line of the operation. Reference to TORDENIA_MVLI.LineNum";
            }

            public class PickOperationType
            {
                public const string NAME = "PickOperationType";
                public const string DESCR = "The pick operation. P - Pick operation, A - Pack operation, R - Print, S - Skipped first suggested location";
                public const int LENGTH = 1;
                /// <summary>
                /// DEFAULT_VALUE is the text P, matching the XML default, so a row inserted without
                /// a type is logged as a pick. The XML sets no check that limits the column to the
                /// four letters listed in DESCR.
                /// </summary>
                public const string DEFAULT_VALUE = "P";
            }

            /// <summary>
            /// The column is not nullable, so every row must carry a user key. The XML declares no
            /// foreign key for the user reference named in DESCR.
            /// </summary>
            public class ExecutedByUser
            {
                public const string NAME = "ExecutedByUser";
                public const string DESCR = "The user who executed this operation. Reference to OUSR.INTERNAL_K";
            }

            /// <summary>
            /// Nullable and tied to TORDENIA_REAS.Code by its own single-column foreign key.
            /// ReasonFreeText beside it has no key and holds up to 254 characters.
            /// </summary>
            public class ReasonCode
            {
                public const string NAME = "ReasonCode";
                public const string DESCR = "Reason code. Reference to TORDENIA_REAS.Code.";
                public const int LENGTH = 8;
            }

            public class ReasonFreeText
            {
                public const string NAME = "ReasonFreeText";
                public const string DESCR = "The reason's extra information";
                public const int LENGTH = 254;
            }

            /// <summary>
            /// Item code of up to 50 characters, with no foreign key in the XML.
            /// </summary>
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "The item code";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// Unlike PickLocationCode, this column has no foreign key in the XML, so no reference
            /// to TORDENIA_OSSL is enforced by this definition. Its 4000-character length leaves
            /// room for several codes in one value.
            /// </summary>
            public class SuggestedLocationCodes
            {
                public const string NAME = "SuggestedLocationCodes";
                public const string DESCR = "The codes of the suggested pick locations of the operation. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 4000;
            }

            /// <summary>
            /// A single location code with a foreign key to TORDENIA_OSSL.Code, so it must hold an
            /// existing code or null.
            /// </summary>
            public class PickLocationCode
            {
                public const string NAME = "PickLocationCode";
                public const string DESCR = "The code of the pick location of the operation. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// Nullable key to TORDENIA_ITRI.InternalKey through the last foreign key in the XML.
            /// </summary>
            public class Itri
            {
                public const string NAME = "Itri";
                public const string DESCR = "The itri of the operation. Reference to TORDENIA_ITRI.InternalKey";
            }

            /// <summary>
            /// DECIMAL(19,6) in the XML, with no constants for precision or scale here, so those
            /// live only in the XML. For example, 12.5 is kept with six decimals as 12.500000.
            /// </summary>
            public class RemainingQuantityToPick
            {
                public const string NAME = "RemainingQuantityToPick";
                public const string DESCR = "The remaining quantity on the pick list line.";
            }
        }
    }
}
