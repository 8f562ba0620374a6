/*
 * Runs SELNERIO's data program, table and view scripts, delivery export and exchange-rate price
 * update against the SQL Server test company, and checks what each produces. Each test builds its
 * own rows on an open connection under codes made from the shared random key, so repeated runs do
 * not collide. Tables and views are made with RunScript, which reads the embedded script from the
 * SELNERIO assembly before any provider touches them. The price update test sets up configuration,
 * suppliers, items and a rate first, then runs the tool as a separate job, then reopens the
 * connection to read the prices it wrote.
 */
using System;
using System.Reflection;
using System.Text;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.SELNERIO.Extensions.Interfacing;
using Fensanix.Sbo.Logex.SELNERIO.Providers;
using Fensanix.Sbo.Logex.SELNERIO.UpdatePricesWithExchangeRate;
using Fensanix.Tests.Customers;
using Fensanix.Tests.SqlServer;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.CustomersSelnerio
{
    /// <summary>
    /// SELNERIO's programs, written for SQL Server, on the test company served as SQL Server (SqlServerCompany): its data
    /// program, its purchase price table and carrier export view as its scripts make them, and its price update.
    /// </summary>
    public class SelnerioProgramsTests
    {
        /// <summary>
        /// Drawn from 10,000,000 to 1,073,741,822, so it always has 8 to 10 digits; the export
        /// assertion relies on at least eight of them.
        /// </summary>
        private static readonly int s_key = new Random().Next(10000000, int.MaxValue / 2);

        private static readonly Assembly s_selnerio = typeof(SboSalesDeliveryInterfaceSELNERIO).Assembly;

        /// <summary>
        /// Returns the first column of the first row as text, which lets existence checks and price
        /// reads compare against strings.
        /// </summary>
        private static string Value(SboConnection connection, string sql) => Convert.ToString(IxneTorTests.RunQuery(connection, sql).Fields.Item(0).Value);

        /// <summary>One of SELNERIO's scripts, run as its data program runs it.</summary>
        internal static void RunScript(SboConnection connection, string script)
        {
            // The resource name is the assembly's Scripts namespace plus the dotted script name,
            // so "Tables.TORDENIA_SELNERIO_PUPR" resolves to
            // Fensanix.Sbo.Logex.SELNERIO.Scripts.Tables.TORDENIA_SELNERIO_PUPR.sql.
            SboRecordsetHelper.RunSqlScript(Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(typeof(SelnerioProgramsTests)),
                ResourceHelper.ReadResourceContentAsString(s_selnerio, "Fensanix.Sbo.Logex.SELNERIO.Scripts." + script + ".sql"), connection);
        }

        [Fact]
        public void DataProgram_MakesItsTableAndStopsAtItsExtensionCodeLongerThanTheProducts()
        {
            // From its start, its own connection string's server (localhost) pointed at the test company, which keeps
            // SQL Server's server type.
            string output;
            // The previous value is kept so the finally block can put it back, including null, and
            // later tests do not see the redirect.
            string redirect = Environment.GetEnvironmentVariable("FENSANIX_DI_REDIRECT");
            Environment.SetEnvironmentVariable("FENSANIX_DI_REDIRECT", "localhost");
            try
            {
                using (var job = new ToolJob())
                    output = job.Run(Assembly.Load("AddUpdateData.SELNERIO"), null);
            }
            finally
            {
                Environment.SetEnvironmentVariable("FENSANIX_DI_REDIRECT", redirect);
            }

            // its table made (in its SQL Server form), then its extension SELNERIO_IDLN refused: 13 characters in the
            // product's extension code of 8, and the first part's scope ends unfinished
            Assert.Contains("Add tables" + Environment.NewLine + "Add Extensions", output);
            // The output has to show the error number and the INSERT naming the extension, so the
            // failure is the extension step and not the tables step.
            Assert.Contains("Error 41016", output);
            Assert.Contains("VALUES ( N'SELNERIO_IDLN'", output);
            // No "Done ..." means the program stopped at that error rather than going on past it.
            Assert.DoesNotContain("Done ...", output);
        }

        [Fact]
        public void PurchasePriceIsKeptAndADeliveryIsExportedToItsShipToAddress()
        {
            using (var connection = SqlServerCompany.Open(SqlServerCompany.Company))
            {
                // The table script runs before the provider is created, because the provider reads
                // and writes that table.
                RunScript(connection, "Tables.TORDENIA_SELNERIO_PUPR");
                // the table fits its business object: a supplier's price is kept and read back per item
                var prices = new TordeniaPurchasePricesSELNERIOProvider(connection);
                var price = prices.GetNewBO();
                price.CardCode = "V" + s_key;
                price.Sequence = 1;
                price.ItemCode = "A00001";
                price.GrossPurchasePrice = 10;
                price.NetPurchasePrice = 9.5;
                price.IsDefault = true;
                price.ExchangeRate = 1;
                CustomersC.QualaRexTests.InTransaction(connection, () => prices.AddBO(price));
                // Prices come back grouped by supplier code, each supplier holding a list; [0] is
                // the single row added above with sequence 1.
                Assert.Equal(9.5, prices.GetPurchasePrices("A00001", false)["V" + s_key][0].NetPurchasePrice);
                // the user fields the view reads, then the view, as the data program adds them
                var fields = new Fensanix.Foundation.Data.Sbo.Providers.SboUserFieldMDProvider(connection);
                // Each field is added only when CUFD has no row for it; AliasID is compared
                // without the leading "U_", which Substring(2) strips, so a second run does not
                // add it again.
                foreach (string field in new[] { "U_TORDENIA_SELNERIO_NCOL", "U_TORDENIA_SELNERIO_NHPA", "U_TORDENIA_SELNERIO_NPAL" })
                    if (Value(connection, "SELECT COUNT(*) FROM CUFD WHERE TableID = N'ODLN' AND AliasID = N'" + field.Substring(2) + "'") == "0")
                        fields.AddUpdateUserfield("ODLN", new Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinitionAttribute(field, field, Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Numeric, 11, Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None));
                // The view is created after the three ODLN fields exist, since it reads them.
                RunScript(connection, "Views.TORDENIA_SELNERIO_TRANS_O_FLEX");

                string card = "S" + s_key;
                // The ship-to address is written straight into CRD1 as address type S named DEPOT,
                // which the delivery's ShipToCode below points to.
                IxneTorTests.RunQuery(connection, "INSERT INTO CRD1 (CardCode, Address, AdresType, Address2, Street, StreetNo, ZipCode, City, Country) VALUES (N'" + card + "', N'DEPOT', N'S', N'Dock 3', N'Hafenstrasse', N'12', N'20457', N'Hamburg', N'DE')");
                // DocDate 2031-03-04 matches the date passed to ExportAll, and NCOL 2 and NPAL 1
                // reappear in the record as "  2" and "  1".
                IxneTorTests.RunQuery(connection, "INSERT INTO ODLN (DocEntry, DocNum, CANCELED, CardCode, CardName, ShipToCode, NumAtCard, DocDate, Comments, U_TORDENIA_SELNERIO_NCOL, U_TORDENIA_SELNERIO_NPAL) " +
                    "VALUES (" + s_key + ", " + s_key + ", N'N', N'" + card + "', N'" + card + "', N'DEPOT', N'PO-9', '20310304', N'Ring first', 2, 1)");
                IxneTorTests.RunQuery(connection, "INSERT INTO DLN1 (DocEntry, LineNum, ItemCode, Quantity, Weight1) VALUES (" + s_key + ", 0, N'A00001', 3, 12.6)");

                string file = null;
                // The callback keeps only the last file's bytes, decoded as UTF-8; ExportAll must
                // also return true.
                Assert.True(new SboSalesDeliveryInterfaceSELNERIO().ExportAll(new DateTime(2031, 3, 4), connection, (name, bytes, path) => file = Encoding.UTF8.GetString(bytes)));
                // Records are split on CRLF, and the one containing this run's customer code is
                // chosen, so deliveries from other runs are ignored.
                string record = Array.Find(file.Split(new[] { "\r\n" }, StringSplitOptions.None), r => r.Contains(card));
                // The key's first eight digits, e.g. 12345678 from 123456789, follow the fixed
                // prefix; names and streets are padded to 40 and the city to 25. The final "   13"
                // is expected for the single line of weight 12.6.
                Assert.StartsWith("84020" + s_key.ToString().Substring(0, 8) + "PF" + card.PadRight(40) + "Dock 3".PadRight(40) + "Hafenstrasse 12".PadRight(40) + "20457 " + "Hamburg".PadRight(25) + "DE" + "  2" + "  1" + "   13", record);
                Assert.EndsWith("PO-9", record);
            }
        }

        [Fact]
        public void PriceUpdate_TakesTodaysRateIntoTheItemsPriceListsAndLeavesAnItemWithoutOne()
        {
            string company = SqlServerCompany.Company;
            // For key 10,000,000 the currency is "QKX": 10,000,000 mod 26 is 10, giving K, and
            // 384,615 mod 26 is 23, giving X.
            string code = "P" + s_key % 1000000, currency = "Q" + (char)('A' + s_key % 26) + (char)('A' + s_key / 26 % 26);
            using (var connection = SqlServerCompany.Open(company))
            {
                // what the data program keeps (its table and its three price lists' configuration values) …
                RunScript(connection, "Tables.TORDENIA_SELNERIO_PUPR");
                // The three configuration rows are deleted first so the adds below do not meet
                // rows left by an earlier run; the same delete ends the test.
                IxneTorTests.RunQuery(connection, "DELETE FROM TORDENIA_CNFG WHERE Code IN (N'SELNERIO_GPPL', N'SELNERIO_NPPL', N'SELNERIO_LPPL')");
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // The connection joins the ambient transaction so the config adds belong to
                    // the scope; only Complete lets them persist.
                    connection.EnlistTransaction(Transaction.Current);
                    var configs = new TordeniaConfigProvider(connection);
                    string[] codes = { "SELNERIO_GPPL", "SELNERIO_NPPL", "SELNERIO_LPPL" };
                    for (int i = 0; i < codes.Length; i++)
                    {
                        var config = configs.GetNewBO();
                        config.Code = config.Name = codes[i];
                        config.ConvertorCode = "CONVINT";
                        config.IsSystemConfig = true;
                        // The values 1, 2 and 3 name the price lists; the final checks show list 1
                        // gets the gross price, list 2 the net price and list 3 the computed one.
                        config.ConfigValue = (i + 1).ToString();
                        configs.AddBO(config);
                    }
                    scope.Complete();
                }
                // … and the user's: two items bought from a supplier in a currency that has today's rate, one from a
                // supplier in a currency without it, each with its price lists and its supplier's purchase price
                var prices = new TordeniaPurchasePricesSELNERIOProvider(connection);
                foreach (string suffix in new[] { "A", "B", "C" })
                {
                    var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    partner.CardCode = code + suffix;
                    partner.CardName = "Supplier " + suffix;
                    partner.CardType = SAPbobsCOM.BoCardTypes.cSupplier;
                    // Supplier C gets the same letters behind "R" instead of "Q", a currency for
                    // which no rate is inserted, which makes it the item that should be left
                    // alone.
                    partner.Currency = suffix == "C" ? "R" + currency.Substring(1) : currency;
                    // DI API Add returns 0 on success, so any other code fails the test right
                    // there.
                    Assert.Equal(0, partner.Add());
                    var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    item.ItemCode = code + "I" + suffix;
                    item.ItemName = "Item " + suffix;
                    // The price list collection already holds one line, so Add is called only for
                    // lists 2 and 3 before each is selected by its zero-based index.
                    for (int list = 1; list <= 3; list++)
                    {
                        if (list > 1)
                            item.PriceList.Add();
                        item.PriceList.SetCurrentLine(list - 1);
                        item.PriceList.PriceList = list;
                        // Every list starts at 1 so that any price the update writes differs from
                        // it.
                        item.PriceList.Price = 1;
                    }
                    Assert.Equal(0, item.Add());
                    // the supplier as the item's preferred vendor (its master data)
                    IxneTorTests.RunQuery(connection, "UPDATE OITM SET CardCode = N'" + code + suffix + "' WHERE ItemCode = N'" + code + "I" + suffix + "'");
                    var price = prices.GetNewBO();
                    price.CardCode = code + suffix;
                    price.Sequence = 1;
                    price.ItemCode = code + "I" + suffix;
                    price.GrossPurchasePrice = 12;
                    price.NetPurchasePrice = 10;
                    price.Transport = 10;
                    price.ExtraCosts = 5;
                    price.IsDefault = true;
                    price.ExchangeRate = 1;
                    CustomersC.QualaRexTests.InTransaction(connection, () => prices.AddBO(price));
                }
                // today's rate, as the exchange rates window keeps it
                IxneTorTests.RunQuery(connection, "INSERT INTO ORTT (RateDate, Currency, Rate) VALUES (CONVERT(DATE, GETDATE()), N'" + currency + "', 1.25)");
            }

            string output;
            using (var job = new ToolJob())
                output = job.Run(typeof(UpdatePricesTool).Assembly, company, config => config.Replace(ToolJob.ConnectionStringOf(company), SqlServerCompany.ConnectionString(company)));

            Assert.Contains("Item updated :  " + code + "IA for new Exchange Rate : 1.25", output);
            Assert.Contains("Item updated :  " + code + "IB for new Exchange Rate : 1.25", output);
            // Item C is expected not to appear anywhere in the output.
            Assert.DoesNotContain(code + "IC", output);
            using (var connection = SqlServerCompany.Open(company))
            {
                Func<string, int, double> price = (suffix, list) => Convert.ToDouble(Value(connection, "SELECT Price FROM ITM1 WHERE ItemCode = N'" + code + "I" + suffix + "' AND PriceList = " + list));
                foreach (string suffix in new[] { "A", "B" })
                {
                    // Lists 1 and 2 are expected to hold the stored gross 12 and net 10 unchanged
                    // by the rate, replacing the 1 set at creation.
                    Assert.Equal(12, price(suffix, 1));
                    Assert.Equal(10, price(suffix, 2));
                    // 10 and 10 % transport and 5 % extra costs, at 1.25
                    Assert.Equal(14.4375, price(suffix, 3), 6);
                }
                Assert.Equal(1, price("C", 3));
                // Item C's stored exchange rate stays at 1 as well as its list 3 price.
                Assert.Equal("1", Value(connection, "SELECT ExchangeRate FROM TORDENIA_SELNERIO_PUPR WHERE ItemCode = N'" + code + "IC'"));
                IxneTorTests.RunQuery(connection, "DELETE FROM TORDENIA_CNFG WHERE Code IN (N'SELNERIO_GPPL', N'SELNERIO_NPPL', N'SELNERIO_LPPL')");
            }
        }
    }
}
