/*
 * Loads every purchase price row for one item through the shared business object helper, using a
 * where clause and an order-by clause built for the connection's culture. It then regroups those
 * rows into one disposable collection per supplier code. The connection set by the constructor is
 * used for both the clauses and the query.
 */
using System.Collections.Generic;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Sbo.Logex.SELNERIO.Providers
{
    public class TordeniaPurchasePricesSELNERIOProvider : TordeniaDataInternalKeyProvider<TordeniaPurchasePricesSELNERIO>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors

        public TordeniaPurchasePricesSELNERIOProvider()
        { }

        /// <summary>
        /// Supplies the connection that GetPurchasePrices reads for its culture and its query.
        /// </summary>
        public TordeniaPurchasePricesSELNERIOProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }
        #endregion

        /// <summary>
        /// Returns one item's purchase prices grouped per supplier code, each list in sequence
        /// order from the query.
        /// </summary>
        public Dictionary<string, CollectionWithDispose<TordeniaPurchasePricesSELNERIO>> GetPurchasePrices(string itemCode, bool updateLock)
        {
            // When the item has no rows, the caller gets this empty dictionary rather than null.
            Dictionary<string, CollectionWithDispose<TordeniaPurchasePricesSELNERIO>> returnData = new Dictionary<string, CollectionWithDispose<TordeniaPurchasePricesSELNERIO>>();

            // A null or empty item code is rejected before any query runs.
            Validate.IsNotNullOrEmpty(itemCode, "itemCode");

            CollectionWithDispose<TordeniaPurchasePricesSELNERIO> allPurchasePrices = new CollectionWithDispose<TordeniaPurchasePricesSELNERIO>();
            // The helper fills allPurchasePrices in place through its last argument, and
            // updateLock is passed straight through to it.
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(
                s_log,
                this.Connection,
                typeof(TordeniaPurchasePricesSELNERIO),
                SboCommands.GetWhereClauseGetPurchasePricesByItem(itemCode, this.Connection.DbCultureInfo),
                SboCommands.GetOrderByClauseGetPurchasePricesByItem(this.Connection.DbCultureInfo),
                updateLock,
                allPurchasePrices);
            // Grouping keeps the query's sort order within each supplier's list.
            foreach (TordeniaPurchasePricesSELNERIO purchasePrice in allPurchasePrices)
            {
                // A supplier's list is created the first time its code appears. For example, rows
                // with codes A, B, A give A with the first and third rows, and B with the second
                // row.
                if (!returnData.ContainsKey(purchasePrice.CardCode))
                {
                    returnData.Add(purchasePrice.CardCode, new CollectionWithDispose<TordeniaPurchasePricesSELNERIO>());
                }
                returnData[purchasePrice.CardCode].Add(purchasePrice);
            }

            return returnData;
        }
    }
}
