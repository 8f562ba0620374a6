/*
 * Reads purchase-order XML files into sales order data and writes sales order data back out as XML
 * bytes. ImportSalesOrder loads one file, turns every BE2NET_PO_NEW element under the first
 * BE2NET_PO_INBOX element into a single-line order through ReadSalesOrderInfo, and then hands each
 * order to TordeniaSalesOrderProvider. ReadSalesOrderInfo builds a key from the Division and
 * padded VendorCode values and uses it to resolve the warehouse, business partner card code and
 * currency from three lookup tables. It also queries the connection for the default ship-to
 * address and the internal item code. Export works independently of the import path and serialises
 * one order and its lines into a Document XML held in memory.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.Garritix.Data.Extensions.Interfacing
{
    /// <summary>
    /// An instance builds its three lookup tables on first use and keeps them, so one instance can
    /// import many files without rebuilding them.
    /// </summary>
    public class SboSalesOrderInterface : ISboSalesOrderInterface
    {

        /// <summary>
        /// Log file instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Maps a key of Division followed by the five-digit vendor code to the order's business
        /// partner card code. ReadSalesOrderInfo throws for any key missing here, so supporting a
        /// new division and vendor pair starts with an entry in this table.
        /// </summary>
        private Dictionary<string, string> m_cardCodeReferences;
        public Dictionary<string,string> CardCodeReferences
        {
            get
            {
                // The table is built once on first access and reused afterwards. Dictionary.Add
                // throws ArgumentException on a duplicate key, so each key may appear only once in
                // the list below.
                if (m_cardCodeReferences == null)
                {
                    m_cardCodeReferences = new Dictionary<string, string>();
                    m_cardCodeReferences.Add("AID73394", "797466");
                    m_cardCodeReferences.Add("AID72024", "797466");
                    m_cardCodeReferences.Add("AID75419", "797466");
                    m_cardCodeReferences.Add("AID74436", "797466");
                    m_cardCodeReferences.Add("CRP73394", "797465");
                    m_cardCodeReferences.Add("CRP75419", "797465");
                    m_cardCodeReferences.Add("CRP72024", "797465");
                    m_cardCodeReferences.Add("AII73394", "779056");
                    m_cardCodeReferences.Add("AII72024", "779056");
                    m_cardCodeReferences.Add("AIF73394", "797416");
                    m_cardCodeReferences.Add("AIF75419", "797416");
                    m_cardCodeReferences.Add("AIF72024", "797416");
                    m_cardCodeReferences.Add("AIF74436", "797416");
                    m_cardCodeReferences.Add("AIP72024", "779092");

                    m_cardCodeReferences.Add("CAI01065", "779546");
                    m_cardCodeReferences.Add("ITR50603", "797381");
                    m_cardCodeReferences.Add("WCO08515", "860507");
                    m_cardCodeReferences.Add("PNE00930", "788669");
                }
                return m_cardCodeReferences;
            }
        }
        /// <summary>
        /// Gives the document currency for each key. It holds the same 18 keys as
        /// CardCodeReferences, so every key that passes the card code lookup also finds a currency
        /// here.
        /// </summary>
        private Dictionary<string, string> m_currencyCodeReferences;
        public Dictionary<string, string> CurrencyCodeReferences
        {
            get
            {
                if (m_currencyCodeReferences == null)
                {
                    m_currencyCodeReferences = new Dictionary<string, string>();
                    m_currencyCodeReferences.Add("AID73394", "EUR");
                    m_currencyCodeReferences.Add("AID72024", "USD");
                    m_currencyCodeReferences.Add("AID75419", "EUR");
                    m_currencyCodeReferences.Add("AID74436", "USD");
                    m_currencyCodeReferences.Add("CRP73394", "EUR");
                    m_currencyCodeReferences.Add("CRP75419", "EUR");
                    m_currencyCodeReferences.Add("CRP72024", "USD");
                    m_currencyCodeReferences.Add("AII73394", "EUR");
                    m_currencyCodeReferences.Add("AII72024", "USD");
                    m_currencyCodeReferences.Add("AIF73394", "EUR");
                    m_currencyCodeReferences.Add("AIF75419", "EUR");
                    m_currencyCodeReferences.Add("AIF72024", "USD");
                    m_currencyCodeReferences.Add("AIF74436", "USD");
                    m_currencyCodeReferences.Add("AIP72024", "USD");

                    m_currencyCodeReferences.Add("CAI01065", "EUR");
                    m_currencyCodeReferences.Add("ITR50603", "EUR");
                    m_currencyCodeReferences.Add("WCO08515", "EUR");
                    m_currencyCodeReferences.Add("PNE00930", "EUR");
                }
                return m_currencyCodeReferences;
            }
        }
        
        /// <summary>
        /// Lists the keys whose line warehouse is taken from this table. Every other key falls back
        /// to warehouse "01" in ReadSalesOrderInfo.
        /// </summary>
        private Dictionary<string, string> m_specialWarehouses;
        public Dictionary<string, string> SpecialWarehouses
        {
            get
            {
                if (m_specialWarehouses == null)
                {
                    m_specialWarehouses = new Dictionary<string, string>();
                    m_specialWarehouses.Add("CRP75419", "01");
                    m_specialWarehouses.Add("AIF75419", "01");
                }
                return m_specialWarehouses;
            }
        }

        /// <summary>
        /// Returns the full paths of the .xml files directly inside inputPath, without searching
        /// subfolders; each path can then be passed to ImportSalesOrder. Directory.GetFiles throws
        /// DirectoryNotFoundException when the folder does not exist.
        /// </summary>
        public string[] GetFiles(string inputPath)
        {
            return Directory.GetFiles(inputPath, "*.xml");
        }


        /// <summary>
        /// Holds the element names and user field names used by the import. DELIVERYORDERHEADER and
        /// DATE_FORMAT drive the parsing, and the UDF_ names are the keys written into the
        /// UserFields dictionaries of the order and its line.
        /// </summary>
        public static class Definitions
        {
            public const string MAIN_WAREHOUSE_CODE_VALUE = "01";

            public const string DATE_FORMAT = "yyyy-MM-dd";
            public const string DELIVERYORDERHEADER = "BE2NET_PO_NEW";
            public const string ROOTNODE = "BE2NET_PO_INBOX";

            #region Delivery Note Nodes

            /// <summary>
            /// ReadSalesOrderInfo's switch compares these names with child element names by exact,
            /// case-sensitive match. Child elements whose names have no case in that switch are
            /// skipped.
            /// </summary>
            public const string ITEM_CODE = "ItemNumber";
            public const string ITEM_NAME = "Description";
            public const string PO_NUMBER = "PurchaseOrderNumber";
            public const string DIVISION = "Division";
            public const string VENDOR_CODE = "VendorCode";
            public const string DRAWING_EDITION = "DrawingEdition";
            public const string QUANTITY = "Quantity";
            public const string UOM = "UnitOf";
            public const string LOCATION = "Location";
            public const string PACKING_CODE = "PackingCode";
            public const string PACKING_INSTRUCTIONS = "PackingInstruction";
            public const string DELIVERY_DATE = "DeliveryDate";
            public const string DELIVERY_TIMEFRAME = "DeliveryTimeFrame";
            public const string DUE_DATE = "DueDate";
            public const string DUE_TIMEFRAME = "DueTimeFrame";
            public const string CREATION_DATETIME = "CreationDateTime";
            public const string COMPANY_CODE = "CompanyCode";
            public const string PLANNER_CODE = "PlannerCode";
            public const string PLANNER_EMAIL = "PlannerEmail";
            public const string SHOP_ORDER_NUMBER = "ShopOrderNumber";
            public const string FPO_REFERENCE = "FPOReference";
            public const string ACTION_DATETIME = "ActionDateTime";

            /// <summary>
            /// These line user fields receive raw XML values: the division, the padded vendor code,
            /// the description, the location and the shop order number.
            /// </summary>
            public const string UDF_Division = "U_GT_ExtraInfo1";
            public const string UDF_VendorCode = "U_GT_ExtraInfo2";
            public const string UDF_ItemCustomDescription = "U_GT_ExtraInfo3";
            public const string UDF_Location = "U_GT_ExtraInfo4";
            public const string UDF_ShopOrderNumber = "U_GT_ExtraInfo5";

            /// <summary>
            /// This header user field is set to VALUE_Carrier on every imported order.
            /// </summary>
            public const string UDF_Carrier = "U_GT_Carrier";
            public const string VALUE_Carrier = "Distri Log";

            /// <summary>
            /// This line user field receives the parsed delivery date, which is the same value the
            /// order gets as DocDueDate.
            /// </summary>
            public const string UDF_DeliveryDate = "U_GT_DelDate";

            #endregion
        }

        public static class IDs
        {
            public const string ExtCode = "DESOINT";
        }

        /// <summary>
        /// Throws FensanixException when the file does not exist. Otherwise it parses every order
        /// element before importing any of them, so a parse failure in any order (a bad date, an
        /// unknown key or an unknown item) stops the call before anything reaches the provider.
        /// Returns the provider result of the first order, or -1 when the file holds no order
        /// element.
        /// </summary>
        public int ImportSalesOrder(string filePath, SboConnection conn)
        {
            FileInfo xmlFile = new FileInfo(filePath);
            if (!xmlFile.Exists)
            {
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }
            XmlDocument doc = new XmlDocument();
            // XmlDocument.Load throws XmlException on malformed XML, before any order is read.
            doc.Load(xmlFile.FullName);

            // Only the first BE2NET_PO_INBOX element found at any depth is processed; any further
            // inbox elements in the same file are ignored.
            XmlNode root = doc.GetElementsByTagName("BE2NET_PO_INBOX")[0];

            List<SboSalesOrderData> salesOrderList = new List<SboSalesOrderData>();


            // check all the delivery notes 
            for (XmlNode salesOrder = root.FirstChild; salesOrder != null; salesOrder = salesOrder.NextSibling)
            {
                // Direct children with other names, including whitespace and comment nodes, are
                // skipped. Each matching element yields exactly one order with one line.
                if (salesOrder.Name == Definitions.DELIVERYORDERHEADER)
                {
                    SboSalesOrderData salesOrderAdd = new SboSalesOrderData();
                    ReadSalesOrderInfo(salesOrder, salesOrderAdd, conn);
                    salesOrderList.Add(salesOrderAdd);
                }
            }

            // One provider instance imports every order of the file over the same connection, in
            // file order.
            var tordeniaSalesOrderProvider = new TordeniaSalesOrderProvider(conn);
            if (salesOrderList.Count > 0)
            {
                List<int> results = new List<int>();
                foreach (SboSalesOrderData salesOrderData in salesOrderList)
                {
                    int result = tordeniaSalesOrderProvider.ImportSalesOrderData(salesOrderData);
                    results.Add(result);
                }

                if (results.Count == salesOrderList.Count)
                {
                    return results[0];
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds a SELECT that looks up the internal ItemCode in OSCN for the row whose CardCode
        /// and Substitute equal the given values. Both values pass through
        /// FormatAndEscapeColumnValue with the database culture before they are appended.
        /// </summary>
        private string GetQueryGetItemCodeByCatalogNumber(string cardCode, string itemCatalogNo, CultureInfo cultureDatabase)
        {
            StringBuilder selectCommand = new StringBuilder(100);
            selectCommand.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "OSCN", "ItemCode");

            // FROM
            selectCommand.Append(" FROM ");
            selectCommand.Append(SqlCommandHelper.EscapeTableName("OSCN"));

            // WHERE
            selectCommand.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "OSCN", "CardCode");
            selectCommand.Append(" = ");
            selectCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureDatabase));

            selectCommand.Append(" AND ");

            SqlCommandHelper.AddTableColumnName(selectCommand, "OSCN", "Substitute");
            selectCommand.Append(" = ");
            selectCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCatalogNo, cultureDatabase));

            return selectCommand.ToString();
        }

        /// <summary>
        /// Builds a SELECT of the partner's default ship-to address. The OCRD row's ShipToDef names
        /// a CRD1 address that has the same CardCode and AdresType 'S', and the WHERE clause
        /// filters on cardCode. The caller reads the columns by name, so their order in the SELECT
        /// does not matter.
        /// </summary>
        private string GetQueryGetDefaultShipToAddressDetails(string cardCode, CultureInfo cultureDatabase)
        {
            StringBuilder selectCommand = new StringBuilder(100);
            selectCommand.Append("SELECT ");

            SqlCommandHelper.AddTableColumnName(selectCommand, "OCRD", "Address");
            selectCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "CRD1", "Street");
            selectCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "CRD1", "City");
            selectCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "CRD1", "ZipCode");
            selectCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "CRD1", "Country");
            selectCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "CRD1", "GlblLocNum");

            // FROM
            selectCommand.Append(" FROM ");
            selectCommand.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            selectCommand.Append(" INNER JOIN ");
            selectCommand.Append(SqlCommandHelper.EscapeTableName("CRD1"));
            selectCommand.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "OCRD", "ShipToDef");
            selectCommand.Append(" = ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "CRD1", "Address");
            selectCommand.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "OCRD", "CardCode");
            selectCommand.Append(" = ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "CRD1", "CardCode");
            selectCommand.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "CRD1", "AdresType");
            selectCommand.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("S", cultureDatabase));

            // WHERE
            selectCommand.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(selectCommand, "CRD1", "CardCode");
            selectCommand.Append(" = ");
            selectCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureDatabase));

            return selectCommand.ToString();
        }

        /// <summary>
        /// Fills one order and its single line from the children of one order element. The steps
        /// after the loop need the complete divisionVendor key, so they run only after every child
        /// has been read. Throws when the key has no card code or when the item cannot be resolved.
        /// </summary>
        private void ReadSalesOrderInfo(XmlNode listNode, SboSalesOrderData salesOrder, SboConnection conn)
        {
            SboSalesOrderLineData line = new SboSalesOrderLineData();
            // divisionVendor gets Division put in front and the padded vendor code put behind, so
            // the key comes out the same whichever of the two elements appears first.
            string divisionVendor = "";

            for (XmlNode child = listNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    // ParseExact accepts only the exact yyyy-MM-dd form, so a one-digit month or
                    // day throws FormatException. The date becomes the order's DocDueDate and is
                    // copied into the line's delivery-date user field.
                    case Definitions.DELIVERY_DATE:
                        string dateInString = child.InnerText;
                        salesOrder.DocDueDate = DateTime.ParseExact(dateInString, Definitions.DATE_FORMAT, null);
                        line.UserFields[Definitions.UDF_DeliveryDate] = salesOrder.DocDueDate;
                        break;

                    // The XML item number starts out as the customer's reference. The catalog
                    // lookup below may replace it with the internal item code.
                    case Definitions.ITEM_CODE:
                        line.ItemCode = child.InnerText;
                        break;

                    case Definitions.ITEM_NAME:
                        line.UserFields[Definitions.UDF_ItemCustomDescription] = child.InnerText;
                        break;

                    case Definitions.QUANTITY:
                        line.Quantity = XmlConvert.ToDouble(child.InnerText.Trim());
                        break;

                    case Definitions.UOM:
                        line.Uom = child.InnerText;
                        break;

                    case Definitions.PO_NUMBER:
                        salesOrder.NumAtCard = child.InnerText;
                        break;

                    case Definitions.DIVISION:
                        // Division is put in front of the key. With Division "AIF" and VendorCode
                        // "75419" the key is "AIF75419" in either element order, and that key
                        // finds warehouse "01" in SpecialWarehouses.
                        divisionVendor = child.InnerText + divisionVendor;
                        line.UserFields[Definitions.UDF_Division] = child.InnerText;
                        break;

                    case Definitions.VENDOR_CODE:
                        // The vendor code is left-padded with zeros to at least five characters,
                        // so "8515" becomes "08515"; longer values stay as they are. The padded
                        // value is both appended to the key and stored in the vendor user field.
                        string vendorCode = child.InnerText.PadLeft(5, '0');
                        divisionVendor = divisionVendor + vendorCode;
                        line.UserFields[Definitions.UDF_VendorCode] = vendorCode;
                        break;

                    case Definitions.LOCATION:
                        line.UserFields[Definitions.UDF_Location] = child.InnerText;
                        break;

                    case Definitions.SHOP_ORDER_NUMBER:
                        line.UserFields[Definitions.UDF_ShopOrderNumber] = child.InnerText;
                        break;

                    default:
                        break;
                }
            }

            string warehouseCode;
            // Keys that are missing from SpecialWarehouses fall back to warehouse "01".
            if (!SpecialWarehouses.TryGetValue(divisionVendor, out warehouseCode))
            {
                warehouseCode = "01";
            }
            line.WarehouseCode = warehouseCode;

            string cardCode;
            // An unknown key throws in the else branch, and that aborts the whole file in
            // ImportSalesOrder before anything is imported.
            if (CardCodeReferences.TryGetValue(divisionVendor, out cardCode))
            {
                salesOrder.CardCode = cardCode;

                var tordeniaBusinessPartnerProvider = new TordeniaBusinessPartnerProvider(conn);
                // The ship-to query uses the CardCode of the loaded business partner object rather
                // than the looked-up string.
                TordeniaBusinessPartner businessPartnerInfo = tordeniaBusinessPartnerProvider.GetBO(salesOrder.CardCode);

                string query = GetQueryGetDefaultShipToAddressDetails(businessPartnerInfo.CardCode, conn.DbCultureInfo);
                // Only the first row is read. When there is no row, ShipTo keeps whatever values
                // it held before.
                using (ISboRecordset oRs = SboRecordsetHelper.RunQuery(s_log, query, conn))
                {
                    if (!oRs.EoF)
                    {
                        salesOrder.ShipTo.Street = oRs["Street"] as string;
                        salesOrder.ShipTo.City = oRs["City"] as string;
                        salesOrder.ShipTo.PostalCode = oRs["ZipCode"] as string;
                        salesOrder.ShipTo.CountryCode = oRs["Country"] as string;
                        salesOrder.ShipTo.GLN = oRs["GlblLocNum"] as string;
                    }
                }
                
                bool itemFound = false;

                // First tries to translate the customer's item number through the partner's
                // catalog. A hit replaces line.ItemCode with the internal code.
                query = GetQueryGetItemCodeByCatalogNumber(cardCode, line.ItemCode, conn.DbCultureInfo);
                using (ISboRecordset oRs = SboRecordsetHelper.RunQuery(s_log, query, conn))
                {
                    if (!oRs.EoF)
                    {
                        line.ItemCode = oRs["ItemCode"] as string;
                        itemFound = true;
                    }
                }

                // Without a catalog hit, the number itself is checked as an internal item code.
                // Only a non-null result from GetItemInfo counts as found.
                if (!itemFound)
                {
                    var itemProvider = new TordeniaItemAllConnectionsProvider(conn);
                    itemFound = itemProvider.GetItemInfo(line.ItemCode) != null;
                }

                if (!itemFound)
                {
                    // The message carries the item reference that could not be matched and the
                    // card code it was looked up under.
                    throw new Exception(String.Format("Item not found for reference {0} and card code {1}", line.ItemCode, cardCode));
                }
            }
            else
            {
                throw new Exception(String.Format("Business partner code not found for reference {0}", divisionVendor));
            }

            string currencyCode;
            // A missing key would leave DocCurrency as it was.
            if (CurrencyCodeReferences.TryGetValue(divisionVendor, out currencyCode))
            {
                salesOrder.DocCurrency = currencyCode;
            }

            // Every imported order gets the fixed carrier value and is marked as not allowing
            // multiple deliveries.
            salesOrder.UserFields[Definitions.UDF_Carrier] = Definitions.VALUE_Carrier;
            salesOrder.AllowMultipleDeliveries = false;

            // The Contains check keeps the same line from being added twice to the order.
            if (!salesOrder.Lines.Contains(line))
            {
                salesOrder.Lines.Add(line);
            }
        }

        /// <summary>
        /// Serialises one order into a Document root that holds a DocumentHeader and a
        /// DocumentLineList. The UTF-8 bytes go to fileBytes, and fileName is built from DocNum and
        /// the current local time. The method returns true once the bytes have been produced.
        /// </summary>
        public bool Export(SboSalesOrderData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
        {
            fileBytes = null;
            fileName = null;
            // The format yyyyMMddHHmmssff puts the local time, down to hundredths of a second,
            // after the document number. For example, DocNum 1234 gives ORDR_1234_ followed by 16
            // digits and .XML.
            fileName = String.Format("ORDR_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);

            //  Create an xml declaration.
            XmlDocument xDoc = new XmlDocument();
            XmlDeclaration xmldeclaration = xDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

            // add the newly created declaration to the xml tree.
            xDoc.AppendChild(xmldeclaration);

            // create root section
            XmlElement document = xDoc.CreateElement("Document");
            xDoc.AppendChild(document);

            // create document header
            XmlElement documentHeader = xDoc.CreateElement("DocumentHeader");
            document.AppendChild(documentHeader);

            // create document header fields and value
            XmlElement node = xDoc.CreateElement("ObjectType");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode("17"));

            node = xDoc.CreateElement("DocumentNumber");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(Convert.ToString(data.DocNum)));

            // DocumentDate is written only when DocDate has a value. DocumentDueDate below is
            // always written, because DocDueDate is read as a plain DateTime.
            if (data.DocDate != null)
            {
                node = xDoc.CreateElement("DocumentDate");
                documentHeader.AppendChild(node);
                node.AppendChild(xDoc.CreateTextNode(data.DocDate.Value.ToString("yyyy-MM-dd")));
            }

            node = xDoc.CreateElement("DocumentDueDate");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(data.DocDueDate.ToString("yyyy-MM-dd")));

            node = xDoc.CreateElement("NumAtCard");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(data.NumAtCard));

            node = xDoc.CreateElement("CardCode");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(data.CardCode));

            node = xDoc.CreateElement("CardName");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(Convert.ToString(data.CardName)));

            // BillTo and ShipTo each get Street, City, ZipCode and CountryCode in that order. The
            // ZipCode element takes its text from the PostalCode property.
            XmlElement nodeBillTo = xDoc.CreateElement("BillTo");
            documentHeader.AppendChild(nodeBillTo);

            XmlElement nodeBillToChild = xDoc.CreateElement("Street");
            nodeBillTo.AppendChild(nodeBillToChild);
            nodeBillToChild.AppendChild(xDoc.CreateTextNode(data.BillTo.Street));

            nodeBillToChild = xDoc.CreateElement("City");
            nodeBillTo.AppendChild(nodeBillToChild);
            nodeBillToChild.AppendChild(xDoc.CreateTextNode(data.BillTo.City));

            nodeBillToChild = xDoc.CreateElement("ZipCode");
            nodeBillTo.AppendChild(nodeBillToChild);
            nodeBillToChild.AppendChild(xDoc.CreateTextNode(data.BillTo.PostalCode));

            nodeBillToChild = xDoc.CreateElement("CountryCode");
            nodeBillTo.AppendChild(nodeBillToChild);
            nodeBillToChild.AppendChild(xDoc.CreateTextNode(data.BillTo.CountryCode));

            XmlElement nodeShipTo = xDoc.CreateElement("ShipTo");
            documentHeader.AppendChild(nodeShipTo);

            XmlElement nodeShipToChild = xDoc.CreateElement("Street");
            nodeShipTo.AppendChild(nodeShipToChild);
            nodeShipToChild.AppendChild(xDoc.CreateTextNode(data.ShipTo.Street));

            nodeShipToChild = xDoc.CreateElement("City");
            nodeShipTo.AppendChild(nodeShipToChild);
            nodeShipToChild.AppendChild(xDoc.CreateTextNode(data.ShipTo.City));

            nodeShipToChild = xDoc.CreateElement("ZipCode");
            nodeShipTo.AppendChild(nodeShipToChild);
            nodeShipToChild.AppendChild(xDoc.CreateTextNode(data.ShipTo.PostalCode));

            nodeShipToChild = xDoc.CreateElement("CountryCode");
            nodeShipTo.AppendChild(nodeShipToChild);
            nodeShipToChild.AppendChild(xDoc.CreateTextNode(data.ShipTo.CountryCode));

            node = xDoc.CreateElement("DocumentCurrency");
            documentHeader.AppendChild(node);
            // Header amounts come from data.DataExport and are converted with the invariant
            // culture, so decimals use a point whatever the server settings are.
            node.AppendChild(xDoc.CreateTextNode(Convert.ToString(data.DataExport.DocCurrency, CultureInfo.InvariantCulture)));

            node = xDoc.CreateElement("TotalNetto");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(Convert.ToString(data.DataExport.TotalExcl, CultureInfo.InvariantCulture)));

            node = xDoc.CreateElement("TotalDiscount");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(Convert.ToString(data.DataExport.TotalDiscount, CultureInfo.InvariantCulture)));

            node = xDoc.CreateElement("TotalVAT");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(Convert.ToString(data.DataExport.TotalVAT, CultureInfo.InvariantCulture)));

            node = xDoc.CreateElement("TotalBruto");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(Convert.ToString(data.DataExport.TotalIncl, CultureInfo.InvariantCulture)));

            node = xDoc.CreateElement("Comments");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(data.Comments));

            node = xDoc.CreateElement("GLN");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(data.GLN));

            node = xDoc.CreateElement("FederalTaxID");
            documentHeader.AppendChild(node);
            node.AppendChild(xDoc.CreateTextNode(data.FederalTaxID));

            // Document Lines
            XmlElement documentLineList = xDoc.CreateElement("DocumentLineList");
            document.AppendChild(documentLineList);

            // Writes one DocumentLine per entry in data.Lines, in list order. An order without
            // lines gives an empty DocumentLineList.
            foreach (SboSalesOrderLineData line in data.Lines)
            {
                XmlElement documentLine = xDoc.CreateElement("DocumentLine");
                documentLineList.AppendChild(documentLine);

                XmlElement lineNode = xDoc.CreateElement("LineNumber");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(xDoc.CreateTextNode(line.LineNr.ToString()));

                lineNode = xDoc.CreateElement("ItemCode");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(xDoc.CreateTextNode(line.ItemCode));

                lineNode = xDoc.CreateElement("ItemDescription");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(xDoc.CreateTextNode(line.ItemDescr));

                lineNode = xDoc.CreateElement("Uom");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(xDoc.CreateTextNode(line.Uom));

                lineNode = xDoc.CreateElement("Quantity");
                documentLine.AppendChild(lineNode);
                // Quantity is formatted with the invariant culture, like the other numbers.
                lineNode.AppendChild(xDoc.CreateTextNode(Convert.ToString(line.Quantity, CultureInfo.InvariantCulture)));

                lineNode = xDoc.CreateElement("UnitPrice");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(xDoc.CreateTextNode(Convert.ToString(line.UnitPrice, CultureInfo.InvariantCulture)));

                // Discount, line total and line VAT come from line.DataExport, while UnitPrice,
                // VatCode and VatPct are read from the line itself.
                lineNode = xDoc.CreateElement("DiscountPercent");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(xDoc.CreateTextNode(Convert.ToString(line.DataExport.Discount, CultureInfo.InvariantCulture)));

                lineNode = xDoc.CreateElement("LineTotal");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(xDoc.CreateTextNode(Convert.ToString(line.DataExport.LineTotal, CultureInfo.InvariantCulture)));

                lineNode = xDoc.CreateElement("VATCode");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(xDoc.CreateTextNode(Convert.ToString(line.VatCode, CultureInfo.InvariantCulture)));
                
                lineNode = xDoc.CreateElement("VATPercent");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(xDoc.CreateTextNode(Convert.ToString(line.VatPct, CultureInfo.InvariantCulture)));

                lineNode = xDoc.CreateElement("LineVAT");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(xDoc.CreateTextNode(Convert.ToString(line.DataExport.LineVAT, CultureInfo.InvariantCulture)));

                lineNode = xDoc.CreateElement("WarehouseCode");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(xDoc.CreateTextNode(Convert.ToString(line.WarehouseCode, CultureInfo.InvariantCulture)));
            }

            //create a memory stream and save the XmlDocument to it
            MemoryStream stream = new MemoryStream(16384); //16KB MemoryStream
            // With Encoding.UTF8, the writer emits a byte order mark before the XML declaration,
            // so fileBytes starts with it.
            XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
            // Flush is needed before ToArray, otherwise text still buffered in the writer would be
            // missing from fileBytes.
            xDoc.Save(writer);
            writer.Flush();

            //get the bytes from the MemoryStream
            fileBytes = stream.ToArray();
            return true;
        }
    }
}
