/*
 * Checks rules of the pick-list proposal helper: the used-free-stock counter, private calculations
 * reached by reflection, and the reasons a proposal gives when a line finds no free stock. Private
 * calls non-public static methods by name, so these tests break if such a method is renamed,
 * overloaded or made public. The day-first date test sets the connection source first, because its
 * result depends on the company's date format. The last test writes quality statuses, items and a
 * purchase delivery to the up-to-date company before it asks for the reasons.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.ToolsJobs;
using Fensanix.Tests.Views;
using Xunit;
using UsedFreeStock = Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators.PickListProposalHelper.UsedFreeStock;

namespace Fensanix.Tests.LogexData.Jobs
{
    // Rules the pick-list proposal helper applies on its data objects while it builds proposals.
    [Collection("UpToDateCompanyInterfaces")]
    public class PickListProposalRulesTests
    {
        /// <summary>
        /// Type.GetMethod returns null for an unknown name, so a renamed method fails here with a
        /// NullReferenceException. An exception thrown inside the invoked method arrives wrapped in
        /// a TargetInvocationException.
        /// </summary>
        private static object Private(string name, params object[] args)
        {
            return typeof(PickListProposalHelper).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
        }

        [Fact]
        public void UsedStockIsCountedPerPalletOrLocationAndNeverReadBelowZero()
        {
            // Keys differ by the fourth argument. Going by the variable names, 12 is a pallet, -1
            // is stock loose on the location given last, and null without a location stands for
            // the whole batch.
            var onPallet = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 5, "OK", 12, "Y", "L1");
            var looseOnL1 = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 5, "OK", -1, "Y", "L1");
            var looseOnL2 = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 5, "OK", -1, "Y", "L2");
            var wholeBatch = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 5, "OK", null, "Y");
            var otherBatch = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 6, "OK", null, "Y");

            var used = new UsedFreeStock();
            used.Add(onPallet, 4);
            used.Add(looseOnL1, 3);
            // Each exact key reads only its own adds; L2 never got one, so it reads 0.
            Assert.Equal(4, used.Get(onPallet));
            Assert.Equal(3, used.Get(looseOnL1));
            Assert.Equal(0, used.Get(looseOnL2));
            // The whole-batch key sums every key under it: 4 on the pallet plus 3 loose on L1
            // gives 7.
            Assert.Equal(7, used.Get(wholeBatch));
            // Item-level reads ignore the batch argument, so batch 6 still shows the item total of
            // 7, while the count for that Itri key alone is 0.
            Assert.Equal(7, used.GetItemQuantity(otherBatch));
            Assert.Equal(0, used.GetItemItriQuantity(otherBatch));

            // A clone counts on its own; a release past zero reads as nothing used but is kept for later adds.
            var trial = new UsedFreeStock(used);
            // ClearChanged comes before the release, so the IsChanged check below proves that the
            // negative add itself marks the clone as changed.
            trial.ClearChanged();
            trial.Add(onPallet, -10);
            Assert.True(trial.IsChanged);
            Assert.Equal(0, trial.Get(onPallet));
            // The release left -6 (4 minus 10), and adding 8 gives 2; had the release been clamped
            // to 0 when stored, this would read 8.
            trial.Add(onPallet, 8);
            Assert.Equal(2, trial.Get(onPallet));
            // The original still reads 4, so the copy constructor gave the trial its own counts.
            Assert.Equal(4, used.Get(onPallet));
        }

        [Fact]
        public void FillRatioTakesWholeInventoryUnitsOfThePalletPerSalesUnit()
        {
            // A ratio of 0.5 of 100 gives 50 whole inventory units, and 50 over 12 per sales unit
            // is 4.166667, the value compared here.
            Assert.Equal(4.166667, (double)Private("GetQuantityToUseForFillRatio", 0.5, 100d, 0, 12d));
            // 33.3 inventory units with no decimals: 33, never rounded up.
            Assert.Equal(33d, (double)Private("GetQuantityToUseForFillRatio", 0.333, 100d, 0, 1d));
            // With one decimal allowed, the same 33.3 is kept as it is.
            Assert.Equal(33.3, (double)Private("GetQuantityToUseForFillRatio", 0.333, 100d, 1, 1d));
        }

        [Fact]
        public void BatchAttributeDatesAreRewrittenInvariantOnlyForTheDateConvertor()
        {
            // Both compact yyyyMMdd text and ISO text come out in invariant month-first form with
            // a midnight time.
            Assert.Equal("01/31/2024 00:00:00", Private("ReFormatDateTimeIfNecessary", "20240131", "CONVDTTM"));
            Assert.Equal("01/31/2024 00:00:00", Private("ReFormatDateTimeIfNecessary", "2024-01-31", "CONVDTTM"));
            // Any other convertor code leaves the text untouched.
            Assert.Equal("20240131", Private("ReFormatDateTimeIfNecessary", "20240131", "CONVSTR"));
        }

        [Fact]
        public void ABatchAttributeDateInTheCompanysDayFirstFormatIsNotReadMonthFirst()
        {
            // The test company's date format is dd.MM.yyyy (stubs/db/setup.sh).
            Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.SetConnectionSource(Fensanix.Tests.ToolsJobs.ToolJob.ConnectionStringOf(Fensanix.Tests.ToolsJobs.ToolJob.Company));
            // 5 March, written day-first, comes out month-first as 03/05/2024; this depends on the
            // connection source set just above.
            Assert.Equal("03/05/2024 00:00:00", Private("ReFormatDateTimeIfNecessary", "05.03.2024", "CONVDTTM"));
        }

        /// <summary>
        /// The reason a line finds no free stock, on stock received by a purchase delivery into a warehouse of the
        /// test: shippable stock the customer's shelf life (30 days) rules out, shippable stock past its date, and
        /// stock in a status that cannot be shipped.
        /// </summary>
        [Fact]
        public void ALineWithoutFreeStockNamesShelfLifeOrQualityStatusAsItsReason()
        {
            // A fresh five-character suffix for each run keeps the item, warehouse and batch codes
            // from clashing with rows left by earlier runs.
            string code = "PPR" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
            string company = ToolJob.UpToDateCompany;
            Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(company));
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                SboHelper.SboUsername = connection.SboUserName;
                InterfacingStockImportsTests.AddStructureWarehouse(connection, code, false);
                // Each tuple holds an item suffix, a quality status and a best-before offset in
                // days from today. S lasts 10 days, which is less than the 30-day shelf life. E
                // expired 5 days ago. Q lasts a year but is BLOCKED.
                var lines = new[] { Tuple.Create("S", "RELEASED", 10), Tuple.Create("E", "RELEASED", -5), Tuple.Create("Q", "BLOCKED", 365) };
                var receipt = new DocumentInfo { CardCode = code };
                foreach (var line in lines)
                {
                    // The NOT EXISTS guard turns the insert into a no-op when the code already
                    // exists, so the second RELEASED line and later runs do not add a duplicate
                    // code.
                    ViewsCompany.Exec(connection, "INSERT INTO \"TORDENIA_QYST\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") " +
                        "SELECT '" + line.Item2 + "', 'Status', 1, CURRENT_DATE, 0, 1 FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_QYST\" WHERE \"Code\" = '" + line.Item2 + "')");
                    var item = (SAPbobsCOM.IItems)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    item.ItemCode = code + line.Item1;
                    item.ItemName = code;
                    // SAPbobsCOM Add returns 0 on success; any other value means the item was not
                    // created.
                    Assert.Equal(0, item.Add());
                    // Each item receives 10 units in one batch, on the location named by the code
                    // plus B, with the best-before date taken from its tuple.
                    receipt.DocumentLines.Add(new DocumentLineInfo { ItemCode = code + line.Item1, Quantity = 10, QuantityPerUom = 1, WarehouseCode = code, StorageLocationCode = code + "B",
                        QualityStatusCode = line.Item2, BatchNumber1 = code, BestBeforeDate = DateTime.Today.AddDays(line.Item3) });
                }
                Fensanix.Tests.Stock.StockTests.InTransaction(connection, () => new TordeniaPurchaseDeliveryNoteProvider(connection).AddBO(receipt));

                var infos = new List<CheckProposalInfo>();
                foreach (var line in lines)
                {
                    // Each line asks for 5 of the 10 received units, with only RELEASED shippable,
                    // a 30-day shelf-life override and today as the due date. Each item therefore
                    // meets exactly one blocking rule.
                    infos.Add(new CheckProposalInfo { ItemCode = code + line.Item1, Quantity = 5, QualityStatusesThatCanBeShipped = new List<string> { "RELEASED" }, TordeniaWarehouseCode = code,
                        CardCode = "", ShelfLifeOverride = 30, DocDueDate = DateTime.Today, ListOfShelfLifes = new TordeniaDictionary<string, int?>() });
                }
                // The comparison below is order-sensitive, so the reasons must come back in the
                // order of the infos: S, then E, then Q.
                var reasons = new PickListProposalHelper(connection).ShowInfoOfProposalReasons(infos).ConvertAll(l => l.ReasonInfo.ReasonCode);
                // Stock past its date is no free stock, whatever the customer's shelf life.
                Assert.Equal(new[] { "MSG_ERROR_REASON_PROPOSAL_SHELF_LIFE", "MSG_ERROR_REASON_PROPOSAL_NO_FREE_STOCK", "MSG_ERROR_REASON_PROPOSAL_QUALITY_STATUS" }, reasons);
            }
        }
    }
}
