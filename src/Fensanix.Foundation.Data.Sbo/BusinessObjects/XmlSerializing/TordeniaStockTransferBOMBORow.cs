/*
 * Carries one row of string, long and double properties and converts it to and from XML strings
 * and files, using a serializer that is cached in a static field. Each numeric property has a
 * private flag, which its setter raises, and a ShouldSerialize method. A numeric element is
 * written when the property was assigned or holds a non-zero value. XmlSerializer fills properties
 * through their setters, so elements read from the input raise their flags again and explicit
 * zeros survive a round trip. UserFields holds extra name/value pairs outside the XML. Save and
 * load go through Serialize and Deserialize.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
	public class TordeniaStockTransferBOMBORow
	{
		#region Properties and fields
		/// <summary>
		/// Assigning any value, 0 included, raises _shouldSerializeSeries. After that,
		/// ShouldSerializeSeries returns true and the element is written even when the value equals
		/// the default.
		/// </summary>
		public long Series
		{
			get
			{
				return m_series;
			}
			set
			{
				m_series = value;
				_shouldSerializeSeries = true;
			}
		}
		
		/// <summary>
		/// Like every string property here, it has no flag: a null value is left out of the XML and
		/// an empty string is written as an empty element.
		/// </summary>
		public string Printed
		{
			get
			{
				return m_printed;
			}
			set
			{
				m_printed = value;
			}
		}
		
		public string DocDate
		{
			get
			{
				return m_docDate;
			}
			set
			{
				m_docDate = value;
			}
		}
		
		public string DueDate
		{
			get
			{
				return m_dueDate;
			}
			set
			{
				m_dueDate = value;
			}
		}
		
		public string CardCode
		{
			get
			{
				return m_cardCode;
			}
			set
			{
				m_cardCode = value;
			}
		}
		
		public string CardName
		{
			get
			{
				return m_cardName;
			}
			set
			{
				m_cardName = value;
			}
		}
		
		public string Address
		{
			get
			{
				return m_address;
			}
			set
			{
				m_address = value;
			}
		}
		
		public string Reference1
		{
			get
			{
				return m_reference1;
			}
			set
			{
				m_reference1 = value;
			}
		}
		
		public string Reference2
		{
			get
			{
				return m_reference2;
			}
			set
			{
				m_reference2 = value;
			}
		}
		
		public string Comments
		{
			get
			{
				return m_comments;
			}
			set
			{
				m_comments = value;
			}
		}
		
		public string JournalMemo
		{
			get
			{
				return m_journalMemo;
			}
			set
			{
				m_journalMemo = value;
			}
		}
		
		/// <summary>
		/// Follows the same pattern as Series. A new row serializes without a PriceList element,
		/// but after PriceList = 0 the output contains PriceList with the value 0.
		/// </summary>
		public long PriceList
		{
			get
			{
				return m_priceList;
			}
			set
			{
				m_priceList = value;
				_shouldSerializePriceList = true;
			}
		}
		
		public long SalesPersonCode
		{
			get
			{
				return m_salesPersonCode;
			}
			set
			{
				m_salesPersonCode = value;
				_shouldSerializeSalesPersonCode = true;
			}
		}
		
		public string FromWarehouse
		{
			get
			{
				return m_fromWarehouse;
			}
			set
			{
				m_fromWarehouse = value;
			}
		}
		
		public string ToWarehouse
		{
			get
			{
				return m_toWarehouse;
			}
			set
			{
				m_toWarehouse = value;
			}
		}
		
		public string TaxDate
		{
			get
			{
				return m_taxDate;
			}
			set
			{
				m_taxDate = value;
			}
		}
		
		public long ContactPerson
		{
			get
			{
				return m_contactPerson;
			}
			set
			{
				m_contactPerson = value;
				// No member clears this flag, so once ContactPerson has been assigned its element
				// stays in the output for the life of the object, even if it is set back to 0.
				_shouldSerializeContactPerson = true;
			}
		}
		
		public string FolioPrefixString
		{
			get
			{
				return m_folioPrefixString;
			}
			set
			{
				m_folioPrefixString = value;
			}
		}
		
		public long FolioNumber
		{
			get
			{
				return m_folioNumber;
			}
			set
			{
				m_folioNumber = value;
				_shouldSerializeFolioNumber = true;
			}
		}
		
		public string DocObjectCode
		{
			get
			{
				return m_docObjectCode;
			}
			set
			{
				m_docObjectCode = value;
			}
		}
		
		public string AuthorizationCode
		{
			get
			{
				return m_authorizationCode;
			}
			set
			{
				m_authorizationCode = value;
			}
		}
		
		public string StartDeliveryDate
		{
			get
			{
				return m_startDeliveryDate;
			}
			set
			{
				m_startDeliveryDate = value;
			}
		}
		
		/// <summary>
		/// The setter accepts any long, negative values included, and raises the flag without
		/// checking a range.
		/// </summary>
		public long StartDeliveryTime
		{
			get
			{
				return m_startDeliveryTime;
			}
			set
			{
				m_startDeliveryTime = value;
				_shouldSerializeStartDeliveryTime = true;
			}
		}
		
		public string EndDeliveryDate
		{
			get
			{
				return m_endDeliveryDate;
			}
			set
			{
				m_endDeliveryDate = value;
			}
		}
		
		public long EndDeliveryTime
		{
			get
			{
				return m_endDeliveryTime;
			}
			set
			{
				m_endDeliveryTime = value;
				_shouldSerializeEndDeliveryTime = true;
			}
		}
		
		public string VehiclePlate
		{
			get
			{
				return m_vehiclePlate;
			}
			set
			{
				m_vehiclePlate = value;
			}
		}
		
		public string ATDocumentType
		{
			get
			{
				return m_aTDocumentType;
			}
			set
			{
				m_aTDocumentType = value;
			}
		}
		
		public long EDocExportFormat
		{
			get
			{
				return m_eDocExportFormat;
			}
			set
			{
				m_eDocExportFormat = value;
				_shouldSerializeEDocExportFormat = true;
			}
		}
		
		public string ElecCommStatus
		{
			get
			{
				return m_elecCommStatus;
			}
			set
			{
				m_elecCommStatus = value;
			}
		}
		
		public string PointOfIssueCode
		{
			get
			{
				return m_pointOfIssueCode;
			}
			set
			{
				m_pointOfIssueCode = value;
			}
		}
		
		public string Letter
		{
			get
			{
				return m_letter;
			}
			set
			{
				m_letter = value;
			}
		}
		
		public long FolioNumberFrom
		{
			get
			{
				return m_folioNumberFrom;
			}
			set
			{
				m_folioNumberFrom = value;
				_shouldSerializeFolioNumberFrom = true;
			}
		}
		
		public long FolioNumberTo
		{
			get
			{
				return m_folioNumberTo;
			}
			set
			{
				m_folioNumberTo = value;
				_shouldSerializeFolioNumberTo = true;
			}
		}
		
		public long AttachmentEntry
		{
			get
			{
				return m_attachmentEntry;
			}
			set
			{
				m_attachmentEntry = value;
				_shouldSerializeAttachmentEntry = true;
			}
		}
		
		public string ShipToCode
		{
			get
			{
				return m_shipToCode;
			}
			set
			{
				m_shipToCode = value;
			}
		}
		
		public string SAPPassport
		{
			get
			{
				return m_sAPPassport;
			}
			set
			{
				m_sAPPassport = value;
			}
		}
		
		public long U_TORDENIA_PRDR
		{
			get
			{
				return m_u_TORDENIA_PRDR;
			}
			set
			{
				m_u_TORDENIA_PRDR = value;
				_shouldSerializeU_TORDENIA_PRDR = true;
			}
		}
		
		/// <summary>
		/// The only double among the flagged properties. Its ShouldSerialize compares against 0.0,
		/// so an unassigned value is left out, while any assignment, 0.0 included, makes the
		/// element appear.
		/// </summary>
		public double U_TORDENIA_PRQY
		{
			get
			{
				return m_u_TORDENIA_PRQY;
			}
			set
			{
				m_u_TORDENIA_PRQY = value;
				_shouldSerializeU_TORDENIA_PRQY = true;
			}
		}
		
		public string U_TORDENIA_EX3P
		{
			get
			{
				return m_u_TORDENIA_EX3P;
			}
			set
			{
				m_u_TORDENIA_EX3P = value;
			}
		}
		
		public string U_TORDENIA_DRNA
		{
			get
			{
				return m_u_TORDENIA_DRNA;
			}
			set
			{
				m_u_TORDENIA_DRNA = value;
			}
		}
		
		public string U_TORDENIA_LIPL
		{
			get
			{
				return m_u_TORDENIA_LIPL;
			}
			set
			{
				m_u_TORDENIA_LIPL = value;
			}
		}
		
		public string U_TORDENIA_TRNR
		{
			get
			{
				return m_u_TORDENIA_TRNR;
			}
			set
			{
				m_u_TORDENIA_TRNR = value;
			}
		}
		
		public string U_TORDENIA_CMRN
		{
			get
			{
				return m_u_TORDENIA_CMRN;
			}
			set
			{
				m_u_TORDENIA_CMRN = value;
			}
		}
		
		public string U_TORDENIA_INFC
		{
			get
			{
				return m_u_TORDENIA_INFC;
			}
			set
			{
				m_u_TORDENIA_INFC = value;
			}
		}
		
		public string U_TORDENIA_REDA
		{
			get
			{
				return m_u_TORDENIA_REDA;
			}
			set
			{
				m_u_TORDENIA_REDA = value;
			}
		}
		
		public long U_TORDENIA_PSSD
		{
			get
			{
				return m_u_TORDENIA_PSSD;
			}
			set
			{
				m_u_TORDENIA_PSSD = value;
				_shouldSerializeU_TORDENIA_PSSD = true;
			}
		}
		
		public string U_TORDENIA_ISMP
		{
			get
			{
				return m_u_TORDENIA_ISMP;
			}
			set
			{
				m_u_TORDENIA_ISMP = value;
			}
		}
		
		public string U_TORDENIA_PLTY
		{
			get
			{
				return m_u_TORDENIA_PLTY;
			}
			set
			{
				m_u_TORDENIA_PLTY = value;
			}
		}
		
		public long U_TORDENIA_DDTH
		{
			get
			{
				return m_u_TORDENIA_DDTH;
			}
			set
			{
				m_u_TORDENIA_DDTH = value;
				_shouldSerializeU_TORDENIA_DDTH = true;
			}
		}
		
		public long U_TORDENIA_DDTM
		{
			get
			{
				return m_u_TORDENIA_DDTM;
			}
			set
			{
				m_u_TORDENIA_DDTM = value;
				_shouldSerializeU_TORDENIA_DDTM = true;
			}
		}
		
		public string U_TORDENIA_DDTA
		{
			get
			{
				return m_u_TORDENIA_DDTA;
			}
			set
			{
				m_u_TORDENIA_DDTA = value;
			}
		}
		
		public string U_TORDENIA_3PLP
		{
			get
			{
				return m_u_TORDENIA_3PLP;
			}
			set
			{
				m_u_TORDENIA_3PLP = value;
			}
		}
		
		public string U_N_APPEL
		{
			get
			{
				return m_u_N_APPEL;
			}
			set
			{
				m_u_N_APPEL = value;
			}
		}
		
		public string U_TORDENIA_SOLMEREX_APLC
		{
			get
			{
				return m_u_TORDENIA_SOLMEREX_APLC;
			}
			set
			{
				m_u_TORDENIA_SOLMEREX_APLC = value;
			}
		}
		
		public string U_MRELIQUAT
		{
			get
			{
				return m_u_MRELIQUAT;
			}
			set
			{
				m_u_MRELIQUAT = value;
			}
		}
		
		public string U_TORDENIA_DR_SAL_ORDR
		{
			get
			{
				return m_u_TORDENIA_DR_SAL_ORDR;
			}
			set
			{
				m_u_TORDENIA_DR_SAL_ORDR = value;
			}
		}
		
		public string U_TORDENIA_DR_IMSC
		{
			get
			{
				return m_u_TORDENIA_DR_IMSC;
			}
			set
			{
				m_u_TORDENIA_DR_IMSC = value;
			}
		}
		
		public string U_TORDENIA_DR_IMSN
		{
			get
			{
				return m_u_TORDENIA_DR_IMSN;
			}
			set
			{
				m_u_TORDENIA_DR_IMSN = value;
			}
		}
		
		public string U_TORDENIA_DR_OPEN_HOURS
		{
			get
			{
				return m_u_TORDENIA_DR_OPEN_HOURS;
			}
			set
			{
				m_u_TORDENIA_DR_OPEN_HOURS = value;
			}
		}
		
		public string U_TORDENIA_DR_INV_REMARKS
		{
			get
			{
				return m_u_TORDENIA_DR_INV_REMARKS;
			}
			set
			{
				m_u_TORDENIA_DR_INV_REMARKS = value;
			}
		}
		
		public string U_TORDENIA_DR_INV_PAYTERM
		{
			get
			{
				return m_u_TORDENIA_DR_INV_PAYTERM;
			}
			set
			{
				m_u_TORDENIA_DR_INV_PAYTERM = value;
			}
		}
		
		public string U_TORDENIA_DR_NAM2
		{
			get
			{
				return m_u_TORDENIA_DR_NAM2;
			}
			set
			{
				m_u_TORDENIA_DR_NAM2 = value;
			}
		}
		
		public string U_TORDENIA_DR_ADR2
		{
			get
			{
				return m_u_TORDENIA_DR_ADR2;
			}
			set
			{
				m_u_TORDENIA_DR_ADR2 = value;
			}
		}
		
		public string U_TORDENIA_DR_EREM
		{
			get
			{
				return m_u_TORDENIA_DR_EREM;
			}
			set
			{
				m_u_TORDENIA_DR_EREM = value;
			}
		}
		
		public string U_CUSTOMER_PO
		{
			get
			{
				return m_u_CUSTOMER_PO;
			}
			set
			{
				m_u_CUSTOMER_PO = value;
			}
		}
		
		public string U_TORDENIA_DR_INV_REQUIR
		{
			get
			{
				return m_u_TORDENIA_DR_INV_REQUIR;
			}
			set
			{
				m_u_TORDENIA_DR_INV_REQUIR = value;
			}
		}
		
		public long U_TORDENIA_DR_COLLI
		{
			get
			{
				return m_u_TORDENIA_DR_COLLI;
			}
			set
			{
				m_u_TORDENIA_DR_COLLI = value;
				// Raising the flag here is the only way ShouldSerializeU_TORDENIA_DR_COLLI returns
				// true for a value of 0.
				_shouldSerializeU_TORDENIA_DR_COLLI = true;
			}
		}
		
		public string U_TORDENIA_DR_LOGCAR
		{
			get
			{
				return m_u_TORDENIA_DR_LOGCAR;
			}
			set
			{
				m_u_TORDENIA_DR_LOGCAR = value;
			}
		}
		
		public string U_TORDENIA_DR_SELE
		{
			get
			{
				return m_u_TORDENIA_DR_SELE;
			}
			set
			{
				m_u_TORDENIA_DR_SELE = value;
			}
		}
		
		public string U_TORDENIA_MOV_TXT01
		{
			get
			{
				return m_u_TORDENIA_MOV_TXT01;
			}
			set
			{
				m_u_TORDENIA_MOV_TXT01 = value;
			}
		}
		
		public string U_TORDENIA_MOV_TXT02
		{
			get
			{
				return m_u_TORDENIA_MOV_TXT02;
			}
			set
			{
				m_u_TORDENIA_MOV_TXT02 = value;
			}
		}
		
		public string U_TORDENIA_MOV_TXT03
		{
			get
			{
				return m_u_TORDENIA_MOV_TXT03;
			}
			set
			{
				m_u_TORDENIA_MOV_TXT03 = value;
			}
		}
		
		public string U_TORDENIA_MOV_TXT04
		{
			get
			{
				return m_u_TORDENIA_MOV_TXT04;
			}
			set
			{
				m_u_TORDENIA_MOV_TXT04 = value;
			}
		}
		
		public string U_TORDENIA_MOV_TXT05
		{
			get
			{
				return m_u_TORDENIA_MOV_TXT05;
			}
			set
			{
				m_u_TORDENIA_MOV_TXT05 = value;
			}
		}
		
		public string U_TORDENIA_MOV_TXT06
		{
			get
			{
				return m_u_TORDENIA_MOV_TXT06;
			}
			set
			{
				m_u_TORDENIA_MOV_TXT06 = value;
			}
		}
		
		public string U_TORDENIA_MOV_TXT07
		{
			get
			{
				return m_u_TORDENIA_MOV_TXT07;
			}
			set
			{
				m_u_TORDENIA_MOV_TXT07 = value;
			}
		}
		
		public string U_TORDENIA_MOV_TXT08
		{
			get
			{
				return m_u_TORDENIA_MOV_TXT08;
			}
			set
			{
				m_u_TORDENIA_MOV_TXT08 = value;
			}
		}
		
		public string U_TORDENIA_MOV_TXT09
		{
			get
			{
				return m_u_TORDENIA_MOV_TXT09;
			}
			set
			{
				m_u_TORDENIA_MOV_TXT09 = value;
			}
		}
		
		public string U_TORDENIA_MOV_TXT10
		{
			get
			{
				return m_u_TORDENIA_MOV_TXT10;
			}
			set
			{
				m_u_TORDENIA_MOV_TXT10 = value;
			}
		}
		
		public string U_TORDENIA_MOV_TRAC
		{
			get
			{
				return m_u_TORDENIA_MOV_TRAC;
			}
			set
			{
				m_u_TORDENIA_MOV_TRAC = value;
			}
		}
		
		public string U_TORDENIA_PL_ORTY
		{
			get
			{
				return m_u_TORDENIA_PL_ORTY;
			}
			set
			{
				m_u_TORDENIA_PL_ORTY = value;
			}
		}
		
		public string U_TORDENIA_PL_PITL
		{
			get
			{
				return m_u_TORDENIA_PL_PITL;
			}
			set
			{
				m_u_TORDENIA_PL_PITL = value;
			}
		}
		
		public string U_TORDENIA_PL_EPME
		{
			get
			{
				return m_u_TORDENIA_PL_EPME;
			}
			set
			{
				m_u_TORDENIA_PL_EPME = value;
			}
		}
		
		/// <summary>
		/// Each numeric property has one flag. It starts false and only the matching setter raises
		/// it. As private fields, the flags are not seen by XmlSerializer and never appear in the
		/// XML themselves.
		/// </summary>
		private bool _shouldSerializeU_TORDENIA_DR_COLLI;
		
		private bool _shouldSerializeU_TORDENIA_DDTM;
		
		private bool _shouldSerializeU_TORDENIA_DDTH;
		
		private bool _shouldSerializeU_TORDENIA_PSSD;
		
		private bool _shouldSerializeU_TORDENIA_PRQY;
		
		private bool _shouldSerializeU_TORDENIA_PRDR;
		
		private bool _shouldSerializeAttachmentEntry;
		
		private bool _shouldSerializeFolioNumberTo;
		
		private bool _shouldSerializeFolioNumberFrom;
		
		private bool _shouldSerializeEDocExportFormat;
		
		private bool _shouldSerializeEndDeliveryTime;
		
		private bool _shouldSerializeStartDeliveryTime;
		
		private bool _shouldSerializeFolioNumber;
		
		private bool _shouldSerializeContactPerson;
		
		private bool _shouldSerializeSalesPersonCode;
		
		private bool _shouldSerializePriceList;
		
		private bool _shouldSerializeSeries;
		
		/// <summary>
		/// Backing fields for the public properties. XmlSerializer reads and writes the properties,
		/// not these fields, so code in this class that assigns a numeric field directly leaves its
		/// flag unchanged.
		/// </summary>
		private long m_series;
		
		private string m_printed;
		
		private string m_docDate;
		
		private string m_dueDate;
		
		private string m_cardCode;
		
		private string m_cardName;
		
		private string m_address;
		
		private string m_reference1;
		
		private string m_reference2;
		
		private string m_comments;
		
		private string m_journalMemo;
		
		private long m_priceList;
		
		private long m_salesPersonCode;
		
		private string m_fromWarehouse;
		
		private string m_toWarehouse;
		
		private string m_taxDate;
		
		private long m_contactPerson;
		
		private string m_folioPrefixString;
		
		private long m_folioNumber;
		
		private string m_docObjectCode;
		
		private string m_authorizationCode;
		
		private string m_startDeliveryDate;
		
		private long m_startDeliveryTime;
		
		private string m_endDeliveryDate;
		
		private long m_endDeliveryTime;
		
		private string m_vehiclePlate;
		
		private string m_aTDocumentType;
		
		private long m_eDocExportFormat;
		
		private string m_elecCommStatus;
		
		private string m_pointOfIssueCode;
		
		private string m_letter;
		
		private long m_folioNumberFrom;
		
		private long m_folioNumberTo;
		
		private long m_attachmentEntry;
		
		private string m_shipToCode;
		
		private string m_sAPPassport;
		
		private long m_u_TORDENIA_PRDR;
		
		private double m_u_TORDENIA_PRQY;
		
		private string m_u_TORDENIA_EX3P;
		
		private string m_u_TORDENIA_DRNA;
		
		private string m_u_TORDENIA_LIPL;
		
		private string m_u_TORDENIA_TRNR;
		
		private string m_u_TORDENIA_CMRN;
		
		private string m_u_TORDENIA_INFC;
		
		private string m_u_TORDENIA_REDA;
		
		private long m_u_TORDENIA_PSSD;
		
		private string m_u_TORDENIA_ISMP;
		
		private string m_u_TORDENIA_PLTY;
		
		private long m_u_TORDENIA_DDTH;
		
		private long m_u_TORDENIA_DDTM;
		
		private string m_u_TORDENIA_DDTA;
		
		private string m_u_TORDENIA_3PLP;
		
		private string m_u_N_APPEL;
		
		private string m_u_TORDENIA_SOLMEREX_APLC;
		
		private string m_u_MRELIQUAT;
		
		private string m_u_TORDENIA_DR_SAL_ORDR;
		
		private string m_u_TORDENIA_DR_IMSC;
		
		private string m_u_TORDENIA_DR_IMSN;
		
		private string m_u_TORDENIA_DR_OPEN_HOURS;
		
		private string m_u_TORDENIA_DR_INV_REMARKS;
		
		private string m_u_TORDENIA_DR_INV_PAYTERM;
		
		private string m_u_TORDENIA_DR_NAM2;
		
		private string m_u_TORDENIA_DR_ADR2;
		
		private string m_u_TORDENIA_DR_EREM;
		
		private string m_u_CUSTOMER_PO;
		
		private string m_u_TORDENIA_DR_INV_REQUIR;
		
		private long m_u_TORDENIA_DR_COLLI;
		
		private string m_u_TORDENIA_DR_LOGCAR;
		
		private string m_u_TORDENIA_DR_SELE;
		
		private string m_u_TORDENIA_MOV_TXT01;
		
		private string m_u_TORDENIA_MOV_TXT02;
		
		private string m_u_TORDENIA_MOV_TXT03;
		
		private string m_u_TORDENIA_MOV_TXT04;
		
		private string m_u_TORDENIA_MOV_TXT05;
		
		private string m_u_TORDENIA_MOV_TXT06;
		
		private string m_u_TORDENIA_MOV_TXT07;
		
		private string m_u_TORDENIA_MOV_TXT08;
		
		private string m_u_TORDENIA_MOV_TXT09;
		
		private string m_u_TORDENIA_MOV_TXT10;
		
		private string m_u_TORDENIA_MOV_TRAC;
		
		private string m_u_TORDENIA_PL_ORTY;
		
		private string m_u_TORDENIA_PL_PITL;
		
		private string m_u_TORDENIA_PL_EPME;
		
		/// <summary>
		/// Stays null until the UserFields getter or the indexer first needs it, so rows that never
		/// use user fields do not allocate a dictionary.
		/// </summary>
		private TordeniaDictionary<string, object> userFields;
		
		/// <summary>
		/// Marked XmlIgnore, so user fields are never written by Serialize and never restored by
		/// Deserialize or LoadFromFile. A row read from XML gets a new dictionary on first access.
		/// There is no setter, so callers change the contents but cannot replace the instance.
		/// </summary>
		[XmlIgnore]
		public TordeniaDictionary<string, object> UserFields
		{
			get
			{
				if (userFields == null)
					userFields = new TordeniaDictionary<string, object>();
				return userFields; 
			}
		}
		
		/// <summary>
		/// Keyed access to UserFields. What happens for a name not yet present depends on
		/// TordeniaDictionary.
		/// </summary>
		[XmlIgnore]
		public object this [string name]
		{
			get
			{
				// Uses the same lazy creation as UserFields, so the indexer also works on a row
				// whose dictionary has not been touched yet, such as one just returned by
				// Deserialize.
				if (userFields == null)
					userFields = new TordeniaDictionary<string, object>();
				return userFields[name];
			}
			set
			{
				// Writes into the same dictionary that UserFields returns, so values set through
				// either path are visible through the other.
				if (userFields == null)
					userFields = new TordeniaDictionary<string, object>();
				userFields[name] = value;
			}
		}
		#endregion
		
		#region XML serialization
		/// <summary>
		/// XmlSerializer calls a public bool method named ShouldSerialize plus the property name
		/// and leaves the element out when it returns false. The flag is checked first; otherwise
		/// the value must differ from 0. A new row with Series never assigned returns false, and
		/// after Series = 0 it returns true.
		/// </summary>
		public virtual bool ShouldSerializeSeries()
		{
            if (_shouldSerializeSeries)
                return true;
 			
			return m_series != default(long);
		}
		
		/// <summary>
		/// Virtual, so a derived class can change when PriceList is written; the base rule is flag
		/// raised or value non-zero.
		/// </summary>
		public virtual bool ShouldSerializePriceList()
		{
            if (_shouldSerializePriceList)
                return true;
 			
			return m_priceList != default(long);
		}
		
		public virtual bool ShouldSerializeSalesPersonCode()
		{
            if (_shouldSerializeSalesPersonCode)
                return true;
 			
			return m_salesPersonCode != default(long);
		}
		
		public virtual bool ShouldSerializeContactPerson()
		{
            if (_shouldSerializeContactPerson)
                return true;
 			
			return m_contactPerson != default(long);
		}
		
		public virtual bool ShouldSerializeFolioNumber()
		{
            if (_shouldSerializeFolioNumber)
                return true;
 			
			return m_folioNumber != default(long);
		}
		
		/// <summary>
		/// Round-trip example: XML that lacks StartDeliveryTime leaves the flag false and the value
		/// 0, so this returns false and the element stays absent when the row is serialized again.
		/// XML that contains StartDeliveryTime with value 0 calls the setter, so this returns true.
		/// </summary>
		public virtual bool ShouldSerializeStartDeliveryTime()
		{
            if (_shouldSerializeStartDeliveryTime)
                return true;
 			
			return m_startDeliveryTime != default(long);
		}
		
		public virtual bool ShouldSerializeEndDeliveryTime()
		{
            if (_shouldSerializeEndDeliveryTime)
                return true;
 			
			return m_endDeliveryTime != default(long);
		}
		
		public virtual bool ShouldSerializeEDocExportFormat()
		{
            if (_shouldSerializeEDocExportFormat)
                return true;
 			
			return m_eDocExportFormat != default(long);
		}
		
		public virtual bool ShouldSerializeFolioNumberFrom()
		{
            if (_shouldSerializeFolioNumberFrom)
                return true;
 			
			return m_folioNumberFrom != default(long);
		}
		
		public virtual bool ShouldSerializeFolioNumberTo()
		{
            if (_shouldSerializeFolioNumberTo)
                return true;
 			
			return m_folioNumberTo != default(long);
		}
		
		public virtual bool ShouldSerializeAttachmentEntry()
		{
            if (_shouldSerializeAttachmentEntry)
                return true;
 			
			return m_attachmentEntry != default(long);
		}
		
		public virtual bool ShouldSerializeU_TORDENIA_PRDR()
		{
            if (_shouldSerializeU_TORDENIA_PRDR)
                return true;
 			
			return m_u_TORDENIA_PRDR != default(long);
		}
		
		public virtual bool ShouldSerializeU_TORDENIA_PRQY()
		{
            if (_shouldSerializeU_TORDENIA_PRQY)
                return true;
 			
			// The comparison is exact, so any non-zero double, however small, such as 1e-300,
			// counts as set.
			return m_u_TORDENIA_PRQY != default(double);
		}
		
		public virtual bool ShouldSerializeU_TORDENIA_PSSD()
		{
            if (_shouldSerializeU_TORDENIA_PSSD)
                return true;
 			
			return m_u_TORDENIA_PSSD != default(long);
		}
		
		public virtual bool ShouldSerializeU_TORDENIA_DDTH()
		{
            if (_shouldSerializeU_TORDENIA_DDTH)
                return true;
 			
			return m_u_TORDENIA_DDTH != default(long);
		}
		
		public virtual bool ShouldSerializeU_TORDENIA_DDTM()
		{
            if (_shouldSerializeU_TORDENIA_DDTM)
                return true;
 			
			return m_u_TORDENIA_DDTM != default(long);
		}
		
		/// <summary>
		/// The numeric properties, this one included, each have a ShouldSerialize method like this;
		/// string properties rely on null being left out instead.
		/// </summary>
		public virtual bool ShouldSerializeU_TORDENIA_DR_COLLI()
		{
            if (_shouldSerializeU_TORDENIA_DR_COLLI)
                return true;
 			
			return m_u_TORDENIA_DR_COLLI != default(long);
		}
		
		/// <summary>
		/// This serializer is separate from the one cached for
		/// TordeniaStockTransferBOMBOQueryParams. It is built for this row type only and kept for
		/// all later calls.
		/// </summary>
		private static XmlSerializer serializer;
		
		private static XmlSerializer Serializer
		{
			get
			{
				if (serializer == null)
				{
					XmlSerializerFactory xmlFactory = new XmlSerializerFactory();
					serializer = xmlFactory.CreateSerializer(typeof(TordeniaStockTransferBOMBORow));	
				}
				return serializer;
			}
		}
		
		public virtual string Serialize(Encoding encoding)
		{
			StreamReader reader = null;
			MemoryStream memStream = null;
			try
			{
				memStream = new MemoryStream();
				XmlWriterSettings outputSettings = new XmlWriterSettings();
				outputSettings.Encoding = encoding;
				// The XmlWriter uses the chosen encoding, so the XML declaration in the result
				// names it, for example utf-16 when the parameterless Serialize is used.
				XmlWriter xmlWriter = XmlWriter.Create(memStream, outputSettings);
				Serializer.Serialize(xmlWriter, this);
				// Rewinds past the written bytes so that ReadToEnd returns the whole document
				// instead of an empty string.
				memStream.Seek(0, SeekOrigin.Begin);
				// Decoding with the encoding that produced the bytes keeps the returned string
				// equal to the serialized text.
				reader = new StreamReader(memStream, encoding);
				return reader.ReadToEnd();
			}
			finally
			{
				if (reader != null)
					reader.Dispose();
				if (memStream != null)
					memStream.Dispose();
			}
		}
		
		public virtual string Serialize()
		{
			return this.Serialize(Encoding.Unicode);
		}
		
		/// <summary>
		/// Catches every exception type, including the InvalidOperationException that XmlSerializer
		/// raises for malformed or unexpected XML. Reports it through exception and leaves obj
		/// null.
		/// </summary>
		static public bool Deserialize(string input, out TordeniaStockTransferBOMBORow obj, out Exception exception)
		{
			exception = null;
			obj = null;
			try
			{
				obj = Deserialize(input);
				return true;
			}
			catch (Exception ex)
			{
				exception = ex;
				return false;
			}
		}
		
		static public bool Deserialize(string input, out TordeniaStockTransferBOMBORow obj)
		{
			Exception exception = null;
			// The exception is discarded, so callers of this overload learn only whether parsing
			// succeeded.
			return Deserialize(input, out obj, out exception);
		}

		static public TordeniaStockTransferBOMBORow Deserialize (string input)
		{
			StringReader stringReader = null;
			try
			{
				stringReader = new StringReader(input);
				// The root element must match what the serializer expects for this row type, or
				// Deserialize throws. Elements present in the XML go through the property setters
				// and raise their flags.
				return ((TordeniaStockTransferBOMBORow)(Serializer.Deserialize(XmlReader.Create(stringReader))));
			}
			finally
			{
				if (stringReader != null)
					stringReader.Dispose();
			}
		}
		
		static public TordeniaStockTransferBOMBORow Deserialize(System.IO.Stream s)
		{
			// Reads from the stream's current position and does not close it, so the caller keeps
			// ownership and must dispose it.
			return ((TordeniaStockTransferBOMBORow)(Serializer.Deserialize(s)));
		}
		
		#region Save/Load methods
		public virtual bool SaveToFile(string fileName, Encoding encoding, out Exception exception)
		{	
			exception = null;
			try
			{
				// Any failure, from serializing or from opening or writing the file, becomes a
				// false result with the exception handed back.
				SaveToFile(fileName, encoding);
				return true;
			}
			catch (Exception e)
			{
				exception = e;
				return false;
			}
		}
		
		public virtual bool SaveToFile(string fileName, out Exception exception)
		{
			return SaveToFile(fileName, Encoding.Unicode, out exception);
		}
	
		public virtual void SaveToFile(string fileName)
		{
			SaveToFile(fileName, Encoding.Unicode);
		}
		
		public virtual void SaveToFile(string fileName, Encoding encoding)
		{	
			StreamWriter sw = null;
			try
			{
				// Serializing first means that if it throws, the target file has not been opened
				// and any existing content survives.
				string xmlString = Serialize(encoding);
				// Append is false, so an existing file is overwritten. The same encoding is used
				// for the file bytes and the XML declaration, so they agree.
				sw = new StreamWriter(fileName, false, encoding);
				sw.WriteLine(xmlString);
				sw.Close();
			}
			finally
			{
				if (sw != null)
					sw.Dispose();
			}
		}
	
		public static bool LoadFromFile(string fileName, Encoding encoding, out TordeniaStockTransferBOMBORow obj, out Exception exception)
		{
			exception = null;
			obj = null;
			try
			{
				obj = LoadFromFile(fileName, encoding);
				return true;
			}
			catch (Exception e)
			{
				exception = e;
				return false;
			}
		}
		
		public static bool LoadFromFile(string fileName, out TordeniaStockTransferBOMBORow obj, out Exception exception)
		{
			// Encoding.Unicode matches the default used by SaveToFile, so a file saved and loaded
			// with the default overloads round-trips.
			return LoadFromFile(fileName, Encoding.Unicode, out obj, out exception);
		}
		
		public static bool LoadFromFile(string fileName, out TordeniaStockTransferBOMBORow obj)
		{
			Exception exception = null;
			return LoadFromFile(fileName, out obj, out exception);
		}
		
		public static TordeniaStockTransferBOMBORow LoadFromFile(string fileName)
		{
			return LoadFromFile(fileName, Encoding.Unicode);
		}
	
		public static TordeniaStockTransferBOMBORow LoadFromFile(string fileName, Encoding encoding)
		{
			FileStream fs = null;
			StreamReader sr = null;
			try
			{
				// FileMode.Open with read access never creates a file: a missing path throws, and
				// the bool overloads turn that into false.
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				// This StreamReader constructor detects a byte order mark, which then overrides
				// the given encoding.
				sr = new StreamReader(fs, encoding);
				string xmlString = sr.ReadToEnd();
				sr.Close();
				fs.Close();
				// Both streams are closed before parsing, so a parse error from Deserialize
				// surfaces after the file has already been released.
				return Deserialize(xmlString);
			}
			finally
			{
				if (fs != null) 
					fs.Dispose();
				if (sr != null) 
					sr.Dispose();
			}
		}
		
		#endregion
		#endregion
	}
}
