/*
 * Exercises sales deliveries end to end on the up-to-date test company. Each test makes its own
 * business partner, warehouse, items, stock rows and sales orders under a random code. It then
 * drives the product's providers directly, or the robot and sales-delivery tools as separate mono
 * processes through ToolJob, and checks the resulting ERP and product tables with SQL. The robot
 * switch and any parameter value a test turns on are removed again in finally blocks, and the
 * parameter cache is cleared on both sides of each change. AddCompanyElement adds the organisation
 * structure's company element when the company has none.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Tools.Robot;
using Fensanix.Sbo.Logex.Tools.SalesDeliveryTool;
using Fensanix.Tests.AddOnForms2;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The sales-delivery tool from its start: an order of two lines, proposed and made a pick list by the robot,
    /// picked onto the warehouse's loading dock and shipped by the product's sales shipping, becomes the ERP
    /// delivery of its lines, each from the unit picked for it, at its order line's price.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class SalesDeliveryJobTests
    {
        /// <summary>
        /// Every test of the class belongs to the UpToDateCompanyInterfaces collection, so xUnit
        /// runs them one after another with the other tests of that collection, never in parallel
        /// with them.
        /// </summary>
        [Fact]
        public void PickedAndShippedOrder_BecomesTheDeliveryOfItsLines()
        {
            // One ToolJob serves the robot run and both delivery-tool runs, so they share its temp
            // folder, which Dispose removes when the using ends.
            using (var job = new ToolJob())
            {
                // The first read of UpToDateCompany in a test run starts the setup script and the
                // database updater, before any connection to that company is opened.
                string company = ToolJob.UpToDateCompany;
                // Five uppercase hex digits after SDT, e.g. SDT3FA9C, make the partner, warehouse,
                // item, bin (code+B) and dock (code+D) codes new on each run; every lookup below
                // filters on them.
                string code = "SDT" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                // These keys are carried from one connection block to the next, since each block
                // opens and closes its own connection.
                int order, pickList, shipping;
                // The product's data layer (pick list and parameter providers, transaction scopes)
                // takes its connections from this source; OpenCompany(company) does not set it.
                TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(company));
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    partner.CardCode = code;
                    partner.CardName = "Delivered customer";
                    // DI API Add returns 0 on success, so each such assertion stops the test at
                    // the first record the company refuses.
                    Assert.Equal(0, partner.Add());
                    // A warehouse with a pick bin (code B) and a loading dock (code D), two items in stock on the bin
                    // and the order of both.
                    InterfacingStockImportsTests.AddStructureWarehouse(connection, code, true);
                    var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                    document.CardCode = code;
                    document.DocDueDate = DateTime.Today;
                    // Both items go through the same steps: item 1 gets quantity 4 at 5.5, item 2
                    // quantity 3 at 7.25, the numbers the delivery checks below expect.
                    foreach (string item in new[] { code + "1", code + "2" })
                    {
                        var master = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                        master.ItemCode = item;
                        Assert.Equal(0, master.Add());
                        // Ten pieces of each item go straight into the product's inventory table
                        // on the bin, keyed from its sequence, which covers both the 4 and the 3
                        // ordered.
                        ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                            "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, 10, 'RELEASED', '' FROM DUMMY", item, code + "B");
                        // A DI API document starts with one line, which the first item fills;
                        // Lines.Add opens the next line only for the second item.
                        if (item != code + "1")
                            document.Lines.Add();
                        document.Lines.ItemCode = item;
                        document.Lines.Quantity = item == code + "1" ? 4 : 3;
                        document.Lines.Price = item == code + "1" ? 5.5 : 7.25;
                        document.Lines.WarehouseCode = code;
                    }
                    Assert.Equal(0, document.Add());
                    // GetNewObjectKey gives the key of the order just added, the BaseEntry the
                    // delivery lines must carry.
                    order = int.Parse(connection.Company.GetNewObjectKey());
                    ReserveInvoiceFormJobsTests.SsccRange(connection.Company);
                    // The robot's tasks are switched on only around the tool run; the call with
                    // false in the finally below runs even when the run's assertion fails.
                    RobotTasksJobTests.SwitchOn(connection, true);
                }
                try
                {
                    // The robot tool runs as its own mono process with -t:picklist and the code as
                    // its first argument; its output must contain Generated.
                    Assert.Contains("Generated", job.Run(typeof(RobotToolCommandLineSettings).Assembly, company, null, "-t:picklist", "-a1:" + code));
                }
                finally
                {
                    using (SboConnection connection = ToolJob.OpenCompany(company))
                        RobotTasksJobTests.SwitchOn(connection, false);
                }

                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    // Each line of the order's pick list picked onto the dock, on a unit of its own, as the handheld picks.
                    SboHelper.SboUsername = connection.SboUserName;
                    // The pick list is found by its destination, the dock code+D, which only this
                    // run's order uses.
                    pickList = Convert.ToInt32(ToolJob.Query(connection, "SELECT \"DocEntry\" FROM \"TORDENIA_PLHE\" WHERE \"DestStorLocCode\" = '" + code + "D'").Fields.Item(0).Value);
                    // Nothing done in this scope is committed unless scope.Complete is reached, so
                    // the pick list's readiness and both picks commit together or not at all.
                    using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                    using (var direct = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        var pickLists = new TordeniaPickListProvider(direct);
                        // The pick list is made ready before any of its lines is picked; the
                        // assertion stops the test if it cannot be.
                        Assert.True(pickLists.MakePicklistReadyFromDocEntry(pickList));
                        // Line IDs 0 and 1 match the order's line numbers: line+1 gives the item
                        // code (code1, code2) and 4-line the quantity (4, then 3), each line's
                        // full ordered quantity.
                        foreach (int line in new[] { 0, 1 })
                        {
                            var item = new PickingItemInfo { PickListDocEntry = pickList, PickListLineID = line, ItemCode = code + (line + 1), Quantity = 4 - line,
                                QuantityPerUom = 1, LocationCode = code + "B", QualityStatusCode = "RELEASED" };
                            // The dock code+D is the pick's destination; the remaining optional
                            // arguments are passed as null or false.
                            pickLists.PickItem(item, pickList, null, code + "D", null, false, false, null, false, null, false);
                        }
                        scope.Complete();
                    }
                    // The pick list's shipping, with the product's sales shipping switched on (SDG-UPSH); its header data
                    // name the driver and give no track number (null), which leaves the shipping's empty.
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PAVA\" (\"InternalKey\", \"CreateDateTime\", \"Version\", \"ParameterCode\", \"PropertyCode\", \"ParameterValue\", \"GeneralParameterCode\", \"ParameterSet\", \"UserSign\") " +
                        "SELECT \"TORDENIA_PAVA_S\".NEXTVAL, CURRENT_TIMESTAMP, 1, 'SDNCSOGE.SDG-UPSH', 'SALDELGE', 'True', 'SDG-UPSH', 'DEFAULT', 1 FROM DUMMY");
                    // The parameter row lives only until the finally deletes it, so a failed
                    // shipment does not leave sales shipping switched on for later tests.
                    try
                    {
                        // The parameter provider caches values by parameter code; clearing it here
                        // makes the row just inserted visible, and clearing it after the delete
                        // drops it again.
                        TordeniaParameterValueProvider.ClearPropertyParameterValuesByParameterCodeCache();
                        using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            // The DI API connection is enlisted in the scope's transaction, so the
                            // shipping's writes through it commit or roll back with the scope.
                            connection.EnlistTransaction(Transaction.Current);
                            var header = new Fensanix.Foundation.Collections.TordeniaDictionary<string, object> { { "U_TORDENIA_DRNA", "D. Driver" }, { "TrackNo", null } };
                            // Assert.Single requires exactly one document back, the shipping; its
                            // DocEntry is what the delivery tool's output and the checks below
                            // refer to.
                            DocumentRef shipped = Assert.Single(new TordeniaSalesDeliveryNoteProvider(connection).ShipAllItemsForPickList(pickList, header));
                            Assert.Equal("TORDENIA_SSHH", shipped.DocType);
                            shipping = shipped.DocEntry;
                            scope.Complete();
                        }
                    }
                    finally
                    {
                        ToolJob.Run(connection, "DELETE FROM \"TORDENIA_PAVA\" WHERE \"ParameterCode\" = 'SDNCSOGE.SDG-UPSH'");
                        TordeniaParameterValueProvider.ClearPropertyParameterValuesByParameterCodeCache();
                    }
                }

                // -p sets the delivery controller's properties by name, in their own type; -d (or its default) gives the days.
                string output = job.Run(typeof(SalesDeliveryToolCommandLineSettings).Assembly, company, null, "-d:1", "-p:NumberOfDays=3");

                // Run returns the tool's standard output followed by its standard error, so an
                // exception written to either fails the test.
                Assert.DoesNotContain("Exception", output);
                // The tool names each shipping it turns into a delivery, e.g. Executing
                // AddSboSalesDeliveryFromTordeniaSalesShipping(57) for shipping 57.
                Assert.Contains("Executing AddSboSalesDeliveryFromTordeniaSalesShipping(" + shipping + ")", output);
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    // Each line from the unit its pick list line was picked onto, which the delivery took off the dock, at its
                    // order line's price (the delivery gives none of its own).
                    var rs = ToolJob.Query(connection, "SELECT L.\"ItemCode\", L.\"Quantity\", L.\"BaseEntry\", L.\"BaseLine\", L.\"Price\", L.\"LineTotal\", H.\"DocTotal\" FROM \"ODLN\" H INNER JOIN \"DLN1\" L ON L.\"DocEntry\" = H.\"DocEntry\" " +
                        "INNER JOIN \"TORDENIA_LPLM\" K ON K.\"PickListDocEntry\" = " + pickList + " AND K.\"PickListLineNum\" = L.\"BaseLine\" " +
                        "INNER JOIN \"TORDENIA_MVLI\" M ON M.\"DocEntry\" = K.\"MoveDocEntry\" AND M.\"LineNum\" = K.\"MoveLineNum\" AND M.\"DestLogUnitIdentKey\" = CAST(L.\"U_TORDENIA_LUID\" AS INTEGER) " +
                        "WHERE H.\"CardCode\" = '" + code + "' ORDER BY L.\"LineNum\"");
                    // The joins keep a delivery line only where its BaseLine's pick list line
                    // links to a move line whose destination unit is the line's U_TORDENIA_LUID,
                    // so two rows mean both lines came from their picked units.
                    Assert.Equal(2, rs.RecordCount);
                    Assert.Equal(new object[] { code + "1", 4.0, order, 0, 5.5, 22.0, 43.75 }, new object[] { rs.Fields.Item(0).Value, Convert.ToDouble(rs.Fields.Item(1).Value), Convert.ToInt32(rs.Fields.Item(2).Value), Convert.ToInt32(rs.Fields.Item(3).Value),
                        Convert.ToDouble(rs.Fields.Item(4).Value), Convert.ToDouble(rs.Fields.Item(5).Value), Convert.ToDouble(rs.Fields.Item(6).Value) });
                    rs.MoveNext();
                    Assert.Equal(new object[] { code + "2", 3.0, order, 1, 7.25, 21.75 }, new object[] { rs.Fields.Item(0).Value, Convert.ToDouble(rs.Fields.Item(1).Value), Convert.ToInt32(rs.Fields.Item(2).Value), Convert.ToInt32(rs.Fields.Item(3).Value),
                        Convert.ToDouble(rs.Fields.Item(4).Value), Convert.ToDouble(rs.Fields.Item(5).Value) });
                    // No inventory row may remain on the dock code+D once the delivery has taken
                    // both picked units off it.
                    Assert.Equal(0, Convert.ToInt32(ToolJob.Query(connection, "SELECT COUNT(*) FROM \"TORDENIA_INVT\" WHERE \"StorLocCode\" = '" + code + "D'").Fields.Item(0).Value));
                    // After the tool has run, the shipping's DocStatus must be C, and the driver
                    // name given in its header data must still be on it.
                    Assert.Equal("C", Convert.ToString(ToolJob.Query(connection, "SELECT \"DocStatus\" FROM \"TORDENIA_SSHH\" WHERE \"DocEntry\" = " + shipping).Fields.Item(0).Value));
                    Assert.Equal("D. Driver", Convert.ToString(ToolJob.Query(connection, "SELECT \"U_TORDENIA_DRNA\" FROM \"TORDENIA_SSHH\" WHERE \"DocEntry\" = " + shipping).Fields.Item(0).Value));
                }
                // A second run without -d or -p must not process this shipping again, so it does
                // not get a second delivery.
                Assert.DoesNotContain("AddSboSalesDeliveryFromTordeniaSalesShipping(" + shipping + ")", job.Run(typeof(SalesDeliveryToolCommandLineSettings).Assembly, company, null));
            }
        }
        /// <summary>
        /// Bulk shipping through the company's delivery generator (no program of the tree starts it): an order of two
        /// lines shipped from the bin with a return date becomes one delivery, and the order takes the return date.
        /// </summary>
        [Fact]
        public void BulkShippedOrder_TakesTheReturnDate()
        {
            // No ToolJob is made here: apart from the one-time setup behind UpToDateCompany,
            // everything runs in this process through the providers.
            string company = ToolJob.UpToDateCompany;
            string code = "SDB" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
            DateTime returnDate = DateTime.Today.AddDays(14);
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(company));
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = code;
                partner.CardName = "Bulk customer";
                Assert.Equal(0, partner.Add());
                // The warehouse is made with false where the other tests pass true; only the bin
                // code+B is used below.
                InterfacingStockImportsTests.AddStructureWarehouse(connection, code, false);
                var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                document.CardCode = code;
                document.DocDueDate = DateTime.Today;
                foreach (string item in new[] { code + "1", code + "2" })
                {
                    var master = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    master.ItemCode = item;
                    Assert.Equal(0, master.Add());
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                        "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, 10, 'RELEASED', '' FROM DUMMY", item, code + "B");
                    if (item != code + "1")
                        document.Lines.Add();
                    document.Lines.ItemCode = item;
                    document.Lines.Quantity = item == code + "1" ? 4 : 3;
                    // Both lines are priced at 2; this test checks line count and return date, not
                    // amounts.
                    document.Lines.Price = 2;
                    document.Lines.WarehouseCode = code;
                }
                Assert.Equal(0, document.Add());
                int order = int.Parse(connection.Company.GetNewObjectKey());

                // The user name is set from the open connection before any provider is called, as
                // in the other tests.
                SboHelper.SboUsername = connection.SboUserName;
                // Item data for both codes is fetched in one call and then looked up by item code
                // when each ship line is built.
                var itemInfos = new TordeniaItemAllConnectionsProvider(connection).GetCachedItemInfoInDictionary(new[] { code + "1", code + "2" });
                var items = new List<BulkShipItemInfo>();
                // Each ship line points at its order line (DocEntry order, LineNr 0 or 1) with
                // quantity 4, then 3, taken from the bin code+B given as the silo/tank, with an
                // empty BatchInfo.
                foreach (int line in new[] { 0, 1 })
                {
                    items.Add(new BulkShipItemInfo { CardCode = code, DocEntry = order, LineNr = line, BaseType = SboLinkDocumentType.SalesOrder,
                        ItemInfo = itemInfos[code + (line + 1)], SboWarehouseCode = code, SiloTankCode = code + "B", Quantity = 4 - line,
                        QuantityPerUom = 1, QualityStatusCode = "RELEASED", BatchInfo = new BatchInfo() });
                }
                // The last argument is the return date and the three nulls leave the other
                // arguments unset; Assert.Single expects one delivery for both lines.
                DocumentRef delivery = Assert.Single(new TordeniaSalesDeliveryNoteProvider(connection).AddSalesDeliveryNoteForBulkShipping(null, items, null, null, returnDate));

                // Both delivery lines must be based on the order.
                Assert.Equal(2, Convert.ToInt32(ToolJob.Query(connection, "SELECT COUNT(*) FROM \"DLN1\" WHERE \"DocEntry\" = " + delivery.DocEntry + " AND \"BaseEntry\" = " + order).Fields.Item(0).Value));
                // The order's U_TORDENIA_REDA must equal the returnDate handed to the provider,
                // today plus 14 days.
                Assert.Equal(returnDate, Convert.ToDateTime(ToolJob.Query(connection, "SELECT \"U_TORDENIA_REDA\" FROM \"ORDR\" WHERE \"DocEntry\" = " + order).Fields.Item(0).Value));
            }
        }

        /// <summary>
        /// An order's pick list of a catch-weight item priced by weight and a later one made the customer's reserve
        /// invoice, shipped together in pick list order (SDG-GFOB) onto one delivery: the order line is priced by its weight.
        /// </summary>
        [Fact]
        public void OrderAndReserveInvoicePickLists_OneDelivery_OrderLinePricedByWeight()
        {
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                string code = "SDW" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                // Pick list keys are kept in the order they are made: index 0 is item 1's, index 1
                // is item 2's.
                var pickLists = new System.Collections.ObjectModel.Collection<int>();
                TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(company));
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    partner.CardCode = code;
                    partner.CardName = "Weighed customer";
                    Assert.Equal(0, partner.Add());
                    InterfacingStockImportsTests.AddStructureWarehouse(connection, code, true);
                    ReserveInvoiceFormJobsTests.SsccRange(connection.Company);
                }
                // Each item gets its own item master, stock, order of 2 at 10 and robot run, one
                // pass after the other, so item 2's pick list is made after item 1's.
                foreach (string item in new[] { code + "1", code + "2" })
                {
                    using (SboConnection connection = ToolJob.OpenCompany(company))
                    {
                        // Item 1 is weighed (0.5 kg a piece by default) and sold at 10 a piece's weight.
                        var master = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                        master.ItemCode = item;
                        // Only item 1 gets these four user fields; item 2 stays a plain item
                        // priced by the piece.
                        if (item == code + "1")
                            foreach (var field in new[] { Tuple.Create("U_TORDENIA_ICAW", (object)"Y"), Tuple.Create("U_TORDENIA_PCSA", (object)"W"), Tuple.Create("U_TORDENIA_DQUM", (object)0.5), Tuple.Create("U_TORDENIA_UOM2", (object)"kg") })
                                master.UserFields.Fields.Item(field.Item1).Value = field.Item2;
                        Assert.Equal(0, master.Add());
                        ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                            "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, 10, 'RELEASED', '' FROM DUMMY", item, code + "B");
                        var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                        document.CardCode = code;
                        document.DocDueDate = DateTime.Today;
                        document.Lines.ItemCode = item;
                        document.Lines.Quantity = 2;
                        document.Lines.Price = 10;
                        document.Lines.WarehouseCode = code;
                        Assert.Equal(0, document.Add());
                        // As in the first test, the robot is on only for this pass's run, and the
                        // finally below switches it off again.
                        RobotTasksJobTests.SwitchOn(connection, true);
                    }
                    try
                    {
                        Assert.Contains("Generated", job.Run(typeof(RobotToolCommandLineSettings).Assembly, company, null, "-t:picklist", "-a1:" + code));
                    }
                    finally
                    {
                        using (SboConnection connection = ToolJob.OpenCompany(company))
                            RobotTasksJobTests.SwitchOn(connection, false);
                    }
                    using (SboConnection connection = ToolJob.OpenCompany(company))
                    {
                        SboHelper.SboUsername = connection.SboUserName;
                        // Both orders' pick lists go to the same dock, so the one with the highest
                        // DocEntry is taken as the one made in this pass.
                        int pickList = Convert.ToInt32(ToolJob.Query(connection, "SELECT MAX(\"DocEntry\") FROM \"TORDENIA_PLHE\" WHERE \"DestStorLocCode\" = '" + code + "D'").Fields.Item(0).Value);
                        pickLists.Add(pickList);
                        using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                        using (var direct = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        {
                            var provider = new TordeniaPickListProvider(direct);
                            Assert.True(provider.MakePicklistReadyFromDocEntry(pickList));
                            // Both pieces are picked; item 1 also gets 1.2 as its second-unit
                            // quantity, the weight its delivery line is priced by, and item 2 gets
                            // none.
                            provider.PickItem(new PickingItemInfo { PickListDocEntry = pickList, PickListLineID = 0, ItemCode = item, Quantity = 2, QuantityPerUom = 1,
                                QuantityUom2 = item == code + "1" ? (double?)1.2 : null, LocationCode = code + "B", QualityStatusCode = "RELEASED" }, pickList, null, code + "D", null, false, false, null, false, null, false);
                            scope.Complete();
                        }
                    }
                }
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        connection.EnlistTransaction(Transaction.Current);
                        // Only the second pick list, item 2's, is made a reserve invoice, and
                        // exactly one invoice must come back.
                        Assert.Single(new TordeniaSalesInvoiceProvider(connection).GenerateReserveInvoices(new[] { pickLists[1] }, true));
                        scope.Complete();
                    }
                    // SDG-GFOB's value is an expression on the grouped table's
                    // PickListLineDocEntry; as in the first test, the row holds only until the
                    // finally removes it.
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PAVA\" (\"InternalKey\", \"CreateDateTime\", \"Version\", \"ParameterCode\", \"PropertyCode\", \"ParameterValue\", \"GeneralParameterCode\", \"ParameterSet\", \"UserSign\") " +
                        "SELECT \"TORDENIA_PAVA_S\".NEXTVAL, CURRENT_TIMESTAMP, 1, 'SDNCSOGE.SDG-GFOB', 'SALDELGE', '$\"GROUPED_TABLE\".\"PickListLineDocEntry\"', 'SDG-GFOB', 'DEFAULT', 1 FROM DUMMY");
                    DocumentRef delivery;
                    try
                    {
                        TordeniaParameterValueProvider.ClearPropertyParameterValuesByParameterCodeCache();
                        using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            connection.EnlistTransaction(Transaction.Current);
                            // Both pick lists are shipped in one call, and Assert.Single requires
                            // them to end on one delivery, whose DocEntry the price check reads.
                            delivery = Assert.Single(new TordeniaSalesDeliveryNoteProvider(connection).ShipAllItemsForPickList(pickLists, null, null));
                            scope.Complete();
                        }
                    }
                    finally
                    {
                        ToolJob.Run(connection, "DELETE FROM \"TORDENIA_PAVA\" WHERE \"ParameterCode\" = 'SDNCSOGE.SDG-GFOB'");
                        TordeniaParameterValueProvider.ClearPropertyParameterValuesByParameterCodeCache();
                    }
                    // 10 a piece of 0.5 kg is 20 a kg; 1.2 kg over 2 pieces gives 12 a piece.
                    Assert.Equal(12.0, Convert.ToDouble(ToolJob.Query(connection, "SELECT \"Price\" FROM \"DLN1\" WHERE \"DocEntry\" = " + delivery.DocEntry + " AND \"ItemCode\" = '" + code + "1'").Fields.Item(0).Value), 6);
                }
            }
        }

            /// <summary>The company's element of the organisation structure, which deliveries read their settings from, where it is missing.</summary>
        internal static void AddCompanyElement(SboConnection connection, string company)
        {
            // Nothing is added when TORDENIA_OSCO holds any row at all; only an empty table gets
            // this company's element.
            if (Convert.ToInt32(ToolJob.Query(connection, "SELECT COUNT(*) FROM \"TORDENIA_OSCO\"").Fields.Item(0).Value) == 0)
            {
                // The COMPANY element type is added only where it is missing; its
                // BusinessObjectType is the type's full name, a comma and its assembly's simple
                // name.
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"BusinessObjectType\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") " +
                    "SELECT 'COMPANY', 'Company', @1, 1, CURRENT_DATE, 0, 1 FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'COMPANY')",
                    typeof(TordeniaOseCompany) + ", " + typeof(TordeniaOseCompany).Assembly.GetName().Name);
                // A plain TransactionScope with the DI API connection enlisted, so the element is
                // committed only when Complete is reached.
                using (var scope = new TransactionScope())
                {
                    connection.EnlistTransaction(Transaction.Current);
                    var companies = new TordeniaOseCompanyProvider(connection);
                    // The new business object is disposed after AddBO, still inside the scope.
                    using (var element = companies.GetNewBO())
                    {
                        element.Code = company;
                        element.Name = "Delivering company";
                        element.LanguageCode = 3;
                        companies.AddBO(element);
                    }
                    scope.Complete();
                }
            }
        }
    }
}
