/*
 * Runs the customer's purchase plug-in inside a test add-on on the UI API driver, against a
 * company database served as SQL Server, and checks it the way a user works: menu clicks, typed
 * values, button presses and raised client events. The static constructor makes the extra columns
 * and tables once per run. Each test instance then starts a client, builds the add-on, sets its
 * localizer and initializes the plug-in with its menus, and Dispose clears the connection
 * manager's direct-connection strings and disposes the add-on. Tests seed rows with plain SQL
 * through Exec, using fresh codes from NewCode so runs don't collide, drive the forms, and read
 * the results back through DI API objects or queries. PurchaseOrderLine and ItemMasterWithPrices
 * build the two system forms from XML and fill them the same way each time, so the numbers the
 * tests assert trace back to the rows those helpers insert.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Sbo.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Globalization;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.CustomersSelnerio
{
    /// <summary>
    /// SELNERIO's plug-in on a test add-on over the UI API stand-in and the company database of
    /// stubs/db/setup.sh served as SQL Server (SqlServerCompany), as SELNERIO's programs are SQL Server's:
    /// the generate price agreements menu, the purchase order's supplier price popup and the purchase
    /// prices tab of the item master. The rows the tests start from are written straight into the database.
    /// </summary>
    [Collection("SboGui")]
    public class SelnerioPlugInTests : IDisposable
    {
        /// <summary>A screen localizer without texts: keys stay as they are (the company has no localization tables).</summary>
        private class NoTextsResourceStore : TordeniaResourceStoreBase
        {
            /// <summary>
            /// Sets en-US as the default culture, the same culture as the only entry GetAllCultures
            /// returns.
            /// </summary>
            public NoTextsResourceStore() : base(new[] { "SBOGUIAP" })
            {
                DefaultCulture = CultureInfo.GetCultureInfo("en-US");
            }

            protected override void GetAllConvertors() { }

            protected override TordeniaDictionary<int, CultureInfo> GetAllCultures() => new TordeniaDictionary<int, CultureInfo> { [3] = CultureInfo.GetCultureInfo("en-US") };

            /// <summary>
            /// Loads nothing, whatever cultures and application codes are passed in, so no key is
            /// ever given a text.
            /// </summary>
            protected override void GetAllLocalizationData(TordeniaDictionary<int, CultureInfo> cultures, string[] applicationCodes) { }
        }

        // What the SELNERIO database update makes (not in stubs/db/schema.sql): its user fields and its
        // purchase price table; and, as a table, the special prices view the generation reads (its text
        // is not in the tree). The Logex configuration table is made from the product's own table
        // definition.
        private const string SelnerioTables =
            "ALTER TABLE \"OITM\" ADD COLUMN IF NOT EXISTS \"U_TORDENIA_SELNERIO_PRIC\" VARCHAR(10);" +
            "ALTER TABLE \"OSCN\" ADD COLUMN IF NOT EXISTS \"U_TORDENIA_SELNERIO_ZPCAT\" VARCHAR(50);" +
            "ALTER TABLE \"OPOR\" ADD COLUMN IF NOT EXISTS \"U_TORDENIA_SELNERIO_HPPU\" VARCHAR(1);" +
            "CREATE TABLE IF NOT EXISTS \"TORDENIA_SELNERIO_SPECIAL_PRICES\" (\"CardCode\" VARCHAR(15), \"ItemCode\" VARCHAR(50), \"Currency\" VARCHAR(3), " +
            "\"Header_Price\" DOUBLE PRECISION, \"Header_PriceList\" INTEGER, \"Header_Discount\" DOUBLE PRECISION, \"Date_Price\" DOUBLE PRECISION, " +
            "\"Date_PriceList\" INTEGER, \"Date_Discount\" DOUBLE PRECISION, \"Quantity\" DOUBLE PRECISION, \"Quantity_Price\" DOUBLE PRECISION, \"Quantity_Discount\" DOUBLE PRECISION)";

        /// <summary>
        /// Runs once, before the first test of the class. SelnerioTables has no trailing semicolon,
        /// so the split gives exactly four statements and none of them empty; their IF NOT EXISTS
        /// clauses let a rerun on the same database pass.
        /// </summary>
        static SelnerioPlugInTests()
        {
            foreach (string statement in SelnerioTables.Split(';'))
                Exec(statement);
            // the purchase price table as the set-up's table script makes it on the company served as SQL Server
            using (var company = SqlServer.SqlServerCompany.Open(SqlServer.SqlServerCompany.Company))
                SelnerioProgramsTests.RunScript(company, "Tables.TORDENIA_SELNERIO_PUPR");
            // The configuration table is made over the regular company connection from its
            // definition type, outside a transaction; the price list test writes its list numbers
            // into it.
            using (var company = Customers.IxneTorTests.OpenCompany())
                company.DbTool.CreateUpdateTableNotInTransaction(typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaConfigTable));
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the client is already connected
        /// to the SQL Server company when the add-on is built on its Application.
        /// </summary>
        private readonly User m_user = User.StartClient(SqlServer.SqlServerCompany.UiConnectionString(SqlServer.SqlServerCompany.Company));
        private readonly TestAddOn m_addOn;
        private readonly TordeniaSELNERIOAddOnPlugin m_plugin;

        public SelnerioPlugInTests()
        {
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new TestAddOn(m_user.Application, "SelnerioTest");
            // The add-on the plug-in runs in localizes its screens.
            typeof(SboAddOn).GetField("<ScreenLocalizer>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(m_addOn, new SboLocalizer(new NoTextsResourceStore()));
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            // The direct connection the plug-in opens is the company's, as the Logex add-on's
            // database credentials give it.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(SqlServer.SqlServerCompany.ConnectionString(SqlServer.SqlServerCompany.Company));
            // Order matters here: the plug-in is added to the add-on before InitializePlugin runs,
            // and its menu entries are added only afterwards.
            m_plugin = new TordeniaSELNERIOAddOnPlugin(m_addOn);
            m_addOn.AddPlugin(m_plugin);
            m_plugin.InitializePlugin();
            var modules = m_user.Application.Menus.Item("43520");
            // The same menu is passed for both menu arguments; OpenGeneratePriceAgreements depends
            // on the generation entry added here when it clicks the menu.
            m_plugin.AddMenuItems(m_user.Application, modules, modules);
        }

        /// <summary>
        /// Runs after every test. The private fields are reset through reflection, and the add-on
        /// is disposed last.
        /// </summary>
        public void Dispose()
        {
            // Later tests get the connection manager without a direct connection again.
            foreach (string field in new[] { "m_sboConnectionString", "m_sboConnectionStringForDirectConnection" })
                typeof(TordeniaDbConnectionMgr).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(TordeniaDbConnectionMgr.GI, null);
            m_addOn.Dispose();
        }

        /// <summary>
        /// Opens a fresh company connection for each statement and disposes it afterwards, so the
        /// static constructor can use it before any instance exists.
        /// </summary>
        private static void Exec(string sql)
        {
            using (var company = Customers.IxneTorTests.OpenCompany())
                Customers.IxneTorTests.RunQuery(company, sql);
        }

        /// <summary>
        /// Appends the first eight hex digits of a new GUID in upper case, so NewCode("C") yields a
        /// nine-character code that fits the fifteen-character CardCode column and is unlikely to
        /// meet a code from an earlier run.
        /// </summary>
        private static string NewCode(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();

        /// <summary>
        /// Loads the special prices of an item and business partner over the add-on's DI API
        /// connection; a false result from GetByKey becomes null, which the validation test
        /// asserts.
        /// </summary>
        private SAPbobsCOM.SpecialPrices SpecialPrices(string itemCode, string cardCode)
        {
            var prices = (SAPbobsCOM.SpecialPrices)m_addOn.SboConnection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oSpecialPrices);
            return prices.GetByKey(itemCode, cardCode) ? prices : null;
        }

        [Fact]
        public void PlugInRegistersThePermissionsOfItsPopupAndItsGenerationMenu()
        {
            // Reads the permission tree from the company; the popup code and the generation code
            // must each resolve to an entry with the expected name.
            var permissions = new Fensanix.Foundation.Data.Sbo.Providers.SboUserPermissionTreeProvider(m_addOn.SboConnection);
            Assert.Equal("PurchaseOrderPopup", permissions.GetBO("TORDENIA_SELNERIO_POP").Name);
            Assert.Equal("GeneratePriceAgreement", permissions.GetBO("TORDENIA_SELNERIO_GPA").Name);
        }

        /// <summary>
        /// Opens the generation form from its menu, checks its type and types the four dates as
        /// yyyyMMdd text; an empty string is how a test leaves a date out.
        /// </summary>
        private UI.Form OpenGeneratePriceAgreements(string from, string to, string fromUpdate, string toUpdate)
        {
            m_user.ClickMenu("TORDENIA_SELNERIO_GPA");
            var form = m_user.Application.Forms.ActiveForm;
            Assert.Equal("TORDENIA_SELNERIO_2", form.TypeEx);
            m_user.TypeValue(form.UniqueID, "TORDENIA_T_01", from);
            m_user.TypeValue(form.UniqueID, "TORDENIA_T_02", to);
            m_user.TypeValue(form.UniqueID, "TORDENIA_T_03", fromUpdate);
            m_user.TypeValue(form.UniqueID, "TORDENIA_T_04", toUpdate);
            return form;
        }

        [Fact]
        public void GeneratePriceAgreementsWritesTheAgreedQuantityPricesAsSpecialPrices()
        {
            string card = NewCode("C"), item = NewCode("I");
            // The table is emptied before and after each test, so the generation sees only the
            // rows this test inserts.
            Exec("DELETE FROM \"TORDENIA_SELNERIO_SPECIAL_PRICES\"");
            // Two rows for one card and item share header 12 and date price 11 and differ only in
            // their quantity tier: 10 at 9 with 10% off, and 50 at 8 with 20% off.
            Exec("INSERT INTO \"TORDENIA_SELNERIO_SPECIAL_PRICES\" VALUES ('" + card + "', '" + item + "', 'EUR', 12, 1, 0, 11, 1, 5, 10, 9, 10)," +
                 " ('" + card + "', '" + item + "', 'EUR', 12, 1, 0, 11, 1, 5, 50, 8, 20)");
            try
            {
                var form = OpenGeneratePriceAgreements("20260101", "20261231", "", "");
                m_user.PressButton(form.UniqueID, "TORDENIA_B_01");

                Assert.Contains("PriceAgreementsGenerated", m_user.Application.StatusBar.LastText);
                var prices = SpecialPrices(item, card);
                Assert.NotNull(prices);
                // Header_Price 12 becomes the special price, Date_Price 11 becomes the price of
                // the single period starting at the from date, and each seeded row becomes one
                // quantity area.
                Assert.Equal(12, prices.Price);
                var period = prices.SpecialPricesDataAreas;
                Assert.Equal(1, period.Count);
                Assert.Equal(new DateTime(2026, 1, 1), period.DateFrom);
                Assert.Equal(11, period.SpecialPrice);
                Assert.Equal(2, period.SpecialPricesQuantityAreas.Count);
                // Index 1 is the second quantity area, the row of 50 at 8.
                period.SpecialPricesQuantityAreas.SetCurrentLine(1);
                Assert.Equal(50, period.SpecialPricesQuantityAreas.Quantity);
                Assert.Equal(8, period.SpecialPricesQuantityAreas.SpecialPrice);
            }
            finally
            {
                Exec("DELETE FROM \"TORDENIA_SELNERIO_SPECIAL_PRICES\"");
            }
        }

        [Fact]
        public void GenerationNeedsBothDatesAndBothOrNoneOfTheUpdateDates()
        {
            string card = NewCode("C"), item = NewCode("I");
            Exec("DELETE FROM \"TORDENIA_SELNERIO_SPECIAL_PRICES\"");
            Exec("INSERT INTO \"TORDENIA_SELNERIO_SPECIAL_PRICES\" VALUES ('" + card + "', '" + item + "', 'EUR', 12, 1, 0, 11, 1, 5, 10, 9, 10)");
            try
            {
                // The first run has a from date but no to date; the second has both dates but only
                // the from update date. Neither may write, so the success text is missing and the
                // pair has no special prices.
                var form = OpenGeneratePriceAgreements("20260101", "", "", "");
                m_user.PressButton(form.UniqueID, "TORDENIA_B_01");
                form = OpenGeneratePriceAgreements("20260101", "20261231", "20250101", "");
                m_user.PressButton(form.UniqueID, "TORDENIA_B_01");

                // LastText can be null when no status message was shown, so null is checked as an
                // empty text.
                Assert.DoesNotContain("PriceAgreementsGenerated", m_user.Application.StatusBar.LastText ?? "");
                Assert.Null(SpecialPrices(item, card));
            }
            finally
            {
                Exec("DELETE FROM \"TORDENIA_SELNERIO_SPECIAL_PRICES\"");
            }
        }

        [Fact]
        public void PeriodMatchingTheUpdateDatesIsOverwrittenWithTheNewPeriod()
        {
            string card = NewCode("C"), item = NewCode("I");
            Exec("DELETE FROM \"TORDENIA_SELNERIO_SPECIAL_PRICES\"");
            Exec("INSERT INTO \"TORDENIA_SELNERIO_SPECIAL_PRICES\" VALUES ('" + card + "', '" + item + "', 'EUR', 12, 1, 0, 11, 1, 5, 10, 9, 10)");
            try
            {
                // The first run writes a 2025 period at Date_Price 11. Date_Price then becomes 10,
                // and the second run names 2025 as the update dates, so that period is replaced by
                // one starting in 2026 at 10 instead of a second period being added.
                var form = OpenGeneratePriceAgreements("20250101", "20251231", "", "");
                m_user.PressButton(form.UniqueID, "TORDENIA_B_01");
                Exec("UPDATE \"TORDENIA_SELNERIO_SPECIAL_PRICES\" SET \"Date_Price\" = 10");
                form = OpenGeneratePriceAgreements("20260101", "20261231", "20250101", "20251231");
                m_user.PressButton(form.UniqueID, "TORDENIA_B_01");

                var period = SpecialPrices(item, card).SpecialPricesDataAreas;
                Assert.Equal(1, period.Count);
                Assert.Equal(new DateTime(2026, 1, 1), period.DateFrom);
                Assert.Equal(10, period.SpecialPrice);
            }
            finally
            {
                Exec("DELETE FROM \"TORDENIA_SELNERIO_SPECIAL_PRICES\"");
            }
        }

        [Fact]
        public void PeriodWithTheRequestedDatesIsUpdatedRatherThanAnEmptyPeriodBeforeIt()
        {
            string card = NewCode("C"), item = NewCode("I");
            // The stored prices have an empty first period for 2024 with no special price, then a
            // 2026 period at 11; Add returns 0 on success.
            var stored = (SAPbobsCOM.SpecialPrices)m_addOn.SboConnection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oSpecialPrices);
            stored.ItemCode = item;
            stored.CardCode = card;
            stored.SpecialPricesDataAreas.DateFrom = new DateTime(2024, 1, 1);
            stored.SpecialPricesDataAreas.Dateto = new DateTime(2024, 12, 31);
            stored.SpecialPricesDataAreas.Add();
            stored.SpecialPricesDataAreas.DateFrom = new DateTime(2026, 1, 1);
            stored.SpecialPricesDataAreas.Dateto = new DateTime(2026, 12, 31);
            stored.SpecialPricesDataAreas.SpecialPrice = 11;
            Assert.Equal(0, stored.Add());
            Exec("DELETE FROM \"TORDENIA_SELNERIO_SPECIAL_PRICES\"");
            // The seeded row's Date_Price is 10, so the 2026 period has to change from 11 to 10.
            Exec("INSERT INTO \"TORDENIA_SELNERIO_SPECIAL_PRICES\" VALUES ('" + card + "', '" + item + "', 'EUR', 12, 1, 0, 10, 1, 5, 10, 9, 10)");
            try
            {
                var form = OpenGeneratePriceAgreements("20260101", "20261231", "", "");
                m_user.PressButton(form.UniqueID, "TORDENIA_B_01");

                var period = SpecialPrices(item, card).SpecialPricesDataAreas;
                // Both periods remain in their order: the 2024 one at index 0 is untouched, and
                // the 2026 one at index 1 is updated.
                Assert.Equal(2, period.Count);
                period.SetCurrentLine(0);
                Assert.Equal(new DateTime(2024, 1, 1), period.DateFrom);
                period.SetCurrentLine(1);
                Assert.Equal(new DateTime(2026, 1, 1), period.DateFrom);
                Assert.Equal(10, period.SpecialPrice);
            }
            finally
            {
                Exec("DELETE FROM \"TORDENIA_SELNERIO_SPECIAL_PRICES\"");
            }
        }

        // The purchase order (type 142): supplier (4), lines (38: item, quantity, price, discounts,
        // net price, price per thousand, totals, costs) and its header data source.
        private const string PurchaseOrderXml =
            "<Application><forms><action type=\"add\"><form FormType=\"142\">" +
            "<datasources><dbdatasources><action type=\"add\"><datasource tablename=\"OPOR\"/></action></dbdatasources></datasources>" +
            "<items><action type=\"add\"><item uid=\"1\" type=\"4\"/><item uid=\"2\" type=\"4\"/><item uid=\"4\" type=\"16\"/>" +
            "<item uid=\"38\" type=\"127\" left=\"5\" top=\"100\" width=\"600\" height=\"150\"><specific><columns><action type=\"add\">" +
            "<column uid=\"0\"/><column uid=\"1\"/><column uid=\"11\"/><column uid=\"14\"/><column uid=\"U_TORDENIA_SELNERIO_DISC\"/>" +
            "<column uid=\"U_TORDENIA_SELNERIO_ADDDISC\"/><column uid=\"17\"/><column uid=\"U_TORDENIA_SELNERIO_PRTH\"/><column uid=\"21\"/>" +
            "<column uid=\"23\"/><column uid=\"U_TORDENIA_SELNERIO_TRCO\"/><column uid=\"U_TORDENIA_SELNERIO_EXCO\"/>" +
            "</action></columns></specific></item></action></items></form></action></forms></Application>";

        /// <summary>
        /// An item priced per piece or per thousand with agreements of two suppliers (the first the
        /// default, in the given currency; the other's period ended in 2021), and a purchase order of
        /// the first supplier whose line 1 holds the item and has the focus.
        /// </summary>
        private UI.Form PurchaseOrderLine(string priceSetting, string currency, out string card, out string otherCard)
        {
            string item = NewCode("I");
            card = NewCode("S");
            otherCard = NewCode("S");
            Exec("INSERT INTO \"OCRD\" (\"CardCode\", \"CardName\", \"CardType\", \"Currency\") VALUES ('" + card + "', 'Supplier', 'S', '" + currency + "'), ('" + otherCard + "', 'Other', 'S', 'EUR')");
            // OITM's CardCode makes the first supplier the item's default supplier; that supplier
            // takes the given currency, while the other always uses EUR.
            Exec("INSERT INTO \"OITM\" (\"ItemCode\", \"ItemName\", \"CardCode\", \"U_TORDENIA_SELNERIO_PRIC\") VALUES ('" + item + "', 'Bolts', '" + card + "', '" + priceSetting + "')");
            Exec("INSERT INTO \"OSCN\" VALUES ('" + item + "', '" + card + "', '1', 'REF-1'), ('" + item + "', '" + otherCard + "', '1', 'REF-2')");
            // The first agreement is gross 20, net 18, a quantity tier of 10 at 10% discount,
            // transport 2 and extra costs 1; the line values the tests check come from these
            // numbers.
            Exec("INSERT INTO \"TORDENIA_SELNERIO_PUPR\" (\"CreateDateTime\", \"CardCode\", \"Sequence\", \"ItemCode\", \"ValidFrom\", \"ValidTo\", \"GrossPurchasePrice\", \"NetPurchasePrice\", " +
                 "\"QtyDiscQuantity\", \"QtyDiscDiscount\", \"QtyDiscCost\", \"Transport\", \"ExtraCosts\", \"LandedCost\", \"IsDefault\", \"ExchangeRate\", \"Version\") VALUES " +
                 "(CURRENT_TIMESTAMP, '" + card + "', 1, '" + item + "', '2020-01-01', '2099-12-31', 20, 18, 10, 10, 0, 2, 1, 18.54, 'Y', 1, 1), " +
                 "(CURRENT_TIMESTAMP, '" + otherCard + "', 1, '" + item + "', '2020-01-01', '2021-12-31', 30, 30, 5, 0, 0, 0, 0, 30, 'N', 1, 1)");

            m_user.Application.SystemFormXml["142"] = PurchaseOrderXml;
            var order = m_user.Application.OpenSystemForm("142");
            // The supplier is typed into field 4 before the line is filled, so the order already
            // has its supplier when the item goes in.
            m_user.TypeValue(order.UniqueID, "4", card);
            var lines = (UI.Matrix)order.Items.Item("38").Specific;
            lines.AddRow();
            m_user.TypeCell(order.UniqueID, "38", "1", 1, item);
            // Row 1 of column 1 gets the focus, so the item's line is the focused one when the
            // popup is opened.
            lines.SetCellFocus(1, 1);
            return order;
        }

        /// <summary>
        /// Reads a cell's text on row 1 of the lines matrix, the only row PurchaseOrderLine adds.
        /// </summary>
        private static string Cell(UI.Form form, string column) => ((UI.EditText)((UI.Matrix)form.Items.Item("38").Specific).GetCellSpecific(column, 1)).Value;

        private UI.Form OpenPopup(UI.Form order)
        {
            // The plug-in's button on the order opens the popup, which becomes the active form;
            // its TypeEx shows the right form opened.
            m_user.PressButton(order.UniqueID, "TORDENIA_SELNERIO_01");
            var popup = m_user.Application.Forms.ActiveForm;
            Assert.Equal("TORDENIA_SELNERIO_1", popup.TypeEx);
            return popup;
        }

        [Fact]
        public void DetailOfAnOrderLineShowsTheAgreementsAndOkCopiesTheChosenOneIntoTheLine()
        {
            string card, otherCard;
            var order = PurchaseOrderLine("Stuk", "EUR", out card, out otherCard);
            var popup = OpenPopup(order);
            var agreements = (UI.Matrix)popup.Items.Item("TORDENIA_M_001").Specific;
            // Both agreements are listed, the expired one too, and row 1 belongs to the order's
            // own supplier.
            Assert.Equal(2, agreements.RowCount);
            Assert.Equal(card, ((UI.EditText)agreements.GetCellSpecific("V_1", 1)).Value);

            agreements.SelectRow(1, true, false);
            m_user.PressButton(popup.UniqueID, "1");

            Assert.True(popup.Closed);
            // The copied values come from the first agreement: quantity 10 from its tier, price 20
            // gross, discount 10, and a total of 180 = 10 × net 18.
            Assert.Equal("10", Cell(order, "11"));
            Assert.Equal("20", Cell(order, "14"));
            Assert.Equal("10", Cell(order, "U_TORDENIA_SELNERIO_DISC"));
            Assert.Equal("180", Cell(order, "21"));
        }

        [Fact]
        public void OkNeedsARowOfTheOrdersSupplierAndKeepsThePopupOpenOtherwise()
        {
            string card, otherCard;
            var popup = OpenPopup(PurchaseOrderLine("Stuk", "EUR", out card, out otherCard));
            var agreements = (UI.Matrix)popup.Items.Item("TORDENIA_M_001").Specific;

            // With no row selected, OK only sets a message; with row 2 selected, the other
            // supplier's agreement, it sets a different one. In both cases the popup stays open.
            m_user.PressButton(popup.UniqueID, "1");
            Assert.Contains("NoLineSelected", m_user.Application.StatusBar.LastText);
            Assert.False(popup.Closed);

            agreements.SelectRow(2, true, false);
            m_user.PressButton(popup.UniqueID, "1");
            Assert.Contains("IncorrectSupplier", m_user.Application.StatusBar.LastText);
            Assert.False(popup.Closed);
        }

        [Fact]
        public void AgreementOutsideItsPeriodIsMarkedInItsPeriodCells()
        {
            string card, otherCard;
            var agreements = (UI.Matrix)OpenPopup(PurchaseOrderLine("Stuk", "EUR", out card, out otherCard)).Items.Item("TORDENIA_M_001").Specific;

            // Columns 4 and 5 of the agreements matrix hold the period. Row 1, valid to 2099, has
            // back colour -1, while row 2, ended in 2021, has a colour set in both cells.
            Assert.Equal(-1, agreements.CommonSetting.GetCellBackColor(1, 4));
            Assert.NotEqual(-1, agreements.CommonSetting.GetCellBackColor(2, 4));
            Assert.NotEqual(-1, agreements.CommonSetting.GetCellBackColor(2, 5));
        }

        [Fact]
        public void PricePerThousandAndForeignCurrencyGoToTheirOwnLineCells()
        {
            string card, otherCard;
            // With a USD supplier and price setting 1000, the gross 20 goes to the per-thousand
            // column, the price cell gets 20 / 1000 = 0,02, column 23 gets 18 / 1000 = 0,18, and
            // the total cell 21 stays empty.
            var order = PurchaseOrderLine("1000", "USD", out card, out otherCard);
            var popup = OpenPopup(order);
            ((UI.Matrix)popup.Items.Item("TORDENIA_M_001").Specific).SelectRow(1, true, false);
            m_user.PressButton(popup.UniqueID, "1");

            Assert.Equal("20", Cell(order, "U_TORDENIA_SELNERIO_PRTH"));
            Assert.Equal("0,02", Cell(order, "14"));
            Assert.Equal("0,18", Cell(order, "23"));
            Assert.Equal("", Cell(order, "21"));
        }

        /// <summary>
        /// The client's choose from list on the item column of line 1, with the item chosen; the
        /// order's header record holds the hide popup flag.
        /// </summary>
        private void ChooseItemOnTheLine(UI.Form order, string itemCode, string hidePopup)
        {
            // A header record is inserted at position 0 to carry the hide flag, and a data table
            // with a fresh name holds the chosen item as the selected objects.
            var header = order.DataSources.DBDataSources.Item("OPOR");
            header.InsertRecord(0);
            header.SetValue("U_TORDENIA_SELNERIO_HPPU", 0, hidePopup);
            var chosen = order.DataSources.DataTables.Add(NewCode("CFL"));
            chosen.Columns.Add("ItemCode", UI.BoFieldsType.ft_AlphaNumeric, 50);
            chosen.Rows.Add();
            chosen.SetValue("ItemCode", 0, itemCode);
            // The event is raised twice, as the client does it: first before the action with no
            // selection, then after it, successful, with the chosen table.
            foreach (bool before in new[] { true, false })
                m_user.Application.RaiseItemEvent(order.UniqueID, new UI.ItemEvent
                {
                    FormUID = order.UniqueID, FormTypeEx = "142", ItemUID = "38", ColUID = "1", Row = 1, EventType = UI.BoEventTypes.et_CHOOSE_FROM_LIST,
                    BeforeAction = before, ActionSuccess = !before, ChooseFromListUID = "CFL_2", SelectedObjects = before ? null : chosen
                });
        }

        [Fact]
        public void ChoosingAnItemWithAgreementsOnAnOrderLineOpensThePopupForThatLine()
        {
            string card, otherCard;
            var order = PurchaseOrderLine("Stuk", "EUR", out card, out otherCard);
            // Choosing the item already on row 1 with hide flag N opens the popup, and its item
            // field shows that same item.
            ChooseItemOnTheLine(order, Cell(order, "1"), "N");

            var popup = m_user.Application.Forms.ActiveForm;
            Assert.Equal("TORDENIA_SELNERIO_1", popup.TypeEx);
            Assert.Equal(Cell(order, "1"), ((UI.EditText)popup.Items.Item("TORDENIA_E_001").Specific).Value);
        }

        [Fact]
        public void NoPopupForAnItemWithoutAgreementsOrWhenTheOrderHidesIt()
        {
            string card, otherCard;
            var order = PurchaseOrderLine("Stuk", "EUR", out card, out otherCard);
            // An item code without agreements gives a status message and leaves the order as the
            // active form.
            ChooseItemOnTheLine(order, NewCode("I"), "N");
            Assert.Contains("NoPurchasePosibilitiesFound", m_user.Application.StatusBar.LastText);
            Assert.Equal(order.UniqueID, m_user.Application.Forms.ActiveForm.UniqueID);

            // The first call's header record is removed, so the one record left carries Y; then
            // even the item with agreements opens no popup.
            order.DataSources.DBDataSources.Item("OPOR").RemoveRecord(0);
            ChooseItemOnTheLine(order, Cell(order, "1"), "Y");
            Assert.Equal(order.UniqueID, m_user.Application.Forms.ActiveForm.UniqueID);
        }

        // The item master (type 150): item code (5), manufacturer (18), stock matrix (28), the remarks
        // and attachments tabs (9, 163) and its item, price list and stock data sources.
        private const string ItemMasterXml =
            "<Application><forms><action type=\"add\"><form FormType=\"150\" width=\"700\" height=\"470\">" +
            "<datasources><dbdatasources><action type=\"add\"><datasource tablename=\"OITM\"/><datasource tablename=\"OPLN\"/><datasource tablename=\"OITW\"/></action></dbdatasources></datasources>" +
            "<items><action type=\"add\"><item uid=\"1\" type=\"4\"/><item uid=\"2\" type=\"4\"/><item uid=\"5\" type=\"16\"/><item uid=\"18\" type=\"16\"/>" +
            "<item uid=\"28\" type=\"127\"/><item uid=\"9\" type=\"99\" left=\"5\" top=\"150\" width=\"80\" height=\"19\"/>" +
            "<item uid=\"163\" type=\"99\" left=\"85\" top=\"150\" width=\"80\" height=\"19\"/></action></items></form></action></forms></Application>";

        /// <summary>
        /// An item whose default supplier has five stored price tiers (the first the default: gross
        /// 100, 10% discount, 5% extra, 10% transport, 2% costs, landed 111) and whose other supplier
        /// has five tiers of 7 without a default, opened in the item master as the client loads a record.
        /// </summary>
        private UI.Form ItemMasterWithPrices(out string item, out string card, string currency = "EUR")
        {
            item = NewCode("I");
            card = NewCode("S");
            string otherCard = NewCode("S");
            Exec("INSERT INTO \"OCRD\" (\"CardCode\", \"CardName\", \"CardType\", \"Currency\") VALUES ('" + card + "', 'Supplier', 'S', '" + currency + "'), ('" + otherCard + "', 'Other', 'S', 'EUR')");
            Exec("INSERT INTO \"OITM\" (\"ItemCode\", \"ItemName\", \"CardCode\") VALUES ('" + item + "', 'Bolts', '" + card + "')");
            Exec("INSERT INTO \"OSCN\" VALUES ('" + item + "', '" + card + "', '1', 'REF-1'), ('" + item + "', '" + otherCard + "', '1', 'REF-2')");
            // Tier n of the default supplier stores gross n×100, quantity n×10, discount 10, cost
            // 5, transport 10, extra 2 and landed n×111, with net 0; only tier 1 is the default.
            // The other supplier's five tiers are all 7 and have no validity dates.
            for (int sequence = 1; sequence <= 5; sequence++)
                Exec("INSERT INTO \"TORDENIA_SELNERIO_PUPR\" (\"CreateDateTime\", \"CardCode\", \"Sequence\", \"ItemCode\", \"ValidFrom\", \"ValidTo\", \"GrossPurchasePrice\", \"NetPurchasePrice\", " +
                     "\"QtyDiscQuantity\", \"QtyDiscDiscount\", \"QtyDiscCost\", \"Transport\", \"ExtraCosts\", \"LandedCost\", \"IsDefault\", \"ExchangeRate\", \"Version\") VALUES " +
                     "(CURRENT_TIMESTAMP, '" + card + "', " + sequence + ", '" + item + "', '2020-01-01', '2099-12-31', " + (sequence * 100) + ", 0, " + (sequence * 10) + ", 10, 5, 10, 2, " + (sequence * 111) + ", '" +
                     (sequence == 1 ? "Y" : "N") + "', 1, 1), " +
                     "(CURRENT_TIMESTAMP, '" + otherCard + "', " + sequence + ", '" + item + "', NULL, NULL, 7, 7, 0, 0, 0, 0, 0, 7, 'N', 1, 1)");

            m_user.Application.SystemFormXml["150"] = ItemMasterXml;
            var form = m_user.Application.OpenSystemForm("150");
            ((UI.EditText)form.Items.Item("5").Specific).Value = item;
            var record = form.DataSources.DBDataSources.Item("OITM");
            record.InsertRecord(0);
            record.SetValue("CardCode", 0, card);
            form.Mode = UI.BoFormMode.fm_OK_MODE;
            // The data load is raised after the item code, the supplier and OK mode are in place,
            // marked after the action and successful, so the plug-in finds a complete record.
            m_user.Application.RaiseFormDataEvent(new UI.BusinessObjectInfo
            {
                FormUID = form.UniqueID, FormTypeEx = "150", EventType = UI.BoEventTypes.et_FORM_DATA_LOAD, BeforeAction = false, ActionSuccess = true, Type = "4"
            });
            return form;
        }

        private static string Text(UI.Form form, string item) => ((UI.EditText)form.Items.Item(item).Specific).Value;

        /// <summary>
        /// Reads one column of one stored tier, found by item, supplier and tier sequence.
        /// </summary>
        private static object Stored(string item, string card, int sequence, string column)
        {
            return Query("SELECT \"" + column + "\" FROM \"TORDENIA_SELNERIO_PUPR\" WHERE \"ItemCode\" = '" + item + "' AND \"CardCode\" = '" + card + "' AND \"Sequence\" = " + sequence);
        }

        /// <summary>
        /// Returns the first field of the first row of the result, over a fresh connection.
        /// </summary>
        private static object Query(string sql)
        {
            using (var company = Customers.IxneTorTests.OpenCompany())
                return Customers.IxneTorTests.RunQuery(company, sql).Fields.Item(0).Value;
        }

        [Fact]
        public void ItemMasterShowsTheDefaultSuppliersTiersRecalculatesThemAndSavesThem()
        {
            string item, card;
            var form = ItemMasterWithPrices(out item, out card);
            Assert.Equal(card, ((UI.ComboBox)form.Items.Item("TORDENIA_M_002").Specific).Value);
            Assert.Equal("EUR", Text(form, "TORDENIA_M_081"));
            Assert.Equal("100", Text(form, "TORDENIA_M_017"));
            // Net 94.5 = 100 × 0.9 × 1.05: the 10% discount, then the 5% cost.
            Assert.Equal("94.5", Text(form, "TORDENIA_M_021"));
            Assert.Equal("100", Text(form, "TORDENIA_M_072"));

            // Gross 200 gives net 200 × 0.9 × 1.05 = 189. Saving stores landed 212.058 = 189 ×
            // 1.10 × 1.02 with the 10% transport and 2% extra costs, replacing the 111 stored
            // before.
            m_user.TypeValue(form.UniqueID, "TORDENIA_M_017", "200");
            Assert.Equal("189", Text(form, "TORDENIA_M_021"));
            m_user.PressButton(form.UniqueID, "1");

            Assert.Equal(200.0, Convert.ToDouble(Stored(item, card, 1, "GrossPurchasePrice")));
            Assert.Equal(189.0, Convert.ToDouble(Stored(item, card, 1, "NetPurchasePrice")), 6);
            Assert.Equal(212.058, Convert.ToDouble(Stored(item, card, 1, "LandedCost")), 6);
        }

        [Fact]
        public void SavedDefaultTierGoesIntoTheConfiguredGrossNetAndLandedCostPriceLists()
        {
            // Price lists 901 to 903 are set up as the gross, net and landed cost lists. ON
            // CONFLICT keeps a rerun from failing on rows an earlier run left, and the finally
            // block removes the configuration so other tests save without writing to lists.
            string[] codes = { "SELNERIO_GPPL", "SELNERIO_NPPL", "SELNERIO_LPPL" };
            try
            {
                for (int i = 0; i < codes.Length; i++)
                {
                    Exec("INSERT INTO \"OPLN\" (\"ListNum\", \"ListName\") VALUES (" + (901 + i) + ", '" + codes[i] + "') ON CONFLICT DO NOTHING");
                    Exec("INSERT INTO \"TORDENIA_CNFG\" (\"Code\", \"Name\", \"UserSign\", \"CreateDateTime\", \"Version\", \"ConvertorCode\", \"ConfigValue\") " +
                         "VALUES ('" + codes[i] + "', '" + codes[i] + "', 1, CURRENT_TIMESTAMP, 1, 'CONVINT', '" + (901 + i) + "') ON CONFLICT (\"Code\") DO UPDATE SET \"ConfigValue\" = EXCLUDED.\"ConfigValue\"");
                }
                string item, card;
                var form = ItemMasterWithPrices(out item, out card);
                // The item's rows for those lists are inserted at 0 after the form is open, so the
                // values asserted below can only come from the save.
                Exec("INSERT INTO \"ITM1\" (\"ItemCode\", \"PriceList\", \"Price\") SELECT '" + item + "', \"ListNum\", 0 FROM \"OPLN\" WHERE \"ListNum\" BETWEEN 901 AND 903");

                m_user.TypeValue(form.UniqueID, "TORDENIA_M_017", "200");
                m_user.PressButton(form.UniqueID, "1");

                Func<int, double> price = list => Convert.ToDouble(Query("SELECT \"Price\" FROM \"ITM1\" WHERE \"ItemCode\" = '" + item + "' AND \"PriceList\" = " + list));
                // These are the same numbers as in the tier test: gross 200, net 189, landed
                // 212.058.
                Assert.Equal(200.0, price(901));
                Assert.Equal(189.0, price(902), 6);
                Assert.Equal(212.058, price(903), 6);
            }
            finally
            {
                Exec("DELETE FROM \"TORDENIA_CNFG\" WHERE \"Code\" IN ('SELNERIO_GPPL', 'SELNERIO_NPPL', 'SELNERIO_LPPL')");
            }
        }

        [Fact]
        public void ChosenDefaultTierFillsTheDefaultColumnAndIsSavedAsTheOnlyDefault()
        {
            string item, card;
            var form = ItemMasterWithPrices(out item, out card);
            // The two buttons make tier 3 the default, so its gross 300 and quantity 30 (3 × 100
            // and 3 × 10) show in the default columns.
            m_user.PressButton(form.UniqueID, "TORDENIA_M_001");
            m_user.PressButton(form.UniqueID, "TORDENIA_M_047");
            Assert.Equal("300", Text(form, "TORDENIA_M_072"));
            Assert.Equal("30", Text(form, "TORDENIA_M_073"));

            // Choosing a default leaves the form mode as it is; a change of tier 1's costs does not.
            m_user.TypeValue(form.UniqueID, "TORDENIA_M_023", "3");
            // Saving moves the flag: tier 1 is stored as N and tier 3 as Y.
            m_user.PressButton(form.UniqueID, "1");
            Assert.Equal("N", Stored(item, card, 1, "IsDefault"));
            Assert.Equal("Y", Stored(item, card, 3, "IsDefault"));
        }

        [Fact]
        public void EditsOfASupplierSurviveChoosingAnotherAndComingBack()
        {
            string item, card;
            var form = ItemMasterWithPrices(out item, out card);
            var suppliers = (UI.ComboBox)form.Items.Item("TORDENIA_M_002").Specific;
            // Picks whichever of the combo entries at positions 1 and 2 is not the default
            // supplier.
            string other = suppliers.ValidValues.Item(suppliers.ValidValues.Item(1).Value == card ? 2 : 1).Value;
            // 250 is typed for the default supplier. Switching away shows the other supplier's 7,
            // and switching back shows 250 again.
            m_user.TypeValue(form.UniqueID, "TORDENIA_M_028", "250");

            m_user.SelectValue(form.UniqueID, "TORDENIA_M_002", other);
            Assert.Equal("7", Text(form, "TORDENIA_M_028"));
            m_user.SelectValue(form.UniqueID, "TORDENIA_M_002", card);
            Assert.Equal("250", Text(form, "TORDENIA_M_028"));
        }

        [Fact]
        public void SupplierWithoutADefaultTierShowsTheStoredDefaultTierOfAnother()
        {
            string item, card;
            var form = ItemMasterWithPrices(out item, out card);
            var suppliers = (UI.ComboBox)form.Items.Item("TORDENIA_M_002").Specific;
            string other = suppliers.ValidValues.Item(suppliers.ValidValues.Item(1).Value == card ? 2 : 1).Value;

            m_user.SelectValue(form.UniqueID, "TORDENIA_M_002", other);
            // The other supplier's tier shows its 7s, while the default columns keep the default
            // supplier's tier 1: gross 100 and landed 106.029 = 94.5 × 1.10 × 1.02.
            Assert.Equal("7", Text(form, "TORDENIA_M_017"));
            // The default supplier's tier 1 as the form calculated it.
            Assert.Equal("100", Text(form, "TORDENIA_M_072"));
            Assert.Equal("106.029", Text(form, "TORDENIA_M_079"));
        }

        [Fact]
        public void LandedCostOfAForeignCurrencySupplierIsConvertedAtTodaysRate()
        {
            // Today's SLR rate is set to 2; the upsert lets a rerun on the same day pass.
            Exec("INSERT INTO \"ORTT\" VALUES (CURRENT_DATE, 'SLR', 2) ON CONFLICT (\"RateDate\", \"Currency\") DO UPDATE SET \"Rate\" = 2");
            string item, card;
            var form = ItemMasterWithPrices(out item, out card, "SLR");

            Assert.Equal("SLR", Text(form, "TORDENIA_M_081"));
            // Net stays 94.5 in the supplier's currency, while landed is converted to 106.029 × 2
            // = 212.058.
            Assert.Equal("94.5", Text(form, "TORDENIA_M_021"));
            Assert.Equal("212.058", Text(form, "TORDENIA_M_024"));
        }
    }
}
