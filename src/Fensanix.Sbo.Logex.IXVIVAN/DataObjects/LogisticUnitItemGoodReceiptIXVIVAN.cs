using System;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Utilities;


namespace Fensanix.Sbo.Logex.IXVIVAN.DataObjects
{
	/// <summary>
	/// Adds a nullable goods receipt/goods issue line key to the base logistic unit item; null
	/// means no line key is set.
	/// </summary>
	[Serializable()]
	public class LogisticUnitItemGoodReceiptIXVIVAN : LogisticUnitItemGoodReceipt
	{
        /// <summary>
        /// Gets or sets the goods recipt/goods issue line key
        /// </summary>
        public int? ItriKey { get; set; }
    }
}
