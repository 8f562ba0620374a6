namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// FullReadNone is 0 and FullNone is 1; SboUserPermissionTree writes every value but FullNone as FullReadNone.
	/// </summary>
	public enum SboUserPermissionOptions
	{
		FullReadNone,
		FullNone,
		csk_Within_OSE_Addon_Permissions,
		Both
	}
}
