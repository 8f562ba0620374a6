using System;
using System.ComponentModel;

namespace Fensanix.Foundation.SboGui
{
    /// <summary>
    /// Exposes the context menu info of a right click. Because it is a CancelEventArgs, a handler
    /// can set Cancel, which only matters while BeforeAction is true.
    /// </summary>
    public class SboRightClickEventArgs : CancelEventArgs
    {
        #region Members

        SAPbouiCOM.ContextMenuInfo m_eventInfo;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the SboRightClickEventArgs class.
        /// </summary>
        [CLSCompliant(false)]
        public SboRightClickEventArgs(SAPbouiCOM.ContextMenuInfo eventInfo)
        {
            m_eventInfo = eventInfo;
        }
        #endregion

        #region Properties

        /// <summary>
        /// If TRUE this event happens before the inner (form rendering) event. If FALSE it happens after the inner event.
        /// </summary>
        public bool BeforeAction
        {
            // Each property reads straight from the wrapped object, so values are never copied
            // into this instance.
            get { return m_eventInfo.BeforeAction; }
        }

        /// <summary>
        /// the uid of the form on which the right click was performed
        /// </summary>
        public string FormUID
        {
            get { return m_eventInfo.FormUID; }
        }

        /// <summary>
        /// the gui element uid on which the right click was performed
        /// </summary>
        public string ItemUID
        {
            get { return m_eventInfo.ItemUID; }
        }

        /// <summary>
        /// if it was called from a grid, then the column clicked
        /// </summary>
        public string ColumnUID
        {
            // ColumnUID and Row only have meaning when the click was on a grid or matrix item.
            get { return m_eventInfo.ColUID; }
        }

        /// <summary>
        /// if it was on a grid, then the row
        /// </summary>
        public int Row
        {
            get { return m_eventInfo.Row; }
        }
        /// <summary>
        /// The original object used from the vendor DLL, you can use
        /// this object if you need to access the referenced object.
        /// </summary>
        [CLSCompliant(false)]
        public SAPbouiCOM.ContextMenuInfo EventData
        {
            get { return m_eventInfo; }
        }
        #endregion
    }
}
