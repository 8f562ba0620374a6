/*
 * Pairs a named setup step with the provider that owns it and with its install, remove and verify
 * callbacks.
 */
namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
	public class SetupTaskProvider
	{
		/// <summary>
		/// Callbacks report their outcome by setting State and appending Messages on the result
		/// they are given.
		/// </summary>
		public delegate void SetupTaskDelegate(SetupTaskResult result);

		/// <summary>
		/// remove may be null, as in the Configuration steps that have nothing to undo.
		/// </summary>
		public SetupTaskProvider(BaseSetupProvider setupProvider, string name, SetupTaskDelegate install, SetupTaskDelegate remove, SetupTaskDelegate verify)
		{
			this.SetupProvider = setupProvider;
			this.Name = name;
			this.Install = install;
			this.Remove = remove;
			this.Verify = verify;
		}

		public BaseSetupProvider SetupProvider { get; private set; }
		public string Name { get; private set; }
		public SetupTaskDelegate Install { get; private set; }
		public SetupTaskDelegate Remove { get; private set; }
		public SetupTaskDelegate Verify { get; private set; }
	}
}
