/*
 * Moves purchase returns between the business system and XML files whose names start with ORPD_.
 * On import, the XML is parsed into one SboPurchaseReturnData: header fields, bill-to and ship-to
 * addresses, document lines, and per line a list of stock detail lines. The whole object is then
 * handed to TordeniaPurchaseReturnProvider in a single call. Export goes the other way: it builds
 * a fresh XmlDocument from an SboPurchaseReturnData and returns its UTF-8 bytes together with a
 * generated file name. The class holds no instance state, so one instance can serve many files.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Each Read* method walks the child elements of one node in document order and writes into the
    /// object it was given, so callers build the target object first and pass it down.
    /// </summary>
    public class SboPurchaseReturnInterface : ISboPurchaseReturnInterface
    {
        /// <summary>
        /// Exposes the extension code as a compile-time constant, so callers can refer to it
        /// without an instance.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "DEPRINT";
        }

        /// <summary>
        /// The logger is keyed by the declaring type, which is resolved through reflection once,
        /// when the class is first used; here it is passed only to the file-not-found error.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Searches only the top level of inputPath, because Directory.GetFiles defaults to
        /// TopDirectoryOnly, and returns full paths in no guaranteed order; a missing directory
        /// throws DirectoryNotFoundException.
        /// </summary>
        public string[] GetFiles(string inputPath)
        {
            return System.IO.Directory.GetFiles(inputPath, "ORPD_*.xml");
        }

        /// <summary>
        /// The returned int is whatever ImportPurchaseReturnData returns; this method adds nothing
        /// to it.
        /// </summary>
        public int ImportPurchaseReturn(string filePath, SboConnection conn)
        {
            FileInfo fi = new FileInfo(filePath);
            // The file is checked up front so a missing path raises FensanixException, and is
            // logged, instead of the FileNotFoundException that XmlDocument.Load would throw.
            if (!fi.Exists)
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));

            XmlDocument doc = new System.Xml.XmlDocument();
            // Malformed XML throws XmlException here, before any data object exists.
            doc.Load(fi.FullName);
            // Takes the first element named Document anywhere in the tree, in document order. If
            // there is none, the indexer yields null and reading FirstChild below throws
            // NullReferenceException.
            XmlNode documentNode = doc.GetElementsByTagName("Document")[0];
            var purchaseReturn = new SboPurchaseReturnData();

            // Matching on node.Name is case-sensitive, and unknown elements, text and comment
            // nodes fall through the switch. A second DocumentHeader overwrites the fields set by
            // the first, and a second DocumentLineList appends more lines.
            for (XmlNode node = documentNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentHeader":
                        ReadHeaderInfo(node, purchaseReturn, conn);
                        break;
                    case "DocumentLineList":
                        ReadDocumentLineListInfo(node, purchaseReturn, conn);
                        break;
                }
            }

            // Nothing is imported until the whole file has been parsed, so a parse error stops the
            // import before any data reaches the provider.
            TordeniaPurchaseReturnProvider prov = new TordeniaPurchaseReturnProvider(conn);
            return prov.ImportPurchaseReturnData(purchaseReturn);
        }

        /// <summary>
        /// For repeated elements the last one wins, since each case just assigns. Fields with no
        /// element keep whatever SboPurchaseReturnData set when it was constructed.
        /// </summary>
        private void ReadHeaderInfo(XmlNode headerNode, SboPurchaseReturnData purchaseReturn, SboConnection conn)
        {
            for (XmlNode node = headerNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentDueDate":
                        // Requires exactly eight digits in year-month-day order. Unlike ExpiryDate
                        // on stock lines, an empty element is not skipped, so it throws
                        // FormatException and aborts the whole import.
                        purchaseReturn.DocDueDate = DateTime.ParseExact(node.InnerText, "yyyyMMdd", null);
                        break;
                    case "NumAtCard":
                        purchaseReturn.NumAtCard = node.InnerText;
                        break;
                    case "CardCode":
                        purchaseReturn.CardCode = node.InnerText;
                        break;
                    case "CardName":
                        purchaseReturn.CardName = node.InnerText;
                        break;
                    case "BillTo":
                        // BillTo and ShipTo are filled in place on the existing address objects of
                        // purchaseReturn, not replaced.
                        ReadBillTo(node, purchaseReturn, conn);
                        break;
                    case "ShipTo":
                        ReadShipTo(node, purchaseReturn, conn);
                        break;
                    case "Comments":
                        purchaseReturn.Comments = node.InnerText;
                        break;
                    case "GLN":
                        purchaseReturn.GLN = node.InnerText;
                        break;
                    case "FederalTaxID":
                        purchaseReturn.FederalTaxID = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Relies on purchaseReturn.BillTo already being non-null; otherwise the first assignment
        /// throws NullReferenceException. The ZipCode element maps to PostalCode.
        /// </summary>
        private void ReadBillTo(XmlNode billToNode, SboPurchaseReturnData purchaseReturn, SboConnection conn)
        {
            for (XmlNode node = billToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        purchaseReturn.BillTo.Street = node.InnerText;
                        break;
                    case "City":
                        purchaseReturn.BillTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        purchaseReturn.BillTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        purchaseReturn.BillTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        purchaseReturn.BillTo.GLN = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Same mapping as ReadBillTo, applied to ShipTo, with the same need for a non-null address
        /// object.
        /// </summary>
        private void ReadShipTo(XmlNode shipToNode, SboPurchaseReturnData purchaseReturn, SboConnection conn)
        {
            for (XmlNode node = shipToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        purchaseReturn.ShipTo.Street = node.InnerText;
                        break;
                    case "City":
                        purchaseReturn.ShipTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        purchaseReturn.ShipTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        purchaseReturn.ShipTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        purchaseReturn.ShipTo.GLN = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Only DocumentLine children produce lines, and each one is read in order, so the order of
        /// lines in the file becomes the order in purchaseReturn.Lines.
        /// </summary>
        private void ReadDocumentLineListInfo(XmlNode listNode, SboPurchaseReturnData purchaseReturn, SboConnection conn)
        {
            for (XmlNode node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.Name == "DocumentLine")
                    ReadDocumentLineInfo(node, purchaseReturn, conn);
            }
        }

        /// <summary>
        /// Only TordeniaDocumentLine children are read; each becomes one entry in
        /// purchaseReturnLine.Lines, in file order.
        /// </summary>
        private void ReadTordeniaDocumentLineListInfo(XmlNode listNode, SboPurchaseReturnLineData purchaseReturnLine, SboConnection conn)
        {
            for (XmlNode node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.Name == "TordeniaDocumentLine")
                    ReadTordeniaDocumentLineInfo(node, purchaseReturnLine, conn);
            }
        }

        /// <summary>
        /// Builds one stock detail line per TordeniaDocumentLine element. Quantity, quality status, SSCC
        /// and storage location keep their defaults when the element is empty.
        /// </summary>
        private void ReadTordeniaDocumentLineInfo(XmlNode lineNode, SboPurchaseReturnLineData purchaseReturnLine, SboConnection conn)
        {
            // A new object per element means fields absent from this element never carry over from
            // the previous stock line.
            TordeniaDocumentLineData tordeniaLine = new TordeniaDocumentLineData();

            for (XmlNode node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Quantity":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            // Inside the switch, continue moves straight to the next sibling,
                            // which has the same effect as break here, since nothing follows the
                            // switch in the loop body.
                            continue;
                        }
                        // XmlConvert uses the XML Schema number format regardless of culture, so
                        // "1.5" parses and "1,5" throws FormatException. Whitespace-only text is
                        // not empty and still reaches this parse.
                        tordeniaLine.Quantity = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "QualityStatusCode":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        tordeniaLine.QualityStatusCode = node.InnerText;
                        break;
                    case "SSCC":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        tordeniaLine.SSCC = node.InnerText;
                        break;
                    case "StorageLocationCode":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        tordeniaLine.StorageLocationCode = node.InnerText;
                        break;
                    case "BatchNumber":
                        tordeniaLine.BatchNumber = node.InnerText;
                        break;
                    case "BatchNumber2":
                        tordeniaLine.BatchNumber2 = node.InnerText;
                        break;
                    case "ExpiryDate":
                        // This test is equivalent to IsNullOrEmpty. A non-empty value must be
                        // eight digits, year-month-day, or ParseExact throws FormatException.
                        if (node.InnerText != null && !node.InnerText.Equals(""))
                        {
                            tordeniaLine.ExpiryDate = DateTime.ParseExact(node.InnerText, "yyyyMMdd", null);
                        }
                        break;
                }
            }

            // Whether a duplicate line is skipped depends on how TordeniaDocumentLineData implements
            // equality. With reference equality a newly created object is never found here.
            if (!purchaseReturnLine.Lines.Contains(tordeniaLine))
            {
                purchaseReturnLine.Lines.Add(tordeniaLine);
            }
        }

        /// <summary>
        /// Fields may appear in any order within DocumentLine. TordeniaDocumentLineList can come
        /// before or after the scalar fields because its stock lines go into their own collection.
        /// </summary>
        private void ReadDocumentLineInfo(XmlNode lineNode, SboPurchaseReturnData purchaseReturn, SboConnection conn)
        {
            var purchaseReturnLine = new SboPurchaseReturnLineData();

            for (XmlNode node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "BaseType":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            // An empty numeric element leaves the property at its default instead
                            // of failing in the parse below.
                            continue;
                        }
                        // XmlConvert.ToInt32 throws FormatException for non-digits and
                        // OverflowException beyond Int32 range, for example "2147483648".
                        purchaseReturnLine.BaseType = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "BaseDocNum":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        purchaseReturnLine.BaseDocNum = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "BaseLine":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        purchaseReturnLine.BaseLine = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "LineNumber":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        purchaseReturnLine.LineNr = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "ItemCode":
                        // Text fields are copied as-is, so an empty ItemCode or WarehouseCode
                        // element sets an empty string rather than being skipped.
                        purchaseReturnLine.ItemCode = node.InnerText;
                        break;
                    case "ItemDescription":
                        purchaseReturnLine.ItemDescr = node.InnerText;
                        break;
                    case "Uom":
                        purchaseReturnLine.Uom = node.InnerText;
                        break;
                    case "Quantity":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        purchaseReturnLine.Quantity = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "UnitPrice":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        purchaseReturnLine.UnitPrice = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "DiscountPercent":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        purchaseReturnLine.DiscPct = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "LineTotal":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        purchaseReturnLine.LineTotal = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "VATCode":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        purchaseReturnLine.VatCode = node.InnerText;
                        break;
                    case "VATPercent":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        purchaseReturnLine.VatPct = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "LineVAT":
                        if (String.IsNullOrEmpty(node.InnerText))
                        {
                            continue;
                        }
                        purchaseReturnLine.LineVat = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "WarehouseCode":
                        purchaseReturnLine.WarehouseCode = node.InnerText;
                        break;
                    // The line object is passed down so its stock detail lines attach to it before
                    // it is added to purchaseReturn.
                    case "TordeniaDocumentLineList":
                        ReadTordeniaDocumentLineListInfo(node, purchaseReturnLine, conn);
                        break;
                }
            }
            // As with stock lines, this check relies on how SboPurchaseReturnLineData implements
            // equality.
            if (!purchaseReturn.Lines.Contains(purchaseReturnLine))
            {
                purchaseReturn.Lines.Add(purchaseReturnLine);
            }
        }

        /// <summary>
        /// Builds the whole document in memory and returns it as bytes; nothing is written to disk,
        /// and the caller decides where fileName is used.
        /// </summary>
        public bool Export(SboPurchaseReturnData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
        {
            // Out parameters must be assigned on every path, so both are cleared first; fileName
            // is then set immediately below.
            fileBytes = null;
            fileName = null;

            // DateTime.Now is local time, and "ff" adds hundredths of a second. Two exports of the
            // same DocNum within the same hundredth of a second therefore get the same name.
            fileName = $"ORPD_{data.DocNum}_{(DateTime.Now):yyyyMMddHHmmssff}.XML";

            var doc = new System.Xml.XmlDocument();
            // The declaration is appended first so it precedes the root element in the saved
            // output.
            var declaration = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(declaration);

            var document = doc.CreateElement("Document");
            doc.AppendChild(document);

            var header = doc.CreateElement("DocumentHeader");
            document.AppendChild(header);

            // ObjectType, DocumentNumber, DocumentDate, DocumentCurrency and the totals are
            // written here but have no case in ReadHeaderInfo, so importing this file ignores
            // them.
            var prop = doc.CreateElement("ObjectType");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(SboObjectTypes.PurchaseReturn));

            prop = doc.CreateElement("DocumentNumber");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocNum)));

            prop = doc.CreateElement("DocumentDate");
            header.AppendChild(prop);
            // Same eight-digit year-month-day form that the import parses for DocumentDueDate and
            // ExpiryDate.
            prop.AppendChild(doc.CreateTextNode(data.DocDate.ToString("yyyyMMdd")));

            prop = doc.CreateElement("DocumentDueDate");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(data.DocDueDate.ToString("yyyyMMdd")));

            prop = doc.CreateElement("NumAtCard");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(data.NumAtCard));

            prop = doc.CreateElement("CardCode");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(data.CardCode));

            prop = doc.CreateElement("CardName");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(Convert.ToString(data.CardName)));

            var billTo = doc.CreateElement("BillTo");
            header.AppendChild(billTo);

            var billToAdrProp = doc.CreateElement("Street");
            billTo.AppendChild(billToAdrProp);
            billToAdrProp.AppendChild(doc.CreateTextNode(data.BillTo.Street));

            billToAdrProp = doc.CreateElement("City");
            billTo.AppendChild(billToAdrProp);
            billToAdrProp.AppendChild(doc.CreateTextNode(data.BillTo.City));

            billToAdrProp = doc.CreateElement("ZipCode");
            billTo.AppendChild(billToAdrProp);
            billToAdrProp.AppendChild(doc.CreateTextNode(data.BillTo.PostalCode));

            billToAdrProp = doc.CreateElement("CountryCode");
            billTo.AppendChild(billToAdrProp);
            billToAdrProp.AppendChild(doc.CreateTextNode(data.BillTo.CountryCode));

            var shipTo = doc.CreateElement("ShipTo");
            header.AppendChild(shipTo);

            var shipToAdrProp = doc.CreateElement("Street");
            shipTo.AppendChild(shipToAdrProp);
            shipToAdrProp.AppendChild(doc.CreateTextNode(data.ShipTo.Street));

            shipToAdrProp = doc.CreateElement("City");
            shipTo.AppendChild(shipToAdrProp);
            shipToAdrProp.AppendChild(doc.CreateTextNode(data.ShipTo.City));

            shipToAdrProp = doc.CreateElement("ZipCode");
            shipTo.AppendChild(shipToAdrProp);
            shipToAdrProp.AppendChild(doc.CreateTextNode(data.ShipTo.PostalCode));

            shipToAdrProp = doc.CreateElement("CountryCode");
            shipTo.AppendChild(shipToAdrProp);
            shipToAdrProp.AppendChild(doc.CreateTextNode(data.ShipTo.CountryCode));

            prop = doc.CreateElement("DocumentCurrency");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocCur, CultureInfo.InvariantCulture)));

            prop = doc.CreateElement("TotalNetto");
            header.AppendChild(prop);
            // Net is derived by subtracting discount and VAT from the gross total. For example,
            // DocTotal 110, DiscSum 10 and VatSum 19 give TotalNetto 81.
            prop.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocTotal - data.DiscSum - data.VatSum, CultureInfo.InvariantCulture)));

            prop = doc.CreateElement("TotalDiscount");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(Convert.ToString(data.DiscSum, CultureInfo.InvariantCulture)));

            prop = doc.CreateElement("TotalVAT");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(Convert.ToString(data.VatSum, CultureInfo.InvariantCulture)));

            prop = doc.CreateElement("TotalBruto");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocTotal, CultureInfo.InvariantCulture)));

            prop = doc.CreateElement("Comments");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(data.Comments));

            prop = doc.CreateElement("GLN");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(data.GLN));

            prop = doc.CreateElement("FederalTaxID");
            header.AppendChild(prop);
            prop.AppendChild(doc.CreateTextNode(data.FederalTaxID));

            XmlElement lines = doc.CreateElement("DocumentLineList");
            document.AppendChild(lines);
            // Lines are written in the order data.Lines enumerates them, with one DocumentLine
            // element each.
            foreach (SboPurchaseReturnLineData line in data.Lines)
            {
                XmlElement e = doc.CreateElement("DocumentLine");
                lines.AppendChild(e);

                XmlElement el = doc.CreateElement("BaseType");
                e.AppendChild(el);
                // The base reference and line number are written with plain ToString(), unlike the
                // amounts below, which pass the invariant culture explicitly.
                el.AppendChild(doc.CreateTextNode(line.BaseType.ToString()));

                el = doc.CreateElement("BaseDocNum");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(line.BaseDocNum.ToString()));

                el = doc.CreateElement("BaseLine");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(line.BaseLine.ToString()));

                el = doc.CreateElement("LineNumber");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(line.LineNr.ToString()));

                el = doc.CreateElement("ItemCode");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(line.ItemCode));

                el = doc.CreateElement("ItemDescription");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(line.ItemDescr));

                el = doc.CreateElement("Uom");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(line.Uom));

                el = doc.CreateElement("Quantity");
                e.AppendChild(el);
                // Quantity is formatted with the invariant culture, like every other number
                // here. Its decimal separator is therefore always a dot.
                el.AppendChild(doc.CreateTextNode(Convert.ToString(line.Quantity, CultureInfo.InvariantCulture)));

                el = doc.CreateElement("UnitPrice");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(Convert.ToString(line.UnitPrice, CultureInfo.InvariantCulture)));

                el = doc.CreateElement("DiscountPercent");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(Convert.ToString(line.DiscPct, CultureInfo.InvariantCulture)));

                el = doc.CreateElement("LineTotal");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(Convert.ToString(line.LineTotal, CultureInfo.InvariantCulture)));

                el = doc.CreateElement("VATCode");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(Convert.ToString(line.VatCode, CultureInfo.InvariantCulture)));

                el = doc.CreateElement("VATPercent");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(Convert.ToString(line.VatPct, CultureInfo.InvariantCulture)));

                el = doc.CreateElement("LineVAT");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(Convert.ToString(line.LineVat, CultureInfo.InvariantCulture)));

                el = doc.CreateElement("WarehouseCode");
                e.AppendChild(el);
                el.AppendChild(doc.CreateTextNode(Convert.ToString(line.WarehouseCode, CultureInfo.InvariantCulture)));
            }

            // 16384 is only the initial capacity; the MemoryStream grows as the document needs.
            System.IO.MemoryStream stream = new System.IO.MemoryStream(16384);
            // XmlTextWriter defaults to no indentation, so the output carries no added line breaks
            // between elements.
            var writer = new System.Xml.XmlTextWriter(stream, System.Text.Encoding.UTF8);
            doc.Save(writer);
            // The writer buffers output, so flushing before ToArray is needed; without it the byte
            // array could be cut short.
            writer.Flush();
            fileBytes = stream.ToArray();

            // Every path that reaches this point returns true; failures surface only as exceptions
            // thrown earlier.
            return true;
        }
    }
}
