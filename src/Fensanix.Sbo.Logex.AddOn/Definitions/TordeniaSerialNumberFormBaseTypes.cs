namespace Fensanix.Sbo.Logex.AddOn.Definitions
{
	/// <summary>
	/// Defines the object types that are used
	/// to determine where SN are allowed to be
	/// selected
	/// </summary>
	public enum TordeniaSerialNumberFormBaseTypes
	{
		/// <summary>
		/// Sales Delivery
		/// </summary>
		SalesDelivery,
		/// <summary>
		/// Pick List
		/// </summary>
		PickList,
		/// <summary>
		/// Purchase Delivery
		/// </summary>
		PurchaseDelivery,
		/// <summary>
		/// SalesOrder and SalesReturn were added after the three documented members. Their values
		/// are implicit (3 and 4), so inserting or reordering members changes every later value.
		/// </summary>
		SalesOrder,
		SalesReturn
	}
}
