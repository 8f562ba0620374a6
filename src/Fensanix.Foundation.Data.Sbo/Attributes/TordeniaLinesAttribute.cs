/*
 * Attribute for properties with optional ordering text. The parameterless form leaves OrderBy
 * null, and any text given is stored without checks.
 */
using System;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class TordeniaLinesAttribute : System.Attribute
    {
        private string m_orderBy;

        public String OrderBy
        {
            get
            {
                return m_orderBy;
            }
        }

        public TordeniaLinesAttribute()
        {
        }

        public TordeniaLinesAttribute(string orderBy)
        {
            m_orderBy = orderBy;
        }
    }
}
