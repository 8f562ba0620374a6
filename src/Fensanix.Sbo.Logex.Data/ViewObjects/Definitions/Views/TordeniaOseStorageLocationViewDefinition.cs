namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    /// <summary>
    /// TordeniaWarehouseCode here is spelled in full, unlike the TordeniaWhsCode column used in
    /// several other views.
    /// </summary>
    public static class TordeniaOseStorageLocationViewDefinition
    {
        public static class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
            }

            public static class IsActive
            {
                public const string NAME = "IsActive";
            }

            public static class Name
            {
                public const string NAME = "Name";
            }

            public static class TordeniaWarehouseCode
            {
                public const string NAME = "TordeniaWarehouseCode";
            }
        }
    }
}
