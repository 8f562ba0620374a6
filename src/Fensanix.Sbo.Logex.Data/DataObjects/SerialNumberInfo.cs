/*
 * Describes one serial number with its key, item, two information texts, optional logistic unit,
 * two batch numbers, best-before date, link key, base document reference and pool code; nullable
 * members are null when not given.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class SerialNumberInfo
    {
        public int SerialKey { get; set; }
        public string ItemCode { get; set; }
        public string SerialNumber { get; set; }
        public string Information1 { get; set; }
        public string Information2 { get; set; }
        public int? LUID { get; set; }
        public int? ItriKey { get; set; }
        public string BatchNumber { get; set; }
        public string BatchNumber2 { get; set; }
        public DateTime? BestBeforeDate { get; set; }
        public int? SerialLinkKey { get; set; }
        public int? BaseEntry { get; set; }
        public int? BaseLine { get; set; }
        public string BaseType { get; set; }
        public string PoolCode { get; set; }
    }
}
