/*
 * Holds the same "PicklistDocEntry" column name string as the by-priority definition, under an
 * identical Columns nesting.
 */
namespace Fensanix.Sbo.Logex.MiviRex.ViewObjects.Definitions.Views
{
    public static class GroupPicklistsNoPriorityViewDef
    {
        public static class Columns
        {
            public static class PicklistDocEntry
            {
                public const string NAME = "PicklistDocEntry";
            }
        }
    }
}
