namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    /// <summary>
    /// The TordeniaWarehouseCode class maps to the column string "TordeniaWhsCode", so the class
    /// name and the view's column name differ.
    /// </summary>
    public static class TordeniaPickListRobotCreatePickListsViewDefinition
    {
        public static class Columns
        {
            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            /// <summary>
            /// The class name differs from the string; the string "TordeniaWhsCode" is what the
            /// view must contain.
            /// </summary>
            public static class TordeniaWarehouseCode
            {
                public const string NAME = "TordeniaWhsCode";
            }
        }
    }
}
