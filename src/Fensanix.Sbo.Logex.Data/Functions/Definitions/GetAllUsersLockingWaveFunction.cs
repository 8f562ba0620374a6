/*
 * Schema and name of one database function in dbo, as constants.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetAllUsersLockingWaveFunction
    {
        public const string SCHEMA = "dbo";
        public const string NAME = "TORDENIA_FN_GetAllUsersLockingWave";
    }
}
