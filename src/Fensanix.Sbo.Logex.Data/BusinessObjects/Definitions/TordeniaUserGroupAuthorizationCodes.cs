/*
 * Access level for a user group; Enabled, being zero, is the default.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public enum TordeniaUserGroupAuthorizationCodes
    { 
        Enabled = 0,
        Disabled = 1,
        Hidden = 2
    }
}
