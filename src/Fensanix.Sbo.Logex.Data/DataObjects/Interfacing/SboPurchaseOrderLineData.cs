/*
 * Describes one purchase order line with an optional price and discount, batch data, user fields
 * and export figures, and can clone itself by binary serialization.
 */
using Fensanix.Foundation.Collections;
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
    #region 0.1_Members
    [Serializable]
    public class SboPurchaseOrderLineData
    {
        /// <summary>
        /// A public struct field, so its members can be assigned in place on the line. DeepCopy
        /// carries it along by value.
        /// </summary>
        public SboPurchaseOrderLineData.DataExportData DataExport;
        public int LineNr { get; set; }

        public string ItemCode { get; set; }

        public string ItemDescr { get; set; }

        public double Quantity { get; set; }

        public string Uom { get; set; }

        /// <summary>
        /// Nullable like DiscPct, so a missing price stays distinct from a price of 0.
        /// </summary>
        public double? UnitPrice { get; set; }

        public string VatCode { get; set; }

        public double VatPct { get; set; }

        public double? DiscPct { get; set; }

        public string WarehouseCode { get; set; }

        public string BatchNumber { get; set; }

        public DateTime? BestBeforeDate { get; set; }

        public int? ShippingMethod { get; set; }

        public TordeniaDictionary<string, object> UserFields { get { return m_userFields; } }

        /// <summary>
        /// Serializes this line into memory and reads it back after rewinding the stream, which
        /// gives the copy a new UserFields instance. Constructors and setters do not run on the
        /// copy.
        /// </summary>
        public SboPurchaseOrderLineData DeepCopy()
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                bf.Serialize(ms, this);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                return (SboPurchaseOrderLineData)bf.Deserialize(ms);
            }
        }

        #region Fields
        private TordeniaDictionary<string, object> m_userFields = new TordeniaDictionary<string, object>();

        #endregion
        #endregion


        #region SboPurchaseOrderLineData
        /// <summary>
        /// The attribute is required because this struct is a field of a serializable class;
        /// without it the BinaryFormatter in DeepCopy would throw.
        /// </summary>
        [Serializable]
        public struct DataExportData
        {
            public double Discount { get; set; }
            public double UnitPriceDiscounted { get; set; }
            public double LineTotal { get; set; }
            public double LineVAT { get; set; }
        }
        #endregion
    }
}
