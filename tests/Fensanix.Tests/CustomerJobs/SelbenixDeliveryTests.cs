using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Selbenix.Generators.CreateSAPDeliveryFromTORDENIADeliveryController;
using Xunit;
using RunQuery = Fensanix.Tests.Customers.IxneTorTests;

namespace Fensanix.Tests.CustomerJobs
{
    /// <summary>
    /// Selbenix's delivery creation through its open-shipping view, which its set-up embeds, on the test
    /// company. The carrier's table "@EVBERA_SHIPPING" and the delivery's freight field are made as the
    /// carrier's own set-up makes them (user table and fields).
    /// </summary>
    public class SelbenixDeliveryTests
    {
        internal static void AddUserFields(SboConnection connection, string table, params Tuple<string, SAPbobsCOM.BoFieldTypes, int>[] fields)
        {
            foreach (var f in fields)
            {
                var field = (SAPbobsCOM.UserFieldsMD)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);
                field.TableName = table;
                field.Name = f.Item1;
                field.Description = f.Item1;
                field.Type = f.Item2;
                field.EditSize = f.Item3;
                field.Add();   // a second run finds it there
            }
        }

        static string Value(SboConnection connection, string sql)
        {
            return Convert.ToString(RunQuery.RunQuery(connection, sql).Fields.Item(0).Value);
        }

        [Fact]
        public void DeliveryController_MakesTheDeliveryOfAnOpenShippingAndMarksItsCarrierRecordDone()
        {
            using (var connection = RunQuery.OpenCompany())
            {
                var table = (SAPbobsCOM.UserTablesMD)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserTables);
                table.TableName = "EVBERA_SHIPPING";
                table.TableDescription = "Carrier shipping";
                table.TableType = SAPbobsCOM.BoUTBTableType.bott_NoObject;
                table.Add();
                var alpha = SAPbobsCOM.BoFieldTypes.db_Alpha;
                var number = SAPbobsCOM.BoFieldTypes.db_Numeric;
                var amount = SAPbobsCOM.BoFieldTypes.db_Float;
                AddUserFields(connection, "@EVBERA_SHIPPING", Tuple.Create("EVBERA_SSCC", alpha, 20), Tuple.Create("EVBERA_ORDER", alpha, 20), Tuple.Create("EVBERA_TRACK", alpha, 50),
                    Tuple.Create("EVBERA_CARRIER", alpha, 50), Tuple.Create("EVBERA_CLASS", alpha, 50), Tuple.Create("EVBERA_FREIGHT", amount, 0), Tuple.Create("EVBERA_WEIGHT", amount, 0),
                    Tuple.Create("EVBERA_DIM", alpha, 50), Tuple.Create("EVBERA_SHIPACCT", alpha, 50), Tuple.Create("EVBERA_PROCESS", alpha, 1), Tuple.Create("EVBERA_DN", number, 11),
                    Tuple.Create("EVBERA_PROCESSATTEMPT", number, 11), Tuple.Create("EVBERA_DNFAILURE", alpha, 254));
                AddUserFields(connection, "ODLN", Tuple.Create("EVBERA_FREIGHT", amount, 0));
                CustomerScriptsTests.CreateViews(connection, typeof(SelbenixCreateSAPDeliveryFromTORDENIADeliveryController).Assembly, "Fensanix.Sbo.Logex.Selbenix.Scripts.Views.",
                    "TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING");

                // the product's company record, which the delivery reads; taken away again below
                bool companyAdded = Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_OSCO\"") == "0";
                bool typeAdded = Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'COMPANY'") == "0";
                if (companyAdded)
                {
                    Views.ViewsCompany.Exec(connection, "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"BusinessObjectType\") SELECT 'COMPANY', 'Company', 1, CURRENT_DATE, 0, 1, '" +
                        typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseCompany) + ", Fensanix.Sbo.Logex.Data' FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'COMPANY')",
                        "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"TypeCode\") VALUES ('SELBENIX', 'Selbenix', 1, CURRENT_DATE, 0, 1, 'COMPANY')");
                    RunQuery.RunQuery(connection, "INSERT INTO \"TORDENIA_OSCO\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"LanguageCode\") VALUES ('SELBENIX', 'Selbenix', 1, CURRENT_DATE, 0, 1, 3)");
                }
                try
                {
                    string item = Views.ViewsCompany.AddItem(connection, "SB");
                    string whs = "W" + new Random().Next(1000000, 9999999);
                    Views.ViewsCompany.AddLocations(connection, whs, "SBL", whs + "L");
                    // on a warehouse of its own: an order line of another test on 01 then finds one product warehouse
                    Views.ViewsCompany.Exec(connection, "INSERT INTO \"OWHS\" (\"WhsCode\", \"WhsName\") VALUES ('" + whs + "', '" + whs + "')",
                        "UPDATE \"TORDENIA_OSWH\" SET \"SboWhsCode\" = '" + whs + "' WHERE \"Code\" = '" + whs + "'");
                    int key = new Random().Next(1000000, int.MaxValue);
                    string sscc = "3" + key.ToString().PadLeft(17, '0');
                    RunQuery.RunQuery(connection, "INSERT INTO \"TORDENIA_LUID\" (\"InternalKey\", \"CreateDate\", \"CreateTime\", \"Version\", \"SSCC\") VALUES (" + key + ", CURRENT_DATE, 0, 1, '" + sscc + "')");
                    RunQuery.RunQuery(connection, "INSERT INTO \"TORDENIA_SSHH\" (\"DocEntry\", \"Version\", \"DocStatus\", \"CardCode\", \"CreateDateTime\") VALUES (" + key + ", 1, 'O', 'C20000', CURRENT_TIMESTAMP)");
                    RunQuery.RunQuery(connection, "INSERT INTO \"TORDENIA_SSHL\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"LineStatus\", \"BaseType\", \"ItemCode\", \"Dscription\", \"StorLocCode\", \"QualityStatusCode\", \"LogUnitIdentKey\", \"Quantity\", \"OpenQty\", \"Uom\", \"QuantityPerUom\", \"Price\") " +
                        "VALUES (" + key + ", " + key + ", 0, 1, 'O', -1, '" + item + "', 'Shipped item', '" + whs + "L', 'RELEASED', " + key + ", 4, 4, 'Box', 6, 12)");
                    // the shipped boxes' 24 pieces in stock on their logistic unit there, which the delivery takes
                    RunQuery.RunQuery(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"LogUnitIdentKey\", \"Quantity\", \"SSCC\", \"QualityStatusCode\", \"Uom\") " +
                        "VALUES (" + key + ", '" + item + "', '" + whs + "L', " + key + ", 24, '" + sscc + "', 'RELEASED', 'pc')");
                    string code = "S" + key;
                    RunQuery.RunQuery(connection, "INSERT INTO \"@EVBERA_SHIPPING\" (\"Code\", \"Name\", \"U_EVBERA_SSCC\", \"U_EVBERA_TRACK\", \"U_EVBERA_CARRIER\", \"U_EVBERA_FREIGHT\", \"U_EVBERA_WEIGHT\", \"U_EVBERA_PROCESS\", \"U_EVBERA_PROCESSATTEMPT\") " +
                        "VALUES ('" + code + "', '" + code + "', '" + sscc + "', 'TRK" + key + "', 'UPS', 7.5, 12, 'N', 0)");

                    // joined as the sales-delivery tool joins the controller its property names
                    var controller = (ICreateSAPDeliveryFromTORDENIADeliveryController)Activator.CreateInstance(typeof(SelbenixCreateSAPDeliveryFromTORDENIADeliveryController));
                    controller.Connection = connection;
                    controller.MakeSalesDelivery();

                    string delivery = Value(connection, "SELECT \"DocEntry\" FROM \"ODLN\" WHERE \"U_TORDENIA_PSSD\" = " + key);
                    Assert.NotEqual("0", delivery);   // no row reads as 0
                    Assert.Equal("7.5", Value(connection, "SELECT \"U_EVBERA_FREIGHT\" FROM \"ODLN\" WHERE \"DocEntry\" = " + delivery));
                    Assert.Equal("Y", Value(connection, "SELECT \"U_EVBERA_PROCESS\" FROM \"@EVBERA_SHIPPING\" WHERE \"Code\" = '" + code + "'"));
                    Assert.Equal(Value(connection, "SELECT \"DocNum\" FROM \"ODLN\" WHERE \"DocEntry\" = " + delivery),
                        Value(connection, "SELECT \"U_EVBERA_DN\" FROM \"@EVBERA_SHIPPING\" WHERE \"Code\" = '" + code + "'"));
                    Assert.Equal("C", Value(connection, "SELECT \"DocStatus\" FROM \"TORDENIA_SSHH\" WHERE \"DocEntry\" = " + key));
                    Assert.Equal("0", Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING\" WHERE \"DocEntry\" = " + key));
                }
                finally
                {
                    if (companyAdded)
                        Views.ViewsCompany.Exec(connection, "DELETE FROM \"TORDENIA_OSCO\" WHERE \"Code\" = 'SELBENIX'", "DELETE FROM \"TORDENIA_OSEL\" WHERE \"Code\" = 'SELBENIX'");
                    if (companyAdded && typeAdded)
                        Views.ViewsCompany.Exec(connection, "DELETE FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'COMPANY'");
                    TordeniaOseCompanyProvider.ClearCache();
                }
            }
        }
    }
}
