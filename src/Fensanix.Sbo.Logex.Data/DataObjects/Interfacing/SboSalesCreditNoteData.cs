/*
 * Carries a sales credit note's header, totals, addresses, user fields and lines as one mutable
 * object graph with no behavior of its own.
 */
using Fensanix.Foundation.Collections;
using System;
using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
    #region 0.1_Members
    public class SboSalesCreditNoteData
    {
        #region Properties

        public int DocEntry { get; set; }

        public int DocNum { get; set; }

        public string DocCur { get; set; }

        /// <summary>
        /// DocDate and DocDueDate are not nullable, so an unset date reads DateTime.MinValue.
        /// </summary>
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

        public string PaymentGroup { get; set; }

        /// <summary>
        /// No constructor sets this, so it starts as false. The order classes in this namespace
        /// differ: their constructors set it to true.
        /// </summary>
        public bool ManagedBP { get; set; }

        /// <summary>
        /// The address, user field and line members have no setters. The field initializers below
        /// create them, so none is null on a new object, and callers fill them in place.
        /// </summary>
        public SboBusinessPartnerAddressData ShipTo { get { return m_shipTo; } }

        public SboBusinessPartnerAddressData BillTo { get { return m_billTo; } }

        public TordeniaDictionary<string, object> UserFields { get { return m_userFields; } }

        public List<SboSalesCreditNoteLineData> Lines { get { return m_lines; } }

        #endregion

        #region Fields

        private SboBusinessPartnerAddressData m_shipTo = new SboBusinessPartnerAddressData();
        private SboBusinessPartnerAddressData m_billTo = new SboBusinessPartnerAddressData();

        #region Fields
        private TordeniaDictionary<string, object> m_userFields = new TordeniaDictionary<string, object>();

        private List<SboSalesCreditNoteLineData> m_lines = new List<SboSalesCreditNoteLineData>();
        #endregion

        #endregion
        #endregion
    }
}
