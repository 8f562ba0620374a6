/*
 * Numeric codes that Environment writes, via ToString, into the "error" attribute of result
 * blocks, where "0" marks success.
 */
namespace Fensanix.Foundation.HWInterfacing
{
	public class FensanixErrorCodes
	{
		public const int EnvironmentNotRunning = 50000;

		public const int ProviderNotFound = 50001;

		public const int UnknownCommand = 50002;

		public const int UnknownDevice = 50003;

		public const int ExceptionOccurred = 50004;

		public const int CommandNotAccepted = 50005;

		public const int SubUnitNotAvailable = 50006;

		public const int ProviderNotReady = 50007;

	}
}
