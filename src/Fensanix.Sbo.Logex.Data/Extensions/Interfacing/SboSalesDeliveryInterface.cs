/*
 * Reads sales delivery XML files into an SboSalesDeliveryData, passes the result to a
 * TordeniaSalesDeliveryNoteProvider for import, and writes such data back out as XML bytes. Import
 * walks the tree from the top down. ImportSalesDelivery finds the Document element, ReadHeaderInfo
 * fills the header fields and both address blocks, and ReadDocumentLineListInfo builds one line
 * object per DocumentLine, each with its own nested list of detail lines. Each reader matches
 * direct children by element name and ignores names it does not know, and a repeated scalar
 * element overwrites the earlier value. Export writes the same layout, adds header fields and
 * totals that import never reads, and serializes the result to UTF-8 in memory.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    public class SboSalesDeliveryInterface : ISboSalesDeliveryInterface
    {
        public static class IDs
        {
            /// <summary>
            /// A const, so its value is copied into each assembly that references it at build time;
            /// changing it means rebuilding those callers.
            /// </summary>
            public const string ExtCode = "DESDINT";
        }
        /// <summary>
        /// Logger keyed by the declaring type, found through reflection at type initialization; in
        /// this class it is only handed to FensanixErrors.FileNotFound when an import file is
        /// missing.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Lists candidate import files in the top level of inputPath only, without recursion, and
        /// returns their full paths in no guaranteed order. A missing directory makes
        /// Directory.GetFiles throw DirectoryNotFoundException. The pattern uses a three-character
        /// extension, and on the .NET Framework such a pattern also matches longer extensions that
        /// begin with "xml". Files that Export names with an uppercase ".XML" extension match only
        /// where the file system ignores case.
        /// </summary>
        public string[] GetFiles(string inputPath)
        {
            return Directory.GetFiles(inputPath, "ODLN_*.xml");
        }

        /// <summary>
        /// Parses one file fully into memory before any database work, so a malformed file throws
        /// before the provider is created. The int result is whatever ImportSalesDeliveryData
        /// returns; this method adds nothing to it. Parse errors propagate unchanged. These include
        /// XmlException for bad XML, FormatException for a bad date or number, and
        /// OverflowException for an integer out of Int32 range.
        /// </summary>
        public int ImportSalesDelivery(string filePath, SboConnection conn)
        {
            FileInfo inputFile = new FileInfo(filePath);
            // The file's existence is checked up front so that a missing file is reported through
            // FensanixErrors with its path. Otherwise it would surface as a raw IO exception from
            // Load.
            if (!inputFile.Exists)
            {
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }
            XmlDocument xmlFile = new XmlDocument();
            // Clearing the resolver stops Load from fetching any external resource the file refers
            // to, such as a DTD or an external entity, so loading depends on the file alone.
            xmlFile.XmlResolver = null;
            xmlFile.Load(inputFile.FullName);
            // This takes the first element named Document anywhere in the tree, not necessarily
            // the root. If there is none, the indexer yields null and the loop below throws
            // NullReferenceException on documentNode.FirstChild.
            XmlNode documentNode = xmlFile.GetElementsByTagName("Document")[0];
            SboSalesDeliveryData salesDelivery = new SboSalesDeliveryData();
            // Only direct children of Document are examined. Text, whitespace and comment nodes
            // have names such as "#text" that match no case and are skipped. If DocumentHeader
            // appears twice, the second pass overwrites the fields it contains.
            for(XmlNode child = documentNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch(child.Name)
                {
                    case "DocumentHeader":
                        ReadHeaderInfo(child, salesDelivery, conn);
                        break;
                    case "DocumentLineList":
                        // A second DocumentLineList is not an error: its lines are appended to the
                        // same Lines collection.
                        ReadDocumentLineListInfo(child, salesDelivery, conn);
                        break;
                }
            }
            // The connection must really be a TordeniaDbConnection at runtime. Any other
            // SboConnection fails here with an InvalidCastException, after the whole file has
            // already been parsed.
            TordeniaSalesDeliveryNoteProvider provider = new TordeniaSalesDeliveryNoteProvider(conn);
            return provider.ImportSalesDeliveryData(salesDelivery);
        }

        /// <summary>
        /// Fills the header scalars and the two address blocks from the direct children of
        /// headerNode. Fields whose elements are absent keep whatever default SboSalesDeliveryData
        /// gives them. Unlike the line readers, an empty element here is stored as an empty string
        /// rather than skipped.
        /// </summary>
        private void ReadHeaderInfo(System.Xml.XmlNode headerNode, SboSalesDeliveryData salesDelivery, SboConnection conn)
        {
            for (XmlNode child = headerNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "DocumentDueDate":
                        // The text must be exactly eight digits in yyyyMMdd order, for example
                        // "20240131" style input. Anything else, including an empty element,
                        // throws FormatException and aborts the whole import. The null provider
                        // means the current culture is used, which does not change the parsing of
                        // an all-digit pattern.
                        salesDelivery.DocDueDate = DateTime.ParseExact(child.InnerText, "yyyyMMdd", null);
                        break;
                    case "NumAtCard":
                        salesDelivery.NumAtCard = child.InnerText;
                        break;
                    case "CardCode":
                        salesDelivery.CardCode = child.InnerText;
                        break;
                    case "CardName":
                        salesDelivery.CardName = child.InnerText;
                        break;
                    case "BillTo":
                        // The address is written into the existing BillTo object of salesDelivery,
                        // so that object must already exist when reading starts.
                        ReadBillTo(child, salesDelivery, conn);
                        break;
                    case "ShipTo":
                        ReadShipTo(child, salesDelivery, conn);
                        break;
                    case "Comments":
                        salesDelivery.Comments = child.InnerText;
                        break;
                    case "GLN":
                        // The header GLN is stored separately from the GLN inside BillTo and
                        // ShipTo, because each reader writes only to its own target.
                        salesDelivery.GLN = child.InnerText;
                        break;
                    case "FederalTaxID":
                        salesDelivery.FederalTaxID = child.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the known address elements into salesDelivery.BillTo. The XML name ZipCode maps
        /// to the PostalCode property, and Export writes PostalCode back under ZipCode, so the two
        /// directions agree.
        /// </summary>
        private void ReadBillTo(System.Xml.XmlNode billToNode, SboSalesDeliveryData salesDelivery, SboConnection conn)
        {
            for (XmlNode child = billToNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "Street":
                        salesDelivery.BillTo.Street = child.InnerText;
                        break;
                    case "City":
                        salesDelivery.BillTo.City = child.InnerText;
                        break;
                    case "ZipCode":
                        salesDelivery.BillTo.PostalCode = child.InnerText;
                        break;
                    case "CountryCode":
                        salesDelivery.BillTo.CountryCode = child.InnerText;
                        break;
                    case "GLN":
                        salesDelivery.BillTo.GLN = child.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors ReadBillTo for the ShipTo block. It writes into salesDelivery.ShipTo, which must
        /// already exist.
        /// </summary>
        private void ReadShipTo(System.Xml.XmlNode shipToNode, SboSalesDeliveryData salesDelivery, SboConnection conn)
        {
            for (XmlNode child = shipToNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "Street":
                        salesDelivery.ShipTo.Street = child.InnerText;
                        break;
                    case "City":
                        salesDelivery.ShipTo.City = child.InnerText;
                        break;
                    case "ZipCode":
                        salesDelivery.ShipTo.PostalCode = child.InnerText;
                        break;
                    case "CountryCode":
                        salesDelivery.ShipTo.CountryCode = child.InnerText;
                        break;
                    case "GLN":
                        salesDelivery.ShipTo.GLN = child.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Elements other than DocumentLine inside the list are ignored. Each DocumentLine becomes
        /// its own line object, built by ReadDocumentLineInfo.
        /// </summary>
        private void ReadDocumentLineListInfo(System.Xml.XmlNode listNode, SboSalesDeliveryData salesDelivery, SboConnection conn)
        {
            for (XmlNode child = listNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "DocumentLine":
                        ReadDocumentLineInfo(child, salesDelivery, conn);
                        break;
                }
            }
        }

        /// <summary>
        /// Called from ReadDocumentLineInfo while the parent line is still being built, so detail
        /// lines attach to that line and not to the document.
        /// </summary>
        private void ReadTordeniaDocumentLineListInfo(System.Xml.XmlNode listNode, SboSalesDeliveryLineData salesDeliveryLine, SboConnection conn)
        {
            for (XmlNode child = listNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "TordeniaDocumentLine":
                        ReadTordeniaDocumentLineInfo(child, salesDeliveryLine, conn);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds one detail line from a TordeniaDocumentLine element. For Quantity and the two
        /// codes, an empty element is skipped with continue, which leaves the property at its
        /// default; the skip only matters because nothing follows the switch. BatchNumber and
        /// BatchNumber2 are not guarded, so an empty element stores an empty string there.
        /// </summary>
        private void ReadTordeniaDocumentLineInfo(System.Xml.XmlNode lineNode, SboSalesDeliveryLineData salesDeliveryLine, SboConnection conn)
        {
            TordeniaDocumentLineData tordeniaLine = new TordeniaDocumentLineData();
            for (XmlNode child = lineNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "Quantity":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        // XmlConvert uses the XML Schema number format, independent of machine
                        // culture: "12.5" parses to 12.5, while "12,5" throws FormatException. The
                        // special forms INF, -INF and NaN are accepted.
                        tordeniaLine.Quantity = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "QualityStatusCode":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        tordeniaLine.QualityStatusCode = child.InnerText;
                        break;
                    case "SSCC":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        tordeniaLine.SSCC = child.InnerText;
                        break;
                    case "StorageLocationCode":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        tordeniaLine.StorageLocationCode = child.InnerText;
                        break;
                    case "BatchNumber":
                        tordeniaLine.BatchNumber = child.InnerText;
                        break;
                    case "BatchNumber2":
                        tordeniaLine.BatchNumber2 = child.InnerText;
                        break;
                    case "ExpiryDate":
                        // ExpiryDate is set only for non-empty text, so an empty element keeps the
                        // property unset. Export writes an empty ExpiryDate element for an unset
                        // value, so an unset date survives a round trip.
                        if(child.InnerText != null && !child.InnerText.Equals(""))
                        {
                            tordeniaLine.ExpiryDate = DateTime.ParseExact(child.InnerText, "yyyyMMdd", null);
                        }
                        break;
                }
            }
            // Contains checks the collection using the equality of TordeniaDocumentLineData. If
            // that type keeps reference equality, a freshly created object is never found, and
            // every parsed detail line is added.
            if (!salesDeliveryLine.Lines.Contains(tordeniaLine)) salesDeliveryLine.Lines.Add(tordeniaLine);
        }
        
        /// <summary>
        /// Builds one delivery line from a DocumentLine element and adds it only after all children
        /// are read. Because of that, the nested TordeniaDocumentLineList may appear anywhere among
        /// the line's children. Integer fields go through XmlConvert.ToInt32. For example, "17"
        /// gives 17, while "17.0" throws FormatException and a value beyond Int32 range throws
        /// OverflowException.
        /// </summary>
        private void ReadDocumentLineInfo(System.Xml.XmlNode lineNode, SboSalesDeliveryData salesDelivery, SboConnection conn)
        {
            SboSalesDeliveryLineData salesDeliveryLine = new SboSalesDeliveryLineData();
            for (XmlNode child = lineNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "BaseType":
                        // Here continue moves to the next sibling, skipping the assignment. An
                        // empty numeric element therefore keeps the default value instead of
                        // failing to parse.
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        salesDeliveryLine.BaseType = XmlConvert.ToInt32(child.InnerText);
                        break;
                    case "BaseDocNum":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        salesDeliveryLine.BaseDocNum = XmlConvert.ToInt32(child.InnerText);
                        break;
                    case "BaseLine":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        salesDeliveryLine.BaseLine = XmlConvert.ToInt32(child.InnerText);
                        break;
                    case "LineNumber":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        salesDeliveryLine.LineNr = XmlConvert.ToInt32(child.InnerText);
                        break;
                    case "ItemCode":
                        // ItemCode, ItemDescription, Uom and WarehouseCode have no empty check, so
                        // an empty element stores an empty string.
                        salesDeliveryLine.ItemCode = child.InnerText;
                        break;
                    case "ItemDescription":
                        salesDeliveryLine.ItemDescr = child.InnerText;
                        break;
                    case "Uom":
                        salesDeliveryLine.Uom = child.InnerText;
                        break;
                    case "Quantity":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        salesDeliveryLine.Quantity = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "UnitPrice":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        salesDeliveryLine.UnitPrice = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "DiscountPercent":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        salesDeliveryLine.DiscPct = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "LineTotal":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        salesDeliveryLine.LineTotal = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "VATCode":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        salesDeliveryLine.VatCode = child.InnerText;
                        break;
                    case "VATPercent":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        salesDeliveryLine.VatPct = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "LineVAT":
                        if (string.IsNullOrEmpty(child.InnerText)) continue;
                        salesDeliveryLine.LineVat = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "WarehouseCode":
                        salesDeliveryLine.WarehouseCode = child.InnerText;
                        break;
                    case "TordeniaDocumentLineList":
                        // A second TordeniaDocumentLineList inside the same line appends its
                        // detail lines to the same collection.
                        ReadTordeniaDocumentLineListInfo(child, salesDeliveryLine, conn);
                        break;
                }
            }
            // Contains uses the equality of SboSalesDeliveryLineData. Whether two identical
            // DocumentLine elements collapse into one entry depends on that type, not on this
            // method.
            if (!salesDelivery.Lines.Contains(salesDeliveryLine)) salesDelivery.Lines.Add(salesDeliveryLine);
        }

        /// <summary>
        /// Builds the outgoing XML entirely in memory and returns it through fileBytes with a
        /// generated fileName. The conn argument is not read. The return value is true whenever the
        /// method completes, and any failure surfaces as an exception instead. The element names
        /// and date format match what ImportSalesDelivery reads, so the header, addresses and lines
        /// of an exported file can be imported again.
        /// </summary>
        public bool Export(SboSalesDeliveryData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
        {
            fileBytes = null;
            fileName = null;

            // The name joins DocNum with a 16-digit local timestamp that includes hundredths of a
            // second. For DocNum 1234 it has the form ODLN_1234_ followed by those 16 digits and
            // ".XML". Two exports of the same document within the same hundredth of a second get
            // the same name.
            fileName = string.Format("ODLN_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);
            var outputXmlDoc = new XmlDocument();
            var xmlDeclaration = outputXmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            outputXmlDoc.AppendChild(xmlDeclaration);
            var documentElement = outputXmlDoc.CreateElement("Document");
            outputXmlDoc.AppendChild(documentElement);
            var documentHeaderElement = outputXmlDoc.CreateElement("DocumentHeader");
            documentElement.AppendChild(documentHeaderElement);
            var tmpNode = outputXmlDoc.CreateElement("ObjectType");
            documentHeaderElement.AppendChild(tmpNode);
            // ObjectType, DocumentNumber, DocumentDate, DocumentCurrency and the four totals are
            // written for the receiver only; ReadHeaderInfo has no case for them.
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(SboObjectTypes.SalesDelivery));
            tmpNode = outputXmlDoc.CreateElement("DocumentNumber");
            documentHeaderElement.AppendChild(tmpNode);
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(data.DocNum)));
            tmpNode = outputXmlDoc.CreateElement("DocumentDate");
            documentHeaderElement.AppendChild(tmpNode);
            // No culture is passed here, so the current culture's calendar applies to these
            // digits; import parses the result back with the same eight-digit pattern.
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(data.DocDate.ToString("yyyyMMdd")));
            tmpNode = outputXmlDoc.CreateElement("DocumentDueDate");
            documentHeaderElement.AppendChild(tmpNode);
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(data.DocDueDate.ToString("yyyyMMdd")));
            tmpNode = outputXmlDoc.CreateElement("NumAtCard");
            documentHeaderElement.AppendChild(tmpNode);
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(data.NumAtCard));
            tmpNode = outputXmlDoc.CreateElement("CardCode");
            documentHeaderElement.AppendChild(tmpNode);
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(data.CardCode));
            tmpNode = outputXmlDoc.CreateElement("CardName");
            documentHeaderElement.AppendChild(tmpNode);
            // Convert.ToString of a string returns the same string; a null CardName passes through
            // as null before CreateTextNode.
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(data.CardName)));
            var billToElement = outputXmlDoc.CreateElement("BillTo");
            documentHeaderElement.AppendChild(billToElement);
            var addressElement = outputXmlDoc.CreateElement("Street");
            billToElement.AppendChild(addressElement);
            // This dereferences data.BillTo and later data.ShipTo, so both address objects must be
            // non-null or Export throws NullReferenceException.
            addressElement.AppendChild(outputXmlDoc.CreateTextNode(data.BillTo.Street));
            addressElement = outputXmlDoc.CreateElement("City");
            billToElement.AppendChild(addressElement);
            addressElement.AppendChild(outputXmlDoc.CreateTextNode(data.BillTo.City));
            addressElement = outputXmlDoc.CreateElement("ZipCode");
            billToElement.AppendChild(addressElement);
            addressElement.AppendChild(outputXmlDoc.CreateTextNode(data.BillTo.PostalCode));
            addressElement = outputXmlDoc.CreateElement("CountryCode");
            billToElement.AppendChild(addressElement);
            addressElement.AppendChild(outputXmlDoc.CreateTextNode(data.BillTo.CountryCode));
            addressElement = outputXmlDoc.CreateElement("GLN");
            billToElement.AppendChild(addressElement);
            addressElement.AppendChild(outputXmlDoc.CreateTextNode(data.BillTo.GLN));
            var shipToElement = outputXmlDoc.CreateElement("ShipTo");
            documentHeaderElement.AppendChild(shipToElement);
            addressElement = outputXmlDoc.CreateElement("Street");
            shipToElement.AppendChild(addressElement);
            addressElement.AppendChild(outputXmlDoc.CreateTextNode(data.ShipTo.Street));
            addressElement = outputXmlDoc.CreateElement("City");
            shipToElement.AppendChild(addressElement);
            addressElement.AppendChild(outputXmlDoc.CreateTextNode(data.ShipTo.City));
            addressElement = outputXmlDoc.CreateElement("ZipCode");
            shipToElement.AppendChild(addressElement);
            addressElement.AppendChild(outputXmlDoc.CreateTextNode(data.ShipTo.PostalCode));
            addressElement = outputXmlDoc.CreateElement("CountryCode");
            shipToElement.AppendChild(addressElement);
            addressElement.AppendChild(outputXmlDoc.CreateTextNode(data.ShipTo.CountryCode));
            addressElement = outputXmlDoc.CreateElement("GLN");
            shipToElement.AppendChild(addressElement);
            addressElement.AppendChild(outputXmlDoc.CreateTextNode(data.ShipTo.GLN));
            tmpNode = outputXmlDoc.CreateElement("DocumentCurrency");
            documentHeaderElement.AppendChild(tmpNode);
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(data.DocCurrency, CultureInfo.InvariantCulture)));
            tmpNode = outputXmlDoc.CreateElement("TotalNetto");
            documentHeaderElement.AppendChild(tmpNode);
            // Net is derived by subtracting discount and VAT from the document total. For example,
            // DocTotal 111, DiscSum 10 and VatSum 21 give 80. The invariant culture keeps "." as
            // the decimal separator on every machine.
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(data.DocTotal - data.DiscSum - data.VatSum, CultureInfo.InvariantCulture)));
            tmpNode = outputXmlDoc.CreateElement("TotalDiscount");
            documentHeaderElement.AppendChild(tmpNode);
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(data.DiscSum, CultureInfo.InvariantCulture)));
            tmpNode = outputXmlDoc.CreateElement("TotalVAT");
            documentHeaderElement.AppendChild(tmpNode);
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(data.VatSum, CultureInfo.InvariantCulture)));
            tmpNode = outputXmlDoc.CreateElement("TotalBruto");
            documentHeaderElement.AppendChild(tmpNode);
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(data.DocTotal, CultureInfo.InvariantCulture)));
            tmpNode = outputXmlDoc.CreateElement("Comments");
            documentHeaderElement.AppendChild(tmpNode);
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(data.Comments));
            tmpNode = outputXmlDoc.CreateElement("GLN");
            documentHeaderElement.AppendChild(tmpNode);
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(data.GLN));
            tmpNode = outputXmlDoc.CreateElement("FederalTaxID");
            documentHeaderElement.AppendChild(tmpNode);
            tmpNode.AppendChild(outputXmlDoc.CreateTextNode(data.FederalTaxID));
            var documentLineListElement = outputXmlDoc.CreateElement("DocumentLineList");
            documentElement.AppendChild(documentLineListElement);
            // Lines are written in the order the collection enumerates them. An empty collection
            // still produces an empty DocumentLineList element.
            foreach (var line in data.Lines)
            {
                var documentLineElement = outputXmlDoc.CreateElement("DocumentLine");
                documentLineListElement.AppendChild(documentLineElement);
                var itemNode = outputXmlDoc.CreateElement("BaseType");
                documentLineElement.AppendChild(itemNode);
                // Integer fields use the current culture's ToString. Plain Int32 formatting adds
                // no group separators, so XmlConvert.ToInt32 on import accepts the result.
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(line.BaseType.ToString()));
                itemNode = outputXmlDoc.CreateElement("BaseDocNum");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(line.BaseDocNum.ToString()));
                itemNode = outputXmlDoc.CreateElement("BaseLine");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(line.BaseLine.ToString()));
                itemNode = outputXmlDoc.CreateElement("LineNumber");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(line.LineNr.ToString()));
                itemNode = outputXmlDoc.CreateElement("ItemCode");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(line.ItemCode));
                itemNode = outputXmlDoc.CreateElement("ItemDescription");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(line.ItemDescr));
                itemNode = outputXmlDoc.CreateElement("Uom");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(line.Uom));
                itemNode = outputXmlDoc.CreateElement("Quantity");
                documentLineElement.AppendChild(itemNode);
                // Quantity is formatted with the invariant culture, like the other amounts.
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(line.Quantity, CultureInfo.InvariantCulture)));
                itemNode = outputXmlDoc.CreateElement("UnitPrice");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(line.UnitPrice, CultureInfo.InvariantCulture)));
                itemNode = outputXmlDoc.CreateElement("DiscountPercent");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(line.DiscPct, CultureInfo.InvariantCulture)));
                itemNode = outputXmlDoc.CreateElement("LineTotal");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(line.LineTotal, CultureInfo.InvariantCulture)));
                itemNode = outputXmlDoc.CreateElement("VATCode");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(line.VatCode, CultureInfo.InvariantCulture)));
                itemNode = outputXmlDoc.CreateElement("VATPercent");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(line.VatPct, CultureInfo.InvariantCulture)));
                itemNode = outputXmlDoc.CreateElement("LineVAT");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(line.LineVat, CultureInfo.InvariantCulture)));
                itemNode = outputXmlDoc.CreateElement("WarehouseCode");
                documentLineElement.AppendChild(itemNode);
                itemNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(line.WarehouseCode, CultureInfo.InvariantCulture)));
                // The detail list element is written even when line.Lines is empty, giving an
                // empty TordeniaDocumentLineList. Import treats that the same as an absent list.
                var tordeniaDocumentLineListElement = outputXmlDoc.CreateElement("TordeniaDocumentLineList");
                documentLineElement.AppendChild(tordeniaDocumentLineListElement);
                foreach(var tordeniaLine in line.Lines)
                {
                    var tordeniaDocumentLineElement = outputXmlDoc.CreateElement("TordeniaDocumentLine");
                    tordeniaDocumentLineListElement.AppendChild(tordeniaDocumentLineElement);
                    var tordeniaDetailNode = outputXmlDoc.CreateElement("Quantity");
                    tordeniaDocumentLineElement.AppendChild(tordeniaDetailNode);
                    // Formatted with the invariant culture, as import expects.
                    tordeniaDetailNode.AppendChild(outputXmlDoc.CreateTextNode(Convert.ToString(tordeniaLine.Quantity, CultureInfo.InvariantCulture)));
                    tordeniaDetailNode = outputXmlDoc.CreateElement("QualityStatusCode");
                    tordeniaDocumentLineElement.AppendChild(tordeniaDetailNode);
                    tordeniaDetailNode.AppendChild(outputXmlDoc.CreateTextNode(tordeniaLine.QualityStatusCode));
                    tordeniaDetailNode = outputXmlDoc.CreateElement("SSCC");
                    tordeniaDocumentLineElement.AppendChild(tordeniaDetailNode);
                    tordeniaDetailNode.AppendChild(outputXmlDoc.CreateTextNode(tordeniaLine.SSCC));
                    tordeniaDetailNode = outputXmlDoc.CreateElement("StorageLocationCode");
                    tordeniaDocumentLineElement.AppendChild(tordeniaDetailNode);
                    tordeniaDetailNode.AppendChild(outputXmlDoc.CreateTextNode(tordeniaLine.StorageLocationCode));
                    tordeniaDetailNode = outputXmlDoc.CreateElement("BatchNumber");
                    tordeniaDocumentLineElement.AppendChild(tordeniaDetailNode);
                    tordeniaDetailNode.AppendChild(outputXmlDoc.CreateTextNode(tordeniaLine.BatchNumber));
                    tordeniaDetailNode = outputXmlDoc.CreateElement("BatchNumber2");
                    tordeniaDocumentLineElement.AppendChild(tordeniaDetailNode);
                    tordeniaDetailNode.AppendChild(outputXmlDoc.CreateTextNode(tordeniaLine.BatchNumber2));
                    tordeniaDetailNode = outputXmlDoc.CreateElement("ExpiryDate");
                    tordeniaDocumentLineElement.AppendChild(tordeniaDetailNode);
                    // ExpiryDate behaves as a nullable here: the pattern test is true only when it
                    // holds a value, so an unset date leaves the ExpiryDate element present but
                    // empty.
                    if(tordeniaLine.ExpiryDate is DateTime)
                    {
                        tordeniaDetailNode.AppendChild(outputXmlDoc.CreateTextNode(tordeniaLine.ExpiryDate.Value.ToString("yyyyMMdd")));
                    }
                }
            }

            // 16384 is only the starting capacity; the stream grows as needed for larger
            // documents.
            MemoryStream ms = new MemoryStream(16384);
            // Encoding.UTF8 emits a byte order mark, so fileBytes begins with the UTF-8 preamble
            // ahead of the XML declaration that states UTF-8.
            XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8);
            outputXmlDoc.Save(writer);
            // Flushing pushes any text still buffered in the writer into the stream. Without it,
            // ToArray could return truncated XML.
            writer.Flush();
            fileBytes = ms.ToArray();
            return true;
        }

        public bool ExportAll(DateTime deliveryDate, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
        {
            throw new NotSupportedException();
        }
    }
}
