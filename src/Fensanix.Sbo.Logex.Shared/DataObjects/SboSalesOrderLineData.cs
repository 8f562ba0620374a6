using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class SboSalesOrderLineData
    {
        /// <summary>
        /// Both collections are created up front and exposed without setters, so [Required] on them
        /// always passes.
        /// </summary>
        [JsonIgnore]
        List<UserField> m_userFields = new List<UserField>();

        [JsonIgnore]
        Collection<string> m_serialNumbers = new Collection<string>();

        /// <summary> 
        /// For stock transfer only. Line number.
        /// </summary>
        public int LineNr { get; set; }

        /// <summary> 
        /// Item code.
        /// Mandatory.
        /// </summary>
        [Required]
        public string ItemCode { get; set; }

        /// <summary> 
        /// Item description.
        /// Can be <c>null</c>.
        /// </summary>
        public string ItemDescr { get; set; }

        /// <summary> 
        /// Quantity.
        /// Mandatory.
        /// </summary>
        [Required]
        public double Quantity { get; set; }       

        /// <summary> 
        /// Unit of measurement. Can be <c>null</c>. 
        /// </summary>
        public string Uom { get; set; }

        /// <summary> 
        /// Price. Can be <c>null</c>. 
        /// </summary>
        public double? UnitPrice { get; set; }

        /// <summary> 
        /// Vat code.
        /// Can be <c>null</c>.
        /// </summary>
        public string VatCode { get; set; }

        /// <summary> 
        /// Vat percentage.
        /// </summary>
        public double VatPct { get; set; }

        /// <summary> 
        /// Discount in percentage.
        /// </summary>
        public double? DiscPct { get; set; }

        /// <summary> 
        /// Warehouse code. Can be <c>null</c> and can not be empty string.
        /// </summary>
        public string WarehouseCode { get; set; }

        /// <summary> 
        /// Batch number.
        /// </summary>
        public string BatchNumber { get; set; }

        /// <summary>
        /// Best before date.
        /// </summary>
        public DateTime? BestBeforeDate { get; set; }

        /// <summary> 
        /// Shipping method. Can be <c>null</c>.
        /// </summary>
        public int? ShippingMethod { get; set; }

        /// <summary> 
        /// Free text.
        /// </summary>
        public string FreeText { get; set; }

        /// <summary> 
        /// Serial numbers. Not null.
        /// </summary>
        [Required]
        public Collection<string> SerialNumbers
        {
            // Each serial number is one unit. Callers keep the count in line with Quantity for
            // serial-managed items.
            get { return m_serialNumbers; }
        }

        /// <summary> 
        /// User fields. Can not be <c>null</c>.
        /// </summary>
        [Required]
        public List<UserField> UserFields
        {
            get { return m_userFields; }
        }
    }
}
