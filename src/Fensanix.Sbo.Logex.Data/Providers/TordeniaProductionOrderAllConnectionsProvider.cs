using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Convertors;
using System.Data.Common;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// The TORDENIA Production order provider object
    /// </summary>
    public class TordeniaProductionOrderAllConnectionsProvider : SboProvider
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        public TordeniaProductionOrderAllConnectionsProvider()
        {
        }

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        /// <param name="conn">The connection to use to retrieve the data</param>
        public TordeniaProductionOrderAllConnectionsProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        ///  <summary>
        ///  Gets the production order doc entry if the input item code and output location code correspong to a 
        ///  production order for which the user has already lined up the item for the input location in SBO 
        /// </summary>
        ///  <param name="itemCode">The input item code</param>
        ///  <param name="outputLocationCode">The output location code</param>
        ///  <returns>Returns the DocEntry of the matching production order</returns>
        public int? GetProductionOrderForLinedUpLocationToBeProduced(string itemCode, string outputLocationCode)
        {
            // Stays null when the query returns no row, so callers must treat null as "no matching
            // production order".
            int? prodOrderDocEntry;
            prodOrderDocEntry = null;
            
            string query = SboCommands.GetQueryGetProdOrderForLinedUpLocationToBeProduced(itemCode, outputLocationCode, this.Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                // Only the first row is read; if several production orders match, the one returned
                // depends on the query's row order.
                if (!rs.EoF)
                {
                    prodOrderDocEntry = rs.GetTypedValue<int>("DocEntry");
                }
            }
            return prodOrderDocEntry;
        }

        /// <summary>
        ///  Returns if the production order is actually Disassembly (basically if ItemCode of the prod order == ItemCode from parent line of the prod order == ItemCode of production return/receipt document line)
        /// </summary>
        public bool IsProductionOrderDisassembly(int docEntry)
        {
            // Defaults to false, so a DocEntry with no matching row is reported as not a
            // disassembly.
            bool isDisassembly = false;
            DbQueryBuilder qb =  SboCommands.GetIsProdOrderDisassembly(docEntry, this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, qb, this.Connection))
            {
                if (!rs.EoF)
                {
                    // Only the exact value "D" counts; a null Type or any other code yields false.
                    isDisassembly = rs.GetTypedValue<string>("Type") == "D";
                }
            }
            return isDisassembly;
        }

        /// <summary>
        /// Check Expired and returns collection of Inventory items
        /// </summary>
        /// <param name="productionLineCode">Production line code</param>
        /// <param name="productionOrderDocEntries">Input Production Orders docEntries</param>
        /// <param name="itemCodes">Input items</param>
        /// <param name="itriKey">Itri Key</param>
        /// <returns>Expired Inventory items</returns>
        public Collection<InventoryItemInfo> CheckAndReturnInvalidComponentsHaveBBD(string productionLineCode, Collection<int> productionOrderDocEntries, Collection<string> itemCodes, int? itriKey)
        {
            var result = new Collection<InventoryItemInfo>();
            // The item filter is also passed to the query, yet rows are checked against itemCodes
            // again below.
            string query = SboCommands.GetExpiredComponentsForProductionOrder(productionLineCode, productionOrderDocEntries, itemCodes, itriKey, this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                while (!rs.EoF)
                {
                    // Keeps only rows whose ItemCode is in the input list; rows for other items
                    // are skipped but still advanced past.
                    if (itemCodes.Contains(rs.GetTypedValue<string>("ItemCode")))
                    {
                        result.Add(new InventoryItemInfo()
                        {
                            ItemCode = rs.GetTypedValue<string>("ItemCode"),
                            ItemTransactionalInfoKey = rs.GetTypedValue<int?>("ItemTransactionalInfoKey"),
                            BatchNumber = rs.GetTypedValue<string>("BatchNumber"),
                            SecondBatchNumber = rs.GetTypedValue<string>("InternalBatchNumber"),
                            BestBeforeDate = rs.GetTypedValue<DateTime?>("BestBeforeDate"),
                            LogisticUnitIdentKey = rs.GetTypedValue<int?>("LogUnitIdentKey"),
                            SSCC = rs.GetTypedValue<string>("SSCC"),
                            LocationCode = rs.GetTypedValue<string>("StorLocCode"),
                            QualityStatusCode = rs.GetTypedValue<string>("QualityStatusCode"),
                            Quantity = rs.GetTypedValue<double>("Quantity"),
                            QuantityUom2 = rs.GetTypedValue<double?>("QuantityUom2"),
                            Uom = rs.GetTypedValue<string>("Uom"),
                            Uom2 = rs.GetTypedValue<string>("Uom2")
                        });
                    }
                    // Must run on every row, including skipped ones, or the loop never reaches
                    // EoF.
                    rs.MoveNext();
                }
               
            }
            // Returns an empty collection, never null, when nothing has expired.
            return result;
        }
    }
}
