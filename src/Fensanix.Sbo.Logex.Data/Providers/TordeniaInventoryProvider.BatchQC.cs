using System.Collections.ObjectModel;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaInventoryProvider
    {
        /// <summary>
        /// Changes the quality status of the whole stock of an item's batch (TORDENIA_ITRI.BatchNumber), on
        /// every location, as a quality control decides it; a null batch takes the stock of the item without
        /// a batch. Stock that already has the status is left as it is (TordeniaMoveProviderBase.ChangeQualityStatus).
        /// </summary>
        public Collection<DocumentRef> ChangeQualityStatusForBatchQC(string itemCode, string batch, string qualityStatusCode, ReasonInfo reasonInfo)
        {
            DbQueryBuilder query = Connection.DbTool.GetQueryBuilder(false);
            query.Select.EscTableColumnName("TORDENIA_INVT", "InternalKey")
                .From.EscTableName("TORDENIA_INVT")
                .LeftJoin.EscTableName("TORDENIA_ITRI").On.EscTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey").Eq.EscTableColumnName("TORDENIA_ITRI", "InternalKey")
                .Where.EscTableColumnName("TORDENIA_INVT", "ItemCode").Eq.ParameterWithValue(itemCode);
            if (batch == null)
            {
                query.And.EscTableColumnName("TORDENIA_ITRI", "BatchNumber").Append(" IS NULL");
            }
            else
            {
                query.And.EscTableColumnName("TORDENIA_ITRI", "BatchNumber").Eq.ParameterWithValue(batch);
            }

            var inventoryKeys = new Collection<int>();
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    inventoryKeys.Add(rs.GetTypedValue<int>("InternalKey"));
                    rs.MoveNext();
                }
            }

            // the moves that change the status are stored in one transaction, which the connection joins
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);
                Collection<DocumentRef> moves = new TordeniaMoveProvider(Connection).ChangeQualityStatus(inventoryKeys, qualityStatusCode, reasonInfo);
                scope.Complete();
                return moves;
            }
        }
    }
}
