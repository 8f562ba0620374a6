using System;
using System.Collections.Generic;
using System.IO;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using Fensanix.Sbo.Logex.CalvaRex.Data.Generators.WarehouseAutomationController;
using Fensanix.Sbo.Logex.CalvaRex.Providers;
using Fensanix.Tests.ToolsJobs;
using Xunit;
using UsedFreeStock = Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator.PickListProposalHelperPL.UsedFreeStock;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// CalvaRex's pick-list proposals: the tally of stock already taken while proposals are
    /// generated, and the copy of a proposal the split-up works on; the picking confirmation of its
    /// warehouse automation (on the up-to-date company, whose interface folders it sets).
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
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

        [Fact]
        public void PickingConfirmation_ALineThatPickedNothingDoesNotEndTheFile()
        {
            string code = "WA" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            string folder = Path.Combine(Path.GetTempPath(), code);
            using (SboConnection connection = OpenCompany())
            {
                // a pick list of two lines to a dock; the machine picked nothing of the first, and the second's item has no stock on it
                int pickList = AddPickList(connection, code, 2);
                Directory.CreateDirectory(folder);
                File.WriteAllLines(Path.Combine(folder, "KARDEX_PLHE_" + pickList + "_1.csv"), new[] {
                    pickList + ",0,1,C,1," + code + "0," + code + "0,,0", pickList + ",1,1,C,1," + code + "1," + code + "1,,2" });
                ImportFrom(connection, folder);

                // the second line is still taken up, and its failure fails the file
                Assert.True(File.Exists(Path.Combine(folder, "Error", "KARDEX_PLHE_" + pickList + "_1.csv")));
                Assert.Equal("E", Convert.ToString(ToolJob.Query(connection, "SELECT \"InterfaceStatus\" FROM \"TORDENIA_IMHE\" WHERE \"FileName\" = 'KARDEX_PLHE_" + pickList + "_1.csv'").Fields.Item(0).Value));
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A picking file whose name the archive already holds: the pick list is closed, the file cannot be archived,
        /// and the entry stays processed, so a retry of the failed files (-rf) takes it up no second time.
        /// </summary>
        [Fact]
        public void PickingConfirmation_ThatCannotBeArchived_StaysProcessed()
        {
            string code = "WA" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            string folder = Path.Combine(Path.GetTempPath(), code);
            using (SboConnection connection = OpenCompany())
            {
                int pickList = AddPickList(connection, code, 1);
                string file = "KARDEX_PLHE_" + pickList + "_1.csv";
                Directory.CreateDirectory(Path.Combine(folder, "Archive"));
                File.WriteAllText(Path.Combine(folder, "Archive", file), "an earlier file of the same name");
                File.WriteAllLines(Path.Combine(folder, file), new[] { pickList + ",0,1,C,1," + code + "0," + code + "0,,0" });
                ImportFrom(connection, folder);

                Assert.Equal("C", Convert.ToString(ToolJob.Query(connection, "SELECT \"DocStatus\" FROM \"TORDENIA_PLHE\" WHERE \"DocEntry\" = " + pickList).Fields.Item(0).Value));
                Assert.Equal("P", Convert.ToString(ToolJob.Query(connection, "SELECT \"InterfaceStatus\" FROM \"TORDENIA_IMHE\" WHERE \"FileName\" = '" + file + "'").Fields.Item(0).Value));
                Directory.Delete(folder, true);
            }
        }

        static SboConnection OpenCompany()
        {
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(ToolJob.UpToDateCompany));
            SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany);
            SboHelper.SboUsername = connection.SboUserName;
            return connection;
        }

        /// <summary>A released pick list to the dock of a new warehouse, one line of 2 per new item (code + line number).</summary>
        static int AddPickList(SboConnection connection, string code, int lines)
        {
            InterfacingStockImportsTests.AddStructureWarehouse(connection, code, true);
            int pickList = Convert.ToInt32(ToolJob.Query(connection, "SELECT \"TORDENIA_PLHE_S\".NEXTVAL FROM DUMMY").Fields.Item(0).Value);
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"DocStatus\", \"PickListStatus\", \"DestStorLocCode\") VALUES (@1, 1, CURRENT_DATE, 'O', 'R', @2)", pickList, code + "D");
            for (int line = 0; line < lines; line++)
            {
                var master = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                master.ItemCode = code + line;
                Assert.Equal(0, master.Add());
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PLLI\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"QuantityPerUom\", \"QualityStatusCode\", \"PickListLineStatus\") " +
                    "VALUES (\"TORDENIA_PLLI_S\".NEXTVAL, @1, @2, 1, @3, 2, 2, 1, 'RELEASED', 'R')", pickList, line, code + line);
            }
            return pickList;
        }

        /// <summary>The controller's import with the company's interface folders set to the folder (Archive, Error under it) for the run.</summary>
        static void ImportFrom(SboConnection connection, string folder)
        {
            var paths = new Dictionary<string, string> { { "IW_I_PTH", folder }, { "IW_I_A_P", Path.Combine(folder, "Archive") }, { "IW_I_E_P", Path.Combine(folder, "Error") } };
            var before = new Dictionary<string, string>();
            foreach (var path in paths)
            {
                before[path.Key] = Convert.ToString(ToolJob.Query(connection, "SELECT \"ConfigValue\" FROM \"TORDENIA_CNFG\" WHERE \"Code\" = '" + path.Key + "'").Fields.Item(0).Value);
                ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = @2", path.Value, path.Key);
            }
            try
            {
                using (var direct = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    new WarehouseAutomationControllerPL().ImportMessages(null, new Dictionary<string, TordeniaParameterValue>(), direct);
            }
            finally
            {
                foreach (var value in before)
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = @2", value.Value, value.Key);
            }
        }
    }
}
