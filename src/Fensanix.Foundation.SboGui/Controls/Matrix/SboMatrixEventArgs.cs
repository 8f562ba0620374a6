using System;
using System.ComponentModel;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    /// <summary>
    /// Custom event argument handler that is used by matrix events.
    /// </summary>
    public class SboMatrixEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Keeps the SBO event object, so the properties below read it live instead of copying
        /// values.
        /// </summary>
        private SAPbouiCOM.IItemEvent m_sboObject;

        /// <summary>
        /// Creates a new instance. Used to provide event data for the raised
        /// matrix event.
        /// </summary>
        /// <param name="args">item event data</param>
        public SboMatrixEventArgs(ItemEventArgs args)
        {
            // Requires args to be non-null and to carry an SBO item event.
            m_sboObject = args.InternalSboItemEventObject;
        }

        /// <summary>
        /// Indicates if the event is raised before or after the action.
        /// </summary>
        public bool BeforeAction
        {
            get
            {
                return m_sboObject.BeforeAction;
            }
        }

        /// <summary>
        /// Passed through from the SBO event as is, so it uses SBO's row numbering.
        /// </summary>
        public int Row
        {
            get
            {
                return m_sboObject.Row;
            }
        }

        public string ColumnID
        {
            get
            {
                // Holds the unique ID of the column the event happened in.
                return m_sboObject.ColUID;
            }
        }

        /// <summary>
        /// Gets the internal SBO object for this item event.
        /// </summary>
        [CLSCompliant(false)]
        protected internal SAPbouiCOM.IItemEvent InternalSboItemEventObject
        {
            get
            {
                return m_sboObject;
            }
        }


    }
}
