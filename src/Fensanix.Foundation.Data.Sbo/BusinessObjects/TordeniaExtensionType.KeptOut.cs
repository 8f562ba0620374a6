using System;
using Fensanix.Foundation.Data.Common.Convertor;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Reflection;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Extension type definition.
	/// </summary>
	[SboObjectType("TORDENIA_EXTY")]
	[SboTableDefinition("TORDENIA_EXTY")]
	[SboBusinessObject(typeof(TordeniaExtensionTypeProvider), true)]
	public class TordeniaExtensionType : TordeniaUserTableMasterData
	{
		private string m_interfaceType;
		public TordeniaExtensionType() : base() { }

		/// <summary>
		/// Stores the interface as its type-and-assembly name string, the same form TordeniaExtension
		/// uses for Type. InterfaceType may not be null.
		/// </summary>
		public TordeniaExtensionType(string code, string name, Type interfaceType)
		{
			Code = code;
			Name = name;

			InterfaceType = ReflectionHelperCommon.GetTypeAndAssemblyName(interfaceType);
		}

		[SboColumnDefinition(CanBeNull = false)]
		public string InterfaceType
		{
			get { return m_interfaceType; }
			set { m_interfaceType = value; }
		}
	}
}
