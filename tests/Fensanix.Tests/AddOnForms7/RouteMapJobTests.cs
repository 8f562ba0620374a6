/*
 * Plans today's route from a one-stop template for a fresh warehouse and customer, adds the
 * customer's order to it, and sets the G_APIKEY configuration value to a test key. It then opens
 * the route map embedded in a client form and checks the browser's address and the generated page
 * and routes.xml. The database setup runs before the client and add-on start. The key and keySet
 * locals carry the old key to the outer finally, which puts it back before stopping the add-on.
 */
using System;
using System.IO;
using System.Linq;
using System.Transactions;
using System.Windows.Forms;
using CefSharp.WinForms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.RouteGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.AddOnForms;
using Fensanix.Tests.Notification;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms7
{
    /// <summary>
    /// The route map (menu TORDENIA_0014) behind the licence refusal, opened through the add-on's form factory
    /// inside a client form, on today's route of a customer with an order (NotificationPickingTests.Setup) of
    /// the test company (FENSANIX_COMPANY_DB). The browser stand-in renders nothing: no page is fetched.
    /// </summary>
    [Collection("SboGui")]
    public class RouteMapJobTests
    {
        /// <summary>
        /// Falls back to SBOTEST when the environment variable is unset.
        /// </summary>
        private static readonly string s_company = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST";

        [Fact]
        public void RouteMapWritesTheOpenRoutesStopsAndTheApiKeyIntoItsPageAndLoadsIt()
        {
            var stock = new NotificationPickingTests();
            // One code serves as warehouse code, customer card code and template code, so every
            // later lookup and assertion keys on it.
            string code = stock.m_code;
            int route;
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                stock.Setup(connection);
                // These address fields produce the start stop's address asserted in the page, with
                // the street equal to the code.
                ToolJob.Run(connection, "UPDATE \"OWHS\" SET \"Country\" = 'BE', \"City\" = 'Gent', \"ZipCode\" = '9000', \"Street\" = @1 WHERE \"WhsCode\" = @1", code);
                // The card name becomes the stop name asserted later, for example "Customer "
                // followed by the code.
                ToolJob.Run(connection, "UPDATE \"OCRD\" SET \"CardName\" = 'Customer ' || @1 WHERE \"CardCode\" = @1", code);
                var templates = new TordeniaRouteTemplateProvider(connection);
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // Enlisting puts the provider's writes on this connection into the ambient
                    // transaction, so they commit only when scope.Complete runs.
                    connection.EnlistTransaction(Transaction.Current);
                    TordeniaRouteTemplate template = templates.GetNewBO();
                    template.Code = template.Name = code;
                    template.StandardLoadingDock = "D" + code;
                    TordeniaRouteTemplateLine stop = templates.GetNewStop(template);
                    stop.CardCode = code;
                    stop.ShipToCode = "SHIP";
                    stop.Sequence = 1;
                    template.Stops.Add(stop);
                    templates.AddBO(template);
                    scope.Complete();
                }
            }
            var user = TestAddOn.StartClient();
            var addOn = AddOnFormJobsTests.StartAddOn(user);
            string key = null;
            // keySet turns true only after the scope that changed the key completes, so the
            // finally restores the key only when the change was committed.
            bool keySet = false;
            try
            {
                // Today's route planned from the template, then the customer's order added to it as the route
                // detail adds a chosen customer.
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    // Template code and warehouse code are the same value here; the returned route
                    // number is what ExtendRouteWithBusinessPartner takes below.
                    route = new DateTemplateRouteGenerator(db).MakeRouteForDateTemplateAndWarehouse(DateTime.Today, code, code);
                    scope.Complete();
                }
                using (SboConnection connection = ToolJob.OpenCompany(s_company))
                {
                    stock.Order(connection);
                }
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    Assert.True(new DateTemplateRouteGenerator(db).ExtendRouteWithBusinessPartner(route, code));
                    // The API key, as the company designer's configuration values set it.
                    var configs = new TordeniaConfigProvider(db);
                    using (var config = configs.GetBO("G_APIKEY"))
                    {
                        // The old value is kept, possibly null, so the finally can write it back
                        // exactly.
                        key = config.ConfigValue;
                        config.ConfigValue = "MP-KEY-" + code;
                        configs.UpdateBO(config, false, false);
                    }
                    scope.Complete();
                    keySet = true;
                }
                // With embedding on, the map is hosted in a client container form, whose private
                // m_dotNetForm field is read below.
                addOn.SetShouldEmbedDotNetFormsDelegate(() => true);

                TordeniaFormFactory.Me.CreateTordeniaGoogleMapsRouteForm();

                // The form that is active right after the factory call is taken to be the route
                // map's container.
                string uid = user.Application.Forms.ActiveForm.UniqueID;
                try
                {
                    // Polls because the container may not hold the .NET form yet when the factory
                    // returns.
                    var form = WaitFor(() => typeof(Fensanix.Foundation.SboGui.Forms.TordeniaDotNetContainerForm).GetField("m_dotNetForm", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .GetValue(addOn.GetSboFormByUID(uid)) as Form);
                    // Controls are read on the form's own thread through Invoke; Single throws
                    // unless exactly one RoutesMap control holds exactly one browser.
                    string address = (string)form.Invoke(new Func<string>(() => form.Controls.Find("RoutesMap", true).Single().Controls.OfType<ChromiumWebBrowser>().Single().Address));
                    string folder = Path.GetDirectoryName(typeof(TordeniaRoute).Assembly.Location);
                    Assert.Equal(folder + "\\GoogleMaps\\GoogleMap_Generated.html", address);
                    string page = File.ReadAllText(Path.Combine(folder, "GoogleMaps", "GoogleMap_Generated.html"));
                    // The trailing "&" checks that the key parameter ends right after the test
                    // key.
                    Assert.Contains("key=MP-KEY-" + code + "&", page);
                    // The route starts at its loading dock's warehouse and stops at the customer's ship-to address.
                    Assert.Contains("<stop address=\"BE Gent  9000 " + code + " \" />", page);
                    Assert.Contains("<stop name=\"Customer " + code + "\" address=\"Antwerp\" />", page);
                    Assert.Contains("<stop name=\"Customer " + code + "\" address=\"Antwerp\" />", File.ReadAllText(Path.Combine(folder, "GoogleMaps", "routes.xml")));
                }
                finally
                {
                    // Closing sits in its own finally so the embedded form is closed even when an
                    // assertion fails, before the add-on stops.
                    AddOnFormJobsTests.CloseEmbedded(user, addOn, uid);
                }
            }
            finally
            {
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                using (var config = keySet ? new TordeniaConfigProvider(db).GetBO("G_APIKEY") : null)
                {
                    if (config != null)
                    {
                        config.ConfigValue = key;
                        new TordeniaConfigProvider(db).UpdateBO(config, false, false);
                    }
                    scope.Complete();
                }
                AddOnFormJobsTests.StopAddOn(addOn);
            }
        }

        /// <summary>
        /// Calls get every 100 ms until it returns non-null or 30 seconds pass, at most about 300
        /// calls. The loop still sleeps once after a hit before its condition ends it.
        /// </summary>
        private static T WaitFor<T>(Func<T> get) where T : class
        {
            T value = null;
            for (var watch = System.Diagnostics.Stopwatch.StartNew(); value == null && watch.Elapsed < TimeSpan.FromSeconds(30); System.Threading.Thread.Sleep(100))
                value = get();
            // IsAssignableFrom fails on null, so a timeout fails the test instead of returning
            // null.
            return Assert.IsAssignableFrom<T>(value);
        }
    }
}
