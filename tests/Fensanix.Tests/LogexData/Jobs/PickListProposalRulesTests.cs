using System.Reflection;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using Xunit;
using UsedFreeStock = Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators.PickListProposalHelper.UsedFreeStock;

namespace Fensanix.Tests.LogexData.Jobs
{
    // Rules the pick-list proposal helper applies on its data objects while it builds proposals.
    public class PickListProposalRulesTests
    {
        private static object Private(string name, params object[] args)
        {
            return typeof(PickListProposalHelper).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
        }

        [Fact]
        public void UsedStockIsCountedPerPalletOrLocationAndNeverReadBelowZero()
        {
            var onPallet = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 5, "OK", 12, "Y", "L1");
            var looseOnL1 = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 5, "OK", -1, "Y", "L1");
            var looseOnL2 = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 5, "OK", -1, "Y", "L2");
            var wholeBatch = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 5, "OK", null, "Y");
            var otherBatch = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 6, "OK", null, "Y");

            var used = new UsedFreeStock();
            used.Add(onPallet, 4);
            used.Add(looseOnL1, 3);
            Assert.Equal(4, used.Get(onPallet));
            Assert.Equal(3, used.Get(looseOnL1));
            Assert.Equal(0, used.Get(looseOnL2));
            Assert.Equal(7, used.Get(wholeBatch));
            Assert.Equal(7, used.GetItemQuantity(otherBatch));
            Assert.Equal(0, used.GetItemItriQuantity(otherBatch));

            // A clone counts on its own; a release past zero reads as nothing used but is kept for later adds.
            var trial = new UsedFreeStock(used);
            trial.ClearChanged();
            trial.Add(onPallet, -10);
            Assert.True(trial.IsChanged);
            Assert.Equal(0, trial.Get(onPallet));
            trial.Add(onPallet, 8);
            Assert.Equal(2, trial.Get(onPallet));
            Assert.Equal(4, used.Get(onPallet));
        }

        [Fact]
        public void FillRatioTakesWholeInventoryUnitsOfThePalletPerSalesUnit()
        {
            Assert.Equal(4.166667, (double)Private("GetQuantityToUseForFillRatio", 0.5, 100d, 0, 12d));
            // 33.3 inventory units with no decimals: 33, never rounded up.
            Assert.Equal(33d, (double)Private("GetQuantityToUseForFillRatio", 0.333, 100d, 0, 1d));
            Assert.Equal(33.3, (double)Private("GetQuantityToUseForFillRatio", 0.333, 100d, 1, 1d));
        }

        [Fact]
        public void BatchAttributeDatesAreRewrittenInvariantOnlyForTheDateConvertor()
        {
            Assert.Equal("01/31/2024 00:00:00", Private("ReFormatDateTimeIfNecessary", "20240131", "CONVDTTM"));
            Assert.Equal("01/31/2024 00:00:00", Private("ReFormatDateTimeIfNecessary", "2024-01-31", "CONVDTTM"));
            Assert.Equal("20240131", Private("ReFormatDateTimeIfNecessary", "20240131", "CONVSTR"));
        }

        [Fact]
        public void ABatchAttributeDateInTheCompanysDayFirstFormatIsNotReadMonthFirst()
        {
            // The test company's date format is dd.MM.yyyy (stubs/db/setup.sh).
            Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.SetConnectionSource(Fensanix.Tests.ToolsJobs.ToolJob.ConnectionStringOf(Fensanix.Tests.ToolsJobs.ToolJob.Company));
            Assert.Equal("03/05/2024 00:00:00", Private("ReFormatDateTimeIfNecessary", "05.03.2024", "CONVDTTM"));
        }
    }
}
