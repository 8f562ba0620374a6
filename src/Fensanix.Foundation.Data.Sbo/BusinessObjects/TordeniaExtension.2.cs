/*
 * Maps a row of the TORDENIA_EXTE user table, adding an ExtensionTypeCode and a Type string to the
 * inherited Code and Name. Attributes bind the class to that object type, that table and
 * TordeniaExtensionProvider.
 */
using System;

using Fensanix.Foundation.Data.Common.Enums;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboObjectType("TORDENIA_EXTE")]
    [SboTableDefinition("TORDENIA_EXTE")]
    [SboBusinessObject(typeof(TordeniaExtensionProvider), true)]
    public class TordeniaExtension : TordeniaUserTableMasterData
    {
        private string m_extensionTypeCode;

        private string m_type;

        public TordeniaExtension() : base() { }

        public TordeniaExtension(string code, string name, Type type, string extensionTypeCode) : base()
        {
            this.Code = code;
            this.Name = name;
            this.ExtensionTypeCode = extensionTypeCode;
            // Stores the type as the string ReflectionHelperCommon.GetTypeAndAssemblyName builds
            // from it, so the column keeps a name, not a Type object; the parameterless
            // constructor leaves all four values unset.
            this.Type = ReflectionHelperCommon.GetTypeAndAssemblyName(type);
        }

        [SboColumnDefinition("ExtensionTypeCode", CanBeNull = false)]
        public string ExtensionTypeCode
        {
            get { return m_extensionTypeCode; }
            set { m_extensionTypeCode = value; }
        }

        [SboColumnDefinition("Type", CanBeNull = false)]
        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
    }
}
