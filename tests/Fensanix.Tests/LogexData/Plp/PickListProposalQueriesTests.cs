using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.LogexData.Plp
{
    // Needs src/Fensanix.Sbo.Logex.Data/SboCommands.LockedStockForOrders.cs (with src/Fensanix.Sbo.Logex.Data/SearchParams/SearchParams.cs and
    // src/Fensanix.Sbo.Logex.Data/BusinessObjects/Convertors/TordeniaFreeStockOrderByConvertor.cs).
    public class PickListProposalQueriesTests
    {
        private static DbTool Hana() => new HanaTool(null, CultureInfo.InvariantCulture);

        private static DbQueryBuilder Internal(string name, params object[] args)
        {
            MethodInfo method = typeof(SboCommands).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return (DbQueryBuilder)method.Invoke(null, args);
        }

        [Fact]
        public void LockedStockTakesTheLineLocksFirstAndCustomerReservationsOnlyForACustomer()
        {
            DbQueryBuilder fifo = Internal("GetQueryGetLockedStockForOrderCustomer", "I1", "C1", "W1", "17", 5, 2, false, "FIFO", Hana());
            string text = fifo.ToString();
            Assert.Contains("\"TORDENIA_INLD\".\"BaseEntry\" IS NULL  )", text);
            Assert.Equal(new object[] { "I1", "W1", "17", 5, 2, "C1" }, fifo.ParameterValues.Select(p => p.Value).ToArray());
            // The line's own locks first, then the oldest lock: FIFO leaves the best-before date out.
            Assert.EndsWith("ORDER BY  CASE  WHEN \"TORDENIA_INLD\".\"BaseEntry\" IS NULL  THEN 1 ELSE 0 END , \"TORDENIA_INLD\".\"InternalKey\"", text);

            DbQueryBuilder fefo = Internal("GetQueryGetLockedStockForOrderCustomer", "I1", null, "W1", "17", 5, 2, false, "FEFO_PickLocation", Hana());
            Assert.DoesNotContain("\"CardCode\"", fefo.ToString());
            Assert.Contains("\"TORDENIA_ITRI\".\"BestBeforeDate\", \"TORDENIA_INLD\".\"InternalKey\"", fefo.ToString());
        }

        [Fact]
        public void BatchOfADocumentLineLeavesOutBatchesNoLongerAllocated()
        {
            DbQueryBuilder query = Internal("GetQueryGetBatchnumberForPicklistProposalNoMultipleBatchNumbers", "17", 5, 2, Hana());
            Assert.Contains("HAVING SUM( \"ITL1\".\"AllocQty\" ) > 0", query.ToString());
            Assert.Equal(new object[] { "17", 5, 2 }, query.ParameterValues.Select(p => p.Value).ToArray());
        }

        [Fact]
        public void ChosenLinesOfOnlyOneOfAnOrderAndAReserveInvoiceGiveThatDocumentsChosenLinesOnly()
        {
            // An order of two lines and a reserve invoice of one, proposed together: first only the order's second
            // line is chosen, then only the invoice's line, so the order's lines are left out.
            string code = "PLQ" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = code;
                partner.CardName = "Customer";
                Assert.Equal(0, partner.Add());
                var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = code;
                item.ItemName = "Item";
                Assert.Equal(0, item.Add());
                int order = AddDocument(connection, SAPbobsCOM.BoObjectTypes.oOrders, code, 3, 4);
                int invoice = AddDocument(connection, SAPbobsCOM.BoObjectTypes.oInvoices, code, 5);

                foreach (var chosen in new[] { new DocumentLineRef("17", order, 1), new DocumentLineRef("13", invoice, 0) })
                {
                    DbQueryBuilder query = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(
                        new Collection<DocumentRef> { new DocumentRef("17", order), new DocumentRef("13", invoice) },
                        new List<DocumentLineRef> { chosen }, BaseDocumentOrderBy.DocEntry, null, false, false, false, connection.DbTool);
                    var orderLines = new List<int>();
                    for (var rs = ToolJob.Query(connection, query.ToString()); !rs.EoF; rs.MoveNext())
                    {
                        if (Convert.ToString(rs.Fields.Item("ObjType").Value) == "17")
                            orderLines.Add(Convert.ToInt32(rs.Fields.Item("LineNum").Value));
                        else
                            Assert.Equal(chosen.DocType + ":" + chosen.LineNum, "13:" + Convert.ToInt32(rs.Fields.Item("LineNum").Value));
                    }
                    Assert.Equal(chosen.DocType == "17" ? new[] { 1 } : new int[0], orderLines);
                }
            }
        }

        /// <summary>A document of the type for the customer and item (code), one line of each quantity.</summary>
        private static int AddDocument(SboConnection connection, SAPbobsCOM.BoObjectTypes type, string code, params double[] quantities)
        {
            var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(type);
            document.CardCode = code;
            document.DocDueDate = DateTime.Today;
            if (type == SAPbobsCOM.BoObjectTypes.oInvoices)
                document.ReserveInvoice = SAPbobsCOM.BoYesNoEnum.tYES;
            for (int i = 0; i < quantities.Length; i++)
            {
                if (i > 0)
                    document.Lines.Add();
                document.Lines.ItemCode = code;
                document.Lines.Quantity = quantities[i];
                document.Lines.Price = 2;
            }
            Assert.Equal(0, document.Add());
            return int.Parse(connection.Company.GetNewObjectKey());
        }
    }
}
