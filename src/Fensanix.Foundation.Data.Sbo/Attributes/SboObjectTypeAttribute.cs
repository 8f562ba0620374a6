using System;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    /// <summary>
    /// Attribute for defining sbo user table information for a business object
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SboObjectTypeAttribute : Attribute
    {
        /// <summary>
        /// user table type
        /// </summary>
        private string m_objectType;

        /// <summary>
        /// Constructs the sbo user table attribute
        /// </summary>
        /// <param name="objectType">user table type</param>
        public SboObjectTypeAttribute(string objectType)
        {
            m_objectType = objectType;
        }

        /// <summary>
        /// Constructs the sbo user table attribute
        /// </summary>
        /// <param name="objectType">user table type</param>
        public SboObjectTypeAttribute(SboObjectType objectType)
        {
            m_objectType = objectType.ToString();
        }

        /// <summary>
        /// Gets the Sbo object type table name
        /// </summary>
        public string ObjectType
        {
            get { return m_objectType; }
        }
    }
}
