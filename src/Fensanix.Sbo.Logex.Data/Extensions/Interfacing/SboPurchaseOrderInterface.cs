/*
 * Reads purchase orders from XML files into SboPurchaseOrderData and writes such data back out as
 * XML. On import, ImportPurchaseOrder loads the file and walks the children of its Document
 * element. Header fields go through ReadHeaderInfo, which hands the BillTo and ShipTo blocks to
 * their own readers. Each line goes through ReadDocumentLineListInfo and ReadDocumentLineInfo. The
 * filled object is passed to TordeniaPurchaseOrderProvider, whose integer result is returned.
 * Export builds the opposite document in memory and returns it as bytes plus a generated name,
 * writing nothing to disk. The class keeps no instance state, only a static logger.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Without instance fields, one instance can serve any number of imports and exports in turn;
    /// each call works only on its arguments.
    /// </summary>
    public class SboPurchaseOrderInterface : ISboPurchaseOrderInterface
    {
        /// <summary>
        /// The logger is keyed to this class and is only used here to report a missing input file.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class IDs
        {
            public const string ExtCode = "DEPOINT";
        }


        /// <summary>
        /// Directory.GetFiles searches only the top level of inputPath and throws if the directory
        /// does not exist. The OPOR_ prefix matches the names Export generates, although Export
        /// ends them in ".XML"; they match only where file names compare without case.
        /// </summary>
        public string[] GetFiles(string inputPath)
        {
            return Directory.GetFiles(inputPath, "OPOR_*.xml");
        }

        /// <summary>
        /// Every call throws, so callers must export one order at a time through Export.
        /// </summary>
        public bool ExportAll(TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Parses one purchase order file and passes the result to the provider over the same
        /// connection. Malformed XML, a bad due date or a bad quantity throws before the provider
        /// is reached, so nothing is imported from such a file.
        /// </summary>
        public int ImportPurchaseOrder(string filePath, SboConnection conn)
        {
            FileInfo inputFileInfo = new FileInfo(filePath);
            if (!inputFileInfo.Exists)
            {
                // The check runs before any parsing, so a missing file is reported through
                // FensanixErrors and the log rather than as an IO exception from Load.
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs or external entities referenced by the file are not fetched
            // while loading.
            doc.XmlResolver = null;
            doc.Load(inputFileInfo.FullName);
            // GetElementsByTagName searches the whole tree, so the first Document element at any
            // depth is used. If there is none, the indexer yields null and the loop below cannot
            // start.
            XmlNode document = doc.GetElementsByTagName("Document")[0];

            SboPurchaseOrderData purchaseOrder = new SboPurchaseOrderData();
            // Only direct children are visited and unknown names are ignored. A second
            // DocumentHeader overwrites fields set by the first, and a second DocumentLineList
            // adds more lines.
            for (XmlNode node = document.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentHeader":
                        ReadHeaderInfo(node, purchaseOrder, conn);
                        break;
                    case "DocumentLineList":
                        ReadDocumentLineListInfo(node, purchaseOrder, conn);
                        break;
                }
            }

            TordeniaPurchaseOrderProvider provider = new TordeniaPurchaseOrderProvider(conn);
            return provider.ImportPurchaseOrderData(purchaseOrder);
        }

        /// <summary>
        /// Copies recognised header children into purchaseOrder. When an element repeats, the last
        /// occurrence wins, and a missing element leaves its property untouched.
        /// </summary>
        private void ReadHeaderInfo(XmlNode headerNode, SboPurchaseOrderData purchaseOrder, SboConnection conn)
        {
            for (var node = headerNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentDueDate":
                        var date = node.InnerText;
                        // Only an eight-digit year, month, day value is accepted; an empty element
                        // or any other form throws FormatException. The result has no time part.
                        purchaseOrder.DocDueDate = DateTime.ParseExact(date, "yyyyMMdd", null);
                        break;
                    case "NumAtCard":
                        var num = node.InnerText;
                        purchaseOrder.NumAtCard = num;
                        break;
                    case "CardCode":
                        var code = node.InnerText;
                        purchaseOrder.CardCode = code;
                        break;
                    case "CardName":
                        var name = node.InnerText;
                        purchaseOrder.CardName = name;
                        break;
                    case "BillTo":
                        // The address readers write into the BillTo and ShipTo objects already
                        // held by purchaseOrder rather than creating new ones.
                        ReadBillTo(node, purchaseOrder, conn);
                        break;
                    case "ShipTo":
                        ReadShipTo(node, purchaseOrder, conn);
                        break;
                    case "Comments":
                        purchaseOrder.Comments = node.InnerText;
                        break;
                    case "GLN":
                        purchaseOrder.GLN = node.InnerText;
                        break;
                    case "FederalTaxID":
                        purchaseOrder.FederalTaxID = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// The ZipCode element is stored as PostalCode. Export writes no GLN under BillTo, so this
        /// GLN is only ever filled from imported files.
        /// </summary>
        private void ReadBillTo(XmlNode billToNode, SboPurchaseOrderData purchaseOrder, SboConnection conn)
        {
            for (var node = billToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        purchaseOrder.BillTo.Street = node.InnerText;
                        break;
                    case "City":
                        purchaseOrder.BillTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        purchaseOrder.BillTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        purchaseOrder.BillTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        purchaseOrder.BillTo.GLN = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the same elements as ReadBillTo. Again, Export writes no GLN under ShipTo.
        /// </summary>
        private void ReadShipTo(XmlNode shipToNode, SboPurchaseOrderData purchaseOrder, SboConnection conn)
        {
            for (var node = shipToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        purchaseOrder.ShipTo.Street = node.InnerText;
                        break;
                    case "City":
                        purchaseOrder.ShipTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        purchaseOrder.ShipTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        purchaseOrder.ShipTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        purchaseOrder.ShipTo.GLN = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Only DocumentLine children become lines, and they are added in file order; other
        /// elements in the list are skipped.
        /// </summary>
        private void ReadDocumentLineListInfo(XmlNode listNode, SboPurchaseOrderData purchaseOrder, SboConnection conn)
        {
            for (var node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.Name == "DocumentLine")
                {
                    ReadDocumentLineInfo(node, purchaseOrder, conn);
                }
            }
        }

        /// <summary>
        /// Builds a fresh line object for each DocumentLine. Elements that Export writes but this
        /// method has no case for, such as LineNumber, LineTotal and the VAT fields, fall to
        /// default and are dropped.
        /// </summary>
        private void ReadDocumentLineInfo(XmlNode lineNode, SboPurchaseOrderData purchaseOrder, SboConnection conn)
        {
            SboPurchaseOrderLineData lineData = new SboPurchaseOrderLineData();
            for (var node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "ItemCode":
                        lineData.ItemCode = node.InnerText;
                        break;
                    case "ItemDescription":
                        lineData.ItemDescr = node.InnerText;
                        break;
                    case "Uom":
                        lineData.Uom = node.InnerText;
                        break;
                    case "Quantity":
                        // XmlConvert ignores the machine culture and expects a dot separator, so
                        // "12.5" gives 12.5 while "12,5" throws FormatException. An empty Quantity
                        // also throws, unlike the two guarded fields below.
                        lineData.Quantity = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "UnitPrice":
                        // An empty UnitPrice leaves the property at whatever value the new line
                        // object starts with.
                        if (!String.IsNullOrEmpty(node.InnerText))
                            lineData.UnitPrice = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "DiscountPercent":
                        // The value lands in DiscPct, while Export writes DiscountPercent from
                        // DataExport.Discount, so the two directions use different sources.
                        if (!String.IsNullOrEmpty(node.InnerText))
                            lineData.DiscPct = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "WarehouseCode":
                        lineData.WarehouseCode = node.InnerText;
                        break;
                    default:
                        break;
                }
            }

            // Contains compares with the line type's Equals. With plain reference equality a
            // freshly built object is never found; if Equals compares values, a line equal to an
            // earlier one is skipped.
            if (!purchaseOrder.Lines.Contains(lineData))
                purchaseOrder.Lines.Add(lineData);
        }

        /// <summary>
        /// Serialises one order into an XML byte array and proposes a file name. The header and
        /// lines mirror the import layout, with extra totals and VAT fields taken from DataExport.
        /// </summary>
        public bool Export(SboPurchaseOrderData data, out byte[] fileBytes, out string fileName,
            TordeniaDbConnection conn)
        {
            // Both out parameters must be assigned before any return. fileName is then overwritten
            // at once.
            fileBytes = null;
            fileName = null;

            // For DocNum 1234 the name is "OPOR_1234_" followed by 16 digits of local time down to
            // hundredths of a second, then ".XML". Two exports of the same order within one
            // hundredth get the same name.
            fileName = string.Format("OPOR_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);
            
            XmlDocument doc = new XmlDocument();

            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(xmldecl);

            XmlElement root = doc.CreateElement("Document");
            doc.AppendChild(root);

            XmlElement documentHeader = doc.CreateElement("DocumentHeader");
            root.AppendChild(documentHeader);

            XmlElement child = doc.CreateElement("ObjectType");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(SboObjectTypes.PurchaseOrder));

            child = doc.CreateElement("DocumentNumber");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocNum)));
            
            // DocumentDate is left out when DocDate has no value, while DocumentDueDate is always
            // written. Both use the yyyyMMdd form that ReadHeaderInfo parses.
            if (data.DocDate != null)
            {
                child = doc.CreateElement("DocumentDate");
                documentHeader.AppendChild(child);
                child.AppendChild(doc.CreateTextNode(data.DocDate.Value.ToString("yyyyMMdd")));
            }
            child = doc.CreateElement("DocumentDueDate");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(data.DocDueDate.ToString("yyyyMMdd")));


            child = doc.CreateElement("NumAtCard");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(data.NumAtCard));
            
            child = doc.CreateElement("CardCode");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(data.CardCode));

            child = doc.CreateElement("CardName");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(Convert.ToString(data.CardName)));

            // Each address block holds Street, City, ZipCode and CountryCode in that order,
            // matching the names the import readers look for.
            XmlElement billToNode = doc.CreateElement("BillTo");
            documentHeader.AppendChild(billToNode);
            XmlElement innerChild = doc.CreateElement("Street");
            billToNode.AppendChild(innerChild);
            innerChild.AppendChild(doc.CreateTextNode(data.BillTo.Street));
            innerChild = doc.CreateElement("City");
            billToNode.AppendChild(innerChild);
            innerChild.AppendChild(doc.CreateTextNode(data.BillTo.City));
            innerChild = doc.CreateElement("ZipCode");
            billToNode.AppendChild(innerChild);
            innerChild.AppendChild(doc.CreateTextNode(data.BillTo.PostalCode));
            innerChild = doc.CreateElement("CountryCode");
            billToNode.AppendChild(innerChild);
            innerChild.AppendChild(doc.CreateTextNode(data.BillTo.CountryCode));

            XmlElement shipToNode = doc.CreateElement("ShipTo");
            documentHeader.AppendChild(shipToNode);
            innerChild = doc.CreateElement("Street");
            shipToNode.AppendChild(innerChild);
            innerChild.AppendChild(doc.CreateTextNode(data.ShipTo.Street));
            innerChild = doc.CreateElement("City");
            shipToNode.AppendChild(innerChild);
            innerChild.AppendChild(doc.CreateTextNode(data.ShipTo.City));
            innerChild = doc.CreateElement("ZipCode");
            shipToNode.AppendChild(innerChild);
            innerChild.AppendChild(doc.CreateTextNode(data.ShipTo.PostalCode));
            innerChild = doc.CreateElement("CountryCode");
            shipToNode.AppendChild(innerChild);
            innerChild.AppendChild(doc.CreateTextNode(data.ShipTo.CountryCode));
            
            // The totals are formatted with the invariant culture, so a value of 1234.5 is written
            // as "1234.5" whatever the machine's regional settings. The import side does not read
            // these elements.
            child = doc.CreateElement("DocumentCurrency");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(Convert.ToString(data.DataExport.DocCurrency, CultureInfo.InvariantCulture)));
            child = doc.CreateElement("TotalNetto");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(Convert.ToString(data.DataExport.TotalExcl, CultureInfo.InvariantCulture)));
            child = doc.CreateElement("TotalDiscount");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(Convert.ToString(data.DataExport.TotalDiscount, CultureInfo.InvariantCulture)));
            child = doc.CreateElement("TotalVAT");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(Convert.ToString(data.DataExport.TotalVAT, CultureInfo.InvariantCulture)));
            child = doc.CreateElement("TotalBruto");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(Convert.ToString(data.DataExport.TotalIncl, CultureInfo.InvariantCulture)));

            child = doc.CreateElement("Comments");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(data.Comments));

            child = doc.CreateElement("GLN");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(data.GLN));

            child = doc.CreateElement("FederalTaxID");
            documentHeader.AppendChild(child);
            child.AppendChild(doc.CreateTextNode(data.FederalTaxID));

            // Lines are written in the order data.Lines enumerates them. An order without lines
            // still gets an empty DocumentLineList element.
            XmlElement docLineList = doc.CreateElement("DocumentLineList");
            root.AppendChild(docLineList);
            foreach (SboPurchaseOrderLineData line in data.Lines)
            {
                XmlElement docLine = doc.CreateElement("DocumentLine");
                docLineList.AppendChild(docLine);

                XmlElement lineChild = doc.CreateElement("LineNumber");
                docLine.AppendChild(lineChild);
                // LineNr is formatted without an explicit culture, unlike the numeric fields
                // below.
                lineChild.AppendChild(doc.CreateTextNode(line.LineNr.ToString()));

                lineChild = doc.CreateElement("ItemCode");
                docLine.AppendChild(lineChild);
                lineChild.AppendChild(doc.CreateTextNode(line.ItemCode));
                lineChild = doc.CreateElement("ItemDescription");
                docLine.AppendChild(lineChild);
                lineChild.AppendChild(doc.CreateTextNode(line.ItemDescr));
                lineChild = doc.CreateElement("Uom");
                docLine.AppendChild(lineChild);
                lineChild.AppendChild(doc.CreateTextNode(line.Uom));
                lineChild = doc.CreateElement("Quantity");
                docLine.AppendChild(lineChild);
                // Quantity is formatted with the invariant culture, like the other numbers. The
                // separator written here is therefore always a dot.
                lineChild.AppendChild(doc.CreateTextNode(Convert.ToString(line.Quantity, CultureInfo.InvariantCulture)));

                lineChild = doc.CreateElement("UnitPrice");
                docLine.AppendChild(lineChild);
                lineChild.AppendChild(doc.CreateTextNode(Convert.ToString(line.UnitPrice, CultureInfo.InvariantCulture)));

                lineChild = doc.CreateElement("DiscountPercent");
                docLine.AppendChild(lineChild);
                lineChild.AppendChild(doc.CreateTextNode(Convert.ToString(line.DataExport.Discount, CultureInfo.InvariantCulture)));

                lineChild = doc.CreateElement("LineTotal");
                docLine.AppendChild(lineChild);
                lineChild.AppendChild(doc.CreateTextNode(Convert.ToString(line.DataExport.LineTotal, CultureInfo.InvariantCulture)));

                // VATCode goes through Convert.ToString with the invariant culture even when it is
                // text; for a string this returns it as is.
                lineChild = doc.CreateElement("VATCode");
                docLine.AppendChild(lineChild);
                lineChild.AppendChild(doc.CreateTextNode(Convert.ToString(line.VatCode, CultureInfo.InvariantCulture)));
                lineChild = doc.CreateElement("VATPercent");
                docLine.AppendChild(lineChild);
                lineChild.AppendChild(doc.CreateTextNode(Convert.ToString(line.VatPct, CultureInfo.InvariantCulture)));
                lineChild = doc.CreateElement("LineVAT");
                docLine.AppendChild(lineChild);
                lineChild.AppendChild(doc.CreateTextNode(Convert.ToString(line.DataExport.LineVAT, CultureInfo.InvariantCulture)));

                lineChild = doc.CreateElement("WarehouseCode");
                docLine.AppendChild(lineChild);
                lineChild.AppendChild(doc.CreateTextNode(Convert.ToString(line.WarehouseCode, CultureInfo.InvariantCulture)));
            }

            // The 16 KB figure is only the starting capacity; the stream grows as needed. The
            // encoding passed to the writer matches the UTF-8 named in the declaration created
            // above.
            using (MemoryStream stream = new MemoryStream(16 * 1024))
            using (XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8))
            {
                doc.Save(writer);
                // Flushing pushes any buffered output into the stream before ToArray copies it;
                // without it the array could miss the end of the document.
                writer.Flush();

                fileBytes = stream.ToArray();
            }

            // Success is always reported as true; any failure while building or saving surfaces as
            // an exception instead.
            return true;
        }
    }
}
