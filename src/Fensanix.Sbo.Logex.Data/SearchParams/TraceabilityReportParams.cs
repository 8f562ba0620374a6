/*
 * Gathers the inputs for a traceability report as auto-properties: the add-on and form context,
 * item, barcode, serial and batch identifiers, a date window and a direction flag. All of them
 * start null or false.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.SboGui;

namespace Fensanix.Sbo.Logex.Data.SearchParams
{
    public class TraceabilityReportParams
    {
        public SboAddOn AddOn { get; set; }
        public bool IsEmbeddedInSboForm { get; set; }

        public string ItemCode { get; set; }
        public string Barcode { get; set; }
        public string SerialNumber { get; set; }
        public string BatchNumber { get; set; }
        public string BatchNumber2 { get; set; }
        public string ProductionLineCode { get; set; }

        public DateTime? DateFrom { get; set; }
        public DateTime? DateTill { get; set; }

        public bool IsBackwards { get; set; }

        public IList<int> ItemGroups { get; set; }
        public IList<string> SboWarehouses { get; set; }
    }
}
