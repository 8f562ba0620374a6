/*
 * Serializable data holders for goods receipt. DocumentInfoTT and DocumentLineInfoTT extend the
 * shared document types, and the line adds a bolt count and a bolt length.
 * LogisticUnitGoodsReceiptTT describes one logistic unit being received: its identifiers, the item
 * lines on it, the location choice, a reason and an optional unit price. It holds its lines as
 * LogisticUnitItemGoodReceiptTT, which carry the same two bolt values. The classes only store
 * values and neither validate nor derive anything, so callers fill and read them directly.
 */
using System;
using System.Collections.ObjectModel;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;


namespace Fensanix.Sbo.Logex.LanroNix
{
    namespace DataObjects
    {
        #region TordeniaGoodsReceiptTT
        [Serializable]
        public class DocumentInfoTT : DocumentInfo
        {
            private Collection<DocumentLineInfoTT> m_documentLines;

            public DocumentInfoTT()
                : base()
            {
                // Each document starts with an empty, non-null line collection.
                m_documentLines = new Collection<DocumentLineInfoTT>();
            }
        }

        [Serializable]
        public class DocumentLineInfoTT : DocumentLineInfo
        {
            /// <summary>
            /// Bolt count and bolt length for the line, stored as given with no range checks.
            /// </summary>
            private int m_numBolt;
            private double m_boltLngt;

            public int NumBolt
            {
                get
                {
                    return m_numBolt;
                }
                set
                {
                    m_numBolt = value;
                }
            }

            public double BoltLngt
            {
                get
                {
                    return m_boltLngt;
                }
                set
                {
                    m_boltLngt = value;
                }
            }
        }

        [Serializable]
        public class LogisticUnitGoodsReceiptTT
        {
            public LogisticUnitGoodsReceiptTT()
            {
                // The item list starts empty so callers can add lines without a null check, though
                // the setter can still replace it, even with null.
                m_itemsOnLogisticUnit = new Collection<LogisticUnitItemGoodReceiptTT>();
            }

            private Collection<LogisticUnitItemGoodReceiptTT> m_itemsOnLogisticUnit;
            /// <summary>
            /// Nullable, so a unit without an identifier is null rather than zero.
            /// </summary>
            private Nullable<int> m_logisticUnitId;
            private string m_sscc;
            private string m_supplierPalletNumber;

            public Nullable<int> LogisticUnitId
            {
                get
                {
                    return m_logisticUnitId;
                }
                set
                {
                    m_logisticUnitId = value;
                }
            }

            public Nullable<int> MasterLUID { get; set; }

            public string SSCC
            {
                get
                {
                    return m_sscc;
                }
                set
                {
                    m_sscc = value;
                }
            }

            public string SupplierPalletNumber
            {
                get
                {
                    return m_supplierPalletNumber;
                }
                set
                {
                    m_supplierPalletNumber = value;
                }
            }

            public Collection<LogisticUnitItemGoodReceiptTT> ItemsOnLogisticUnit
            {
                get
                {
                    return m_itemsOnLogisticUnit;
                }
                set
                {
                    m_itemsOnLogisticUnit = value;
                }
            }

            public string SpecificLocationCode { get; set; }

            public bool IsMoveToLockedStockLocation { get; set; }

            public bool AllowReceptionWithoutLUID { get; set; }

            public Fensanix.Sbo.Logex.Data.DataObjects.ReasonInfo Reason { get; set; }

            /// <summary>
            /// Nullable: null means no price was supplied, which is different from a price of zero.
            /// </summary>
            public double? UnitPrice { get; set; }
        }

        /// <summary>
        /// Item line on a logistic unit. It extends the shared receipt item with the same two bolt
        /// values as DocumentLineInfoTT, here as auto-properties.
        /// </summary>
        [Serializable]
        public class LogisticUnitItemGoodReceiptTT : LogisticUnitItemGoodReceipt
        {
            public int NumBolt { get; set; }

            public double BoltLngt { get; set; }
        }
        #endregion
    }
}
