/*
 * Moves sales delivery documents between XML files and the Sbo data layer, in both directions. On
 * import, ImportSalesDelivery loads one XML file and walks it from the top down through a chain of
 * private readers: header, bill-to, ship-to, line list, line, and the nested Tordenia line list
 * and line. Each reader matches child elements by name and fills one shared SboSalesDeliveryData,
 * which is then handed to TordeniaSalesDeliveryNoteProvider for storage. On export, Export queries
 * extra location and tax fields and looks up cached item info for every distinct item code. It
 * then builds an XML tree that uses the element names the readers accept, adds extra header and
 * line fields, and returns the tree as UTF-8 bytes with a generated file name. GetFiles selects
 * input files by the same ODLN_ name prefix that Export gives its output.
 */
using System;
using System.Globalization;
using System.IO;
using System.Transactions;
using System.Reflection;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.TalvaDex.Extensions.Interfacing
{
    #region SboIDs
    /// <summary>
    /// Holds no state apart from the static logger, so one instance can serve any number of imports
    /// and exports. Every method builds its own XmlDocument and data objects on each call.
    /// </summary>
    public class SboSalesDeliveryInterface : ISboSalesDeliveryInterface
    {
        /// <summary>
        /// Logger named after this type. It is passed to FensanixErrors and SboRecordsetHelper, so
        /// their messages are attributed to this class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Definitions
        #region Constants
        /// <summary>
        /// Holds the public identifier constant of this interface.
        /// </summary>
        public static class IDs
        {
            public const String ExtCode = "VH_SDI";
        }

        public static class Definitions
        {
            /// <summary>
            /// Date pattern for every date read and written: a four-digit year, a two-digit month
            /// and a two-digit day with no separators. Parsing demands exactly that shape, and
            /// writing always produces eight digits.
            /// </summary>
            public const String DATE_FORMAT = "yyyyMMdd";
        }
        #endregion
        #endregion

        /// <summary>
        /// This method gets the files from the source folders with a certain extension
        /// </summary>
        /// <param name="inputPath">The path where the input files are located</param>
        /// <returns>string for all files that are accepted</returns>
        public String[] GetFiles(String inputPath)
        {
            // Searches only the top directory of inputPath and returns full paths in no guaranteed
            // order. It throws DirectoryNotFoundException if the folder does not exist. Because
            // the pattern's extension has three characters, .NET also matches longer extensions
            // that begin with xml.
            return Directory.GetFiles(inputPath, "ODLN_*.xml");
        }

        /// <summary>
        /// Import the XML file data to the LogEx exchange tables.
        /// </summary>
        /// <param name="filePath">XML file with SBO sales delivery data.</param>
        /// <returns>DocEntry of the recordset that was inserted in user exchange table.</returns>
        public Int32 ImportSalesDelivery(String filePath, SboConnection conn)
        {
            // The explicit existence check turns a missing file into a logged FensanixException,
            // raised before XmlDocument.Load would throw its own FileNotFoundException.
            FileInfo xmlFile = new FileInfo(filePath);
            if (!xmlFile.Exists)
            {
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }

            XmlDocument salesDeliveryData = new XmlDocument();
            // Loads the whole file into memory. Malformed XML throws XmlException here, before any
            // field is read.
            salesDeliveryData.Load(xmlFile.FullName);

            // Takes the first element named Document anywhere in the tree. If there is none, the
            // indexer yields null and the FirstChild access below fails, so the input must contain
            // at least one Document element.
            XmlNode documentNode = salesDeliveryData.GetElementsByTagName("Document")[0];
            SboSalesDeliveryData salesDelivery = new SboSalesDeliveryData();
            XmlNode mainNode = documentNode.FirstChild;
            // Children are dispatched by name, so their order does not matter and unknown names
            // are skipped. A repeated DocumentHeader overwrites earlier header fields, while a
            // repeated DocumentLineList appends more lines.
            while (mainNode != null)
            {
                switch (mainNode.Name)
                {
                    case "DocumentHeader":
                        this.ReadHeaderInfo(mainNode, salesDelivery, conn);
                        break;
                    case "DocumentLineList":
                        this.ReadDocumentLineListInfo(mainNode, salesDelivery, conn);
                        break;
                }
                mainNode = mainNode.NextSibling;
            }

            // The provider is created only after the whole tree has been read. A parse error
            // anywhere above therefore ends the call before anything is passed on for storage.
            TordeniaSalesDeliveryNoteProvider provider = new TordeniaSalesDeliveryNoteProvider(conn);

            return provider.ImportSalesDeliveryData(salesDelivery);
        }

        /// <summary>
        /// Copies header fields from the DocumentHeader element into salesDelivery. Elements that
        /// Export writes but this switch does not list fall through and are ignored:
        /// DocumentNumber, DocumentDate, the totals, the currency, GLN and FederalTaxID. An
        /// exported file therefore does not round-trip its whole header.
        /// </summary>
        private void ReadHeaderInfo(XmlNode headerNode, SboSalesDeliveryData salesDelivery, SboConnection conn)
        {
            XmlNode mainNode = headerNode.FirstChild;
            while (mainNode != null)
            {
                switch (mainNode.Name)
                {
                    case "DocumentDueDate":
                        // Requires exactly the eight-digit DATE_FORMAT shape. Empty or differently
                        // formatted text throws FormatException here, whereas the nested
                        // ExpiryDate reader skips empty text.
                        salesDelivery.DocDueDate = DateTime.ParseExact(mainNode.InnerText, SboSalesDeliveryInterface.Definitions.DATE_FORMAT, null);
                        break;
                    case "NumAtCard":
                        // Text fields are assigned even when the element is empty, so an empty
                        // element sets an empty string instead of leaving the property untouched.
                        salesDelivery.NumAtCard = mainNode.InnerText;
                        break;
                    case "CardCode":
                        salesDelivery.CardCode = mainNode.InnerText;
                        break;
                    case "CardName":
                        salesDelivery.CardName = mainNode.InnerText;
                        break;
                    case "BillTo":
                        // Bill-to and ship-to children are written into the address objects that
                        // salesDelivery already holds. These readers rely on SboSalesDeliveryData
                        // providing those objects non-null.
                        this.ReadBillTo(mainNode, salesDelivery, conn);
                        break;
                    case "ShipTo":
                        this.ReadShipTo(mainNode, salesDelivery, conn);
                        break;
                    case "Comments":
                        salesDelivery.Comments = mainNode.InnerText;
                        break;
                }

                mainNode = mainNode.NextSibling;
            }
        }
        /// <summary>
        /// Fills salesDelivery.BillTo from the Street, City, ZipCode and CountryCode children, with
        /// ZipCode mapped to PostalCode. The GLN and FederalTaxID children that Export adds under
        /// BillTo are ignored here.
        /// </summary>
        private void ReadBillTo(XmlNode billToNode, SboSalesDeliveryData salesDelivery, SboConnection conn)
        {
            XmlNode mainNode = billToNode.FirstChild;
            while (mainNode != null)
            {
                switch (mainNode.Name)
                {
                    case "Street":
                        salesDelivery.BillTo.Street = mainNode.InnerText;
                        break;
                    case "City":
                        salesDelivery.BillTo.City = mainNode.InnerText;
                        break;
                    case "ZipCode":
                        salesDelivery.BillTo.PostalCode = mainNode.InnerText;
                        break;
                    case "CountryCode":
                        salesDelivery.BillTo.CountryCode = mainNode.InnerText;
                        break;
                }

                mainNode = mainNode.NextSibling;
            }
        }
        /// <summary>
        /// Mirror of ReadBillTo that targets salesDelivery.ShipTo, with the same name mapping and
        /// the same ignored elements.
        /// </summary>
        private void ReadShipTo(XmlNode shipToNode, SboSalesDeliveryData salesDelivery, SboConnection conn)
        {
            XmlNode mainNode = shipToNode.FirstChild;
            while (mainNode != null)
            {
                switch (mainNode.Name)
                {
                    case "Street":
                        salesDelivery.ShipTo.Street = mainNode.InnerText;
                        break;
                    case "City":
                        salesDelivery.ShipTo.City = mainNode.InnerText;
                        break;
                    case "ZipCode":
                        salesDelivery.ShipTo.PostalCode = mainNode.InnerText;
                        break;
                    case "CountryCode":
                        salesDelivery.ShipTo.CountryCode = mainNode.InnerText;
                        break;
                }

                mainNode = mainNode.NextSibling;
            }
        }

        /// <summary>
        /// Turns each DocumentLine child into a new line object appended to salesDelivery.Lines in
        /// document order. Any other child is skipped.
        /// </summary>
        private void ReadDocumentLineListInfo(XmlNode listNode, SboSalesDeliveryData salesDelivery, SboConnection conn)
        {
            XmlNode mainNode = listNode.FirstChild;
            while (mainNode != null)
            {
                switch (mainNode.Name)
                {
                    case "DocumentLine":
                        this.ReadDocumentLineInfo(mainNode, salesDelivery, conn);
                        break;
                }

                mainNode = mainNode.NextSibling;
            }
        }
        /// <summary>
        /// Same pattern one level down: each TordeniaDocumentLine child of a line's
        /// TordeniaDocumentLineList becomes an entry in that line's Lines collection.
        /// </summary>
        private void ReadTordeniaDocumentLineListInfo(XmlNode listNode, SboSalesDeliveryLineData salesDeliveryLine, SboConnection conn)
        {
            XmlNode mainNode = listNode.FirstChild;
            while (mainNode != null)
            {
                switch (mainNode.Name)
                {
                    case "TordeniaDocumentLine":
                        this.ReadTordeniaDocumentLineInfo(mainNode, salesDeliveryLine, conn);
                        break;
                }

                mainNode = mainNode.NextSibling;
            }
        }
        /// <summary>
        /// Builds one TordeniaDocumentLineData from its child elements. Quantity, quality status,
        /// SSCC and storage location keep their defaults when their element is empty. The two batch
        /// numbers take the text as it is, including an empty string.
        /// </summary>
        private void ReadTordeniaDocumentLineInfo(XmlNode lineNode, SboSalesDeliveryLineData salesDeliveryLine, SboConnection conn)
        {
            TordeniaDocumentLineData line = new TordeniaDocumentLineData();
            XmlNode mainNode = lineNode.FirstChild;
            while (mainNode != null)
            {
                switch (mainNode.Name)
                {
                    case "Quantity":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        // XmlConvert reads the culture-independent XML number form, so "12.5"
                        // gives 12.5 whatever the machine locale, while "12,5" throws
                        // FormatException.
                        line.Quantity = (Double)XmlConvert.ToDouble(mainNode.InnerText);
                        break;
                    case "QualityStatusCode":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.QualityStatusCode = mainNode.InnerText;
                        break;
                    case "SSCC":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.SSCC = mainNode.InnerText;
                        break;
                    case "StorageLocationCode":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.StorageLocationCode = mainNode.InnerText;
                        break;
                    case "BatchNumber":
                        line.BatchNumber = mainNode.InnerText;
                        break;
                    case "BatchNumber2":
                        line.BatchNumber2 = mainNode.InnerText;
                        break;
                    case "ExpiryDate":
                        // Empty text leaves ExpiryDate unset. Export writes an empty ExpiryDate
                        // element when the date has no value, so that case reads back unchanged.
                        if (mainNode.InnerText != null && !mainNode.InnerText.Equals(""))
                        {
                            line.ExpiryDate = DateTime.ParseExact(mainNode.InnerText, SboSalesDeliveryInterface.Definitions.DATE_FORMAT, null);
                        }
                        break;
                }

                mainNode = mainNode.NextSibling;
            }
            // The duplicate check depends on how TordeniaDocumentLineData defines equality. With
            // reference equality this check never finds a match for a newly created object.
            if (!salesDeliveryLine.Lines.Contains(line))
            {
                salesDeliveryLine.Lines.Add(line);
            }
        }
        /// <summary>
        /// Parses one DocumentLine into an SboSalesDeliveryLineData, including its nested Tordenia
        /// lines, and then appends it to salesDelivery.Lines.
        /// </summary>
        private void ReadDocumentLineInfo(XmlNode lineNode, SboSalesDeliveryData salesDelivery, SboConnection conn)
        {
            SboSalesDeliveryLineData line = new SboSalesDeliveryLineData();
            XmlNode mainNode = lineNode.FirstChild;
            while (mainNode != null)
            {
                switch (mainNode.Name)
                {
                    case "BaseType":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        // Integer fields go through XmlConvert.ToInt32, which accepts an optional
                        // sign and surrounding whitespace but no fraction: "3" parses, while "3.0"
                        // throws FormatException. Empty text keeps the property's default.
                        line.BaseType = XmlConvert.ToInt32(mainNode.InnerText);
                        break;
                    case "BaseDocNum":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.BaseDocNum = XmlConvert.ToInt32(mainNode.InnerText);
                        break;
                    case "BaseLine":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.BaseLine = XmlConvert.ToInt32(mainNode.InnerText);
                        break;
                    case "LineNumber":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.LineNr = XmlConvert.ToInt32(mainNode.InnerText);
                        break;
                    case "ItemCode":
                        line.ItemCode = mainNode.InnerText;
                        break;
                    case "ItemDescription":
                        line.ItemDescr = mainNode.InnerText;
                        break;
                    case "Uom":
                        line.Uom = mainNode.InnerText;
                        break;
                    // All decimal amounts on the line use the same rule: an empty element is
                    // skipped, and any other text must be an XML number with a dot as the decimal
                    // separator.
                    case "Quantity":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.Quantity = (Double)XmlConvert.ToDouble(mainNode.InnerText);
                        break;
                    case "UnitPrice":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.UnitPrice = (Double)XmlConvert.ToDouble(mainNode.InnerText);
                        break;
                    case "DiscountPercent":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.DiscPct = (Double)XmlConvert.ToDouble(mainNode.InnerText);
                        break;
                    case "LineTotal":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.LineTotal = (Double)XmlConvert.ToDouble(mainNode.InnerText);
                        break;
                    case "VATCode":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.VatCode = mainNode.InnerText;
                        break;
                        case "VATPercent":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.VatPct = (Double)XmlConvert.ToDouble(mainNode.InnerText);
                        break;
                    case "LineVAT":
                        if (String.IsNullOrEmpty(mainNode.InnerText)) break;
                        line.LineVat = (Double)XmlConvert.ToDouble(mainNode.InnerText);
                        break;
                    case "WarehouseCode":
                        line.WarehouseCode = mainNode.InnerText;
                        break;
                    // The nested list is read into this line before the line is added to
                    // salesDelivery, so its Lines collection is already complete when the provider
                    // receives the data.
                    case "TordeniaDocumentLineList":
                        this.ReadTordeniaDocumentLineListInfo(mainNode, line, conn);
                        break;
                }

                mainNode = mainNode.NextSibling;
            }
            // Whether this check ever skips a line depends on how SboSalesDeliveryLineData defines
            // equality, as with the nested lines above.
            if (!salesDelivery.Lines.Contains(line))
            {
                salesDelivery.Lines.Add(line);
            }
        }


        /// <summary>
        /// This method exports a sales delivery to the target folder.
        /// </summary>
        /// <param name="data">The sales delivery data.</param>
        /// <param name="fileBytes">The xml filestream</param>
        /// <param name="fileName">Filename to be changed on the filesystem</param>
        /// <param name="conn">TordeniaConnection</param>
        public Boolean Export(SboSalesDeliveryData data, out byte[] fileBytes, out String fileName, TordeniaDbConnection conn)
        {
            // Both out values are cleared first, but fileName is set before the query runs. A
            // false return therefore still carries a generated name while fileBytes stays null, so
            // callers must check the result before using either.
            fileBytes = null;
            fileName = null;

            //Create the file name
            fileName = String.Format("ODLN_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);

            // These two strings are passed into the query and are also the column names read back
            // from the recordset below, so both uses must keep the same value.
            String shipToLoc       = "ShipToLicTradNum"; 
            String billToLoc       = "BillToLicTradNum";
            String baseIntLoc      = null;
            String baseFiscalIDLoc = null;
            String shipIntLoc      = null;
            String shipFiscalIDLoc = null;
            String billIntLoc      = null;
            String billFiscalIDLoc = null;
		    // The query is built for data.DocEntry with the connection's database culture. Only
		    // the current row of the result is read, and the recordset is disposed when the using
		    // block ends.
		    String query           = SboCommandsVH.GetSalesDeliveryInfo(data.DocEntry, shipToLoc, billToLoc, conn.DbCultureInfo);
            using (ISboRecordset slds = SboRecordsetHelper.RunQuery(s_log, query, conn))
            {
                // If no row exists for the DocEntry, the method returns false without building any
                // XML.
                if (slds.EoF) return false;
                // if found initialize the values
                baseIntLoc      = slds.GetTypedValue<String>("GlblLocNum");
                baseFiscalIDLoc = slds.GetTypedValue<String>("LicTradNum");
                shipIntLoc      = slds.GetTypedValue<String>("GlbLocNumS");
                shipFiscalIDLoc = slds.GetTypedValue<String>(shipToLoc);
                billIntLoc      = slds.GetTypedValue<String>("GlbLocNumB");
                billFiscalIDLoc = slds.GetTypedValue<String>(billToLoc);
            }

            // Item info comes from a cached lookup that is fetched once for all distinct item
            // codes rather than once per line.
            TordeniaItemAllConnectionsProvider itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(conn);

            //Get item info for all the line items of the sales delivery
            Collection<String> itemCodes = new Collection<String>();
            // Collects each item code once, keeping first-seen order. Lines with codes A, B and A
            // yield the list A, B.
            foreach (SboSalesDeliveryLineData line in data.Lines)
            {
                if (!itemCodes.Contains(line.ItemCode))
                {
                    itemCodes.Add(line.ItemCode);
                }   
            }
            Dictionary<String, TordeniaItemInfo> itemInfo = itemConnectionsProvider.GetCachedItemInfoInDictionary(itemCodes);

            // The tree mirrors the import format: a Document element holding a DocumentHeader and
            // then a DocumentLineList. It uses the element names the readers match, plus header
            // and line elements that only the export writes.
            XmlDocument doc = new XmlDocument();
            XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(declaration);
            XmlElement document = doc.CreateElement("Document");
            doc.AppendChild(document);
            XmlElement documentHeader = doc.CreateElement("DocumentHeader");
            document.AppendChild(documentHeader);

            XmlElement elem = doc.CreateElement("ObjectType");
            documentHeader.AppendChild(elem);
            // A fixed ObjectType value is written into every exported header, whatever the input
            // data holds.
            elem.AppendChild(doc.CreateTextNode("15"));
            elem = doc.CreateElement("DocumentNumber");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocNum)));
            elem = doc.CreateElement("DocumentDate");
            documentHeader.AppendChild(elem);
            // DocDate and DocDueDate are both formatted with DATE_FORMAT, which is the shape
            // ReadHeaderInfo requires when it parses DocumentDueDate.
            elem.AppendChild(doc.CreateTextNode(data.DocDate.ToString(SboSalesDeliveryInterface.Definitions.DATE_FORMAT)));
            elem = doc.CreateElement("DocumentDueDate");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.DocDueDate.ToString(SboSalesDeliveryInterface.Definitions.DATE_FORMAT)));
            elem = doc.CreateElement("NumAtCard");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.NumAtCard));
            elem = doc.CreateElement("CardCode");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.CardCode));
            elem = doc.CreateElement("CardName");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(Convert.ToString(data.CardName)));
            
            // The bill-to block combines the address from the document data with the GLN and
            // FederalTaxID values queried above for the bill-to side.
            XmlElement beNode = doc.CreateElement("BillTo");
            documentHeader.AppendChild(beNode);
			elem = doc.CreateElement("Street");
            beNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.BillTo.Street));
			elem = doc.CreateElement("City");
            beNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.BillTo.City));
			elem = doc.CreateElement("ZipCode");
            beNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.BillTo.PostalCode));
			elem = doc.CreateElement("CountryCode");
            beNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.BillTo.CountryCode));
			elem = doc.CreateElement("GLN");
            beNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(billIntLoc));
			elem = doc.CreateElement("FederalTaxID");
            beNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(billFiscalIDLoc));
			
			// The ship-to block uses the same layout, with the GLN and FederalTaxID values taken
			// from the ship-to columns of the query.
			XmlElement shipNode = doc.CreateElement("ShipTo");
            documentHeader.AppendChild(shipNode);
			elem = doc.CreateElement("Street");
            shipNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.ShipTo.Street));
			elem = doc.CreateElement("City");
            shipNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.ShipTo.City));
			elem = doc.CreateElement("ZipCode");
            shipNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.ShipTo.PostalCode));
			elem = doc.CreateElement("CountryCode");
            shipNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.ShipTo.CountryCode));
			elem = doc.CreateElement("GLN");
            shipNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(shipIntLoc));
			elem = doc.CreateElement("FederalTaxID");
            shipNode.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(shipFiscalIDLoc));
			
			elem = doc.CreateElement("DocumentCurrency");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocCurrency, CultureInfo.InvariantCulture)));
            elem = doc.CreateElement("TotalNetto");
            documentHeader.AppendChild(elem);
            // The net total is derived rather than stored: DocTotal minus DiscSum minus VatSum.
            // For DocTotal 121, DiscSum 10 and VatSum 21, the element holds 90. All header amounts
            // use the invariant culture, so decimals are written with a dot.
            elem.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocTotal - data.DiscSum - data.VatSum, CultureInfo.InvariantCulture)));
            elem = doc.CreateElement("TotalDiscount");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(Convert.ToString(data.DiscSum, CultureInfo.InvariantCulture)));
            elem = doc.CreateElement("TotalVAT");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(Convert.ToString(data.VatSum, CultureInfo.InvariantCulture)));
            elem = doc.CreateElement("TotalBruto");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(Convert.ToString(data.DocTotal, CultureInfo.InvariantCulture)));
            elem = doc.CreateElement("Comments");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(data.Comments));
			// The document-level GLN and FederalTaxID come from the GlblLocNum and LicTradNum
			// columns, separate from the bill-to and ship-to pairs written above.
			elem = doc.CreateElement("GLN");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(baseIntLoc));
			elem = doc.CreateElement("FederalTaxID");
            documentHeader.AppendChild(elem);
            elem.AppendChild(doc.CreateTextNode(baseFiscalIDLoc));

            XmlElement documentLineList = doc.CreateElement("DocumentLineList");
            document.AppendChild(documentLineList);
            foreach (SboSalesDeliveryLineData line in data.Lines)//Build a lineNode for each sales delivery line
            {
                // The line elements follow the order the import reader accepts. CodeBars is added
                // between ItemCode and ItemDescription, and the reader ignores it.
                XmlElement documentLine = doc.CreateElement("DocumentLine");
                documentLineList.AppendChild(documentLine);
                XmlElement lineNode = doc.CreateElement("BaseType");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(line.BaseType.ToString()));
                lineNode = doc.CreateElement("BaseDocNum");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(line.BaseDocNum.ToString()));
                lineNode = doc.CreateElement("BaseLine");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(line.BaseLine.ToString()));
                lineNode = doc.CreateElement("LineNumber");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(line.LineNr.ToString()));
                lineNode = doc.CreateElement("ItemCode");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(line.ItemCode));

                //Get the barcode for the line item and packaging type
                TordeniaItemInfo currItemInfo = itemInfo[line.ItemCode];
                // The dictionary lookup that sets currItemInfo requires every line's item code to
                // be a key in itemInfo. A code that is absent throws KeyNotFoundException.
                String currBarcode = null;
                // The preferred barcode is the first barcode of the first packaging type whose
                // code equals the line's Uom exactly, using ordinal, case-sensitive comparison.
                // The search stops at that first match even when the match has no barcodes.
                if (currItemInfo.ListOfPackagingTypes != null)
                {
                    foreach (TordeniaItemPackagingTypeInfo packagingType in currItemInfo.ListOfPackagingTypes)
                    {
                        if (packagingType.PackagingTypeCode == line.Uom)
                        {
                            if (packagingType.Barcodes != null && packagingType.Barcodes.Count > 0)
                            {
                                currBarcode = packagingType.Barcodes[0];
                            }
                            break;
                        }
                    }
                }
                // Falls back to the item's own CodeBars when no packaging barcode was found or the
                // one found is empty. For example, Uom BOX with a BOX packaging type that holds no
                // barcodes yields CodeBars.
                if (String.IsNullOrEmpty(currBarcode))
                {
                    currBarcode = currItemInfo.CodeBars;
                }
                lineNode = doc.CreateElement("CodeBars");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(currBarcode));
                lineNode = doc.CreateElement("ItemDescription");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(line.ItemDescr));
                lineNode = doc.CreateElement("Uom");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(line.Uom));
                // Unlike the nested Tordenia quantity written further down, this line quantity
                // keeps its sign.
                lineNode = doc.CreateElement("Quantity");
                documentLine.AppendChild(lineNode);
                // The quantity uses the invariant culture, like the amounts on this line.
                lineNode.AppendChild(doc.CreateTextNode(Convert.ToString(line.Quantity, CultureInfo.InvariantCulture)));
                lineNode = doc.CreateElement("UnitPrice");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(Convert.ToString(line.UnitPrice, CultureInfo.InvariantCulture)));
                lineNode = doc.CreateElement("DiscountPercent");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(Convert.ToString(line.DiscPct, CultureInfo.InvariantCulture)));
                lineNode = doc.CreateElement("LineTotal");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(Convert.ToString(line.LineTotal, CultureInfo.InvariantCulture)));
                lineNode = doc.CreateElement("VATCode");
                documentLine.AppendChild(lineNode);
                // VatCode and WarehouseCode are already strings, so the culture argument has no
                // effect on them.
                lineNode.AppendChild(doc.CreateTextNode(Convert.ToString(line.VatCode, CultureInfo.InvariantCulture)));
                lineNode = doc.CreateElement("VATPercent");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(Convert.ToString(line.VatPct, CultureInfo.InvariantCulture)));
                lineNode = doc.CreateElement("LineVAT");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(Convert.ToString(line.LineVat, CultureInfo.InvariantCulture)));
                lineNode = doc.CreateElement("WarehouseCode");
                documentLine.AppendChild(lineNode);
                lineNode.AppendChild(doc.CreateTextNode(Convert.ToString(line.WarehouseCode, CultureInfo.InvariantCulture)));

                // A TordeniaDocumentLineList element is written for every line, left empty when
                // the line has no nested lines. The import reader accepts an empty list.
                XmlElement tordeniaDocumentLineList = doc.CreateElement("TordeniaDocumentLineList");
                documentLine.AppendChild(tordeniaDocumentLineList);

                foreach (TordeniaDocumentLineData tordeniaLine in line.Lines)
                {
                    XmlElement tordeniaDocumentLine = doc.CreateElement("TordeniaDocumentLine");
                    tordeniaDocumentLineList.AppendChild(tordeniaDocumentLine);
                    XmlElement tordeniaLineNode = doc.CreateElement("Quantity");
                    tordeniaDocumentLine.AppendChild(tordeniaLineNode);

                    //we need a positive quantity even if it was a delivery return
                    tordeniaLineNode.AppendChild(doc.CreateTextNode(Convert.ToString(Math.Abs(tordeniaLine.Quantity), CultureInfo.InvariantCulture)));
                    tordeniaLineNode = doc.CreateElement("QualityStatusCode");
                    tordeniaDocumentLine.AppendChild(tordeniaLineNode);
                    tordeniaLineNode.AppendChild(doc.CreateTextNode(tordeniaLine.QualityStatusCode));
                    tordeniaLineNode = doc.CreateElement("SSCC");
                    tordeniaDocumentLine.AppendChild(tordeniaLineNode);
                    tordeniaLineNode.AppendChild(doc.CreateTextNode(tordeniaLine.SSCC));
                    tordeniaLineNode = doc.CreateElement("StorageLocationCode");
                    tordeniaDocumentLine.AppendChild(tordeniaLineNode);
                    tordeniaLineNode.AppendChild(doc.CreateTextNode(tordeniaLine.StorageLocationCode));
                    tordeniaLineNode = doc.CreateElement("BatchNumber");
                    tordeniaDocumentLine.AppendChild(tordeniaLineNode);
                    tordeniaLineNode.AppendChild(doc.CreateTextNode(tordeniaLine.BatchNumber));
                    tordeniaLineNode = doc.CreateElement("BatchNumber2");
                    tordeniaDocumentLine.AppendChild(tordeniaLineNode);
                    tordeniaLineNode.AppendChild(doc.CreateTextNode(tordeniaLine.BatchNumber2));
                    // ExpiryDate is always emitted but gets text only when a date is present,
                    // which matches the import's skipping of empty dates.
                    tordeniaLineNode = doc.CreateElement("ExpiryDate");
                    tordeniaDocumentLine.AppendChild(tordeniaLineNode);
                    if (tordeniaLine.ExpiryDate.HasValue)
                    {
                        tordeniaLineNode.AppendChild(doc.CreateTextNode(tordeniaLine.ExpiryDate.Value.ToString(SboSalesDeliveryInterface.Definitions.DATE_FORMAT)));
                    }
                }
            }

            // 16384 is only the initial capacity; the stream grows as the document needs.
            MemoryStream ms = new MemoryStream(16384);
            // Encoding.UTF8 makes the writer emit a byte order mark before the XML declaration.
            // The writer's default formatting adds no indentation.
            XmlTextWriter writer = new XmlTextWriter(ms, System.Text.Encoding.UTF8);
            doc.Save(writer);
            // Flush pushes any buffered output into the memory stream, so the byte array taken
            // next holds the complete document.
            writer.Flush();
            // ToArray copies the whole stream content regardless of the current position.
            fileBytes = ms.ToArray();

            return true;
        }

        /// <summary>
        /// ExportAll all sales delivery notes from the date delivered.
        /// </summary>
        /// <param name="deliveryDate">Date of delivery.</param>
        /// <param name="conn">TordeniaConnection</param>
        /// <param name="fileCompleteDelegate">Called when a file is complete.</param>
        public Boolean ExportAll(DateTime deliveryDate, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
        {

            throw new NotImplementedException();
        }
    }
    #endregion
}
