/*
 * Moves sales orders between SBO and XML files in both directions. On import, a file path or an
 * XML string is loaded into an XmlDocument, and a set of Read methods walks the Document tree,
 * filling one SboSalesOrderData from the header, both addresses and each line. That object goes to
 * TordeniaSalesOrderProvider, whose result is returned. Export works the other way: it builds a
 * Document/DocumentHeader/DocumentLineList tree from an SboSalesOrderData and returns the UTF-8
 * bytes with a generated file name. Export writes more elements (totals, VAT, line numbers,
 * document number) than import reads. Import skips any element it does not recognise.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    public class SboSalesOrderInterface : ISboSalesOrderInterface
    {
        public static class IDs
        {
            public const string ExtCode = "DESOINT";
        }

        /// <summary>
        /// Lists only files whose names start with ORDR_ and end in .xml, the same prefix that
        /// Export uses. The pattern is not recursive, so subfolders are skipped.
        /// </summary>
        public string[] GetFiles(string inputPath)
        {
            return Directory.GetFiles(inputPath, "ORDR_*.xml");
        }

        #region Import

        /// <summary>
        /// Returns whatever the provider's ImportSalesOrderData returns. A missing file is reported
        /// through FensanixException before any XML is parsed.
        /// </summary>
        public int ImportSalesOrder(string filePath, SboConnection conn)
        {
            // The existence check reports a missing file through FensanixErrors.FileNotFound and
            // the class logger. It runs before XmlDocument.Load would throw its own error.
            FileInfo fi = new FileInfo(filePath);
            if (!fi.Exists)
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));

            XmlDocument doc = new XmlDocument();
            doc.Load(fi.FullName);

            return ImportSalesOrderFromXmlDocument(conn, doc);
        }

        /// <summary>
        /// Same pipeline as ImportSalesOrder, but the XML comes from a string; malformed XML throws
        /// an XmlException from LoadXml.
        /// </summary>
        public int ImportSalesOrderFromXmlString(SboConnection conn, string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            return ImportSalesOrderFromXmlDocument(conn, doc);
        }

        /// <summary>
        /// Builds one order per document and returns the provider's ImportSalesOrderData result
        /// unchanged.
        /// </summary>
        private int ImportSalesOrderFromXmlDocument(SboConnection conn, XmlDocument doc)
        {
            // Takes the first Document element in document order, at any depth. If none exists, m
            // is null and reading FirstChild throws NullReferenceException.
            XmlNode m = doc.GetElementsByTagName("Document")[0];
            SboSalesOrderData order = new SboSalesOrderData();

            // Only direct children are examined. If DocumentHeader appears twice, later values
            // overwrite earlier ones. Each DocumentLineList adds its lines to the same order.
            for (XmlNode node = m.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentHeader":
                        ReadHeaderInfo(node, order, conn);
                        break;
                    case "DocumentLineList":
                        ReadDocumentLineListInfo(node, order, conn);
                        break;
                }
            }

            TordeniaSalesOrderProvider provider = new TordeniaSalesOrderProvider(conn);
            return provider.ImportSalesOrderData(order);
        }

        /// <summary>
        /// Copies recognised header fields into salesOrder. Elements such as ObjectType,
        /// DocumentNumber, DocumentDate and the totals, which Export writes, are not matched here
        /// and are ignored.
        /// </summary>
        private void ReadHeaderInfo(XmlNode headerNode, SboSalesOrderData salesOrder, SboConnection conn)
        {
            for (XmlNode node = headerNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentDueDate":
                        string dueDate = node.InnerText;
                        // The text must be exactly eight digits: year, month, day. Any other form,
                        // including an empty element, throws FormatException.
                        salesOrder.DocDueDate = DateTime.ParseExact(dueDate, "yyyyMMdd", null);
                        break;
                    case "NumAtCard":
                        string numAtCard = node.InnerText;
                        salesOrder.NumAtCard = numAtCard;
                        break;
                    case "CardCode":
                        string cardCode = node.InnerText;
                        salesOrder.CardCode = cardCode;
                        break;
                    case "CardName":
                        string cardName = node.InnerText;
                        salesOrder.CardName = cardName;
                        break;
                    // BillTo and ShipTo are read by separate methods with identical element names;
                    // they differ only in which address object they fill.
                    case "BillTo":
                        ReadBillTo(node, salesOrder, conn);
                        break;
                    case "ShipTo":
                        ReadShipTo(node, salesOrder, conn);
                        break;
                    case "Comments":
                        salesOrder.Comments = node.InnerText;
                        break;
                    case "GLN":
                        salesOrder.GLN = node.InnerText;
                        break;
                    case "FederalTaxID":
                        salesOrder.FederalTaxID = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills salesOrder.BillTo from its children; absent elements leave the corresponding
        /// property unchanged.
        /// </summary>
        private void ReadBillTo(XmlNode billToNode, SboSalesOrderData salesOrder, SboConnection conn)
        {
            for (XmlNode node = billToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        salesOrder.BillTo.Street = node.InnerText;
                        break;
                    case "City":
                        salesOrder.BillTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        // The XML name ZipCode maps to the PostalCode property, both here and in
                        // ShipTo.
                        salesOrder.BillTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        salesOrder.BillTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        salesOrder.BillTo.GLN = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Same mapping as ReadBillTo, written into salesOrder.ShipTo. GLN is read here even though
        /// Export writes no GLN under either address.
        /// </summary>
        private void ReadShipTo(XmlNode shipToNode, SboSalesOrderData salesOrder, SboConnection conn)
        {
            for (XmlNode node = shipToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        salesOrder.ShipTo.Street = node.InnerText;
                        break;
                    case "City":
                        salesOrder.ShipTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        salesOrder.ShipTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        salesOrder.ShipTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        salesOrder.ShipTo.GLN = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Only DocumentLine children are turned into lines; other siblings inside the list are
        /// skipped.
        /// </summary>
        private void ReadDocumentLineListInfo(XmlNode listNode, SboSalesOrderData salesOrder, SboConnection conn)
        {
            for (XmlNode node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.Name == "DocumentLine")
                    ReadDocumentLineInfo(node, salesOrder, conn);
            }
        }

        /// <summary>
        /// Builds a fresh line for each DocumentLine element. Unknown children are ignored, which
        /// includes LineNumber, LineTotal and the VAT fields that Export writes.
        /// </summary>
        private void ReadDocumentLineInfo(XmlNode lineNode, SboSalesOrderData salesOrder, SboConnection conn)
        {
            SboSalesOrderLineData line = new SboSalesOrderLineData();

            for (XmlNode node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "ItemCode":
                        line.ItemCode = node.InnerText;
                        break;
                    case "ItemDescription":
                        line.ItemDescr = node.InnerText;
                        break;
                    case "Uom":
                        line.Uom = node.InnerText;
                        break;
                    case "Quantity":
                        // XmlConvert uses the XML number format regardless of machine culture.
                        // "2.5" parses, while "2,5" or an empty Quantity element throws
                        // FormatException.
                        line.Quantity = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "UnitPrice":
                        // Unlike Quantity, an empty UnitPrice or DiscountPercent is tolerated and
                        // leaves the property at its default.
                        if (!string.IsNullOrEmpty(node.InnerText))
                            line.UnitPrice = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "DiscountPercent":
                        if (!string.IsNullOrEmpty(node.InnerText))
                            line.DiscPct = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "WarehouseCode":
                        line.WarehouseCode = node.InnerText;
                        break;
                }
            }

            // The line is added only when Contains finds no equal entry already in Lines. What
            // counts as equal is decided by SboSalesOrderLineData's equality.
            if (!salesOrder.Lines.Contains(line))
                salesOrder.Lines.Add(line);
        }

        #endregion // Import

        #region Export

        /// <summary>
        /// Always returns true when it completes; failures surface as exceptions. fileBytes holds
        /// the whole XML and fileName is built from DocNum and the current time.
        /// </summary>
        public bool Export(SboSalesOrderData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
        {
            fileBytes = null;
            fileName = null;

            // Timestamp goes down to hundredths of a second (16 digits). DocNum 1042 gives
            // ORDR_1042_ followed by those digits and .XML.
            fileName = string.Format("ORDR_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);
            XmlDocument xmlDoc = new XmlDocument();

            //prepare xml document
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

            // The declaration node is added before the root, so the saved bytes begin with an XML
            // declaration stating UTF-8.
            xmlDoc.AppendChild(xmldecl);

            // DOCUMENT - begin
            XmlElement rootElement = xmlDoc.CreateElement("Document");
            xmlDoc.AppendChild(rootElement);

            // HEADER - begin
            XmlElement xHdr = xmlDoc.CreateElement("DocumentHeader");
            rootElement.AppendChild(xHdr);

            XmlElement xHdrField = xmlDoc.CreateElement("ObjectType");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(SboObjectTypes.SalesOrder));

            xHdrField = xmlDoc.CreateElement("DocumentNumber");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.DocNum)));
            // DocumentDate is emitted only when DocDate has a value. DocumentDueDate below is
            // written unconditionally in the same yyyyMMdd form that ReadHeaderInfo parses.
            if (data.DocDate != null)
            {
                xHdrField = xmlDoc.CreateElement("DocumentDate");
                xHdr.AppendChild(xHdrField);
                xHdrField.AppendChild(xmlDoc.CreateTextNode(data.DocDate.Value.ToString("yyyyMMdd")));
            }
            xHdrField = xmlDoc.CreateElement("DocumentDueDate");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(data.DocDueDate.ToString("yyyyMMdd")));

            xHdrField = xmlDoc.CreateElement("NumAtCard");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(data.NumAtCard));

            xHdrField = xmlDoc.CreateElement("CardCode");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(data.CardCode));

            xHdrField = xmlDoc.CreateElement("CardName");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.CardName)));

            XmlElement billTo = xmlDoc.CreateElement("BillTo");
            xHdr.AppendChild(billTo);

            XmlElement xAddressField = xmlDoc.CreateElement("Street");
            billTo.AppendChild(xAddressField);
            xAddressField.AppendChild(xmlDoc.CreateTextNode(data.BillTo.Street));

            xAddressField = xmlDoc.CreateElement("City");
            billTo.AppendChild(xAddressField);
            xAddressField.AppendChild(xmlDoc.CreateTextNode(data.BillTo.City));

            xAddressField = xmlDoc.CreateElement("ZipCode");
            billTo.AppendChild(xAddressField);
            xAddressField.AppendChild(xmlDoc.CreateTextNode(data.BillTo.PostalCode));

            xAddressField = xmlDoc.CreateElement("CountryCode");
            billTo.AppendChild(xAddressField);
            xAddressField.AppendChild(xmlDoc.CreateTextNode(data.BillTo.CountryCode));

            XmlElement shipTo = xmlDoc.CreateElement("ShipTo");
            xHdr.AppendChild(shipTo);

            xAddressField = xmlDoc.CreateElement("Street");

            shipTo.AppendChild(xAddressField);
            xAddressField.AppendChild(xmlDoc.CreateTextNode(data.ShipTo.Street));

            xAddressField = xmlDoc.CreateElement("City");
            shipTo.AppendChild(xAddressField);
            xAddressField.AppendChild(xmlDoc.CreateTextNode(data.ShipTo.City));

            xAddressField = xmlDoc.CreateElement("ZipCode");
            shipTo.AppendChild(xAddressField);
            xAddressField.AppendChild(xmlDoc.CreateTextNode(data.ShipTo.PostalCode));

            xAddressField = xmlDoc.CreateElement("CountryCode");
            shipTo.AppendChild(xAddressField);
            xAddressField.AppendChild(xmlDoc.CreateTextNode(data.ShipTo.CountryCode));

            xHdrField = xmlDoc.CreateElement("DocumentCurrency");
            xHdr.AppendChild(xHdrField);
            // Header totals come from data.DataExport and use InvariantCulture, so 12.5 is written
            // as "12.5" on any machine and can be read back with XmlConvert.
            xHdrField.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.DataExport.DocCurrency, CultureInfo.InvariantCulture)));

            xHdrField = xmlDoc.CreateElement("TotalNetto");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.DataExport.TotalExcl, CultureInfo.InvariantCulture)));

            xHdrField = xmlDoc.CreateElement("TotalDiscount");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.DataExport.TotalDiscount, CultureInfo.InvariantCulture)));

            xHdrField = xmlDoc.CreateElement("TotalVAT");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.DataExport.TotalVAT, CultureInfo.InvariantCulture)));

            xHdrField = xmlDoc.CreateElement("TotalBruto");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.DataExport.TotalIncl, CultureInfo.InvariantCulture)));

            xHdrField = xmlDoc.CreateElement("Comments");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(data.Comments));

            xHdrField = xmlDoc.CreateElement("GLN");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(data.GLN));

            xHdrField = xmlDoc.CreateElement("FederalTaxID");
            xHdr.AppendChild(xHdrField);
            xHdrField.AppendChild(xmlDoc.CreateTextNode(data.FederalTaxID));

            // DOCUMENT LINES - begin
            XmlElement xDocLines = xmlDoc.CreateElement("DocumentLineList");
            rootElement.AppendChild(xDocLines);

            // Lines are written in the order the Lines collection enumerates them, one
            // DocumentLine each with twelve child elements.
            foreach (SboSalesOrderLineData lin in data.Lines)
            {
                XmlElement element = xmlDoc.CreateElement("DocumentLine");
                xDocLines.AppendChild(element);

                XmlElement xDocLinesLine = xmlDoc.CreateElement("LineNumber");
                element.AppendChild(xDocLinesLine);
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(lin.LineNr.ToString()));

                xDocLinesLine = xmlDoc.CreateElement("ItemCode");
                element.AppendChild(xDocLinesLine);
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(lin.ItemCode));

                xDocLinesLine = xmlDoc.CreateElement("ItemDescription");
                element.AppendChild(xDocLinesLine);
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(lin.ItemDescr));

                xDocLinesLine = xmlDoc.CreateElement("Uom");
                element.AppendChild(xDocLinesLine);
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(lin.Uom));

                xDocLinesLine = xmlDoc.CreateElement("Quantity");
                element.AppendChild(xDocLinesLine);
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(lin.Quantity, CultureInfo.InvariantCulture)));

                xDocLinesLine = xmlDoc.CreateElement("UnitPrice");
                element.AppendChild(xDocLinesLine);
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(lin.UnitPrice, CultureInfo.InvariantCulture)));

                xDocLinesLine = xmlDoc.CreateElement("DiscountPercent");
                element.AppendChild(xDocLinesLine);
                // The exported discount comes from lin.DataExport.Discount, while import fills
                // DiscPct from the same element name.
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(lin.DataExport.Discount, CultureInfo.InvariantCulture)));

                xDocLinesLine = xmlDoc.CreateElement("LineTotal");
                element.AppendChild(xDocLinesLine);
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(lin.DataExport.LineTotal, CultureInfo.InvariantCulture)));

                xDocLinesLine = xmlDoc.CreateElement("VATCode");
                element.AppendChild(xDocLinesLine);
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(lin.VatCode, CultureInfo.InvariantCulture)));

                xDocLinesLine = xmlDoc.CreateElement("VATPercent");
                element.AppendChild(xDocLinesLine);
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(lin.VatPct, CultureInfo.InvariantCulture)));

                xDocLinesLine = xmlDoc.CreateElement("LineVAT");
                element.AppendChild(xDocLinesLine);
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(lin.DataExport.LineVAT, CultureInfo.InvariantCulture)));

                xDocLinesLine = xmlDoc.CreateElement("WarehouseCode");
                element.AppendChild(xDocLinesLine);
                xDocLinesLine.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(lin.WarehouseCode, CultureInfo.InvariantCulture)));
            }

            //save xml document 
            using (MemoryStream ms = new MemoryStream(16384))
            {
                // Encoding.UTF8 prefixes a byte-order mark. Flush must run before ToArray so no
                // buffered output is lost.
                using (XmlTextWriter xw = new XmlTextWriter(ms, System.Text.Encoding.UTF8))
                {
                    xmlDoc.Save(xw);
                    xw.Flush();

                    fileBytes = ms.ToArray();

                    // The return sits inside both using blocks; the writer and stream are disposed
                    // after fileBytes has already been copied out.
                    return true;
                }
            }
        }

        #endregion // Export

        #region Fields and Constants 

        /// <summary>
        /// Class logger; import uses it when reporting a missing file.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion // Fields and Constants 
    }
}
