using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using Fensanix.Foundation.Data;
using Fensanix.Sbo.Logex.Data.Attributes;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// The base class for the pick location and store location classes
    /// </summary>
    [Serializable()]
    [TordeniaOse(true, false, false)]
    public abstract class TordeniaOseStorageLocationBase : TordeniaOseBase
    {
        #region MEMBERS

        /// <summary>
        /// Holds the shared storage location record. Nearly every property below reads from it
        /// without a null check, so it must be set before any of them are used: ReadXml sets it, or
        /// it is assigned through OseStorageLocation.
        /// </summary>
        private TordeniaOseStorageLocationGeneral m_storageLocation;

        #endregion MEMBERS

        /// <summary>
        /// This element name has to match on both sides: WriteXml writes it and ReadXml looks for
        /// it.
        /// </summary>
        private const string ISACTIVE_NAME = "Active";

        protected internal TordeniaOseStorageLocationBase()
        {
        }

        #region PROPERTIES

        /// <summary>
        /// The code of this storage location.
        /// </summary>
        [SboColumnDefinition("Code", IsPrimaryKey = true)]
        [Browsable(false)]
        public override string Code
        {
            get { return base.Code; }
            set
            {
                // The code is kept in sync on both objects. When the inner location is not
                // attached yet, only the base code is set. A location attached later does not get
                // this value automatically.
                base.Code = value;
                if (m_storageLocation != null)
                {
                    m_storageLocation.Code = value;
                }
            }
        }

        /// <summary>
        /// The name of this storage location.
        /// </summary>
        [SboColumnDefinition("Name")]
        [Browsable(false)]
        public override string Name
        {
            get { return base.Name; }
            set
            {
                // Name works the same way as Code: the inner location is updated only if it is
                // already attached.
                base.Name = value;
                if (m_storageLocation != null)
                {
                    m_storageLocation.Name = value;
                }
            }
        }

        /// <summary>
        /// Indicates whether this storage location is active.
        /// </summary>
        [Description("Indicates whether this storage location is active.")]
        public bool IsActive
        {
            // This property and most of those below throw NullReferenceException when no inner
            // location is attached. Only Code and Name check for null.
            get { return m_storageLocation.IsActive; }
            set { m_storageLocation.IsActive = value; }
        }

        /// <summary>
        /// Indicates whether this storage location is a pick location.
        /// </summary>
        [Description("Indicates whether this storage location is a pick location.")]
        public bool IsPickLocation
        {
            get { return m_storageLocation.IsPickLocation; }
            set { m_storageLocation.IsPickLocation = value; }
        }

        /// <summary>
        /// Indicates the sequence.
        /// </summary>
        [Description("Indicates the sequence.")]
        public int Sequence
        {
            get { return m_storageLocation.Sequence; }
            set { m_storageLocation.Sequence = value; }
        }

        /// <summary>
        /// Indicates whether this storage location can be lined up.
        /// </summary>
        [Description("Indicates whether this storage location can be lined up.")]
        public bool CanBeLinedUp
        {
            get { return m_storageLocation.CanBeLinedUp; }
            set { m_storageLocation.CanBeLinedUp = value; }
        }

        /// <summary>
        /// Swapping the inner location does not copy Code or Name into it. The caller must keep
        /// those in line.
        /// </summary>
        protected internal TordeniaOseStorageLocationGeneral OseStorageLocation
        {
            get { return m_storageLocation; }
            set { m_storageLocation = value; }
        }

        /// <summary>
        /// The maximum quantity that can be stored on the location.
        /// </summary>
        [Description("The maximum quantity that can be stored on the location.")]
        public double? MaximumQuantity
        {
            get { return m_storageLocation.MaximumQuantity; }
            set { m_storageLocation.MaximumQuantity = value; }
        }

        /// <summary>
        /// The maximum nr. of log. units that can be stored on the location
        /// </summary>
        [Description("The maximum nr. of log. units that can be stored on the location")]
        public int? MaximumLogisticUnits
        {
            get { return m_storageLocation.MaximumLogisticUnits; }
            set { m_storageLocation.MaximumLogisticUnits = value; }
        }

        /// <summary>
        /// Indicates whether this storage location can be counted during cycle counting.
        /// </summary>
        [Description("Indicates whether this storage location can be counted during cycle counting.")]
        public bool AllowCountDuringCycleCount
        {
            get { return m_storageLocation.AllowCountDuringCycleCount; }
            set { m_storageLocation.AllowCountDuringCycleCount = value; }
        }

        /// <summary>
        /// Indicates whether this storage location can be counted during other operation.
        /// </summary>
        [Description("Indicates whether this storage location can be counted during other operation.")]
        public bool AllowCountDuringOtherOperation
        {
            get { return m_storageLocation.AllowCountDuringOtherOperation; }
            set { m_storageLocation.AllowCountDuringOtherOperation = value; }
        }

        /// <summary>
        /// Indicates whether this storage location needs to be counted.
        /// </summary>
        [Description("Indicates whether this storage location needs to be counted.")]
        public bool NeedsToBeCounted
        {
            get { return m_storageLocation.NeedsToBeCounted; }
            set { m_storageLocation.NeedsToBeCounted = value; }
        }

        /// <summary>
        /// Indicates whether this storage location is locked by a user.
        /// </summary>
        [Description("Indicates whether this storage location is locked by a user.")]
        public int? LockedBy
        {
            get { return m_storageLocation.LockedBy; }
            set { m_storageLocation.LockedBy = value; }
        }

        /// <summary>
        /// Indicates whether this storage location needs to be counted after number of days.
        /// </summary>
        [Description("Indicates whether this storage location needs to be counted after number of days.")]
        public int CountAfterNumberOfDays
        {
            get { return m_storageLocation.CountAfterNumberOfDays; }
            set { m_storageLocation.CountAfterNumberOfDays = value; }
        }

        /// <summary>
        /// Indicates whether this storage location needs to be counted after number of operations.
        /// </summary>
        [Description("Indicates whether this storage location needs to be counted after number of operations.")]
        public int CountAfterNumberOfOperations
        {
            get { return m_storageLocation.CountAfterNumberOfOperations; }
            set { m_storageLocation.CountAfterNumberOfOperations = value; }
        }

        /// <summary>
        /// Indicates whether this storage location needs to be empty for move.
        /// </summary>
        [Description("Indicates whether this storage location needs to be empty for move.")]
        public bool BlockMoveWhenNotEmpty
        {
            get { return m_storageLocation.BlockMoveWhenNotEmpty; }
            set { m_storageLocation.BlockMoveWhenNotEmpty = value; }
        }
        
        /// <summary>
        /// Show warning on adding a different item or lot than present.
        /// </summary>
        [Description("Show warning on adding a different item or lot than present.")]
        public TordeniaBlockOnDifferentItemOrBatch WarnOnAddingDifferentItemOrLot
        {
            get { return m_storageLocation.WarnOnAddingDifferentItemOrLot; }
            set { m_storageLocation.WarnOnAddingDifferentItemOrLot = value; }
        }

        /// <summary>
        /// Indicates the type of this storage location.
        /// </summary>
        [Description("Indicates the type of this storage location.")]
        public string LocationType
        {
            get { return m_storageLocation.LocationType; }
            set { m_storageLocation.LocationType = value; }
        }

        /// <summary>
        /// Consumption needs to be booked directly (ProductionManager)
        /// </summary>
        [Description("Consumption needs to be booked directly (ProductionManager)")]
        public bool DirectConsumptionOnProductionManager
        {
            get { return m_storageLocation.DirectConsumptionOnProductionManager; }
            set { m_storageLocation.DirectConsumptionOnProductionManager = value; }
        }

        /// <summary>
        /// Quality status code stock on this location should have.
        /// </summary>
        [Description("Quality status code stock on this location should have.")]
        public string QualityStatusCode
        {
            get { return m_storageLocation.QualityStatusCode; }
            set { m_storageLocation.QualityStatusCode = value; }
        }

        /// <summary>
        /// Indicates whether stock on these locations can be taken in account for pick list proposals
        /// </summary>
        [Description("Indicates whether stock on these locations can be taken in account for pick list proposals")]
        public bool BlockStockFromBeingUsedOnProposal
        {
            get { return m_storageLocation.BlockStockFromBeingUsedOnProposal; }
            set { m_storageLocation.BlockStockFromBeingUsedOnProposal = value; }
        }

        /// <summary>
        /// The item storage location type. This is used for the directed put away functionality.
        /// </summary>
        public string ItemStorageLocationType
        {
            get { return m_storageLocation.ItemStorageLocationType; }
            set { m_storageLocation.ItemStorageLocationType = value; }
        }

        /// <summary>
        /// The put away zones collection.
        /// </summary>
        [Description("The put away zones collection.")]
        public CollectionWithDispose<TordeniaLinkLocationPutAwayZone> PutAwayZones
        {
            // Returns the inner location's own collection, so changes made through either object
            // are the same changes.
            get { return m_storageLocation.PutAwayZones; }
        }

        /// <summary>
        /// Indicates whether this storage location is priority for picking.
        /// </summary>
        [Description("Indicates whether this storage location is priority for picking.")]
        public bool PriorityPicking
        {
            get { return m_storageLocation.PriorityPicking; }
            set { m_storageLocation.PriorityPicking = value; }
        }

        public string VerificationCode
        {
            get { return m_storageLocation.VerificationCode; }
            set { m_storageLocation.VerificationCode = value; }
        }
        #endregion PROPERTIES
        #region IXmlSerializable Members

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer when there is no schema.
        /// </summary>
        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            // The base reads its own elements first, so the reader is positioned after them when
            // the Active element is checked.
            base.ReadXml(reader);
            // A fresh inner location is created on every read. Any settings held before are
            // dropped, and every field except IsActive comes back with its default. Code and Name
            // from the base read are not copied into it.
            m_storageLocation = new TordeniaOseStorageLocationGeneral();
            // The Active element is optional. If the next node is anything else, IsActive stays
            // false.
            if (reader.NodeType == XmlNodeType.Element && reader.LocalName == ISACTIVE_NAME)
            {
                string tmpActive = reader.ReadElementContentAsString();
                // "1" and "true" in any case count as true; anything else, including "yes", counts
                // as false. WriteXml writes bool.ToString(), giving "True" or "False", which reads
                // back correctly.
                m_storageLocation.IsActive = tmpActive == "1" || tmpActive.ToLower() == "true" ? true : false;
                // Moves the reader to the next element so later reads start at a known node.
                base.ReadUntilNextElement(reader);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            // Written after the base elements, in the same order ReadXml expects. Only IsActive is
            // serialized; the other location settings are not.
            writer.WriteElementString(ISACTIVE_NAME, m_storageLocation.IsActive.ToString());
        }

        #endregion
    }
}
