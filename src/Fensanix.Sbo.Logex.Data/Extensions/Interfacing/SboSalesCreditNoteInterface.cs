/*
 * Converts sales credit notes between an XML file layout and SboSalesCreditNoteData objects, in
 * both directions. GetFiles lists candidate files in a folder. ImportSalesCreditNote loads one
 * file and walks Document, then DocumentHeader and DocumentLineList. The Read helpers each write
 * into the same data object passed down to them, and the filled object goes to
 * TordeniaSalesCreditNoteProvider. Export goes the other way: it builds the same element layout
 * from a data object and returns UTF-8 bytes and a generated file name without writing anything to
 * disk. On import, elements are matched by exact, case-sensitive name, and unrecognised elements
 * are ignored.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Holds no instance state, only static members, so calls on one instance do not affect each
    /// other and need no particular order.
    /// </summary>
    public class SboSalesCreditNoteInterface : ISboSalesCreditNoteInterface
    {
        /// <summary>
        /// The logger is keyed on this class's type and is passed to FensanixErrors.FileNotFound
        /// when the import file does not exist.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static class IDs
        {
            public const string ExtCode = "DESCINT";
        }

        /// <summary>
        /// Returns full paths of files in inputPath itself, not subfolders, whose names match
        /// ORIN_*.xml. The order of the returned array is not guaranteed, and a missing folder
        /// throws from Directory.GetFiles.
        /// </summary>
        public string[] GetFiles(string inputPath)
        {
            return Directory.GetFiles(inputPath, "ORIN_*.xml");
        }

        /// <summary>
        /// Reads the whole file, fills one credit note with its header and lines, and hands it to
        /// the provider. Returns whatever the provider returns. A missing file raises a
        /// FensanixException before any parsing. Malformed XML throws from Load.
        /// </summary>
        public int ImportSalesCreditNote(string filePath, SboConnection conn)
        {
            var fileInfo = new FileInfo(filePath);
            if (!fileInfo.Exists)
            {
                throw new Fensanix.Foundation.FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }

            var doc = new XmlDocument();
            doc.Load(fileInfo.FullName);

            // GetElementsByTagName searches the whole tree at any depth in document order, so
            // index 0 is the first Document element found anywhere. If there is none, the indexer
            // yields null and reading FirstChild in the loop below throws.
            var documentNode = doc.GetElementsByTagName("Document");
            var documentElement = documentNode[0];
            // This single object is handed to every Read helper and is the only place parsed data
            // accumulates before it goes to the provider.
            var salesCreditNote = new DataObjects.Interfacing.SboSalesCreditNoteData();

            // Only direct children of Document are visited. A second DocumentHeader overwrites the
            // fields it contains, and a second DocumentLineList appends more lines to the same
            // Lines collection.
            for (var docChild = documentElement.FirstChild; docChild != null; docChild = docChild.NextSibling)
            {
                switch (docChild.Name)
                {
                    case "DocumentHeader":
                        this.ReadHeaderInfo(docChild, salesCreditNote, conn);
                        break;
                    case "DocumentLineList":
                        this.ReadDocumentLineListInfo(docChild, salesCreditNote, conn);
                        break;
                    default:
                        break;
                }

            }
            
            // A new provider is built on each call with the caller's connection. Its import result
            // is returned unchanged as this method's result.
            var purchaseProvider = new TordeniaSalesCreditNoteProvider(conn);
            return purchaseProvider.ImportSalesCreditNoteData(salesCreditNote);
        }

        /// <summary>
        /// Copies recognised header fields onto the credit note. Fields whose element is absent
        /// keep whatever value the data object already had. Text fields are copied even when empty,
        /// so an empty element sets an empty string.
        /// </summary>
        private void ReadHeaderInfo(XmlNode headerNode, DataObjects.Interfacing.SboSalesCreditNoteData salesCreditNote, SboConnection conn)
        {
            for (var child = headerNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "DocumentDueDate":
                        // ParseExact needs exactly eight digits in year, month, day order with no
                        // separators. An empty or differently formatted DocumentDueDate throws a
                        // FormatException, whereas most numeric line fields skip empty values
                        // instead of failing.
                        salesCreditNote.DocDueDate = DateTime.ParseExact(child.InnerText, "yyyyMMdd", null);
                        break;
                    case "NumAtCard":
                        salesCreditNote.NumAtCard = child.InnerText;
                        break;
                    case "CardCode":
                        salesCreditNote.CardCode = child.InnerText;
                        break;
                    case "CardName":
                        salesCreditNote.CardName = child.InnerText;
                        break;
                    case "BillTo":
                        // Address blocks are nested elements, so they are delegated to their own
                        // readers rather than read from InnerText.
                        ReadBillTo(child, salesCreditNote, conn);
                        break;
                    case "ShipTo":
                        ReadShipTo(child, salesCreditNote, conn);
                        break;
                    case "Comments":
                        salesCreditNote.Comments = child.InnerText;
                        break;
                    case "GLN":
                        salesCreditNote.GLN = child.InnerText;
                        break;
                    case "FederalTaxID":
                        salesCreditNote.FederalTaxID = child.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Writes into the BillTo object the credit note already holds; no new address object is
        /// created here. The file's ZipCode element maps to PostalCode, the same pairing Export
        /// uses when it writes the file.
        /// </summary>
        private void ReadBillTo(XmlNode billToNode, DataObjects.Interfacing.SboSalesCreditNoteData salesCreditNote, SboConnection conn)
        {
            for (var child = billToNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "Street":
                        salesCreditNote.BillTo.Street = child.InnerText;
                        break;
                    case "City":
                        salesCreditNote.BillTo.City = child.InnerText;
                        break;
                    case "ZipCode":
                        salesCreditNote.BillTo.PostalCode = child.InnerText;
                        break;
                    case "CountryCode":
                        salesCreditNote.BillTo.CountryCode = child.InnerText;
                        break;
                    case "GLN":
                        salesCreditNote.BillTo.GLN = child.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors ReadBillTo element for element but targets ShipTo, so the two address blocks in
        /// the file never overwrite each other.
        /// </summary>
        private void ReadShipTo(XmlNode shipToNode, DataObjects.Interfacing.SboSalesCreditNoteData salesCreditNote, SboConnection conn)
        {
            for (var child = shipToNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "Street":
                        salesCreditNote.ShipTo.Street = child.InnerText;
                        break;
                    case "City":
                        salesCreditNote.ShipTo.City = child.InnerText;
                        break;
                    case "ZipCode":
                        salesCreditNote.ShipTo.PostalCode = child.InnerText;
                        break;
                    case "CountryCode":
                        salesCreditNote.ShipTo.CountryCode = child.InnerText;
                        break;
                    case "GLN":
                        salesCreditNote.ShipTo.GLN = child.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Each DocumentLine child becomes one credit-note line, added in file order. Any other
        /// child of the list node is skipped.
        /// </summary>
        private void ReadDocumentLineListInfo(XmlNode listNode, DataObjects.Interfacing.SboSalesCreditNoteData salesCreditNote, SboConnection conn)
        {
            for (var child = listNode.FirstChild; child != null; child = child.NextSibling)
            {
                if (child.Name == "DocumentLine")
                {
                    this.ReadDocumentLineInfo(child, salesCreditNote, conn);
                }
            }
        }

        /// <summary>
        /// Only TordeniaDocumentLine children are read. Other nodes, including whitespace and comments,
        /// are skipped.
        /// </summary>
        private void ReadTordeniaDocumentLineListInfo(XmlNode listNode, DataObjects.Interfacing.SboSalesCreditNoteLineData salesCreditNoteLine, SboConnection conn)
        {
            for (var child = listNode.FirstChild; child != null; child = child.NextSibling)
            {
                if (child.Name == "TordeniaDocumentLine")
                {
                    this.ReadTordeniaDocumentLineInfo(child, salesCreditNoteLine, conn);
                }
            }
        }

        /// <summary>
        /// Builds one TordeniaDocumentLineData per TordeniaDocumentLine element. An empty numeric or code
        /// element leaves the default value instead of failing the parse. BatchNumber and
        /// BatchNumber2 are copied even when empty.
        /// </summary>
        private void ReadTordeniaDocumentLineInfo(XmlNode lineNode, DataObjects.Interfacing.SboSalesCreditNoteLineData salesCreditNoteLine, SboConnection conn)
        {
            // A fresh object is built for every TordeniaDocumentLine element, so values from one
            // element never carry over into the next.
            var tordeniaDocumentLine = new TordeniaDocumentLineData();
            for (var child = lineNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "Quantity":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        // XmlConvert parses with a '.' decimal separator regardless of the current
                        // culture. For example, "2.5" gives 2.5, while "2,5" throws a
                        // FormatException that aborts the whole import.
                        tordeniaDocumentLine.Quantity = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "QualityStatusCode":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        tordeniaDocumentLine.QualityStatusCode = child.InnerText;
                        break;
                    case "SSCC":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        tordeniaDocumentLine.SSCC = child.InnerText;
                        break;
                    case "StorageLocationCode":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        tordeniaDocumentLine.StorageLocationCode = child.InnerText;
                        break;
                    case "BatchNumber":
                        tordeniaDocumentLine.BatchNumber = child.InnerText;
                        break;
                    case "BatchNumber2":
                        tordeniaDocumentLine.BatchNumber2 = child.InnerText;
                        break;
                    case "ExpiryDate":
                        // This test is equivalent to string.IsNullOrEmpty. A non-empty value must
                        // still be exactly eight digits in yyyyMMdd form, or ParseExact throws.
                        if (child.InnerText != null && !child.InnerText.Equals("")) tordeniaDocumentLine.ExpiryDate = DateTime.ParseExact(child.InnerText, "yyyyMMdd", null);
                        break;
                    default:
                        break;
                }
            }
            // Contains relies on TordeniaDocumentLineData's equality. With reference equality a freshly
            // built line is never found, so every element is added. With value equality, identical
            // lines are collapsed into one.
            if (!salesCreditNoteLine.Lines.Contains(tordeniaDocumentLine)) salesCreditNoteLine.Lines.Add(tordeniaDocumentLine);
        }

        /// <summary>
        /// Builds one SboSalesCreditNoteLineData from a DocumentLine element. Empty numeric
        /// elements leave the line's defaults in place. ItemCode, ItemDescription, Uom and
        /// WarehouseCode are copied even when empty.
        /// </summary>
        private void ReadDocumentLineInfo(XmlNode lineNode, DataObjects.Interfacing.SboSalesCreditNoteData salesCreditNote, SboConnection conn)
        {
            var salesCreditNoteLine = new DataObjects.Interfacing.SboSalesCreditNoteLineData();
            for (var child = lineNode.FirstChild; child != null; child = child.NextSibling)
            {
                switch (child.Name)
                {
                    case "BaseType":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        // XmlConvert.ToInt32 takes whole numbers only. For example, "7" gives 7,
                        // but "7.0" throws a FormatException, and a value outside the Int32 range
                        // throws an OverflowException.
                        salesCreditNoteLine.BaseType = XmlConvert.ToInt32(child.InnerText);
                        break;
                    case "BaseDocNum":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        salesCreditNoteLine.BaseDocNum = XmlConvert.ToInt32(child.InnerText);
                        break;
                    case "BaseLine":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        salesCreditNoteLine.BaseLine = XmlConvert.ToInt32(child.InnerText);
                        break;
                    case "LineNumber":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        // The file calls this LineNumber while the data object calls it LineNr.
                        // Export writes LineNr back under LineNumber, so the pairing holds in both
                        // directions.
                        salesCreditNoteLine.LineNr = XmlConvert.ToInt32(child.InnerText);
                        break;
                    case "ItemCode":
                        // Copied without an emptiness check, so an empty ItemCode element sets an
                        // empty string rather than leaving the previous value.
                        salesCreditNoteLine.ItemCode = child.InnerText;
                        break;
                    case "ItemDescription":
                        salesCreditNoteLine.ItemDescr = child.InnerText;
                        break;
                    case "Uom":
                        salesCreditNoteLine.Uom = child.InnerText;
                        break;
                    case "Quantity":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        salesCreditNoteLine.Quantity = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "UnitPrice":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        // UnitPrice in the file is the price after discount. PriceBefDi, read
                        // next, fills PriceBeforeDiscount, and Export uses the same two pairings.
                        salesCreditNoteLine.UnitPriceWithDiscount = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "PriceBefDi":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        salesCreditNoteLine.PriceBeforeDiscount = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "DiscountPercent":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        salesCreditNoteLine.DiscPct = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "LineTotal":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        salesCreditNoteLine.LineTotal = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "VATCode":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        // VATCode is skipped when empty, unlike WarehouseCode below, which is
                        // copied even when empty.
                        salesCreditNoteLine.VatCode = child.InnerText;
                        break;
                    case "VATPercent":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        salesCreditNoteLine.VatPct = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "LineVAT":
                        if (string.IsNullOrEmpty(child.InnerText)) break;
                        salesCreditNoteLine.LineVat = XmlConvert.ToDouble(child.InnerText);
                        break;
                    case "WarehouseCode":
                        salesCreditNoteLine.WarehouseCode = child.InnerText;
                        break;
                    case "TordeniaDocumentLineList":
                        // Nested TORDENIA lines are attached to this line, not to the credit note.
                        ReadTordeniaDocumentLineListInfo(child, salesCreditNoteLine, conn);
                        break;
                    default:
                        break;
                }
            }
            // Same equality rule as for TORDENIA lines: duplicates are dropped only if the line type
            // defines value equality.
            if (!salesCreditNote.Lines.Contains(salesCreditNoteLine)) salesCreditNote.Lines.Add(salesCreditNoteLine);
        }

        /// <summary>
        /// Serialises one credit note into the same element layout that ImportSalesCreditNote
        /// reads, entirely in memory. The only return statement gives true, so a failure can
        /// surface only as an exception from the XML or formatting calls.
        /// </summary>
        public bool Export(DataObjects.Interfacing.SboSalesCreditNoteData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
        {
            fileBytes = null;
            fileName = null;

            // The name is ORIN_, then DocNum, an underscore, and sixteen digits of local time:
            // year, month, day, hour, minute, second and hundredths of a second. Two exports of
            // the same DocNum within one hundredth of a second get the same name.
            fileName = string.Format("ORIN_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);
            XmlDocument doc = new XmlDocument();

            XmlDeclaration xmldecl;
            // The declaration names UTF-8 to match the encoding the writer uses when the bytes are
            // produced at the end of this method.
            xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(xmldecl);

            XmlElement documentElement = doc.CreateElement("Document");
            doc.AppendChild(documentElement);

            #region Header

            XmlElement headerElement = doc.CreateElement("DocumentHeader");
            documentElement.AppendChild(headerElement);

            XmlElement createdElement = doc.CreateElement("ObjectType");
            headerElement.AppendChild(createdElement);
            // ObjectType, DocumentNumber, DocumentDate, DocumentCurrency and the four totals are
            // written here, but ReadHeaderInfo reads none of them back on import.
            createdElement.AppendChild(doc.CreateTextNode(SboObjectTypes.SalesCreditNote));

            createdElement = doc.CreateElement("DocumentNumber");
            headerElement.AppendChild(createdElement);
            createdElement.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocNum)));

            createdElement = doc.CreateElement("DocumentDate");
            headerElement.AppendChild(createdElement);
            // Dates use the same yyyyMMdd pattern that the import side parses with ParseExact.
            createdElement.AppendChild(doc.CreateTextNode(data.DocDate.ToString("yyyyMMdd")));

            createdElement = doc.CreateElement("DocumentDueDate");
            headerElement.AppendChild(createdElement);
            createdElement.AppendChild(doc.CreateTextNode(data.DocDueDate.ToString("yyyyMMdd")));

            createdElement = doc.CreateElement("NumAtCard");
            headerElement.AppendChild(createdElement);
            createdElement.AppendChild(doc.CreateTextNode(data.NumAtCard));

            createdElement = doc.CreateElement("CardCode");
            headerElement.AppendChild(createdElement);
            createdElement.AppendChild(doc.CreateTextNode(data.CardCode));

            createdElement = doc.CreateElement("CardName");
            headerElement.AppendChild(createdElement);
            createdElement.AppendChild(doc.CreateTextNode(Convert.ToString(data.CardName)));

            // Only Street, City, ZipCode and CountryCode are written under each address, with
            // ZipCode taken from PostalCode.
            XmlElement billToElement = doc.CreateElement("BillTo");
            headerElement.AppendChild(billToElement);

            XmlElement streetElement = doc.CreateElement("Street");
            billToElement.AppendChild(streetElement);
            streetElement.AppendChild(doc.CreateTextNode(data.BillTo.Street));

            streetElement = doc.CreateElement("City");
            billToElement.AppendChild(streetElement);
            streetElement.AppendChild(doc.CreateTextNode(data.BillTo.City));

            streetElement = doc.CreateElement("ZipCode");
            billToElement.AppendChild(streetElement);
            streetElement.AppendChild(doc.CreateTextNode(data.BillTo.PostalCode));

            streetElement = doc.CreateElement("CountryCode");
            billToElement.AppendChild(streetElement);
            streetElement.AppendChild(doc.CreateTextNode(data.BillTo.CountryCode));

            XmlElement shipToElement = doc.CreateElement("ShipTo");
            headerElement.AppendChild(shipToElement);

            streetElement = doc.CreateElement("Street");
            shipToElement.AppendChild(streetElement);
            streetElement.AppendChild(doc.CreateTextNode(data.ShipTo.Street));

            streetElement = doc.CreateElement("City");
            shipToElement.AppendChild(streetElement);
            streetElement.AppendChild(doc.CreateTextNode(data.ShipTo.City));

            streetElement = doc.CreateElement("ZipCode");
            shipToElement.AppendChild(streetElement);
            streetElement.AppendChild(doc.CreateTextNode(data.ShipTo.PostalCode));

            streetElement = doc.CreateElement("CountryCode");
            shipToElement.AppendChild(streetElement);
            streetElement.AppendChild(doc.CreateTextNode(data.ShipTo.CountryCode));

            createdElement = doc.CreateElement("DocumentCurrency");
            headerElement.AppendChild(createdElement);
            // The currency is written through Convert.ToString with InvariantCulture, as the
            // amounts below are.
            createdElement.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocCur, CultureInfo.InvariantCulture)));

            createdElement = doc.CreateElement("TotalNetto");
            headerElement.AppendChild(createdElement);
            // The net total is derived rather than read. For example, DocTotal 121, DiscSum 5 and
            // VatSum 21 give 121 - 5 - 21 = 95.
            createdElement.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocTotal - data.DiscSum - data.VatSum, CultureInfo.InvariantCulture)));

            createdElement = doc.CreateElement("TotalDiscount");
            headerElement.AppendChild(createdElement);
            createdElement.AppendChild(doc.CreateTextNode(Convert.ToString(data.DiscSum, CultureInfo.InvariantCulture)));

            createdElement = doc.CreateElement("TotalVAT");
            headerElement.AppendChild(createdElement);
            createdElement.AppendChild(doc.CreateTextNode(Convert.ToString(data.VatSum, CultureInfo.InvariantCulture)));

            // The gross total is DocTotal as stored, so TotalNetto + TotalDiscount + TotalVAT adds
            // back up to it.
            createdElement = doc.CreateElement("TotalBruto");
            headerElement.AppendChild(createdElement);
            createdElement.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocTotal, CultureInfo.InvariantCulture)));

            createdElement = doc.CreateElement("Comments");
            headerElement.AppendChild(createdElement);
            createdElement.AppendChild(doc.CreateTextNode(data.Comments));

            createdElement = doc.CreateElement("GLN");
            headerElement.AppendChild(createdElement);
            createdElement.AppendChild(doc.CreateTextNode(data.GLN));

            createdElement = doc.CreateElement("FederalTaxID");
            headerElement.AppendChild(createdElement);
            createdElement.AppendChild(doc.CreateTextNode(data.FederalTaxID));

            #endregion
            #region Document lines

            // The list element is always written, so a credit note with no lines still produces an
            // empty DocumentLineList.
            XmlElement documentListElement = doc.CreateElement("DocumentLineList");
            documentElement.AppendChild(documentListElement);

            // Each line becomes one DocumentLine element in the order Lines enumerates them. The
            // nested TordeniaDocumentLineList that the import side reads is not written here.
            foreach (var line in data.Lines)
            {
                XmlElement lineElement = doc.CreateElement("DocumentLine");
                documentListElement.AppendChild(lineElement);

                XmlElement externalIdElement = doc.CreateElement("BaseType");
                lineElement.AppendChild(externalIdElement);
                // The integer fields are formatted with ToString() and no culture argument, unlike
                // the amounts below, which pass InvariantCulture.
                externalIdElement.AppendChild(doc.CreateTextNode(line.BaseType.ToString()));

                externalIdElement = doc.CreateElement("BaseDocNum");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(line.BaseDocNum.ToString()));

                externalIdElement = doc.CreateElement("BaseLine");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(line.BaseLine.ToString()));

                externalIdElement = doc.CreateElement("LineNumber");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(line.LineNr.ToString()));

                externalIdElement = doc.CreateElement("ItemCode");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(line.ItemCode));

                externalIdElement = doc.CreateElement("ItemDescription");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(line.ItemDescr));

                externalIdElement = doc.CreateElement("Uom");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(line.Uom));

                externalIdElement = doc.CreateElement("Quantity");
                lineElement.AppendChild(externalIdElement);
                // Quantity is formatted with InvariantCulture, like the other amounts, so the
                // decimal separator in the file is always '.'.
                externalIdElement.AppendChild(doc.CreateTextNode(Convert.ToString(line.Quantity, CultureInfo.InvariantCulture)));

                externalIdElement = doc.CreateElement("UnitPrice");
                lineElement.AppendChild(externalIdElement);
                // UnitPrice carries the discounted price, and PriceBefDi below carries the price
                // before discount, mirroring the import mapping.
                externalIdElement.AppendChild(doc.CreateTextNode(Convert.ToString(line.UnitPriceWithDiscount, CultureInfo.InvariantCulture)));

                externalIdElement = doc.CreateElement("PriceBefDi");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(Convert.ToString(line.PriceBeforeDiscount, CultureInfo.InvariantCulture)));

                externalIdElement = doc.CreateElement("DiscountPercent");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(Convert.ToString(line.DiscPct, CultureInfo.InvariantCulture)));

                externalIdElement = doc.CreateElement("LineTotal");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(Convert.ToString(line.LineTotal, CultureInfo.InvariantCulture)));

                externalIdElement = doc.CreateElement("VATCode");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(Convert.ToString(line.VatCode, CultureInfo.InvariantCulture)));

                externalIdElement = doc.CreateElement("VATPercent");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(Convert.ToString(line.VatPct, CultureInfo.InvariantCulture)));

                externalIdElement = doc.CreateElement("LineVAT");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(Convert.ToString(line.LineVat, CultureInfo.InvariantCulture)));

                externalIdElement = doc.CreateElement("WarehouseCode");
                lineElement.AppendChild(externalIdElement);
                externalIdElement.AppendChild(doc.CreateTextNode(Convert.ToString(line.WarehouseCode, CultureInfo.InvariantCulture)));

            }

            #endregion

            // 16 * 1024 = 16384 bytes is only the starting capacity; the stream grows if the
            // document is larger.
            MemoryStream ms = new MemoryStream(16 * 1024);
            // Encoding.UTF8 emits a byte order mark, so the returned bytes begin with the three
            // UTF-8 BOM bytes ahead of the XML declaration.
            XmlTextWriter textWriter = new XmlTextWriter(ms, System.Text.Encoding.UTF8);
            doc.Save(textWriter);
            // The writer buffers its output, so without this flush ToArray could miss the end of
            // the document.
            textWriter.Flush();
            // ToArray copies only the bytes actually written, not the stream's full capacity.
            fileBytes = ms.ToArray();

            return true;
        }
    }
}
