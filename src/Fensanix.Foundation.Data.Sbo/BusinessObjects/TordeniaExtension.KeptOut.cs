/*
 * Describes a registered extension by code and name, the extension type code it belongs to, and
 * its implementing type. The four-argument constructor stores that type as its type-and-assembly
 * name string from ReflectionHelperCommon, so the Type column holds text rather than a Type
 * object. Both added columns are declared non-null.
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Common.Convertor;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Reflection.Base;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Subject abstraction that supports dynamic extending 
    /// via plug-in architecture.
    /// </summary>
    [SboObjectType("TORDENIA_EXTE")]
    [SboTableDefinition("TORDENIA_EXTE")]
    [SboBusinessObject(typeof(TordeniaExtensionProvider), true)]
    public class TordeniaExtension : TordeniaUserTableMasterData
    {
        /// <summary>
        /// Leaves ExtensionTypeCode and Type null until they are assigned.
        /// </summary>
        public TordeniaExtension() {}
        public TordeniaExtension(string code, string name, Type type, string extensionTypeCode)
        {
            Code = code;
            Name = name;
            ExtensionTypeCode = extensionTypeCode;
            // Converts the Type into its type-and-assembly name string, so callers pass a real
            // Type here but read back a string.
            Type = ReflectionHelperCommon.GetTypeAndAssemblyName(type);
        }

        private string m_extensionTypeCode;
        [SboColumnDefinition(CanBeNull = false)]
        public string ExtensionTypeCode
        {
            get { return m_extensionTypeCode; }
            set { m_extensionTypeCode = value; }
        }
        
        private string m_type;
        [SboColumnDefinition(CanBeNull = false)]
        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
    }
}
