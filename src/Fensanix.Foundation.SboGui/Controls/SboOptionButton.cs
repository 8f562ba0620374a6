/*
 * Wraps an option button form item. Binding, grouping, caption, selection and on-value all go
 * through the specific option button object, which is fetched on first use and cached. A UI API
 * click is turned into a cancellable Click event whose argument carries only the before-action
 * flag, and handlers set Cancel to veto it. GenerateItemEvents returns whether the action may go
 * on, and turns an exception from a handler into a log entry and a status bar error instead of
 * letting it reach the caller.
 */
using System;
using SAPbouiCOM;
using System.ComponentModel;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Foundation.SboGui.Controls
{
    public class SboOptionButtonEventArgs : CancelEventArgs
    {
        private bool m_beforeAction;

        [CLSCompliant(false)]
        public SboOptionButtonEventArgs(ItemEventArgs args)
        {
            m_beforeAction = args.BeforeAction;
        }

        public bool BeforeAction
        {
            get
            {
                return m_beforeAction;
            }
        }
    }

    [SboControl(SboControlType.OptionButton)]
    public class SboOptionButton : SboControl
    {
        public event EventHandler<SboOptionButtonEventArgs> Click;
        private OptionBtn m_internalObject = null;

        public SboOptionButton()
            : base()
        {
        }

        [CLSCompliant(false)]
        protected internal OptionBtn InternalSboOptionButtonObject
        {
            get
            {
                if (m_internalObject == null)
                {
                    m_internalObject = GetSpecificSboItemObject<OptionBtn>();
                }

                return m_internalObject;
            }
        }

        public void BindToUserDataSource(string uniqueID)
        {
            // An empty table name binds to a user data source, whose id is passed as the alias.
            InternalSboOptionButtonObject.DataBind.SetBound(true, "", uniqueID);
        }

        public void BindToDataSource(string tableName, string alias)
        {            
            InternalSboOptionButtonObject.DataBind.SetBound(true, tableName, alias);
        }

        public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
        {
            bool returnValue = true;
            try
            {
                switch (e.EventType)
                {
                    case SboItemEventType.CLICK:
                        SboOptionButtonEventArgs ea = new SboOptionButtonEventArgs(e);
                        // A disabled button raises no Click, so Cancel stays false and the method
                        // returns true.
                        if (Enabled)
                            OnClick(ea);
                        // A handler that sets Cancel makes this method return false.
                        returnValue = !ea.Cancel;
                        break;

                    default:
                        break;
                }
            }
            catch (FensanixException nEx)
            {
                // returnValue is still true when a handler throws, so the action is not cancelled;
                // a FensanixException shows its own error on the status bar.
                s_log.Error(String.Format("Error when processing event of type '{0}' on OptionButton '{1}'", e.EventType.ToString(),
                    this.UniqueID), nEx);
                parent.Parent.SetStatusBarErrorMessageLocalized(nEx.Error);
            }
            catch (Exception ex)
            {
                // Any other exception shows a generic localized message with the event type,
                // control id and exception message.
                s_log.Error(String.Format("Error when processing event of type '{0}' on OptionButton '{1}'", e.EventType.ToString(), this.UniqueID), ex);
                parent.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.OptionButtonEvent", "Error when processing event of type '{0}' on OptionButton '{1}'. Error: '{2}'",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.EventType.ToString(), this.UniqueID, ex.Message);
            }

            return returnValue;
        }

        /// <summary>
        /// Assigns current option to group with target option
        /// </summary>
        /// <param name="targetUID">Unique id of target option button</param>
        public void GroupWith(string targetUID)
        {
            InternalSboOptionButtonObject.GroupWith(targetUID);
        }

        public string Caption
        {
            get { return InternalSboOptionButtonObject.Caption; }
            set { InternalSboOptionButtonObject.Caption = value; }
        }

        public bool Selected
        {
            get { return InternalSboOptionButtonObject.Selected; }
            set { InternalSboOptionButtonObject.Selected = value; }
        }

        public bool SelectedWithSetVisible
        {
            get { return InternalSboOptionButtonObject.Selected; }
            set { 
                // The item is made visible first, even when value is false; reading gives the same
                // value as Selected.
                this.Visible = true; 
                InternalSboOptionButtonObject.Selected = value; 
            }
        }

        /// <summary>
        /// Derived classes can override this to act on a click before or instead of the
        /// subscribers.
        /// </summary>
        protected virtual void OnClick(SboOptionButtonEventArgs e)
        {
            if (Click != null)
                Click(this, e);
        }
        public string ValOn
        {
            get { return InternalSboOptionButtonObject.ValOn; }
            set { InternalSboOptionButtonObject.ValOn = value; }
        }
    }
}
