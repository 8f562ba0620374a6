/*
 * Attribute for classes that stores an object type as a string. The SboObjectType overload stores
 * the enum's ToString() result, which is the member name, or the number for a value with no named
 * member.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class SboObjectTypeAttribute : System.Attribute
    {
        private string m_objectType;

        public SboObjectTypeAttribute(String objectType)
        {
            m_objectType = objectType;
        }

        public SboObjectTypeAttribute(SboObjectType objectType)
        {
            m_objectType = objectType.ToString();
        }

        public String ObjectType
        {
            get
            {
                return m_objectType;
            }
        }
    }
}
