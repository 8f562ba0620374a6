/*
 * Asks the user to scan or type a storage location and keeps the resolved code only if it appears
 * in the location list data set. Execute shows the identify screen with the pending error key,
 * default location and allowed buttons, then the base waits for one message. A ".LocationEntered"
 * reply is resolved through the database and checked against Tables[0] of
 * DataSetForSelectLocationScreen; a failed check clears the result and shows an error message. A
 * ".ButtonClicked" reply opens the select-location list instead. Both nested screens run through
 * the shared Helper.StepFactory under derived screen ids.
 */
namespace Fensanix.Sbo.Logex.WorkFlowSteps.Screens
{
    using System.Data;
    using System.Globalization;
    using Fensanix.Foundation.Common;
    using Fensanix.Foundation.Data.DataSetClient;
    using Fensanix.Foundation.Messages;
    using Fensanix.Foundation.SlimScreen.Interfaces;
    using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
    using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
    using Fensanix.Foundation.SlimScreen.Interfaces.MoveOrder;
    using Fensanix.Sbo.Logex.Data.Providers;
    using Fensanix.Foundation.Workflows;

    public class ScanLocationScreen : ScreenStepBase<ScanLocationScreen.StepParameters, ScanLocationScreen.StepDataStore>
    {
        public override void Execute()
        {
            Helper.ShowCustomizedScreen(typeof(IIdentifyLocationScreen), (CultureInfo) Helper.DefaultCultureInfo,
                WorkflowInstanceBase.BuildParamCollection(
                    "InitialErrorKey", Helper.InitialErrorKey,
                    "TitleKey", Parameters.TitleKey, 
                    "DefaultLocation", Parameters.DestinationStorageLocationCode,
                    "AllowedButtons", Parameters.AllowedButtons), 
                WorkflowId,
                ScreenId);

            base.Execute();
        }

        protected override void ClearDataStore()
        {
            DataStore.SelectedLocation = null;
        }

        protected override void EvaluateMessage(Message message)
        {
            if (message.Name.EndsWith(".LocationEntered"))
            {
                // The raw scanned value is translated to a location code by the provider on a
                // database connection. A null result skips the list check and leaves
                // SelectedLocation null.
                var locationCode = WorkflowInstanceBase.ExtractParameter<string>(message.Parameters, "locationCode");

                this.DataStore.SelectedLocation = Helper.SboProviderService.InvokeMethodWithDbConnection<string>(false, false, null, null,
                                                        (conn, parameters) =>                                                            
                                                            new TordeniaOseStorageLocationProvider(conn).GetLocationCodeFromScannedValue(locationCode)
                                                    );

                if (this.DataStore.SelectedLocation != null)
                {
                    // For a resolved code D01 the filter reads "<code column name> = 'D01'". The
                    // value is escaped so that quotes in a code do not break the Select
                    // expression. This needs DataSetForSelectLocationScreen to hold at least one
                    // table.
                    string locationFilter = $"{KnownDataSets.LocationDataSet.Columns.CODE.Name} = '"+ DataSetCommandHelper.EscapeColumnValue(this.DataStore.SelectedLocation) + "'";                    
                    if (this.Parameters.DataSetForSelectLocationScreen.Tables[0].Select(locationFilter).Length < 1)
                    {
                        // A code that exists in the database but not in the offered list is
                        // rejected. The message step waits for its button by default, and its id
                        // ScreenId + "_" keeps it apart from this screen.
                        this.DataStore.SelectedLocation = null;
                        Helper.StepFactory.Execute(new ShowMessageScreen.StepParameters()
                        {
                            MessageKey = "MSG_ERROR_INVALID_DOCK"
                        },WorkflowId,  $"{ScreenId}_");
                    }
                }
            }
           
            // The user picks from the list instead of scanning, and the list's result is taken
            // without the list check. GoBack is then forced to false because a Back on the nested
            // list sets the shared Helper.GoBack, which would otherwise leak out of this step.
            if (message.Name.EndsWith(".ButtonClicked"))
            {
                this.DataStore.SelectedLocation = SelectLocationScreen(Helper, WorkflowId, $"{ScreenId}__", Parameters.TitleKeyForSelectLocationScreen, Parameters.DataSetForSelectLocationScreen);
                this.Helper.GoBack = false;
            }
            base.EvaluateMessage(message);
        }

        private static string SelectLocationScreen(StepHelper stepHelper, string workflowId, string screenId, string titleKey, DataSet dataSet)
        {
            var parameters = new SelectLocationScreen.StepParameters()
                             {
                                 DataSet = dataSet,
                                 TitleKey = titleKey
                             };

            var selectLocationScreen = stepHelper.StepFactory.Execute(parameters, workflowId, screenId);

            return selectLocationScreen.DataStore.SelectedLocation;
        }

        public class StepDataStore : ScreenStepDataStoreBase
        {
            public string SelectedLocation;
        }

        public class StepParameters : ScreenStepParametersBase
        {
            public string TitleKeyForSelectLocationScreen;
            public DataSet DataSetForSelectLocationScreen;

            public string DestinationStorageLocationCode;
        }

        internal ScanLocationScreen(StepHelper helper, string workflowId, string screenId, StepParameters parameters, StepDataStore dataStore = null) : base(helper, workflowId, screenId, parameters, dataStore)
        {
        }
    }
}
