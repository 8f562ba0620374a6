using System;
using System.ComponentModel;

namespace Fensanix.Foundation.SboGui
{
    /// <summary>
    /// Additional informations about the raised SAP MenuEvents.
    /// </summary>
    public class MenuEventArgs : CancelEventArgs
    {
        #region Constructors

        /// <summary>
        /// The menu event object is kept so handlers can reach data beyond these three values.
        /// </summary>
        [CLSCompliant(false)]
        public MenuEventArgs(bool beforeAction, bool innerEvent, string menuUID, SAPbouiCOM.MenuEvent eventData)
        {
            // The values are passed in separately instead of being read from eventData, so they
            // may differ from it when a caller builds this object by hand.
            m_beforeAction = beforeAction;
            m_innerEvent = innerEvent;
            m_menuUID = menuUID;
            m_eventData = eventData;
        }
        #endregion

        #region Fields

        private Boolean m_beforeAction;
        private Boolean m_innerEvent;
        private String m_menuUID;
        private SAPbouiCOM.MenuEvent m_eventData;
        #endregion Fields

        #region Properties


        /// <summary>
        /// If TRUE this event has happened before the SBO inner event,
        /// otherwise the event has happened after it.
        /// </summary>
        public Boolean BeforeAction
        {
            get { return m_beforeAction; }
        }

        /// <summary>
        /// TRUE in case of an inner event, otherwise FALSE.
        /// </summary>
        public Boolean InnerEvent
        {
            get { return m_innerEvent; }
        }

        /// <summary>
        /// Unique identifier of the menu which were clicked.
        /// </summary>
        public String MenuUID
        {
            get { return m_menuUID; }
        }
        /// <summary>
        /// Copy of the raised MenuEvent object.
        /// </summary>
        [CLSCompliant(false)]
        public SAPbouiCOM.MenuEvent EventData
        {
            get { return m_eventData; }
        }

        #endregion Properties
    }
}
