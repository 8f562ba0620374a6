using System;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class SerialNumberDetails
    {
        /// <summary>
        /// SystemSerialNumber may be absent while TordeniaInternalKey is always set.
        /// </summary>
        public int TordeniaInternalKey { get; set; }

        public int? SystemSerialNumber { get; set; }
    }
}
