/*
 * Builds each kind of screen step with the shared StepHelper, runs it at once, and returns the
 * finished step so the caller can read its DataStore. Every Execute overload follows the same
 * order: construct, call Execute, which blocks until the screen's reply is evaluated, then return.
 * The shown screens have internal constructors, so outside this assembly these overloads are how
 * such steps are obtained. StepHelper creates the factory with itself, and steps reach the factory
 * again through Helper.StepFactory to open nested screens.
 */
using Fensanix.Foundation.Messages;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.WorkFlowSteps.Screens;

namespace Fensanix.Sbo.Logex.WorkFlowSteps
{
    public class StepFactory
    {
        private readonly StepHelper m_stepHelper;

        /// <summary>
        /// StepHelper passes itself in from its own constructor, so every step built here shares
        /// one helper together with its GoBack and InitialErrorKey state.
        /// </summary>
        public StepFactory(StepHelper stepHelper)
        {
            m_stepHelper = stepHelper;
        }

        /// <summary>
        /// A passed dataStore lets a caller carry an earlier result into the step; with null the
        /// step base creates a new one. For example, Decision is true afterward only if the reply
        /// ended in ".Yes".
        /// </summary>
        public DecisionScreen Execute(DecisionScreen.StepParameters parameters, string workflowId, string screenId, DecisionScreen.StepDataStore dataStore = null)
        {
            var step = new DecisionScreen(m_stepHelper, workflowId, screenId, parameters, dataStore);

            step.Execute();

            return step;
        }

        /// <summary>
        /// While running, ScanLocationScreen may call back into this factory to show the
        /// invalid-location message or the location list. One scan can therefore open one further
        /// screen before this returns.
        /// </summary>
        public ScanLocationScreen Execute(ScanLocationScreen.StepParameters parameters, string workflowId, string screenId, ScanLocationScreen.StepDataStore dataStore = null)
        {
            var step = new ScanLocationScreen(m_stepHelper, workflowId, screenId, parameters, dataStore);

            step.Execute();

            return step;
        }

        public SelectLocationScreen Execute(SelectLocationScreen.StepParameters parameters, string workflowId, string screenId, SelectLocationScreen.StepDataStore dataStore = null)
        {
            var step = new SelectLocationScreen(m_stepHelper, workflowId, screenId, parameters, dataStore);

            step.Execute();

            return step;
        }

        public SelectPicklistScreen Execute(SelectPicklistScreen.StepParameters parameters, string workflowId, string screenId, SelectPicklistScreen.StepDataStore dataStore = null)
        {
            var step = new SelectPicklistScreen(m_stepHelper, workflowId, screenId, parameters, dataStore);

            step.Execute();

            return step;
        }

        public SelectSSCCScreen Execute(SelectSSCCScreen.StepParameters parameters, string workflowId, string screenId, SelectSSCCScreen.StepDataStore dataStore = null)
        {
            var step = new SelectSSCCScreen(m_stepHelper, workflowId, screenId, parameters, dataStore);

            step.Execute();

            return step;
        }



        public SelectWaveScreen Execute(SelectWaveScreen.StepParameters parameters, string workflowId, string screenId, SelectWaveScreen.StepDataStore dataStore = null)
        {
            var step = new SelectWaveScreen(m_stepHelper, workflowId, screenId, parameters, dataStore);

            step.Execute();

            return step;
        }

        /// <summary>
        /// If parameters.ShowButton is false, the returned step has only displayed the message and
        /// has not waited for any reply.
        /// </summary>
        public ShowMessageScreen Execute(ShowMessageScreen.StepParameters parameters, string workflowId, string screenId, ShowMessageScreen.StepDataStore dataStore = null)
        {
            var step = new ShowMessageScreen(m_stepHelper, workflowId, screenId, parameters, dataStore);

            step.Execute();

            return step;
        }


        /// <summary>
        /// This step calls select printer screen.
        /// </summary>
        public SelectPrinterScreen Execute(SelectPrinterScreen.StepParameters parameters, string workflowId, string screenId, SelectPrinterScreen.StepDataStore dataStore = null)
        {
            var step = new SelectPrinterScreen(m_stepHelper, workflowId, screenId, parameters, dataStore);

            step.Execute();

            return step;
        }
    }
}
