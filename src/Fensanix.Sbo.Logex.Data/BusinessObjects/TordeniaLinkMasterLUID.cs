/*
 * Declares a serializable business object, served by TordeniaLinkMasterLUIDProvider and keyed
 * through TordeniaDataInternalKey, that pairs a MasterLUID with a LUID in each row.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// user data container for TordeniaLinkMasterLUID.
    /// </summary>
    [Serializable()]
    [SboTableDefinition("TORDENIA_LMLU")]
    [SboBusinessObject(typeof(TordeniaLinkMasterLUIDProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaLinkMasterLUID : TordeniaDataInternalKey
    {
        /// <summary>
        /// Neither column is a key here, so several rows may share one MasterLUID and link it to
        /// different LUIDs.
        /// </summary>
        [SboColumnDefinition("MasterLUID", CanBeNull = true)]
        public Int32 MasterLUID { get; set; }

        [SboColumnDefinition("LUID", CanBeNull = true)]
        public Int32 LUID { get; set; }

    }
}
