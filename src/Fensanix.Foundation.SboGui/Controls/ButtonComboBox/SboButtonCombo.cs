using Fensanix.Foundation.Common;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Data;
using System;
using System.Collections.ObjectModel;

namespace Fensanix.Foundation.SboGui.Controls.ButtonComboBox
{
    /// <summary>
    /// Represents an SBO Forms ButtonCombo control (Combo box with a build in button).
    /// </summary>
    [SboControl(SboControlType.ButtonCombo)]
    public class SboButtonCombo : SboButtonBase
    {
        private SboButtonComboBoxValidValueCollection m_validValues = null;
        private Collection<string[]> m_previousValidValue = null;
        private SAPbouiCOM.ButtonCombo m_internalSpecificObject = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SboButtonCombo()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="coll">Collection to add the control to.</param>
        /// <param name="uid">Unique ID of the control.</param>
        public SboButtonCombo(SboControlCollection coll, string uid)
            : base(coll, uid)
        {
        }

        [CLSCompliant(false)]
        protected internal SAPbouiCOM.ButtonCombo InternalSboButtonComboBoxObject
        {
            get
            {
                // The UI API object is fetched once and cached for the life of this wrapper.
                if (m_internalSpecificObject == null)
                {
                    // Default Item
                    m_internalSpecificObject = GetSpecificSboItemObject<SAPbouiCOM.ButtonCombo>();
                }

                return m_internalSpecificObject;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the descriptions of the combo valid values will be displayed instead of the values.
        /// </summary>
        public bool DisplayValidValueDescription
        {
            get
            {
                return InternalSboItemObject.DisplayDesc;
            }
            set
            {
                InternalSboItemObject.DisplayDesc = value;
            }
        }

        /// <summary>
        /// Caption of the combobox control.
        /// </summary>
        public string Caption
        {
            get
            {
                return InternalSboButtonComboBoxObject.Caption;
            }
            set
            {
                InternalSboButtonComboBoxObject.Caption = value;
            }
        }

        /// <summary>
        /// Collection with all valid values of this combo box.
        /// </summary>
        public SboButtonComboBoxValidValueCollection ValidValues
        {
            get
            {
                // Created on first access and reused afterwards.
                if (m_validValues == null)
                {
                    m_validValues = new SboButtonComboBoxValidValueCollection(this);
                }
                return m_validValues;
            }
        }
        
        /// <summary>
        /// Call all event handlers registered to this event.
        /// </summary>
        public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
        {
            // Starts as true, so event types without a case, and the empty cases below, never
            // block standard processing.
            bool proceedWithStandardProcessing = true;

            try
            {
                switch (e.EventType)
                {
                    case SboItemEventType.COMBO_SELECT:
                        SboButtonComboBoxEventArgs selectArgs = new SboButtonComboBoxEventArgs(e);
                        OnSelect(selectArgs);
                        proceedWithStandardProcessing = !selectArgs.Cancel;
                        break;

                    case SboItemEventType.ITEM_PRESSED:
                        // The press is raised only when the company version is at least 1000120.
                        // Below that, nothing is called and standard processing continues.
                        if (SboAddOn.GI.SboConnection.Company.Version >= 1000120)
                        {
                            SboButtonEventArgs buttonArgs = new SboButtonEventArgs(e);
                            OnItemPressed(buttonArgs);
                            proceedWithStandardProcessing = !buttonArgs.Cancel;
                        }
                        break;

                    case SboItemEventType.LOST_FOCUS:
                        SboButtonComboBoxEventArgs lostFocusArgs = new SboButtonComboBoxEventArgs(e);
                        OnLostFocus(lostFocusArgs);
                        proceedWithStandardProcessing = !lostFocusArgs.Cancel;
                        break;

                    case SboItemEventType.CLICK:
                        SboButtonEventArgs _buttonArgs = new SboButtonEventArgs(e);
                        // Handlers run only in the before-action phase and only while the control
                        // is enabled. Cancel is still read in every other case, but no handler can
                        // have set it there.
                        if (e.BeforeAction && this.Enabled)
                        {
                            OnClick(_buttonArgs);
                        }
                        proceedWithStandardProcessing = !_buttonArgs.Cancel;
                        break;
                   
                    case SboItemEventType.CHOOSE_FROM_LIST:
                        // Lookup handlers cannot cancel; standard processing always continues for
                        // this event.
                        OnChooseFromList(new SboChooseFromListEventArgs(e.InternalSboItemEventObject));
                        break;

                    case SboItemEventType.ALL_EVENTS:
                        break;

                    case SboItemEventType.RIGHT_CLICK:
                        break;

                    case SboItemEventType.PICKER_CLICKED:
                        break;
                    case SboItemEventType.DROP:
                        break;
                    case SboItemEventType.MATRIX_COLLAPSE_PRESSED:
                        break;

                    case SboItemEventType.MENU_CLICK:
                        break;
                }
            }
            catch (FensanixException err)
            {
                 // A FensanixException shows its own localized error text. Either kind of failure
                 // returns false, which stops standard processing of the event.
                 SboControl.s_log.Error(string.Format("Error when processing event of type '{0}' on button '{1}'", e.EventType.ToString(), this.UniqueID), err);
                 parent.Parent.SetStatusBarErrorMessageLocalized(err.Error);
                 proceedWithStandardProcessing = false;
            }
            catch (Exception err)
            {
                 // Any other exception shows a generic localized message that includes the event
                 // type, the control ID and the exception text.
                 SboControl.s_log.Error(string.Format("Error when processing event of type '{0}' on button '{1}'", e.EventType.ToString(), this.UniqueID), err);
                 parent.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.ButtonEvent", "Error when processing event of type '{0}' on button '{1}'. Error: '{2}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.EventType.ToString(), this.UniqueID, err.Message);
                 proceedWithStandardProcessing = false;
            }
            return proceedWithStandardProcessing;
        }

        #region Thread safe events
        private string m_btnCmbPrintLabelsCaption = null;
        /// <summary>        
        /// Occurs when a valid value has been selected (ie: click Combo Box Arrow button or press up/down arrow key).
        /// </summary>
        public event EventHandler<SboButtonComboBoxEventArgs> Select;
        private void OnSelect(SboButtonComboBoxEventArgs e)
        {
            if (Select != null)
            {
                if (e.BeforeAction)
                {
                    // The caption is saved only in the before-action phase and written back after
                    // the handlers in both phases. The after-action pass therefore restores the
                    // caption as it was before the selection began. Without subscribers, neither
                    // step runs.
                    m_btnCmbPrintLabelsCaption = this.Caption;
                }

                Select(this, e);

                this.Caption = m_btnCmbPrintLabelsCaption;
            }
        }

        /// <summary>
        /// Occurs when the button combo box loses input focus.
        /// </summary>
        public event EventHandler<SboButtonComboBoxEventArgs> LostFocus;
        private void OnLostFocus(SboButtonComboBoxEventArgs e)
        {
            if (LostFocus != null)
            {
                LostFocus(this, e);
            }
        }
        #endregion

       
        /// <summary>
        /// The valid value that is currently selected (null if non selected).
        /// </summary>
        public SboButtonComboBoxValidValue Selected
        {
            get
            {
                // A new wrapper is built on every read, so two reads do not return the same
                // instance. Returns null when the UI API reports no selection.
                if (InternalSboButtonComboBoxObject.Selected != null)
                {
                    SboButtonComboBoxValidValue val = new SboButtonComboBoxValidValue();
                    val.InternalSboValidValueObject = InternalSboButtonComboBoxObject.Selected;
                    return val;
                }
                return null;
            }
        }

        /// <summary>
        /// Select the specified index (set the combobox to be equal to the valid value with this index).
        /// </summary>
        /// <param name="index">The index to select (counted from 1 up).</param>
        public void SetSelection(int index)
        {
            // Replaces any existing selection with the entry at the given position.
            InternalSboButtonComboBoxObject.SelectExclusive(index, SAPbouiCOM.BoSearchKey.psk_Index);
        }

        /// <summary>
        /// Select the valid value with the proper value (set the combobox to be equal to the valid value with this descriptions).
        /// </summary>
        /// <param name="value">Value of the valid value to select.</param>
        public void SetSelection(string value)
        {
            // Matches on the value, not the description, and replaces any existing selection.
            InternalSboButtonComboBoxObject.SelectExclusive(value, SAPbouiCOM.BoSearchKey.psk_ByValue);
        }

        /// <summary>
        /// Clear selection on the combo box. (Remove all valid values, add empty one and select it, restore all valid values).
        /// </summary>
        public void ClearSelection()
        {
            // Re-entry guard: the field is non-null only while the values are being saved and
            // restored, so a nested call from an event handler fired by Clear or ValidValues.Add
            // does nothing. It is reset to null once the values have been added back.
            if (m_previousValidValue == null) // Avoid re-entry if this gets called from event handlers fired by our internal calls on the SAP Control
            {
                m_previousValidValue = new Collection<string[]>();

                lock (m_previousValidValue)
                {
                    for (int i = 0; i < ValidValues.Count; i++)
                    {
                        m_previousValidValue.Add(new string[2] { ValidValues[i].Value, ValidValues[i].Description });
                    }

                    Clear();

                    foreach (String[] pair in m_previousValidValue)
                    {
                        ValidValues.Add(pair[0], pair[1]);
                    }
                }
                m_previousValidValue = null;
            }
        }

        /// <summary>
        /// Removes all the valid values, add empty one and select it afterwards.
        /// </summary>
        public void Clear()
        {
            // removing all valid values first to save time
            ValidValues.Clear();

            // create and select an empty valid value.
            SboButtonComboBoxValidValue val = ValidValues.Add(null, null);
            SetSelection(val.Value);

            // remove empty valid value
            ValidValues.Remove(val);
        }

        public override SboControlAttribute GetSboControlAttribute()
        {
            return s_sboControlAttr;
        }

        /// <summary>
        /// One attribute instance is shared by every ButtonCombo control.
        /// </summary>
        static SboControlAttribute s_sboControlAttr = new SboControlAttribute(SboControlType.ButtonCombo);
    }
}
