/*
 * Moves purchase invoices between XML files and SboPurchaseInvoiceData in both directions. On
 * import, GetFiles lists candidate files and ImportPurchaseInvoice loads one of them. It walks the
 * children of the file's Document element and hands header and line elements to the Read helpers,
 * which fill one shared invoice object before TordeniaPurchaseInvoiceProvider stores it. The
 * readers nest the way the XML does: invoice, then each DocumentLine, then each
 * TordeniaDocumentLine, and each level is added to its parent's Lines only after all of its child
 * elements are read. On export, Export builds a new XmlDocument from an invoice and returns it as
 * UTF-8 bytes with a generated file name, without touching the disk.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Reads purchase invoice XML files into SboPurchaseInvoiceData and stores them through
    /// TordeniaPurchaseInvoiceProvider. It also builds an invoice XML document as bytes for export.
    /// </summary>
    public class SboPurchaseInvoiceInterface : ISboPurchaseInvoiceInterface
    {
        /// <summary>
        /// Logger resolved from the declaring type through reflection, so it is keyed to
        /// SboPurchaseInvoiceInterface; ImportPurchaseInvoice passes it to
        /// FensanixErrors.FileNotFound.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds public constants that other code reaches as
        /// SboPurchaseInvoiceInterface.IDs.ExtCode.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "DEPIINT";
        }

        /// <summary>
        /// Searches only inputPath itself, not its subdirectories, for names that start with OPCH_
        /// and end in .xml. The returned strings include the directory part, so each can go
        /// straight to ImportPurchaseInvoice. An empty folder gives an empty array, and
        /// Directory.GetFiles throws if inputPath does not exist. The order is whatever the file
        /// system reports.
        /// </summary>
        public string[] GetFiles(string inputPath)
        {
            return Directory.GetFiles(inputPath, "OPCH_" + "*.xml");
        }

        /// <summary>
        /// Throws FensanixException if the file does not exist. The return value is whatever
        /// ImportPurchaseInvoiceData returns for the parsed invoice.
        /// </summary>
        public int ImportPurchaseInvoice(string filePath, SboConnection conn)
        {
            // FileInfo resolves the path once, so the existence check and the later Load use the
            // same FullName.
            FileInfo fi = new FileInfo(filePath);

            if (!fi.Exists)
            {
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }

            XmlDocument doc = new XmlDocument();
            // Load throws XmlException on malformed XML; nothing here catches it, so it reaches
            // the caller before any provider call is made.
            doc.Load(fi.FullName);
            // GetElementsByTagName searches the whole tree, so the first element named Document in
            // document order is used even if it is not the root; only its direct children are
            // examined below.
            XmlNode docNode = doc.GetElementsByTagName("Document")[0];

            SboPurchaseInvoiceData purchaseInvoice = new SboPurchaseInvoiceData();

            XmlNode tmpNode;

            // Children other than DocumentHeader and DocumentLineList, including comments and
            // whitespace nodes, fall through the switch and are ignored. A second DocumentHeader
            // overwrites values from the first, while each DocumentLineList adds its lines to the
            // same invoice, so two lists give the combined lines.
            for (tmpNode = docNode.FirstChild; tmpNode != null; tmpNode = tmpNode.NextSibling)
            {
                switch (tmpNode.Name)
                {
                    case "DocumentHeader":
                        ReadHeaderInfo(tmpNode, purchaseInvoice, conn);
                        break;

                    case "DocumentLineList":
                        ReadDocumentLineListInfo(tmpNode, purchaseInvoice, conn);
                        break;
                }
            }

            // The provider is built on the same connection only after parsing finishes, so an
            // exception while reading the file means ImportPurchaseInvoiceData is never called.
            var tordeniaPicProvider = new TordeniaPurchaseInvoiceProvider(conn);

            return tordeniaPicProvider.ImportPurchaseInvoiceData( purchaseInvoice);
        }

        /// <summary>
        /// Copies header elements into the invoice by exact, case-sensitive element name. Export
        /// writes ObjectType, DocumentNumber, DocumentDate, DocumentCurrency and the four Total
        /// elements, but this reader has no case for them, so importing an exported file does not
        /// set those invoice fields.
        /// </summary>
        private void ReadHeaderInfo(XmlNode headerNode, SboPurchaseInvoiceData purchaseInvoice, SboConnection conn)
        {
            XmlNode node;

            for (node = headerNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentDueDate":
                        // Requires exactly eight digits in year, month, day order. An empty or
                        // differently formatted DocumentDueDate throws FormatException and aborts
                        // the import, whereas an empty ExpiryDate on a Tordenia line is skipped.
                        purchaseInvoice.DocDueDate = DateTime.ParseExact(node.InnerText, "yyyyMMdd", null);
                        break;

                    case "NumAtCard":
                        // Text fields take InnerText as it is, so an empty element stores an empty
                        // string, and a repeated element overwrites the earlier value.
                        purchaseInvoice.NumAtCard = node.InnerText;
                        break;

                    case "CardCode":
                        purchaseInvoice.CardCode = node.InnerText;
                        break;

                    case "CardName":
                        purchaseInvoice.CardName = node.InnerText;
                        break;

                    case "BillTo":
                        // The address is written into the invoice's existing BillTo object; this
                        // method never assigns BillTo or ShipTo itself.
                        ReadBillTo(node, purchaseInvoice, conn);
                        break;

                    case "ShipTo":
                        ReadShipTo(node, purchaseInvoice, conn);
                        break;

                    case "Comments":
                        purchaseInvoice.Comments = node.InnerText;
                        break;

                    case "GLN":
                        purchaseInvoice.GLN = node.InnerText;
                        break;

                    case "FederalTaxID":
                        purchaseInvoice.FederalTaxID = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Maps the address elements onto BillTo, with the XML name ZipCode going to PostalCode.
        /// GLN is read here, but Export writes no GLN inside BillTo or ShipTo, so a file produced
        /// by Export leaves the address GLN untouched on import.
        /// </summary>
        private void ReadBillTo(XmlNode billToNode, SboPurchaseInvoiceData purchaseInvoice, SboConnection conn)
        {
            XmlNode node;

            for (node = billToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        purchaseInvoice.BillTo.Street = node.InnerText;
                        break;

                    case "City":
                        purchaseInvoice.BillTo.City = node.InnerText;
                        break;

                    case "ZipCode":
                        purchaseInvoice.BillTo.PostalCode = node.InnerText;
                        break;

                    case "CountryCode":
                        purchaseInvoice.BillTo.CountryCode = node.InnerText;
                        break;

                    case "GLN":
                        purchaseInvoice.BillTo.GLN = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same element-to-field mapping as ReadBillTo, applied to ShipTo. A change to one
        /// list of cases needs the matching change in the other and in the ShipTo block of Export.
        /// </summary>
        private void ReadShipTo(XmlNode shipToNode, SboPurchaseInvoiceData purchaseInvoice, SboConnection conn)
        {
            XmlNode node;

            for (node = shipToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        purchaseInvoice.ShipTo.Street = node.InnerText;
                        break;

                    case "City":
                        purchaseInvoice.ShipTo.City = node.InnerText;
                        break;

                    case "ZipCode":
                        purchaseInvoice.ShipTo.PostalCode = node.InnerText;
                        break;

                    case "CountryCode":
                        purchaseInvoice.ShipTo.CountryCode = node.InnerText;
                        break;

                    case "GLN":
                        purchaseInvoice.ShipTo.GLN = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Only direct children named DocumentLine become lines. Each is parsed on its own and
        /// appended in document order, so the order of Lines follows the file.
        /// </summary>
        private void ReadDocumentLineListInfo(XmlNode listNode, SboPurchaseInvoiceData purchaseInvoice, SboConnection conn)
        {
            XmlNode node;

            for (node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.Name.Equals("DocumentLine"))
                {
                    ReadDocumentLineInfo(node, purchaseInvoice, conn);
                }
            }
        }

        /// <summary>
        /// Applies the same filter as ReadDocumentLineListInfo one level down: each
        /// TordeniaDocumentLine child becomes an entry in the given invoice line's Lines
        /// collection.
        /// </summary>
        private void ReadTordeniaDocumentLineListInfo(XmlNode listNode, SboPurchaseInvoiceLineData purchaseInvoiceLine, SboConnection conn)
        {
            XmlNode node;

            for (node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.Name.Equals("TordeniaDocumentLine"))
                {
                    ReadTordeniaDocumentLineInfo(node, purchaseInvoiceLine, conn);
                }
            }
        }

        /// <summary>
        /// Builds one TordeniaDocumentLineData per element. Numeric and code fields are skipped
        /// when empty, keeping whatever value the new object starts with. BatchNumber and
        /// BatchNumber2 have no such check and take an empty string from an empty element.
        /// </summary>
        private void ReadTordeniaDocumentLineInfo(XmlNode lineNode, SboPurchaseInvoiceLineData purchaseInvoiceLine, SboConnection conn)
        {
            TordeniaDocumentLineData lineData = new TordeniaDocumentLineData();

            for (XmlNode node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Quantity":
                        // continue moves to the next sibling; because no code follows the switch
                        // in the loop body, it has the same effect as break.
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        lineData.Quantity = XmlConvert.ToDouble(node.InnerText);
                        break;

                    case "QualityStatusCode":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        lineData.QualityStatusCode = node.InnerText;
                        break;

                    case "SSCC":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        lineData.SSCC = node.InnerText;
                        break;

                    case "StorageLocationCode":
                        if (string.IsNullOrEmpty(node.InnerText))
                            continue;
                        lineData.StorageLocationCode = node.InnerText;
                        break;

                    case "BatchNumber":
                        lineData.BatchNumber = node.InnerText;
                        break;

                    case "BatchNumber2":
                        lineData.BatchNumber2 = node.InnerText;
                        break;

                    case "ExpiryDate":
                        // This test matches the String.IsNullOrEmpty checks on the other fields;
                        // an element's InnerText is an empty string when it has no text, so an
                        // empty element is skipped.
                        if (node.InnerText != null && !node.InnerText.Equals(""))
                        {
                            lineData.ExpiryDate = DateTime.ParseExact(node.InnerText, "yyyyMMdd", null);
                        }
                        break;
                }
            }

            // Contains relies on the equality that TordeniaDocumentLineData defines. Whether
            // identical lines in the file collapse into one entry therefore depends on that type;
            // with plain reference equality a newly created object is never found.
            if (!purchaseInvoiceLine.Lines.Contains(lineData))
                purchaseInvoiceLine.Lines.Add(lineData);
        }

        /// <summary>
        /// Parses one DocumentLine into a new SboPurchaseInvoiceLineData. Nested Tordenia lines are
        /// attached to it during the loop, before the line itself is added to the invoice.
        /// </summary>
        private void ReadDocumentLineInfo(XmlNode lineNode, SboPurchaseInvoiceData purchaseInvoice, SboConnection conn)
        {
            SboPurchaseInvoiceLineData purchaseInvoiceLine = new SboPurchaseInvoiceLineData();

            for (XmlNode node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "BaseType":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        // XmlConvert.ToInt32 accepts only an integer string: "17" gives 17, but
                        // "17.0" throws FormatException. An empty element leaves the field at its
                        // starting value.
                        purchaseInvoiceLine.BaseType = XmlConvert.ToInt32(node.InnerText);
                        break;

                    case "BaseDocNum":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        purchaseInvoiceLine.BaseDocNum = XmlConvert.ToInt32(node.InnerText);
                        break;

                    case "BaseLine":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        purchaseInvoiceLine.BaseLine = XmlConvert.ToInt32(node.InnerText);
                        break;

                    case "LineNumber":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        // The XML name LineNumber maps to LineNr, and Export writes LineNr back
                        // under the same name.
                        purchaseInvoiceLine.LineNr = XmlConvert.ToInt32(node.InnerText);
                        break;

                    case "ItemCode":
                        purchaseInvoiceLine.ItemCode = node.InnerText;
                        break;

                    case "ItemDescription":
                        purchaseInvoiceLine.ItemDescr = node.InnerText;
                        break;

                    case "Uom":
                        purchaseInvoiceLine.Uom = node.InnerText;
                        break;

                    case "Quantity":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        // Invoice-line numbers use the same culture-independent parsing as the
                        // Tordenia quantity, so files must use a dot as the decimal separator.
                        purchaseInvoiceLine.Quantity = XmlConvert.ToDouble(node.InnerText);
                        break;

                    case "UnitPrice":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        purchaseInvoiceLine.UnitPrice = XmlConvert.ToDouble(node.InnerText);
                        break;

                    case "DiscountPercent":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        purchaseInvoiceLine.DiscPct = XmlConvert.ToDouble(node.InnerText);
                        break;

                    case "LineTotal":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        // LineTotal and LineVat are taken as given in the file. Nothing here
                        // recomputes them from Quantity, UnitPrice, DiscPct or VatPct, so the
                        // stored values are exactly what the file holds.
                        purchaseInvoiceLine.LineTotal = XmlConvert.ToDouble(node.InnerText);
                        break;

                    case "VATCode":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        purchaseInvoiceLine.VatCode = node.InnerText;
                        break;

                    case "VATPercent":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        purchaseInvoiceLine.VatPct = XmlConvert.ToDouble(node.InnerText);
                        break;

                    case "LineVAT":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        purchaseInvoiceLine.LineVat = XmlConvert.ToDouble(node.InnerText);
                        break;

                    case "WarehouseCode":
                        purchaseInvoiceLine.WarehouseCode = node.InnerText;
                        break;

                    // Tordenia lines are read only when this element is a direct child of
                    // DocumentLine; a TordeniaDocumentLineList anywhere else is ignored. Export
                    // writes no such element, so an exported file carries no Tordenia lines.
                    case "TordeniaDocumentLineList":
                        ReadTordeniaDocumentLineListInfo(node, purchaseInvoiceLine, conn);
                        break;
                }
            }

            // Applies the same equality-dependent duplicate check as for Tordenia lines, here
            // against the invoice's Lines collection.
            if (!purchaseInvoice.Lines.Contains(purchaseInvoiceLine))
                purchaseInvoice.Lines.Add(purchaseInvoiceLine);
        }

        /// <summary>
        /// Builds the XML in memory and returns it through the out parameters, leaving it to the
        /// caller to decide where the bytes go. Every path that reaches the end returns true, so
        /// failures surface only as exceptions.
        /// </summary>
        public bool Export(SboPurchaseInvoiceData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
        {
            // Ensure output args are null before exceptions could happen even though we will set these values
            fileBytes = null;
            fileName = null;

            // The name is OPCH_, then DocNum, an underscore, and a 16-digit local timestamp to
            // hundredths of a second, then .XML. For DocNum 1234 it reads OPCH_1234_ followed by
            // those 16 digits. The OPCH_ prefix is the one GetFiles searches for.
            fileName = string.Format("OPCH_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);

            XmlDocument doc = new XmlDocument();

            // The declaration is added as the first child so that doc.Save writes it at the top of
            // the output.
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(xmldecl);

            // Document is the root element, which matches the element ImportPurchaseInvoice looks
            // up by name.
            XmlElement docNode = doc.CreateElement("Document");
            doc.AppendChild(docNode);

            XmlElement headerNode = doc.CreateElement("DocumentHeader");
            docNode.AppendChild(headerNode);

            XmlElement tmpNode;

            tmpNode = doc.CreateElement("ObjectType");
            headerNode.AppendChild(tmpNode);
            // ObjectType comes from SboObjectTypes.PurchaseInvoice; the import reader has no case
            // for it and ignores it.
            tmpNode.AppendChild(doc.CreateTextNode(SboObjectTypes.PurchaseInvoice));

            tmpNode = doc.CreateElement("DocumentNumber");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode((Convert.ToString(data.DocNum))));

            tmpNode = doc.CreateElement("DocumentDate");
            headerNode.AppendChild(tmpNode);
            // Dates use the same eight-digit yyyyMMdd pattern that ReadHeaderInfo parses for
            // DocumentDueDate.
            tmpNode.AppendChild(doc.CreateTextNode((data.DocDate.ToString(("yyyyMMdd")))));

            tmpNode = doc.CreateElement("DocumentDueDate");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode((data.DocDueDate.ToString(("yyyyMMdd")))));

            tmpNode = doc.CreateElement("NumAtCard");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode((data.NumAtCard)));

            tmpNode = doc.CreateElement("CardCode");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode((data.CardCode)));

            tmpNode = doc.CreateElement("CardName");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode((Convert.ToString(data.CardName))));

            // BillTo and ShipTo each get Street, City, ZipCode and CountryCode; their GLN values
            // are not written.
            XmlElement billToNode = doc.CreateElement("BillTo");
            headerNode.AppendChild(billToNode);

            XmlElement toDetailsNode = doc.CreateElement("Street");
            billToNode.AppendChild(toDetailsNode);
            toDetailsNode.AppendChild(doc.CreateTextNode(data.BillTo.Street));

            toDetailsNode = doc.CreateElement("City");
            billToNode.AppendChild(toDetailsNode);
            toDetailsNode.AppendChild(doc.CreateTextNode(data.BillTo.City));

            toDetailsNode = doc.CreateElement("ZipCode");
            billToNode.AppendChild(toDetailsNode);
            toDetailsNode.AppendChild(doc.CreateTextNode(data.BillTo.PostalCode));

            toDetailsNode = doc.CreateElement("CountryCode");
            billToNode.AppendChild(toDetailsNode);
            toDetailsNode.AppendChild(doc.CreateTextNode(data.BillTo.CountryCode));

            XmlElement shipToNode = doc.CreateElement("ShipTo");
            headerNode.AppendChild(shipToNode);

            XmlElement shipDetails = doc.CreateElement("Street");
            shipToNode.AppendChild(shipDetails);
            shipDetails.AppendChild(doc.CreateTextNode(data.ShipTo.Street));

            shipDetails = doc.CreateElement("City");
            shipToNode.AppendChild(shipDetails);
            shipDetails.AppendChild(doc.CreateTextNode(data.ShipTo.City));

            shipDetails = doc.CreateElement("ZipCode");
            shipToNode.AppendChild(shipDetails);
            shipDetails.AppendChild(doc.CreateTextNode(data.ShipTo.PostalCode));

            shipDetails = doc.CreateElement("CountryCode");
            shipToNode.AppendChild(shipDetails);
            shipDetails.AppendChild(doc.CreateTextNode(data.ShipTo.CountryCode));

            tmpNode = doc.CreateElement("DocumentCurrency");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode((Convert.ToString(data.DocCur, CultureInfo.InvariantCulture))));

            // The net total is derived, not stored: DocTotal minus DiscSum minus VatSum. With
            // DocTotal 121, DiscSum 5 and VatSum 21 this writes 95. The invariant culture keeps a
            // dot as the decimal separator, as in 95.5 rather than 95,5.
            tmpNode = doc.CreateElement("TotalNetto");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode((Convert.ToString(data.DocTotal - data.DiscSum - data.VatSum, CultureInfo.InvariantCulture))));

            tmpNode = doc.CreateElement("TotalDiscount");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode((Convert.ToString(data.DiscSum, CultureInfo.InvariantCulture))));

            tmpNode = doc.CreateElement("TotalVAT");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode((Convert.ToString(data.VatSum, CultureInfo.InvariantCulture))));

            // TotalBruto is DocTotal itself, so TotalNetto plus TotalDiscount plus TotalVAT adds
            // back up to it, apart from floating-point rounding.
            tmpNode = doc.CreateElement("TotalBruto");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode((Convert.ToString(data.DocTotal, CultureInfo.InvariantCulture))));

            tmpNode = doc.CreateElement("Comments");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode(data.Comments));

            tmpNode = doc.CreateElement("GLN");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode(data.GLN));

            tmpNode = doc.CreateElement("FederalTaxID");
            headerNode.AppendChild(tmpNode);
            tmpNode.AppendChild(doc.CreateTextNode(data.FederalTaxID));

            // DocumentLineList is a sibling of DocumentHeader under Document, which is the layout
            // ImportPurchaseInvoice expects. An invoice with no lines still gets an empty
            // DocumentLineList element.
            XmlElement detailsNode = doc.CreateElement("DocumentLineList");
            docNode.AppendChild(detailsNode);

            // Lines are written in the collection's enumeration order. Each line gets the same
            // fixed set of child elements, so a value of 0 or an empty string is still written; on
            // import a written 0 is parsed as 0, and only empty elements are skipped.
            foreach (SboPurchaseInvoiceLineData line in data.Lines)
            {
                XmlElement lineNode = doc.CreateElement("DocumentLine");
                detailsNode.AppendChild(lineNode);

                XmlElement detailsLineNode = doc.CreateElement("BaseType");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode(line.BaseType.ToString()));

                detailsLineNode = doc.CreateElement("BaseDocNum");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode(line.BaseDocNum.ToString()));

                detailsLineNode = doc.CreateElement("BaseLine");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode(line.BaseLine.ToString()));

                detailsLineNode = doc.CreateElement("LineNumber");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode(line.LineNr.ToString()));

                detailsLineNode = doc.CreateElement("ItemCode");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode(line.ItemCode));

                detailsLineNode = doc.CreateElement("ItemDescription");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode(line.ItemDescr));

                detailsLineNode = doc.CreateElement("Uom");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode(line.Uom));

                detailsLineNode = doc.CreateElement("Quantity");
                lineNode.AppendChild(detailsLineNode);
                // Quantity is formatted with the invariant culture, like every other number in
                // this document, so its decimal separator is always a dot.
                detailsLineNode.AppendChild(doc.CreateTextNode((Convert.ToString(line.Quantity, CultureInfo.InvariantCulture))));

                detailsLineNode = doc.CreateElement("UnitPrice");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode((Convert.ToString(line.UnitPrice, CultureInfo.InvariantCulture))));

                detailsLineNode = doc.CreateElement("DiscountPercent");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode((Convert.ToString(line.DiscPct, CultureInfo.InvariantCulture))));

                detailsLineNode = doc.CreateElement("LineTotal");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode((Convert.ToString(line.LineTotal, CultureInfo.InvariantCulture))));

                detailsLineNode = doc.CreateElement("VATCode");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode((Convert.ToString(line.VatCode, CultureInfo.InvariantCulture))));

                detailsLineNode = doc.CreateElement("VATPercent");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode((Convert.ToString(line.VatPct, CultureInfo.InvariantCulture))));

                detailsLineNode = doc.CreateElement("LineVAT");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode((Convert.ToString(line.LineVat, CultureInfo.InvariantCulture))));

                detailsLineNode = doc.CreateElement("WarehouseCode");
                lineNode.AppendChild(detailsLineNode);
                detailsLineNode.AppendChild(doc.CreateTextNode((Convert.ToString(line.WarehouseCode, CultureInfo.InvariantCulture))));
            }

            // 16384 is only the starting capacity; the stream grows as needed, and ToArray later
            // returns just the bytes that were written.
            MemoryStream stream = new MemoryStream(16384);

            // The writer encodes the output as UTF-8, which matches the encoding named in the
            // declaration created above.
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
            doc.Save(writer);

            // Flush pushes any buffered output into the stream; reading the stream before this
            // point could miss the end of the document.
            writer.Flush();

            // ToArray copies the whole contents of the stream regardless of its current position,
            // so no rewind is needed first.
            fileBytes = stream.ToArray();

            return true;
        }
    }
}
