/*
 * Names the five columns of the dock-with-warehouse view as constants reached through
 * Columns.X.NAME. Every class name matches its string, and there is no constant for the view name.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaOseDockWithWarehouseViewDefinition
    {
        public static class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
            }

            public static class IsLoadingDock
            {
                public const string NAME = "IsLoadingDock";
            }

            public static class IsUnloadingDock
            {
                public const string NAME = "IsUnloadingDock";
            }

            public static class Name
            {
                public const string NAME = "Name";
            }

            public static class TordeniaWarehouseCode
            {
                /// <summary>
                /// Spelled TordeniaWarehouseCode in full here, not the shorter TordeniaWhsCode
                /// string that several other views in this folder use.
                /// </summary>
                public const string NAME = "TordeniaWarehouseCode";
            }
        }
    }
}
