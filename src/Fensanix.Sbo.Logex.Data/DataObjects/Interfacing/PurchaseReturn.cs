/*
 * Represents a purchase return as plain data objects, a header plus lines. The header owns two
 * addresses, a user-field dictionary, the line list and a ManagedBP flag. Each line holds pricing,
 * VAT, warehouse and base-document fields plus its own user-field dictionary and nested
 * TordeniaDocumentLineData list. Collections are created with their owner and only read through
 * properties, so they are never null. A line can clone itself in memory; the header cannot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;

namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
    #region SboPurchaseReturnLineData

    [Serializable]
    public class SboPurchaseReturnLineData
    {
        #region private members

		/// <summary>
		/// Never reassigned after construction; callers add to this list through Lines instead of
		/// setting it.
		/// </summary>
		private List<TordeniaDocumentLineData> m_lines = new List<TordeniaDocumentLineData>();
		/// <summary>
		/// Stored values are untyped Object; one of a non-serializable type makes DeepCopy throw.
		/// </summary>
		private TordeniaDictionary<string, Object> m_userFields = new TordeniaDictionary<string, Object>();

        #endregion



        #region public properties

        public int LineNr { get; set; }
        public string ItemCode { get; set; }
        public string ItemDescr { get; set; }
        public double Quantity { get; set; }
        public string Uom { get; set; }
        public double UnitPrice { get; set; }
        public double VatPct { get; set; }
        public string VatCode { get; set; }
        public double DiscPct { get; set; }
        public string Currency { get; set; }
        public double LineTotal { get; set; }
        public double PriceBeforeDiscount { get; set; }
        public double LineVat { get; set; }
        public string WarehouseCode { get; set; }
        public Int32 BaseType { get; set; }
        public Int32 BaseLine { get; set; }
        public Int32 BaseEntry { get; set; }
        public Int32 BaseDocNum { get; set; }
        public string BaseRef { get; set; }

        public TordeniaDictionary<string, Object> UserFields {
            get { return m_userFields; }
        }

        public List<TordeniaDocumentLineData> Lines {
            get { return m_lines; }
        }

        #endregion

        #region public methods

		/// <summary>
		/// Serializes this line to an in-memory stream and deserializes it into a new object,
		/// giving a copy whose Lines list and UserFields dictionary are separate from the source.
		/// Every object reachable from the line must be of a serializable type, or BinaryFormatter
		/// throws SerializationException.
		/// </summary>
		public SboPurchaseReturnLineData DeepCopy()
		{
			using (var memoryStream = new MemoryStream()) {
				var binaryFormatter = new BinaryFormatter();
				binaryFormatter.Serialize(memoryStream, this);
				// Needed because Serialize moves the position to the end; without it Deserialize
				// would read past the data and fail.
				memoryStream.Seek(0, SeekOrigin.Begin);

				return (SboPurchaseReturnLineData)binaryFormatter.Deserialize(memoryStream);
			}
		}

		#endregion
    }
    #endregion



    #region SboPurchaseReturnData

    public class SboPurchaseReturnData
    {
        #region private members

        #region Private data members

        /// <summary>
        /// The addresses, user fields and lines below all exist from construction and have no
        /// setters, so code filling a return writes into them directly.
        /// </summary>
        private SboBusinessPartnerAddressData m_shipTo = new SboBusinessPartnerAddressData();
        private SboBusinessPartnerAddressData m_billTo = new SboBusinessPartnerAddressData();
		private TordeniaDictionary<string, Object> m_userFields = new TordeniaDictionary<string, Object>();
        private List<SboPurchaseReturnLineData> m_lines = new List<SboPurchaseReturnLineData>();

        #endregion

        #endregion



        #region public properties

        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public string DocCur { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime DocDueDate { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public string NumAtCard { get; set; }
        public double DocTotal { get; set; }
        public double VatSum { get; set; }
        public double DiscSum { get; set; }
        public string Comments { get; set; }
        public string GLN { get; set; }
        public string FederalTaxID { get; set; }
        public bool ManagedBP { get; set; }

        public SboBusinessPartnerAddressData ShipTo { get { return m_shipTo; } }
        public SboBusinessPartnerAddressData BillTo { get { return m_billTo; } }
        public TordeniaDictionary<string, Object> UserFields {
            get { return m_userFields; }
        }
        public List<SboPurchaseReturnLineData> Lines {
            get { return m_lines; }
        }
        #endregion
    }
    #endregion
}
