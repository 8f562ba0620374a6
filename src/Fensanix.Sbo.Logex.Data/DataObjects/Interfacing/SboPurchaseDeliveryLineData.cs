/*
 * Describes one line of a purchase delivery, including its base document link, batch data, user
 * fields and a nested line list, and can clone itself by binary serialization.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using System;
using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
    #region 0.1_Members
    [Serializable]
    public class SboPurchaseDeliveryLineData
    {
        public int LineNr { get; set; }

        public string ItemCode { get; set; }

        public string ItemDescr { get; set; }

        public double Quantity { get; set; }

        public string Uom { get; set; }

        public double UnitPrice { get; set; }

        public double VatPct { get; set; }

        public string VatCode { get; set; }

        public double DiscPct { get; set; }

        public string Currency { get; set; }

        public double LineTotal { get; set; }

        public double PriceBeforeDiscount { get; set; }

        public double LineVat { get; set; }

        public string WarehouseCode { get; set; }

        /// <summary>
        /// Nullable, unlike BaseLine, BaseEntry and BaseDocNum, which read 0 when never set; only
        /// this member can tell "unset" apart from 0.
        /// </summary>
        public int? BaseType { get; set; }

        public int BaseLine { get; set; }
        
        public int BaseEntry { get; set; }

        public int BaseDocNum { get; set; }

        public string BaseRef { get; set; }

        public string BatchNumber { get; set; }

        public DateTime? BestBeforeDate { get; set; }

        public int? ShippingMethod { get; set; }

        public TordeniaDictionary<string, object> UserFields { get { return m_userFields; } }

        /// <summary>
        /// A nested list held by the line itself. It is created empty by its initializer and has no
        /// setter, so callers add to it rather than replace it.
        /// </summary>
        public List<TordeniaDocumentLineData> Lines { get { return m_lines; } }

        /// <summary>
        /// Round-trips the whole object through a BinaryFormatter, so the copy gets its own
        /// UserFields and Lines instances. Serialize throws if any object reachable from the line,
        /// such as an entry in those collections, is not marked serializable.
        /// </summary>
        public SboPurchaseDeliveryLineData DeepCopy()
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                bf.Serialize(ms, this);
                // Serialize leaves the position at the end of the stream, so without this rewind
                // Deserialize would find no data.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                return (SboPurchaseDeliveryLineData)bf.Deserialize(ms);
            }
        }

        #region Fields
        private TordeniaDictionary<string, object> m_userFields = new TordeniaDictionary<string, object>();

        private List<TordeniaDocumentLineData> m_lines = new List<TordeniaDocumentLineData>();
        #endregion
        #endregion
    }
}
