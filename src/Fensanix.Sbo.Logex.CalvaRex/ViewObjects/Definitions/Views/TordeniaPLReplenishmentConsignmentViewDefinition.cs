namespace Fensanix.Sbo.Logex.CalvaRex.ViewObjects.Definitions.Views
{
    /// <summary>
    /// Both SboWhsCode and TordeniaWhsCode appear here, so the two warehouse code systems must not
    /// be swapped when reading rows.
    /// </summary>
    public static class TordeniaPLReplenishmentConsignmentViewDefinition
    {
        public static class Columns
        {
            public static class SboWhsCode
            {
                public const string NAME = "SboWhsCode";
            }
            /// <summary>
            /// SourceTordeniaWhsCode is where stock is replenished from, and TordeniaWhsCode is the
            /// target.
            /// </summary>
            public static class SourceTordeniaWhsCode
            {
                public const string NAME = "SourceTordeniaWhsCode";
            }

            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

        }
    }
}
