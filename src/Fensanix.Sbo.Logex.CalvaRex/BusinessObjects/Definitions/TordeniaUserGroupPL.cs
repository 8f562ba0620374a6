/*
 * Defines a single user group as a CODE plus a separate readable NAME.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions
{
    public static class TordeniaUserGroupPL
    {
        public static class PickingSupervisior
        {
            public const string CODE = "99_PL_PISU";

            public const string NAME = "Picking Supervisior";
        }
    }
}
