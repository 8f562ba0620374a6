/*
 * Defines a single column name, LUID, for the packing-finished LUID screen view, with no constant
 * for the view name.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaPackingFinishedLUIDScreenViewDefinition
    {
        public static class Columns
        {
            public static class LUID
            {
                public const string NAME = "LUID";
            }

        }
    }
}
