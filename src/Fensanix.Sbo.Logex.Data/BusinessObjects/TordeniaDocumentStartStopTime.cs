/*
 * Holds one start and stop time record of the TORDENIA_DSST table for a document, named by
 * BaseType and BaseEntry, and optionally one of its lines. The key fields and StartDateTime are
 * declared not updatable, while StopDateTime, OperationType and the grouping entry are declared
 * updatable, which lets a stored record receive its stop time after its start time is fixed.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Business object representing a document start stop time
    /// </summary>
    [SboBusinessObject(typeof(TordeniaDocumentStartStopTimeProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    [SboObjectType("TORDENIA_DSST")]
    [SboTableDefinition("TORDENIA_DSST")]
    public class TordeniaDocumentStartStopTime : TordeniaDataInternalKey
    {
        /// <summary>
        /// Document type
        /// </summary>
        private string m_baseType;
        [SboColumnDefinition("BaseType", CanBeUpdated = false, CanBeNull = false)]
        public string BaseType
        {
            get { return m_baseType; }
            set { m_baseType = value; }
        }

        /// <summary>
        /// Base document entry
        /// </summary>
        private int m_baseEntry;
        /// <summary>
        /// A plain int and not null, unlike BaseLine, so a record left without an entry carries 0.
        /// </summary>
        [SboColumnDefinition("BaseEntry", CanBeUpdated = false, CanBeNull = false)]
        public int BaseEntry
        {
            get { return m_baseEntry; }
            set { m_baseEntry = value; }
        }

        /// <summary>
        /// Base line
        /// </summary>
        private int? m_baseLine;
        /// <summary>
        /// Nullable, so a record can name a document without naming one of its lines.
        /// </summary>
        [SboColumnDefinition("BaseLine", CanBeUpdated = false, CanBeNull = true)]
        public int? BaseLine
        {
            get { return m_baseLine; }
            set { m_baseLine = value; }
        }

        /// <summary>
        /// Start date time
        /// </summary>
        private DateTime? m_startDateTime;
        /// <summary>
        /// Declared not updatable yet nullable: a start time left null when the row is written
        /// stays null under this declaration.
        /// </summary>
        [SboColumnDefinition("StartDateTime", CanBeUpdated = false, CanBeNull = true)]
        public DateTime? StartDateTime
        {
            get { return m_startDateTime; }
            set { m_startDateTime = value; }
        }

        /// <summary>
        /// Stop date time
        /// </summary>
        private DateTime? m_stopDateTime;
        /// <summary>
        /// Updatable, unlike StartDateTime, so the stop time can be filled in or changed on an
        /// existing row.
        /// </summary>
        [SboColumnDefinition("StopDateTime", CanBeUpdated = true, CanBeNull = true)]
        public DateTime? StopDateTime
        {
            get { return m_stopDateTime; }
            set { m_stopDateTime = value; }
        }

        /// <summary>
        /// Operation type
        /// </summary>
        private string m_operationType;
        [SboColumnDefinition("OperationType", CanBeUpdated = true, CanBeNull = true)]
        public string OperationType
        {
            get { return m_operationType; }
            set { m_operationType = value; }
        }

        /// <summary>
        /// DSST entries grouped by SDO DocEntry
        /// </summary>
        [SboColumnDefinition("GroupDSST", CanBeUpdated = true, CanBeNull = true)]
        public int? GroupedDocEntry { get; set; }
    }
}
