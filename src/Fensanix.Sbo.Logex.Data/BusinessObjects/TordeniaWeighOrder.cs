using System;

using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Provides data for a weighing order. Documents inherited from SAP are linked with BaseType and BaseEntry.
    /// </summary>
    [SboObjectType("TORDENIA_WOHE")]
    [SboTableDefinition("TORDENIA_WOHE", TableDefType = typeof(TordeniaWeighOrderTable))]
    [SboBusinessObject(typeof(TordeniaWeighOrderProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaWeighOrder : TordeniaDocument<TordeniaWeighOrderLine>
    {
        /// <summary>
        /// DocType of the Sbo document this WH is base on, e.g.: BaseTypes.OutboundDelivery.
        /// </summary>
        [SboColumnDefinition("BaseType", CanBeUpdated = false)]
        public string BaseType { get; set; }

        /// <summary>
        /// DocEntry of the Sbo document this WH is base on, if there is any. Field only filled out if a document in Sap is used to create this Fensanix document. Else null.
        /// </summary>
        [SboColumnDefinition("BaseEntry", CanBeUpdated = false)]
        public int? BaseEntry { get; set; }
        
        /// <summary>
        /// Gets or sets the weighing room code where this weigh order lines are to be
        /// weighed.
        /// </summary>
        [SboColumnDefinition("WeighingRoomCode")]
        public string WeighingRoomCode { get; set; }
 
        /// <summary>
        /// The setter calls Set on the existing instance, and never replaces it, so the property
        /// object must already exist. A new order has no instance in this field, so setting
        /// Priority before one is assigned throws a NullReferenceException.
        /// </summary>
        private BusinessObjectProperty<int> m_priority;

        /// <summary>
        /// Priority of this weigh order.
        /// </summary>
        [SboColumnDefinition("Priority", CanBeNull = false)]
        public BusinessObjectProperty<int> Priority
        {
            get
            {
                return m_priority;
            }
            set
            {
                // Copies the value into the current holder rather than swapping references, so
                // outside references to Priority keep seeing updates.
                m_priority.Set( value );
            }
        }

        /// <summary>
        /// Not nullable, so an order without a set due date carries DateTime.MinValue.
        /// </summary>
        private DateTime m_dueDate;

        /// <summary>
        /// DueDate of this weigh order. 
        /// </summary>
        [SboColumnDefinition("DueDate", CanBeNull = false)]
        public DateTime DueDate
        {
            get
            {
                return m_dueDate;
            }
            set
            {
                m_dueDate = value;
            }
        }
    }
}
