namespace Fensanix.Foundation.Wwf.Sbo
{
	/// <summary>
	/// Error codes.
	/// </summary>
	public static class FensanixErrorCodes
	{
		/// <summary>
		/// When there was an exception when invoking an SBO method.
		/// </summary>
		public const int ExceptionInvokingSboMethod = 21000;
		/// <summary>
        /// When the user was not logged on to the workflow.
		/// </summary>
        public const int NoUserIsNotLoggedOn = 21001;
	}
}
