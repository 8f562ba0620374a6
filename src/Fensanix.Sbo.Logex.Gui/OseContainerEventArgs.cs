/*
 * Event data describing an OSE container: its code, its name, a Type and an optional active flag.
 * The shorter constructor forwards to the longer one with a null flag, so all four fields are set
 * in one place.
 */
using System;

namespace Fensanix.Sbo.Logex.Gui
{
	public class OseContainerEventArgs: EventArgs
	{
        private string m_oseCode;
        public string OseCode
        {
            get { return m_oseCode; }
            set { m_oseCode = value; }
        }

        private string m_oseName;
        public string OseName
        {
            get { return m_oseName; }
            set { m_oseName = value; }
        }

        private Type m_oseType;
        /// <summary>
        /// Despite the property name, this holds a Type object, not a string.
        /// </summary>
        public Type OseTypeString
        {
            get { return m_oseType; }
            set { m_oseType = value; }
        }

        /// <summary>
        /// Nullable, so null is a third state apart from true and false, and it is what the
        /// three-argument constructor leaves here.
        /// </summary>
        private bool? m_isActive;
        public bool? OseIsActive
        {
            get { return m_isActive; }
            set { m_isActive = value; }
        }
        
        /// <summary>
        /// Passes null for isActive, so OseIsActive reads null rather than false.
        /// </summary>
        public OseContainerEventArgs(string oseCode, string oseName, Type oseType)
            : this(oseCode, oseName, oseType, null)
		{            
		}

        public OseContainerEventArgs(string oseCode, string oseName, Type oseType, bool? isActive)
        {
            m_oseCode = oseCode;
            m_oseName = oseName;
            m_oseType = oseType;
            m_isActive = isActive;
        }
    }
}
