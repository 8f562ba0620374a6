/*
 * Adds two user fields to a purchase invoice line: a quantity held as memo text and a
 * one-character Y/N column exposed as a bool.
 */
using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	public class TordeniaPurchaseInvoiceLine : SboPurchaseInvoiceLine
	{
		#region User fields

		[SboColumnDefinition("U_TORDENIA_QUAN", "Tordenia quantity", SboFieldType.Memo)]
		public string TordeniaQuantity
		{
			get
			{
				return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_QUAN"]);
			}
			set
			{
				this["U_TORDENIA_QUAN"] = value;
			}
		}

		[SboColumnDefinition("U_TORDENIA_AMBA", "Allow multiple batches", SboFieldType.Alpha, 1, DefaultValue = "Y", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool AllowMultipleBatches
		{
			get
			{
				// Only an exact, case-sensitive "Y" reads as true; null, "y" or any other text
				// reads as false, even though the column's declared default is "Y".
				return "Y".Equals(this["U_TORDENIA_AMBA"]) ? true : false;
			}
			set
			{
				this["U_TORDENIA_AMBA"] = value ? "Y" : "N";
			}
		}
		#endregion
	}
}
