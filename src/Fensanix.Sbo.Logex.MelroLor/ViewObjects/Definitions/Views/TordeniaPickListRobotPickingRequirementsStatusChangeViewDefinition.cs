namespace Fensanix.Sbo.Logex.MelroLor.ViewObjects.Definitions.Views
{
    /// <summary>
    /// View definition of the pick list robot picking requirements status changes.
    /// </summary>
    public static class TordeniaPickListRobotPickingRequirementsStatusChangeViewDefinition
    {
        /// <summary>
        /// Columns
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Code
            /// </summary>
            public static class Code
            {
                /// <summary>
                /// Column name.
                /// </summary>
                public const string NAME = "Code";
            }
            /// <summary>
            /// Column
            /// </summary>
            public static class Column
            {
                /// <summary>
                /// Column name.
                /// </summary>
                public const string NAME = "Column";
            }
            /// <summary>
            /// Table
            /// </summary>
            public static class Table
            {
                /// <summary>
                /// Column name.
                /// </summary>
                public const string NAME = "Table";
            }
            /// <summary>
            /// Value
            /// </summary>
            public static class Value
            {
                /// <summary>
                /// Column name.
                /// </summary>
                public const string NAME = "Value";
            }
        }
    }
}
