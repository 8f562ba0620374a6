using Fensanix.Foundation.Reflection;
using SAPbouiCOM;
using System;
using System.ComponentModel;
using System.Linq;

namespace Fensanix.Foundation.SboGui.Controls.Grid
{
    /// <summary>
    /// Cancelable grid event arguments; SboGrid returns the negated Cancel flag to the event
    /// dispatch for most events.
    /// </summary>
    public class SboGridEventArgs : CancelEventArgs
    {
        private IItemEvent m_sboObject;

        public SboGridEventArgs(ItemEventArgs args)
        {
            // Keeps the SAP event object; every property reads straight from it.
            m_sboObject = args.InternalSboItemEventObject;
        }

        /// <summary>
        /// Gets a value indicating whether the event has arrived before or after the action.
        /// </summary>
        /// <value>Read-only property. true = Before event. false = After event.</value>
        public bool BeforeAction 
        {
            get { return m_sboObject.BeforeAction; }
        }

        /// <summary>
        /// the value of the row in the grid from where the event is coming from
        /// </summary>
        public int Row 
        {
            // This is the grid row index, which can differ from the data table row index once the
            // grid is sorted or grouped.
            get { return m_sboObject.Row; }
        }

        /// <summary>
        /// the value of the column uid from where the event is coming from
        /// </summary>
        public string ColumnID
        {
            get { return m_sboObject.ColUID; }
        }

        [CLSCompliant(false)]
        protected internal IItemEvent InternalSboItemEventObject
        {
            get { return m_sboObject; }
        }
    }
}
