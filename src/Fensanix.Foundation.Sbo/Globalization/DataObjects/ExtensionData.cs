/*
 * Plain holder for one extension record; the resource store keys these by convertor code and
 * creates the convertor from the type named in ExtensionType.
 */
namespace Fensanix.Foundation.Sbo.Globalization.DataObjects
{

    /// <remarks/>
    public class ExtensionData
    {

        /// <remarks/>
        public string ExtensionTypeCode
        {
            get { return this.m_extensionTypeCode; }
            set { this.m_extensionTypeCode = value; }
        }

        /// <summary>
        /// Passed to Type.GetType, so it must name a type that resolves, or GetConvertor throws
        /// ConvertorTypeCouldNotBeCreated.
        /// </summary>
        public string ExtensionType
        {
            get { return this.m_extensionType; }
            set { this.m_extensionType = value; }
        }

        /// <remarks/>
        public string ExtensionCode
        {
            get { return this.m_extensionCode; }
            set { this.m_extensionCode = value; }
        }

        private string m_extensionCode;

        private string m_extensionType;

        private string m_extensionTypeCode;
    }

}
