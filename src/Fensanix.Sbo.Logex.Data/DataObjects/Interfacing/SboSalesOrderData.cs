/*
 * Carries a sales order's header, addresses, user fields, lines and export totals, and converts an
 * incoming AddSalesOrderParams into this form. The constructor makes ManagedBP true by default.
 * The implicit operator builds a new instance member by member and replaces the addresses, line
 * list and user field dictionary created by the initializers with ones taken from the source.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Shared.DataObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
    #region 0.1_Members
    public class SboSalesOrderData
    {
        /// <summary>
        /// A public struct field, so callers can assign its members in place, which a property of
        /// struct type would not allow.
        /// </summary>
        public SboSalesOrderData.DataExportData DataExport;
        public int DocEntry { get; set; }

        public int DocNum { get; set; }

        public DateTime? DocDate { get; set; }

        public DateTime DocDueDate { get; set; }

        public string CardCode { get; set; }

        public string CardName { get; set; }

        public string FederalTaxID { get; set; }

        public string NumAtCard { get; set; }

        public int? TransportCode { get; set; }
        public bool? AllowMultipleDeliveries { get; set; }

        public string Comments { get; set; }

        public string GLN { get; set; }

        public string PickPackRemarks { get; set; }

        public string PaymentTerms { get; set; }

        public bool ManagedBP { get; set; }

        public int? ContactPersonCode { get; set; }

        public string LanguageShortName { get; set; }

        public string DocCurrency { get; set; }

        public SboBusinessPartnerAddressData ShipTo { get { return m_shipTo; } }

        public SboBusinessPartnerAddressData BillTo { get { return m_billTo; } }

        public TordeniaDictionary<string, object> UserFields { get { return m_userFields; } }

        public List<SboSalesOrderLineData> Lines { get { return m_lines; } }
        private SboBusinessPartnerAddressData m_shipTo = new SboBusinessPartnerAddressData();
        private SboBusinessPartnerAddressData m_billTo = new SboBusinessPartnerAddressData();

        #region Fields
        private TordeniaDictionary<string, object> m_userFields = new TordeniaDictionary<string, object>();

        private List<SboSalesOrderLineData> m_lines = new List<SboSalesOrderLineData>();
        #endregion

        /// <summary>
        /// Gives ManagedBP a default of true; the conversion below overwrites it with the source's
        /// value.
        /// </summary>
        public SboSalesOrderData()
        {
            ManagedBP = true;
        }

        /// <summary>
        /// Lets an AddSalesOrderParams be assigned to an SboSalesOrderData without a cast, and null
        /// converts to null. DocEntry, DocNum, CardName, GLN and DataExport are not taken from the
        /// source and keep their defaults.
        /// </summary>
        public static implicit operator SboSalesOrderData(AddSalesOrderParams salesOrderData)
        {
            // The object initializer runs after the constructor, so ManagedBP ends up with the
            // source's value. The private address, line and user field members are set directly
            // because their properties have no setters. ToDictionary keys user fields by Name, so
            // a duplicate or null Name throws and the conversion fails.
            if(salesOrderData!= null)
                return new SboSalesOrderData
                {
                    AllowMultipleDeliveries = salesOrderData.AllowMultipleDeliveries,
                    m_billTo = salesOrderData.BillTo,
                    CardCode = salesOrderData.CardCode,
                    Comments = salesOrderData.Comments,
                    ContactPersonCode = salesOrderData.ContactPersonCode,
                    DocCurrency = salesOrderData.DocCurrency,
                    DocDate = salesOrderData.DocDate,
                    DocDueDate = salesOrderData.DocDueDate,
                    FederalTaxID = salesOrderData.FederalTaxID,
                    LanguageShortName = salesOrderData.LanguageShortName,
                    m_lines = Mapper.LocalListOfSboSalesOrderLineDatas(salesOrderData.Lines),
                    ManagedBP = salesOrderData.ManagedBP,
                    NumAtCard = salesOrderData.NumAtCard,
                    PaymentTerms = salesOrderData.PaymentTerms,
                    PickPackRemarks = salesOrderData.PickPackRemarks,
                    m_shipTo = salesOrderData.ShipTo,
                    TransportCode = salesOrderData.TransportCode,
                    m_userFields = new TordeniaDictionary<string, object>(salesOrderData.UserFields.ToDictionary(m => m.Name, m => (object)m.Value))
                };
            // Reached only for a null source, so converting null yields null rather than an empty
            // order.
            return null;
        }

        #endregion

        #region SboSalesOrderData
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
