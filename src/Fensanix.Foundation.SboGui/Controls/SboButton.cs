using System;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Foundation.SboGui.Controls
{
    /// <summary>
    /// Button SBO control.
    /// </summary>
    [SboControl(SboControlType.Button)]
    public class SboButton : SboButtonBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public SboButton() : base() { }
        /// <summary>
        /// Filled lazily on first use of InternalSboButtonObject, so the item object must already
        /// be attached before any button-specific property is read.
        /// </summary>
        private SAPbouiCOM.Button m_internalObject = null;
        /// <summary>
        /// Gets the SAP Business One UI API object that represents the object specific properties of a button.
        /// </summary>
        [CLSCompliant(false)]
        protected internal SAPbouiCOM.Button InternalSboButtonObject
        {
            get
            {
                // The cast to a button happens once and is cached; if the item is not a button the
                // cast throws here on first access.
                if (m_internalObject == null)
                    m_internalObject = GetSpecificSboItemObject<SAPbouiCOM.Button>();

                return m_internalObject;
            }
        }
        /// <summary>
        /// Gets or sets the caption of the button
        /// </summary>
        public string Caption
        {
            get { return InternalSboButtonObject.Caption; }
            set { InternalSboButtonObject.Caption = value; }
        }

        /// <summary>
        /// Gets or sets the path of the image that is displayed on the button. A picture button will be formed when this property is set.
        /// Set to the empty string (&quot;&quot;) to revert to a normal button.
        /// </summary>
        public string ImagePath
        {
            get { return InternalSboButtonObject.Image; }
            set
            {
                // Null and empty both revert the button to a caption button, so a picture button
                // never holds an empty image path.
                if (!string.IsNullOrEmpty(value))
                {
                    // The type is switched before the image is assigned so the image lands on a
                    // button that is already a picture button.
                    InternalSboButtonObject.Type = SAPbouiCOM.BoButtonTypes.bt_Picture;
                    InternalSboButtonObject.Image = value;
                }
                else
                {
                    InternalSboButtonObject.Type = SAPbouiCOM.BoButtonTypes.bt_Caption;
                    InternalSboButtonObject.Image = string.Empty;
                }
            }
        }
        /// <summary>
        /// Sets a choose from list object that will be opened when the button is pressed
        /// </summary>
        /// <param name="uniqueID">Unique ID of the choose from list object</param>
        public void SetChooseFromList(string uniqueID)
        {
            InternalSboButtonObject.ChooseFromListUID = uniqueID;
        }
        /// <summary>
        /// Generates the necessary events
        /// </summary>
        /// <param name="e">Event specific arguments</param>
        /// <param name="parent">Form that contains the button</param>
        /// <returns>True if the generated event need not be prevented, otherwise, false</returns>
        public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
        {
            // Defaults to letting the event continue; only a cancelled handler or an exception
            // turns it to false.
            bool bubbleEvent = true;
            SboButtonEventArgs pressedEventArgs = null;
            try
            {
                switch (e.EventType)
                {

                    case SboItemEventType.ITEM_PRESSED:
                        pressedEventArgs = new SboButtonEventArgs(e);
                        OnItemPressed(pressedEventArgs);
                        // Pressed handlers run for both the before and after phase; cancelling in
                        // either phase stops the event from bubbling.
                        bubbleEvent = !pressedEventArgs.Cancel;
                        break;

                    case SboItemEventType.CLICK:
                        pressedEventArgs = new SboButtonEventArgs(e);
                        // Click handlers only run in the before phase and only while the button is
                        // enabled; otherwise the args stay uncancelled and the event bubbles.
                        if (e.BeforeAction && this.Enabled)
                        {
                            OnClick(pressedEventArgs);
                        }
                        bubbleEvent = !pressedEventArgs.Cancel;
                        break;

                    case SboItemEventType.CHOOSE_FROM_LIST:
                        // The choose-from-list event never cancels the event; its result does not
                        // affect bubbleEvent.
                        OnChooseFromList(new SboChooseFromListEventArgs(e.InternalSboItemEventObject));
                        break;

                    default:
                        // do nothing
                        break;
                }
            }
            catch (FensanixException prdEx)
            {
                // Framework errors carry their own localized error, which is shown on the status
                // bar of the application owning the form.
                s_log.Error(string.Format("Error when processing event of type '{0}' on button '{1}'", e.EventType, UniqueID), prdEx);
                parent.Parent.SetStatusBarErrorMessageLocalized(prdEx.Error);
                bubbleEvent = false;
            }
            catch (Exception ex)
            {
                // if the caller was the SAP B1 transaction pipeline
                if(ex.InnerException != null && ex.InnerException.TargetSite.Name == "EndTransaction" && ex.InnerException.TargetSite.Module.Name == "Interop.SAPbobsCOM.dll")
                {
                    // For errors from the DI API transaction end, the inner message is shown as it
                    // stands, without the generic button prefix.
                    s_log.Error(ex.InnerException.Message, ex);
                    parent.Parent.SetStatusBarMessage(ex.InnerException.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                }
                else
                {
                    s_log.Error(string.Format("Error when processing event of type '{0}' on button '{1}'", e.EventType, UniqueID), ex);
                    parent.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.ButtonEvent",
                        "Error when processing event of type '{0}' on button '{1}'. Error: '{2}'",
                        SboStatusBarMessageTime.Medium,
                        SboStatusBarMessageType.Error,
                        e.EventType.ToString(),
                        UniqueID,
                        ex.Message);
                }
                // Any unexpected exception stops the event, so SAP Business One does not continue
                // its default action after a failed handler.
                bubbleEvent = false;
            }

            return bubbleEvent;
        }
    }
}
