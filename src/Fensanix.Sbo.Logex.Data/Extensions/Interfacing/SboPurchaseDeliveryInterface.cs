/*
 * Converts goods receipt documents between XML and the SboPurchaseDeliveryData model used by the
 * warehouse providers. Import loads a file and walks the Document element's children. It fills a
 * new data object through a chain of readers: header, then BillTo and ShipTo, then document lines,
 * each of which collects its own Tordenia sub-lines before it is added to the document. Only after
 * the whole tree is read is the filled object handed to TordeniaPurchaseDeliveryNoteProvider, and
 * its result is returned. Export goes the other way: it builds an XmlDocument from a data object
 * and returns it as UTF-8 bytes with a generated file name, without writing to disk, and no state
 * is shared between calls apart from the static logger.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Moves goods receipts between XML files and the warehouse system. Import reads a Document
    /// root with a DocumentHeader and a DocumentLineList, where each line holds a
    /// TordeniaDocumentLineList. Export writes the same layout back out, plus header fields that import
    /// does not read.
    /// </summary>
    public class SboPurchaseDeliveryInterface : ISboPurchaseDeliveryInterface
    {
        public static class IDs
        {
            public const String ExtCode = "DEPDINT";                         
        }
        
        /// <summary>
        /// Static logger for this class, resolved once through reflection on the declaring type; it
        /// is passed to FensanixErrors when an import file does not exist.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Lists import candidates by name only: Directory.GetFiles returns full paths of files
        /// directly inside inputPath whose names match OPDN_*.xml, without searching subfolders and
        /// in no guaranteed order. A missing directory makes it throw rather than return an empty
        /// array. OPDN_ is also the prefix Export puts on the names it generates.
        /// </summary>
        public String[] GetFiles(String inputPath)
        {
            return System.IO.Directory.GetFiles(inputPath, "OPDN_*.xml");
        }
        
        /// <summary> Import Purchase delivery from XML file </summary>
        /// <param name="filePath">Import from XML </param>
        /// <param name="conn">Connection</param>
        /// <returns>Result of the import</returns>
        public int ImportPurchaseDelivery(String filePath, SboConnection conn)
        {
            System.IO.FileInfo file = new System.IO.FileInfo(filePath);
            // The existence check runs before loading, so a missing file is reported through
            // FensanixErrors with the logger and the path instead of surfacing as a raw IO
            // exception from XmlDocument.Load.
            if (!file.Exists)
            {
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }

            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            // Load parses the whole file into memory; malformed XML throws an XmlException here,
            // before anything reaches the provider.
            xDoc.Load(file.FullName);

            // GetElementsByTagName searches the whole tree, so the first Document element in
            // document order is taken; a file without one gives null from the indexer, and the
            // loop below then throws a NullReferenceException on rootNode.FirstChild.
            System.Xml.XmlNode rootNode = xDoc.GetElementsByTagName("Document")[0];
            SboPurchaseDeliveryData purchaseDelivery = new SboPurchaseDeliveryData();
            // Only direct children of Document are visited and unknown ones are skipped. A second
            // DocumentHeader overwrites fields set by the first, and each DocumentLineList appends
            // to the same object, so two lists in one file give one document holding the lines of
            // both.
            for (System.Xml.XmlNode node = rootNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentHeader":
                        ReadHeaderInfo(node, purchaseDelivery, conn);
                        break;
                    case "DocumentLineList":
                        ReadDocumentLineListInfo(node, purchaseDelivery, conn);
                        break;
                    default:
                        break;
                }
            }
            // The provider is created only once the object is complete, because the whole document
            // goes to it in a single call; the int it returns is passed back unchanged.
            TordeniaPurchaseDeliveryNoteProvider prov = new TordeniaPurchaseDeliveryNoteProvider(conn);
            return prov.ImportPurchaseDeliveryData(purchaseDelivery);
        }

        /// <summary>
        /// ReadHeaderInfo
        /// </summary>
        /// <param name="headerNode">headerNode</param>
        /// <param name="purchaseDelivery">purchaseDelivery</param>
        /// <param name="conn">conn</param>
        private void ReadHeaderInfo(System.Xml.XmlNode headerNode, SboPurchaseDeliveryData purchaseDelivery, SboConnection conn)
        {        
            // Each recognised child sets one field, so fields absent from the file keep whatever a
            // new SboPurchaseDeliveryData starts with, and a repeated element keeps its last
            // value. Unlike the line readers, this reader copies empty values as empty strings
            // instead of skipping them.
            for (System.Xml.XmlNode node = headerNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "DocumentDueDate":
                        // ParseExact needs exactly eight digits, four for the year and two each
                        // for month and day; anything else, an empty element included, throws
                        // FormatException and ends the whole import.
                        purchaseDelivery.DocDueDate = DateTime.ParseExact(node.InnerText, "yyyyMMdd", null);
                        break;
                    case "NumAtCard":
                        purchaseDelivery.NumAtCard = node.InnerText;
                        break;
                    case "CardCode":
                        purchaseDelivery.CardCode = node.InnerText;
                        break;
                    case "CardName":
                        purchaseDelivery.CardName = node.InnerText;
                        break;
                    case "BillTo":
                        // BillTo and ShipTo are nested blocks with their own children, so each
                        // gets its own reader instead of a single text value.
                        ReadBillTo(node, purchaseDelivery, conn);
                        break;
                    case "ShipTo":
                        ReadShipTo(node, purchaseDelivery, conn);
                        break;
                    case "Comments":
                        purchaseDelivery.Comments = node.InnerText;
                        break;
                    case "GLN":
                        purchaseDelivery.GLN = node.InnerText;
                        break;
                    case "FederalTaxID":
                        purchaseDelivery.FederalTaxID = node.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// ReadBillTo
        /// </summary>
        /// <param name="billToNode">billToNode</param>
        /// <param name="purchaseDelivery">purchaseDelivery</param>
        /// <param name="conn">conn</param>
        private void ReadBillTo(System.Xml.XmlNode billToNode, SboPurchaseDeliveryData purchaseDelivery, SboConnection conn)
        {
            // Values are written into the BillTo object already held by purchaseDelivery, so the
            // data object must supply one; this reader never creates it. The file's ZipCode
            // element maps to PostalCode.
            for (System.Xml.XmlNode node = billToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        purchaseDelivery.BillTo.Street = node.InnerText;
                        break;
                    case "City":
                        purchaseDelivery.BillTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        purchaseDelivery.BillTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        purchaseDelivery.BillTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        purchaseDelivery.BillTo.GLN = node.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// ReadShipTo
        /// </summary>
        /// <param name="shipToNode">shipToNode</param>
        /// <param name="purchaseDelivery">purchaseDelivery</param>
        /// <param name="conn">conn</param>
        private void ReadShipTo(System.Xml.XmlNode shipToNode, SboPurchaseDeliveryData purchaseDelivery, SboConnection conn)
        {
            // Same mapping as ReadBillTo, but into the ShipTo object, which likewise must already
            // exist on the data object.
            for (System.Xml.XmlNode node = shipToNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Street":
                        purchaseDelivery.ShipTo.Street = node.InnerText;
                        break;
                    case "City":
                        purchaseDelivery.ShipTo.City = node.InnerText;
                        break;
                    case "ZipCode":
                        purchaseDelivery.ShipTo.PostalCode = node.InnerText;
                        break;
                    case "CountryCode":
                        purchaseDelivery.ShipTo.CountryCode = node.InnerText;
                        break;
                    case "GLN":
                        purchaseDelivery.ShipTo.GLN = node.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// ReadDocumentLineListInfo
        /// </summary>
        /// <param name="listNode">listNode</param>
        /// <param name="purchaseDelivery">purchaseDelivery</param>
        /// <param name="conn">conn</param>
        private void ReadDocumentLineListInfo(System.Xml.XmlNode listNode, SboPurchaseDeliveryData purchaseDelivery, SboConnection conn)
        {
            // Only DocumentLine children count; whitespace, comments or other elements between
            // them are passed over. Lines are read in file order, and each call of
            // ReadDocumentLineInfo adds at most one line.
            for (System.Xml.XmlNode node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.Name == "DocumentLine")
                {
                    ReadDocumentLineInfo(node, purchaseDelivery, conn);
                }
            }
        }

        /// <summary>
        /// ReadTordeniaDocumentLineListInfo
        /// </summary>
        /// <param name="listNode">listNode</param>
        /// <param name="purchaseDeliveryLine">purchaseDeliveryLine</param>
        /// <param name="conn">conn</param>
        private void ReadTordeniaDocumentLineListInfo(System.Xml.XmlNode listNode, SboPurchaseDeliveryLineData purchaseDeliveryLine, SboConnection conn)
        {
            // Mirrors ReadDocumentLineListInfo one level down: each TordeniaDocumentLine child
            // becomes at most one sub-line on the given document line, in file order.
            for (System.Xml.XmlNode node = listNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.Name == "TordeniaDocumentLine")
                {
                    ReadTordeniaDocumentLineInfo(node, purchaseDeliveryLine, conn);
                }
            }
        }
        
        /// <summary>
        /// ReadTordeniaDocumentLineInfo
        /// </summary>
        /// <param name="lineNode">lineNode</param>
        /// <param name="purchaseDeliveryLine">purchaseDeliveryLine</param>
        /// <param name="conn">conn</param>
        private void ReadTordeniaDocumentLineInfo(System.Xml.XmlNode lineNode, SboPurchaseDeliveryLineData purchaseDeliveryLine, SboConnection conn)
        {
            // Each TordeniaDocumentLine becomes one entry, so a single document line can be split over
            // several pallets, batches or locations.
            TordeniaDocumentLineData info = new TordeniaDocumentLineData();
            
            // Inside the switch, continue jumps to the next sibling rather than out of the switch.
            // An empty Quantity, QualityStatusCode, SSCC or StorageLocationCode therefore leaves
            // that field at its default. BatchNumber and BatchNumber2 have no such guard and take
            // an empty string when the element is empty.
            for (System.Xml.XmlNode node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Quantity": if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        // XmlConvert parses in XML Schema form regardless of culture: "12.5" gives
                        // 12.5, while "12,5" throws FormatException.
                        info.Quantity = System.Xml.XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "QualityStatusCode": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; } 
                        info.QualityStatusCode = node.InnerText;
                        break;
                    case "SSCC": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        info.SSCC = node.InnerText;
                        break;
                    case "StorageLocationCode":
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        info.StorageLocationCode = node.InnerText;
                        break;
                    case "BatchNumber": info.BatchNumber = node.InnerText;
                        break;
                    case "BatchNumber2": info.BatchNumber2 = node.InnerText;
                        break;
                    case "ExpiryDate": 
                        // An empty ExpiryDate counts as absent and leaves the field unset; any
                        // other text must match yyyyMMdd exactly or ParseExact throws.
                        if (node.InnerText != null && !node.InnerText.Equals(""))
                        {
                            info.ExpiryDate = DateTime.ParseExact(node.InnerText, "yyyyMMdd", null);
                        }
                        break;
                    default:
                        break;
                }
            }
            // The sub-line is added only if Contains finds no equal entry already in the list;
            // what counts as equal is whatever equality TordeniaDocumentLineData defines.
            if (!purchaseDeliveryLine.Lines.Contains(info)) { purchaseDeliveryLine.Lines.Add(info); }
        }


        /// <summary>
        /// ReadDocumentLineInfo
        /// </summary>
        /// <param name="lineNode">lineNode</param>
        /// <param name="purchaseDelivery">purchaseDelivery</param>
        /// <param name="conn">conn</param>
        private void  ReadDocumentLineInfo(System.Xml.XmlNode lineNode, SboPurchaseDeliveryData purchaseDelivery, SboConnection conn)
        {
            SboPurchaseDeliveryLineData info = new SboPurchaseDeliveryLineData();
            // As in the sub-line reader, an empty numeric or code value moves on to the next
            // sibling and leaves the field at its default, while ItemCode, ItemDescription, Uom
            // and WarehouseCode take the text even when it is empty.
            for (System.Xml.XmlNode node = lineNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "BaseType": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        // BaseType goes through SystemInt32Convertor.ObjectToIntOrNull, while
                        // BaseDocNum, BaseLine and LineNumber use XmlConvert.ToInt32, which throws
                        // FormatException on text such as "12a" and OverflowException beyond the
                        // Int32 range.
                        info.BaseType = SystemInt32Convertor.ObjectToIntOrNull(node.InnerText);
                        break;
                    case "BaseDocNum": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        info.BaseDocNum = System.Xml.XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "BaseLine": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        info.BaseLine = System.Xml.XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "LineNumber": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }    
                        // The file's LineNumber element fills LineNr; Export writes LineNr back
                        // under the same element name.
                        info.LineNr = System.Xml.XmlConvert.ToInt32(node.InnerText);
                        break;
                    case "ItemCode": 
                        info.ItemCode = node.InnerText; 
                        break;
                    case "ItemDescription": 
                        info.ItemDescr = node.InnerText; 
                        break;
                    case "Uom": 
                        info.Uom = node.InnerText; 
                        break;
                    case "Quantity": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        // Quantity, UnitPrice, DiscountPercent, LineTotal, VATPercent and LineVAT
                        // are each copied as given; no cross-check between them is made here, and
                        // LineTotal is not recomputed from quantity, price and discount.
                        info.Quantity = System.Xml.XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "UnitPrice": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        info.UnitPrice = System.Xml.XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "DiscountPercent":
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        info.DiscPct = System.Xml.XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "LineTotal": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        info.LineTotal = System.Xml.XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "VATCode": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        info.VatCode = node.InnerText;
                        break;
                    case "VATPercent": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        info.VatPct = System.Xml.XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "LineVAT": 
                        if (String.IsNullOrEmpty(node.InnerText)) { continue; }
                        info.LineVat = System.Xml.XmlConvert.ToDouble(node.InnerText);
                        break;
                    case "WarehouseCode": info.WarehouseCode = node.InnerText; 
                        break;
                    // The Tordenia list is read into this line before the line is added to the
                    // document, so the line carries its sub-lines when it is compared and stored.
                    case "TordeniaDocumentLineList": ReadTordeniaDocumentLineListInfo(node, info, conn);
                        break;
                    default:
                        break;
                }
            }
            // The line is stored only if Contains reports no equal entry already in the document;
            // equality is whatever SboPurchaseDeliveryLineData defines.
            if (!purchaseDelivery.Lines.Contains(info)) { purchaseDelivery.Lines.Add(info); }
        }

        /// <summary>
        /// Builds the receipt XML in memory; the caller receives the bytes and a suggested name and
        /// decides where to store them. Header, BillTo, ShipTo, lines and sub-lines are appended in
        /// a fixed order, the same order import walks, although the import readers look up children
        /// by name and do not rely on position.
        /// </summary>
        public bool Export(SboPurchaseDeliveryData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
        {
            fileBytes = null;
            fileName = null;
            // The name joins DocNum with the local time down to hundredths of a second (ff). For
            // DocNum 123 it is OPDN_123_ followed by 16 digits and an upper-case .XML extension,
            // so two exports of one document within the same hundredth of a second get the same
            // name.
            fileName = String.Format("OPDN_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // The declaration names UTF-8, the same encoding given to the writer that serialises
            // the document at the end.
            System.Xml.XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(dec);

            System.Xml.XmlElement rootNode = doc.CreateElement("Document");
            doc.AppendChild(rootNode);

            //write the header info  
            System.Xml.XmlElement headerNode = doc.CreateElement("DocumentHeader");
            rootNode.AppendChild(headerNode);

            System.Xml.XmlElement element1 = doc.CreateElement("ObjectType");  
            headerNode.AppendChild(element1);  
            // ObjectType is taken from SboObjectTypes.PurchaseDelivery, so it is the same in every
            // file this method produces.
            element1.AppendChild(doc.CreateTextNode(SboObjectTypes.PurchaseDelivery));  

            element1 = doc.CreateElement("DocumentNumber");  
            headerNode.AppendChild(element1);  
            element1.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocNum)));  

            //Document date

            element1 = doc.CreateElement("DocumentDate");  
            headerNode.AppendChild(element1);
            // Dates use the yyyyMMdd form that import parses with ParseExact, so a written
            // DocumentDueDate reads back as the same day; the pattern has no time part, so any
            // time of day is dropped.
            element1.AppendChild(doc.CreateTextNode(data.DocDate.ToString("yyyyMMdd")));

            //Due date
            element1 = doc.CreateElement("DocumentDueDate");
            headerNode.AppendChild(element1);
            element1.AppendChild(doc.CreateTextNode(data.DocDueDate.ToString("yyyyMMdd")));

            //NumAtCard
            element1 = doc.CreateElement("NumAtCard");
            headerNode.AppendChild(element1);
            element1.AppendChild(doc.CreateTextNode(data.NumAtCard));

            //CardCode
            element1 = doc.CreateElement("CardCode");
            headerNode.AppendChild(element1);
            element1.AppendChild(doc.CreateTextNode(data.CardCode));

            //CardName
            element1 = doc.CreateElement("CardName");
            headerNode.AppendChild(element1);
            element1.AppendChild(doc.CreateTextNode(Convert.ToString(data.CardName)));

            //BillTo - Street, City, ZipCode, CountryCode
            System.Xml.XmlElement billToNode = doc.CreateElement("BillTo");
            headerNode.AppendChild(billToNode);

            // BillTo and ShipTo each get Street, City, ZipCode and CountryCode, with PostalCode
            // written under the ZipCode name that ReadBillTo and ReadShipTo map back. Import also
            // accepts a GLN child in these blocks, which is not written here.
            System.Xml.XmlElement element2 = doc.CreateElement("Street");
            billToNode.AppendChild(element2);
            element2.AppendChild(doc.CreateTextNode(data.BillTo.Street));

            element2 = doc.CreateElement("City");
            billToNode.AppendChild(element2);
            element2.AppendChild(doc.CreateTextNode(data.BillTo.City));

            element2 = doc.CreateElement("ZipCode");
            billToNode.AppendChild(element2);
            element2.AppendChild(doc.CreateTextNode(data.BillTo.PostalCode));

            element2 = doc.CreateElement("CountryCode");
            billToNode.AppendChild(element2);
            element2.AppendChild(doc.CreateTextNode(data.BillTo.CountryCode));

            //ShipTo
            System.Xml.XmlElement shipToNode = doc.CreateElement("ShipTo");
            headerNode.AppendChild(shipToNode);
            System.Xml.XmlElement element3 = doc.CreateElement("Street");
            shipToNode.AppendChild(element3);
            element3.AppendChild(doc.CreateTextNode(data.ShipTo.Street));

            element3 = doc.CreateElement("City");
            shipToNode.AppendChild(element3);
            element3.AppendChild(doc.CreateTextNode(data.ShipTo.City));

            element3 = doc.CreateElement("ZipCode");
            shipToNode.AppendChild(element3);
            element3.AppendChild(doc.CreateTextNode(data.ShipTo.PostalCode));

            element3 = doc.CreateElement("CountryCode");
            shipToNode.AppendChild(element3);
            element3.AppendChild(doc.CreateTextNode(data.ShipTo.CountryCode));

            // DocCur
            element1 = doc.CreateElement("DocumentCurrency");
            headerNode.AppendChild(element1);
            // The invariant culture keeps the text independent of the machine's regional settings;
            // for the numeric totals below this means a dot decimal separator, for example 1234.5
            // rather than 1234,5.
            element1.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocCur, CultureInfo.InvariantCulture)));

            //TotalNetto
            element1 = doc.CreateElement("TotalNetto");
            headerNode.AppendChild(element1);
            // TotalNetto is derived, not stored: DocTotal minus DiscSum minus VatSum. With
            // DocTotal 121, DiscSum 10 and VatSum 21 the element holds 90, and TotalBruto below
            // repeats DocTotal, here 121.
            element1.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocTotal - data.DiscSum - data.VatSum, CultureInfo.InvariantCulture)));

            //TotalDiscount
            element1 = doc.CreateElement("TotalDiscount");
            headerNode.AppendChild(element1);
            element1.AppendChild(doc.CreateTextNode(Convert.ToString(data.DiscSum, CultureInfo.InvariantCulture)));

            //TotalVAT
            element1 = doc.CreateElement("TotalVAT");
            headerNode.AppendChild(element1);
            element1.AppendChild(doc.CreateTextNode(Convert.ToString(data.VatSum, CultureInfo.InvariantCulture)));

            //TotalBruto
            element1 = doc.CreateElement("TotalBruto");
            headerNode.AppendChild(element1);
            element1.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocTotal, CultureInfo.InvariantCulture)));

            //Comments
            element1 = doc.CreateElement("Comments");
            headerNode.AppendChild(element1);
            element1.AppendChild(doc.CreateTextNode(data.Comments));

            //GLN
            element1 = doc.CreateElement("GLN");
            headerNode.AppendChild(element1);
            element1.AppendChild(doc.CreateTextNode(data.GLN));

            //FederalTaxID
            element1 = doc.CreateElement("FederalTaxID");
            headerNode.AppendChild(element1);
            element1.AppendChild(doc.CreateTextNode(data.FederalTaxID));

             //write the line info
            System.Xml.XmlElement lineNodeList = doc.CreateElement("DocumentLineList");
            rootNode.AppendChild(lineNodeList);
            // One DocumentLine per entry of data.Lines, in list order; an empty list still
            // produces an empty DocumentLineList element.
            foreach (SboPurchaseDeliveryLineData dataRow in data.Lines)
            {
                System.Xml.XmlElement lineNode = doc.CreateElement("DocumentLine");
                lineNodeList.AppendChild(lineNode);

                //BaseType
                System.Xml.XmlElement element4 = doc.CreateElement("BaseType");
                lineNode.AppendChild(element4);
                // BaseType, BaseDocNum, BaseLine and LineNr are written with ToString() and no
                // culture argument, unlike the amounts below, which name the invariant culture
                // explicitly.
                element4.AppendChild(doc.CreateTextNode(dataRow.BaseType.ToString()));

                //BaseDocNum
                element4 = doc.CreateElement("BaseDocNum");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(dataRow.BaseDocNum.ToString()));

                //BaseLine
                element4 = doc.CreateElement("BaseLine");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(dataRow.BaseLine.ToString()));

                //LineNumber
                element4 = doc.CreateElement("LineNumber");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(dataRow.LineNr.ToString()));

                //ItemCode
                element4 = doc.CreateElement("ItemCode");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(dataRow.ItemCode));

                //ItemDescription
                element4 = doc.CreateElement("ItemDescription");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(dataRow.ItemDescr));

                //Uom
                element4 = doc.CreateElement("Uom");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(dataRow.Uom));

                //Quantity
                element4 = doc.CreateElement("Quantity");
                lineNode.AppendChild(element4);
                // This quantity, like the other line amounts, is written in the invariant culture.
                // The import side parses with XmlConvert, which expects
                // a dot separator.
                element4.AppendChild(doc.CreateTextNode(Convert.ToString(dataRow.Quantity, CultureInfo.InvariantCulture)));

                //UnitPrice 
                element4 = doc.CreateElement("UnitPrice");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(Convert.ToString(dataRow.UnitPrice, CultureInfo.InvariantCulture)));

                //DiscountPercent
                element4 = doc.CreateElement("DiscountPercent");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(Convert.ToString(dataRow.DiscPct, CultureInfo.InvariantCulture)));

                //LineTotal
                element4 = doc.CreateElement("LineTotal");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(Convert.ToString(dataRow.LineTotal, CultureInfo.InvariantCulture)));

                //VatCode
                element4 = doc.CreateElement("VATCode");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(Convert.ToString(dataRow.VatCode, CultureInfo.InvariantCulture)));

                //VatPct
                element4 = doc.CreateElement("VATPercent");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(Convert.ToString(dataRow.VatPct, CultureInfo.InvariantCulture)));

                //LineVat
                element4 = doc.CreateElement("LineVAT");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(Convert.ToString(dataRow.LineVat, CultureInfo.InvariantCulture)));

                //WarehouseCode
                element4 = doc.CreateElement("WarehouseCode");
                lineNode.AppendChild(element4);
                element4.AppendChild(doc.CreateTextNode(Convert.ToString(dataRow.WarehouseCode, CultureInfo.InvariantCulture)));

                //write the TordeniaDocument info
                System.Xml.XmlElement tordeniaLineNodeList = doc.CreateElement("TordeniaDocumentLineList");
                // The list element is appended even when dataRow.Lines is empty, so every
                // DocumentLine has a TordeniaDocumentLineList child.
                lineNode.AppendChild(tordeniaLineNodeList);
                // Sub-lines are written in list order, one TordeniaDocumentLine per entry, matching
                // what import reads back.
                foreach (TordeniaDocumentLineData row in dataRow.Lines)
                {
                    System.Xml.XmlElement tordeniaNode = doc.CreateElement("TordeniaDocumentLine");
                    tordeniaLineNodeList.AppendChild(tordeniaNode);

                    //quantity
                    element4 = doc.CreateElement("Quantity");
                    tordeniaNode.AppendChild(element4);
                    // This quantity is formatted with the invariant culture.
                    element4.AppendChild(doc.CreateTextNode(Convert.ToString(row.Quantity, CultureInfo.InvariantCulture)));

                    //qualityStatusCode
                    element4 = doc.CreateElement("QualityStatusCode");
                    tordeniaNode.AppendChild(element4);
                    // Text fields are written as stored. On the way back, import skips an empty
                    // QualityStatusCode, SSCC or StorageLocationCode, so an empty value here reads
                    // back as the field's default rather than as an empty string.
                    element4.AppendChild(doc.CreateTextNode(row.QualityStatusCode));

                    //SSCC
                    element4 = doc.CreateElement("SSCC");
                    tordeniaNode.AppendChild(element4);
                    element4.AppendChild(doc.CreateTextNode(row.SSCC));

                    //StorageLocationCode
                    element4 = doc.CreateElement("StorageLocationCode");
                    tordeniaNode.AppendChild(element4);
                    element4.AppendChild(doc.CreateTextNode(row.StorageLocationCode));

                    //Batch
                    element4 = doc.CreateElement("BatchNumber");
                    tordeniaNode.AppendChild(element4);
                    element4.AppendChild(doc.CreateTextNode(row.BatchNumber));

                    //Batch2
                    element4 = doc.CreateElement("BatchNumber2");
                    tordeniaNode.AppendChild(element4);
                    element4.AppendChild(doc.CreateTextNode(row.BatchNumber2));

                    //ExpiryDate
                    element4 = doc.CreateElement("ExpiryDate");
                    tordeniaNode.AppendChild(element4);
                    // When there is no expiry date the element is still written, just empty, so
                    // every TordeniaDocumentLine keeps the same set of children.
                    if (row.ExpiryDate != null)
                    {
                        element4.AppendChild(doc.CreateTextNode(row.ExpiryDate.Value.ToString("yyyyMMdd")));
                    }
                }
            }
            // 16384 bytes is only the starting capacity; the stream grows as the writer needs, and
            // ToArray below copies just the bytes written.
            System.IO.MemoryStream stream = new System.IO.MemoryStream(16384);
            System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(stream, Encoding.UTF8);
            doc.Save(writer);
            // Flush pushes the writer's buffered output into the stream; without it ToArray could
            // miss the end of the document.
            writer.Flush();
           
            fileBytes = stream.ToArray();

            // True is the only value returned; any failure while building or saving the document
            // leaves the method as an exception instead of a false result.
            return true;
        }
    }
}
