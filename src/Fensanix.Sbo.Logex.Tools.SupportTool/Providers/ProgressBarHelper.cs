using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Providers
{
    /// <summary>
    /// Drives an optional progress bar through a long job: shown at the start, moved one step at a
    /// time, hidden at the end. Without a progress bar every call does nothing.
    /// </summary>
    public class ProgressBarHelper
    {
        private readonly ProgressBar m_progressBar;

        public ProgressBarHelper(ProgressBar progressBar)
        {
            m_progressBar = progressBar;
        }

        public void StartProcess(int maxValue)
        {
            if (m_progressBar == null)
                return;
            m_progressBar.Minimum = 0;
            m_progressBar.Maximum = maxValue;
            m_progressBar.Step = 1;
            m_progressBar.Value = 0;
            m_progressBar.Visible = true;
            m_progressBar.Refresh();
        }

        /// <summary>
        /// One step further; at the maximum the bar stays full.
        /// </summary>
        public void PerformStep()
        {
            if (m_progressBar == null)
                return;
            if (m_progressBar.Value < m_progressBar.Maximum)
                m_progressBar.PerformStep();
            m_progressBar.Refresh();
        }

        public void StopProcess()
        {
            if (m_progressBar == null)
                return;
            m_progressBar.Value = 0;
            m_progressBar.Visible = false;
        }
    }
}
