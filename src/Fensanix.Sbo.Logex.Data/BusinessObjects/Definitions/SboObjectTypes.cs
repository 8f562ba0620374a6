/*
 * Re-exposes inherited SboObjectTypeValues under this namespace without adding members.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public class SboObjectTypes : SboObjectTypeValues
    {
        
    }
}
