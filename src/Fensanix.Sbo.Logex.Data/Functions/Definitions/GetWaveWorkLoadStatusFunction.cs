/*
 * Schema and name constants for one database function in dbo.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetWaveWorkLoadStatusFunction
    {
        public const string SCHEMA = "dbo";
        public const string NAME = "TORDENIA_FN_GetWaveWorkLoadStatusFunction";
    }
}
