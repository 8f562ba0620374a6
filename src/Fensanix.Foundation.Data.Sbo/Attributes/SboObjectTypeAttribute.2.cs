using System;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    /// <summary>
    /// Specifies the object type of a class
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SboObjectTypeAttribute : Attribute
    {
        #region Private members

        private string m_objectType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SboObjectTypeAttribute"/> class.
        /// </summary>
        public SboObjectTypeAttribute(string objectType)
        {
            // The code is stored exactly as given, with no trimming or validation; a null or empty
            // value is kept as is.
            m_objectType = objectType;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SboObjectTypeAttribute"/> class.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        public SboObjectTypeAttribute(SboObjectType objectType)
        {
            // The enum member name, not its numeric value, becomes the object type string.
            m_objectType = objectType.ToString();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the bussiness object code.
        /// </summary>
        public string ObjectType
        {
            get
            {
                return m_objectType;
            }
        }        

        #endregion
    }
}
