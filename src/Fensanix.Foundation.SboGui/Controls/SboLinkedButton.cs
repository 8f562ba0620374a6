/*
 * Wraps a linked-button item. The COM LinkedButton is fetched on first use and cached, and its
 * linked object is exposed as SboBusinessObjectType. GenerateItemEvents handles only CLICK: it
 * raises LinkPressed and returns false when a handler sets Cancel. Exceptions are logged and
 * reported on the status bar instead of propagating.
 */
using Fensanix.Foundation.SboGui.Attributes;
using SAPbouiCOM;
using System;

namespace Fensanix.Foundation.SboGui.Controls
{
    [SboControl(SboControlType.LinkedButton)]
    public class SboLinkedButton : SboControl
    {
        private LinkedButton m_linkedButton;

        /// <summary>
        /// Gets the instance wrapped by the <see cref="SboLinkedButton"/>.
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal LinkedButton SboLinkedButtonObject
        {
            // Fetched once through GetSpecificSboItemObject and reused afterwards.
            get
            {
                if (m_linkedButton == null)
                {
                    m_linkedButton = GetSpecificSboItemObject<LinkedButton>();
                }
                return m_linkedButton;
            }
        }

        /// <summary>
        /// Occurs when the Link was Pressed.
        /// </summary>
        public event EventHandler<SboLinkPressedEventArgs> LinkPressed;

        public SboLinkedButton()
        {
        }

        /// <summary>
        /// Gets or sets the Business Object (Document or Master Data) the item is linked to.
        /// </summary>
        public SboBusinessObjectType LinkedBusinessObject
        {
            // Both directions are plain enum casts, so SboBusinessObjectType and BoLinkedObject
            // must share numeric values.
            get { return (SboBusinessObjectType)SboLinkedButtonObject.LinkedObject; }
            set { SboLinkedButtonObject.LinkedObject = (BoLinkedObject)value; }
        }

        /// <summary>
        /// Event types other than CLICK are ignored and return true. If a handler throws, the
        /// Cancel assignment is skipped, so true is returned.
        /// </summary>
        public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
        {
            bool returnValue = true;

            try
            {
                switch (e.EventType)
                {
                    case SboItemEventType.CLICK:
                        {
                            SboLinkPressedEventArgs args = new SboLinkPressedEventArgs(e);
                            OnLinkPressed(args);
                            returnValue = !args.Cancel;
                            break;
                        }
                }
            }
            catch (FensanixException ex)
            {
                s_log.Error(string.Format("Error when processing event of type '{0}' on LinkedButton '{1}'", e.EventType.ToString(), UniqueID), ex);
                // A FensanixException carries its own localized message, so it is shown as is
                // instead of the generic text.
                parent.Parent.SetStatusBarErrorMessageLocalized(ex.Error);
            }
            catch (Exception ex)
            {
                // Any other exception, including COM errors, is logged and shown with the generic
                // LinkedButtonEvent message; no error code is filtered out.
                s_log.Error(string.Format("Error when processing event of type '{0}' on LinkedButton '{1}'", e.EventType.ToString(), UniqueID), ex);
                parent.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.LinkedButtonEvent",
                    "Error when processing event of type '{0}' on LinkedButton '{1}'. Error: '{2}'",
                    SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error,
                    e.EventType.ToString(), UniqueID, ex.Message);
            }

            return returnValue;
        }

        /// <summary>
        /// Private, so subclasses cannot override how LinkPressed is raised.
        /// </summary>
        private void OnLinkPressed(SboLinkPressedEventArgs args)
        {
            if (LinkPressed != null)
            {
                LinkPressed(this, args);
            }
        }
    }
}
