/*
 * Lists the column names of a cycle count location info view as NAME constants under Columns. The
 * class carries no view NAME or DESCR. The columns cover counting rules, last-count data, current
 * stock and locking.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaCycleCountLocationInfoViewDefinition
    {
        public static class Columns
        {
            /// <summary>
            /// These are two separate permission columns: one for counting during a cycle count and
            /// one for counting during another operation.
            /// </summary>
            public static class AllowCountDuringCycleCount
            {
                public const string NAME = "AllowCountDuringCycleCount";
            }

            public static class AllowCountDuringOtherOperation
            {
                public const string NAME = "AllowCountDuringOtherOperation";
            }

            /// <summary>
            /// CountAfterNumberOfDays pairs by name with DateLastCount, and
            /// CountAfterNumberOfOperations with NumberOfOperations. NeedsToBeCounted is its own
            /// column: these constants compute nothing, and the flag is read from the view.
            /// </summary>
            public static class CountAfterNumberOfDays
            {
                public const string NAME = "CountAfterNumberOfDays";
            }

            public static class CountAfterNumberOfOperations
            {
                public const string NAME = "CountAfterNumberOfOperations";
            }

            public static class CurrentStockQuantity
            {
                public const string NAME = "CurrentStockQuantity";
            }

            public static class DateLastCount
            {
                public const string NAME = "DateLastCount";
            }

            public static class DayAllowed
            {
                public const string NAME = "DayAllowed";
            }

            /// <summary>
            /// LocationCode and LocationName are separate. The cycle count log provider takes
            /// locations as string codes.
            /// </summary>
            public static class LocationCode
            {
                public const string NAME = "LocationCode";
            }

            public static class LocationName
            {
                public const string NAME = "LocationName";
            }

            public static class LockedBy
            {
                public const string NAME = "LockedBy";
            }

            public static class NeedsToBeCounted
            {
                public const string NAME = "NeedsToBeCounted";
            }

            public static class NumberOfOperations
            {
                public const string NAME = "NumberOfOperations";
            }
        }
    }
}
