using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Business object wrapper for an interface type.
    /// </summary>
    [SboObjectType("TORDENIA_INTY")]
    [SboTableDefinition("TORDENIA_INTY")]
    [SboBusinessObject(typeof(TordeniaInterfaceTypeProvider),
        true, TordeniaBoStyleVersion = 2)]
    public class TordeniaInterfaceType : TordeniaUserTableMasterData
    {
    }
}
