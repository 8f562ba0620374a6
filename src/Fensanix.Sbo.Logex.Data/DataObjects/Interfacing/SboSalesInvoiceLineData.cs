/*
 * Describes one sales invoice line with discounted and undiscounted prices, VAT, a base document
 * link, user fields and a nested line list, and can clone itself by binary serialization.
 */
using Fensanix.Foundation.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;

namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
    #region 0.1_Members
    [Serializable]
    public class SboSalesInvoiceLineData
    {
        #region Properties

        public int LineNr { get; set; }

        public string ItemCode { get; set; }

        public string ItemDescr { get; set; }

        public double Quantity { get; set; }

        public string Uom { get; set; }

        public double UnitPriceWithDiscount { get; set; }

        public double VatPct { get; set; }

        public string VatCode { get; set; }

        public double DiscPct { get; set; }

        public string Currency { get; set; }

        public double LineTotal { get; set; }

        public double PriceBeforeDiscount { get; set; }

        public double LineVat { get; set; }

        /// <summary>
        /// BaseType, BaseLine, BaseEntry and BaseDocNum are plain ints, so each reads 0 on a line
        /// where it was never set.
        /// </summary>
        public int BaseType { get; set; }

        public int BaseLine { get; set; }

        public int BaseEntry { get; set; }

        public int BaseDocNum { get; set; }

        public string BaseRef { get; set; }

        public string WarehouseCode { get; set; }
        
        public TordeniaDictionary<string, object> UserFields { get { return m_userFields; } }

        /// <summary>
        /// Writes this line, with its UserFields and Lines, into memory through a BinaryFormatter
        /// and reads it back, so the result shares no collection with the original. Serialize
        /// throws if anything reachable is not marked serializable.
        /// </summary>
        public SboSalesInvoiceLineData DeepCopy()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();

                bf.Serialize(ms, this);
                // Needed because Serialize leaves the position at the end of the stream.
                ms.Seek(0, SeekOrigin.Begin);
                return (SboSalesInvoiceLineData)bf.Deserialize(ms);
            }
        }

        public List<TordeniaDocumentLineData> Lines { get { return m_lines; } }

        #endregion

        #region Fields

        private List<TordeniaDocumentLineData> m_lines = new List<TordeniaDocumentLineData>();

        private TordeniaDictionary<string, object> m_userFields = new TordeniaDictionary<string, object>();

        #endregion
        #endregion
    }
}
