/*
 * Converts purchase credit notes between XML files and SboPurchaseCreditNoteData objects, in both
 * directions. On import, GetFiles lists candidate files and ImportPurchaseCreditNote loads one of
 * them. It walks the children of the Document element and hands each known section to a chain of
 * reader methods, which fill a single credit-note object with its lines and their stock detail
 * entries. That object then goes to TordeniaPurchaseCreditNoteProvider. On export, one credit note
 * is built into an in-memory XML document and returned as UTF-8 bytes with a generated file name;
 * nothing is written to disk here. Apart from the static logger, no state is kept between calls,
 * and each import builds its own data object.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Has no instance fields, so one instance can serve any number of imports and exports; every
    /// reader method passes the object it fills as a parameter.
    /// </summary>
    public class SboPurchaseCreditNoteInterface : ISboPurchaseCreditNoteInterface
    {
        /// <summary>
        /// Logger for the declaring type; ImportPurchaseCreditNote hands it to
        /// FensanixErrors.FileNotFound when the input file does not exist.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static class IDs
        {
            /// <summary>
            /// Extension Code
            /// </summary>
            public const string ExtCode = "DEPCINT";
        }

        /// <summary>
        /// Retrieve the array of filenames containing Purchase Credit Note XML files.
        /// </summary>
        /// <returns>Purchase Credit Note file name array.</returns>
        public string[] GetFiles(string inputPath)
        {
            // Only the top level of inputPath is searched, and the full paths are returned in no
            // guaranteed order; a missing directory makes Directory.GetFiles throw instead of
            // returning an empty array.
            return Directory.GetFiles(inputPath, "ORPC_*.xml");
        }

        /// <summary>
        /// Imports a Purchase Credit Note from an XML file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public int ImportPurchaseCreditNote(string filePath, Foundation.Data.Sbo.SboConnection conn)
        {
            // *** Start Reading File ***
            FileInfo importInfo = new FileInfo(filePath);
            // Checked before loading, so a missing file surfaces as a FensanixException carrying
            // the path rather than as an IO exception from XmlDocument.Load.
            if (!importInfo.Exists)
            {
                throw new Foundation.FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }

            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, the loader does not fetch external DTDs or entities that the file
            // refers to, so loading reads only the file itself.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(importInfo.FullName);

            // Takes the first element named Document anywhere in the file. If there is none, the
            // indexer yields null and the loop below throws on its first access to FirstChild.
            XmlNode xmlDocumentNode = xmlDocument.GetElementsByTagName("Document")[0];
            SboPurchaseCreditNoteData purchaseCreditNote = new SboPurchaseCreditNoteData();
            // Only direct children of Document are visited. Because both sections fill the same
            // object, they may appear in either order, and a repeated section adds to or
            // overwrites what the earlier one set.
            for (XmlNode node = xmlDocumentNode.FirstChild; node != null; node = node.NextSibling)
            {
                // Names are matched exactly, including case and any namespace prefix; unknown
                // children, comments and whitespace nodes fall through the default branch and are
                // ignored.
                switch (node.Name)
                {
                    case "DocumentHeader":
                        ReadHeaderInfo(node, purchaseCreditNote, conn);
                        break;
                    case "DocumentLineList":
                        ReadDocumentLineListInfo(node, purchaseCreditNote, conn);
                        break;
                    default:
                        break;
                }
            }
            // The provider is created only after the whole file has been read, so a parse error in
            // any section throws before anything is imported; its integer result is returned
            // unchanged.
            TordeniaPurchaseCreditNoteProvider provider = new TordeniaPurchaseCreditNoteProvider(conn);
            return provider.ImportPurchaseCreditNoteData(purchaseCreditNote);
        }

        /// <summary>
        /// Copies the known header children onto the credit note. DocumentNumber, DocumentDate,
        /// ObjectType, DocumentCurrency and the totals, all of which Export writes, have no case
        /// here and are not read back.
        /// </summary>
        private void ReadHeaderInfo(XmlNode headerNode, SboPurchaseCreditNoteData purchaseCreditNote, Foundation.Data.Sbo.SboConnection conn)
        {
            for (XmlNode node = headerNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentDueDate":
                        // The text must be exactly eight digits in year, month, day order; an
                        // empty or differently shaped value throws a FormatException and aborts
                        // the whole import. The null provider means the current culture is used.
                        purchaseCreditNote.DocDueDate = DateTime.ParseExact(node.InnerText, "yyyyMMdd", null);
                        break;
                    case "NumAtCard":
                        purchaseCreditNote.NumAtCard = node.InnerText;
                        break;
                    case "CardCode":
                        purchaseCreditNote.CardCode = node.InnerText;
                        break;
                    case "CardName":
                        purchaseCreditNote.CardName = node.InnerText;
                        break;
                    case "BillTo":
                        // The address children are read by a separate method into the BillTo
                        // sub-object; this relies on the credit-note data object already holding a
                        // non-null BillTo.
                        ReadBillTo(node, purchaseCreditNote, conn);
                        break;
                    case "ShipTo":
                        ReadShipTo(node, purchaseCreditNote, conn);
                        break;
                    case "Comments":
                        purchaseCreditNote.Comments = node.InnerText;
                        break;
                    case "GLN":
                        purchaseCreditNote.GLN = node.InnerText;
                        break;
                    case "FederalTaxID":
                        purchaseCreditNote.FederalTaxID = node.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Copies address parts into BillTo. The file's ZipCode element maps to PostalCode, and a
        /// repeated child simply overwrites the earlier value.
        /// </summary>
        private void ReadBillTo(XmlNode billToNode, SboPurchaseCreditNoteData purchaseCreditNote, Foundation.Data.Sbo.SboConnection conn)
        {
            for (XmlNode node = billToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        purchaseCreditNote.BillTo.Street = node.InnerText;
                        break;
                    case "City":
                        purchaseCreditNote.BillTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        purchaseCreditNote.BillTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        purchaseCreditNote.BillTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        purchaseCreditNote.BillTo.GLN = node.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Same mapping as ReadBillTo, but writes to the ShipTo sub-object.
        /// </summary>
        private void ReadShipTo(XmlNode shipToNode, SboPurchaseCreditNoteData purchaseCreditNote, Foundation.Data.Sbo.SboConnection conn)
        {
            for (XmlNode node = shipToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        purchaseCreditNote.ShipTo.Street = node.InnerText;
                        break;
                    case "City":
                        purchaseCreditNote.ShipTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        purchaseCreditNote.ShipTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        purchaseCreditNote.ShipTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        purchaseCreditNote.ShipTo.GLN = node.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }

        private void ReadDocumentLineListInfo(XmlNode listNode, SboPurchaseCreditNoteData purchaseCreditNote, Foundation.Data.Sbo.SboConnection conn)
        {
            // Each DocumentLine child becomes one line object via ReadDocumentLineInfo, appended
            // in file order; other children are skipped.
            for (XmlNode node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentLine":
                        ReadDocumentLineInfo(node, purchaseCreditNote, conn);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the stock detail entries that belong to one document line; only TordeniaDocumentLine
        /// children are used.
        /// </summary>
        private void ReadTordeniaDocumentLineListInfo( XmlNode listNode, SboPurchaseCreditNoteLineData purchaseCreditNoteLine, Foundation.Data.Sbo.SboConnection conn)
        {
            // Called from ReadDocumentLineInfo while that line is still being filled, so the
            // entries attach to the line before it is added to the credit note.
            for (XmlNode node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "TordeniaDocumentLine":
                        ReadTordeniaDocumentLineInfo(node, purchaseCreditNoteLine, conn);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Builds one stock detail entry from a TordeniaDocumentLine element and attaches it to the
        /// given credit-note line.
        /// </summary>
        private void ReadTordeniaDocumentLineInfo(XmlNode lineNode, SboPurchaseCreditNoteLineData purchaseCreditNoteLine, Foundation.Data.Sbo.SboConnection conn)
        {
            // A fresh entry per element. Fields whose element is absent or empty keep the defaults
            // of TordeniaDocumentLineData.
            TordeniaDocumentLineData temp = new TordeniaDocumentLineData();
            for (XmlNode node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Quantity":
                        // Inside the switch, continue moves straight to the next sibling, which
                        // has the same effect here as break. An empty value therefore leaves the
                        // field at its default instead of reaching the parser.
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        // XmlConvert parses culture-independently with a dot as decimal separator:
                        // "12.5" gives 12.5, while "12,5" throws a FormatException.
                        temp.Quantity = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "QualityStatusCode":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.QualityStatusCode = node.InnerText;
                        break;
                    case "SSCC":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.SSCC = node.InnerText;
                        break;
                    case "StorageLocationCode":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.StorageLocationCode = node.InnerText;
                        break;
                    case "BatchNumber":
                        // Unlike the fields above, both batch numbers are assigned even when
                        // empty, so an empty element yields an empty string rather than the
                        // default value.
                        temp.BatchNumber = node.InnerText;
                        break;
                    case "BatchNumber2":
                        temp.BatchNumber2 = node.InnerText;
                        break;
                    case "ExpiryDate":
                        // Same empty-text guard as the other fields, written out by hand; a
                        // non-empty value must be in the eight-digit date form or ParseExact
                        // throws.
                        if (node.InnerText != null && !node.InnerText.Equals(""))
                            temp.ExpiryDate = DateTime.ParseExact(node.InnerText, "yyyyMMdd", null);
                        break;
                    default:
                        break;
                }
            }
            // Contains relies on the equality that TordeniaDocumentLineData defines, so an entry
            // it treats as equal to one already on the line is not added a second time.
            if (!purchaseCreditNoteLine.Lines.Contains(temp))
                purchaseCreditNoteLine.Lines.Add(temp);
        }


        /// <summary>
        /// Builds one credit-note line from a DocumentLine element. Numeric children go through
        /// XmlConvert, so they need invariant formatting, and a malformed number throws and aborts
        /// the import.
        /// </summary>
        private void ReadDocumentLineInfo(XmlNode lineNode, SboPurchaseCreditNoteData purchaseCreditNote, Foundation.Data.Sbo.SboConnection conn)
        {
            // Any field whose element is missing or empty keeps the default from the
            // SboPurchaseCreditNoteLineData constructor.
            SboPurchaseCreditNoteLineData temp = new SboPurchaseCreditNoteLineData();
            for (XmlNode node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "BaseType":
                        // The same continue-on-empty guard as in ReadTordeniaDocumentLineInfo:
                        // empty text skips the assignment, so "<BaseType/>" leaves BaseType at its
                        // default.
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        // XmlConvert.ToInt32 accepts only an integer in invariant form; "17" gives
                        // 17, while "17.0" throws.
                        temp.BaseType = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "BaseDocNum":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.BaseDocNum = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "BaseLine":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.BaseLine = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "LineNumber":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.LineNr = XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "ItemCode":
                        // ItemCode, ItemDescription, Uom and WarehouseCode are copied even when
                        // empty, so an empty element overwrites the default with an empty string.
                        temp.ItemCode = node.InnerText;
                        break;
                    case "ItemDescription":
                        temp.ItemDescr = node.InnerText;
                        break;
                    case "Uom":
                        temp.Uom = node.InnerText;
                        break;
                    case "Quantity":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.Quantity = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "UnitPrice":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.UnitPrice = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "DiscountPercent":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.DiscPct = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "LineTotal":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.LineTotal = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "VATCode":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.VatCode = node.InnerText;
                        break;
                    case "VATPercent":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.VatPct = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "LineVAT":
                        if (String.IsNullOrEmpty(node.InnerText))
                            continue;
                        temp.LineVat = XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "WarehouseCode":
                        temp.WarehouseCode = node.InnerText;
                        break;
                    case "TordeniaDocumentLineList":
                        // Stock details are parsed into this same line object; this line is the
                        // only place that nested list is read.
                        ReadTordeniaDocumentLineListInfo(node, temp, conn);
                        break;
                    default:
                        break;
                }
            }
            // As with stock entries, the line's own equality decides whether an equal line is
            // skipped. Lines that are added keep their order in the file.
            if (!purchaseCreditNote.Lines.Contains(temp))
                purchaseCreditNote.Lines.Add(temp);
        }

        /// <summary>
        /// Exports Purchase Credit Notes from TORDENIA into an XML file. The result XML file contains only one Purchase Credit Note.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fileBytes"></param>
        /// <param name="fileName"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public bool Export(SboPurchaseCreditNoteData data, out byte[] fileBytes, out string fileName, Foundation.Data.Sbo.TordeniaDbConnection conn)
        {
            // Out parameters must be assigned before the method can return. Both are given real
            // values further down.
            fileBytes = null;
            fileName = null;

            // The name is made of the document number and a timestamp down to hundredths of a
            // second: DocNum 1234 gives "ORPC_1234_", then sixteen digits, then ".XML". Two
            // exports of one document in the same hundredth of a second get the same name.
            fileName = string.Format("ORPC_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);

            XmlDocument xmlDocument = new XmlDocument();

            //Create the declaration
            XmlDeclaration xmldecl;
            // The declaration states UTF-8, which matches the encoding of the writer used at the
            // end of this method.
            xmldecl = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDocument.AppendChild(xmldecl);

            //Create document root element
            XmlElement root = xmlDocument.CreateElement("Document");
            xmlDocument.AppendChild(root);

            XmlElement documentHeader = xmlDocument.CreateElement("DocumentHeader");
            root.AppendChild(documentHeader);

            // The object type comes from SboObjectTypes.PurchaseCreditNote rather than from the
            // data. The import side has no case for it.
            XmlElement objectType = xmlDocument.CreateElement("ObjectType");
            documentHeader.AppendChild(objectType);
            objectType.AppendChild(xmlDocument.CreateTextNode(SboObjectTypes.PurchaseCreditNote));

            XmlElement docNr = xmlDocument.CreateElement("DocumentNumber");
            documentHeader.AppendChild(docNr);
            docNr.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(data.DocNum)));

            XmlElement docDate = xmlDocument.CreateElement("DocumentDate");
            documentHeader.AppendChild(docDate);
            // Dates are written in the same eight-digit form that the import side parses with
            // ParseExact.
            docDate.AppendChild(xmlDocument.CreateTextNode(data.DocDate.ToString("yyyyMMdd")));

            XmlElement docDueDate = xmlDocument.CreateElement("DocumentDueDate");
            documentHeader.AppendChild(docDueDate);
            docDueDate.AppendChild(xmlDocument.CreateTextNode(data.DocDueDate.ToString("yyyyMMdd")));

            XmlElement numAtCard = xmlDocument.CreateElement("NumAtCard");
            documentHeader.AppendChild(numAtCard);
            numAtCard.AppendChild(xmlDocument.CreateTextNode(data.NumAtCard));

            XmlElement cardCode = xmlDocument.CreateElement("CardCode");
            documentHeader.AppendChild(cardCode);
            cardCode.AppendChild(xmlDocument.CreateTextNode(data.CardCode));

            XmlElement cardName = xmlDocument.CreateElement("CardName");
            documentHeader.AppendChild(cardName);
            cardName.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(data.CardName)));

            // Both address blocks write Street, City, ZipCode and CountryCode only. GLN, which
            // ReadBillTo and ReadShipTo accept, is not exported.
            XmlElement billTo = xmlDocument.CreateElement("BillTo");
            documentHeader.AppendChild(billTo);
            XmlElement billStreet = xmlDocument.CreateElement("Street");
            billTo.AppendChild(billStreet);
            billStreet.AppendChild(xmlDocument.CreateTextNode(data.BillTo.Street));
            XmlElement billCity = xmlDocument.CreateElement("City");
            billTo.AppendChild(billCity);
            billCity.AppendChild(xmlDocument.CreateTextNode(data.BillTo.City));
            XmlElement billZipCode = xmlDocument.CreateElement("ZipCode");
            billTo.AppendChild(billZipCode);
            billZipCode.AppendChild(xmlDocument.CreateTextNode(data.BillTo.PostalCode));
            XmlElement billCountryCode = xmlDocument.CreateElement("CountryCode");
            billTo.AppendChild(billCountryCode);
            billCountryCode.AppendChild(xmlDocument.CreateTextNode(data.BillTo.CountryCode));

            XmlElement shipTo = xmlDocument.CreateElement("ShipTo");
            documentHeader.AppendChild(shipTo);
            XmlElement shipStreet = xmlDocument.CreateElement("Street");
            shipTo.AppendChild(shipStreet);
            shipStreet.AppendChild(xmlDocument.CreateTextNode(data.ShipTo.Street));
            XmlElement shipCity = xmlDocument.CreateElement("City");
            shipTo.AppendChild(shipCity);
            shipCity.AppendChild(xmlDocument.CreateTextNode(data.ShipTo.City));
            XmlElement shipZipCode = xmlDocument.CreateElement("ZipCode");
            shipTo.AppendChild(shipZipCode);
            shipZipCode.AppendChild(xmlDocument.CreateTextNode(data.ShipTo.PostalCode));
            XmlElement shipCountryCode = xmlDocument.CreateElement("CountryCode");
            shipTo.AppendChild(shipCountryCode);
            shipCountryCode.AppendChild(xmlDocument.CreateTextNode(data.ShipTo.CountryCode));

            XmlElement docCur = xmlDocument.CreateElement("DocumentCurrency");
            documentHeader.AppendChild(docCur);
            // Numbers are formatted with the invariant culture so they stay readable by XmlConvert
            // on import whatever the machine's culture.
            docCur.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(data.DocCur, CultureInfo.InvariantCulture)));

            XmlElement totNetto = xmlDocument.CreateElement("TotalNetto");
            documentHeader.AppendChild(totNetto);
            // TotalNetto is derived, not stored: DocTotal 121 with DiscSum 10 and VatSum 21 gives
            // 121 - 10 - 21 = 90.
            totNetto.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(data.DocTotal - data.DiscSum - data.VatSum, CultureInfo.InvariantCulture)));

            XmlElement discount = xmlDocument.CreateElement("TotalDiscount");
            documentHeader.AppendChild(discount);
            discount.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(data.DiscSum, CultureInfo.InvariantCulture)));

            XmlElement vat = xmlDocument.CreateElement("TotalVAT");
            documentHeader.AppendChild(vat);
            vat.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(data.VatSum, CultureInfo.InvariantCulture)));

            XmlElement bruto = xmlDocument.CreateElement("TotalBruto");
            documentHeader.AppendChild(bruto);
            // TotalBruto is DocTotal as stored, so TotalNetto + TotalDiscount + TotalVAT adds back
            // up to it.
            bruto.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(data.DocTotal, CultureInfo.InvariantCulture)));

            XmlElement comments = xmlDocument.CreateElement("Comments");
            documentHeader.AppendChild(comments);
            comments.AppendChild(xmlDocument.CreateTextNode(data.Comments));

            XmlElement gln = xmlDocument.CreateElement("GLN");
            documentHeader.AppendChild(gln);
            gln.AppendChild(xmlDocument.CreateTextNode(data.GLN));

            XmlElement fedID = xmlDocument.CreateElement("FederalTaxID");
            documentHeader.AppendChild(fedID);
            fedID.AppendChild(xmlDocument.CreateTextNode(data.FederalTaxID));

            //Write down line groups
            XmlElement documentLineList = xmlDocument.CreateElement("DocumentLineList");
            root.AppendChild(documentLineList);

            // One DocumentLine per entry, in list order. The stock detail entries on each line are
            // not written, so TordeniaDocumentLineList never appears in exported files.
            foreach (SboPurchaseCreditNoteLineData line in data.Lines)
            {
                XmlElement documentLine = xmlDocument.CreateElement("DocumentLine");
                documentLineList.AppendChild(documentLine);

                XmlElement baseType = xmlDocument.CreateElement("BaseType");
                documentLine.AppendChild(baseType);
                // The integer fields use plain ToString(). That stays digits-only with an optional
                // sign, which XmlConvert.ToInt32 reads back on import.
                baseType.AppendChild(xmlDocument.CreateTextNode(line.BaseType.ToString()));
                XmlElement baseDocNum = xmlDocument.CreateElement("BaseDocNum");
                documentLine.AppendChild(baseDocNum);
                baseDocNum.AppendChild(xmlDocument.CreateTextNode(line.BaseDocNum.ToString()));
                XmlElement baseLine = xmlDocument.CreateElement("BaseLine");
                documentLine.AppendChild(baseLine);
                baseLine.AppendChild(xmlDocument.CreateTextNode(line.BaseLine.ToString()));
                XmlElement lineNumber = xmlDocument.CreateElement("LineNumber");
                documentLine.AppendChild(lineNumber);
                lineNumber.AppendChild(xmlDocument.CreateTextNode(line.LineNr.ToString()));
                XmlElement itemCode = xmlDocument.CreateElement("ItemCode");
                documentLine.AppendChild(itemCode);
                itemCode.AppendChild(xmlDocument.CreateTextNode(line.ItemCode));
                XmlElement itemDescr = xmlDocument.CreateElement("ItemDescription");
                documentLine.AppendChild(itemDescr);
                itemDescr.AppendChild(xmlDocument.CreateTextNode(line.ItemDescr));
                XmlElement uom = xmlDocument.CreateElement("Uom");
                documentLine.AppendChild(uom);
                uom.AppendChild(xmlDocument.CreateTextNode(line.Uom));
                XmlElement quantity = xmlDocument.CreateElement("Quantity");
                documentLine.AppendChild(quantity);
                // Quantity is formatted with the invariant culture, so its decimal separator is
                // always a dot.
                quantity.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(line.Quantity, CultureInfo.InvariantCulture)));
                XmlElement unitPrice = xmlDocument.CreateElement("UnitPrice");
                documentLine.AppendChild(unitPrice);
                unitPrice.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(line.UnitPrice, CultureInfo.InvariantCulture)));
                XmlElement discPct = xmlDocument.CreateElement("DiscountPercent");
                documentLine.AppendChild(discPct);
                discPct.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(line.DiscPct, CultureInfo.InvariantCulture)));
                XmlElement lineTotal = xmlDocument.CreateElement("LineTotal");
                documentLine.AppendChild(lineTotal);
                lineTotal.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(line.LineTotal, CultureInfo.InvariantCulture)));
                XmlElement vatCode = xmlDocument.CreateElement("VATCode");
                documentLine.AppendChild(vatCode);
                vatCode.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(line.VatCode, CultureInfo.InvariantCulture)));
                XmlElement vatPct = xmlDocument.CreateElement("VATPercent");
                documentLine.AppendChild(vatPct);
                vatPct.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(line.VatPct, CultureInfo.InvariantCulture)));
                XmlElement lineVat = xmlDocument.CreateElement("LineVAT");
                documentLine.AppendChild(lineVat);
                lineVat.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(line.LineVat, CultureInfo.InvariantCulture)));
                XmlElement whsCode = xmlDocument.CreateElement("WarehouseCode");
                documentLine.AppendChild(whsCode);
                whsCode.AppendChild(xmlDocument.CreateTextNode(Convert.ToString(line.WarehouseCode, CultureInfo.InvariantCulture)));
            }

            // The 16 KB is only the starting capacity; the stream grows if the document is larger.
            var mStream = new MemoryStream(16 * 1024);
            // Encoding.UTF8 writes a byte-order mark, so fileBytes starts with it, followed by the
            // declaration from the document.
            using (var xmlTextWriter = new XmlTextWriter(mStream, System.Text.Encoding.UTF8))
            {
                xmlDocument.Save(xmlTextWriter);
                // Flushing before ToArray makes sure everything the writer still holds in its
                // buffer is in the stream; without it, the returned bytes could end early.
                xmlTextWriter.Flush();
                fileBytes = mStream.ToArray();
            }
            return true;
        }
    }
}
