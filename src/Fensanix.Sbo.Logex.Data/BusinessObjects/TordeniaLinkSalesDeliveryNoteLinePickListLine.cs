/*
 * Represents one row of the TORDENIA_DLPL table, linking a pick list line to lines of other
 * documents together with the linked quantity. Each reference is held as a document entry and line
 * number pair. Only the pick list document entry, Quantity and QuantityPerUom are declared
 * non-nullable. Every other reference and QuantityUom2 may be null, so a row can point at any
 * subset of the move, delivery note, shipping and stock transfer lines. Properties backed by an
 * explicit private field and auto-properties map to columns the same way, through their
 * attributes.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Serializable lets runtime serializers copy the object's fields, including the hidden backing
    /// fields of the auto-properties below.
    /// </summary>
    [Serializable]
    [SboObjectType("TORDENIA_DLPL")]
    [SboTableDefinition("TORDENIA_DLPL")]
    [SboBusinessObject(typeof(TordeniaLinkSalesDeliveryNoteLinePickListLineProvider), true)]
    public class TordeniaLinkSalesDeliveryNoteLinePickListLine : TordeniaDataInternalKey
    {
        public TordeniaLinkSalesDeliveryNoteLinePickListLine()
            : base()
        {
        }

        /// <summary>
        /// This is the only reference column declared non-nullable. Its line number partner below
        /// is nullable, so a link can name a pick list document without a specific line.
        /// </summary>
        private int m_pickListLineDocEntry;
        /// <summary>
        /// Gets or sets the m_pickListLineDocEntry
        /// </summary>
        [SboColumnDefinition("PickListLineDocEntry", CanBeNull = false)]
        public int PickListLineDocEntry
        {
            get { return m_pickListLineDocEntry; }
            set { m_pickListLineDocEntry = value; }
        }

        private int? m_pickListLineLineNum;
        /// <summary>
        /// Gets or sets the m_pickListLineLineNum
        /// </summary>
        [SboColumnDefinition("PickListLineLineNum", CanBeNull = true)]
        public int? PickListLineLineNum
        {
            get { return m_pickListLineLineNum; }
            set { m_pickListLineLineNum = value; }
        }

        /// <summary>
        /// The move line pair is nullable, like the delivery note, shipping and stock transfer
        /// pairs that follow it.
        /// </summary>
        private int? m_moveLineDocEntry;
        /// <summary>
        /// Gets or sets the m_moveLineDocEntry
        /// </summary>
        [SboColumnDefinition("MoveLineDocEntry", CanBeNull = true)]
        public int? MoveLineDocEntry
        {
            get { return m_moveLineDocEntry; }
            set { m_moveLineDocEntry = value; }
        }

        private int? m_moveLineLineNum;
        /// <summary>
        /// Gets or sets the m_moveLineLineNum
        /// </summary>
        [SboColumnDefinition("MoveLineLineNum", CanBeNull = true)]
        public int? MoveLineLineNum
        {
            get { return m_moveLineLineNum; }
            set { m_moveLineLineNum = value; }
        }

        /// <summary>
        /// Doc entry of delivery note line
        /// </summary>
        [SboColumnDefinition("SalesDeliveryNoteLineDocEntry", CanBeNull = true)]
        public int? SalesDeliveryNoteLineDocEntry { get; set; }

        /// <summary>
        /// Line num of delivery note line
        /// </summary>
        [SboColumnDefinition("SalesDeliveryNoteLineLineNum", CanBeNull = true)]
        public int? SalesDeliveryNoteLineLineNum { get; set; }

        /// <summary>
        /// Doc entry of shipping document
        /// </summary>
        [SboColumnDefinition("TordeniaSalesShippingDocEntry", CanBeNull = true)]
        public int? TordeniaSalesShippingDocEntry { get; set; }

        /// <summary>
        /// Linenum of shipping document
        /// </summary>
        [SboColumnDefinition("TordeniaSalesShippingLineNum", CanBeNull = true)]
        public int? TordeniaSalesShippingLineNum { get; set; }

        /// <summary>
        /// Doc enty of stock transfer
        /// </summary>
        [SboColumnDefinition("StockTransferDocEntry", CanBeNull = true)]
        public int? StockTransferDocEntry { get; set; }

        /// <summary>
        /// Line num of stock transfer
        /// </summary>
        [SboColumnDefinition("StockTransferLineNum", CanBeNull = true)]
        public int? StockTransferLineNum { get; set; }

        /// <summary>
        /// Quantity and QuantityPerUom are plain doubles and default to 0 when not set.
        /// QuantityUom2 is nullable, so null can mean there is no second-unit amount.
        /// </summary>
        private double m_quantity;
        [SboColumnDefinition("Quantity", CanBeNull = false)]
        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        [SboColumnDefinition("QuantityUom2", CanBeNull = true)]
        public double? QuantityUom2 { get; set; }

        private double m_quantityPerUom;
        [SboColumnDefinition("QuantityPerUom", CanBeNull = false)]
        public double QuantityPerUom
        {
            get { return m_quantityPerUom; }
            set { m_quantityPerUom = value; }
        }
    }
}
