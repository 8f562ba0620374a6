/*
 * Holds a container reception header as plain properties; ReceptionDate and LineCount are
 * nullable, so a missing value stays null.
 */
using System;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.BelriLor.DataObjects.Interfacing
{
    public class TordeniaContainerReceptionHeaderData
    {
        public string ContainerNr { get; set; }
        public string WarehouseCode { get; set; }
        public string Status { get; set; }
        public DateTime? ReceptionDate { get; set; }
        public int? LineCount { get; set; }
    }
}
