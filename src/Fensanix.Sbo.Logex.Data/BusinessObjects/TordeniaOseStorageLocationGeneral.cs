using System;
using System.ComponentModel;
using System.Xml.Serialization;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// This class is an Object-SAP representation of Fensanix's Logex WMS - Storage Location.
    /// The TordeniaOseStorageLocation has a Code and a Name. Storage locations can then be used to specify the target location for put away or source location for picking.
    /// The TordeniaOseStorageLocation is used as master data. The Code and Name define the barcode and description that needs to be scanned in the screens.
    /// Example code and name: Location A1-1-1
    /// </summary>
    [SboObjectType("TORDENIA_OSSL"),
        SboTableDefinition("TORDENIA_OSSL"),
        SboBusinessObject(typeof(TordeniaOseStorageLocationGeneralProvider), true)]
    public class TordeniaOseStorageLocationGeneral : TordeniaUserTableMasterData
    {
        #region MEMBERS

        private bool m_isActive;
        private bool m_isPickLocation;
        /// <summary>
        /// Sequence defaults to 0 and is saved as not null, so an unset location is stored with
        /// sequence 0.
        /// </summary>
        private int m_sequence = 0;
        private bool m_canBeLinedUp = false;
        /// <summary>
        /// Null here means no quantity limit is stored; the column allows null.
        /// </summary>
        private double? m_maximumQuantity;
        private bool m_allowCountDuringOtherOperation;
        private bool m_allowCountDuringCycleCount;
        private bool m_needsToBeCounted;
        /// <summary>
        /// These two counters are plain ints with default 0, and their columns are not null, so an
        /// unset location is saved with 0 for both.
        /// </summary>
        private int m_countAfterNumberOfOperations;
        private int m_countAfterNumberOfDays;
        /// <summary>
        /// Null means no user holds a lock. The value is treated as a user id only by the callers
        /// that set it.
        /// </summary>
        private int? m_lockedBy;
        private bool m_blockMoveWhenNotEmpty;
        private string m_locationType;
        private TordeniaBlockOnDifferentItemOrBatch m_warnOnAddingDifferentItemOrLot;
        private bool m_directConsumptionOnProductionManager;
        /// <summary>
        /// The field name differs from its property: it backs BlockStockFromBeingUsedOnProposal. A
        /// true value keeps stock on this location out of pick list proposals.
        /// </summary>
        private bool m_isNotPickableLocation;
        private bool m_priorityPicking;

        // BO collection
        private CollectionWithDispose<TordeniaLinkLocationPutAwayZone> m_putAwayZones;

        #endregion MEMBERS
        
        #region CONSTRUCTOR

        /// <summary>
        /// The put-away zone collection is created up front. PutAwayZones has no setter, so callers
        /// always get this same instance and never null.
        /// </summary>
        public TordeniaOseStorageLocationGeneral()
        {
            // CollectionWithDispose is used, so the zone links in it are released through the
            // collection.
            m_putAwayZones = new CollectionWithDispose<TordeniaLinkLocationPutAwayZone>();
        }

        #endregion CONSTRUCTOR

        #region PROPERTIES

        /// <summary>
        /// Indicates whether this storage location is active.
        /// </summary>
        [Description("Indicates whether this storage location is active.")]
        [SboColumnDefinition("IsActive", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsActive
        {
            get { return m_isActive; }
            set { m_isActive = value; }
        }

        /// <summary>
        /// Indicates whether this storage location is a pick location.
        /// </summary>
        [Description("Indicates whether this storage location is a pick location.")]
        [SboColumnDefinition("IsPickLoc", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsPickLocation
        {
            get { return m_isPickLocation; }
            set { m_isPickLocation = value; }
        }

        /// <summary>
        /// Indicates the sequence.
        /// </summary>
        [Description("Indicates the sequence.")]
        [SboColumnDefinition("Sequence", CanBeNull=false)]
        public int Sequence
        {
            get { return m_sequence; }
            set { m_sequence = value; }
        }

        /// <summary>
        /// Indicates whether this storage location can be lined up.
        /// </summary>
        [Description("Indicates whether this storage location can be lined up.")]
        [SboColumnDefinition("CanBeLinedUp", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool CanBeLinedUp
        {
            get { return m_canBeLinedUp; }
            set { m_canBeLinedUp = value; }
        }

        /// <summary>
        /// The maximum quantity that can be stored on the location.
        /// </summary>
        [Description("The maximum quantity that can be stored on the location.")]
        [SboColumnDefinition("MaximumQuantity", CanBeNull = true)]
        public double? MaximumQuantity
        {
            get { return m_maximumQuantity; }
            set { m_maximumQuantity = value; }
        }

        /// <summary>
        /// The maximum nr. of log. units that can be stored on the location
        /// </summary>
        [Description("The maximum nr. of log. units that can be stored on the location")]
        [SboColumnDefinition("MaxLogUnits", CanBeNull = true)]
        public int? MaximumLogisticUnits
        { get; set; }

        /// <summary>
        /// Indicates whether this storage location can be counted during other operation.
        /// </summary>
        [Description("Indicates whether this storage location can be counted during other operation.")]
        [SboColumnDefinition("AllowCountDuringOtherOperation", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AllowCountDuringOtherOperation
        {
            get { return m_allowCountDuringOtherOperation; }
            set { m_allowCountDuringOtherOperation = value; }
        }

        /// <summary>
        /// Indicates whether this storage location can be counted during cycle count.
        /// </summary>
        [Description("Indicates whether this storage location can be counted during cycle count.")]
        [SboColumnDefinition("AllowCountDuringCycleCount", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AllowCountDuringCycleCount
        {
            get { return m_allowCountDuringCycleCount; }
            set { m_allowCountDuringCycleCount = value; }
        }

        /// <summary>
        /// Indicates whether this storage location needs to be counted.
        /// </summary>
        [Description("Indicates whether this storage location needs to be counted.")]
        [SboColumnDefinition("NeedsToBeCounted", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool NeedsToBeCounted
        {
            get { return m_needsToBeCounted; }
            set { m_needsToBeCounted = value; }
        }

        /// <summary>
        /// Indicates whether this storage location needs to be counted after number of days.
        /// </summary>
        [Description("Indicates whether this storage location needs to be counted after number of days.")]
        [SboColumnDefinition("CountAfterNumberOfDays", CanBeNull = false)]
        public int CountAfterNumberOfDays
        {
            get { return m_countAfterNumberOfDays; }
            set { m_countAfterNumberOfDays = value; }
        }

        /// <summary>
        /// Indicates whether this storage location needs to be counted after number of operations.
        /// </summary>
        [Description("Indicates whether this storage location needs to be counted after number of operations.")]
        [SboColumnDefinition("CountAfterNumberOfOperations", CanBeNull=false)]
        public int CountAfterNumberOfOperations
        {
            get { return m_countAfterNumberOfOperations; }
            set { m_countAfterNumberOfOperations = value; }
        }

        /// <summary>
        /// Indicates whether this storage location is locked by a user.
        /// </summary>
        [Description("Indicates whether this storage location is locked by a user.")]
        [SboColumnDefinition("LockedBy", CanBeNull = true)]
        public int? LockedBy
        {
            get { return m_lockedBy; }
            set { m_lockedBy = value; }
        }

        /// <summary>
        /// Indicates whether this storage location needs to be empty for move.
        /// </summary>
        [Description("Indicates whether this storage location needs to be empty for move.")]
        [SboColumnDefinition("BlockMoveWhenNotEmpty", CanBeNull=false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool BlockMoveWhenNotEmpty
        {
            get { return m_blockMoveWhenNotEmpty; }
            set { m_blockMoveWhenNotEmpty = value; }
        }

        /// <summary>
        /// Show warning on adding a different item or lot than present.
        /// </summary>
        [Description("Show warning on adding a different item or lot than present.")]
        [SboColumnDefinition("WarnOnAddingDifferentItemOrLot", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaBlockOnDifferentItemOrBatchTypeConverter))]
        public TordeniaBlockOnDifferentItemOrBatch WarnOnAddingDifferentItemOrLot
        {
            get { return m_warnOnAddingDifferentItemOrLot; }
            set { m_warnOnAddingDifferentItemOrLot = value; }
        }

        /// <summary>
        /// The type of the location.
        /// </summary>
        [Description("The type of the location.")]
        [SboColumnDefinition("LocationType", CanBeNull=true)]
        public string LocationType
        {
            get { return m_locationType; }
            set { m_locationType = value; }
        }

        /// <summary>
        /// Indicates if consumption needs to be booked directly (ProductionManager)
        /// </summary>
        [Description("Indicates if consumption needs to be booked directly (ProductionManager)")]
        [SboColumnDefinition("DirectConsumptionOnProductionManager", CanBeNull=false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool DirectConsumptionOnProductionManager
        {
            get { return m_directConsumptionOnProductionManager; }
            set { m_directConsumptionOnProductionManager = value; }
        }

        /// <summary>
        /// Quality status code stock on this location should have
        /// </summary>
        [Description("Quality status code stock on this location should have")]
        [SboColumnDefinition("QualityStatusCode", CanBeNull = true)]
        public string QualityStatusCode
        { get; set; }

        /// <summary>
        /// Indicates whether stock on these locations can be taken in account for pick list proposals
        /// </summary>
        [Description("Indicates whether stock on these locations can be taken in account for pick list proposals")]
        [SboColumnDefinition("BlockStockFromBeingUsedOnProposal", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool BlockStockFromBeingUsedOnProposal
        {
            // Reads the field named m_isNotPickableLocation. Renaming the property does not change
            // which field holds the value.
            get { return m_isNotPickableLocation; }
            set { m_isNotPickableLocation = value; }
        }

        /// <summary>
        /// The item storage location type. This is used for the directed put away functionality.
        /// </summary>
        [Description("The item storage location type. This is used for the directed put away functionality.")]
        [SboColumnDefinition("ItemStorageLocationType", CanBeNull = true)]
        public string ItemStorageLocationType
        { get; set; }

        /// <summary>
        /// The put away zones collection.
        /// </summary>
        [Description("The put away zones collection.")]
        [TordeniaLinesAttribute("\"BelongsTo\", \"Sequence\"")]
        public CollectionWithDispose<TordeniaLinkLocationPutAwayZone> PutAwayZones
        {
            // Lines are loaded ordered by BelongsTo, then Sequence, as set in the attribute.
            // Reordering the collection in memory does not change that load order.
            get { return m_putAwayZones; }
        }

        /// <summary>
        /// Indicates whether this storage location is priority for picking.
        /// </summary>
        [Description("Indicates whether this storage location is priority for picking.")]
        [SboColumnDefinition("PriorityPicking", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool PriorityPicking
        {
            get { return m_priorityPicking; }
            set { m_priorityPicking = value; }
        }

        /// <summary>
        /// Barcode etc
        /// </summary>
        [SboColumnDefinition("VerificationCode", CanBeNull = true)]
        public string VerificationCode
        { get; set; }
        #endregion PROPERTIES
    }
}
