/*
 * Constants giving the dbo schema and the name of one database function.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetFirstSequenceForLocationsForItemForAdHocPickingFunction
    {
        public const string SCHEMA = "dbo";
        public const string NAME = "TORDENIA_FN_GetFirstSequenceForLocationsForItemForAdHocPicking";
    }
}
