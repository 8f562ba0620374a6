/*
 * Builds its UI in code around an ActiveX browser control and writes an XML file of open routes.
 * On each resize, SetSize fits the control inside the form; it does nothing while the control
 * field is null. Inside one transaction scope and a default connection, CreateRouteFile reads the
 * warehouse start addresses and the route lines. It groups consecutive lines by DocEntry into
 * route elements. Each route lists its start stops first, followed by one stop per line. The
 * document is saved as GoogleMaps\routes.xml beside the assembly that holds TordeniaRoute and is
 * also returned.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using SAPbouiCOM;
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    #region TordeniaGoogleMapsRouteForm

    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0013", "TORDENIA_0014")]
    public class TordeniaGoogleMapsRouteForm : SboForm
    {
        #region Definitions

        private static class Definitions
        {
            public const string BROWSER_ID = "TORDENIA_0001";
            public const string PLACEHOLDER_APIKEY = "[@PlaceHolderApiKey]";
        }

        #endregion Definitions

        #region Fields

        /// <summary>
        /// Passed to the recordset-to-DataSet conversion in CreateRouteFile.
        /// </summary>
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private SboActiveX m_browserActiveX;

        #endregion Fields

        #region Constructors on Destructors

        public TordeniaGoogleMapsRouteForm(SboAddOn parent, string formUID, SboForm parentForm)
          : base(parent, formUID, parentForm)
        { }

        #endregion Constructors on Destructors

        #region Methods

        private void SetSize()
        {
            if (m_browserActiveX != null)
            {
                // This keeps a 20-pixel horizontal and a 30-pixel vertical margin. Math.Max clamps
                // each size to at least 1, so a form 15 wide gives a control width of 1 rather
                // than -5.
                m_browserActiveX.Width = Math.Max(Width - 20, 1);
                m_browserActiveX.Height = Math.Max(Height - 30, 1);
            }
        }

        protected override void OnResize()
        {
            base.OnResize();
            // The base resize runs first, so Width and Height already hold the new form size when
            // the control is fitted.
            SetSize();
        }

        XmlDocument CreateRouteFile()
        {
            XmlDocument xmlDoc = new XmlDocument();

            // Complete is reached only after both queries and the file save succeed. If any of
            // them throws, the scope is disposed without being completed.
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // Rögzített címek lekérdezése
                    var recordSet = new TordeniaCommandProviderInternal(conn).RunQuery(Gui.SboCommands.GetWarehouseAddress(conn.DbCultureInfo, conn.DbTool));
                    // The addresses are copied into a DataSet so they can be scanned by index each
                    // time a route starts. Column 0 is compared with the route DocEntry, and
                    // column 1 is the address.
                    var fixedAddress = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordSet);

                    using (var routeLinesRS = new TordeniaCommandProviderInternal(conn).RunQuery(Gui.SboCommands.GetQueryGetRouteLinesOfOpenRoutes(conn.DbCultureInfo)))
                    {
                        XmlElement root = xmlDoc.CreateElement("routes");
                        xmlDoc.AppendChild(root);

                        XmlElement routeNode = null;
                        // The -1 start value, together with the null check below, makes the first
                        // row always open a route.
                        int docEntry = -1;

                        while (!routeLinesRS.EoF)
                        {
                            // Ha az útvonal DocEntryje változott akkor létrehozzuk a következő útvonalat
                            if ((docEntry != routeLinesRS.GetTypedValue<int>("DocEntry")) || (routeNode == null))
                            {
                                routeNode = xmlDoc.CreateElement("route");
                                routeNode.SetAttribute("name", routeLinesRS.GetTypedValue<string>("Description"));
                                root.AppendChild(routeNode);
                                docEntry = routeLinesRS.GetTypedValue<int>("DocEntry");

                                // Indulási pont hozzáadása az útvonalhoz
                                for (int i = 0; i < fixedAddress.Tables[0].Rows.Count; i++)
                                {
                                    // Column 0 is unboxed as an int. Every matching row adds a
                                    // start stop, so two matches give two leading stops, and no
                                    // match gives a route that holds only customer stops.
                                    if ((int)(fixedAddress.Tables[0].Rows[i][0]) == docEntry)
                                    {
                                        XmlElement firstStop = xmlDoc.CreateElement("stop");
                                        firstStop.SetAttribute("address", fixedAddress.Tables[0].Rows[i][1].ToString());

                                        routeNode.AppendChild(firstStop);
                                    }
                                }
                            }

                            // Útvonalpontok hozzáadása
                            XmlElement stop = xmlDoc.CreateElement("stop");
                            // Only a DocEntry change opens a new route, so the lines of one route
                            // must come back next to each other. Rows ordered 5, 7, 5 would give
                            // two separate route elements for 5.
                            stop.SetAttribute("name", routeLinesRS.GetTypedValue<string>("CardName"));
                            stop.SetAttribute("address", routeLinesRS.GetTypedValue<string>("ShipToAddress"));

                            routeNode.AppendChild(stop);

                            routeLinesRS.MoveNext();
                        }

                        string assemblyLoc = Path.GetDirectoryName(Assembly.GetAssembly(typeof(TordeniaRoute)).Location);
                        // Save overwrites any existing routes.xml, and the GoogleMaps folder must
                        // already exist.
                        xmlDoc.Save(assemblyLoc + @"\GoogleMaps\routes.xml");
                    }
                }

                transactionScope.Complete();
            }

            // The returned document holds the same content that was written to disk.
            return xmlDoc;
        }

        #endregion Methods
    }

    #endregion
}
