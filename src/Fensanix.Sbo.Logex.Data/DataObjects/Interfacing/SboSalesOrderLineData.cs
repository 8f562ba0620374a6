/*
 * Describes one sales order line with an optional price and discount, batch data, free text,
 * serial numbers, user fields and export figures. It clones itself through a binary serialization
 * round trip. An implicit operator converts the same-named line type from the Shared.DataObjects
 * namespace into this form.
 */
using Fensanix.Foundation.Collections;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
    #region 0.1_Members
    [Serializable]
    public class SboSalesOrderLineData
    {
        /// <summary>
        /// A public struct field whose members can be assigned in place; the conversion below
        /// leaves it at its default.
        /// </summary>
        public SboSalesOrderLineData.DataExportData DataExport;
        public int LineNr { get; set; }

        public string ItemCode { get; set; }

        public string ItemDescr { get; set; }

        public double Quantity { get; set; }

        public string Uom { get; set; }

        public double? UnitPrice { get; set; }

        public string VatCode { get; set; }

        public double VatPct { get; set; }

        public double? DiscPct { get; set; }

        public string WarehouseCode { get; set; }

        public string BatchNumber { get; set; }

        public DateTime? BestBeforeDate { get; set; }

        public int? ShippingMethod { get; set; }

        public string FreeText { get; set; }

        /// <summary>
        /// Getter-only over a field created empty, so a new line starts with no serial numbers and
        /// callers add them in place.
        /// </summary>
        public Collection<string> SerialNumbers { get { return m_serialNumbers; } }
        public TordeniaDictionary<string, object> UserFields { get { return m_userFields; } }
        /// <summary>
        /// Produces an independent copy, including new SerialNumbers and UserFields instances, by
        /// serializing into memory, rewinding and deserializing. Serialize throws if any reachable
        /// object is not marked serializable.
        /// </summary>
        public SboSalesOrderLineData DeepCopy()
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                bf.Serialize(ms, this);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                return (SboSalesOrderLineData)bf.Deserialize(ms);
            }
        }

        /// <summary>
        /// Lets a Shared.DataObjects line be used where this line type is expected, without a cast;
        /// a null source yields null. Every member except DataExport is filled from the source. The
        /// serial number collection and user field dictionary are filled by assigning the private
        /// fields, since their properties have no setters.
        /// </summary>
        public static implicit operator SboSalesOrderLineData(Fensanix.Sbo.Logex.Shared.DataObjects.SboSalesOrderLineData sboSalesOrderLineData)
        {
            // ToDictionary keys user fields by Name, so a duplicate Name throws ArgumentException
            // and a null Name throws ArgumentNullException during the conversion.
            if(sboSalesOrderLineData != null)
            return new SboSalesOrderLineData
            {
                BatchNumber = sboSalesOrderLineData.BatchNumber,
                BestBeforeDate = sboSalesOrderLineData.BestBeforeDate,
                DiscPct = sboSalesOrderLineData.DiscPct,
                FreeText = sboSalesOrderLineData.FreeText,
                ItemCode = sboSalesOrderLineData.ItemCode,
                ItemDescr = sboSalesOrderLineData.ItemDescr,
                LineNr = sboSalesOrderLineData.LineNr,
                Quantity = sboSalesOrderLineData.Quantity,
                m_serialNumbers = sboSalesOrderLineData.SerialNumbers,
                ShippingMethod = sboSalesOrderLineData.ShippingMethod,
                UnitPrice = sboSalesOrderLineData.UnitPrice,
                Uom = sboSalesOrderLineData.Uom,
                m_userFields = new TordeniaDictionary<string, object>(sboSalesOrderLineData.UserFields.ToDictionary(m => m.Name, m => (object)m.Value)),
                VatCode = sboSalesOrderLineData.VatCode,
                VatPct = sboSalesOrderLineData.VatPct,
                WarehouseCode = sboSalesOrderLineData.WarehouseCode,
            };
            return null;
        }

        #region Fields

        private TordeniaDictionary<string, object> m_userFields = new TordeniaDictionary<string, object>();
        private Collection<string> m_serialNumbers = new Collection<string>();

        #endregion
        #endregion

        #region SboSalesOrderLineData
        /// <summary>
        /// Marked serializable so that the BinaryFormatter in DeepCopy can write the DataExport
        /// field along with the line.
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
