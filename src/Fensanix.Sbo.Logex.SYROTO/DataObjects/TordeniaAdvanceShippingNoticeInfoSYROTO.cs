using System;

namespace Fensanix.Sbo.Logex.SYROTO.DataObjects
{
    /// <summary>
    /// Defines the <see cref="TordeniaAdvanceShippingNoticeInfoSYROTO" />
    /// </summary>
    public class TordeniaAdvanceShippingNoticeInfoSYROTO
    {
        /// <summary>
        /// Gets or sets the BaseEntry
        /// </summary>
        public Int32 BaseEntry { get; set; }

        /// <summary>
        /// Gets or sets the DocNum
        /// </summary>
        public string DocNum { get; set; }

        /// <summary>
        /// Gets or sets the BaseType
        /// </summary>
        public String BaseType { get; set; }

        /// <summary>
        /// Gets or sets the BaseLine
        /// </summary>
        public Int32 BaseLine { get; set; }

        /// <summary>
        /// Gets or sets the ItemCode
        /// </summary>
        public String ItemCode { get; set; }

        /// <summary>
        /// Gets or sets the Quantity
        /// </summary>
        public Double Quantity { get; set; }

        /// <summary>
        /// Gets or sets the BatchNumber
        /// </summary>
        public String BatchNumber { get; set; }

        /// <summary>
        /// Gets or sets the BatchNumber2
        /// </summary>
        public String BatchNumber2 { get; set; }

        /// <summary>
        /// Gets or sets the BestBeforeDate
        /// </summary>
        public DateTime? BestBeforeDate { get; set; }

        /// <summary>
        /// Gets or sets the SupplierPalletNumber
        /// </summary>
        public String SupplierPalletNumber { get; set; }

        /// <summary>
        /// Gets or sets the InvoiceNumber
        /// </summary>
        public string InvoiceNumber { get; set; }
    }
}
