/*
 * Checks the WHERE and ORDER BY text that SboCommands builds from search params for the inventory
 * report and the pick-list proposal manager. Only params that are set become conditions, joined by
 * AND in a fixed order. For the proposal manager, the document type decides which date column the
 * due-date bound applies to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Xunit;

namespace Fensanix.Tests.LogexData.Jobs
{
    // The queries the providers build from search params (inventory report, pick-list proposal manager).
    public class SearchParamsQueriesTests
    {
        private static DbTool Hana() => new HanaTool(null, CultureInfo.InvariantCulture);

        /// <summary>
        /// The report builder is private. It takes the params, the ORDER BY column, a HANA tool and
        /// a flag, which is passed here as false.
        /// </summary>
        private static string InventoryReport(InventoryReportParams parameters)
        {
            MethodInfo method = typeof(SboCommands).GetMethod("GetQueryInventoryReport", BindingFlags.Static | BindingFlags.NonPublic);
            return (string)method.Invoke(null, new object[] { parameters, "\"ItemCode\"", Hana(), false });
        }

        [Fact]
        public void InventoryReportFiltersOnlyOnTheGivenParamsJoinedByAnd()
        {
            string detail = InventoryReport(new InventoryReportParams
            {
                ItemCodeFrom = "A", ItemCodeTo = "B", SboWarehouses = new List<string> { "01" }, BestBeforeDateFrom = new DateTime(2024, 1, 31),
                Supplier = "S1", IncludePurchaseDeliveryData = false, GroupBy = InventoryReportGroupByParameter.Detail,
            });
            // Conditions appear in this order: item range, warehouse list, then best-before date.
            // With only a from date given, the best-before date is compared by equality.
            Assert.Contains("WHERE \"TORDENIA_INVT\".\"ItemCode\" >= N'A' AND \"TORDENIA_INVT\".\"ItemCode\" <= N'B' AND \"TORDENIA_OSWH\".\"SboWhsCode\" IN ( N'01' ) AND \"TORDENIA_ITRI\".\"BestBeforeDate\" = ", detail);
            // Without the purchase delivery data there is no supplier to filter on.
            Assert.DoesNotContain("OPDN", detail);
            // Detail grouping adds no GROUP BY, and the order column comes last.
            Assert.DoesNotContain("GROUP BY", detail);
            Assert.EndsWith("ORDER BY \"ItemCode\"", detail);

            string byItem = InventoryReport(new InventoryReportParams { SboWarehouses = new List<string> { "01" }, Supplier = "S1", GroupBy = InventoryReportGroupByParameter.Item });
            // Grouped by item, the supplier becomes a condition on OPDN.CardCode, placed right
            // after the warehouse list.
            Assert.Contains("WHERE \"TORDENIA_OSWH\".\"SboWhsCode\" IN ( N'01' ) AND \"OPDN\".\"CardCode\" = N'S1'", byItem);
            Assert.Contains("GROUP BY \"TORDENIA_INVT\".\"ItemCode\"", byItem);
        }

        [Fact]
        public void ProposalManagerFiltersSalesOnTheLineShipDateAndOthersOnTheDueDate()
        {
            var parameters = new PicklistProposalManagerParams
            {
                CustomerFrom = "C1", ItemGroups = new List<int> { 100, 101 }, DueDateTo = new DateTime(2024, 1, 31), DocumentType = PicklistProposalManagerOptions.Sales,
            };
            string sales = SboCommands.GetPicklistProposalManagerQuery("\"DocNum\"", "V_PPM", parameters, Hana());
            // Item groups are numbers and go out unquoted; for sales, the due-date bound applies
            // to the line ship date.
            Assert.Contains("WHERE \"V_PPM\".\"CardCode\" = N'C1' AND \"V_PPM\".\"ItmsGrpCod\" IN ( 100, 101 ) AND \"V_PPM\".\"DocLineShipDate\" <= ", sales);
            Assert.EndsWith("ORDER BY \"DocNum\"", sales);

            parameters.DocumentType = PicklistProposalManagerOptions.Transfer;
            // A null order column is accepted; for transfers, the bound moves to the document due
            // date.
            Assert.Contains("\"V_PPM\".\"DocDueDate\" <= ", SboCommands.GetPicklistProposalManagerQuery(null, "V_PPM", parameters, Hana()));

            // Params with nothing set give no WHERE at all.
            Assert.DoesNotContain("WHERE", SboCommands.GetPicklistProposalManagerQuery(null, "V_PPM", new PicklistProposalManagerParams(), Hana()));
        }
    }
}
