/*
 * Carries per-line LOGEX values alongside a standard document line as a plain mutable property
 * bag. It is marked Serializable so its public state can go through runtime serialization.
 */
using System;
using Fensanix.Sbo.Logex.Data.Extensions;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Additional LOGEX properties of a standard SAP business object document line.
    /// </summary>
    [Serializable]
    public class TordeniaDocumentLineData
    {
        public double Quantity { get; set; }
        public string Uom { get; set; }
        public string QualityStatusCode { get; set; }
        public int? LUID { get; set; }
        public string SSCC { get; set; }
        public string StorageLocationCode { get; set; }
        public string BatchNumber { get; set; }
        public string BatchNumber2 { get; set; }
        public DateTime? ExpiryDate { get; set; }
    }
}
