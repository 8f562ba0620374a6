namespace Fensanix.Foundation.Data.DbClient
{
	/// <summary>
	/// Text put between the lines of a query built by hand.
	/// </summary>
	public static class DbClientConstants
	{
		public const string NEW_LINE = "\r\n";
	}
}
