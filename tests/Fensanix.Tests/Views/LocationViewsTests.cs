/*
 * Exercises moving an organisation structure zone to another warehouse and selecting a zone's
 * locations for a cycle count, on elements the tests build directly with SQL in the shared Views
 * company. The move test first puts stock on a bin below the zone and expects a refusal inside a
 * transaction that is never completed. It then removes the stock and expects the zone, rack and
 * bin to be re-homed under the new warehouse. The cycle count test builds a three-level chain plus
 * a sibling and checks which locations get flagged, reading results on a new connection after each
 * committed transaction.
 */
using System.Collections.Generic;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.CycleCountController;
using Fensanix.Sbo.Logex.Data.Providers;
using Xunit;

namespace Fensanix.Tests.Views
{
    /// <summary>
    /// The location procedures the updater makes (Scripts.StoredProcedures, with the temporary tables of
    /// Scripts.Tables) and the structure editor's view of the elements, through the organisation structure's
    /// provider and the cycle count's selection on storage elements of the test.
    /// </summary>
    [Collection("Views")]
    public class LocationViewsTests
    {
        private readonly ViewsCompany m_company;

        public LocationViewsTests(ViewsCompany company)
        {
            m_company = company;
            // Fails each test of the class when the collection's updater runs did not end.
            Assert.True(company.RunsEnded);
        }

        [Fact]
        public void AZoneMovesToAnotherWarehouseWithAllItsLocationsOnceNoneOfThemHoldsStock()
        {
            using (var connection = m_company.Open())
            {
                string item = ViewsCompany.AddItem(connection, "VWT");
                ViewsCompany.AddLocations(connection, "VWW5", "VW-T1");
                ViewsCompany.AddLocations(connection, "VWW6");
                // Builds VWW5 > VW-TZ (zone) > VW-TR (rack, also of zone type) > VW-T1 (bin), with
                // every element carrying warehouse VWW5 and zone VW-TZ, and puts 2 of the item on
                // the bin.
                ViewsCompany.Exec(connection,
                    "UPDATE \"TORDENIA_OSEL\" SET \"TypeCode\" = 'WHS', \"TordeniaWhsCode\" = \"Code\" WHERE \"Code\" IN ('VWW5', 'VWW6')",
                    // The zone under the first warehouse, a zone in it and a bin in that, which holds the stock.
                    "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"TypeCode\", \"ParentCode\", \"TordeniaWhsCode\", \"TordeniaZoneCode\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES ('VW-TZ', 'Zone', 'ZONE', 'VWW5', 'VWW5', NULL, 1, CURRENT_DATE, 0, 1)",
                    "INSERT INTO \"TORDENIA_OSZO\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES ('VW-TZ', 'Zone', 1, CURRENT_DATE, 0, 1)",
                    "UPDATE \"TORDENIA_OSEL\" SET \"TordeniaZoneCode\" = 'VW-TZ' WHERE \"Code\" = 'VW-TZ'",
                    "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"TypeCode\", \"ParentCode\", \"TordeniaWhsCode\", \"TordeniaZoneCode\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES ('VW-TR', 'Rack', 'ZONE', 'VW-TZ', 'VWW5', 'VW-TZ', 1, CURRENT_DATE, 0, 1)",
                    "INSERT INTO \"TORDENIA_OSZO\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES ('VW-TR', 'Rack', 1, CURRENT_DATE, 0, 1)",
                    "INSERT INTO \"TORDENIA_OSBI\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES ('VW-T1', 'Bin', 1, CURRENT_DATE, 0, 1)",
                    "UPDATE \"TORDENIA_OSEL\" SET \"ParentCode\" = 'VW-TR', \"TypeCode\" = 'BIN', \"TordeniaZoneCode\" = 'VW-TZ' WHERE \"Code\" = 'VW-T1'",
                    "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") VALUES (9501, '" + item + "', 'VW-T1', 2, 'RELEASED', 'pc')");

                // The move as the structure editor makes it: in its transaction, which the refusal leaves uncompleted.
                using (new TransactionScope())
                {
                    // The scope is disposed without Complete, so anything the refused move wrote
                    // is rolled back.
                    connection.EnlistTransaction(Transaction.Current);
                    // The refusal must name the bin that holds stock, two levels below the zone,
                    // and not the rack, which holds none.
                    var error = Assert.Throws<FensanixException>(() => new TordeniaOseProvider(connection).MoveOseItem("VW-TZ", "VWW6"));
                    Assert.True(error.Message.Contains("VW-T1"), error.Message);
                    Assert.DoesNotContain("VW-TR", error.Message);
                }

            }
            using (var connection = m_company.Open())
            {
                // With the only stock row gone, no location below the zone holds stock, so the
                // same move now goes through.
                ViewsCompany.Exec(connection, "DELETE FROM \"TORDENIA_INVT\" WHERE \"InternalKey\" = 9501");
                using (var scope = new TransactionScope())
                {
                    connection.EnlistTransaction(Transaction.Current);
                    new TordeniaOseProvider(connection).MoveOseItem("VW-TZ", "VWW6");
                    // Commits the move; without Complete, disposing the scope would roll it back.
                    scope.Complete();
                }
                // LIKE 'VW-T%' picks the three moved elements, which ordered by code come as
                // VW-T1, VW-TR, VW-TZ.
                using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, "SELECT \"Code\", \"ParentCode\", \"TordeniaWhsCode\" FROM \"TORDENIA_OSEL\" WHERE \"Code\" LIKE 'VW-T%' ORDER BY \"Code\"", connection))
                {
                    var rows = new List<string>();
                    for (; !rs.EoF; rs.MoveNext())
                    {
                        rows.Add(rs.GetTypedValue<string>("Code") + " " + rs.GetTypedValue<string>("ParentCode") + " " + rs.GetTypedValue<string>("TordeniaWhsCode"));
                    }
                    // Parents below the zone are unchanged and the zone now hangs under VWW6,
                    // while every element's warehouse code has become VWW6.
                    Assert.Equal(new[] { "VW-T1 VW-TR VWW6", "VW-TR VW-TZ VWW6", "VW-TZ VWW6 VWW6" }, rows);
                }
            }
        }

        [Fact]
        public void SelectingTheLocationsToCountOfAZoneFlagsItsLocationsAtAnyDepthOnly()
        {
            using (var connection = m_company.Open())
            {
                ViewsCompany.AddLocations(connection, "VWW8", "VW-C1", "VW-C2", "VW-C3", "VW-C4");
                // VW-C3 goes under VW-C1 and VW-C4 under VW-C3, leaving VW-C2 as a sibling. All
                // four allow counting during a cycle count, and each also gets a bin row.
                ViewsCompany.Exec(connection,
                    "UPDATE \"TORDENIA_OSEL\" SET \"ParentCode\" = 'VW-C1' WHERE \"Code\" = 'VW-C3'",
                    "UPDATE \"TORDENIA_OSEL\" SET \"ParentCode\" = 'VW-C3' WHERE \"Code\" = 'VW-C4'",
                    "UPDATE \"TORDENIA_OSSL\" SET \"AllowCountDuringCycleCount\" = 'Y' WHERE \"Code\" LIKE 'VW-C%'",
                    "INSERT INTO \"TORDENIA_OSBI\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") SELECT \"Code\", \"Name\", 1, CURRENT_DATE, 0, 1 FROM \"TORDENIA_OSSL\" WHERE \"Code\" LIKE 'VW-C%'");
                using (var scope = new TransactionScope())
                {
                    connection.EnlistTransaction(Transaction.Current);
                    // Includes both pick and non-pick locations and passes no parameters, so only
                    // the zone narrows the selection.
                    new CycleCountController(connection).SelectLocationsToCount(new TordeniaDictionary<string, TordeniaParameterValue>(),
                        new CycleCountSelectLocationInfo { Zone = "VW-C1", PickLocations = true, NonPickLocations = true });
                    scope.Complete();
                }
            }
            // Reads back on a new connection after the selection has been committed.
            using (var connection = m_company.Open())
            using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, "SELECT \"Code\", \"NeedsToBeCounted\" FROM \"TORDENIA_OSSL\" WHERE \"Code\" LIKE 'VW-C%' ORDER BY \"Code\"", connection))
            {
                var rows = new List<string>();
                for (; !rs.EoF; rs.MoveNext())
                {
                    rows.Add(rs.GetTypedValue<string>("Code") + " " + rs.GetTypedValue<string>("NeedsToBeCounted"));
                }
                // VW-C1 itself, its child VW-C3 and its grandchild VW-C4 are flagged 'Y'; VW-C2,
                // outside the zone's subtree, stays 'N'.
                Assert.Equal(new[] { "VW-C1 Y", "VW-C2 N", "VW-C3 Y", "VW-C4 Y" }, rows);
            }
        }
    }
}
