/*
 * Schema and name of one dbo database function, kept as constants.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetAllUsersLockingPickListFunction
    {
        public const string SCHEMA = "dbo";
        public const string NAME = "TORDENIA_FN_GetAllUsersLockingPickList";
    }
}
