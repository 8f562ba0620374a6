/*
 * Maps a record of the TORDENIA_PROP user table, adding two string columns, the extension code and
 * the extension type code, to the inherited master data.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Defines the <see cref="BusinessObjects.TordeniaProperty"/> class.
    /// </summary>
    [SboObjectType("TORDENIA_PROP")]
    [SboTableDefinition("TORDENIA_PROP")]
    [SboBusinessObject(typeof(TordeniaPropertyProvider), true)]
    public class TordeniaProperty : TordeniaUserTableMasterData
    {
        string m_extensionCode;
        string m_extensionTypeCode;

        public TordeniaProperty()
        {
        }

        /// <summary>
        /// Fills the inherited Code and Name plus both extension columns; the default new extension
        /// code becomes the initial ExtensionCode.
        /// </summary>
        public TordeniaProperty(string code, string name, string extensionTypeCode, string defaultNewExtensionCode)
        {
            Code = code;
            Name = name;
            ExtensionTypeCode = extensionTypeCode;
            ExtensionCode = defaultNewExtensionCode;
        }
        

        /// <summary>
        /// Plain field-backed property; the attribute ties it to the column of the same name, as
        /// with ExtensionTypeCode below.
        /// </summary>
        [SboColumnDefinition("ExtensionCode")] 
        public string ExtensionCode
        {
            get { return m_extensionCode; }
            set { m_extensionCode = value; }
        }

        [SboColumnDefinition("ExtensionTypeCode")] 
        public string ExtensionTypeCode
        {
            get { return m_extensionTypeCode; }
            set { m_extensionTypeCode = value; }
        }
    }
}
