/*
 * Schema and name constants for one database function in the dbo schema.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetAllLocationsForItemForAdHocPickingFunction
    {
        public const string SCHEMA = "dbo";
        public const string NAME = "TORDENIA_FN_GetAllLocationsForItemForAdHocPicking";
    }
}
