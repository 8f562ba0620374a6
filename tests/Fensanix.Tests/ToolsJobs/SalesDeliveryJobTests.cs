using System;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Tools.SalesDeliveryTool;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The sales-delivery tool from its start: an open sales shipping of the product (picked stock of a sales
    /// order line on a storage location) becomes the ERP delivery of that line.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class SalesDeliveryJobTests
    {
        [Fact]
        public void OpenSalesShipping_BecomesTheDeliveryOfItsOrderLine()
        {
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                string code = "SDT" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                int order, shipping;
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    partner.CardCode = code;
                    partner.CardName = "Delivered customer";
                    Assert.Equal(0, partner.Add());
                    // A storage location of a product warehouse, and the shipping of the order line's picked stock from it,
                    // as the pick list's closing leaves it, with the picked stock there on its logistic unit.
                    string erp = RobotTasksJobTests.AddWarehouse(connection, code, code + "L");
                    var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    item.ItemCode = code;
                    item.ItemName = "Delivered item";
                    Assert.Equal(0, item.Add());
                    // The picked 5 in stock on the location first, which the delivery takes.
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                        "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, 5, 'RELEASED', '' FROM DUMMY", code, code + "L");
                    var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                    document.CardCode = code;
                    document.DocDueDate = DateTime.Today;
                    document.Lines.ItemCode = code;
                    document.Lines.Quantity = 5;
                    document.Lines.Price = 2;
                    document.Lines.WarehouseCode = erp;
                    Assert.Equal(0, document.Add());
                    order = int.Parse(connection.Company.GetNewObjectKey());

                    AddCompanyElement(connection, company);
                    shipping = Convert.ToInt32(ToolJob.Query(connection, "SELECT \"TORDENIA_SSHH_S\".NEXTVAL FROM DUMMY").Fields.Item(0).Value);
                    int luid = Convert.ToInt32(ToolJob.Query(connection, "SELECT \"TORDENIA_LUID_S\".NEXTVAL FROM DUMMY").Fields.Item(0).Value);
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_LUID\" (\"InternalKey\", \"CreateDate\", \"CreateTime\", \"Version\", \"SSCC\") VALUES (@1, CURRENT_DATE, 0, 1, @2)", luid, code);
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_SSHH\" (\"DocEntry\", \"CreateDateTime\", \"Version\", \"CardCode\") VALUES (@1, CURRENT_TIMESTAMP, 1, @2)", shipping, code);
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_SSHL\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"BaseType\", \"BaseEntry\", \"BaseLine\", \"ItemCode\", \"Dscription\", " +
                        "\"StorLocCode\", \"LogUnitIdentKey\", \"QualityStatusCode\", \"Quantity\", \"OpenQty\", \"Uom\", \"QuantityPerUom\", \"Price\") " +
                        "SELECT \"TORDENIA_SSHL_S\".NEXTVAL, @1, 0, 1, '17', @2, 0, @3, 'Delivered item', @4, @5, 'RELEASED', 5, 5, '', 1, 2 FROM DUMMY", shipping, order, code, code + "L", luid);
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"LogUnitIdentKey\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                        "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, @3, 5, 'RELEASED', '' FROM DUMMY", code, code + "L", luid);
                }

                // -p sets the delivery controller's properties by name, in their own type; -d (or its default) gives the days.
                string output = job.Run(typeof(SalesDeliveryToolCommandLineSettings).Assembly, company, null, "-d:1", "-p:NumberOfDays=3");

                Assert.DoesNotContain("Exception", output);
                Assert.Contains("Executing AddSboSalesDeliveryFromTordeniaSalesShipping(" + shipping + ")", output);
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    var rs = ToolJob.Query(connection, "SELECT L.\"Quantity\", L.\"BaseEntry\", L.\"BaseLine\" FROM \"ODLN\" H INNER JOIN \"DLN1\" L ON L.\"DocEntry\" = H.\"DocEntry\" WHERE H.\"CardCode\" = '" + code + "'");
                    Assert.Equal(1, rs.RecordCount);
                    Assert.Equal(5.0, Convert.ToDouble(rs.Fields.Item("Quantity").Value));
                    Assert.Equal(order, Convert.ToInt32(rs.Fields.Item("BaseEntry").Value));
                    Assert.Equal("C", Convert.ToString(ToolJob.Query(connection, "SELECT \"DocStatus\" FROM \"TORDENIA_SSHH\" WHERE \"DocEntry\" = " + shipping).Fields.Item(0).Value));
                }
            }
        }
            /// <summary>The company's element of the organisation structure, which deliveries read their settings from, where it is missing.</summary>
        internal static void AddCompanyElement(SboConnection connection, string company)
        {
            if (Convert.ToInt32(ToolJob.Query(connection, "SELECT COUNT(*) FROM \"TORDENIA_OSCO\"").Fields.Item(0).Value) == 0)
            {
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"BusinessObjectType\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") " +
                    "SELECT 'COMPANY', 'Company', @1, 1, CURRENT_DATE, 0, 1 FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'COMPANY')",
                    typeof(TordeniaOseCompany) + ", " + typeof(TordeniaOseCompany).Assembly.GetName().Name);
                using (var scope = new TransactionScope())
                {
                    connection.EnlistTransaction(Transaction.Current);
                    var companies = new TordeniaOseCompanyProvider(connection);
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
