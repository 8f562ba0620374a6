/*
 * Holds one sales delivery line for interfacing, with pricing, tax, warehouse and base document
 * references, its own user field dictionary and nested TordeniaDocumentLineData lines. DeepCopy
 * clones the whole object graph by binary serialization.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;

using System.Runtime.Serialization.Formatters.Binary;

namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
    [Serializable]
    public class SboSalesDeliveryLineData 
    {

        public int LineNr { get; set; }
        public string ItemCode { get; set; }
        public string ItemDescr { get; set; }
        public string FreeText { get; set; }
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
        public int BaseType { get; set; }
        public int BaseLine { get; set; }
        public int BaseEntry { get; set; }
        public int BaseDocNum { get; set; }
        public string BaseRef { get; set; }


        private TordeniaDictionary<string, object> m_userFields = new TordeniaDictionary<string, object>();
        public TordeniaDictionary<string, object> UserFields
        {
            get { return m_userFields; }
        }

        /// <summary>
        /// Nested lines are created empty and have no setter, so callers add to the existing list.
        /// </summary>
        private List<TordeniaDocumentLineData> m_lines = new List<TordeniaDocumentLineData>();
        public List<TordeniaDocumentLineData> Lines
        {
            get { return m_lines; }
        }

        /// <summary>
        /// Serializes this line into memory and reads it back, giving an independent copy of the
        /// user fields and nested lines. Every object reached must be serializable, or Serialize
        /// throws a SerializationException.
        /// </summary>
        public SboSalesDeliveryLineData DeepCopy()
        {
            using (var ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();

                formatter.Serialize(ms, this);
                // Serialize leaves the stream position at the end; rewinding lets Deserialize read
                // from the start.
                ms.Seek(0, SeekOrigin.Begin);

                return (SboSalesDeliveryLineData)formatter.Deserialize(ms);
            }
        } 
        
    }
}
