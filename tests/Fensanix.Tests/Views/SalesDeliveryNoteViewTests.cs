/*
 * Builds by hand, on the up-to-date company, a fully picked pick list for a one-line sales order.
 * A customer, item and order are added through the DI API and a warehouse through a helper.
 * Through SQL come a unit of measure, a logistic unit, the pick list header and line, a closed
 * move, a stock row, and the link between the pick list line and the move line. The sales delivery
 * note provider then runs on that pick list inside a transaction scope. The result must be one
 * delivery of 5 based on the order, and the link row must now point to it. Next supplies the keys.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Views
{
    /// <summary>
    /// TORDENIA_ADD_SALES_DELIVERY_NOTE through the sales delivery note provider, as a pick list's shipping
    /// runs it, on the up-to-date company of the tools' tests (ToolJob.UpToDateCompany).
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class SalesDeliveryNoteViewTests
    {
        [Fact]
        public void PickedStockOfAPickList_BecomesTheDeliveryOfItsOrderLine()
        {
            string company = ToolJob.UpToDateCompany;
            // "ASD" plus the first 8 hex digits of a new GUID, upper-cased, such as ASD3F9A0C1B.
            // It names the customer, item and logistic unit, and with "D" added the location, so
            // each run adds new ones to the same company.
            string code = "ASD" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            // The shared connection manager is pointed at the connection string of the same
            // company the DI connection opens next.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(company));
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = code;
                partner.CardName = "Picked customer";
                Assert.Equal(0, partner.Add());
                // A dock of a product warehouse; the pick list of the order line, picked onto a logistic unit there by
                // a move, and the link of the line to what was picked.
                SalesDeliveryJobTests.AddCompanyElement(connection, company);
                // The returned code is the ERP warehouse of the order line; code + "D" is the
                // location the pick list, move, stock and link rows all use.
                string erp = RobotTasksJobTests.AddWarehouse(connection, code, code + "D");
                var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = code;
                item.ItemName = "Picked item";
                Assert.Equal(0, item.Add());
                var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                document.CardCode = code;
                document.DocDueDate = DateTime.Today;
                document.Lines.ItemCode = code;
                document.Lines.Quantity = 5;
                document.Lines.Price = 2;
                document.Lines.WarehouseCode = erp;
                Assert.Equal(0, document.Add());
                // GetNewObjectKey gives the order just added, the base the pick list line refers
                // to.
                int order = int.Parse(connection.Company.GetNewObjectKey());

                // Adds unit ASDPC only when it is missing, keyed one above the highest entry: 0 +
                // 1 = 1 on an empty table, 8 when the highest is 7. Reruns on the same company
                // reuse it, and the pick list line names it as its unit.
                ToolJob.Run(connection, "INSERT INTO \"OUOM\" (\"UomEntry\", \"UomCode\", \"UomName\") SELECT \"E\", 'ASDPC', 'Piece' FROM (SELECT COALESCE(MAX(\"UomEntry\"), 0) + 1 AS \"E\" FROM \"OUOM\") N " +
                    "WHERE NOT EXISTS (SELECT 1 FROM \"OUOM\" WHERE \"UomCode\" = 'ASDPC')");
                // The header and logistic unit keys are drawn first because the lines and link
                // below refer to them.
                int pickList = Next(connection, "TORDENIA_PLHE"), move = Next(connection, "TORDENIA_MVHE"), luid = Next(connection, "TORDENIA_LUID");
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_LUID\" (\"InternalKey\", \"CreateDate\", \"CreateTime\", \"Version\", \"SSCC\") VALUES (@1, CURRENT_DATE, 0, 1, @2)", luid, code);
                // The pick list header for the customer, with the location as destination.
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"CardCode\", \"DestStorLocCode\", \"PickListStatus\") VALUES (@1, 1, CURRENT_DATE, @2, @3, 'P')", pickList, code, code + "D");
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PLLI\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"BaseType\", \"BaseEntry\", \"BaseLine\", \"ItemCode\", \"Dscription\", \"Quantity\", \"OpenQty\", \"QtyPicked\", \"Uom\", \"QuantityPerUom\", \"StorLocCode\", \"LogUnitIdentKey\", \"QualityStatusCode\") " +
                    "VALUES (\"TORDENIA_PLLI_S\".NEXTVAL, @1, 0, 1, '17', @2, 0, @3, 'Picked item', 5, 0, 5, 'ASDPC', 1, @4, @5, 'RELEASED')", pickList, order, code, code + "D", luid);
                // A closed move whose single closed line put the 5 onto the logistic unit at the
                // location.
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_MVHE\" (\"DocEntry\", \"Version\", \"DocStatus\") VALUES (@1, 1, 'C')", move);
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_MVLI\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"LineStatus\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"DestStorLocCode\", \"DestLogUnitIdentKey\", \"DestQualityStatusCode\") " +
                    "VALUES (\"TORDENIA_MVLI_S\".NEXTVAL, @1, 0, 1, 'C', @2, 5, 0, @3, @4, 'RELEASED')", move, code, code + "D", luid);
                // The 5 in stock at the location on that logistic unit; selecting from DUMMY lets
                // NEXTVAL supply the key inside the insert.
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"LogUnitIdentKey\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                    "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, @3, 5, 'RELEASED', '' FROM DUMMY", code, code + "D", luid);
                // Ties pick list line (pickList, 0) to move line (move, 0) for 5; its delivery
                // line column is left unset here and read back at the end.
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_DLPL\" (\"InternalKey\", \"CreateDate\", \"CreateTime\", \"Version\", \"PickListLineDocEntry\", \"PickListLineLineNum\", \"MoveLineDocEntry\", \"MoveLineLineNum\", \"Quantity\", \"QuantityPerUom\") " +
                    "SELECT \"TORDENIA_DLPL_S\".NEXTVAL, CURRENT_DATE, 0, 1, @1, 0, @2, 0, 5, 1 FROM DUMMY", pickList, move);

                // Passed by ref so the provider can add what went wrong; the test expects it to
                // stay empty.
                var errors = new List<Exception>();
                DocumentRef[] deliveries;
                using (var scope = new TransactionScope())
                {
                    // Enlisting the connection in the ambient transaction puts the provider's work
                    // in the scope. Complete before disposal commits it; leaving the scope without
                    // Complete rolls it back.
                    connection.EnlistTransaction(Transaction.Current);
                    // Only the pick list's key and the final flag are given; the other filters are
                    // null.
                    deliveries = new TordeniaSalesDeliveryNoteProvider(connection).AddSalesDeliveryNote(null, null, new Collection<int> { pickList }, null, null, null, true, ref errors);
                    scope.Complete();
                }

                Assert.Empty(errors);
                Assert.Single(deliveries);
                // The lines of the delivery the provider returned.
                var rs = ToolJob.Query(connection, "SELECT L.\"Quantity\", L.\"BaseEntry\", L.\"WhsCode\" FROM \"DLN1\" L WHERE L.\"DocEntry\" = " + deliveries[0].DocEntry);
                // Exactly one line, holding all 5 picked, with the order as its base.
                Assert.Equal(1, rs.RecordCount);
                Assert.Equal(5.0, Convert.ToDouble(rs.Fields.Item("Quantity").Value));
                Assert.Equal(order, Convert.ToInt32(rs.Fields.Item("BaseEntry").Value));
                // The link row of the pick list line now holds the delivery's key.
                Assert.Equal(deliveries[0].DocEntry, Convert.ToInt32(ToolJob.Query(connection, "SELECT \"SalesDeliveryNoteLineDocEntry\" FROM \"TORDENIA_DLPL\" WHERE \"PickListLineDocEntry\" = " + pickList).Fields.Item(0).Value));
            }
        }

        /// <summary>The next key of the table's sequence, as the product's providers take it.</summary>
        private static int Next(SboConnection connection, string table)
        {
            // Each NEXTVAL advances the sequence, so two calls never return the same key; DUMMY
            // supplies the single row the SELECT needs.
            return Convert.ToInt32(ToolJob.Query(connection, "SELECT \"" + table + "_S\".NEXTVAL FROM DUMMY").Fields.Item(0).Value);
        }
    }
}
