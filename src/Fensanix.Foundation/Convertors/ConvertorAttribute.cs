using System;

namespace Fensanix.Foundation.Convertors
{
    /// <summary>
    /// This class is used to mark classes that should be registered with the ConvertorProvider.
    /// The convertor code should be 8 characters maximum
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConvertorAttribute : Attribute
    {
        /// <summary>
        /// the convertor code
        /// </summary>
        private string m_convertorCode;

        /// <summary>
        /// Accessor for the Convertor Code
        /// </summary>
        public string ConvertorCode
        {
            get { return m_convertorCode; }
        }

        /// <summary>
        /// Constructor.
        /// The convertor code should be 8 characters maximum
        /// </summary>
        /// <param name="convertorCode"></param>
        public ConvertorAttribute(string convertorCode)
        {
            m_convertorCode = convertorCode;
        }
    }
}
