using System;

using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Contains the informations for extensions. Inherits from the TordeniaUserTableMasterData class which is a wrapper for UserTables.
	/// </summary>
	[SboObjectType("TORDENIA_EXTE")]
    [SboTableDefinition("TORDENIA_EXTE")]
    [SboBusinessObject(typeof(TordeniaExtensionProvider), true)]
    public class TordeniaExtension : TordeniaUserTableMasterData
    {        
        /// <summary>
        /// The code of the TordeniaExtensionType row this extension belongs to. The column is declared
        /// non-null.
        /// </summary>
        private string m_extensionTypeCode;
        private string m_type;        

        /// <summary>
        /// Creates an instance of the TordeniaExtension class.
        /// </summary>
        public TordeniaExtension() : base()
        {
        }

        /// <summary>
        /// Creates an instance of the TordeniaExtension class and initializes it with the given values.
        /// </summary>
        /// <param name="code">The extension code.</param>
        /// <param name="name">The extenstion name.</param>
        /// <param name="type">The type of the extension.</param>
        /// <param name="extensionTypeCode">The extension type code.</param>
        public TordeniaExtension(string code, string name, Type type, string extensionTypeCode)
            : this()
        {
            // Code and Name are columns of the base master-data row. Type is stored as a
            // type-and-assembly name string, so it can be resolved again later.
            this.Code = code;
            this.Name = name;
            this.ExtensionTypeCode = extensionTypeCode;
            // The Type argument is turned into a string here. Only the string is kept, not the
            // Type object.
            this.Type = ReflectionHelper.GetTypeAndAssemblyName(type);
        }

        /// <summary>
        /// The extension type code.
        /// </summary>
        [SboColumnDefinitionAttribute("ExtensionTypeCode", CanBeNull = false)]
        public string ExtensionTypeCode
        {
            get
            {
                return m_extensionTypeCode;
            }
            set
            {
                m_extensionTypeCode = value;
            }
        }

        /// <summary>
        /// The type of the extension.
        /// </summary>
        [SboColumnDefinitionAttribute("Type", CanBeNull = false)]
        public string Type
        {
            // Holds the string written by ReflectionHelper.GetTypeAndAssemblyName, not a Type
            // object.
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

    }
}
