using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using Fensanix.Sbo.Logex.CalvaRex.Providers;
using Xunit;
using UsedFreeStock = Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator.PickListProposalHelperPL.UsedFreeStock;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// CalvaRex's pick-list proposals: the tally of stock already taken while proposals are
    /// generated, and the copy of a proposal the split-up works on.
    /// </summary>
    public class CalvaRexTests
    {
        [Fact]
        public void StockTakenIsCountedPerLogisticUnitAndSummedOverThem()
        {
            var used = new UsedFreeStock();
            var onPallet1 = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 7, "OK", 100);
            var onPallet2 = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 7, "OK", 200);
            var anyPallet = UsedFreeStock.BuildUsedFreeStockKeyNew("A", 7, "OK", null);
            used.Add(onPallet1, 3);
            used.Add(onPallet2, 2);

            Assert.Equal(3, used.Get(onPallet1));
            Assert.Equal(5, used.Get(anyPallet));
            Assert.Equal(5, used.GetItemQuantity(anyPallet));
            Assert.Equal(5, used.GetItemItriQuantity(anyPallet));

            // A copy is tallied on its own, and a release below zero reads as nothing taken.
            var copy = new UsedFreeStock(used);
            copy.Add(onPallet1, -10);
            Assert.Equal(0, copy.Get(onPallet1));
            Assert.Equal(3, used.Get(onPallet1));
        }

        [Fact]
        public void ACopiedProposalHasItsOwnLinesWithTheSameValues()
        {
            var proposal = new TordeniaPickListProposalPL { CardCode = "C1", ShipToCode = "S1" };
            proposal.Lines.Add(new TordeniaPickListProposalLinePL { ItemCode = "A", BaseType = "17", BaseEntry = 5, Quantity = 4 });

            var copy = TordeniaPickListProposalProviderPL.Clone(proposal);

            Assert.Equal("C1", copy.CardCode);
            Assert.Equal("S1", copy.ShipToCode);
            Assert.Single(copy.Lines);
            Assert.NotSame(proposal.Lines[0], copy.Lines[0]);
            Assert.Equal("A", copy.Lines[0].ItemCode);
            Assert.Equal(4, copy.Lines[0].Quantity);
            Assert.Equal(5, copy.Lines[0].BaseEntry);
        }
    }
}
