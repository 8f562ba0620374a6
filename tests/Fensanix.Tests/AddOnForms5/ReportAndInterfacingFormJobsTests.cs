/*
 * xUnit tests that drive the add-on's report and interfacing forms through a scripted client and
 * check what they show, write or change. For each test, xUnit builds a new instance, so every test
 * gets its own client, its own stocked item and its own running add-on. Tests create their data
 * through the product's providers inside transaction scopes that the connection joins. They then
 * open forms through the form factory, act through the User driver, and check the forms' data
 * tables, the status-bar and message texts, and the database. The report tests write a .rpt file
 * that names its parameters and register it as a report. They run the print inside
 * WithReportSettings, which swaps the company's stored settings and clears the process-wide
 * caches, then restores both afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.AddOnForms;
using Fensanix.Tests.Stock;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms5
{
    /// <summary>
    /// The add-on's report and interfacing forms behind the licence refusal, opened through the add-on's form
    /// factory as AddOnFormJobsTests opens them, on the test company (FENSANIX_COMPANY_DB).
    /// </summary>
    [Collection("SboGui")]
    public class ReportAndInterfacingFormJobsTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the client is already started
        /// when the stock is created and the add-on starts.
        /// </summary>
        private readonly User m_user = TestAddOn.StartClient();
        private readonly AddOnFormJobsTests.LocalizedAddOn m_addOn;
        /// <summary>
        /// Supplies the warehouse and bin codes that the tests build their partner, report and row
        /// lookups on.
        /// </summary>
        private readonly StockTests m_stock = new StockTests();
        /// <summary>
        /// This item code also suffixes the report files, the report folder and the export folder,
        /// so each test's names differ from other tests' names.
        /// </summary>
        private readonly string m_item;

        public ReportAndInterfacingFormJobsTests()
        {
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            {
                // Stocked creates the stock and gives back the item's code; the add-on starts only
                // after this data exists.
                m_stock.Stocked(connection, out m_item);
            }
            m_addOn = AddOnFormJobsTests.StartAddOn(m_user);
            // Registers table OITM for object type "4" on the scripted client.
            m_user.ObjectTables["4"] = "OITM";
        }

        public void Dispose()
        {
            // Ends the add-on that the constructor started, once per test.
            m_addOn.Dispose();
        }

        /// <summary>
        /// Builds the assertion message and the substring checks from all status-bar texts joined
        /// by " / ", then a space, then the message-box texts; for example, status ["a","b"] and
        /// boxes ["c"] give "a / b c".
        /// </summary>
        private string Texts => string.Join(" / ", m_user.Application.StatusBar.Texts) + " " + string.Join(" / ", m_user.Application.MessageBoxTexts);

        [Fact]
        public void TheOpenDocumentsReportListsAnOpenMoveOrderOnEachRefreshAndClosesIt()
        {
            int moveOrder;
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The connection joins the ambient transaction, so the provider's writes persist
                // only through scope.Complete; disposing the scope without Complete rolls them
                // back.
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                var provider = new TordeniaMoveOrderProvider(connection);
                var order = provider.CreateMoveOrder(m_stock.Warehouse, m_stock.Warehouse, 1, "Open documents " + m_item, DateTime.Today);
                provider.AddBO(order);
                // The key is read after AddBO, which is where the new move order gets its
                // DocEntry.
                moveOrder = order.DocEntry.Value;
                scope.Complete();
            }
            var form = TordeniaFormFactory.Me.CreateTordeniaOpenDocumentsReportForm();
            string uid = form.UniqueID;

            // Document type: move orders (the report's third type).
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0004", "3"));
            var rows = m_user.Application.Forms.Item(uid).DataSources.DataTables.Item("TORDENIA_03_5");
            // Scans every row index of the data table and compares each DocEntry, converted to
            // int, with the new move order's key.
            Assert.True(Enumerable.Range(0, rows.Rows.Count).Any(i => Convert.ToInt32(rows.GetValue("DocEntry", i)) == moveOrder), Texts);

            // Refreshed twice: the grid's columns come anew from each query, and its layout is made again on them.
            m_user.ClickMenu("1304");
            m_user.ClickMenu("1304");
            // Checks all the texts gathered over both refreshes, so an error from either refresh
            // fails the test.
            Assert.DoesNotContain("already exists", Texts);

            // Close with the move order's row selected, Yes to the question: the move order is closed.
            var client = m_user.Application.Forms.Item(uid);
            ((SAPbouiCOM.Grid)client.Items.Item("TORDENIA_02_5").Specific).Rows.SelectedRows.Add(
                Enumerable.Range(0, rows.Rows.Count).Single(i => Convert.ToInt32(rows.GetValue("DocEntry", i)) == moveOrder));
            // The answer is queued before the press, because the question box opens during the
            // button's handling and takes the next queued answer.
            m_user.MessageBoxAnswers.Enqueue(1);
            Assert.True(m_user.PressButton(uid, "TORDENIA_BTN_CL"));
            // Reads the status back through the client's own company connection; the value is
            // trimmed before it is compared with "C".
            Assert.Equal("C", Convert.ToString(Scalar("SELECT \"DocStatus\" FROM \"TORDENIA_MOHE\" WHERE \"DocEntry\" = " + moveOrder)).Trim());
        }

        [Fact]
        public void TheAuditTrailSearchOffersAnAuditedTablesColumnsAndOpensItsTrail()
        {
            // Its user field searches with the update tool's user query TORDENIA_USER.
            string uid = TordeniaFormFactory.Me.CreateTordeniaAuditTrailSearchForm().UniqueID;
            var client = m_user.Application.Forms.Item(uid);
            // Takes whichever table the combo lists first, so the test does not depend on one
            // particular audited table.
            string table = ((SAPbouiCOM.ComboBox)client.Items.Item("TORDENIA_0020").Specific).ValidValues.Item(0).Value;

            // The table's columns come from the catalogue (HANA's TABLE_COLUMNS).
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0020", table));
            var columns = ((SAPbouiCOM.ComboBox)client.Items.Item("TORDENIA_002").Specific).ValidValues;
            // More than one column must have been loaded for the chosen table.
            Assert.True(columns.Count > 1, Texts);
            Assert.True(m_user.PressButton(uid, "1"));

            // Pressing "1" leaves the trail form as the active form, which is how the test finds
            // it.
            var trail = m_user.Application.Forms.ActiveForm;
            Assert.Equal("TORDENIA_0021", trail.TypeEx);
            // The trail's data table must have exactly 11 columns.
            Assert.True(trail.DataSources.DataTables.Item("DT_AUDIT").Columns.Count == 11, Texts);
        }

        [Fact]
        public void ThreePlInvoicingListsTheLogisticPartnersCustomersOfThePeriod()
        {
            // The customer code is the warehouse code prefixed with "C"; for example, warehouse
            // "WH7" gives "CWH7", which is unique per test.
            string customer = "C" + m_stock.Warehouse;
            var partner = (SAPbobsCOM.BusinessPartners)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
            partner.CardCode = customer;
            partner.CardName = "3PL " + customer;
            partner.CardType = SAPbobsCOM.BoCardTypes.cCustomer;
            // The DI API's Add returns 0 on success.
            Assert.Equal(0, partner.Add());
            // a partner whose logistic partner is the customer (here the customer itself)
            Scalar("UPDATE \"OCRD\" SET \"U_TORDENIA_LBPA\" = '" + customer + "' WHERE \"CardCode\" = '" + customer + "'");
            string uid = TordeniaFormFactory.Me.CreateTordeniaThreePLInvoicingSelectionCriteriaForm().UniqueID;

            // No period: the form asks for one.
            Assert.True(m_user.PressButton(uid, "TORDENIA_0003"));
            // Checks the exact last status text.
            Assert.Equal("Set invoicing period first", m_user.Application.StatusBar.LastText);

            Assert.True(m_user.PressButton(uid, "TORDENIA_0013"), Texts);
            // Dates are typed as yyyyMMdd; the period runs from seven days ago through today, so
            // it covers the partner created just before.
            Assert.True(m_user.TypeValue(uid, "TORDENIA_0009", DateTime.Today.AddDays(-7).ToString("yyyyMMdd")), Texts);
            Assert.True(m_user.TypeValue(uid, "TORDENIA_0010", DateTime.Today.ToString("yyyyMMdd")), Texts);
            Assert.True(m_user.PressButton(uid, "TORDENIA_0003"), Texts);
            var rows = m_user.Application.Forms.Item(uid).DataSources.DataTables.Item("TORDENIA_0003");
            // The row count is added to the failure message.
            Assert.True(Enumerable.Range(0, rows.Rows.Count).Any(i => (string)rows.GetValue("CardCode", i) == customer), Texts + " rows " + rows.Rows.Count);
        }

        /// <summary>
        /// A per-item folder under the temp path; WithReportSettings deletes it after the job.
        /// </summary>
        private string ReportFolder => Path.Combine(Path.GetTempPath(), "reports-" + m_item);

        /// <summary>
        /// A report of the type whose file (in the test's reports' folder) refers to the given parameters, added
        /// through the product's providers with its type and an A4 page size.
        /// </summary>
        private int AddReport(string type, params string[] parameters)
        {
            // CreateDirectory does nothing if the folder already exists, so several reports can
            // share it.
            Directory.CreateDirectory(ReportFolder);
            // Writes one "{?NAME}" line per parameter; for example, ("P_FROMDATE","P_TODATE")
            // gives "{?P_FROMDATE}\n{?P_TODATE}\n" in the file named type + item + ".rpt".
            File.WriteAllText(Path.Combine(ReportFolder, type + m_item + ".rpt"), string.Concat(parameters.Select(p => "{?" + p + "}\n")));
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                var pageSizes = new TordeniaPageSizeProvider(connection);
                if (pageSizes.GetBO("A4") == null)
                {
                    var pageSize = pageSizes.GetNewBO();
                    pageSize.Code = pageSize.Name = "A4";
                    pageSizes.AddBO(pageSize);
                }
                var types = new TordeniaReportTypeProvider(connection);
                if (types.GetBO(type) == null)
                {
                    var reportType = types.GetNewBO();
                    reportType.Code = reportType.Name = type;
                    types.AddBO(reportType);
                }
                var reports = new TordeniaReportProvider(connection);
                var report = reports.GetNewBO();
                report.Name = type + " " + m_item;
                // The path is relative: only the file name, which sits in the folder that
                // WithReportSettings stores as the company's report path.
                report.Path = type + m_item + ".rpt";
                report.PageSizeCode = "A4";
                report.ReportTypeCode = type;
                reports.AddBO(report);
                scope.Complete();
                // The internal key, assigned by AddBO, is what the selection forms list as the
                // report's value.
                return report.InternalKey;
            }
        }

        /// <summary>
        /// Stores on the company element its database login, as the credentials form does (the report printers
        /// log on with it), and the reports' folder; gives back what was stored before.
        /// </summary>
        private static string[] StoreCompanySettings(params string[] settings)
        {
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                var companies = new TordeniaOseCompanyProvider(connection);
                var company = companies.GetFirstBO();
                // The old values are kept in the same order as the settings parameter, so passing
                // this array back restores them.
                string[] before = { company.DbUserName, company.DbPassword, company.ReportPath };
                company.DbUserName = settings[0];
                company.DbPassword = settings[1];
                company.ReportPath = settings[2];
                companies.UpdateBO(company, false, false);
                scope.Complete();
                return before;
            }
        }

        /// <summary>
        /// Runs a report job with the company's login and the reports' folder stored; what the report forms and
        /// printers keep for the process (connection string, reports' folder) is dropped before and after.
        /// </summary>
        private void WithReportSettings(Action job)
        {
            // Fails early with a hint when the machine has no printer installed.
            Assert.True(Fensanix.Foundation.Utilities.PrinterHelper.GetInstalledPrinters().Count > 0, "The report forms offer the machine's printers: install one (under Mono a CUPS queue)");
            // Stores the company database name as the login, the password from
            // FENSANIX_DB_PASSWORD or a fallback, and the report folder with a trailing "/".
            string[] before = StoreCompanySettings(ToolJob.Company, Environment.GetEnvironmentVariable("FENSANIX_DB_PASSWORD") ?? "fensanix", ReportFolder + "/");
            var statics = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
            Action drop = () =>
            {
                // Clears the cached connection string and report path through reflection, so the
                // next use reads the stored settings anew.
                typeof(Fensanix.Sbo.Logex.AddOn.Helpers.AddOnHelper).GetField("s_connectionString", statics).SetValue(null, null);
                typeof(Fensanix.Sbo.Logex.Data.Devices.CrystalReportPrinter).GetField("s_reportPath", statics).SetValue(null, null);
            };
            // Clears before the job so that values cached by earlier tests are not used.
            drop();
            try
            {
                job();
            }
            finally
            {
                // Runs even if the job throws: it restores the earlier settings, clears the caches
                // that now hold this test's values, and deletes the folder along with the .rpt
                // file.
                StoreCompanySettings(before);
                drop();
                Directory.Delete(ReportFolder, true);
            }
        }

        /// <summary>The parameters and values the add-on's report preview lists, once it shows; the preview is closed.</summary>
        private string[] PreviewedParameters()
        {
            // Reads the add-on's non-public OpenDotNetForms dictionary through reflection to find
            // the preview among its open .NET forms.
            var forms = (System.Collections.IDictionary)typeof(Fensanix.Foundation.SboGui.SboAddOn).GetProperty("OpenDotNetForms",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(m_addOn);
            Fensanix.Sbo.Logex.AddOn.Forms.CrystalReportsPreview preview = null;
            // Polls up to 300 times, sleeping 100 ms after each miss (about 30 seconds), for a
            // preview whose window handle exists.
            for (int i = 0; i < 300 && preview == null; i++, System.Threading.Thread.Sleep(100))
                preview = forms.Values.OfType<Fensanix.Sbo.Logex.AddOn.Forms.CrystalReportsPreview>().FirstOrDefault(f => f.IsHandleCreated);
            Assert.True(preview != null, Texts);
            // Invoke runs the read on the preview's own UI thread, because WinForms controls must
            // be touched from the thread that created them.
            return (string[])preview.Invoke(new Func<string[]>(() =>
            {
                var list = preview.Controls.OfType<System.Windows.Forms.ListView>().Single();
                // Each list item becomes "text=second column", for example "P_ITEMCODE=" followed
                // by the item code.
                string[] rows = list.Items.Cast<System.Windows.Forms.ListViewItem>().Select(r => r.Text + "=" + r.SubItems[1].Text).ToArray();
                preview.Close();
                return rows;
            }));
        }

        [Fact]
        public void KpiSelectionPreviewsTheChosenReportWithItsPeriod()
        {
            // A report of type KPI_PIT whose file asks for a from-date and a to-date.
            int report = AddReport("KPI_PIT", "P_FROMDATE", "P_TODATE");
            string uid = TordeniaFormFactory.Me.CreateTordeniaKPIReportSelectionCriteriaForm().UniqueID;
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0002", "KPI_PIT"), Texts);
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0005", report.ToString()), Texts);
            DateTime from = DateTime.Today.AddDays(-7);
            Assert.True(m_user.TypeValue(uid, "TORDENIA_0010", from.ToString("yyyyMMdd")), Texts);
            Assert.True(m_user.TypeValue(uid, "TORDENIA_0012", DateTime.Today.ToString("yyyyMMdd")), Texts);

            WithReportSettings(() =>
            {
                Assert.True(m_user.PressButton(uid, "TORDENIA_0004"), Texts);
                // The to-date is expected to be today plus 23:59:59.499, the end of the chosen
                // day, while the from-date is passed through unchanged.
                Assert.Equal(new[] { "P_FROMDATE=" + from, "P_TODATE=" + DateTime.Today.Add(new TimeSpan(0, 23, 59, 59, 499)) }, PreviewedParameters());
            });
        }

        [Fact]
        public void SelectReportPreviewsTheInventoryRowsItemLabelAndItsPrintEndsOnTheReportsRefusal()
        {
            int report = AddReport("ITM-LBL", "P_ITEMCODE", "P_QUANTITY");
            var parameters = new Fensanix.Sbo.Logex.Data.SearchParams.InventoryReportParams
            {
                ItemCodeFrom = m_item, ItemCodeTo = m_item, GroupBy = Fensanix.Sbo.Logex.Data.SearchParams.InventoryReportGroupByParameter.Detail
            };
            string inventory = TordeniaFormFactory.Me.CreateTordeniaInventoryReportForm(null, parameters).UniqueID;
            var client = m_user.Application.Forms.Item(inventory);
            var rows = client.DataSources.DataTables.Item("TORDENIA_0003");

            // Print labels, Item label: without a row selected the report asks for one.
            Assert.True(m_user.SelectValue(inventory, "TORDENIA_0015", "2"));
            // With no row selected, the inventory report stays the active form.
            Assert.Equal(inventory, m_user.Application.Forms.ActiveForm.UniqueID);
            Assert.Contains("NoRowSelectedCannotPrint", Texts);

            ((SAPbouiCOM.Grid)client.Items.Item("TORDENIA_0002").Specific).Rows.SelectedRows.Add(
                Enumerable.Range(0, rows.Rows.Count).Single(i => (string)rows.GetValue(10, i) == m_stock.LocationA));
            // With the LocationA row selected (column 10), the same choice now opens a new form,
            // which becomes active.
            Assert.True(m_user.SelectValue(inventory, "TORDENIA_0015", "2"));
            string uid = m_user.Application.Forms.ActiveForm.UniqueID;
            Assert.NotEqual(inventory, uid);
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0002", report.ToString()), Texts);

            WithReportSettings(() =>
            {
                Assert.True(m_user.PressButton(uid, "TORDENIA_0004"), Texts);
                Assert.Equal(new[] { "P_ITEMCODE=" + m_item, "P_QUANTITY=12" }, PreviewedParameters());
                Assert.True(m_user.PressButton(uid, "TORDENIA_0003"), Texts);
                // Waits up to about 30 seconds, since the refusal text can arrive after the press
                // returns.
                for (int i = 0; i < 300 && !Texts.Contains("no report engine"); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Contains("no report engine is installed", Texts);
            });
        }

        /// <summary>
        /// Runs SQL through a DI API recordset of the client's company and returns the first field
        /// of the first row, or null when there are no rows.
        /// </summary>
        private object Scalar(string sql)
        {
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs.RecordCount > 0 ? rs.Fields.Item(0).Value : null;
        }

        [Fact]
        public void ManualInterfacingExportsTheChosenItemToTheExportFolder()
        {
            // A per-item export folder under the temp path, deleted in the finally block.
            string folder = Path.Combine(Path.GetTempPath(), "ar-export-" + m_item);
            Directory.CreateDirectory(folder);
            string before;
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            {
                // Keeps the configured export path so it can be restored afterwards.
                before = Convert.ToString(ToolJob.Query(connection, "SELECT \"ConfigValue\" FROM \"TORDENIA_CNFG\" WHERE \"Code\" = 'IM_O_PTH'").Fields.Item(0).Value);
                // Points the export path at the folder with a trailing separator, so export file
                // names are appended directly to it.
                ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_O_PTH'", folder + Path.DirectorySeparatorChar);
            }
            try
            {
                string uid = TordeniaFormFactory.Me.CreateTordeniaManualInterfacingForm().UniqueID;

                // Picks the list row whose ItemCode is this test's item.
                Assert.True(m_user.ChooseFromList(uid, "TORDENIA_LBL002", row => (string)row["ItemCode"] == m_item));
                Assert.True(m_user.PressButton(uid, "TORDENIA_BTN002"), Texts);

                // SingleOrDefault throws if more than one file was written, and gives null if none
                // was.
                string file = Directory.GetFiles(folder).SingleOrDefault();
                Assert.True(file != null && Path.GetFileName(file).StartsWith("OITM_"), Texts);
                // The product's item interface writes every item it manages, the chosen one among them.
                Assert.Contains("<ItemNumber>" + m_item + "</ItemNumber>", File.ReadAllText(file));
                Assert.Contains(file + " : Processed", m_user.Application.StatusBar.LastMessageBoxText);
            }
            finally
            {
                using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
                {
                    // Restores the saved export path even when an assertion failed.
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_O_PTH'", before);
                }
                Directory.Delete(folder, true);
            }
        }
    }
}
