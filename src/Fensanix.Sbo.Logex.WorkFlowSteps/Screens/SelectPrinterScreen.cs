/*
 * Shows the operator a list of printer names for one report and stores the picked name in the data
 * store. Execute shows the screen, then the base Execute waits for the terminal's reply and passes
 * it to EvaluateMessage. The override records a selected value and then defers to the base, which
 * clears Printer on a back request. Callers read DataStore.Printer after Execute returns.
 */
namespace Fensanix.Sbo.Logex.WorkFlowSteps.Screens
{
    using System.Data;
    using System.Globalization;
    using Fensanix.Foundation.Common;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Messages;
    using Fensanix.Foundation.SlimScreen.Interfaces;
    using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
    using Fensanix.Foundation.Workflows;

    public class SelectPrinterScreen : ScreenStepBase<SelectPrinterScreen.StepParameters, SelectPrinterScreen.StepDataStore>
    {
        /// <summary>
        /// Runs the screen and performs the a chosen command.
        /// </summary>
        public override void Execute()
        {
            // The title key is fixed. With OnlySelectStringValue set, the operator may only pick a
            // listed printer, and going back is turned off.
            Helper.ShowCustomizedScreen(typeof(ISelectEnterStringValueScreen), (CultureInfo)Helper.DefaultCultureInfo,
                WorkflowInstanceBase.BuildParamCollection(
                    "AllowToGoBack", false,
                    "StringValueDS", Parameters.DataSet, 
                    "TitleKey", "MSG_TITLE_SELECT_PRINTER",
                    "TitleKeySuffix", " - "+Parameters.ReportName,
                    "OnlySelectStringValue", true),
                WorkflowId,
                ScreenId);

            // Must come after the screen is shown, because the base waits for the operator's reply
            // and then evaluates it.
            base.Execute();
        }

        protected override void ClearDataStore()
        {
            DataStore.Printer = null;
        }

        protected override void EvaluateMessage(Message message)
        {
            if (message.Name.EndsWith(".StringValueSelected"))
            {
                string printer = WorkflowInstanceBase.ExtractParameter<string>(message.Parameters, "stringValue");

                // Stays null until a value is selected.
                this.DataStore.Printer = printer;
            }

            // Only a back message matches here, and a selection message never does, so a printer
            // stored above is kept.
            base.EvaluateMessage(message);
        }

        public class StepDataStore : ScreenStepDataStoreBase
        {
            public string Printer;
        }

        public class StepParameters : ScreenStepParametersBase
        {
            /// <summary>
            /// Appended to the title after a dash, so "Invoice" gives the suffix " - Invoice"; a
            /// null name leaves " - ".
            /// </summary>
            public string ReportName;
        }

        internal SelectPrinterScreen(StepHelper helper, string workflowId, string screenId, StepParameters parameters, StepDataStore dataStore = null) : base(helper, workflowId, screenId, parameters, dataStore)
        {
        }
    }
}
