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
                    var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    item.ItemCode = code;
                    item.ItemName = "Picking item";
                    Assert.Equal(0, item.Add());

                    // A product warehouse on the ERP warehouse 01 with a dock, and a proposal to pick each of two orders
                    // to it, at item lock level (Q), as the proposal generator leaves them.
                    AddWarehouse(connection, code, code + "D");
                    for (int i = 0; i < proposals.Length; i++)
                    {
                        var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                        order.CardCode = code;
                        order.DocDueDate = DateTime.Today;
                        order.Lines.ItemCode = code;
                        order.Lines.Quantity = 2 + i;
                        order.Lines.WarehouseCode = "01";
                        Assert.Equal(0, order.Add());
                        int orderEntry = int.Parse(connection.Company.GetNewObjectKey());
                        proposals[i] = Convert.ToInt32(ToolJob.Query(connection, "SELECT COALESCE(MAX(\"DocEntry\"), 0) + 1 FROM \"TORDENIA_PLPH\"").Fields.Item(0).Value);
                        ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PLPH\" (\"DocEntry\", \"Version\", \"CardCode\", \"CardName\", \"DestStorLocCode\", \"DueDate\", \"ShipToAddress\", \"UserSign\", \"CreateDate\", \"CreateTime\") " +
                            "VALUES (@1, 1, @2, 'Picking customer', @3, CURRENT_DATE, 'Main 1', 1, CURRENT_DATE, 0)", proposals[i], code, code + "D");
                        ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PLPL\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"BaseType\", \"BaseEntry\", \"BaseLine\", \"ItemCode\", \"Dscription\", \"OpenQty\", \"Quantity\", \"Uom\", \"QuantityPerUom\", \"QualityStatusCode\", \"PickListQuantity\", \"InvLockLevel\") " +
                            "SELECT COALESCE(MAX(\"InternalKey\"), 0) + 1, @1, 0, 1, '17', @2, 0, @3, 'Picking item', @4, @4, '', 1, 'RELEASED', 0, 'Q' FROM \"TORDENIA_PLPL\"", proposals[i], orderEntry, code, 2 + i);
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

        /// <summary>A product warehouse (its element and ERP warehouse 01) with one storage location of it.</summary>
        private static void AddWarehouse(SboConnection connection, string warehouse, string location)
        {
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"BusinessObjectType\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") " +
                "SELECT 'RBTLOC', 'RBTLOC', 'L', 1, CURRENT_DATE, 0, 1 FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'RBTLOC')");
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"TypeCode\", \"IsWarehouse\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES (@1, @1, 'RBTLOC', 'Y', 1, CURRENT_DATE, 0, 1)", warehouse);
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSWH\" (\"Code\", \"Name\", \"SboWhsCode\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES (@1, @1, '01', 1, CURRENT_DATE, 0, 1)", warehouse);
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"TypeCode\", \"ParentCode\", \"TordeniaWhsCode\", \"IsStorageLocation\", \"IsDestinationForPicking\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") " +
                "VALUES (@1, @1, 'RBTLOC', @2, @2, 'Y', 'Y', 1, CURRENT_DATE, 0, 1)", location, warehouse);
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSSL\" (\"Code\", \"Name\", \"Sequence\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES (@1, @1, 1, 1, CURRENT_DATE, 0, 1)", location);
        }

        /// <summary>The robot's pick-list and wave steps (its parameters PLR-CPL and PLR-CW), as the parameter screen stores them.</summary>
        private static void SwitchOn(SboConnection connection, bool on)
        {
            ToolJob.Run(connection, "DELETE FROM \"TORDENIA_PAVA\" WHERE \"PropertyCode\" = 'PLRBT' AND \"GeneralParameterCode\" IN ('PLR-CPL', 'PLR-CW')");
            if (on)
            {
                foreach (string parameter in new[] { "PLR-CPL", "PLR-CW" })
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PAVA\" (\"InternalKey\", \"CreateDateTime\", \"Version\", \"ParameterCode\", \"PropertyCode\", \"ParameterValue\", \"GeneralParameterCode\", \"ParameterSet\", \"UserSign\") " +
                        "SELECT COALESCE(MAX(\"InternalKey\"), 0) + 1, CURRENT_TIMESTAMP, 1, @1, 'PLRBT', 'True', @2, 'DEFAULT', 1 FROM \"TORDENIA_PAVA\"", "PLRBTCTR." + parameter, parameter);
            }
        }
    }
}
