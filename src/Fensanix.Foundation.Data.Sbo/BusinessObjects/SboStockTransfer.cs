using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Defines the <see cref="SboStockTransfer"/> class.
    /// </summary>
    [SboBusinessObject(typeof(SboStockTransferProvider), false)]
    public class SboStockTransfer : Generics.SboStockTransfer<SboStockTransferLine>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SboStockTransfer" /> class.
        /// </summary>
        /// <param name="doc">The wrapped <see cref="SAPbobsCOM.StockTransfer" /> object.</param>
        /// <param name="isNewDocument">if set to <c>true</c> [is new document].</param>
        [System.CLSCompliant(false)]
        protected internal SboStockTransfer(SAPbobsCOM.IStockTransfer doc, bool isNewDocument)
            : base(doc, isNewDocument)
        {
        }
    }
}
