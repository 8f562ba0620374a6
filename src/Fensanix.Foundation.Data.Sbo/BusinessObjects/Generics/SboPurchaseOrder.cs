using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Generic SboPurchaseOrder.
	/// </summary>
	[SboObjectType(SboObjectType.PurchaseOrder)]
	[SboTableDefinitionAttribute("OPOR")]
	public abstract class SboPurchaseOrder<T> : SboDocument<T> where T : SboPurchaseOrderLine, new()
	{
        #region Public properties        
        /// <summary>
		/// Gets the address extension object from the SBO object.
		/// </summary>
		[CLSCompliant(false)]
		public AddressExtension AddressExtension
		{
			// Each call reads the extension from the wrapped document. Nothing is held here.
			get { return base.InternalSboDocument.AddressExtension; }
		}

		/// <summary>
		/// Gets the invoice tax extension object from the SBO object.
		/// </summary>
		[CLSCompliant(false)]
		public TaxExtension TaxExtension
		{
			// The tax extension is likewise read fresh from the wrapped document on each call.
			get { return base.InternalSboDocument.TaxExtension; }
		}
        #endregion Public properties

        #region Constructors
        /// <summary>
        /// Creates an instance of <see cref="SboPurchaseOrder{T}"/>.
        /// </summary>
        protected SboPurchaseOrder()
        { }
		#endregion
	}
}
