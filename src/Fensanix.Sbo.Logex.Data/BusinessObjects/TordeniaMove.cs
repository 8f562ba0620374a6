using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Represents a move BO.
    /// </summary>
    [SboObjectType("TORDENIA_MVHE")]
    [SboTableDefinition("TORDENIA_MVHE", TableDefType = typeof(TordeniaMoveTable))]
    [SboBusinessObject(typeof(TordeniaMoveProvider), true)]
    public class TordeniaMove : TordeniaDocument<TordeniaMoveLine>
    {
    }
}
