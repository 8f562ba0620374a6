/*
 * Robot tasks run from the robot's start on work each test sets up on the shared up-to-date
 * company, under a fresh code per test. The pick-list test builds its warehouse with
 * AddStructureWarehouse from the interfacing tests and switches on the robot's steps with
 * SwitchOn. The cycle-count and minimum-stock tests write their warehouse and location straight
 * into the structure tables with AddWarehouse. Settings that hold for the whole company are undone
 * in finally blocks, so the other tests of the collection run without them.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Tools.Robot;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The robot's tasks from its start on work of theirs: the pick-list task with its steps switched on, as a user
    /// sets the robot's parameters, the cycle count and the customers' minimum stock.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class RobotTasksJobTests
    {
        [Fact]
        public void OrdersWithStock_BecomeProposalsAndPickListsInOneWave()
        {
            // Two orders of an item with stock on a bin of a warehouse with a loading dock (set up through the
            // structure's providers), their lines given no ship date; the robot's three steps switched on, for that warehouse (-a1).
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                // Five hex digits suffice here: the code goes to AddStructureWarehouse, which
                // keeps it whole for the ERP warehouse.
                string code = "PLR" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                var orders = new int[2];
                // The orders are due in two days, and the proposals, pick lists and wave are
                // expected on that same date.
                DateTime due = DateTime.Today.AddDays(2);
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    partner.CardCode = code;
                    partner.CardName = "Picking customer";
                    partner.Addresses.AddressName = "SHIP1";
                    partner.Addresses.AddressType = SAPbobsCOM.BoAddressType.bo_ShipTo;
                    partner.Addresses.Street = "Main 1";
                    Assert.Equal(0, partner.Add());
                    // Passing true adds the loading dock code + D, which the query below uses to
                    // find the pick lists.
                    InterfacingStockImportsTests.AddStructureWarehouse(connection, code, true);
                    var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    item.ItemCode = code;
                    item.ItemName = "Picking item";
                    Assert.Equal(0, item.Add());
                    // Ten released pieces are written straight into the stock table on bin code +
                    // B, enough for both orders (2 + 3 = 5).
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                        "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, 10, 'RELEASED', '' FROM DUMMY", code, code + "B");
                    for (int i = 0; i < orders.Length; i++)
                    {
                        var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                        order.CardCode = code;
                        order.DocDueDate = due;
                        order.ShipToCode = "SHIP1";
                        order.Lines.ItemCode = code;
                        // The orders are for 2 and 3 pieces, so the first row below, ordered by
                        // base entry, has quantity 2.
                        order.Lines.Quantity = 2 + i;
                        order.Lines.Price = 2;
                        order.Lines.WarehouseCode = code;
                        Assert.Equal(0, order.Add());
                        orders[i] = int.Parse(connection.Company.GetNewObjectKey());
                    }
                    // The three steps are switched on only after the orders and stock exist.
                    SwitchOn(connection, true);
                }

                string output;
                // The parameters hold for the whole company, so they are switched off again even
                // when the run throws.
                try
                {
                    // -a1 limits the run to this test's warehouse.
                    output = job.Run(typeof(RobotToolCommandLineSettings).Assembly, company, null, "-t:picklist", "-a1:" + code);
                }
                finally
                {
                    using (SboConnection connection = ToolJob.OpenCompany(company))
                        SwitchOn(connection, false);
                }

                Assert.False(output.Contains(" ERROR "), output);
                // One proposal per order.
                Assert.Contains("Generated 2 proposals", output);
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    // The proposals, pick lists and wave are due on the orders' due date, which their lines took.
                    var rs = ToolJob.Query(connection, "SELECT H.\"WaveKey\", P.\"BaseEntry\", P.\"Quantity\", R.\"DueDate\" AS \"ProposalDue\", H.\"DueDate\", W.\"DueDate\" AS \"WaveDue\" " +
                        "FROM \"TORDENIA_PLHE\" H INNER JOIN \"TORDENIA_PLPL\" P ON P.\"DocEntry\" = H.\"PickListProposalEntry\" INNER JOIN \"TORDENIA_PLPH\" R ON R.\"DocEntry\" = P.\"DocEntry\" " +
                        "INNER JOIN \"TORDENIA_WAVE\" W ON W.\"InternalKey\" = H.\"WaveKey\" WHERE H.\"DestStorLocCode\" = '" + code + "D' ORDER BY P.\"BaseEntry\"");
                    Assert.Equal(2, rs.RecordCount);
                    Assert.Equal(orders[0], Convert.ToInt32(rs.Fields.Item("BaseEntry").Value));
                    Assert.Equal(2.0, Convert.ToDouble(rs.Fields.Item("Quantity").Value));
                    object wave = rs.Fields.Item("WaveKey").Value;
                    rs.MoveNext();
                    Assert.Equal(orders[1], Convert.ToInt32(rs.Fields.Item("BaseEntry").Value));
                    // Both orders' pick lists must share a single wave.
                    Assert.Equal(Convert.ToInt32(wave), Convert.ToInt32(rs.Fields.Item("WaveKey").Value));
                    // Only the date part is compared, for the proposal, the pick list and the wave
                    // of each row.
                    for (rs.MoveFirst(); !rs.EoF; rs.MoveNext())
                        Assert.Equal(new[] { due, due, due }, new[] { Convert.ToDateTime(rs.Fields.Item("ProposalDue").Value).Date, Convert.ToDateTime(rs.Fields.Item("DueDate").Value).Date,
                            Convert.ToDateTime(rs.Fields.Item("WaveDue").Value).Date });
                }
            }
        }

        [Fact]
        public void CycleCount_FlagsALocationDueForCounting()
        {
            // A bin to count every day that was never counted.
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                // The code is "CCR" and eight hex digits, so AddWarehouse's last 8 characters are
                // the hex digits and the ERP warehouse code is unique to this test as well.
                string code = "CCR" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    AddWarehouse(connection, code, code + "B");
                    // A TORDENIA_OSBI row carrying the location's code and name.
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSBI\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES (@1, @1, 1, CURRENT_DATE, 0, 1)", code + "B");
                    // Allowing counting with a count every 1 day, on a location with no earlier
                    // count, makes the location due at once.
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_OSSL\" SET \"AllowCountDuringCycleCount\" = 'Y', \"CountAfterNumberOfDays\" = 1 WHERE \"Code\" = @1", code + "B");
                }

                string output = job.Run(typeof(RobotToolCommandLineSettings).Assembly, company, null, "-t:cyclecount");

                Assert.DoesNotContain(" ERROR ", output);
                // The location's code and name are both code + B, hence the repeated value in the
                // message.
                Assert.Contains(code + "B (" + code + "B) location needs to be counted now.", output);
                // The task has to set the flag, not only report the location.
                using (SboConnection connection = ToolJob.OpenCompany(company))
                    Assert.Equal("Y", Convert.ToString(ToolJob.Query(connection, "SELECT \"NeedsToBeCounted\" FROM \"TORDENIA_OSSL\" WHERE \"Code\" = '" + code + "B'").Fields.Item(0).Value));
            }
        }

        [Fact]
        public void CustomerMinimumStock_ReservesTheCustomersQuantityOfTheFreeStock()
        {
            // 10 pieces on a location of a warehouse, and a customer's minimum of 3 there.
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                // As in the cycle-count test, eight hex digits make the ERP warehouse code (the
                // last 8 characters) unique.
                string code = "MCS" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    partner.CardCode = code;
                    partner.CardName = "Reserving customer";
                    Assert.Equal(0, partner.Add());
                    // AddWarehouse returns the ERP warehouse code, which the minimum row refers
                    // to.
                    string erp = AddWarehouse(connection, code, code + "L");
                    var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    item.ItemCode = code;
                    item.ItemName = "Reserved item";
                    Assert.Equal(0, item.Add());
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                        "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, 10, 'RELEASED', '' FROM DUMMY", code, code + "L");
                    // Item and customer share the code (@1), and the minimum of 3 is set on the
                    // ERP warehouse, out of the 10 pieces on location code + L.
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_ICMS\" (\"InternalKey\", \"CreateDateTime\", \"Version\", \"ItemCode\", \"CardCode\", \"SboWhsCode\", \"Quantity\", \"UserSign\") " +
                        "SELECT \"TORDENIA_ICMS_S\".NEXTVAL, CURRENT_TIMESTAMP, 1, @1, @1, @2, 3, 1 FROM DUMMY", code, erp);
                }

                try
                {
                    string output = job.Run(typeof(RobotToolCommandLineSettings).Assembly, company, null, "-t:customerminimumstock");

                    Assert.DoesNotContain(" ERROR ", output);
                    using (SboConnection connection = ToolJob.OpenCompany(company))
                    {
                        // The reservation is looked up by the customer alone; exactly one row is
                        // expected.
                        var rs = ToolJob.Query(connection, "SELECT \"Quantity\", \"TordeniaWhsCode\", \"InvLockLevel\" FROM \"TORDENIA_INLD\" WHERE \"CardCode\" = '" + code + "'");
                        Assert.Equal(1, rs.RecordCount);
                        Assert.Equal(3.0, Convert.ToDouble(rs.Fields.Item("Quantity").Value));
                        // The reservation names the structure warehouse (the full code), not the
                        // ERP code that the minimum row used.
                        Assert.Equal(code, Convert.ToString(rs.Fields.Item("TordeniaWhsCode").Value));
                    }
                }
                finally
                {
                    // The company's settings hold no minimum again for the other tests.
                    using (SboConnection connection = ToolJob.OpenCompany(company))
                        ToolJob.Run(connection, "DELETE FROM \"TORDENIA_ICMS\" WHERE \"CardCode\" = @1", code);
                }
            }
        }

        /// <summary>
        /// A product warehouse on an ERP warehouse of its own (its code's last 8 characters, returned) with one storage
        /// location of it; items added after it have stock rows there.
        /// </summary>
        internal static string AddWarehouse(SboConnection connection, string warehouse, string location)
        {
            var erp = (SAPbobsCOM.Warehouses)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oWarehouses);
            // For example "CCR1A2B3C4D" gives "1A2B3C4D", so warehouse codes must have at least 8
            // characters.
            erp.WarehouseCode = warehouse.Substring(warehouse.Length - 8);
            erp.WarehouseName = warehouse;
            Assert.Equal(0, erp.Add());
            // of the element types the update tool makes (one per business object type)
            var types = new Fensanix.Sbo.Logex.Data.Providers.TordeniaOseTypeProvider(connection);
            // The type codes of the warehouse and bin business object types, which the element
            // rows below need.
            string warehouseType = types.GetCodeForBOType(typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseWarehouse)).Code;
            string binType = types.GetCodeForBOType(typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseBin)).Code;
            // The warehouse element is created first, then its warehouse row linked to the ERP
            // warehouse.
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"TypeCode\", \"IsWarehouse\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES (@1, @1, @2, 'Y', 1, CURRENT_DATE, 0, 1)", warehouse, warehouseType);
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSWH\" (\"Code\", \"Name\", \"SboWhsCode\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES (@1, @1, @2, 1, CURRENT_DATE, 0, 1)", warehouse, erp.WarehouseCode);
            // The location hangs under the warehouse, both as its parent and as its warehouse, and
            // is a storage location and a destination for picking.
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"TypeCode\", \"ParentCode\", \"TordeniaWhsCode\", \"IsStorageLocation\", \"IsDestinationForPicking\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") " +
                "VALUES (@1, @1, @3, @2, @2, 'Y', 'Y', 1, CURRENT_DATE, 0, 1)", location, warehouse, binType);
            // Sequence 1. This is the row that the cycle-count test updates with its counting
            // settings.
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSSL\" (\"Code\", \"Name\", \"Sequence\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES (@1, @1, 1, 1, CURRENT_DATE, 0, 1)", location);
            return erp.WarehouseCode;
        }

        /// <summary>The robot's proposal, pick-list and wave steps (its parameters PLR-CP, PLR-CPL and PLR-CW), as the parameter screen stores them.</summary>
        internal static void SwitchOn(SboConnection connection, bool on)
        {
            // Deleting first means that switching on twice still leaves one row per step, and that
            // switching off leaves none.
            ToolJob.Run(connection, "DELETE FROM \"TORDENIA_PAVA\" WHERE \"PropertyCode\" = 'PLRBT' AND \"GeneralParameterCode\" IN ('PLR-CP', 'PLR-CPL', 'PLR-CW')");
            if (on)
            {
                // Each step gets a row with the value 'True' in the DEFAULT set, under the
                // parameter code PLRBTCTR. + the step's code.
                foreach (string parameter in new[] { "PLR-CP", "PLR-CPL", "PLR-CW" })
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PAVA\" (\"InternalKey\", \"CreateDateTime\", \"Version\", \"ParameterCode\", \"PropertyCode\", \"ParameterValue\", \"GeneralParameterCode\", \"ParameterSet\", \"UserSign\") " +
                        "SELECT \"TORDENIA_PAVA_S\".NEXTVAL, CURRENT_TIMESTAMP, 1, @1, 'PLRBT', 'True', @2, 'DEFAULT', 1 FROM DUMMY", "PLRBTCTR." + parameter, parameter);
            }
        }
    }
}
