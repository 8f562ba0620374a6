/*
 * Serializable carrier for receiving one logistic unit in the IXVIVAN flow: its identifiers (LUID,
 * master LUID, SSCC, supplier pallet number), the items on it, target location and lock options, a
 * reason, and the IXVIVAN container, invoice and colli values. It holds no logic; every property
 * is a plain get/set, and the item collection starts empty rather than null.
 */
using System;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Collections.ObjectModel;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.IXVIVAN.DataObjects
{
    [Serializable]
    public class LogisticUnitGoodsReceiptIXVIVAN
    {
        /// <summary>
        /// Starts as an empty collection, but the public setter can replace it, including with
        /// null.
        /// </summary>
        private Collection<LogisticUnitItemGoodReceiptIXVIVAN> m_itemsOnLogisticUnit = null;
        /// <summary>
        /// Null until assigned; no LUID is created or looked up in this class.
        /// </summary>
        private int? m_logisticUnitId = null;
        private string m_sscc;
        private string m_supplierPalletNumber = null;
        private string m_colliNumberIXVIVAN = null;
        private string m_invoiceIXVIVAN = null;
        private string m_containerIXVIVAN = null;
        public LogisticUnitGoodsReceiptIXVIVAN()
        {
            m_itemsOnLogisticUnit = new Collection<LogisticUnitItemGoodReceiptIXVIVAN>();
        }

        public int? LogisticUnitId
        {
            get { return m_logisticUnitId; }
            set { m_logisticUnitId = value; }
        }

        /// <summary>
        /// MasterLUID is an auto-property, unlike the field-backed identifiers around it, and
        /// likewise defaults to null.
        /// </summary>
        public int? MasterLUID { get; set; }

        public string SSCC
        {
            get { return m_sscc; }
            set { m_sscc = value; }
        }

        public string SupplierPalletNumber
        {
            get { return m_supplierPalletNumber; }
            set { m_supplierPalletNumber = value; }
        }

        public Collection<LogisticUnitItemGoodReceiptIXVIVAN> ItemsOnLogisticUnit
        {
            get { return m_itemsOnLogisticUnit; }
            set { m_itemsOnLogisticUnit = value; }
        }

        public string SpecificLocationCode { get; set; }
        public bool IsMoveToLockedStockLocation { get; set; }

        public bool AllowReceptionWithoutLUID { get; set; }

        public ReasonInfo Reason { get; set; }

        public string ColliNumberIXVIVAN
        {
            get { return m_colliNumberIXVIVAN; }
            set { m_colliNumberIXVIVAN = value;}
        }

        public string InvoiceIXVIVAN
        {
            get { return m_invoiceIXVIVAN; }
            set { m_invoiceIXVIVAN = value;}
        }
   
        public string ContainerIXVIVAN 
        {
            get { return m_containerIXVIVAN; } 
            set { m_containerIXVIVAN = value;} 
        }
    }
}
