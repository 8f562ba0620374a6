/*
 * Reads sales-return XML files from a folder into an SboSalesReturnData object and hands it to a
 * provider for import. It also writes such an object back out as XML bytes with a generated file
 * name. Import walks the tree top-down: ImportSalesReturn loads the file and sends Document's
 * children to the header and line readers. Those readers all fill one data object that is passed
 * down through every call, and each DocumentLine may carry its own nested list that fills that
 * line's Lines. Only once the whole tree is read does the data go to TordeniaSalesReturnProvider
 * over the caller's connection. Export builds the same element layout from a filled object, header
 * first, then one DocumentLine per entry in Lines.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Implements ISboSalesReturnInterface with no instance fields; the methods work on their
    /// arguments, locals and the static logger, so one instance can serve repeated calls.
    /// </summary>
    public class SboSalesReturnInterface : ISboSalesReturnInterface
    {
        public static class IDs
        {
            // External Code
            public const string ExtCode = "DESRINT";
        }

        /// <summary>
        /// Logger shared by all instances and named after this class; it is passed to the error
        /// factory when an input file is missing.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public string[] GetFiles(string inputPath)
        {
            // Returns full paths of files directly in inputPath whose names start with ORDN_ and
            // end in .xml; subfolders are not searched, Directory.GetFiles guarantees no order,
            // and a missing folder throws DirectoryNotFoundException.
            return Directory.GetFiles(inputPath, "ORDN_*.xml");
        }

        /// <summary>
        /// Parses one sales-return file and imports it, returning whatever the provider's
        /// ImportSalesReturnData returns. Exceptions from loading, parsing or the provider are not
        /// caught here and reach the caller.
        /// </summary>
        public int ImportSalesReturn(string filePath, SboConnection conn)
        {
            FileInfo f = new FileInfo(filePath);

            // A missing file is reported with a FensanixException before any XML is touched,
            // instead of the FileNotFoundException that Load would raise.
            if (!f.Exists)
            {
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }

            XmlDocument xml = new XmlDocument();
            // With no resolver, the loader does not fetch external DTDs or entities that the file
            // refers to, so only the file's own content is read.
            xml.XmlResolver = null;
            xml.Load(f.FullName);

            // Takes the first element named Document at any depth. If there is none, the indexer
            // yields null and the loop below throws NullReferenceException when it reads
            // FirstChild.
            XmlNode documentNode = xml.GetElementsByTagName("Document")[0];

            // One data object collects everything read below, so a repeated header element
            // overwrites earlier header values while lines keep accumulating.
            SboSalesReturnData salesReturn = new SboSalesReturnData() { };

            // Children are handled in document order; comments and elements with other names match
            // no case and are skipped. Header and lines fill separate parts of the object, so
            // their order in the file does not matter.
            for (XmlNode node = documentNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentHeader":
                        this.ReadHeaderInfo(node, salesReturn, conn); 
                        break;
                    case "DocumentLineList":
                        this.ReadDocumentLineListInfo(node, salesReturn, conn);  
                        break;
                }
            }

            // The provider is created on the caller's connection only after the whole file has
            // parsed, so a parse error stops the import before this method reaches the database.
            TordeniaSalesReturnProvider returnProvider = new TordeniaSalesReturnProvider(conn);
            return returnProvider.ImportSalesReturnData(salesReturn);
        }

       

        /// <summary>
        /// Copies the recognised header children onto the data object as raw text, except the due
        /// date, which is parsed, and the address blocks, which are delegated. Elements with no
        /// case here, such as DocumentNumber, DocumentDate and the totals that Export writes, are
        /// ignored on import.
        /// </summary>
        private void ReadHeaderInfo(XmlNode headerNode, SboSalesReturnData salesReturn, SboConnection conn)
        {
            for (XmlNode node = headerNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentDueDate":
                        // The due date must be exactly eight digits in year, month, day order;
                        // empty or differently shaped text throws FormatException and ends the
                        // whole import. The null provider means the current culture is used.
                        salesReturn.DocDueDate = DateTime.ParseExact(node.InnerText, "yyyyMMdd", null);
                        break;
                    case "NumAtCard":
                        salesReturn.NumAtCard = node.InnerText;
                        break;
                    case "CardCode":
                        salesReturn.CardCode = node.InnerText;
                        break;
                    case "CardName":
                        salesReturn.CardName = node.InnerText;
                        break;
                    case "BillTo":
                        this.ReadBillTo(node, salesReturn, conn);
                        break;
                    case "ShipTo":
                        this.ReadShipTo(node, salesReturn, conn);
                        break;
                    case "Comments":
                        salesReturn.Comments = node.InnerText;
                        break;
                    case "GLN":
                        salesReturn.GLN = node.InnerText;
                        break;
                    case "FederalTaxID":
                        salesReturn.FederalTaxID = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the BillTo object already held by the data object rather than creating one, so the
        /// data object must carry a non-null BillTo before parsing starts. The XML ZipCode element
        /// maps onto PostalCode.
        /// </summary>
        private void ReadBillTo(XmlNode billToNode, SboSalesReturnData salesReturn, SboConnection conn)
        {
            for (XmlNode node = billToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        salesReturn.BillTo.Street = node.InnerText;
                        break;
                    case "City":
                        salesReturn.BillTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        salesReturn.BillTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        salesReturn.BillTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        salesReturn.BillTo.GLN = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors ReadBillTo for the ShipTo block, with the same element names and the same need
        /// for an existing ShipTo object.
        /// </summary>
        private void ReadShipTo(XmlNode shipToNode, SboSalesReturnData salesReturn, SboConnection conn)
        {
            for (XmlNode node = shipToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        salesReturn.ShipTo.Street = node.InnerText;
                        break;
                    case "City":
                        salesReturn.ShipTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        salesReturn.ShipTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        salesReturn.ShipTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        salesReturn.ShipTo.GLN = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Only DocumentLine children become lines; each is read into its own new line object and
        /// appended to salesReturn.Lines in file order.
        /// </summary>
        private void ReadDocumentLineListInfo(XmlNode listNode, SboSalesReturnData salesReturn, SboConnection conn)
        {
            for (XmlNode node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.Name == "DocumentLine")
                {
                    this.ReadDocumentLineInfo(node, salesReturn, conn);
                }
            }
        }

        /// <summary>
        /// Same pattern one level down: each TordeniaDocumentLine child becomes an entry in the
        /// given return line's Lines, in file order.
        /// </summary>
        private void ReadTordeniaDocumentLineListInfo(XmlNode listNode, SboSalesReturnLineData salesReturnLine, SboConnection conn)
        {
            for (XmlNode node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.Name == "TordeniaDocumentLine")
                {
                    this.ReadTordeniaDocumentLineInfo(node, salesReturnLine, conn);
                }
            }
        }

        /// <summary>
        /// Builds one entry from a TordeniaDocumentLine element; fields whose elements are absent
        /// keep whatever defaults TordeniaDocumentLineData gives them.
        /// </summary>
        private void ReadTordeniaDocumentLineInfo(XmlNode lineNode, SboSalesReturnLineData salesReturnLine, SboConnection conn)
        {
            TordeniaDocumentLineData tordeniaDocLineData = new TordeniaDocumentLineData() { };

            for (XmlNode node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Quantity":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        tordeniaDocLineData.Quantity = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "QualityStatusCode":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        tordeniaDocLineData.QualityStatusCode = node.InnerText;
                        break;
                    case "SSCC":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        tordeniaDocLineData.SSCC = node.InnerText;
                        break;
                    case "StorageLocationCode":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        tordeniaDocLineData.StorageLocationCode = node.InnerText;
                        break;
                    case "BatchNumber":
                        // Unlike the fields above, both batch numbers are assigned even when
                        // empty, so an empty element stores an empty string in place of the
                        // default.
                        tordeniaDocLineData.BatchNumber = node.InnerText;
                        break;
                    case "BatchNumber2":
                        tordeniaDocLineData.BatchNumber2 = node.InnerText;
                        break;
                    case "ExpiryDate":
                        // An element with no text has an empty InnerText, so empty expiry dates
                        // are skipped; any other text must match the eight-digit year-month-day
                        // pattern or ParseExact throws.
                        if (node.InnerText != null && !node.InnerText.Equals(""))
                        {
                            tordeniaDocLineData.ExpiryDate = DateTime.ParseExact(node.InnerText, "yyyyMMdd", null);
                        }
                        break;
                }
            }

            // Deduplication relies on the list's Contains, so it only skips an entry that compares
            // equal to one already added; with reference equality every freshly built entry is
            // added, so repeated TordeniaDocumentLine elements all survive.
            if (!salesReturnLine.Lines.Contains(tordeniaDocLineData))
            {
                salesReturnLine.Lines.Add(tordeniaDocLineData);
            }
        }

        /// <summary>
        /// Builds one return line from a DocumentLine. The nested TordeniaDocumentLineList is read
        /// into this line before the line is offered to salesReturn.Lines, so its position among
        /// the siblings does not matter.
        /// </summary>
        private void ReadDocumentLineInfo(XmlNode lineNode, SboSalesReturnData salesReturn, SboConnection conn)
        {
            SboSalesReturnLineData returnLine = new SboSalesReturnLineData() { };

            for (XmlNode node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "BaseType":
                        // The integer fields follow the same empty-skip rule as the amounts: an
                        // empty BaseType keeps its default, "17" gives 17, and text such as "17.0"
                        // makes XmlConvert.ToInt32 throw FormatException.
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        returnLine.BaseType = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "BaseDocNum":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        returnLine.BaseDocNum = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "BaseLine":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        returnLine.BaseLine = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "LineNumber":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        returnLine.LineNr = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "ItemCode":
                        // ItemCode, ItemDescription, Uom and WarehouseCode are copied even when
                        // empty, which stores an empty string.
                        returnLine.ItemCode = node.InnerText;
                        break;
                    case "ItemDescription":
                        returnLine.ItemDescr = node.InnerText;
                        break;
                    case "Uom":
                        returnLine.Uom = node.InnerText;
                        break;
                    case "Quantity":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        returnLine.Quantity = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "UnitPrice":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        returnLine.UnitPrice = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "DiscountPercent":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        returnLine.DiscPct = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "LineTotal":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        returnLine.LineTotal = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "VATCode":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        // VATCode is plain text, yet like the numeric fields it is skipped when
                        // empty.
                        returnLine.VatCode = node.InnerText;
                        break;
                    case "VATPercent":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        returnLine.VatPct = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "LineVAT":
                        if (string.IsNullOrEmpty(node.InnerText)) continue;
                        returnLine.LineVat = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "WarehouseCode":
                        returnLine.WarehouseCode = node.InnerText;
                        break;
                    case "TordeniaDocumentLineList":
                        this.ReadTordeniaDocumentLineListInfo(node, returnLine, conn);
                        break;
                }
            }

            // The same Contains check as for the nested entries, here applied to return lines in
            // salesReturn.Lines.
            if (!salesReturn.Lines.Contains(returnLine))
            {
                salesReturn.Lines.Add(returnLine);
            }

        }

        /// <summary>
        /// Serialises a sales return into UTF-8 XML bytes plus a generated file name and returns
        /// true when it completes; any exception while building or writing propagates instead of
        /// producing false.
        /// </summary>
        public bool Export(SboSalesReturnData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
        {
            // Both out parameters must be assigned on every path; they start as null and are then
            // filled.
            fileBytes = null;
            fileName = null;

            // The name joins DocNum with a local timestamp down to hundredths of a second: DocNum
            // 1045 gives ORDN_1045_, then 16 digits (four for the year, two each for month, day,
            // hour, minute, second and hundredths), then .XML. Two exports of one document within
            // the same hundredth of a second get the same name.
            fileName = string.Format("ORDN_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);

            XmlDocument xmldoc = new XmlDocument();
            // The declaration names UTF-8 to match the encoding of the writer used at the end.
            XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);


            XmlElement documentNode = xmldoc.CreateElement("Document");
            xmldoc.AppendChild(documentNode);

            //Head
            XmlElement headNode = xmldoc.CreateElement("DocumentHeader");
            documentNode.AppendChild(headNode);

            // ObjectType takes its text from SboObjectTypes.SalesReturn, not from data.
            XmlElement e = xmldoc.CreateElement("ObjectType");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(SboObjectTypes.SalesReturn));

            e = xmldoc.CreateElement("DocumentNumber");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.DocNum)));

            e = xmldoc.CreateElement("DocumentDate");
            headNode.AppendChild(e);
            // Dates are written in the same eight-digit year-month-day form that the import side
            // parses with ParseExact.
            e.AppendChild(xmldoc.CreateTextNode(data.DocDate.ToString("yyyyMMdd")));

            e = xmldoc.CreateElement("DocumentDueDate");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(data.DocDueDate.ToString("yyyyMMdd")));

            e = xmldoc.CreateElement("NumAtCard");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(data.NumAtCard));

            e = xmldoc.CreateElement("CardCode");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(data.CardCode));

            e = xmldoc.CreateElement("CardName");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.CardName)));

            // Address blocks write PostalCode under the ZipCode element name, which is the name
            // ReadBillTo and ReadShipTo map back onto PostalCode.
            XmlElement billToNode = xmldoc.CreateElement("BillTo");
            headNode.AppendChild(billToNode);

            XmlElement addrNode = xmldoc.CreateElement("Street");
            billToNode.AppendChild(addrNode);
            addrNode.AppendChild(xmldoc.CreateTextNode(data.BillTo.Street));

            addrNode = xmldoc.CreateElement("City");
            billToNode.AppendChild(addrNode);
            addrNode.AppendChild(xmldoc.CreateTextNode(data.BillTo.City));

            addrNode = xmldoc.CreateElement("ZipCode");
            billToNode.AppendChild(addrNode);
            addrNode.AppendChild(xmldoc.CreateTextNode(data.BillTo.PostalCode));

            addrNode = xmldoc.CreateElement("CountryCode");
            billToNode.AppendChild(addrNode);
            addrNode.AppendChild(xmldoc.CreateTextNode(data.BillTo.CountryCode));

            XmlElement shipToNode = xmldoc.CreateElement("ShipTo");
            headNode.AppendChild(shipToNode);

            addrNode = xmldoc.CreateElement("Street");
            shipToNode.AppendChild(addrNode);
            addrNode.AppendChild(xmldoc.CreateTextNode(data.ShipTo.Street));

            addrNode = xmldoc.CreateElement("City");
            shipToNode.AppendChild(addrNode);
            addrNode.AppendChild(xmldoc.CreateTextNode(data.ShipTo.City));

            addrNode = xmldoc.CreateElement("ZipCode");
            shipToNode.AppendChild(addrNode);
            addrNode.AppendChild(xmldoc.CreateTextNode(data.ShipTo.PostalCode));

            addrNode = xmldoc.CreateElement("CountryCode");
            shipToNode.AppendChild(addrNode);
            addrNode.AppendChild(xmldoc.CreateTextNode(data.ShipTo.CountryCode));

            e = xmldoc.CreateElement("DocumentCurrency");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.DocCur, CultureInfo.InvariantCulture)));

            e = xmldoc.CreateElement("TotalNetto");
            headNode.AppendChild(e);
            // TotalNetto is derived rather than stored: DocTotal minus DiscSum minus VatSum, so
            // DocTotal 121, DiscSum 10 and VatSum 21 give "90". TotalBruto below is DocTotal
            // itself.
            e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.DocTotal - data.DiscSum - data.VatSum, CultureInfo.InvariantCulture)));

            e = xmldoc.CreateElement("TotalDiscount");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.DiscSum, CultureInfo.InvariantCulture)));

            e = xmldoc.CreateElement("TotalVAT");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.VatSum, CultureInfo.InvariantCulture)));

            e = xmldoc.CreateElement("TotalBruto");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.DocTotal, CultureInfo.InvariantCulture)));


            e = xmldoc.CreateElement("Comments");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(data.Comments));

            e = xmldoc.CreateElement("GLN");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(data.GLN));

            e = xmldoc.CreateElement("FederalTaxID");
            headNode.AppendChild(e);
            e.AppendChild(xmldoc.CreateTextNode(data.FederalTaxID));
            //Product
            XmlElement linesNode = xmldoc.CreateElement("DocumentLineList");
            documentNode.AppendChild(linesNode);

            foreach (SboSalesReturnLineData l in data.Lines)
            {
                XmlElement lineNode = xmldoc.CreateElement("DocumentLine");
                linesNode.AppendChild(lineNode);

                e = xmldoc.CreateElement("BaseType");
                lineNode.AppendChild(e);
                // The integer fields use plain ToString with the current culture, unlike the
                // amounts below, which pass the invariant culture.
                e.AppendChild(xmldoc.CreateTextNode(l.BaseType.ToString()));

                e = xmldoc.CreateElement("BaseDocNum");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(l.BaseDocNum.ToString()));

                e = xmldoc.CreateElement("BaseLine");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(l.BaseLine.ToString()));

                e = xmldoc.CreateElement("LineNumber");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(l.LineNr.ToString()));

                e = xmldoc.CreateElement("ItemCode");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(l.ItemCode));

                e = xmldoc.CreateElement("ItemDescription");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(l.ItemDescr));

                e = xmldoc.CreateElement("Uom");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(l.Uom));

                e = xmldoc.CreateElement("Quantity");
                lineNode.AppendChild(e);
                // Quantity is formatted with the invariant culture, so like the other amounts it
                // always uses a dot.
                e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(l.Quantity, CultureInfo.InvariantCulture)));

                e = xmldoc.CreateElement("UnitPrice");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(l.UnitPrice, CultureInfo.InvariantCulture)));

                e = xmldoc.CreateElement("DiscountPercent");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(l.DiscPct, CultureInfo.InvariantCulture)));

                e = xmldoc.CreateElement("LineTotal");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(l.LineTotal, CultureInfo.InvariantCulture)));

                e = xmldoc.CreateElement("VATCode");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(l.VatCode, CultureInfo.InvariantCulture)));

                e = xmldoc.CreateElement("VATPercent");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(l.VatPct, CultureInfo.InvariantCulture)));

                e = xmldoc.CreateElement("LineVAT");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(l.LineVat, CultureInfo.InvariantCulture)));

                e = xmldoc.CreateElement("WarehouseCode");
                lineNode.AppendChild(e);
                e.AppendChild(xmldoc.CreateTextNode(Convert.ToString(l.WarehouseCode, CultureInfo.InvariantCulture)));
            }

            // The 16 KB capacity is only a starting size; the stream grows as needed and ToArray
            // copies just the bytes written.
            MemoryStream ms = new MemoryStream(16 * 1024);
            // Encoding.UTF8 makes the writer emit a byte order mark before the declaration, so
            // fileBytes begins with those three bytes.
            XmlTextWriter xw = new XmlTextWriter(ms, Encoding.UTF8);
            xmldoc.Save(xw);
            // Flush pushes the writer's buffered output into the stream; without it ToArray could
            // return an incomplete document.
            xw.Flush();
            fileBytes = ms.ToArray();
            return true;
        }
    }
}
