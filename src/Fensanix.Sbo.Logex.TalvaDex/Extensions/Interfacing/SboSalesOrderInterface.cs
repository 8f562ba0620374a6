/*
 * Reads sales order XML files into a new order object and writes a sales order back out as XML.
 * ImportSalesOrder loads one file and walks the children of its Document element. It passes header
 * and line nodes to the Read methods, which fill one order obtained from
 * TordeniaSalesOrderProvider; the same provider then adds it. Header reading takes bill-to and
 * ship-to either from a GLN lookup or from the address text in the file. Line reading turns a
 * barcode or an item code into an item through database queries. A line whose item is unknown or
 * inactive is not added; a note about it goes into the order's U_TORDENIA_VH_INIT user field
 * instead.
 */
using System;
using System.Xml;
using System.Text.RegularExpressions;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;

using System.IO;

using System.Text;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.TalvaDex.Extensions.Interfacing
{
    public class SboSalesOrderInterface : ISboSalesOrderInterface
    {
        #region Definitions

        /// <summary>
        /// Shared by all instances. It logs the barcode queries and the UoM entries found, and it
        /// is passed to the file-not-found error and to the query helper.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static class Definitions
        {
            /// <summary>
            /// Import parses DocumentDueDate with this pattern. Export writes the same eight-digit
            /// pattern as a literal string.
            /// </summary>
            public const string DATE_FORMAT = "yyyyMMdd";
        }

        #endregion

        #region IDs

        public static class IDs
        {
            public const string ExtCode = "VH_SOI";
        }

        #endregion

        /// <summary>
        /// Searches only the top directory of inputPath. Export names its files ORDR_..., so
        /// exported files carry this prefix too.
        /// </summary>
        public string[] GetFiles(string inputPath)
        {
            return Directory.GetFiles(inputPath, "ORDR_*.xml");
        }

        /// <summary>
        /// Builds one order from one file and returns the provider's result for it as an int. Any
        /// exception raised while reading leaves the order unadded.
        /// </summary>
        public int ImportSalesOrder(string filePath, SboConnection conn)
        {
            var xmlFile = new FileInfo(filePath);
            // A missing file throws before anything is loaded or any business object is created.
            if (!xmlFile.Exists)
            {
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }

            var doc = new XmlDocument();
            doc.Load(xmlFile.FullName);
            // If the file has no Document element, the indexer returns null and the FirstChild
            // access in the loop throws a NullReferenceException.
            var docNode = doc.GetElementsByTagName("Document")[0];

            var salesProv = new TordeniaSalesOrderProvider(conn);

            // The order is disposed when this block ends, both after AddBO and when a reader
            // throws partway through.
            using (var salesOrder = salesProv.GetNewBO())
            {
                // read information of node
                for (var node = docNode.FirstChild; node != null; node = node.NextSibling)
                {
                    // Sibling order matters. The item-code lookup in ReadDocumentLineInfo reads
                    // salesOrder.CardCode, so DocumentHeader must come before DocumentLineList for
                    // that value to be set. Unknown elements are ignored.
                    switch (node.Name)
                    {
                        case "DocumentHeader":
                            ReadHeaderInfo(node, salesOrder, conn);
                            break;
                        case "DocumentLineList":
                            ReadDocumentLineListInfo(node, salesOrder, salesProv, conn);
                            break;
                    }
                }

                // Reached only if every header and line node was read without an exception. Lines
                // skipped as unknown or inactive do not stop the order from being added.
                return Convert.ToInt32(salesProv.AddBO(salesOrder));
            }
        }

        /// <summary>
        /// Copies simple header fields straight onto the order and sends address blocks to
        /// ReadBillTo and ReadShipTo. If an element repeats, the last one wins.
        /// </summary>
        private void ReadHeaderInfo(XmlNode headerNode, TordeniaSalesOrder salesOrder, SboConnection conn)
        {
            for (var node = headerNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentDueDate":
                        var docDueDate = node.InnerText;
                        // A null provider means the current culture. Text that is not exactly
                        // eight digits in yyyyMMdd order throws a FormatException and aborts the
                        // whole import.
                        salesOrder.DocDueDate = DateTime.ParseExact(docDueDate, Definitions.DATE_FORMAT, null);
                        break;
                    case "NumAtCard":
                        var numAtCard = node.InnerText;
                        salesOrder.NumAtCard = numAtCard;
                        break;
                    case "CardCode":
                        var cardCode = node.InnerText;
                        salesOrder.CardCode = cardCode;
                        break;
                    case "CardName":
                        var cardName = node.InnerText;
                        salesOrder.CardName = cardName;
                        break;
                    // CardCode must appear before BillTo and ShipTo, because a GLN lookup in
                    // either reads salesOrder.CardCode at the moment it runs.
                    case "BillTo":
                        ReadBillTo(node, salesOrder, conn);
                        break;
                    case "ShipTo":
                        ReadShipTo(node, salesOrder, conn);
                        break;
                    case "Comments":
                        salesOrder.Comments = node.InnerText;
                        break;
                    default:
                        //do nothing
                        break;
                }
            }
        }

        /// <summary>
        /// Collects the five child values first and only then decides how to use them. A non-empty
        /// GLN replaces the address text with an address code.
        /// </summary>
        private void ReadBillTo(XmlNode billToNode, TordeniaSalesOrder salesOrder, SboConnection conn)
        {
            string street = null;
            string city = null;
            string zipCode = null;
            string countryCode = null;
            string gLN = null;
            for (var node = billToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        street = node.InnerText;
                        break;
                    case "City":
                        city = node.InnerText;
                        break;
                    case "ZipCode":
                        zipCode = node.InnerText;
                        break;
                    case "CountryCode":
                        countryCode = node.InnerText;
                        break;
                    case "GLN":
                        gLN = node.InnerText;
                        break;
                    default:
                        //do nothing
                        break;
                }
            }

            // Address code, but if GLN populated, let's check address code based on GLN
            if (!string.IsNullOrEmpty(gLN))
            {
                // Looks up a bill-to address ("B") of the current customer that carries this GLN.
                var sqlQuery = SboCommandsVH.GetQueryGetAddresses(salesOrder.CardCode, "B", gLN, conn.DbCultureInfo);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, conn))
                {
                    // No match throws. This aborts the whole import, and no order is added.
                    if (rs.EoF)
                    {
                        throw new FensanixException(
                            string.Format("The GLN '{0}' for customer '{1}' was not found", gLN, salesOrder.CardCode));
                    }

                    // Only the address code from the first returned row is kept. The street, city,
                    // zip code and country read from the file are discarded on this path.
                    salesOrder.PayToCode = rs.GetTypedValue<string>("Address");
                }
            }
            else
            {
                // Address detail
                salesOrder.AddressExtension.BillToStreet = street;
                // Reached when GLN is missing or empty. Any address element absent from the file
                // is stored as null.
                salesOrder.AddressExtension.BillToZipCode = zipCode;
                salesOrder.AddressExtension.BillToCity = city;
                salesOrder.AddressExtension.BillToCountry = countryCode;
            }
        }

        /// <summary>
        /// Works like ReadBillTo, but uses ship-to addresses ("S"). A GLN match here also changes
        /// the order's customer.
        /// </summary>
        private void ReadShipTo(XmlNode shipToNode, TordeniaSalesOrder salesOrder, SboConnection conn)
        {
            string street = null;
            string city = null;
            string zipCode = null;
            string countryCode = null;
            string gLN = null;
            for (var node = shipToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        street = node.InnerText;
                        break;
                    case "City":
                        city = node.InnerText;
                        break;
                    case "ZipCode":
                        zipCode = node.InnerText;
                        break;
                    case "CountryCode":
                        countryCode = node.InnerText;
                        break;
                    case "GLN":
                        gLN = node.InnerText;
                        break;
                    default:
                        //do nothing
                        break;
                }
            }

            // Address code, but if GLN populated, let's check address code based on GLN
            if (!string.IsNullOrEmpty(gLN))
            {
                // Looks up a ship-to address ("S") of the current customer that carries this GLN.
                var sqlQuery = SboCommandsVH.GetQueryGetAddresses(salesOrder.CardCode, "S", gLN, conn.DbCultureInfo);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, conn))
                {
                    if (rs.EoF)
                    {
                        throw new FensanixException(
                            string.Format("The GLN {0} for customer {1} was not found", gLN, salesOrder.CardCode));
                    }

                    salesOrder.ShipToCode = rs.GetTypedValue<string>("Address");
                    // The matched row replaces the order's CardCode and CardName. Later item-code
                    // lookups therefore use this customer. If ShipTo came before BillTo, the
                    // BillTo GLN lookup would also use it.
                    salesOrder.CardCode = rs.GetTypedValue<string>("CardCode");
                    salesOrder.CardName = rs.GetTypedValue<string>("CardName");
                }
            }
            else
            {
                // Address detail
                salesOrder.AddressExtension.ShipToStreet = street;
                salesOrder.AddressExtension.ShipToZipCode = zipCode;
                salesOrder.AddressExtension.ShipToCity = city;
                salesOrder.AddressExtension.ShipToCountry = countryCode;
            }
        }

        /// <summary>
        /// Passes each DocumentLine child on in document order. Each line is handled on its own, so
        /// one skipped line does not affect the others.
        /// </summary>
        private void ReadDocumentLineListInfo(XmlNode listNode, TordeniaSalesOrder salesOrder,
            TordeniaSalesOrderProvider salesProv, SboConnection conn)
        {
            for (var node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentLine":
                        ReadDocumentLineInfo(node, salesOrder, salesProv, conn);
                        break;
                }
            }
        }

        /// <summary>
        /// Resolves one file line to an item and adds an order line for it. A non-empty CodeBars
        /// value takes precedence over ItemCode. A line is skipped, with a note in
        /// U_TORDENIA_VH_INIT, when no item is found or the item is inactive.
        /// </summary>
        private void ReadDocumentLineInfo(XmlNode lineNode, TordeniaSalesOrder salesOrder,
            TordeniaSalesOrderProvider salesProv, SboConnection conn)
        {
            string lineItemCode = null;
            string lineBarCode = null;
            double quantity = 0d;
            string EAN14 = null;
            bool isFrozen = false;
            string lineItemDescription = null;
            // Stays 0 unless the barcode query supplies a value, so only barcode lines can set a
            // unit of measure.
            int uomEntry = 0;


            for (var node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "ItemCode":
                        lineItemCode = node.InnerText;
                        break;
                    case "ItemDescription":
                        lineItemDescription = node.InnerText;
                        break;
                    case "Quantity":
                        // XmlConvert uses the invariant format, so "2.5" parses and "2,5" throws.
                        // Empty text also throws and aborts the whole import. A missing element
                        // leaves 0.
                        quantity = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "UnitPrice":
                        if (!string.IsNullOrEmpty(node.InnerText))
                        {
                            XmlConvert.ToDouble(node.InnerText);
                        }

                        break;
                    case "DiscountPercent":
                        if (!string.IsNullOrEmpty(node.InnerText))
                        {
                            XmlConvert.ToDouble(node.InnerText);
                        }

                        break;
                    case "WarehouseCode":
                        break;
                    case "CodeBars":
                        lineBarCode = node.InnerText;
                        break;
                }
            }

            // By barcode
            if (!string.IsNullOrEmpty(lineBarCode))
            {
                EAN14 = null;
                // Matches exactly thirteen digits. With Multiline, ^ and $ also match at line
                // breaks inside the text.
                var regex = @"^[0-9]{13}$";
                var regExOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace;
                var sRegEx = new System.Text.RegularExpressions.Regex(regex, regExOptions);
                if (sRegEx.Match(lineBarCode).Success)
                {
                    try
                    {
                        // Passes "0" and the barcode to the helper. Any exception is swallowed,
                        // and EAN14 stays null.
                        EAN14 = GS1Helper.ConvertToEAN14("0", lineBarCode);
                    }
                    catch
                    {
                        // ignored
                    }
                }

                // The query receives both the raw barcode and EAN14, which may be null. The query
                // text is logged before it runs.
                var sqlItemCode = SboCommandsVH.GetItemCodeFromBarcode(lineBarCode, EAN14, conn.DbTool);
                s_log.InfoFormat("Query for getting itemCode and UomEntry = {0}{1}", Environment.NewLine, sqlItemCode);

                using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlItemCode, conn))
                {
                    if (rs.EoF)
                    {
                        // The first note sets the field. Later notes are appended with a leading
                        // ", ". For example, two unknown barcodes give "...<A> ... x <1>, Volgende
                        // artikels bestaan niet: <B> ...".
                        if (string.IsNullOrEmpty(salesOrder.SboObject.UserFields.Fields.Item("U_TORDENIA_VH_INIT").Value.ToString()))
                        {
                            salesOrder.SboObject.UserFields.Fields.Item("U_TORDENIA_VH_INIT").Value = string.Format("Volgende artikels bestaan niet: <{0}> - <{1}> - <{2}> x <{3}>", lineBarCode, lineItemCode, lineItemDescription, quantity);
                        }
                        else
                        {
                            var hulp = salesOrder.SboObject.UserFields.Fields.Item("U_TORDENIA_VH_INIT");
                            hulp.Value += string.Format(", Volgende artikels bestaan niet: <{0}> - <{1}> - <{2}> x <{3}>", lineBarCode, lineItemCode, lineItemDescription, quantity);
                        }
                        // Leaves without adding a line. The order itself is still added with its
                        // other lines.
                        return;
                    }
                    lineItemCode = rs.GetTypedValue<string>("ItemCode");
                    lineItemDescription = rs.GetTypedValue<string>("ItemName");
                    // Item code and description in the order line come from the database row, not
                    // from the file. UomEntry is read as an int.
                    uomEntry = rs.GetTypedValue<int>("UomEntry");
                }
            }
            else
            {
                // By item code
                if (!string.IsNullOrEmpty(lineItemCode))
                {
                    // Treats the file's ItemCode as a code tied to the order's current CardCode,
                    // and resolves it to an item through the query.
                    var sqlItemCode = SboCommandsVH.GetItemCodeFromSupplierItemCode(lineItemCode,
                        salesOrder.CardCode, conn.DbTool);
                    using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlItemCode, conn))
                    {
                        if (rs.EoF)
                        {
                            if (string.IsNullOrEmpty(salesOrder.SboObject.UserFields.Fields.Item("U_TORDENIA_VH_INIT").Value.ToString()))
                            {
                                salesOrder.SboObject.UserFields.Fields.Item("U_TORDENIA_VH_INIT").Value = string.Format("Volgende artikels bestaan niet: <{0}> - <{1}> x <{2}>", lineItemCode, lineItemDescription, quantity);
                            }
                            else
                            {
                                var hulp = salesOrder.SboObject.UserFields.Fields.Item("U_TORDENIA_VH_INIT");
                                hulp.Value += string.Format(", Volgende artikels bestaan niet: <{0}> - <{1}> x <{2}>", lineItemCode, lineItemDescription, quantity);
                            }
                            // As with the barcode path, only this line is dropped.
                            return;
                        }
                        lineItemCode = rs.GetTypedValue<string>("ItemCode");
                        // This path reads no UomEntry, so uomEntry stays 0 and UoMEntry is never
                        // set below.
                        lineItemDescription = rs.GetTypedValue<string>("ItemName");
                       
                    }
                }
                else
                {
                    // A line with neither a barcode nor an item code throws. The whole import
                    // aborts, and no order is added.
                    throw new FensanixException("No product identification was not found");
                }
            }
            
            // Runs against the resolved item code, so it checks the item that would actually be
            // ordered.
            var sqlQueryFrozen = SboCommandsVH.GetQueryIsItemInactive(lineItemCode, conn.DbTool, conn.DbCultureInfo);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlQueryFrozen, conn))
            {
                // Only the exact value "Y" marks the item as inactive. Any other value lets the
                // line through.
                if (rs.GetTypedValue<string>("frozenFor") == "Y")
                {
                    isFrozen = true;
                    if (string.IsNullOrEmpty(salesOrder.SboObject.UserFields.Fields.Item("U_TORDENIA_VH_INIT").Value.ToString()))
                    {
                        salesOrder.SboObject.UserFields.Fields.Item("U_TORDENIA_VH_INIT").Value = string.Format("Volgende artikels zijn inactief: <{0}> - <{1}> x <{2}>", lineItemCode, lineItemDescription, quantity);
                    }
                    else
                    {
                        var hulp = salesOrder.SboObject.UserFields.Fields.Item("U_TORDENIA_VH_INIT");
                        hulp.Value += string.Format(", Volgende artikels zijn inactief: <{0}> - <{1}> x <{2}>", lineItemCode, lineItemDescription, quantity);
                    }
                }
            }

            if (!isFrozen)
            {
                isFrozen = false;
                // add the order line
                var line = salesProv.GetNewAddedDocumentLine(salesOrder);
                // The provider supplies the new order line. Quantity is the value from the file,
                // or 0 if the Quantity element was absent.
                line.ItemCode = lineItemCode;
                line.Quantity = quantity;
                if (!String.IsNullOrEmpty(lineBarCode))
                {
                    s_log.InfoFormat("Found uomEntry {0} for barcode {1}", uomEntry, lineBarCode);
                    // UoMEntry is set only on the barcode path and only when the query returned a
                    // positive entry. Otherwise the line keeps whatever default the provider gives
                    // it.
                    if (uomEntry > 0)
                    {
                        s_log.InfoFormat("Setting uomEntry {0} for barcode {1}", uomEntry, lineBarCode);
                        line.UoMEntry = uomEntry;
                        s_log.InfoFormat("Line.UomEntry = {0} for barcode {1}", uomEntry, lineBarCode);
                    }
                }
                if (!string.IsNullOrEmpty(lineItemCode))
                {
                    line.ItemCode = lineItemCode;
                    line.ItemDescription = lineItemDescription;
                }
            }
        }


        /// <summary>
        /// Writes the order held in data as a UTF-8 XML document. It uses only values already on
        /// data and its DataExport parts, and runs no queries.
        /// </summary>
        public bool Export(SboSalesOrderData data, out byte[] fileBytes, out string fileName,
            TordeniaDbConnection conn)
        {
            fileBytes = null;
            fileName = null;

            //mandatory file name setting
            fileName = string.Format("ORDR_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);

            // With DocNum 512, the name set above is ORDR_512_ followed by sixteen digits: the
            // local time down to hundredths of a second. Two exports of one order in the same
            // hundredth get the same name.
            var doc = new XmlDocument();
            var xdeclaration = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(xdeclaration);
            var docNode = doc.CreateElement("Document");
            doc.AppendChild(docNode);

            var node = doc.CreateElement("DocumentHeader");
            docNode.AppendChild(node);

            //fill header information in xml
            var element = doc.CreateElement("ObjectType");
            node.AppendChild(element);
            // 17 is the object type this export writes for sales orders.
            element.AppendChild(doc.CreateTextNode("17"));

            element = doc.CreateElement("DocumentNumber");
            node.AppendChild(element);
            element.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocNum)));

            // DocDate is nullable. When it has no value, DocumentDate is left out entirely, while
            // DocumentDueDate is always written.
            if (data.DocDate != null)
            {
                element = doc.CreateElement("DocumentDate");
                node.AppendChild(element);
                element.AppendChild(doc.CreateTextNode(data.DocDate.Value.ToString("yyyyMMdd")));
            }

            element = doc.CreateElement("DocumentDueDate");
            node.AppendChild(element);
            element.AppendChild(doc.CreateTextNode(data.DocDueDate.ToString("yyyyMMdd")));

            element = doc.CreateElement("NumAtCard");
            node.AppendChild(element);
            element.AppendChild(doc.CreateTextNode(data.NumAtCard));

            element = doc.CreateElement("CardCode");
            node.AppendChild(element);
            element.AppendChild(doc.CreateTextNode(data.CardCode));

            element = doc.CreateElement("CardName");
            node.AppendChild(element);
            element.AppendChild(doc.CreateTextNode(Convert.ToString(data.CardName)));

            // Only the four address fields are written for BillTo and ShipTo. No GLN element is
            // written, although import accepts one.
            var elementBillTo = doc.CreateElement("BillTo");
            node.AppendChild(elementBillTo);

            var elementBillToLine = doc.CreateElement("Street");
            elementBillTo.AppendChild(elementBillToLine);
            elementBillToLine.AppendChild(doc.CreateTextNode(data.BillTo.Street));

            elementBillToLine = doc.CreateElement("City");
            elementBillTo.AppendChild(elementBillToLine);
            elementBillToLine.AppendChild(doc.CreateTextNode(data.BillTo.City));

            elementBillToLine = doc.CreateElement("ZipCode");
            elementBillTo.AppendChild(elementBillToLine);
            elementBillToLine.AppendChild(doc.CreateTextNode(data.BillTo.PostalCode));

            elementBillToLine = doc.CreateElement("CountryCode");
            elementBillTo.AppendChild(elementBillToLine);
            elementBillToLine.AppendChild(doc.CreateTextNode(data.BillTo.CountryCode));

            var elementShipTo = doc.CreateElement("ShipTo");
            node.AppendChild(elementShipTo);

            var elementShipToLine = doc.CreateElement("Street");
            elementShipTo.AppendChild(elementShipToLine);
            elementShipToLine.AppendChild(doc.CreateTextNode(data.ShipTo.Street));

            elementShipToLine = doc.CreateElement("City");
            elementShipTo.AppendChild(elementShipToLine);
            elementShipToLine.AppendChild(doc.CreateTextNode(data.ShipTo.City));

            elementShipToLine = doc.CreateElement("ZipCode");
            elementShipTo.AppendChild(elementShipToLine);
            elementShipToLine.AppendChild(doc.CreateTextNode(data.ShipTo.PostalCode));

            elementShipToLine = doc.CreateElement("CountryCode");
            elementShipTo.AppendChild(elementShipToLine);
            elementShipToLine.AppendChild(doc.CreateTextNode(data.ShipTo.CountryCode));

            element = doc.CreateElement("DocumentCurrency");
            node.AppendChild(element);
            // Currency and all four totals come from DataExport. Invariant culture keeps the
            // decimal point as "." regardless of machine settings.
            element.AppendChild(
                doc.CreateTextNode(Convert.ToString(data.DataExport.DocCurrency,
                   System.Globalization.CultureInfo.InvariantCulture)));

            element = doc.CreateElement("TotalNetto");
            node.AppendChild(element);
            element.AppendChild(
                doc.CreateTextNode(Convert.ToString(data.DataExport.TotalExcl,
                    System.Globalization.CultureInfo.InvariantCulture)));

            element = doc.CreateElement("TotalDiscount");
            node.AppendChild(element);
            element.AppendChild(
                doc.CreateTextNode(Convert.ToString(data.DataExport.TotalDiscount,
                    System.Globalization.CultureInfo.InvariantCulture)));

            element = doc.CreateElement("TotalVAT");
            node.AppendChild(element);
            element.AppendChild(
                doc.CreateTextNode(Convert.ToString(data.DataExport.TotalVAT,
                    System.Globalization.CultureInfo.InvariantCulture)));

            element = doc.CreateElement("TotalBruto");
            node.AppendChild(element);
            element.AppendChild(
                doc.CreateTextNode(Convert.ToString(data.DataExport.TotalIncl,
                    System.Globalization.CultureInfo.InvariantCulture)));

            element = doc.CreateElement("Comments");
            node.AppendChild(element);
            element.AppendChild(doc.CreateTextNode(data.Comments));

            var nodeDocumentLineList = doc.CreateElement("DocumentLineList");
            docNode.AppendChild(nodeDocumentLineList);

            //fill item information in xml
            foreach (var item in data.Lines)
            {
                // One DocumentLine per entry in data.Lines, in list order. No CodeBars element is
                // written, so a line in this file carries only its ItemCode for identification.
                var itemNode = doc.CreateElement("DocumentLine");
                nodeDocumentLineList.AppendChild(itemNode);

                element = doc.CreateElement("LineNumber");
                itemNode.AppendChild(element);
                element.AppendChild(doc.CreateTextNode(item.LineNr.ToString()));

                element = doc.CreateElement("ItemCode");
                itemNode.AppendChild(element);
                element.AppendChild(doc.CreateTextNode(item.ItemCode));

                element = doc.CreateElement("ItemDescription");
                itemNode.AppendChild(element);
                element.AppendChild(doc.CreateTextNode(item.ItemDescr));

                element = doc.CreateElement("Uom");
                itemNode.AppendChild(element);
                element.AppendChild(doc.CreateTextNode(item.Uom));

                element = doc.CreateElement("Quantity");
                itemNode.AppendChild(element);
                // Quantity and every amount below are written with the invariant culture, so
                // import's XmlConvert parsing reads them back.
                element.AppendChild(doc.CreateTextNode(Convert.ToString(item.Quantity, System.Globalization.CultureInfo.InvariantCulture)));

                element = doc.CreateElement("UnitPrice");
                itemNode.AppendChild(element);
                element.AppendChild(
                    doc.CreateTextNode(Convert.ToString(item.UnitPrice,
                        System.Globalization.CultureInfo.InvariantCulture)));

                element = doc.CreateElement("DiscountPercent");
                itemNode.AppendChild(element);
                element.AppendChild(
                    doc.CreateTextNode(Convert.ToString(item.DataExport.Discount,
                        System.Globalization.CultureInfo.InvariantCulture)));

                element = doc.CreateElement("LineTotal");
                itemNode.AppendChild(element);
                element.AppendChild(
                    doc.CreateTextNode(Convert.ToString(item.DataExport.LineTotal,
                        System.Globalization.CultureInfo.InvariantCulture)));

                element = doc.CreateElement("VATCode");
                itemNode.AppendChild(element);
                element.AppendChild(
                    doc.CreateTextNode(Convert.ToString(item.VatCode,
                        System.Globalization.CultureInfo.InvariantCulture)));

                element = doc.CreateElement("VATPercent");
                itemNode.AppendChild(element);
                element.AppendChild(
                    doc.CreateTextNode(Convert.ToString(item.VatPct,
                        System.Globalization.CultureInfo.InvariantCulture)));

                element = doc.CreateElement("LineVAT");
                itemNode.AppendChild(element);
                element.AppendChild(
                    doc.CreateTextNode(Convert.ToString(item.DataExport.LineVAT,
                        System.Globalization.CultureInfo.InvariantCulture)));

                element = doc.CreateElement("WarehouseCode");
                itemNode.AppendChild(element);
                element.AppendChild(
                    doc.CreateTextNode(Convert.ToString(item.WarehouseCode,
                        System.Globalization.CultureInfo.InvariantCulture)));
            }


            // Encoding.UTF8 emits a byte-order mark, so the returned bytes start with one.
            var stream = new MemoryStream(16384);
            var xmlWriter = new XmlTextWriter(stream, Encoding.UTF8);
            doc.Save(xmlWriter);
            // Flushing pushes the writer's buffered output into the stream. Without it, ToArray
            // could return a truncated document.
            xmlWriter.Flush();
            fileBytes = stream.ToArray();

            // Export has no failing path here: once the document is built, it returns true with
            // both fileBytes and fileName set.
            return true;
        }
    }
}
