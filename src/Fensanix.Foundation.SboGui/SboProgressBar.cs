/*
 * Wraps one SBO UI COM progress bar so managed callers can read and set its text, value and
 * maximum and stop it. The wrapper holds a single COM reference, which Dispose or the finalizer
 * releases through Marshal.ReleaseComObject and then clears. After that, the properties and Stop
 * have no bar to reach. Only the Value setter catches COM errors; the other members let them reach
 * the caller.
 */
using System;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.SboGui
{
    public class SboProgressBar : IDisposable
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private SAPbouiCOM.ProgressBar m_progressBar;

        [CLSCompliant(false)]
        public SboProgressBar(SAPbouiCOM.ProgressBar progressBar)
        {
            m_progressBar = progressBar;
        }

        public String Title
        {
            get
            {
                return m_progressBar.Text;
            }
            set
            {
                m_progressBar.Text = value;
            }

        }

        public int Value
        {
            get
            {
                return m_progressBar.Value;
            }
            set
            {
                // A failing COM assignment is logged by message only and swallowed, so callers
                // never see the exception.
                try
                {
                    m_progressBar.Value = value;
                }
                catch (Exception ex)
                {
                    s_log.Error(ex.Message);
                }

            }
        }

        public int Maximum
        {
            get
            {
                return m_progressBar.Maximum;
            }
            set
            {
                m_progressBar.Maximum = value;
            }
        }

        public void Stop()
        {
            m_progressBar.Stop();
        }

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
            // With the reference released here, the finalizer has nothing left to do and is
            // skipped.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The null check makes repeated Dispose calls release the COM reference only once.
            if (m_progressBar != null)
            {
                Marshal.ReleaseComObject(m_progressBar);
                m_progressBar = null;
            }
        }

        ~SboProgressBar()
        {
            Dispose(false);
        }

        #endregion
    }

    public class SboProgressBarEventArgs : System.ComponentModel.CancelEventArgs
    {
        [CLSCompliant(false)]
        public SboProgressBarEventArgs(SAPbouiCOM.ProgressBarEvent args)
        {
        }
    }
}
