/*
 * Extends SboResource with a yes/no user field that marks a resource for time registration.
 * TordeniaResourceProvider is set as its provider.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboBusinessObject(typeof(TordeniaResourceProvider), false)]
	public class TordeniaResource : SboResource
	{
		#region Constructor
		/// <summary>
		/// protected internal, so only this assembly or subclasses can wrap an SAPbobsCOM Resource.
		/// </summary>
		[CLSCompliant(false)]
		protected internal TordeniaResource(Resource res)
			: base(res)
		{ 		}
		#endregion

		#region Public properties

		/// <summary>
		/// The getter returns true only for the exact string "Y"; "N", null or any other value
		/// gives false. The setter writes "Y" or "N" into the user field through the base indexer.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_UFTR", "Use for time registration", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool UseForTimeRegistration { get { return ("Y".Equals(this["U_TORDENIA_UFTR"])) ? true : false; } set { this["U_TORDENIA_UFTR"] = value ? "Y" : "N"; } }
		#endregion

	}
}
