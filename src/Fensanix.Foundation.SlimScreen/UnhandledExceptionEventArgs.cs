using System;

namespace Fensanix.Foundation.SlimScreen
{
    /// <summary>
    /// Unhandled exception event args.
    /// </summary>
    public class UnhandledExceptionEventArgs : EventArgs
    {
        #region Fields
        /// <summary>
        /// Occured exception
        /// </summary>
        private FensanixException m_exception;
        #endregion Fields

        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="UnhandledExceptionEventArgs"/> class.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public UnhandledExceptionEventArgs(FensanixException exception)
        {
            // Stored as given; null is not rejected.
            m_exception = exception;
        }
        #endregion Constructor(s)

        #region Public properites
        /// <summary>
        /// Gets the exception.
        /// </summary>
        public FensanixException Exception
        {
            get { return m_exception; }
        }
        #endregion Public properites
    }
}
