using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Tools.Robot;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The robot's tasks from its start on work of theirs: the pick-list task with its pick-list and wave steps
    /// switched on, as a user sets the robot's parameters, and the cycle count.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class RobotTasksJobTests
    {
        [Fact]
        public void OpenProposalsOfAWarehouse_BecomePickListsInOneWave()
        {
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                string code = "PLR" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                int[] proposals = new int[2];
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    partner.CardCode = code;
                    partner.CardName = "Picking customer";
                    Assert.Equal(0, partner.Add());
                    // A product warehouse with a dock, and a proposal to pick each of two orders to it, at item lock level
                    // (Q), as the proposal generator leaves them.
                    string erp = AddWarehouse(connection, code, code + "D");
                    var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    item.ItemCode = code;
                    item.ItemName = "Picking item";
                    Assert.Equal(0, item.Add());
                    for (int i = 0; i < proposals.Length; i++)
                    {
                        var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                        order.CardCode = code;
                        order.DocDueDate = DateTime.Today;
                        order.Lines.ItemCode = code;
                        order.Lines.Quantity = 2 + i;
                        order.Lines.WarehouseCode = erp;
                        Assert.Equal(0, order.Add());
                        int orderEntry = int.Parse(connection.Company.GetNewObjectKey());
                        proposals[i] = Convert.ToInt32(ToolJob.Query(connection, "SELECT \"TORDENIA_PLPH_S\".NEXTVAL FROM DUMMY").Fields.Item(0).Value);
                        ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PLPH\" (\"DocEntry\", \"Version\", \"CardCode\", \"CardName\", \"DestStorLocCode\", \"DueDate\", \"ShipToAddress\", \"UserSign\", \"CreateDate\", \"CreateTime\") " +
                            "VALUES (@1, 1, @2, 'Picking customer', @3, CURRENT_DATE, 'Main 1', 1, CURRENT_DATE, 0)", proposals[i], code, code + "D");
                        ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PLPL\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"BaseType\", \"BaseEntry\", \"BaseLine\", \"ItemCode\", \"Dscription\", \"OpenQty\", \"Quantity\", \"Uom\", \"QuantityPerUom\", \"QualityStatusCode\", \"PickListQuantity\", \"InvLockLevel\") " +
                            "SELECT \"TORDENIA_PLPL_S\".NEXTVAL, @1, 0, 1, '17', @2, 0, @3, 'Picking item', @4, @4, '', 1, 'RELEASED', 0, 'Q' FROM DUMMY", proposals[i], orderEntry, code, 2 + i);
                    }
                    SwitchOn(connection, true);
                }

                string output;
                try
                {
                    output = job.Run(typeof(RobotToolCommandLineSettings).Assembly, company, null, "-t:picklist", "-a1:" + code);
                }
                finally
                {
                    using (SboConnection connection = ToolJob.OpenCompany(company))
                        SwitchOn(connection, false);
                }

                Assert.DoesNotContain(" ERROR ", output);
                Assert.Contains("Grouping key: " + code + ",", output);
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    var rs = ToolJob.Query(connection, "SELECT \"PickListProposalEntry\", \"WaveKey\" FROM \"TORDENIA_PLHE\" WHERE \"DestStorLocCode\" = '" + code + "D' ORDER BY \"PickListProposalEntry\"");
                    Assert.Equal(2, rs.RecordCount);
                    Assert.Equal(proposals[0], Convert.ToInt32(rs.Fields.Item("PickListProposalEntry").Value));
                    object wave = rs.Fields.Item("WaveKey").Value;
                    rs.MoveNext();
                    Assert.Equal(proposals[1], Convert.ToInt32(rs.Fields.Item("PickListProposalEntry").Value));
                    Assert.Equal(Convert.ToInt32(wave), Convert.ToInt32(rs.Fields.Item("WaveKey").Value));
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
                string code = "CCR" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    AddWarehouse(connection, code, code + "B");
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSBI\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES (@1, @1, 1, CURRENT_DATE, 0, 1)", code + "B");
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_OSSL\" SET \"AllowCountDuringCycleCount\" = 'Y', \"CountAfterNumberOfDays\" = 1 WHERE \"Code\" = @1", code + "B");
                }

                string output = job.Run(typeof(RobotToolCommandLineSettings).Assembly, company, null, "-t:cyclecount");

                Assert.DoesNotContain(" ERROR ", output);
                Assert.Contains(code + "B (" + code + "B) location needs to be counted now.", output);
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
                string code = "MCS" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    partner.CardCode = code;
                    partner.CardName = "Reserving customer";
                    Assert.Equal(0, partner.Add());
                    string erp = AddWarehouse(connection, code, code + "L");
                    var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    item.ItemCode = code;
                    item.ItemName = "Reserved item";
                    Assert.Equal(0, item.Add());
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                        "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, 10, 'RELEASED', '' FROM DUMMY", code, code + "L");
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_ICMS\" (\"InternalKey\", \"CreateDateTime\", \"Version\", \"ItemCode\", \"CardCode\", \"SboWhsCode\", \"Quantity\", \"UserSign\") " +
                        "SELECT \"TORDENIA_ICMS_S\".NEXTVAL, CURRENT_TIMESTAMP, 1, @1, @1, @2, 3, 1 FROM DUMMY", code, erp);
                }

                try
                {
                    string output = job.Run(typeof(RobotToolCommandLineSettings).Assembly, company, null, "-t:customerminimumstock");

                    Assert.DoesNotContain(" ERROR ", output);
                    using (SboConnection connection = ToolJob.OpenCompany(company))
                    {
                        var rs = ToolJob.Query(connection, "SELECT \"Quantity\", \"TordeniaWhsCode\", \"InvLockLevel\" FROM \"TORDENIA_INLD\" WHERE \"CardCode\" = '" + code + "'");
                        Assert.Equal(1, rs.RecordCount);
                        Assert.Equal(3.0, Convert.ToDouble(rs.Fields.Item("Quantity").Value));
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
            erp.WarehouseCode = warehouse.Substring(warehouse.Length - 8);
            erp.WarehouseName = warehouse;
            Assert.Equal(0, erp.Add());
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"BusinessObjectType\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") " +
                "SELECT 'RBTLOC', 'RBTLOC', 'L', 1, CURRENT_DATE, 0, 1 FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'RBTLOC')");
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"TypeCode\", \"IsWarehouse\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES (@1, @1, 'RBTLOC', 'Y', 1, CURRENT_DATE, 0, 1)", warehouse);
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSWH\" (\"Code\", \"Name\", \"SboWhsCode\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES (@1, @1, @2, 1, CURRENT_DATE, 0, 1)", warehouse, erp.WarehouseCode);
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"TypeCode\", \"ParentCode\", \"TordeniaWhsCode\", \"IsStorageLocation\", \"IsDestinationForPicking\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") " +
                "VALUES (@1, @1, 'RBTLOC', @2, @2, 'Y', 'Y', 1, CURRENT_DATE, 0, 1)", location, warehouse);
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSSL\" (\"Code\", \"Name\", \"Sequence\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES (@1, @1, 1, 1, CURRENT_DATE, 0, 1)", location);
            return erp.WarehouseCode;
        }

        /// <summary>The robot's pick-list and wave steps (its parameters PLR-CPL and PLR-CW), as the parameter screen stores them.</summary>
        private static void SwitchOn(SboConnection connection, bool on)
        {
            ToolJob.Run(connection, "DELETE FROM \"TORDENIA_PAVA\" WHERE \"PropertyCode\" = 'PLRBT' AND \"GeneralParameterCode\" IN ('PLR-CPL', 'PLR-CW')");
            if (on)
            {
                foreach (string parameter in new[] { "PLR-CPL", "PLR-CW" })
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PAVA\" (\"InternalKey\", \"CreateDateTime\", \"Version\", \"ParameterCode\", \"PropertyCode\", \"ParameterValue\", \"GeneralParameterCode\", \"ParameterSet\", \"UserSign\") " +
                        "SELECT \"TORDENIA_PAVA_S\".NEXTVAL, CURRENT_TIMESTAMP, 1, @1, 'PLRBT', 'True', @2, 'DEFAULT', 1 FROM DUMMY", "PLRBTCTR." + parameter, parameter);
            }
        }
    }
}
