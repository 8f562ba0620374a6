using System;

using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Contains the informations for extension types. Inherits from the TordeniaUserTableMasterData class which is a wrapper for UserTables.
	/// </summary>
	[SboObjectType("TORDENIA_EXTY")]
    [SboTableDefinition("TORDENIA_EXTY")]
    [SboBusinessObject(typeof(TordeniaExtensionTypeProvider), true)]
    public class TordeniaExtensionType : TordeniaUserTableMasterData
    {
        /// <summary>
        /// Holds the interface type as a type-and-assembly name string, which extensions of this
        /// type are compared against.
        /// </summary>
        private string m_interfaceType;

        /// <summary>
        /// Creates an instance of the TordeniaExtensionType class.
        /// </summary>
        public TordeniaExtensionType() : base()
        {
        }

        /// <summary>
        /// Creates an instance of the TordeniaExtensionType class and initializes it with the given values.
        /// </summary>
        /// <param name="code">The extension type code.</param>
        /// <param name="name">The extenstion type name.</param>
        /// <param name="interfaceType">The interface type of the extension type.</param>
        public TordeniaExtensionType(string code, string name, Type interfaceType)
            : this()
        {
            this.Code = code;
            this.Name = name;
            // The Type is stored as a name string, so the row can be persisted without loading the
            // assembly.
            this.InterfaceType = ReflectionHelper.GetTypeAndAssemblyName(interfaceType);
        }

        /// <summary>
        /// The interface type of the extension type.
        /// </summary>
        [SboColumnDefinitionAttribute("InterfaceType", CanBeNull = false)]
        public string InterfaceType
        {
            get
            {
                return m_interfaceType;
            }
            set
            {
                m_interfaceType = value;
            }
        }

    }
}
