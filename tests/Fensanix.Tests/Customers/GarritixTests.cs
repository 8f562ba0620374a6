/*
 * Builds customer queries as text and checks their shape, using a HanaTool made without a
 * connection. It also stores one user-defined object in the table made by the set-up program.
 * String arguments come back as N-prefixed literals with single quotes doubled, and optional
 * filters appear only when their input is given. The last test runs the set-up program before
 * opening the company, so the table exists when the row is added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Garritix.Data;
using Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// Garritix's own queries: item weights for its picking order, containers of a shipment and
    /// serial numbers already captured for a production receipt; the bin delivery address object of its set-up.
    /// </summary>
    public class GarritixTests
    {
        [Fact]
        public void ItemWeightsAreReadForTheGivenItemsWithZeroForAMissingWeight()
        {
            string query = SboCommands.GetItemGroupCodesAndSalesWeightsInMG(new List<string> { "M'1", "D2" },
                CultureInfo.InvariantCulture, new HanaTool(null, CultureInfo.InvariantCulture));

            // Without a matching OWGT row, the LEFT JOIN leaves the product null, and IFNULL turns
            // it into 0.
            Assert.Contains("IFNULL(\"TORDENIA_OITM_MANAGED_BY_TORDENIA\".\"SWeight1\" * \"OWGT\".\"WightInMG\", 0) AS WeightInMg", query);
            Assert.Contains("LEFT JOIN \"OWGT\"", query);
            Assert.Contains("IN ( N'M''1', N'D2' )", query);
        }

        [Fact]
        public void OnlyNotReceivedContainersLeaveOutThoseWithAGoodsReceiptOnTheShipment()
        {
            string all = SboCommands.GetQueryGetSelectableContainers("S1", false, CultureInfo.InvariantCulture);
            string open = SboCommands.GetQueryGetSelectableContainers("S1", true, CultureInfo.InvariantCulture);

            Assert.DoesNotContain("NOT EXISTS", all);
            // xUnit's StartsWith takes the expected start first, so the open query must begin with
            // the whole of the unfiltered one; the receipt filter is only appended.
            Assert.StartsWith(all, open);
            Assert.Contains("NOT EXISTS", open);
            Assert.Contains("\"OPDN\".\"U_ShipNo\" = N'S1'", open);
        }

        [Fact]
        public void ExistingSerialNumbersAreFilteredOnlyWhenSerialsAreGiven()
        {
            string all = SboCommands.GetExistingSerialNumbers(7, 1, null);
            string some = SboCommands.GetExistingSerialNumbers(7, 1, new Collection<string> { "A", "B'" });

            // Null serials give no IN list. Given serials are quoted one by one, so B' becomes
            // N'B''' with its quote doubled.
            Assert.DoesNotContain(" IN ", all);
            Assert.Contains("IN ( N'A', N'B''' )", some);
        }

        [Fact]
        public void BinDeliveryAddressOfTheSetUpIsStoredUnderItsCode()
        {
            // the table and object as Garritix's set-up program makes them
            CustomerProgramsTests.RunProgram("AddUpdateScript.Garritix", "AddUpdateScript.Program");
            // B plus ten hex characters, so repeated runs add new rows.
            string code = "B" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (var connection = ToolJob.OpenCompany())
            {
                new SboUserObjectMDProvider(connection).AddUpdateData(new TordeniaGarritixBinDeliveryAddress { Code = code, Name = code, BinLocationCode = "BIN1", Address = "Quay 1" });

                // The object's BinLocationCode is stored in the U_TORDENIA_BLOC column of
                // @TORDENIA_BDAD, under the row's Code.
                Assert.Equal("BIN1", Convert.ToString(ToolJob.Query(connection, "SELECT \"U_TORDENIA_BLOC\" FROM \"@TORDENIA_BDAD\" WHERE \"Code\" = '" + code + "'").Fields.Item(0).Value));
            }
        }
    }
}
