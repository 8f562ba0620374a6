namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// FullReadNone is 0 and FullNone is 1.
	/// </summary>
	public enum SboUserPermissionOptions
	{
		FullReadNone,
		FullNone
	}
}
