/*
 * Marks a business object class with three independent flags for location, warehouse and zone. The
 * flags are fixed at construction and exposed read-only, and nothing in the attribute stops more
 * than one of them from being true.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.Attributes
{
    /// <summary>
    /// Class-only marker; TordeniaAttributeHelper reads it to tell warehouse, zone and location types
    /// apart.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TordeniaOseAttribute : Attribute
    {
        public TordeniaOseAttribute(bool isLocation, bool isWarehouse, bool isZone)
        {
            m_isLocation = isLocation;
            m_isWarehouse = isWarehouse;
            m_isZone = isZone;
        }

        public bool IsLocation { get { return m_isLocation; } }
        public bool IsWarehouse { get { return m_isWarehouse; } }
        public bool IsZone { get { return m_isZone; } }

        private bool m_isLocation;
        private bool m_isWarehouse;
        private bool m_isZone;
    }
}
