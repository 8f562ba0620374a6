/*
 * Creates a sample sales order from the sample rows of one purchase delivery. It runs the sample
 * query for the delivery, takes the customer and document number from the first row, and adds a
 * line for each row whose sample quantity has not yet been fully ordered, with a batch when the
 * row names one. The order is added only if it has at least one line, and all of this runs in one
 * transaction scope.
 */
using System.Reflection;
using System.Transactions;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Data.Generators.SampleGenerators
{
    public class SampleGenerator : SboProvider, ISampleGenerator
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
        }

        public SampleGenerator() { }

        public SampleGenerator(SboConnection conn)
        {
            Connection = conn;
        }

        public void AddSampleOrder(TordeniaDictionary<string, TordeniaParameterValue> parameters, int purchaseDeliveryDocEntry)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                var query = SboCommands.GetQueryGetSamples(purchaseDeliveryDocEntry, "OrderedQty", Connection.DbTool);

                using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    // With no sample rows nothing is created and the scope still completes.
                    if (!rs.EoF)
                    {
                        TordeniaSalesOrderProvider salesOrderProvider = new TordeniaSalesOrderProvider(SboConnection);

                        using (var salesOrder = salesOrderProvider.GetNewBO())
                        {
                            // Header values come from the first row; the loop below starts from
                            // that same row.
                            salesOrder.CardCode = rs.GetTypedValue<string>("U_TORDENIA_LBPA");

                            if (string.IsNullOrEmpty(salesOrder.CardCode))
                            {
                                s_log.DebugFormat("The purchase delivery with docentry '{0}' has no samples because there is no linked cardcode for card '{1}'", purchaseDeliveryDocEntry, rs.GetTypedValue<string>("CardCode"));
                                // Returning here leaves the scope without calling Complete, before
                                // any line or order has been added.
                                return;
                            }

                            salesOrder.DocDueDate = System.DateTime.Now;
                            salesOrder.Comments = string.Format("Sample added for order {0}", rs.GetTypedValue<int>("DocNum"));
                            salesOrder.IsSampleOrder = true;

                            while (!rs.EoF)
                            {
                                // The sample quantity is capped by the delivered quantity and
                                // reduced by what is already ordered. Example: Quantity 10,
                                // U_TORDENIA_SQTY 3 and OrderedQty 1 give a line of 2; OrderedQty
                                // 3 or more adds no line.
                                var plannedQty = System.Math.Min(rs.GetTypedValue<double>("Quantity"), rs.GetTypedValue<double>("U_TORDENIA_SQTY"));
                                var orderedQty = rs.GetTypedValue<double>("OrderedQty");

                                plannedQty -= orderedQty;

                                if (plannedQty > 0)
                                {
                                    var orderLine = salesOrderProvider.GetNewAddedDocumentLine(salesOrder);

                                    orderLine.Quantity = plannedQty;
                                    orderLine.ItemCode = rs.GetTypedValue<string>("ItemCode");

                                    var batchNum = rs.GetTypedValue<string>("BatchNum");

                                    if (!string.IsNullOrEmpty(batchNum))
                                    {
                                        var batchNumber = salesOrderProvider.GetNewAddedBatchNumber(orderLine);

                                        batchNumber.BatchNumber = batchNum;
                                        // The batch takes the full line quantity, so each line
                                        // carries at most one batch.
                                        batchNumber.Quantity = plannedQty;
                                    }
                                }

                                rs.MoveNext();
                            }

                            // An order whose rows were all fully ordered is never added.
                            if (salesOrder.Lines.Count > 0)
                            {
                                salesOrderProvider.AddBO(salesOrder);
                            }
                        }
                    }
                }

                scope.Complete();
            }
        }
    }
}
