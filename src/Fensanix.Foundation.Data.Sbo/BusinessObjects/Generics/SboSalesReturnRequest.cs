using System;
using System.Diagnostics.CodeAnalysis;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Base implementation of the Sales Return Request class.
	/// </summary>
	[SboObjectType(SboObjectType.SalesReturnRequest)]
	[SboTableDefinition("ORRR")]
	public abstract class SboSalesReturnRequest<T> : SboDocument<T> where T : SboSalesReturnRequestLine, new()
	{
		/// <summary>
		/// Publicly gets/sets the pick and pack remark of the sales return request.
		/// </summary>
		[CLSCompliant(false)]
		public string PickPackRemark
		{
			// The pick and pack remark is stored in the document's PickRemark field.
			get { return InternalSboDocument.PickRemark; }
			set { InternalSboDocument.PickRemark = value; }
		}

		/// <summary>
		/// Publicly gets the PickPack address extensions.
		/// </summary>
		[CLSCompliant(false)]
		public SAPbobsCOM.AddressExtension AddressExtension
		{
			get
			{
				// Hands back the DI API object directly; changes to it act on this document.
				return InternalSboDocument.AddressExtension;
			}
		}

		/// <summary>
		/// Publicly gets the tax extension of the document.
		/// </summary>
		[CLSCompliant(false)]
		public SAPbobsCOM.TaxExtension TaxExtension
		{
			get
			{
				return InternalSboDocument.TaxExtension;
			}
		}
	}
}
