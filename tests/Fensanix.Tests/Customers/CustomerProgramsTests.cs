using System;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.SELNERIO.Extensions.Interfacing;
using Fensanix.Tests.CustomerJobs;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// Customer jobs that read the scripts their set-up embeds, on the test company: the scripts are put in place
    /// as the set-up does; the programs whose given connection string names a SQL Server run with that string
    /// pointed at the test company, as the product's updater runs a script program (its CONNECTION_STRING set).
    /// </summary>
    public class CustomerProgramsTests
    {
        static readonly int s_key = new Random().Next(1000000, int.MaxValue / 2);

        static void Exec(SboConnection connection, params string[] statements)
        {
            foreach (string statement in statements)
                IxneTorTests.RunQuery(connection, statement);
        }

        static string Value(SboConnection connection, string sql)
        {
            return Convert.ToString(IxneTorTests.RunQuery(connection, sql).Fields.Item(0).Value);
        }

        static void RunProgram(string assemblyName, string typeName)
        {
            Type program = Assembly.Load(assemblyName).GetType(typeName, true);
            program.GetField("CONNECTION_STRING", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, ToolJob.ConnectionString);
            program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
        }

        [Fact]
        public void SelnerioTransOFlex_ExportsADeliveryToItsShipToAddress()
        {
            using (var connection = IxneTorTests.OpenCompany())
            {
                Assembly selnerio = typeof(SboSalesDeliveryInterfaceSELNERIO).Assembly;
                // the purchase price table, once per company, and the user fields the view reads, as the set-up adds them
                if (Value(connection, "SELECT COUNT(*) FROM \"SYS\".\"TABLES\" WHERE \"SCHEMA_NAME\" = CURRENT_SCHEMA AND \"TABLE_NAME\" = 'TORDENIA_SELNERIO_PUPR'") == "0")
                    SboRecordsetHelper.RunSqlScript(Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(typeof(CustomerProgramsTests)),
                        ResourceHelper.ReadResourceContentAsString(selnerio, "Fensanix.Sbo.Logex.SELNERIO.Scripts.Tables.TORDENIA_SELNERIO_PUPR.sql"), connection);
                Assert.Equal("0", Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_SELNERIO_PUPR\" WHERE \"InternalKey\" < 0"));
                var fields = new Fensanix.Foundation.Data.Sbo.Providers.SboUserFieldMDProvider(connection);
                foreach (string field in new[] { "U_TORDENIA_SELNERIO_NCOL", "U_TORDENIA_SELNERIO_NHPA", "U_TORDENIA_SELNERIO_NPAL" })
                    if (Value(connection, "SELECT COUNT(*) FROM \"CUFD\" WHERE \"TableID\" = 'ODLN' AND \"AliasID\" = '" + field.Substring(2) + "'") == "0")
                        fields.AddUpdateUserfield("ODLN", new Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinitionAttribute(field, field, Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Numeric, 11, Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None));
                CustomerScriptsTests.CreateViews(connection, selnerio, "Fensanix.Sbo.Logex.SELNERIO.Scripts.Views.", "TORDENIA_SELNERIO_TRANS_O_FLEX");

                string card = "S" + s_key;
                Exec(connection,
                    "INSERT INTO \"CRD1\" (\"CardCode\", \"Address\", \"AdresType\", \"Address2\", \"Street\", \"StreetNo\", \"ZipCode\", \"City\", \"Country\") VALUES ('" + card + "', 'DEPOT', 'S', 'Dock 3', 'Hafenstrasse', '12', '20457', 'Hamburg', 'DE')",
                    "INSERT INTO \"ODLN\" (\"DocEntry\", \"DocNum\", \"CANCELED\", \"CardCode\", \"CardName\", \"ShipToCode\", \"NumAtCard\", \"DocDate\", \"Comments\", \"U_TORDENIA_SELNERIO_NCOL\", \"U_TORDENIA_SELNERIO_NPAL\") " +
                    "VALUES (" + s_key + ", " + s_key + ", 'N', '" + card + "', '" + card + "', 'DEPOT', 'PO-9', '2031-03-04', 'Ring first', 2, 1)",
                    "INSERT INTO \"DLN1\" (\"DocEntry\", \"LineNum\", \"ItemCode\", \"Quantity\", \"Weight1\") VALUES (" + s_key + ", 0, 'A00001', 3, 12.6)");

                string file = null;
                Assert.True(new SboSalesDeliveryInterfaceSELNERIO().ExportAll(new DateTime(2031, 3, 4), connection, (name, bytes, path) => file = Encoding.UTF8.GetString(bytes)));
                string record = Array.Find(file.Split(new[] { "\r\n" }, StringSplitOptions.None), r => r.Contains(card));
                Assert.StartsWith("84020" + s_key.ToString().Substring(0, 8) + "PF" + card.PadRight(40) + "Dock 3".PadRight(40) + "Hafenstrasse 12".PadRight(40) + "20457 " + "Hamburg".PadRight(25) + "DE" + "  2" + "  1" + "   13", record);
                Assert.EndsWith("PO-9", record);
            }
        }

        [Fact]
        public void Part047ClosePickLists_ClosesThePickListOfAClosedSalesOrderAndLeavesAnOpenOnesPickList()
        {
            using (var connection = IxneTorTests.OpenCompany())
            {
                CustomerScriptsTests.CreateViews(connection, typeof(Fensanix.Sbo.Logex.Galdebex.SboCommands).Assembly, "Fensanix.Sbo.Logex.Galdebex.Scripts.Views.",
                    "TORDENIA_P8_PICK_LISTS_TO_CLOSE", "TORDENIA_P8_WHS_TRANSFER_REQUESTS_TO_CLOSE");
                int closedOrder = s_key + 10, openOrder = s_key + 11;
                string item = Views.ViewsCompany.AddItem(connection, "P8");
                foreach (var order in new[] { Tuple.Create(closedOrder, "C"), Tuple.Create(openOrder, "O") })
                    Exec(connection,
                        "INSERT INTO \"ORDR\" (\"DocEntry\", \"DocNum\", \"ObjType\", \"DocStatus\", \"CardCode\") VALUES (" + order.Item1 + ", " + order.Item1 + ", '17', '" + order.Item2 + "', 'C20000')",
                        "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"DocStatus\", \"PickListStatus\", \"CardCode\") VALUES (" + order.Item1 + ", 1, CURRENT_DATE, 'O', 'N', 'C20000')",
                        "INSERT INTO \"TORDENIA_PLLI\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"BaseType\", \"BaseEntry\", \"BaseLine\", \"LineStatus\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"QtyPicked\", \"Uom\", \"QuantityPerUom\") " +
                        "VALUES (" + order.Item1 + ", " + order.Item1 + ", 0, 1, '17', " + order.Item1 + ", 0, 'O', '" + item + "', 2, 2, 0, 'pc', 1)");

                RunProgram("AddUpdateData.Part047", "AddUpdateData.Program");

                Assert.Equal("C", Value(connection, "SELECT \"DocStatus\" FROM \"TORDENIA_PLHE\" WHERE \"DocEntry\" = " + closedOrder));
                Assert.Equal("O", Value(connection, "SELECT \"DocStatus\" FROM \"TORDENIA_PLHE\" WHERE \"DocEntry\" = " + openOrder));
            }
        }

        [Fact]
        public void MelroLorCreatingSalesDeliveries_DeliversThePickedLineOfASalesOrder()
        {
            using (var connection = IxneTorTests.OpenCompany())
            {
                CustomerScriptsTests.CreateViews(connection, typeof(Fensanix.Sbo.Logex.MelroLor.SboCommands).Assembly, "Fensanix.Sbo.Logex.MelroLor.Scripts.Views.",
                    "TORDENIA_WHD_CREATING_SALES_DELIVERY", "TORDENIA_WHD_CREATING_SALES_DELIVERY_DATA");
                int order = s_key + 20;
                string item = Views.ViewsCompany.AddItem(connection, "WHD");
                string whs = "W" + order, location = whs + "L";
                Views.ViewsCompany.AddLocations(connection, whs, "WHDL", location);
                Exec(connection,
                    "INSERT INTO \"ORDR\" (\"DocEntry\", \"DocNum\", \"ObjType\", \"DocStatus\", \"CardCode\", \"CardName\", \"NumAtCard\", \"DocDueDate\") VALUES (" + order + ", " + order + ", '17', 'O', 'C20000', 'Customer One', 'PO-W', '2031-03-05')",
                    "INSERT INTO \"RDR1\" (\"DocEntry\", \"LineNum\", \"ObjType\", \"ItemCode\", \"Dscription\", \"Quantity\", \"OpenQty\", \"Price\", \"WhsCode\", \"LineStatus\", \"NumPerMsr\") VALUES (" + order + ", 0, '17', '" + item + "', 'Picked item', 5, 5, 8, '01', 'O', 1)",
                    "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"DocStatus\", \"PickListStatus\", \"CardCode\") VALUES (" + order + ", 1, CURRENT_DATE, 'O', 'P', 'C20000')",
                    "INSERT INTO \"TORDENIA_PLLI\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"BaseType\", \"BaseEntry\", \"BaseLine\", \"LineStatus\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"QtyPicked\", \"Uom\", \"QuantityPerUom\", \"StorLocCode\", \"QualityStatusCode\") " +
                    "VALUES (" + order + ", " + order + ", 0, 1, '17', " + order + ", 0, 'O', '" + item + "', 5, 0, 3, 'pc', 1, '" + location + "', 'RELEASED')",
                    "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") VALUES (" + order + ", '" + item + "', '" + location + "', 3, 'RELEASED', 'pc')");

                RunProgram("TordeniaCreatingSalesDeliveriesWHD.Part059", "TordeniaCreatingSalesDeliveriesWHD.Program");
                // a second run finds the picked quantity delivered
                RunProgram("TordeniaCreatingSalesDeliveriesWHD.Part059", "TordeniaCreatingSalesDeliveriesWHD.Program");

                var rs = IxneTorTests.RunQuery(connection, "SELECT H.\"CardCode\", H.\"NumAtCard\", L.\"Quantity\", L.\"PriceBefDi\" FROM \"DLN1\" L INNER JOIN \"ODLN\" H ON H.\"DocEntry\" = L.\"DocEntry\" WHERE L.\"BaseType\" = 17 AND L.\"BaseEntry\" = " + order);
                Assert.False(rs.EoF);
                Assert.Equal("C20000", Convert.ToString(rs.Fields.Item(0).Value));
                Assert.Equal("PO-W", Convert.ToString(rs.Fields.Item(1).Value));
                Assert.Equal(3.0, Convert.ToDouble(rs.Fields.Item(2).Value));
                Assert.Equal(8.0, Convert.ToDouble(rs.Fields.Item(3).Value));
                rs.MoveNext();
                Assert.True(rs.EoF);
            }
        }
    }
}
