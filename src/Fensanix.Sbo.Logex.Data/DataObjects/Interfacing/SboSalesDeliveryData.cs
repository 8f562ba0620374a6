/*
 * Holds a sales delivery document for interfacing: header values, ship-to and bill-to addresses, a
 * user field dictionary keyed by name, and a list of SboSalesDeliveryLineData lines.
 */
using System;
using System.Collections.Generic;

using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;

namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
    public class SboSalesDeliveryData
    {

        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime DocDueDate { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public string NumAtCard { get; set; }
        public double DocTotal { get; set; }
        public double VatSum { get; set; }
        public double DiscSum { get; set; }
        public string DocCurrency { get; set; }
        public string Comments { get; set; }
        public string GLN { get; set; }
        public string FederalTaxID { get; set; }

        /// <summary>
        /// ShipTo and BillTo start as empty address objects and have no setters, so they are never
        /// null and callers fill their properties in place. The implicit conversion from the Shared
        /// address type cannot replace them.
        /// </summary>
        private SboBusinessPartnerAddressData m_shipTo = new SboBusinessPartnerAddressData();
        public SboBusinessPartnerAddressData ShipTo
        {
            get { return m_shipTo; }
        }
        private SboBusinessPartnerAddressData m_billTo = new SboBusinessPartnerAddressData();
        public SboBusinessPartnerAddressData BillTo
        {
            get { return m_billTo; }
        }

        /// <summary>
        /// UserFields and Lines are likewise created up front and exposed without setters, so an
        /// empty delivery has zero lines rather than a null list.
        /// </summary>
        private TordeniaDictionary<string, object> m_userFields = new TordeniaDictionary<string, object>();
        public TordeniaDictionary<string, object> UserFields
        {
            get { return m_userFields; }
        }

        private List<SboSalesDeliveryLineData> m_lines = new List<SboSalesDeliveryLineData>();
        public List<SboSalesDeliveryLineData> Lines
        {
            get { return m_lines; }
        }
    }
}
