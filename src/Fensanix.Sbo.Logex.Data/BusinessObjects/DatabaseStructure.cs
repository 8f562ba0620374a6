/*
 * Groups column-name string constants for two tables into nested static classes, one class per
 * table. Each constant's value is exactly its own member name, so a column written as nameof of a
 * member and the constant itself give the same text.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Column names of the tables whose business objects name their columns through nameof; each
    /// member is named as its column.
    /// </summary>
    internal static class DatabaseStructure
    {
        /// <summary>
        /// Columns of TORDENIA_PIOP.
        /// </summary>
        internal static class PickOperationTable
        {
            /// <summary>
            /// Renaming a member here changes what nameof yields but not the string value, so both
            /// must be renamed together or the two spellings of the column drift apart.
            /// </summary>
            public const string ExecutedByUser = "ExecutedByUser";
            public const string ItemCode = "ItemCode";
            public const string Itri = "Itri";
            public const string MoveDocEntry = "MoveDocEntry";
            public const string MoveLineNum = "MoveLineNum";
            public const string PickListDocEntry = "PickListDocEntry";
            public const string PickListLineNum = "PickListLineNum";
            public const string PickLocationCode = "PickLocationCode";
            public const string PickOperationType = "PickOperationType";
            public const string ReasonCode = "ReasonCode";
            public const string ReasonFreeText = "ReasonFreeText";
            public const string RemainingQuantityToPick = "RemainingQuantityToPick";
            public const string SuggestedLocationCodes = "SuggestedLocationCodes";
        }

        /// <summary>
        /// Columns of TORDENIA_WAVE.
        /// </summary>
        internal static class Wave
        {
            /// <summary>
            /// Members are in alphabetical order, as in PickOperationTable, and each value must
            /// stay equal to its member name here too.
            /// </summary>
            public const string Description = "Description";
            public const string DocStatus = "DocStatus";
            public const string DueDate = "DueDate";
            public const string ItemLabelsPrinted = "ItemLabelsPrinted";
            public const string LockedBy = "LockedBy";
            public const string Priority = "Priority";
            public const string SameDelivery = "SameDelivery";
        }
    }
}
