using System;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Counts the periods that are open at the moment: each Inc opens one, and disposing what it
    /// returns closes it again. Used to see whether some work is running (IsZero false) without
    /// blocking it.
    /// </summary>
    public class LockCounter
    {
        private readonly object m_syncRoot;
        private int m_count;

        /// <summary>
        /// Creates the counter; the count is changed under a lock on syncRoot, or on the counter's
        /// own lock object when syncRoot is null.
        /// </summary>
        public LockCounter(object syncRoot = null)
        {
            m_syncRoot = syncRoot ?? new object();
        }

        /// <summary>
        /// True while no period opened by Inc is still open.
        /// </summary>
        public bool IsZero
        {
            get
            {
                lock (m_syncRoot)
                {
                    return m_count == 0;
                }
            }
        }

        /// <summary>
        /// Opens a period; disposing the returned object closes it (a second Dispose does nothing).
        /// </summary>
        public IDisposable Inc()
        {
            lock (m_syncRoot)
            {
                m_count++;
            }
            return new Period(this);
        }

        private void Dec()
        {
            lock (m_syncRoot)
            {
                m_count--;
            }
        }

        private class Period : IDisposable
        {
            private LockCounter m_counter;

            public Period(LockCounter counter)
            {
                m_counter = counter;
            }

            public void Dispose()
            {
                LockCounter counter = System.Threading.Interlocked.Exchange(ref m_counter, null);
                if (counter != null)
                {
                    counter.Dec();
                }
            }
        }
    }
}
