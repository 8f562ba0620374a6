/*
 * Represents one log entry of an interface monitor, recording when and by which user it was
 * written, its process type and a message. Ordering and parent linkage come from
 * TordeniaBasicDocumentLine.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using System.Diagnostics.CodeAnalysis;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

    /// <summary>
    /// Line table TORDENIA_IMLI holding the log entries of a TordeniaInterfaceMonitor.
    /// </summary>
    [SboTableDefinition("TORDENIA_IMLI")]
    public class TordeniaInterfaceMonitorLine : TordeniaBasicDocumentLine
    {
        private TordeniaInterfaceMonitorProcessType m_processType;
        /// <summary>
        /// Its column is declared CanBeUpdated = false, unlike every other column in this class, so
        /// set it before the line is first saved.
        /// </summary>
        private DateTime m_createDateTime;
        private string m_message;
        /// <summary>
        /// UserSign, Message, ProcessType and CreateDateTime are all CanBeNull = false. The value
        /// types default to 0 or DateTime.MinValue, but Message stays null until it is set.
        /// </summary>
        private int m_userSign;

        /// <summary>
        /// Only calls the base constructor, so CreateDateTime is DateTime.MinValue until assigned.
        /// </summary>
        public TordeniaInterfaceMonitorLine
            ()
            : base()
        { 
            
        }

        [SboColumnDefinition("CreateDateTime", CanBeNull = false, CanBeUpdated = false)]
        public DateTime CreateDateTime
        {
            get
            {
                return m_createDateTime;
            }
            set
            {
                m_createDateTime = value;
            }
        }
        [SboColumnDefinition("UserSign", CanBeNull = false)]
        public int UserSign
        {
            get
            {
                return m_userSign;
            }
            set
            {
                m_userSign = value;
            }
        }
        /// <summary>
        /// Stored through TordeniaInterfaceMonitorProcessTypeConvertor; the enum and convertor must stay
        /// in step.
        /// </summary>
        [SboColumnDefinition("ProcessType", SboBOColumnConverterType = typeof(TordeniaInterfaceMonitorProcessTypeConvertor), CanBeNull = false)]
        public TordeniaInterfaceMonitorProcessType ProcessType
        {
            get
            {
                return m_processType;
            }
            set
            {
                m_processType = value;
            }
        }
        [SboColumnDefinition("Message", CanBeNull = false)]
        public string Message
        {
            get
            {
                return m_message;
            }
            set
            {
                m_message = value;
            }
        }
    }
}
