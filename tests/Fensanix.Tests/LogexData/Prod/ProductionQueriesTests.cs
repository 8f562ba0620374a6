/*
 * Tests the production code in three ways. It checks the text and parameters of the
 * weight-registration delete, and it checks how a non-public provider method splits a produced
 * quantity over logistic units. Against a live company, it checks the locking table's audit-trail
 * detection inside a transaction scope that is never completed, so anything added is rolled back
 * when the scope is disposed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Xunit;

namespace Fensanix.Tests.LogexData.Prod
{
    // Needs src/Fensanix.Sbo.Logex.Data/SboCommands.Production.cs and src/Fensanix.Sbo.Logex.Data/Providers/TordeniaProductionOrderProvider.Production.cs
    // (with the other TordeniaProductionOrderProvider pieces).
    public class ProductionQueriesTests
    {
        private static DbTool Hana() => new HanaTool(null, CultureInfo.InvariantCulture);

        [Fact]
        public void WeightRegistrationsOfOneLineOrOfTheWholeDocumentAreDeletedWithParameters()
        {
            // The arguments are document type, entry and line: "202", 12 and 3 bind three
            // parameters, and a null line drops both the LineNum condition and its parameter.
            DbQueryBuilder oneLine = SboCommands.GetQueryDeleteAllWeightRegistrations("202", 12, 3, Hana());
            Assert.Contains("DELETE FROM \"TORDENIA_WREG\"", oneLine.ToString());
            Assert.Contains("\"LineNum\"", oneLine.ToString());
            Assert.Equal(new object[] { "202", 12, 3 }, oneLine.ParameterValues.ConvertAll(p => p.Value));

            DbQueryBuilder wholeDocument = SboCommands.GetQueryDeleteAllWeightRegistrations("202", 12, null, Hana());
            Assert.DoesNotContain("LineNum", wholeDocument.ToString());
            Assert.Equal(2, wholeDocument.ParameterValues.Count);
        }

        [Fact]
        public void ProducedQuantityIsSplitOverLogisticUnitsWithTheRestOnTheLast()
        {
            // The split method is a private instance method, so it is invoked through reflection
            // on a fresh provider.
            MethodInfo split = typeof(TordeniaProductionOrderProvider).GetMethod("GetSplittedLogisticUnitsQuantities", BindingFlags.Instance | BindingFlags.NonPublic);
            var itemInfo = new TordeniaItemInfo { ItemCode = "P1", UomDecimals = 2 };
            var serials = new Collection<string> { "S1", "S2", "S3" };

            // Splitting 10 over 3 units at 2 decimals gives 3.33 and 3.33, and the rest, 10 - 6.66
            // = 3.34, goes on the last unit. The second unit of measure (20) is split the same
            // way, so its parts still add up to 20.
            var units = (List<InventoryItemInfo>)split.Invoke(new TordeniaProductionOrderProvider(), new object[] { 10.0, 20.0, 3, itemInfo, null });
            Assert.Equal(new[] { 3.33, 3.33, 3.34 }, units.ConvertAll(u => u.Quantity));
            Assert.Equal(20.0, (units[0].QuantityUom2 + units[1].QuantityUom2 + units[2].QuantityUom2).Value, 6);

            // Serial numbers are handed out in order: two go to the first unit, and the one left
            // over goes to the last.
            var serialUnits = (List<InventoryItemInfo>)split.Invoke(new TordeniaProductionOrderProvider(), new object[] { 3.0, null, 2, new TordeniaItemInfo { ItemCode = "P1", UomDecimals = 0 }, serials });
            Assert.Equal(new[] { "S1", "S2" }, serialUnits[0].ListOfSerialNumbers);
            Assert.Equal(new[] { "S3" }, serialUnits[1].ListOfSerialNumbers);
        }

        /// <summary>
        /// Production's lock takes the locking table's audit trail from the history configuration of that table
        /// (added as its form saves it, and rolled back).
        /// </summary>
        [Fact]
        public void TheLockingTableHasAnAuditTrailOnceItsHistoryIsConfigured()
        {
            // The connection is opened before the scope, so it is enlisted in the ambient
            // transaction explicitly. Because the scope never calls Complete, its writes are
            // rolled back on dispose.
            using (var connection = ToolsJobs.ToolJob.OpenCompany())
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                connection.EnlistTransaction(Transaction.Current);
                var configs = new TordeniaHistoryConfigProvider(connection);
                // A configuration is added only when none exists, so an existing one is left as it
                // is.
                if (configs.GetHistoryConfigForTableName("TORDENIA_INLD") == null)
                {
                    using (TordeniaHistoryConfig config = configs.GetNewBO())
                    {
                        config.TableName = "TORDENIA_INLD";
                        // A single history line for the Quantity column is enough for the check
                        // below.
                        configs.GetNewAddedHistoryConfigLine(config).ColumnName = "Quantity";
                        configs.AddBO(config);
                    }
                }

                Assert.True(new TordeniaInventoryLockingDetailProvider(connection).AuditTrailExistsOnLockingTable());
            }
        }
    }
}
