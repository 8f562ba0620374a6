namespace Fensanix.Sbo.Logex.Data.DataObjects
{
	/// <summary>
	/// Storage Location can item be stored merge values enumeration.
	/// </summary>
	public enum TordeniaStorageLocationCanItemBeStored
	{
		/// <summary>
		/// Yes - Can store.
		/// </summary>
		Yes = 0,

		/// <summary>
		/// Warn about differrent item or batch.
		/// </summary>
		WarnDifferentItemOrBatch,

		/// <summary>
		/// Block different item or batch.
		/// </summary>
		BlockDifferentItemOrBatch,

		/// <summary>
		/// No -  Not allowed.
		/// </summary>
		NotAllowed = 10000,

		/// <summary>
		/// Storage locaton is not accept anything.
		/// </summary>
		LocationNotActive,

		/// <summary>
		/// Storage location is not empty.
		/// </summary>
		LocationNotEmpty,

		/// <summary>
		/// Storage location has no zone assigned.
		/// </summary>
		LocationHasNoZone,

		/// <summary>
		/// Zones are not match.
		/// </summary>
		LocationHasNoMatchingZone,

		/// <summary>
		/// Carriers cannot be stored.
		/// </summary>
		LocationIsForLogisticCarriers,

		/// <summary>
		/// There is not enough space.
		/// </summary>
		LocationHasNotEnoughSpace
	}
}
