using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// The logistic units prepared for a production order (TORDENIA_POPC).
    /// </summary>
    public class TordeniaProductionOrderPreparedComponentProvider : TordeniaDataInternalKeyProvider<TordeniaProductionOrderPreparedComponent>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaProductionOrderPreparedComponentProvider()
            : base()
        {
        }

        public TordeniaProductionOrderPreparedComponentProvider(TordeniaDbConnection conn)
            : base(conn)
        {
        }

        /// <summary>
        /// Links the logistic unit to the production order unless it is linked already.
        /// </summary>
        public void AddComponentIfNeeded(int luid, int productionOrderDocEntry)
        {
            bool exists;
            using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, SboCommands.GetQueryGetPreparedComponent(productionOrderDocEntry, luid, Connection.DbCultureInfo), Connection))
            {
                exists = !rs.EoF;
            }

            if (!exists)
            {
                using (TordeniaProductionOrderPreparedComponent component = this.GetNewBO())
                {
                    component.ProdOrderDocEntry = productionOrderDocEntry;
                    component.LogUnitIdentKey = luid;
                    this.AddBO(component);
                }
            }
        }

        /// <summary>
        /// The logistic units prepared for the production order that still hold stock.
        /// </summary>
        public Collection<int> GetLinkedLuidsForItem(int productionOrderDocEntry)
        {
            return this.GetLinkedLuidsForItem(productionOrderDocEntry, null);
        }

        /// <summary>
        /// The logistic units prepared for the production order that still hold stock of the item.
        /// </summary>
        public Collection<int> GetLinkedLuidsForItem(int productionOrderDocEntry, string itemCode)
        {
            return this.GetLuids(SboCommands.GetQueryGetPreparedLUIDForItem(productionOrderDocEntry, null, itemCode, Connection.DbCultureInfo));
        }

        /// <summary>
        /// The logistic units holding stock of the item that are prepared for any other production
        /// order.
        /// </summary>
        public Collection<int> GetLinkedLuidsForItemNotLinkedToPRD(int productionOrderDocEntry, string itemCode)
        {
            return this.GetLuids(SboCommands.GetQueryGetPreparedLUIDForItem(productionOrderDocEntry, null, itemCode, true, Connection.DbCultureInfo));
        }

        private Collection<int> GetLuids(string query)
        {
            var luids = new Collection<int>();
            using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    luids.Add(rs.GetTypedValue<int>("LogUnitIdentKey"));
                    rs.MoveNext();
                }
            }
            return luids;
        }
    }
}
