/*
 * Moves sales invoices between XML files and the rest of the system, in both directions. For
 * import, GetFiles lists OINV_*.xml files in a folder. ImportSalesInvoice then loads one file and
 * walks from its Document element down through the header, the bill-to and ship-to blocks and the
 * line list, filling one SboSalesInvoiceData in place before handing it to a
 * TordeniaSalesInvoiceProvider built on the same connection. The Read methods share no state apart
 * from the invoice or line object passed down to them, and each sets only the fields of child
 * elements it recognises. For export, Export builds a new XmlDocument with the same Document,
 * header and line-list shape and returns it as UTF-8 bytes with a generated file name. The two
 * directions carry different fields: export writes document number, document date, currency,
 * totals and a per-line price before discount that import never reads, while import reads nested
 * Tordenia line lists that export never writes.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using System;
using System.IO;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;
using System.Xml;
using System.Reflection;
using System.Linq;
using Fensanix.Foundation;
using System.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing {
    /// <summary>
    /// Holds no instance fields, so each call works only on the objects passed in or created inside
    /// it.
    /// </summary>
    public class SboSalesInvoiceInterface : ISboSalesInvoiceInterface {

        public static class IDs {
            public const string ExtCode = "DESIINT";
        }

        /// <summary>
        /// Logger tied to this class through reflection; within this class it is used only to build
        /// the missing-file error.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns full paths of files directly inside inputPath, not its subfolders, whose names
        /// match the pattern. Directory.GetFiles guarantees no order, so a caller that needs a
        /// processing order must sort. A missing folder makes the call throw.
        /// </summary>
        public string[] GetFiles(string inputPath) {
            //get all files that start with OINV_
            return Directory.GetFiles(inputPath, $"OINV_*.xml");
        }


        /// <summary>
        /// Builds one SboSalesInvoiceData from one OINV_ XML file and hands it to the provider. A
        /// missing file raises FensanixException before anything is read. Malformed XML, bad dates
        /// or bad numbers throw from the parse calls and nothing is imported.
        /// </summary>
        public int ImportSalesInvoice(string filePath, SboConnection conn) {
	        //Read file to XML Document
	        FileInfo fileInf = new FileInfo(filePath);
	        // Checked before loading so the caller gets a FensanixException built through
	        // FensanixErrors with this class's logger and the path, rather than an IO exception
	        // from Load.
	        if (!fileInf.Exists) {
		        throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
	        }
	        XmlDocument xDoc = new XmlDocument();
	        // With no resolver, Load does not fetch external DTDs or entities the file refers to,
	        // so parsing depends only on the file's own bytes.
	        xDoc.XmlResolver = null;
	        xDoc.Load(fileInf.FullName);
	        //Get the document node
	        XmlNode documentNode = xDoc.GetElementsByTagName("Document")[0];
            // The invoice is filled in place by the readers below. documentNode is the first
            // Document element anywhere in the file; if there is none, the indexer gives null and
            // the loop start throws.
            SboSalesInvoiceData salesInvoice = new SboSalesInvoiceData();
			// Only direct children of Document are visited, and only the header and line-list tags
			// are acted on; other elements, comments and text nodes are passed over. A second
			// header sets fields again, so later values win, and a second line list appends its
			// lines to the same invoice.
			for (XmlNode childNode = documentNode.FirstChild; childNode != null; childNode = childNode.NextSibling) {
				switch (childNode.Name) {
					case SboInterfacingConstantsCommon.XmlTags.DocumentHeader: ReadHeaderInfo(childNode, salesInvoice, conn); break;
					case SboInterfacingConstantsCommon.XmlTags.DocumentLineList: ReadDocumentLineListInfo(childNode, salesInvoice, conn); break;
				}
			}
            // The provider gets the same connection the readers received, and its int result is
            // returned unchanged.
            TordeniaSalesInvoiceProvider provider = new TordeniaSalesInvoiceProvider(conn);
            return provider.ImportSalesInvoiceData(salesInvoice);
		}


        /// <summary>
        /// Copies recognised header children into the invoice. Text fields are taken as they are,
        /// including empty strings, and a repeated tag overwrites the earlier value.
        /// </summary>
        private void ReadHeaderInfo(XmlNode headerNode, SboSalesInvoiceData salesInvoice, SboConnection conn) {
			for (XmlNode childNode = headerNode.FirstChild; childNode != null; childNode = childNode.NextSibling) {
				switch (childNode.Name) {
					// Expects exactly eight digits (year, month, day) with nothing around them. An
					// empty or differently shaped value throws FormatException and stops the whole
					// import, unlike the line fields, which skip empty text.
					case SboInterfacingConstantsCommon.XmlTags.DocumentDueDate: salesInvoice.DocDueDate = DateTime.ParseExact(childNode.InnerText, "yyyyMMdd", null); break;
					case SboInterfacingConstantsCommon.XmlTags.NumAtCard: salesInvoice.NumAtCard = childNode.InnerText; break;
					case SboInterfacingConstantsCommon.XmlTags.CardCode: salesInvoice.CardCode = childNode.InnerText; break;
					case SboInterfacingConstantsCommon.XmlTags.CardName: salesInvoice.CardName = childNode.InnerText; break;

                    // Bill-to and ship-to get separate readers because they share child tag names
                    // with different targets; a GLN directly under the header lands on the invoice
                    // itself, while one inside these blocks lands on the address.
                    case SboInterfacingConstantsCommon.XmlTags.BillTo: ReadBillTo(childNode, salesInvoice, conn); break;
                    case SboInterfacingConstantsCommon.XmlTags.ShipTo: ReadShipTo(childNode, salesInvoice, conn); break;
                    case SboInterfacingConstantsCommon.XmlTags.Comments: salesInvoice.Comments = childNode.InnerText; break;
					case SboInterfacingConstantsCommon.XmlTags.GLN: salesInvoice.GLN = childNode.InnerText; break;
					case SboInterfacingConstantsCommon.XmlTags.FederalTaxID: salesInvoice.FederalTaxID = childNode.InnerText; break;
				}
			}
		}

		/// <summary>
		/// Fills the invoice's existing BillTo object field by field, mapping ZipCode in the XML to
		/// PostalCode. If the block or any of its tags is absent, the matching BillTo fields stay
		/// as the invoice started them.
		/// </summary>
		private void ReadBillTo(XmlNode billToNode, SboSalesInvoiceData salesInvoice, SboConnection conn) {
			for (XmlNode childNode = billToNode.FirstChild; childNode != null; childNode = childNode.NextSibling) {
				switch (childNode.Name) {
					case SboInterfacingConstantsCommon.XmlTags.Street: salesInvoice.BillTo.Street = childNode.InnerText; break;
					case SboInterfacingConstantsCommon.XmlTags.City: salesInvoice.BillTo.City = childNode.InnerText; break;
					case SboInterfacingConstantsCommon.XmlTags.ZipCode: salesInvoice.BillTo.PostalCode = childNode.InnerText; break;
					case SboInterfacingConstantsCommon.XmlTags.CountryCode: salesInvoice.BillTo.CountryCode = childNode.InnerText; break;
                    case SboInterfacingConstantsCommon.XmlTags.GLN: salesInvoice.BillTo.GLN = childNode.InnerText; break;
				}
			}
		}

		/// <summary>
		/// Same mapping as ReadBillTo but into ShipTo, so a tag added to one reader usually belongs
		/// in the other too; Export writes both blocks with the same five tags.
		/// </summary>
		private void ReadShipTo(XmlNode shipToNode, SboSalesInvoiceData salesInvoice, SboConnection conn) {
			for (XmlNode childNode = shipToNode.FirstChild; childNode != null; childNode = childNode.NextSibling) {
				switch (childNode.Name) {
					case SboInterfacingConstantsCommon.XmlTags.Street: salesInvoice.ShipTo.Street = childNode.InnerText; break;
					case SboInterfacingConstantsCommon.XmlTags.City: salesInvoice.ShipTo.City = childNode.InnerText; break;
					case SboInterfacingConstantsCommon.XmlTags.ZipCode: salesInvoice.ShipTo.PostalCode = childNode.InnerText; break;
					case SboInterfacingConstantsCommon.XmlTags.CountryCode: salesInvoice.ShipTo.CountryCode = childNode.InnerText; break;
                    case SboInterfacingConstantsCommon.XmlTags.GLN: salesInvoice.ShipTo.GLN = childNode.InnerText; break;
				}
			}
		}

		/// <summary>
		/// Turns each DocumentLine child into one invoice line, in file order, and ignores any
		/// other child of the list.
		/// </summary>
		private void ReadDocumentLineListInfo(XmlNode listNode, SboSalesInvoiceData salesInvoice, SboConnection conn) {
			for (XmlNode childNode = listNode.FirstChild; childNode != null; childNode = childNode.NextSibling) {
				switch (childNode.Name) {
					case SboInterfacingConstantsCommon.XmlTags.DocumentLine: ReadDocumentLineInfo(childNode, salesInvoice, conn); break;
				}
			}
		}

        /// <summary>
        /// Walks a Tordenia line list nested inside a DocumentLine and adds each
        /// TordeniaDocumentLine to that invoice line's own Lines collection, not to the invoice.
        /// </summary>
        private void ReadTordeniaDocumentLineListInfo(XmlNode listNode, SboSalesInvoiceLineData salesInvoiceLine, SboConnection conn) {
            for (XmlNode childNode = listNode.FirstChild; childNode != null; childNode = childNode.NextSibling) {
                switch (childNode.Name) {
                    case SboInterfacingConstantsCommon.XmlTags.TordeniaDocumentLine: ReadTordeniaDocumentLineInfo(childNode, salesInvoiceLine, conn); break;
                }
            }
        }

        /// <summary>
        /// Builds one sub-line. Quantity, QualityStatusCode, SSCC and StorageLocationCode are
        /// skipped when empty and keep their defaults, while BatchNumber and BatchNumber2 take an
        /// empty string when their element is empty.
        /// </summary>
        private void ReadTordeniaDocumentLineInfo(XmlNode lineNode, SboSalesInvoiceLineData salesInvoiceLine, SboConnection conn) {
            TordeniaDocumentLineData line = new TordeniaDocumentLineData();
            for (XmlNode childNode = lineNode.FirstChild; childNode != null; childNode = childNode.NextSibling) {
                switch (childNode.Name) {
                    case SboInterfacingConstantsCommon.XmlTags.Quantity:
                        if (string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        // XmlConvert parses the XML Schema number form regardless of the machine
                        // culture: "12.5" gives 12.5, while "12,5" throws FormatException. Text
                        // made only of spaces passes the empty check and then fails here.
                        line.Quantity = XmlConvert.ToDouble(childNode.InnerText);
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.QualityStatusCode:
                        if (string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        line.QualityStatusCode = childNode.InnerText;
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.SSCC:
                        if (string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        line.SSCC = childNode.InnerText;
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.StorageLocationCode: 
                        if(string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        line.StorageLocationCode = childNode.InnerText;
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.BatchNumber: line.BatchNumber = childNode.InnerText; break;
                    case SboInterfacingConstantsCommon.XmlTags.BatchNumber2: line.BatchNumber2 = childNode.InnerText; break;
                    // An absent or empty expiry date leaves the default; any other value must be
                    // exactly yyyyMMdd or ParseExact throws.
                    case SboInterfacingConstantsCommon.XmlTags.ExpiryDate: 
                        if(childNode.InnerText != null && !childNode.InnerText.Equals(""))
                            line.ExpiryDate = DateTime.ParseExact(childNode.InnerText, "yyyyMMdd", null); 
                        break;
                }
            }
            // Whether a sub-line is already present depends on the equality
            // TordeniaDocumentLineData defines; the check keeps an equal sub-line from being added
            // twice to the same invoice line.
            if (!salesInvoiceLine.Lines.Contains(line))
                salesInvoiceLine.Lines.Add(line);
        }

        /// <summary>
        /// Builds one invoice line from a DocumentLine element. Numeric tags are parsed only when
        /// their text is not empty, so missing or empty values leave the line's defaults, while
        /// text tags are copied as they are.
        /// </summary>
        private void ReadDocumentLineInfo(XmlNode lineNode, SboSalesInvoiceData salesInvoice, SboConnection conn) {
            var line = new SboSalesInvoiceLineData();
            for (XmlNode childNode = lineNode.FirstChild; childNode != null; childNode = childNode.NextSibling) {
                switch (childNode.Name) {
                    case SboInterfacingConstantsCommon.XmlTags.BaseType: 
                        if (string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        // BaseType, BaseDocNum, BaseLine and LineNumber are parsed as 32-bit
                        // integers without regard to culture: "7" gives 7, while "7.0" throws
                        // FormatException and a value beyond the Int32 range throws
                        // OverflowException.
                        line.BaseType = XmlConvert.ToInt32(childNode.InnerText);
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.BaseDocNum:
                        if(string.IsNullOrEmpty(childNode.InnerText))
                            break; 
                        line.BaseDocNum = XmlConvert.ToInt32(childNode.InnerText);
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.BaseLine: 
                        if(string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        line.BaseLine = XmlConvert.ToInt32(childNode.InnerText);
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.LineNumber:
                        if (string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        line.LineNr = XmlConvert.ToInt32(childNode.InnerText);
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.ItemCode: line.ItemCode = childNode.InnerText; break;
                    case SboInterfacingConstantsCommon.XmlTags.ItemDescription: line.ItemDescr = childNode.InnerText; break;
                    case SboInterfacingConstantsCommon.XmlTags.Uom: line.Uom = childNode.InnerText; break;
                    case SboInterfacingConstantsCommon.XmlTags.Quantity: 
                        if(string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        line.Quantity = XmlConvert.ToDouble(childNode.InnerText);
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.UnitPrice: 
                        if(string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        // The XML's UnitPrice goes to the price after discount. Export writes this
                        // same field back under UnitPrice and writes PriceBeforeDiscount
                        // separately under PriceBefDi, which import does not read.
                        line.UnitPriceWithDiscount = XmlConvert.ToDouble(childNode.InnerText);
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.DiscountPercent: 
                        if(string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        line.DiscPct = XmlConvert.ToDouble(childNode.InnerText);
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.LineTotal: 
                        if(string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        line.LineTotal = XmlConvert.ToDouble(childNode.InnerText);
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.VATCode: 
                        if(string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        line.VatCode = childNode.InnerText;
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.VATPercent: 
                        if(string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        line.VatPct = XmlConvert.ToDouble(childNode.InnerText);
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.LineVAT: 
                        if(string.IsNullOrEmpty(childNode.InnerText))
                            break;
                        line.LineVat = XmlConvert.ToDouble(childNode.InnerText);
                        break;
                    case SboInterfacingConstantsCommon.XmlTags.WarehouseCode: line.WarehouseCode = childNode.InnerText; break;
                    // Nested sub-lines are attached to this line while it is being built, so they
                    // go into the invoice with it below; this is the only path into the Tordenia
                    // readers.
                    case SboInterfacingConstantsCommon.XmlTags.TordeniaDocumentLineList: ReadTordeniaDocumentLineListInfo(childNode, line, conn); break;
                }
            }

            // Whether a line is already present depends on the equality SboSalesInvoiceLineData
            // defines; an equal line is not added a second time.
            if (!salesInvoice.Lines.Contains(line))
                salesInvoice.Lines.Add(line);
        }

        /// <summary>
        /// Serialises the invoice into a new XML document and hands it back through the out
        /// parameters without writing anything to disk, so the caller decides where fileBytes and
        /// fileName go. It returns true whenever it reaches the end.
        /// </summary>
        public bool Export(SboSalesInvoiceData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn) {
            fileBytes = null;
            fileName = null;
            // The name is OINV_, the document number, then local time down to hundredths of a
            // second; a time of 14:03:07.42 adds 14030742 after the eight date digits. Two exports
            // of the same DocNum within one hundredth of a second get the same name.
            fileName = $"OINV_{data.DocNum}_{DateTime.Now:yyyyMMddHHmmssff}.XML";

            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldeclaration = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // The declaration is appended before the root so that it is the document's first node.
            xmldoc.AppendChild(xmldeclaration);

            //Create the root element node
            XmlElement rootNode = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.Document);
            xmldoc.AppendChild(rootNode);

            //Create the header node
            XmlElement headerNode = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.DocumentHeader);
            rootNode.AppendChild(headerNode);

            //Create the header data node
            XmlElement nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.ObjectType);
            headerNode.AppendChild(nodeElement);
            // The object type is written from SboObjectTypes.SalesInvoice, and import does not
            // read it back.
            nodeElement.AppendChild(xmldoc.CreateTextNode(SboObjectTypes.SalesInvoice));

			nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.DocumentNumber);
            headerNode.AppendChild(nodeElement);
			nodeElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.DocNum)));

			nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.DocumentDate);
            headerNode.AppendChild(nodeElement);
			// Dates are written as yyyyMMdd, the format ReadHeaderInfo parses DocDueDate with;
			// DocDate is written but not read on import.
			nodeElement.AppendChild(xmldoc.CreateTextNode(data.DocDate.ToString("yyyyMMdd")));

            nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.DocumentDueDate);
            headerNode.AppendChild(nodeElement);
            nodeElement.AppendChild(xmldoc.CreateTextNode(data.DocDueDate.ToString("yyyyMMdd")));
			
			nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.NumAtCard);
            headerNode.AppendChild(nodeElement);
			nodeElement.AppendChild(xmldoc.CreateTextNode(data.NumAtCard));

			nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.CardCode);
            headerNode.AppendChild(nodeElement);
			nodeElement.AppendChild(xmldoc.CreateTextNode(data.CardCode));

			nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.CardName);
            headerNode.AppendChild(nodeElement);
			nodeElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.CardName)));

            #region BillTo
            // The five address children are written in a fixed order. ReadBillTo and ReadShipTo
            // match by name, so the order does not matter when the file is read back.
            XmlElement billTonodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.BillTo);
            headerNode.AppendChild(billTonodeElement);

            XmlElement abillToNodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.Street);
            billTonodeElement.AppendChild(abillToNodeElement);
			abillToNodeElement.AppendChild(xmldoc.CreateTextNode(data.BillTo.Street));

            abillToNodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.City);
            billTonodeElement.AppendChild(abillToNodeElement);
			abillToNodeElement.AppendChild(xmldoc.CreateTextNode(data.BillTo.City));

            abillToNodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.ZipCode);
            billTonodeElement.AppendChild(abillToNodeElement);
			abillToNodeElement.AppendChild(xmldoc.CreateTextNode(data.BillTo.PostalCode));

            abillToNodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.CountryCode);
            billTonodeElement.AppendChild(abillToNodeElement);
			abillToNodeElement.AppendChild(xmldoc.CreateTextNode(data.BillTo.CountryCode));

            abillToNodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.GLN);
            billTonodeElement.AppendChild(abillToNodeElement);
			abillToNodeElement.AppendChild(xmldoc.CreateTextNode(data.BillTo.GLN));
            #endregion
            #region ShipTo
            XmlElement shipTonodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.ShipTo);
            headerNode.AppendChild(shipTonodeElement);

            XmlElement ashipToNodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.Street);
            shipTonodeElement.AppendChild(ashipToNodeElement);
			ashipToNodeElement.AppendChild(xmldoc.CreateTextNode(data.ShipTo.Street));

            ashipToNodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.City);
            shipTonodeElement.AppendChild(ashipToNodeElement);
			ashipToNodeElement.AppendChild(xmldoc.CreateTextNode(data.ShipTo.City));

            ashipToNodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.ZipCode);
            shipTonodeElement.AppendChild(ashipToNodeElement);
			ashipToNodeElement.AppendChild(xmldoc.CreateTextNode(data.ShipTo.PostalCode));

            ashipToNodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.CountryCode);
            shipTonodeElement.AppendChild(ashipToNodeElement);
			ashipToNodeElement.AppendChild(xmldoc.CreateTextNode(data.ShipTo.CountryCode));

            ashipToNodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.GLN);
            shipTonodeElement.AppendChild(ashipToNodeElement);
			ashipToNodeElement.AppendChild(xmldoc.CreateTextNode(data.ShipTo.GLN));
            #endregion
            nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.DocumentCurrency);
            headerNode.AppendChild(nodeElement);
			// Amounts use the invariant culture so the decimal separator is always '.', which is
			// the form XmlConvert accepts on import, whatever the culture of the exporting
			// machine.
			nodeElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.DocCur, System.Globalization.CultureInfo.InvariantCulture)));

			nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.TotalNetto);
            headerNode.AppendChild(nodeElement);
			// The net total is not stored but derived as DocTotal minus DiscSum minus VatSum:
			// DocTotal 121, DiscSum 0 and VatSum 21 write 100, and with DiscSum 5 it writes 95.
			nodeElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.DocTotal - data.DiscSum - data.VatSum, System.Globalization.CultureInfo.InvariantCulture)));

            nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.TotalDiscount);
            headerNode.AppendChild(nodeElement);
			nodeElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.DiscSum, System.Globalization.CultureInfo.InvariantCulture)));

            nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.TotalVAT);
            headerNode.AppendChild(nodeElement);
			nodeElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.VatSum, System.Globalization.CultureInfo.InvariantCulture)));

            nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.TotalBruto);
            headerNode.AppendChild(nodeElement);
			nodeElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(data.DocTotal, System.Globalization.CultureInfo.InvariantCulture)));

			nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.Comments);
            headerNode.AppendChild(nodeElement);
			nodeElement.AppendChild(xmldoc.CreateTextNode(data.Comments));

			nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.GLN);
            headerNode.AppendChild(nodeElement);
			nodeElement.AppendChild(xmldoc.CreateTextNode(data.GLN));

            nodeElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.FederalTaxID);
            headerNode.AppendChild(nodeElement);
			nodeElement.AppendChild(xmldoc.CreateTextNode(data.FederalTaxID));
            //Create the line list node
            XmlElement lineListNode = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.DocumentLineList);
            rootNode.AppendChild(lineListNode);

            // Writes one DocumentLine per entry in data.Lines, in collection order; the lines'
            // nested Tordenia sub-lines are not written.
            foreach (SboSalesInvoiceLineData line in data.Lines) {
                XmlElement lineNode = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.DocumentLine);
                lineListNode.AppendChild(lineNode);

                XmlElement lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.BaseType);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(line.BaseType.ToString()));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.BaseDocNum);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(line.BaseDocNum.ToString()));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.BaseLine);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(line.BaseLine.ToString()));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.LineNumber);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(line.LineNr.ToString()));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.ItemCode);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(line.ItemCode));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.ItemDescription);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(line.ItemDescr));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.Uom);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(line.Uom));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.Quantity);
                lineNode.AppendChild(lineElement);
                // Quantity is formatted with the invariant culture, like the other amounts.
                lineElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(line.Quantity, System.Globalization.CultureInfo.InvariantCulture)));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.UnitPrice);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(line.UnitPriceWithDiscount, System.Globalization.CultureInfo.InvariantCulture)));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.PriceBefDi);
                lineNode.AppendChild(lineElement);
                // PriceBefDi carries the price before discount, next to UnitPrice, which holds the
                // price after discount.
                lineElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(line.PriceBeforeDiscount, System.Globalization.CultureInfo.InvariantCulture)));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.DiscountPercent);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(line.DiscPct, System.Globalization.CultureInfo.InvariantCulture)));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.LineTotal);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(line.LineTotal, System.Globalization.CultureInfo.InvariantCulture)));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.VATCode);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(line.VatCode, System.Globalization.CultureInfo.InvariantCulture)));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.VATPercent);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(line.VatPct, System.Globalization.CultureInfo.InvariantCulture)));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.LineVAT);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(line.LineVat, System.Globalization.CultureInfo.InvariantCulture)));

                lineElement = xmldoc.CreateElement(SboInterfacingConstantsCommon.XmlTags.WarehouseCode);
                lineNode.AppendChild(lineElement);
                lineElement.AppendChild(xmldoc.CreateTextNode(Convert.ToString(line.WarehouseCode, System.Globalization.CultureInfo.InvariantCulture)));
            }

            // 2 << 13 is 16384, only the starting capacity; the stream grows past it for larger
            // documents.
            MemoryStream ms = new MemoryStream(2 << 13);
            XmlTextWriter writer = new XmlTextWriter(ms, System.Text.Encoding.UTF8);

            xmldoc.Save(writer);
            // Flush pushes the writer's buffered output into the memory stream; calling ToArray
            // before it could miss the end of the document.
            writer.Flush();

            // ToArray copies everything written, regardless of the stream's current position, so
            // no rewind is needed.
            fileBytes = ms.ToArray();

            return true;
        }

    }
}
