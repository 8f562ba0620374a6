using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Generic SboSalesDeliveryNote.
	/// </summary>
	[SboObjectType(SboObjectType.SalesDelivery)]
	[SboTableDefinitionAttribute("ODLN")]
	public abstract class SboSalesDeliveryNote<T> : SboDocument<T> where T : SboSalesDeliveryNoteLine, new()
	{
        #region Public properties
		/// <summary>
		/// Gets the address extension object from the SBO object.
		/// </summary>
		[CLSCompliant(false)]
		public AddressExtension AddressExtension
		{
			// Each call reads the extension from the wrapped document. Nothing is cached in this
			// class.
			get { return base.InternalSboDocument.AddressExtension; }
		}
        #endregion Public properties

        #region Constructors
        /// <summary>
        /// Creates an instance of <see cref="SboSalesDeliveryNote{T}"/>.
        /// </summary>
        protected SboSalesDeliveryNote()
        { }
		#endregion
	}
}
