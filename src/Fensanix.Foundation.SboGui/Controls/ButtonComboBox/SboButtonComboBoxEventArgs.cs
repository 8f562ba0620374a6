using System;
using System.ComponentModel;

namespace Fensanix.Foundation.SboGui.Controls.ButtonComboBox
{
    /// <summary>
    /// Custom event argument handler that is used to propagate button combo box events.
    /// </summary>
    public class SboButtonComboBoxEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Copied when the object is constructed, so it does not follow later changes to args.
        /// </summary>
        private Boolean m_beforeAction;

        /// <summary>
        /// Creates a new instance. Used to provide event data for the raised
        /// combo box event.
        /// </summary>
        /// <param name="args">item event data</param>
        [CLSCompliant(false)]
        public SboButtonComboBoxEventArgs(ItemEventArgs args)
        {
            // Only BeforeAction is taken from args; the rest of the event data is dropped.
            m_beforeAction = args.BeforeAction;
        }

        /// <summary>
        /// Indicates if the event is raised before or after the action.
        /// </summary>
        public Boolean BeforeAction
        {
            get
            {
                return m_beforeAction;
            }
        }
    }
}
