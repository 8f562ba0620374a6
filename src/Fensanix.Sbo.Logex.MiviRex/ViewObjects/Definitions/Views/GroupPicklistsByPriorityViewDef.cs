/*
 * Holds a picklist document entry column name as a constant string, reached through
 * Columns.PicklistDocEntry.NAME.
 */
namespace Fensanix.Sbo.Logex.MiviRex.ViewObjects.Definitions.Views
{
    public static class GroupPicklistsByPriorityViewDef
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
