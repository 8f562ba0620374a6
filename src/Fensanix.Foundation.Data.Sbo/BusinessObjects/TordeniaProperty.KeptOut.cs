using Fensanix.Foundation.Data.Common.Convertor;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Reflection;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Singular property in a form of <c>key-value</c> pair.
    /// </summary>
    [SboObjectType("TORDENIA_PROP")]
    [SboTableDefinition("TORDENIA_PROP")]
    [SboBusinessObject(typeof(TordeniaPropertyProvider), true)]
    public class TordeniaProperty : TordeniaUserTableMasterData
    {
        public TordeniaProperty() : base() { }
        /// <summary>
        /// defaultNewExtensionCode becomes the initial ExtensionCode. Unlike in
        /// TordeniaExtensionParameter, neither code is length-checked here, and neither column is marked
        /// CanBeNull = false.
        /// </summary>
        public TordeniaProperty(string code, string name, string extensionTypeCode, string defaultNewExtensionCode)
        {
            Code = code;
            Name = name;
            ExtensionTypeCode = extensionTypeCode;
            ExtensionCode = defaultNewExtensionCode;
        }

        private string m_extensionCode;
        [SboColumnDefinition]
        public string ExtensionCode
        {
            get { return m_extensionCode; }
            set { m_extensionCode = value; }
        }

        private string m_extensionTypeCode;
        [SboColumnDefinition]
        public string ExtensionTypeCode
        {
            get { return m_extensionTypeCode; }
            set { m_extensionTypeCode = value; }
        }
    }
}
