using System;

namespace Fensanix.Sbo.Logex.IXVIVAN.DataObjects
{
    /// <summary>
    /// Object representing advance shipment notice informations from xml interface file.
    /// </summary>
    public class TordeniaAdvanceShippingNoticeInfoIXVIVAN
    {

        /// <summary>
        /// Sales order document number.
        /// </summary>
        /// <value>Sales order document number.</value>        
        public int BaseEntry { get; set; }

		/// <summary>
		/// Kept as a string, unlike the integer BaseEntry, so a document number read from the
		/// interface file is held as it came.
		/// </summary>
		public string DocNum { get; set; }

		/// <summary>
		/// Base document type as a string, paired with BaseEntry and BaseLine to point at one line
		/// of the source document.
		/// </summary>
		public string BaseType { get; set; }

		/// <summary>
		/// Line number within the base document; with BaseEntry and BaseType it identifies the
		/// source line.
		/// </summary>
		public int BaseLine { get; set; }
        /// <summary>
        /// Delivery item code.
        /// </summary>
        /// <value>Item code.</value>        
        public string ItemCode { get; set; }
        
        /// <summary>
        /// Delivered quantity
        /// </summary>
        /// <value>Delivered quantity</value>
        public double Quantity { get; set; }
        
        /// <summary>
        /// Batch number of delivered item
        /// </summary>
        /// <value>Batch number</value>
        public string BatchNumber { get; set; }

		/// <summary>
		/// Batch attribute 2.
		/// </summary>
		/// <value>Batch attribute 2.</value>
		public string BatchNumber2 { get; set; }

        /// <summary>
        /// Delivered batch best before date
        /// </summary>
        /// <value>Best before date</value>
        public DateTime? BestBeforeDate { get; set; }
        
        /// <summary>
        /// Pallet number
        /// </summary>
        /// <value>Pallet number</value>
        public string SupplierPalletNumber { get; set; }
        
        /// <summary>
        /// Sales AR invoice number (reference to the ASN)
        /// </summary>
        /// <value>AR invoice number</value>
        public string InvoiceNumber { get; set; }
        
        /// <summary>
        /// Supplier code
        /// </summary>
        /// <value>Supplier code</value>
        public string SupplierCode { get; set; }
		
		/// <summary>
		/// Container number
		/// </summary>
		/// <value>Container number</value>
		public string ContainerNumber { get; set; }

        /// <summary>
        /// Item unit price
        /// </summary>
        /// <value>Unit price</value>
        public double UnitPriceIXVIVAN { get; set; }
        
        /// <summary>
        /// Received quantity for specified item code and batch.
        /// </summary>
        /// <value>Received quantity</value>
        public double? ReceivedQuantityIXVIVAN { get; set; }
        
        /// <summary>
        /// Colli number for specified item code and batch.
        /// </summary>
        /// <value>Colli number</value>
        public string ColliNumber { get; set; }
    }
}
