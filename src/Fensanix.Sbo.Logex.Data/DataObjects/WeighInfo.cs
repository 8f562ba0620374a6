/*
 * Serializable settings and result for a weighing: item and scale units, the decimals for the
 * scale unit, an optional scale coefficient, the scale data, command strings for tare, zero and
 * weigh, a result format, a scale code, a scale count, a location and the weighed quantity.
 */
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class WeighInfo
    {
        // Constructors

        public WeighInfo()
        {

        }

        // Properties

        public String ItemUom { get; set; }

        public String LocationCode { get; set; }

        public Double Quantity { get; set; }

        public Double? ScaleCoefficient { get; set; }

        public TordeniaOseScale ScaleData { get; set; }

        public String ScaleUom { get; set; }

        public Int32 ScaleUomDecimals { get; set; }

        public String TareCommand { get; set; }

        public String ZeroCommand { get; set; }

        public String WeighResultFormat { get; set; }

        public String WeighCommand { get; set; }

        public String ScaleCode { get; set; }

        public Int32 NumberOfScales { get; set; }
    }
}
