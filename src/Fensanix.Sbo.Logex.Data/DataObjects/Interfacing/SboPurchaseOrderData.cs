/*
 * Carries a purchase order's header, addresses, user fields and lines, plus a nested struct of
 * export figures. The constructor makes ManagedBP start as true.
 */
using Fensanix.Foundation.Collections;
using System;
using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
    #region 0.1_Members
    public class SboPurchaseOrderData
    {
        /// <summary>
        /// A public field, not a property, so callers can set its members in place, for example
        /// order.DataExport.TotalVAT = 21. Through a property that assignment would not compile,
        /// because it would change a copy of the struct.
        /// </summary>
        public SboPurchaseOrderData.DataExportData DataExport;
        public int DocEntry { get; set; }

        public int DocNum { get; set; }

        /// <summary>
        /// Nullable, unlike DocDueDate, which reads DateTime.MinValue when never set.
        /// </summary>
        public DateTime? DocDate { get; set; }

        public DateTime DocDueDate { get; set; }

        public string CardCode { get; set; }

        public string CardName { get; set; }

        public string FederalTaxID { get; set; }

        public string NumAtCard { get; set; }

        public int? TransportCode { get; set; }
        /// <summary>
        /// Nullable, so "not given" stays distinct from false.
        /// </summary>
        public bool? AllowMultipleDeliveries { get; set; }

        public string Comments { get; set; }

        public string PaymentTerms { get; set; }

        public string GLN { get; set; }

        public bool ManagedBP { get; set; }

        public int? ContactPersonCode { get; set; }

        public string LanguageShortName { get; set; }

        public SboBusinessPartnerAddressData ShipTo { get { return m_shipTo; } }

        public SboBusinessPartnerAddressData BillTo { get { return m_billTo; } }

        public TordeniaDictionary<string, object> UserFields { get { return m_userFields; } }

        public List<SboPurchaseOrderLineData> Lines { get { return m_lines; } }
        private SboBusinessPartnerAddressData m_shipTo = new SboBusinessPartnerAddressData();
        private SboBusinessPartnerAddressData m_billTo = new SboBusinessPartnerAddressData();

        #region Fields
        private TordeniaDictionary<string, object> m_userFields = new TordeniaDictionary<string, object>();

        private List<SboPurchaseOrderLineData> m_lines = new List<SboPurchaseOrderLineData>();
        #endregion

        /// <summary>
        /// Without this line ManagedBP would start as false, like any bool. Object initializers run
        /// after the constructor and can still set it back to false.
        /// </summary>
        public SboPurchaseOrderData()
        {
            ManagedBP = true;
        }
        #endregion


        #region SboPurchaseOrderData
        public struct DataExportData
        {
            public double TotalExcl { get; set; }
            public double TotalDiscount { get; set; }
            public double TotalVAT { get; set; }
            public double TotalIncl { get; set; }
            public string DocCurrency { get; set; }
        }

        #endregion
    }
}
