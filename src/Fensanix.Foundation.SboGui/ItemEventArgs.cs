using System;

namespace Fensanix.Foundation.SboGui
{
    /// <summary>
    /// A snapshot of an item event. Values are copied in the constructor, and several setters are
    /// internal so the library can adjust them before raising the event.
    /// </summary>
    public class ItemEventArgs : EventArgs
    {
        #region Members

        private bool m_actionSucces;
        private string m_columnID;
        private SboItemEventType m_eventType;
        private bool m_beforeAction;
        private bool m_innerEvent;
        private string m_itemUID;
        private char m_charPressed;
        private string m_formType;
        private int m_row;
        private SAPbouiCOM.ItemEvent m_sboObject;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ItemEventArgs class.
        /// </summary>
        [CLSCompliant(false)]
        public ItemEventArgs(SAPbouiCOM.ItemEvent pVal)
        {
            m_actionSucces = pVal.ActionSuccess;
            m_columnID = pVal.ColUID;
            m_eventType = (SboItemEventType)pVal.EventType;
            m_beforeAction = pVal.BeforeAction;
            m_innerEvent = pVal.InnerEvent;
            m_itemUID = pVal.ItemUID;
            m_formType = pVal.FormTypeEx;
            m_row = pVal.Row;
            m_sboObject = pVal;
            // CharPressed is a numeric key code, and it is converted to a char here.
            m_charPressed = System.Convert.ToChar(pVal.CharPressed);
            this.ItemChanged = pVal.ItemChanged;
        }

        /// <summary>
        /// Turns a right click into an item event so it can go through the item event handlers.
        /// ActionSucces and InnerEvent are set to true, and nothing is pressed.
        /// </summary>
        public ItemEventArgs(SboRightClickEventArgs args)
        {
            m_actionSucces = true;
            m_columnID = args.ColumnUID;
            m_eventType = SboItemEventType.RIGHT_CLICK;
            m_beforeAction = args.BeforeAction;
            m_innerEvent = true;
            m_itemUID = args.ItemUID;
            // The form UID goes into FormType because the right click info has no form type.
            // Handlers that compare FormType against a type string will not match these events.
            m_formType = args.FormUID;
            m_row = args.Row;
            // There is no ItemEvent object here, so InternalSboItemEventObject is null for events
            // built from a right click.
            m_sboObject = null;
            m_charPressed = '\0';
            this.ItemChanged = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns true if the event's inner action occurred with success.
        /// </summary>
        public bool ActionSucces
        {
            get { return m_actionSucces; }
            set { m_actionSucces = value; }
        }

        /// <summary>
        /// Returns ID of the column where the event occured.
        /// </summary>
        public string ColumnID
        {
            get { return m_columnID; }
        }

        /// <summary>
        /// Returns the event type.
        /// </summary>
        public SboItemEventType EventType
        {
            get { return m_eventType; }
        }

        /// <summary>
        /// Returns true if the event occured before the event's action is taken place.
        /// </summary>
        public bool BeforeAction
        {
            get { return m_beforeAction; }
            internal set { m_beforeAction = value; }
        }

        /// <summary>
        /// Returns true if inner event occurred within the desktop client.
        /// A desktop client inner event occurs, and is handled, whenever a form is opened through the UI.
        /// This is an important feature which is to handle opening forms in a specific way or to cancel the form opening.
        /// </summary>
        public bool InnerEvent
        {
            get { return m_innerEvent; }
            internal set { m_innerEvent = value; }
        }

        /// <summary>
        /// The type of the form of the event.
        /// </summary>
        public string FormType
        {
            get { return m_formType; }
            internal set { m_formType = value; }
        }

        /// <summary>
        /// Returns the Item ID where the event occured.
        /// </summary>
        public string ItemUID
        {
            get { return m_itemUID; }
            internal set { m_itemUID = value; }
        }

        /// <summary>
        /// Copied from the ItemChanged flag of the event. It is always false for events built from
        /// a right click.
        /// </summary>
        public bool ItemChanged
        {
            get;
            internal set;
        }

        public char CharPressed
        {
            get { return m_charPressed; }
            internal set { m_charPressed = value; }
        }

        /// <summary>
        /// The row within a grid or matrix where the event occurred.
        /// </summary>
        public int Row
        {
            get { return m_row; }
            internal set { m_row = value; }
        }

        /// <summary>
        /// The original object used from the vendor DLL, you can use
        /// this object if you need to access the referenced object.
        /// </summary>
        internal SAPbouiCOM.ItemEvent InternalSboItemEventObject
        {
            get { return m_sboObject; }
        }
        #endregion
    }

}
