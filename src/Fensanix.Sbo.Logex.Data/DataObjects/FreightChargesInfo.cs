/*
 * Serializable freight charge line holding a numeric freight code, a tax code and a cost.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class FreightChargesInfo
    {
        public FreightChargesInfo()
        {

        }

        public int FreightCode { get; set; }

        public string TaxCode { get; set; }

        public double FreightCost { get; set; }
    }
}
