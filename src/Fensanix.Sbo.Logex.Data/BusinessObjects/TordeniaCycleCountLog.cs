using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Defines a cycle count log, which has cycle count lines.
    /// </summary>
    [SboObjectType("TORDENIA_CCLH")]
    [SboTableDefinition("TORDENIA_CCLH", TableDefType = typeof(TordeniaCycleCountLogTable))]
    [SboBusinessObject(typeof(TordeniaCycleCountLogProvider), true)]
    public class TordeniaCycleCountLog : TordeniaDocument<TordeniaCycleCountLogLine>
    {
        /// <summary>
        /// Backing field kept separate so that the setter can block changes after a final status is
        /// reached. A new log starts at the enum's default value.
        /// </summary>
        private TordeniaCycleCountLogStatusCodes m_status;

        public TordeniaCycleCountLog()
        {
        }

        /// <summary>
        /// The location of this log.
        /// </summary>
        [SboColumnDefinition("Location", CanBeNull = false)]
        public string Location { get; set; }

        /// <summary>
        /// Defines the status. Status types information:
        /// O - Open; Log can be opened, canceled, deleted (from database).
        /// C - Confirmed; This is a state when the log is confirmed from mobile, InventoryGenEntry and WMSJournalEntry are governed, after InventoryGenEntry and WMSJournalEntry are governed, log status changes to Status.Completed.
        /// X - Canceled; This is a state when the log was opened and canceled from computer's screen.
        /// D - Discarded; This is a state when the log was opened and discarded from mobile.
        /// R - Removed; This is a state when the log was removed from cycle count short or long list.
        /// Z - Completed; This is a state when InventoryGenEntry and WMSJournalEntry are governed, and associated with log, mobile device does not send any signal, it just resets the state. Completed status change could happen only if log has no lines, are all lines have status closed.
        /// Once the status is closed, discarded or removed it can no longer be changed.
        /// </summary>
        [SboColumnDefinition("Status", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaCycleCountLogStatusConvertor))]
        public TordeniaCycleCountLogStatusCodes Status
        {
            // The status is read straight from the backing field; all the rules sit in the setter.
            get
            {
                return m_status;
            }
            // Once the status is Closed, Discarded or Removed, every later assignment is silently
            // ignored without an error. This includes assignments made while loading from the
            // database, so a row stored with a final status cannot be moved to another status
            // through this property.
            set
            {
                // Only the current value is checked, never the incoming one, so moving into a
                // final status is always allowed; moving out of one is never allowed.
                if (m_status != TordeniaCycleCountLogStatusCodes.Closed && m_status != TordeniaCycleCountLogStatusCodes.Discarded && m_status != TordeniaCycleCountLogStatusCodes.Removed)
                {
                    m_status = value;
                }
            }
        }

        /// <summary>
        /// Cycle count's job name.
        /// </summary>
        [SboColumnDefinition("JobName", CanBeNull = false)]
        public string JobName { get; set; }

        /// <summary>
        /// Sets if user started job with location or without it.
        /// </summary>
        [SboColumnDefinition("WithTask", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool WithTask { get; set; }

        /// <summary>
        /// UTC Start date and time of this log.
        /// </summary>
        [SboColumnDefinition("StartDateTime", CanBeNull = true)]
        public DateTime? StartDateTime { get; set; }

        /// <summary>
        /// UTC Stop date and time of this log.
        /// </summary>
        [SboColumnDefinition("StopDateTime", CanBeNull = true)]
        public DateTime? StopDateTime { get; set; }

        /// <summary>
        /// Code of the cycle count defined in WMS.
        /// </summary>
        [SboColumnDefinition("CycleCountKey", CanBeNull = true)]
        public int? CycleCountKey { get; set; }

        /// <summary>
        /// A full pallet count of the stock found for this log.
        /// </summary>
        [SboColumnDefinition("FullPalletCount", CanBeNull = true)]
        public int? FullPalletCount { get; set; }
    }
}
