/*
 * Constants naming one database function and its dbo schema for calling code.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetBatchToPickForAdHocPickingFunction
    {
        public const string SCHEMA = "dbo";
        public const string NAME = "TORDENIA_FN_GetBatchToPickForAdHocPicking";
    }
}
