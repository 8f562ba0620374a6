using System;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class SboBusinessObjectAttribute : System.Attribute
    {
        private System.Type m_typeSboBOProvider;
        private bool m_logHistoryAllowed;

        /// <summary>
        /// Neither argument is checked, so a null provider type is stored as is. TordeniaBoStyleVersion
        /// starts at 1 and changes only through a named argument.
        /// </summary>
        public SboBusinessObjectAttribute(Type typeProvider, bool logHistoryAllowed = false, bool isMasterData = false)
        {
            m_typeSboBOProvider = typeProvider;
            m_logHistoryAllowed = logHistoryAllowed;
            IsMasterData = isMasterData;
            this.TordeniaBoStyleVersion = 1;
        }

        public Type TypeProvider
        {
            get
            {
                return m_typeSboBOProvider;
            }
        }

        public bool LogHistoryAllowed
        {
            get
            {
                return m_logHistoryAllowed;
            }
        }

        public int TordeniaBoStyleVersion { get; set; } 

        public bool IsMasterData { get; }
    }
}
