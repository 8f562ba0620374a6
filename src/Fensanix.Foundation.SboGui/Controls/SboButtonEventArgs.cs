using System;
using System.ComponentModel;

namespace Fensanix.Foundation.SboGui.Controls
{
    /// <summary>
    /// Arguments of the button events
    /// </summary>
    public class SboButtonEventArgs : CancelEventArgs
    {
        private bool m_beforeAction = false;
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="args">Original event arguments</param>
        [CLSCompliant(false)]
        public SboButtonEventArgs(ItemEventArgs args)
        {
            // A null argument is treated as an after-action event.
            m_beforeAction = args == null ? false : args.BeforeAction;
        }
        /// <summary>
        /// Gets a value indicating whether the event occured before the default action is handled by SAP Business One
        /// </summary>
        public bool BeforeAction
        {
            get
            {
                return m_beforeAction;
            }
        }
    }
}
