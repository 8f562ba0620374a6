namespace Fensanix.Foundation.Data.Sbo.ViewObjects.Definitions.Views
{
    /// <summary>
    /// Names of the warehouse table and the code and name columns used when listing warehouses.
    /// </summary>
    public class SboGetWarehousesCodeNameViewDefinition
    {
        /// <summary>
        /// S-L-D name
        /// </summary>
        public const string NAME = "OWHS";
        public static class Columns
        {
            /// <summary>
            /// The Warehouse code column S-L-D name.
            /// </summary>
            public static class Code
            {
                public const string NAME = "WhsCode";
            }

            /// <summary>
            /// The Warehouse name column S-L-D name.
            /// </summary>
            public static class Name
            {
                public const string NAME = "WhsName";
            }
        }
    }
}
