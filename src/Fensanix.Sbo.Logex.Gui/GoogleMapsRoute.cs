/*
 * Shows the open routes on a map in an embedded Chromium browser. The constructor starts the
 * browser and reads the G_APIKEY configuration entry. It then gets route XML from CreateRouteFile
 * and puts the key and that XML into the GoogleMap.html template next to the assembly. The result
 * is written to GoogleMap_Generated.html, which the browser then loads. CreateRouteFile reads
 * warehouse addresses and route lines in one transaction scope. It also saves the XML as
 * routes.xml in the same folder.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;


using CefSharp;
using CefSharp.WinForms;

using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Forms;
using System.Xml;
using System.Transactions;
using System.IO;
using System.Reflection;



namespace Fensanix.Sbo.Logex.Gui
{
    public class GoogleMapsRoute : BaseUserControl
    {
        private static class Definitions
        {
            public const string BROWSER_ID = "TORDENIA_0001";

            /// <summary>
            /// Token in the HTML template that is replaced with the configured API key.
            /// </summary>
            public const string PLACEHOLDER_APIKEY = "[@PlaceHolderApiKey]";
        }

        



        #region Constructor, Destructor

        public GoogleMapsRoute()
        {
            // CefSharp must be initialized before the first ChromiumWebBrowser is created, so this
            // call comes before the browser is constructed.
            CefBrowserInitializer.EnsureInitialized();

            browser = new ChromiumWebBrowser();
            this.Controls.Add(browser);
            browser.Dock = DockStyle.Fill;

            InitializeComponent();

            // The empty instance is replaced by the G_APIKEY record, whose ConfigValue is put into
            // the page.
            TordeniaConfig config = new TordeniaConfig();
            using (var xDbConnection = Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
            {
                config = new TordeniaConfigProvider(xDbConnection).GetBO("G_APIKEY");

            }
            this.Location = new Point(400, 100);

           XmlDocument xdoc= this.CreateRouteFile();

            // The template is read from the GoogleMaps folder beside the assembly that holds
            // TordeniaRoute; if it is missing, ReadAllText throws and the control is not created.
            var path = Path.GetDirectoryName(Assembly.GetAssembly(typeof(TordeniaRoute)).Location);

            string strhtml = File.ReadAllText(path + "\\" + "GoogleMaps" + "\\" + @"GoogleMap.html");
            strhtml=strhtml.Replace(Definitions.PLACEHOLDER_APIKEY, config.ConfigValue);
            // The route XML is inserted into the page as raw markup.
            strhtml = strhtml.Replace("[XMLContent]", xdoc.InnerXml);

            // Each new control overwrites the generated page, so the last control created decides
            // the file's content.
            File.WriteAllText(path + "\\" + "GoogleMaps" + "\\" + @"GoogleMap_Generated.html", strhtml);

            browser.LoadUrl(path + "\\"+"GoogleMaps"+"\\" +@"GoogleMap_Generated.html");
        }

        /// <summary>
        /// Builds a routes element with one route per DocEntry. Each route starts with its
        /// warehouse address stops, followed by one stop per route line.
        /// </summary>
        private XmlDocument CreateRouteFile()
        {

            XmlDocument doc = new XmlDocument();


            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {

                using (var xDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                {
                    ISboRecordset cmdWarehouseAddressRS = new TordeniaCommandProviderInternal(xDbConnection).RunQuery(SboCommands.GetWarehouseAddress(xDbConnection.DbCultureInfo, xDbConnection.DbTool));

                    // In the first table, column 0 is compared with DocEntry and column 1 supplies
                    // the warehouse address.
                    DataSet cmdWarehouseAddressDS = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, cmdWarehouseAddressRS);


                    using (ISboRecordset openRoutesRS = new TordeniaCommandProviderInternal(xDbConnection).RunQuery(SboCommands.GetQueryGetRouteLinesOfOpenRoutes(xDbConnection.DbCultureInfo)))
                    {
                        XmlElement routes = doc.CreateElement("routes");
                       
                        doc.AppendChild(routes);

                        XmlElement route = null;
                        int lastDocEntry = -1;
                        while (!openRoutesRS.EoF)
                        {
                            // A new route starts only when DocEntry changes from the previous row,
                            // so grouping depends on the query returning rows ordered by DocEntry.
                            // For example, rows with entries 5,5,7 give two routes, while 5,7,5
                            // give three.
                            if ((lastDocEntry != openRoutesRS.GetTypedValue<int>("DocEntry")) || (route==null))
                            {
                                route = doc.CreateElement("route");
                                route.SetAttribute("name", openRoutesRS.GetTypedValue<string>("Description"));
                                routes.AppendChild(route);
                                lastDocEntry = openRoutesRS.GetTypedValue<int>("DocEntry");

                                //add storage address
                                for(int i=0; i< cmdWarehouseAddressDS.Tables[0].Rows.Count; i++)
                                {
                                    // The cast needs column 0 to hold a boxed int; any other type
                                    // throws InvalidCastException.
                                    if ((int)cmdWarehouseAddressDS.Tables[0].Rows[i][0] == lastDocEntry)
                                    {

                                        // Warehouse stops carry only an address, with no name
                                        // attribute.
                                        XmlElement stopstart = doc.CreateElement("stop");
                                        stopstart.SetAttribute("address", cmdWarehouseAddressDS.Tables[0].Rows[i][1].ToString());
                                        route.AppendChild(stopstart);
                                    }
                                }
                            }


                            // Every recordset row adds exactly one customer stop to the current
                            // route.
                            XmlElement stop = doc.CreateElement("stop");
                                stop.SetAttribute("name", openRoutesRS.GetTypedValue<string>("CardName"));
                                stop.SetAttribute("address", openRoutesRS.GetTypedValue<string>("ShipToAddress"));
                                route.AppendChild(stop);

                            openRoutesRS.MoveNext();
                        }

                        var path = Path.GetDirectoryName(Assembly.GetAssembly(typeof(TordeniaRoute)).Location);
                        doc.Save(path + "\\" + "GoogleMaps" + "\\" + @"routes.xml");
                    }

                }

                  
               
                
                // Complete is reached only if nothing above threw; otherwise the scope is disposed
                // without it and the transaction is not committed.
                transaction.Complete();
            }
            return doc;

           
        }

        protected override void Dispose(bool disposing)
        {
            // Container components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
           
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RoutesMap";
            this.Size = new Size(1355, 520);
        }

        #endregion

        #region Properties
        private ChromiumWebBrowser browser;
        private System.ComponentModel.IContainer components;

        private Rectangle m_dragStartRect = Rectangle.Empty;
        #endregion

        #region General Methods


        /// <summary>
        /// Passes the localizer to the base control and, when the host is a
        /// TordeniaStandardControlForm, sets that form's localization key.
        /// </summary>
        public override Fensanix.Foundation.Globalization.Localizer ScreenLocalizer
        {
            set
            {
                base.ScreenLocalizer = value;
                if (base.Parent is TordeniaStandardControlForm)
                {
                    ((TordeniaStandardControlForm)base.Parent).LocalizationKey = "Logex.AddOn.RoutesMap";
                }
            }
        }
        #endregion

        /// <summary>
        /// Logger passed to the recordset-to-DataSet conversion in CreateRouteFile.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

}
