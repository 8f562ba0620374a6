/*
 * Holds the code of the pick list robot extension, which owns its parameters and starts their full
 * codes.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions
{
    public static class TordeniaExtensionCodesMiviRex
    {
        public const string PICKLIST_ROBOT = "LNL_PLRB";
    }
}
