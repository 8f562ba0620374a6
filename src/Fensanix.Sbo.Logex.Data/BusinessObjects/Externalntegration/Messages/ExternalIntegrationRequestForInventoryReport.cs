using System.Collections.Generic;
using System.Runtime.Serialization;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Externalntegration.Messages
{
    /// <summary>
    /// This is a WCF data contract, so a renamed or removed field changes the wire format for
    /// existing clients. Fields left unset arrive as null and presumably put no restriction on the
    /// report.
    /// </summary>
    [DataContract]
    public class ExternalIntegrationRequestForInventoryReport : ExternalMessageBase
    {
        /// <summary>
        /// ItemCode from
        /// </summary>
        [DataMember]
        public string ItemCodeFrom;

        /// <summary>
        /// ItemCode to
        /// </summary>
        [DataMember]
        public string ItemCodeTo;

        /// <summary>
        /// Item group
        /// </summary>
        [DataMember]
        public List<int> ItemGroups;

        /// <summary>
        /// Barcode
        /// </summary>
        [DataMember]
        public string BarCode;

        /// <summary>
        /// From - Storage location
        /// </summary>
        [DataMember]
        public string LocationFrom;

        /// <summary>
        /// To - Storage location
        /// </summary>
        [DataMember]
        public string LocationTo;

        /// <summary>
        /// SAP warehouses
        /// </summary>
        [DataMember]
        public List<string> SboWarehouses;

        /// <summary>
        /// From - Batch number
        /// </summary>
        [DataMember]
        public string BatchNumberFrom;

        /// <summary>
        /// To - Batch number
        /// </summary>
        [DataMember]
        public string BatchNumberTo;

        /// <summary>
        /// SSCC
        /// </summary>
        [DataMember]
        public string Sscc;

        /// <summary>
        /// LUID
        /// </summary>
        [DataMember]
        public string Luid;

        /// <summary>
        /// Supplier pallet number
        /// </summary>
        [DataMember]
        public string SupplierPalletNumber;

        /// <summary>
        /// Supplier
        /// </summary>
        [DataMember]
        public string Supplier;

        /// <summary>
        /// Quality status
        /// </summary>
        [DataMember]
        public string QualityStatus;

        /// <summary>
        /// Inventory report grouping option.
        /// </summary>
        [DataMember]
        public InventoryReportGroupByParameter? GroupBy;

        /// <summary>
        /// ItemTransactionalInfoKey of pallet unit
        /// </summary>
        [DataMember]
        public string ItemTransactionalInfoKey;

        /// <summary>
        /// Master LUID of pallet unit
        /// </summary>
        [DataMember]
        public string MasterLuid;

        /// <summary>
        /// Master SCC code of pallet unit
        /// </summary>
        [DataMember]
        public string MasterSSCC;
    }
}
