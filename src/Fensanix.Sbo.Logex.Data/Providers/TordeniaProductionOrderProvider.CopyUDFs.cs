using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        /// <summary>
        /// Copies the header user fields that the production order (OWOR) shares by name with its source
        /// to the order: from the bill of materials (OITT) of the order's item for
        /// SboProductionOrderOriginTypes.BillOfMaterials, the only source known. An item without a bill of
        /// materials, or no shared field, leaves the order as it is.
        /// </summary>
        public void CopyUDFsFromBOM(int prodOrderDocEntry, SboProductionOrderOriginTypes source)
        {
            var userFieldProvider = new SboUserFieldMDProvider(Connection);
            var bomFields = new HashSet<string>();
            foreach (KeyValuePair<string, string> field in userFieldProvider.GetUserFields("OITT"))
            {
                bomFields.Add(field.Key);
            }

            using (TordeniaProductionOrder order = GetBO(prodOrderDocEntry))
            {
                if (order == null)
                {
                    return;
                }
                using (TordeniaProductTree bom = new TordeniaProductTreeProvider(Connection).GetBO(order.ItemCode))
                {
                    if (bom == null)
                    {
                        return;
                    }
                    bool copied = false;
                    foreach (KeyValuePair<string, string> field in userFieldProvider.GetUserFields("OWOR"))
                    {
                        if (bomFields.Contains(field.Key))
                        {
                            order["U_" + field.Key] = bom["U_" + field.Key];
                            copied = true;
                        }
                    }
                    if (copied)
                    {
                        UpdateBO(order);
                    }
                }
            }
        }
    }
}
