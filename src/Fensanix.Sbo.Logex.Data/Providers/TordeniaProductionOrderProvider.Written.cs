using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using SAPbobsCOM;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        public TordeniaProductionOrderProvider()
        {
        }

        public TordeniaProductionOrderProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Wraps a production order of the ERP in the product's business object; a missing object
        /// gives null.
        /// </summary>
        protected override TordeniaProductionOrder ConvertSboObjectToBO(IProductionOrders obj, bool isNewProductionOrder)
        {
            if (obj == null)
            {
                return null;
            }

            return new TordeniaProductionOrder(obj, isNewProductionOrder);
        }

        /// <summary>
        /// The production issues one consumption posted: one for the used material, one for the
        /// wasted material and one for the registered time; a kind that had no lines stays null.
        /// </summary>
        public class CreatedIssues
        {
            public int? IssueUsedMaterialDocEntry { get; set; }

            public int? IssueWastedMaterialDocEntry { get; set; }

            public int? IssueTimeRegistrationDocEntry { get; set; }
        }
    }
}
