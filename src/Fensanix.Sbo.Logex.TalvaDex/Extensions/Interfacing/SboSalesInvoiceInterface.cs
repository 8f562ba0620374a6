/*
 * Converts sales invoices between XML files and the SBO data layer, in both directions.
 * ImportSalesInvoice loads one file and walks the children of its Document element. It sends the
 * header to ReadHeaderInfo and the line list to ReadDocumentLineListInfo, which fill a single
 * SboSalesInvoiceData that is handed to TordeniaSalesInvoiceProvider. Export goes the other way:
 * it queries VAT rows and partner identifiers, looks up item barcodes, builds an XML tree, and
 * returns it as UTF-8 bytes with a generated file name. The reader methods share no state other
 * than the data objects passed down to them, and each one skips element names it does not
 * recognise.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

#endregion

namespace Fensanix.Sbo.Logex.TalvaDex.Extensions.Interfacing
{
	/// <summary>
	/// The only field is the static logger, so an instance keeps nothing between calls to import or
	/// export.
	/// </summary>
	public class SboSalesInvoiceInterface: ISboSalesInvoiceInterface
	{
		/// <summary>
		/// This logger is passed to the error factory on a missing file and to every query run by
		/// Export.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

		#region constants
		public static class IDs
		{
			public const string ExtCode = "VH_SII"; // SII = Sales Invoice
		}

		public static class Definitions
		{
			/// <summary>
			/// Import uses this pattern to parse dates and Export uses it to write them, so both
			/// directions expect eight digits with no separators. Any other shape makes ParseExact
			/// throw a FormatException.
			/// </summary>
			public const string DATE_FORMAT = "yyyyMMdd";
		}
		#endregion

		/// <summary>
		/// Only the top level of inputPath is searched, and only names that start with the same
		/// OINV_ prefix that Export gives its files.
		/// </summary>
		public string[] GetFiles( string inputPath )
		{
			return Directory.GetFiles(inputPath, "OINV_*.xml");
		}

		/// <summary>
		/// Builds one invoice from one file and returns the provider's result. Malformed XML, bad
		/// dates and bad numbers are not caught here, so they reach the caller as exceptions from
		/// the XML and conversion calls.
		/// </summary>
		public int ImportSalesInvoice( string filePath, SboConnection conn )
		{
			FileInfo fInfo = new FileInfo(filePath);

			// The existence check turns a missing path into a FensanixException with a logged
			// error, instead of an exception from XmlDocument.Load.
			if ( !fInfo.Exists )
			{
				throw new FensanixException( FensanixErrors.FileNotFound( s_log, filePath ) );
			}
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load( fInfo.FullName );
			// Only the first Document element is used. If the file has none, the indexer yields
			// null and reading FirstChild on the next line throws.
			XmlNode documentNode = xmlDocument.GetElementsByTagName( "Document" )[0]; // len(firstNodeList)=1 - there is only one top node

			var salesInvoice = new SboSalesInvoiceData();
			// Only direct children of Document are examined. A repeated DocumentHeader overwrites
			// earlier header values, and a repeated DocumentLineList appends more lines to the
			// same invoice.
			XmlNode currentNode = documentNode.FirstChild;
			while ( currentNode != null )
			{
				switch ( currentNode.Name )
				{
					case "DocumentHeader":
						this.ReadHeaderInfo( currentNode, salesInvoice, conn );
						break;

					case "DocumentLineList":
						this.ReadDocumentLineListInfo( currentNode, salesInvoice, conn );
						break;
				}
				currentNode = currentNode.NextSibling;
			}

			// The provider's result is returned unchanged.
			return new TordeniaSalesInvoiceProvider( conn ).ImportSalesInvoiceData( salesInvoice );
		}

		/// <summary>
		/// Copies header values into the invoice, and the last occurrence of a repeated element
		/// wins. Unlike the line readers, there is no empty-text guard here, so an empty
		/// DocumentDueDate throws instead of being skipped.
		/// </summary>
		private void ReadHeaderInfo( XmlNode headerNode, SboSalesInvoiceData salesInvoice, SboConnection conn )
		{
			XmlNode currentNode = headerNode.FirstChild;

			while ( currentNode != null )
			{
				switch ( currentNode.Name )
				{
					case "DocumentDueDate":
						salesInvoice.DocDueDate = DateTime.ParseExact(currentNode.InnerText, Definitions.DATE_FORMAT, null);
						break;

					case "NumAtCard":
						salesInvoice.NumAtCard = currentNode.InnerText;
						break;

					case "CardCode":
						salesInvoice.CardCode = currentNode.InnerText;
						break;

					case "CardName":
						salesInvoice.CardName = currentNode.InnerText;
						break;

					// BillTo and ShipTo fill the address objects that already exist on
					// salesInvoice; none of the readers creates them.
					case "BillTo":
						this.ReadBillTo( currentNode, salesInvoice, conn );
						break;

					case "ShipTo":
						this.ReadShipTo( currentNode, salesInvoice, conn );
						break;

					case "Comments":
						salesInvoice.Comments = currentNode.InnerText;
						break;
				}

				currentNode = currentNode.NextSibling;
			}
		}

		/// <summary>
		/// Fills the billing address, mapping ZipCode to PostalCode. The GLN and FederalTaxID
		/// children that Export writes under BillTo are not read back.
		/// </summary>
		private void ReadBillTo( XmlNode billToNode, SboSalesInvoiceData salesInvoice, SboConnection conn )
		{
			XmlNode currentNode = billToNode.FirstChild;

			while ( currentNode != null )
			{
				switch ( currentNode.Name )
				{
					case "Street":
						salesInvoice.BillTo.Street = currentNode.InnerText;
						break;
					case "City":
						salesInvoice.BillTo.City = currentNode.InnerText;
						break;
					case "ZipCode":
						salesInvoice.BillTo.PostalCode = currentNode.InnerText;
						break;
					case "CountryCode":
						salesInvoice.BillTo.CountryCode = currentNode.InnerText;
						break;

				}

				currentNode = currentNode.NextSibling;
			}
		}

		/// <summary>
		/// Does the same as ReadBillTo, but for the shipping address; the element names and
		/// mappings match exactly.
		/// </summary>
		private void ReadShipTo( XmlNode shipToNode, SboSalesInvoiceData salesInvoice, SboConnection conn )
		{
			XmlNode currentNode = shipToNode.FirstChild;

			while ( currentNode != null )
			{
				switch ( currentNode.Name )
				{
					case "Street":
						salesInvoice.ShipTo.Street = currentNode.InnerText;
						break;
					case "City":
						salesInvoice.ShipTo.City = currentNode.InnerText;
						break;
					case "ZipCode":
						salesInvoice.ShipTo.PostalCode = currentNode.InnerText;
						break;
					case "CountryCode":
						salesInvoice.ShipTo.CountryCode = currentNode.InnerText;
						break;

				}

				currentNode = currentNode.NextSibling;
			}
		}

		/// <summary>
		/// Each DocumentLine child becomes its own line object. Other children of the list are
		/// skipped.
		/// </summary>
		private void ReadDocumentLineListInfo( XmlNode listNode, SboSalesInvoiceData salesInvoice, SboConnection conn )
		{
			XmlNode currentNode = listNode.FirstChild;
			while ( currentNode != null )
			{
				switch ( currentNode.Name )
				{
					case "DocumentLine":
						this.ReadDocumentLineInfo( currentNode, salesInvoice, conn );
						break;
				}
				currentNode = currentNode.NextSibling;
			}
		}

		/// <summary>
		/// Reads the TordeniaDocumentLine children nested in one document line and attaches each
		/// one to that line, not to the invoice.
		/// </summary>
		private void ReadTordeniaDocumentLineListInfo( XmlNode listNode, SboSalesInvoiceLineData salesInvoiceLine, SboConnection conn )
		{
			XmlNode currentNode = listNode.FirstChild;
			while ( currentNode != null )
			{
				switch ( currentNode.Name )
				{
					case "TordeniaDocumentLine":
						this.ReadTordeniaDocumentLineInfo( currentNode, salesInvoiceLine, conn );
						break;
				}
				currentNode = currentNode.NextSibling;
			}
		}

		/// <summary>
		/// Builds one sub-line per element. Empty Quantity, QualityStatusCode, SSCC,
		/// StorageLocationCode and ExpiryDate leave their default values, but BatchNumber and
		/// BatchNumber2 are always assigned, so an empty element stores an empty string.
		/// </summary>
		private void ReadTordeniaDocumentLineInfo( XmlNode lineNode, SboSalesInvoiceLineData salesInvoiceLine, SboConnection conn )
		{
			var tordeniaDocLine = new TordeniaDocumentLineData();
			
			XmlNode currentNode = lineNode.FirstChild;
			while ( currentNode != null )
			{
				switch ( currentNode.Name )
				{
					case "Quantity":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						// XmlConvert reads the XML number format regardless of the machine
						// culture, so "12.5" parses and "12,5" throws a FormatException.
						tordeniaDocLine.Quantity = XmlConvert.ToDouble( currentNode.InnerText );
						break;

					case "QualityStatusCode":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						tordeniaDocLine.QualityStatusCode = currentNode.InnerText;
						break;

					case "SSCC":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						tordeniaDocLine.SSCC = currentNode.InnerText;
						break;

					case "StorageLocationCode":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						tordeniaDocLine.StorageLocationCode = currentNode.InnerText;
						break;

					case "BatchNumber":
						tordeniaDocLine.BatchNumber = currentNode.InnerText;
						break;
						
					case "BatchNumber2":
						tordeniaDocLine.BatchNumber2 = currentNode.InnerText;
						break;	
						
					case "ExpiryDate":
						// This test has the same effect as the IsNullOrEmpty guards on the other
						// fields.
						if ( currentNode.InnerText != null && !currentNode.InnerText.Equals("") ) 
						{
							tordeniaDocLine.ExpiryDate = DateTime.ParseExact(currentNode.InnerText, Definitions.DATE_FORMAT, null);
						}
						break;

				}
				currentNode = currentNode.NextSibling;
			}

			// Duplicates are dropped only insofar as TordeniaDocumentLineData equality treats two
			// sub-lines as equal.
			if ( !salesInvoiceLine.Lines.Contains( tordeniaDocLine ) )
			{
				salesInvoiceLine.Lines.Add( tordeniaDocLine );
			}
		}

		/// <summary>
		/// Builds one invoice line from its child elements. Integer fields go through
		/// XmlConvert.ToInt32, so a non-integer such as "3.0" throws. Empty numeric elements are
		/// skipped and keep their defaults. ItemCode, ItemDescription, Uom and WarehouseCode are
		/// stored even when empty.
		/// </summary>
		private void ReadDocumentLineInfo( XmlNode lineNode, SboSalesInvoiceData salesInvoice, SboConnection conn )
		{
			var docLine = new SboSalesInvoiceLineData();
			XmlNode currentNode = lineNode.FirstChild;
			while ( currentNode != null )
			{
				switch ( currentNode.Name )
				{
					case "BaseType":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						docLine.BaseType = XmlConvert.ToInt32( currentNode.InnerText );
						break;
				
					case "BaseDocNum":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						docLine.BaseDocNum = XmlConvert.ToInt32( currentNode.InnerText );
						break;
						
					case "BaseLine":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						docLine.BaseLine = XmlConvert.ToInt32( currentNode.InnerText );
						break;
					
					case "LineNumber":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						docLine.LineNr = XmlConvert.ToInt32( currentNode.InnerText );
						break;
						
					case "ItemCode":
						docLine.ItemCode = currentNode.InnerText;
						break;
					
					case "ItemDescription":
						docLine.ItemDescr = currentNode.InnerText;
						break;
					
					case "Uom":
						docLine.Uom = currentNode.InnerText;
						break;
					
					case "Quantity":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						docLine.Quantity = XmlConvert.ToDouble( currentNode.InnerText );
						break;
					
					case "UnitPrice":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						// The XML UnitPrice is stored as the price after discount, and Export
						// writes that same property back out as UnitPrice.
						docLine.UnitPriceWithDiscount = XmlConvert.ToDouble( currentNode.InnerText );
						break;
					
					case "DiscountPercent":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						docLine.DiscPct = XmlConvert.ToDouble( currentNode.InnerText );
						break;
					
					case "LineTotal":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						docLine.LineTotal = XmlConvert.ToDouble( currentNode.InnerText );
						break;
					
					case "VATCode":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						docLine.VatCode = currentNode.InnerText;
						break;
					
					case "VATPercent":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						docLine.VatPct = XmlConvert.ToDouble( currentNode.InnerText );
						break;
					
					case "LineVAT":
						if( string.IsNullOrEmpty(currentNode.InnerText ) ) break;
						docLine.LineVat = XmlConvert.ToDouble( currentNode.InnerText );
						break;
					
					case "WarehouseCode":
						docLine.WarehouseCode = currentNode.InnerText;
						break;

					case "TordeniaDocumentLineList":
						// The sub-lines are attached before the duplicate test below, so that test
						// compares fully built lines, sub-lines included.
						this.ReadTordeniaDocumentLineListInfo( currentNode, docLine, conn );
						break;
				}
				currentNode = currentNode.NextSibling;
			}

			// This runs only after every child has been read, so two lines are compared with all
			// their fields set. Whether two lines count as duplicates depends on the equality of
			// the line type.
			if ( !salesInvoice.Lines.Contains( docLine ) )
			{
				salesInvoice.Lines.Add( docLine );
			}
		}

		/// <summary>
		/// Returns false only when the invoice-info query finds no row. In that case fileBytes
		/// stays null, but fileName has already been set. Query and lookup failures are not caught
		/// here.
		/// </summary>
		public bool Export( SboSalesInvoiceData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn )
		{
			fileBytes = null;
			fileName = null;

			// For DocNum 1234, the name is "OINV_1234_" followed by 16 digits of the current local
			// time down to hundredths of a second, then ".XML". Two exports of the same document
			// within one hundredth of a second would get the same name.
			fileName = string.Format("OINV_{0}_{1:yyyyMMddHHmmssff}.XML", data.DocNum, DateTime.Now);
			
			// These aliases are given to the query builders and then used to read the result
			// columns, so the two uses must stay in step.
			string shipToRegTaxIdPropName = "ShipToLicTradNum";
			string billToRegTaxIdPropName = "BillToLicTradNum";

			string compGLN = null;
			string compTaxId = null;
			string shipToGLN = null;
			string shipToTaxId = null;
			string billToGLN = null;
			string billToTaxId = null;
			
			string vatPropName = "VAT";
			string vatSumPropName = "VATSUM";
			string vatAmountPropName = "VATAMOUNT";
			
			// Keying by percentage makes VATList come out in ascending order and keeps only the
			// first row for each rate. For example, rows for 21, 9 and 9 give the entries 9 (its
			// first row) and 21.
			SortedDictionary<double, VatInfo> vatDictionary = new SortedDictionary<double, VatInfo>();

			// The same "13" literal is also written to the ObjectType element of the header.
			string call = SboCommandsVH.GetVAT(data.DocEntry, "13", vatPropName, vatSumPropName, vatAmountPropName, conn.DbCultureInfo);
			using( ISboRecordset rs = SboRecordsetHelper.RunQuery( s_log, call, conn ) )
			{
				// Every VAT row is read until EoF. MoveNext is at the end of the loop body, so a
				// row is never skipped, including a duplicate rate.
				while ( !rs.EoF )
				{
					double vatPercentage   = rs.GetTypedValue<double>(vatPropName);
					double vatPercentageSum= rs.GetTypedValue<double>(vatSumPropName);
					double vatAmount       = rs.GetTypedValue<double>(vatAmountPropName);

					VatInfo vatInfo = new VatInfo();
					vatInfo.Amount = vatAmount;
					vatInfo.Percentage = vatPercentage;
					vatInfo.Sum = vatPercentageSum;

					if ( !vatDictionary.ContainsKey( vatPercentage ) )
					{
						vatDictionary.Add(vatPercentage, vatInfo );
					}
					rs.MoveNext();
				}
			}

			
			call = SboCommandsVH.GetSalesInvoiceInfo( data.DocEntry, shipToRegTaxIdPropName, billToRegTaxIdPropName, conn.DbCultureInfo );
			using( ISboRecordset rs = SboRecordsetHelper.RunQuery( s_log, call, conn ) )
			{
				// This check comes before any XML is built, so a false result leaves no partial
				// document behind.
				if ( rs.EoF )
				{
					return false;
				}
				
				// Only the first row is read. GlblLocNum and LicTradNum go to the header, and the
				// S- and B-suffixed columns go to ShipTo and BillTo.
				compGLN = rs.GetTypedValue<string>("GlblLocNum" );
				compTaxId = rs.GetTypedValue<string>("LicTradNum" );

				shipToGLN = rs.GetTypedValue<string>("GlbLocNumS");
				shipToTaxId = rs.GetTypedValue<string>(shipToRegTaxIdPropName);
				
				billToGLN = rs.GetTypedValue<string>("GlbLocNumB");
				billToTaxId = rs.GetTypedValue<string>(billToRegTaxIdPropName);
			}

			// Builds the distinct item codes so that item info is fetched in one call. Every
			// line's ItemCode must then be present in the returned dictionary, or the indexer
			// below throws KeyNotFoundException.
			var providerItems = new TordeniaItemAllConnectionsProvider( conn );

			var itemCodes = new System.Collections.ObjectModel.Collection<string>();
			foreach ( var docLine in data.Lines )
			{
				if ( !itemCodes.Contains( docLine.ItemCode ) )
				{
					itemCodes.Add( docLine.ItemCode );
				}
			}
			Dictionary<string, TordeniaItemInfo> codebarsStruct = providerItems.GetCachedItemInfoInDictionary(itemCodes);
			
			XmlDocument xmlDoc = new XmlDocument();
			XmlDeclaration xmldecl;
			// The declaration names UTF-8, which matches the encoding given to the writer at the
			// end.
			xmldecl = xmlDoc.CreateXmlDeclaration("1.0","UTF-8",null);
			xmlDoc.AppendChild(xmldecl);

			XmlElement docNode = xmlDoc.CreateElement("Document");
			xmlDoc.AppendChild(docNode);
			XmlElement docheader = xmlDoc.CreateElement("DocumentHeader");
			docNode.AppendChild(docheader);
			// One variable is reused for each simple header element. Each element is appended
			// before its text node is added, and the header children keep this order in the
			// output.
			XmlElement cidNode;
			
			// 13 - objType for SII
			cidNode= xmlDoc.CreateElement("ObjectType");
			docheader.AppendChild(cidNode);
			cidNode.AppendChild(xmlDoc.CreateTextNode( "13" ));
			
			cidNode = xmlDoc.CreateElement("DocumentNumber"); 
			docheader.AppendChild(cidNode); 
			cidNode.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.DocNum))); 

			cidNode = xmlDoc.CreateElement("DocumentDate"); 
			docheader.AppendChild(cidNode); 
			cidNode.AppendChild(xmlDoc.CreateTextNode(data.DocDate.ToString( Definitions.DATE_FORMAT )));

			cidNode = xmlDoc.CreateElement("DocumentDueDate");
			docheader.AppendChild(cidNode);
			cidNode.AppendChild(xmlDoc.CreateTextNode(data.DocDueDate.ToString( Definitions.DATE_FORMAT )));

			cidNode = xmlDoc.CreateElement("NumAtCard");
			docheader.AppendChild(cidNode);
			cidNode.AppendChild(xmlDoc.CreateTextNode(data.NumAtCard));
			
			cidNode = xmlDoc.CreateElement("CardCode");
			docheader.AppendChild(cidNode);
			cidNode.AppendChild(xmlDoc.CreateTextNode(data.CardCode));
			
			cidNode = xmlDoc.CreateElement("CardName");
			docheader.AppendChild(cidNode);
			cidNode.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.CardName)));

			XmlElement billTo = xmlDoc.CreateElement("BillTo");
			docheader.AppendChild(billTo);

			XmlElement billToChildNode = xmlDoc.CreateElement("Street");
			billTo.AppendChild(billToChildNode);
			billToChildNode.AppendChild(xmlDoc.CreateTextNode(data.BillTo.Street));

			billToChildNode = xmlDoc.CreateElement("City");
			billTo.AppendChild(billToChildNode);
			billToChildNode.AppendChild(xmlDoc.CreateTextNode(data.BillTo.City));

			billToChildNode = xmlDoc.CreateElement("ZipCode");
			billTo.AppendChild(billToChildNode);
			billToChildNode.AppendChild(xmlDoc.CreateTextNode(data.BillTo.PostalCode));
			
			billToChildNode = xmlDoc.CreateElement("CountryCode");
			billTo.AppendChild(billToChildNode); 
			billToChildNode.AppendChild(xmlDoc.CreateTextNode( data.BillTo.CountryCode ));

			billToChildNode = xmlDoc.CreateElement("GLN");
			billTo.AppendChild(billToChildNode); 
			billToChildNode.AppendChild(xmlDoc.CreateTextNode( billToGLN ));
			
			billToChildNode = xmlDoc.CreateElement("FederalTaxID");
			billTo.AppendChild(billToChildNode); 
			billToChildNode.AppendChild(xmlDoc.CreateTextNode( billToTaxId ));

			XmlElement shipTo = xmlDoc.CreateElement("ShipTo");
			docheader.AppendChild(shipTo);
			
			XmlElement shipToChildNode = xmlDoc.CreateElement("Street");
			shipTo.AppendChild(shipToChildNode);
			shipToChildNode.AppendChild(xmlDoc.CreateTextNode(data.ShipTo.Street));

			shipToChildNode = xmlDoc.CreateElement("City");
			shipTo.AppendChild(shipToChildNode);
			shipToChildNode.AppendChild(xmlDoc.CreateTextNode(data.ShipTo.City));

			shipToChildNode = xmlDoc.CreateElement("ZipCode");
			shipTo.AppendChild(shipToChildNode);
			shipToChildNode.AppendChild(xmlDoc.CreateTextNode(data.ShipTo.PostalCode));
			
			shipToChildNode = xmlDoc.CreateElement("CountryCode");
			shipTo.AppendChild(shipToChildNode); 
			shipToChildNode.AppendChild(xmlDoc.CreateTextNode( data.ShipTo.CountryCode ));

			shipToChildNode = xmlDoc.CreateElement("GLN");
			shipTo.AppendChild(shipToChildNode); 
			shipToChildNode.AppendChild(xmlDoc.CreateTextNode( shipToGLN ));
			
			shipToChildNode = xmlDoc.CreateElement("FederalTaxID");
			shipTo.AppendChild(shipToChildNode); 
			shipToChildNode.AppendChild(xmlDoc.CreateTextNode( shipToTaxId ));

			cidNode = xmlDoc.CreateElement("DocumentCurrency");
			docheader.AppendChild(cidNode);
			// Amounts use the invariant culture, so the decimal separator is always a point
			// whatever the machine culture. This is the same form that XmlConvert expects on
			// import.
			cidNode.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.DocCur, System.Globalization.CultureInfo.InvariantCulture)));

			cidNode = xmlDoc.CreateElement("TotalNetto");
			docheader.AppendChild(cidNode);
			// Net is derived, not read. For example, DocTotal 115, DiscSum 5 and VatSum 10 give a
			// TotalNetto of 100.
			cidNode.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.DocTotal - data.DiscSum - data.VatSum, System.Globalization.CultureInfo.InvariantCulture)));
			
			cidNode = xmlDoc.CreateElement("TotalDiscount");
			docheader.AppendChild(cidNode);
			cidNode.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.DiscSum, System.Globalization.CultureInfo.InvariantCulture)));

			cidNode = xmlDoc.CreateElement("TotalVAT");
			docheader.AppendChild(cidNode);
			cidNode.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.VatSum, System.Globalization.CultureInfo.InvariantCulture)));
			
			cidNode = xmlDoc.CreateElement("TotalBruto");
			docheader.AppendChild(cidNode);
			cidNode.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(data.DocTotal, System.Globalization.CultureInfo.InvariantCulture)));

			XmlElement vatList = xmlDoc.CreateElement("VATList"); 
			docheader.AppendChild(vatList);

			// Keys of a SortedDictionary are enumerated in ascending order, which fixes the order
			// of the VAT entries. With no VAT rows, an empty VATList is still written.
			foreach(double percentage in vatDictionary.Keys)
			{
				XmlElement vatNode = xmlDoc.CreateElement("VAT"); 
				vatList.AppendChild(vatNode);
				
				XmlElement vatChildNode = xmlDoc.CreateElement("VATPercent"); 
				vatNode.AppendChild(vatChildNode);
				vatChildNode.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(percentage, System.Globalization.CultureInfo.InvariantCulture)));
				
				vatChildNode = xmlDoc.CreateElement("VATSum"); 
				vatNode.AppendChild(vatChildNode);
				vatChildNode.AppendChild(xmlDoc.CreateTextNode(Convert.ToString( vatDictionary[percentage].Sum, System.Globalization.CultureInfo.InvariantCulture)));
				
				vatChildNode = xmlDoc.CreateElement("VATAmount"); 
				vatNode.AppendChild(vatChildNode);
				vatChildNode.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(vatDictionary[percentage].Amount, System.Globalization.CultureInfo.InvariantCulture)));
			}

			cidNode = xmlDoc.CreateElement("Comments");
			docheader.AppendChild(cidNode);
			cidNode.AppendChild(xmlDoc.CreateTextNode(data.Comments));
			
			cidNode = xmlDoc.CreateElement("GLN");
			docheader.AppendChild(cidNode);
			cidNode.AppendChild(xmlDoc.CreateTextNode(compGLN));
			
			cidNode = xmlDoc.CreateElement("FederalTaxID");
			docheader.AppendChild(cidNode);
			cidNode.AppendChild(xmlDoc.CreateTextNode(compTaxId));
			
			XmlElement docLineList = xmlDoc.CreateElement("DocumentLineList"); 
			docNode.AppendChild(docLineList);

			foreach( var docLine in data.Lines )
			{
				XmlElement docLineNode = xmlDoc.CreateElement("DocumentLine");
				docLineList.AppendChild(docLineNode);
				
				// Integer fields such as BaseType are written with plain ToString. A line read
				// from XML with an empty base field therefore exports the type's default value
				// instead of an empty element.
				XmlElement docLineChildNode = xmlDoc.CreateElement("BaseType"); // copy base type OINV->SII in t.p.
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode(docLine.BaseType.ToString()));
				
				docLineChildNode = xmlDoc.CreateElement("BaseDocNum"); // copy base doc num from OINV->SII in t.p.
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode(docLine.BaseDocNum.ToString())); 

				docLineChildNode = xmlDoc.CreateElement("BaseLine"); // copy OINV->SII in t.p.
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode(docLine.BaseLine.ToString()));

				docLineChildNode = xmlDoc.CreateElement("LineNumber");
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode(docLine.LineNr.ToString())); 
				
				docLineChildNode = xmlDoc.CreateElement("ItemCode"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( docLine.ItemCode ));

				// The barcode comes from the packaging type whose code equals the line's Uom. For
				// example, Uom "BOX" with barcodes A and B gives A. The search stops at the first
				// match even if that match has no barcodes.
				var codebars = codebarsStruct[docLine.ItemCode];
				string codebar = null;
				// When the item has no packaging list, the search is skipped and the item-level
				// CodeBars is used.
				if( codebars.ListOfPackagingTypes != null )
				{
					foreach( var skupPackType in codebars.ListOfPackagingTypes )
					{
						if( skupPackType.PackagingTypeCode == docLine.Uom )
						{
							if( skupPackType.Barcodes != null && skupPackType.Barcodes.Count > 0 )
								codebar = skupPackType.Barcodes[0];
							break;
						}
					}
				}
				// This fallback also covers a Uom with no matching packaging type and a match that
				// yields an empty barcode.
				if ( string.IsNullOrEmpty( codebar ) )
				{
					codebar = codebars.CodeBars;
				}

				docLineChildNode = xmlDoc.CreateElement("CodeBars"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( codebar ));
				
				docLineChildNode = xmlDoc.CreateElement("ItemDescription"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( docLine.ItemDescr ));
				
				docLineChildNode = xmlDoc.CreateElement("Uom"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( docLine.Uom ));
				
				docLineChildNode = xmlDoc.CreateElement("Quantity"); 
				docLineNode.AppendChild(docLineChildNode);
				// Quantity is written with the invariant culture, like the amounts below.
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode(Convert.ToString(docLine.Quantity, System.Globalization.CultureInfo.InvariantCulture)));
				
				docLineChildNode = xmlDoc.CreateElement("UnitPrice"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( Convert.ToString( docLine.UnitPriceWithDiscount, System.Globalization.CultureInfo.InvariantCulture) ));
				
				// PriceBefDi is written from PriceBeforeDiscount, which the import readers never
				// set.
				docLineChildNode = xmlDoc.CreateElement("PriceBefDi"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( Convert.ToString( docLine.PriceBeforeDiscount, System.Globalization.CultureInfo.InvariantCulture) ));

				docLineChildNode = xmlDoc.CreateElement("DiscountPercent"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( Convert.ToString( docLine.DiscPct, System.Globalization.CultureInfo.InvariantCulture) ));
				
				docLineChildNode = xmlDoc.CreateElement("LineTotal"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( Convert.ToString( docLine.LineTotal, System.Globalization.CultureInfo.InvariantCulture) ));
				
				docLineChildNode = xmlDoc.CreateElement("VATCode"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( Convert.ToString( docLine.VatCode, System.Globalization.CultureInfo.InvariantCulture) ));

				docLineChildNode = xmlDoc.CreateElement("VATPercent"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( Convert.ToString( docLine.VatPct, System.Globalization.CultureInfo.InvariantCulture ) ));
				
				docLineChildNode = xmlDoc.CreateElement("LineVAT"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( Convert.ToString( docLine.LineVat, System.Globalization.CultureInfo.InvariantCulture ) ));
			
				docLineChildNode = xmlDoc.CreateElement("WarehouseCode"); 
				docLineNode.AppendChild(docLineChildNode);
				docLineChildNode.AppendChild(xmlDoc.CreateTextNode( Convert.ToString( docLine.WarehouseCode, System.Globalization.CultureInfo.InvariantCulture ) ));
			}

			// The writer buffers its output, so Flush must run before ToArray. Without it, the
			// tail of the document could be missing from fileBytes.
			var stream = new MemoryStream(16384);
			var writer = new XmlTextWriter( stream, System.Text.Encoding.UTF8);

			xmlDoc.Save( writer );
			writer.Flush();

			// ToArray copies the whole stream content, whatever the stream position is, into a new
			// array that is returned to the caller.
			fileBytes = stream.ToArray();

			return true;
		}

		/// <summary>
		/// Holds one VAT query row: Percentage from the VAT column, Sum from VATSUM and Amount from
		/// VATAMOUNT. They are written as VATPercent, VATSum and VATAmount.
		/// </summary>
		public class VatInfo
		{
			public double Percentage { get; set; }
			public double Sum { get; set; }
			public double Amount { get; set; }
		}
	}
}
