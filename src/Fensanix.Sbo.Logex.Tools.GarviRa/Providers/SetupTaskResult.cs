using System.Text;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
	/// <summary>
	/// Result of a setup process with status, error messages, etc.
	/// </summary>
	public class SetupTaskResult
	{
		/// <summary>
		/// Result (success state) of setup process for a setup component
		/// </summary>
		public SetupTaskState State;

		/// <summary>
		/// Messages explaining the setup result. Typically error messages.
		/// </summary>
		public StringBuilder Messages = new StringBuilder();
	}
}
