/*
 * Bundles one named setup step with its owning provider and its install, remove and verify
 * callbacks. Each callback receives a SetupTaskResult, sets its State and may append lines to
 * Messages. Providers pass null for an action a step does not have.
 */
#region using

using System;
using System.Text;

#endregion

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
    public class SetupTaskProvider
    {
        #region Delegate Definitions

        public delegate void SetupTaskDelegate(SetupTaskResult result);

        #endregion

        #region Constructors

        public SetupTaskProvider(BaseSetupProvider setupProvider, string name, SetupTaskDelegate install, SetupTaskDelegate remove, SetupTaskDelegate verify)
        {
            SetupProvider = setupProvider;
            Name = name;
            Install = install;
            Remove = remove;
            Verify = verify;
        }

        #endregion

        #region Public Properties

        public BaseSetupProvider SetupProvider { get; private set; }

        public string Name { get; private set; }

        public SetupTaskDelegate Install { get; private set; }

        public SetupTaskDelegate Remove { get; private set; }

        public SetupTaskDelegate Verify { get; private set; }

        #endregion
    }

    public class SetupTaskResult
    {
        #region Public Fields

        public SetupTaskState State;
        /// <summary>
        /// Created with the object, so callbacks can append without a null check.
        /// </summary>
        public StringBuilder Messages = new StringBuilder();

        #endregion

        #region Constructors

        public SetupTaskResult()
        {
        }

        #endregion
    }
}
