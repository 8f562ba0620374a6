using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Generic SboProductionReceipt.
    /// </summary>
    [SboObjectType(SboObjectType.oInventoryGenEntry)]
    [SboTableDefinitionAttribute("OIGN")]
    public abstract class SboProductionReceipt<T> : SboDocument<T> where T : SboProductionReceiptLine, new()
    {
        #region Constructors
        /// <summary>
        /// Creates an instance of <see cref="SboProductionReceipt{T}"/>.
        /// </summary>
        protected SboProductionReceipt()
        { }
        #endregion
    }
}
