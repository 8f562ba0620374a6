using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;


namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class AddSalesOrderParams : ParamsBase
    {
        /// <summary>
        /// The address, user-field and line members are created up front and exposed through
        /// getters only. They are never null, and callers fill them in place rather than replace
        /// them.
        /// </summary>
        [JsonIgnore]
        SboBusinessPartnerAddressData m_shipTo = new SboBusinessPartnerAddressData();

        [JsonIgnore]
        SboBusinessPartnerAddressData m_billTo = new SboBusinessPartnerAddressData();

        [JsonIgnore]
        List<UserField> m_userFields = new List<UserField>();

        [JsonIgnore]
        List<SboSalesOrderLineData> m_lines = new List<SboSalesOrderLineData>();

        /// <summary>
        /// Defaults to true, which under the CardCode note below makes CardCode required unless a
        /// caller turns this off.
        /// </summary>
        public bool ManagedBP { get; set; } = true;

        /// <summary>
        /// Document posting transaction date.
        /// </summary>
        public DateTime? DocDate { get; set; }

        /// <summary>
        /// Document due date. Mandatory.
        /// </summary>
        [Required]
        // 'DocDueDate' type is not nullable because of UDO forms (founded in AddSalesOrder UDO form – independent from this SBO version).
        public DateTime DocDueDate { get; set; }

        /// <summary>
        /// Business partner code.
        /// It is required only when the ManagedBP value is set to <c>true</c>.
        /// </summary>
        [Required]
        public string CardCode { get; set; }

        /// <summary> Business Partner TAX ID. Can be null.</summary>
        public string FederalTaxID { get; set; }

        /// <summary>
        /// Document reference number.
        /// Can be null.
        /// </summary>
        public string NumAtCard { get; set; }

        /// <summary> 
        /// Transport code. Used for logistics purposes. 
        /// Can be <c>null</c>. 
        /// When this value is set to <c>0</c>, there is no transportation bond with document. 
        /// This means the transport type is not defined.
        /// </summary>
        public int? TransportCode { get; set; }

        /// <summary>
        /// When the AllowMultipleDeliveries value is set to <c>true</c> it marks that all
        /// stock picked on this document, should be delivered with one document.
        /// </summary>
        public bool? AllowMultipleDeliveries { get; set; }

        /// <summary>
        /// Document comments.
        /// Can be null.
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// This holds free remarks for pick and pack, kept apart from the document Comments.
        /// </summary>
        public string PickPackRemarks { get; set; }

        /// <summary>
        /// Payment terms.
        /// Can be null.
        /// </summary>
        public string PaymentTerms { get; set; }

        /// <summary>
        /// Null leaves the contact person unset. This is an SBO contact code, not a business
        /// partner code.
        /// </summary>
        public int? ContactPersonCode { get; set; }

        /// <summary>
        /// Printing language short name.
        /// Can be null.
        /// </summary>
        public string LanguageShortName { get; set; }

        /// <summary>
        /// Document currency.
        /// Can be null.
        /// </summary>
        public string DocCurrency { get; set; }

        /// <summary>
        /// This is read-only. Json.NET still fills the existing instance on deserialization,
        /// because the object is created up front.
        /// </summary>
        public SboBusinessPartnerAddressData ShipTo
        {
            get { return m_shipTo; }
        }

        public SboBusinessPartnerAddressData BillTo
        {
            get { return m_billTo; }
        }

        /// <summary> 
        /// User fields.
        /// Can not be null.
        /// </summary>
        [Required]
        public List<UserField> UserFields
        {
            get { return m_userFields; }
        }

        /// <summary> 
        /// Sales order line collection.
        /// Can not be null.
        /// </summary>
        [Required]
        public List<SboSalesOrderLineData> Lines
        {
            get { return m_lines; }
        }
    }
}
