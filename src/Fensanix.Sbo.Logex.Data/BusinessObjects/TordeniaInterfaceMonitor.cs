/*
 * Models an interface monitor header in TORDENIA_IMHE, with TordeniaInterfaceMonitorLine rows as
 * its lines through the TordeniaBasicDocument base. The header holds the interface type, file
 * name, direction, status, retry count, an optional link to another document, and a key. Direction
 * and status pass through their own convertors, while the other fields map straight to columns.
 * Every accessor is a plain get and set, so nothing in this class validates values or changes
 * NumberOfRetries on its own.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
    using SAPbobsCOM;
    using Fensanix.Sbo.Logex.Data.Providers;

    /// <summary>
    /// Object type and table share the name TORDENIA_IMHE; the provider handles loading and saving of
    /// the header with its lines.
    /// </summary>
    [SboObjectType("TORDENIA_IMHE")]
    [SboTableDefinition("TORDENIA_IMHE")]
    [SboBusinessObject(typeof(TordeniaInterfaceMonitorProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaInterfaceMonitor : TordeniaBasicDocument<TordeniaInterfaceMonitorLine>
    {
        /// <summary>
        /// Its column is CanBeNull = false, so a header needs a type code before it is saved.
        /// </summary>
        private string m_interfaceTypeCode;
        /// <summary>
        /// FileName, NumberOfRetries and Key declare no CanBeNull and take the attribute's default
        /// nullability.
        /// </summary>
        private string m_fileName;
        /// <summary>
        /// Stored through TordeniaInterfaceMonitorDirectionConvertor, so the database value is whatever
        /// that convertor emits, not the enum's integer.
        /// </summary>
        private TordeniaInterfaceMonitorDirection m_direction;
        /// <summary>
        /// Stored through TordeniaInterfaceMonitorStatusConvertor, the same way m_direction is.
        /// </summary>
        private TordeniaInterfaceMonitorStatus m_interfaceMonitorStatus;
        /// <summary>
        /// LinkedDocEntry and LinkedDocNum are nullable with CanBeNull = true, so a header with no
        /// linked document keeps null here rather than 0.
        /// </summary>
        private int? m_linkedDocEntry;
        private int? m_linkedDocNum;
        /// <summary>
        /// Starts at 0 for a new header, and no member of this class increments it.
        /// </summary>
        private int m_numberOfRetries;
        private string m_key;

        [SboColumnDefinition("InterfaceTypeCode", CanBeNull = false)]
        public string InterfaceTypeCode
        {
            get
            {
                return m_interfaceTypeCode;
            }
            set
            {
                m_interfaceTypeCode = value;
            }
        }
        [SboColumnDefinition("FileName")]
        public string FileName
        {
            get
            {
                return m_fileName;
            }
            set
            {
                m_fileName = value;
            }
        }
        [SboColumnDefinition("NumberOfRetries")]
        public int NumberOfRetries
        {
            get
            {
                return m_numberOfRetries;
            }
            set
            {
                m_numberOfRetries = value;
            }
        }
        [SboColumnDefinition("Direction", SboBOColumnConverterType = typeof(TordeniaInterfaceMonitorDirectionConvertor))]
        public TordeniaInterfaceMonitorDirection Direction
        {
            get
            {
                return m_direction;
            }
            set
            {
                m_direction = value;
            }
        }
        [SboColumnDefinition("InterfaceStatus", SboBOColumnConverterType = typeof(TordeniaInterfaceMonitorStatusConvertor))]
        public TordeniaInterfaceMonitorStatus InterfaceStatus
        {
            get
            {
                return m_interfaceMonitorStatus;
            }
            set
            {
                m_interfaceMonitorStatus = value;
            }
        }
        [SboColumnDefinition("LinkedDocEntry", CanBeNull = true)]
        public int? LinkedDocEntry
        {
            get
            {
                return m_linkedDocEntry;
            }
            set
            {
                m_linkedDocEntry = value;
            }
        }
        [SboColumnDefinition("LinkedDocNum", CanBeNull = true)]
        public int? LinkedDocNum
        {
            get
            {
                return m_linkedDocNum;
            }
            set
            {
                m_linkedDocNum = value;
            }
        }

        [SboColumnDefinition("Key")]
        public string Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        /// <summary>
        /// Sets nothing: strings and links start null, the retry count starts at 0, and both enums
        /// start at their zero value until assigned.
        /// </summary>
        public TordeniaInterfaceMonitor()
        {
            
        }
        
    }
}
