using System;
using System.Collections.ObjectModel;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;

namespace Fensanix.Foundation.SboGui.Controls.ComboBox
{
    /// <summary>
    /// Encapsulates a combo box.
    /// </summary>
    [SboControl(SboControlType.ComboBox)]
    public class SboComboBox : SboControl
    {
        /// <summary>
        /// Fired when a click occurs.
        /// </summary>
        public event EventHandler<SboComboBoxEventArgs> Click;

        /// <summary>
        /// Fired when an item is selected.
        /// </summary>
        public event EventHandler<SboComboBoxEventArgs> Select;

        /// <summary>
        /// Fired when the item has lost the focus.
        /// </summary>
        public event EventHandler<SboComboBoxEventArgs> LostFocus;

        /// <summary>
        /// Contains the possible content of the combobox
        /// </summary>
        private SboComboBoxValidValueCollection m_validValues;

        private Collection<string[]> m_previousValidValue; // Needed for clear selection in combos (can not be created new, couldn't figure out why and nor how to avoid)

        /// <summary>
        /// Gets the internal SAP Business One combo box object this wrapper encapsulates.
        /// </summary>
        [CLSCompliant(false)]
        protected internal SAPbouiCOM.ComboBox InternalSboComboBoxObject
        {
            get
            {
                // The COM combo box object is fetched on first use and cached for the lifetime of
                // this wrapper.
                if (m_internalObject == null)
                {
                    m_internalObject = GetSpecificSboItemObject<SAPbouiCOM.ComboBox>();
                }

                return m_internalObject;
            }
        }
        private SAPbouiCOM.ComboBox m_internalObject;

        /// <summary>
        /// Initializes a new instance of the Fensanix.Foundation.SboGui.Controls.ComboBox.SboComboBox
        /// class. Note this constructor creates a shallow combobox. Internal object is not created, uid is not initialized.
        /// </summary>
        public SboComboBox()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of Fensanix.Foundation.SboGui.Controls.ComboBox.SboComboBox class with a reference to 
        /// its container collection and an unique Id.
        /// </summary>
        /// <param name="coll">
        /// Collection in which this combo box will be a member of. The combo box will use the form of this 
        /// collection as its parent.
        /// </param>
        /// <param name="uid">Unique Id of the combo box.</param>
        public SboComboBox(SboControlCollection coll, string uid)
            : base(coll, uid)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether to display the description instead of the actual value 
        /// as the text of the combobox.
        /// </summary>
        public bool DisplayValidValueDescription
        {
            // DisplayDesc is read from the generic item object, not the combo-box-specific one,
            // because it is a property of the item.
            get { return InternalSboItemObject.DisplayDesc; }
            set { InternalSboItemObject.DisplayDesc = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the combobox is active.
        /// </summary>
        public bool Active
        {
            get { return InternalSboComboBoxObject.Active; }
            set { InternalSboComboBoxObject.Active = value; }
        }

        /// <summary>
        /// Gets the Fensanix.Foundation.SboGui.Controls.ComboBox.SboComboBoxValidValueCollection of valid
        /// values that can be displayed in the combo box.
        /// </summary>
        public SboComboBoxValidValueCollection ValidValues
        {
            get
            {
                // The collection is created on first access and bound to this combo box.
                // ClearSelection relies on this to fill m_validValues.
                if (m_validValues == null)
                {
                    m_validValues = new SboComboBoxValidValueCollection(this);
                }

                return m_validValues;
            }
        }

        /// <summary>
        /// Generates events for a combo box during the processing of SboItemEventType events.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        /// <param name="parent">Parent form of the SboForm the combo box is a member of.</param>
        /// <returns>True for success of the event processing, false for failure.</returns>
        public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
        {
            bool result = true;
            try
            {
                // Other event types are ignored and leave the result true.
                switch (e.EventType)
                {
                    case SboItemEventType.COMBO_SELECT:
                        SboComboBoxEventArgs selectArgs = new SboComboBoxEventArgs(e);
                        OnSelect(selectArgs);
                        // A handler cancels the event by setting Cancel, and false is then
                        // returned to the event processing.
                        result = !selectArgs.Cancel;
                        break;
                    case SboItemEventType.CLICK:
                        SboComboBoxEventArgs clickargs = new SboComboBoxEventArgs(e);
                        OnClick(clickargs);
                        result = !clickargs.Cancel;
                        break;
                    case SboItemEventType.LOST_FOCUS:
                        SboComboBoxEventArgs focusArgs = new SboComboBoxEventArgs(e);
                        OnLostFocus(focusArgs);
                        result = !focusArgs.Cancel;
                        break;
                }
            }
            catch (FensanixException ex)
            {
                // Exceptions are logged and shown in the status bar, not rethrown. The result
                // stays true, so a failing handler does not cancel the event.
                s_log.Error(String.Format("Error when processing event of type '{0}' on ComboBox '{1}'", e.EventType.ToString(), this.UniqueID), ex);
                // A FensanixException carries its own localized error, which is shown as is.
                parent.Parent.SetStatusBarErrorMessageLocalized(ex.Error);
            }
            catch (Exception ex)
            {
                s_log.Error(String.Format("Error when processing event of type '{0}' on ComboBox '{1}'", e.EventType.ToString(), this.UniqueID), ex);
                // Any other exception gets a generic localized message listing the event type, the
                // combo box id and the exception text.
                parent.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.ComboBoxEvent", "Error when processing event of type '{0}' on ComboBox '{1}'. Error: '{2}'", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error, e.EventType.ToString(), this.UniqueID, ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Provides the appropriate arguments for the ComboBox Click event.
        /// </summary>
        /// <param name="e">Args provided by the event.</param>
        protected virtual void OnClick(SboComboBoxEventArgs e)
        {
            if (Click != null)
                Click(this, e);
        }

        /// <summary>
        /// Provides the appropriate arguments for the ComboBox Select event.
        /// </summary>
        /// <param name="e">Args provided by the event.</param>
        private void OnSelect(SboComboBoxEventArgs e)
        {
            if (Select != null)
                Select(this, e);
        }

        /// <summary>
        /// Provides the appropriate arguments for the combobox LostFocus event.
        /// </summary>
        /// <param name="e">Args provided by the event.</param>
        private void OnLostFocus(SboComboBoxEventArgs e)
        {
            if (LostFocus != null)
                LostFocus(this, e);
        }

        /// <summary>
        /// Gets the Value of the wrapped combo box, null if nothing is selected in the 
        /// combo box.
        /// </summary>
        public string GetSelectedValue()
        {
            return this.GetSelectedValue(null);
        }

        /// <summary>
        /// Gets the Value of the wrapped combo box. If nothing is selected the method returns with the supplied null value.
        /// </summary>
        /// <param name="nullValue">Value to return if nothing is selected in the combo box.</param>
        public string GetSelectedValue(string nullValue)
        {
            // An entry whose value is the empty string counts as no selection here, so nullValue
            // is returned. SelectedValue, by contrast, returns the empty string unchanged.
            if (this.Selected != null && !String.IsNullOrEmpty(this.Selected.Value))
            {
                return this.Selected.Value;
            }
            else
            {
                return nullValue;
            }
        }

        /// <summary>
        /// Gets the currently selected Fensanix.Foundation.SboGui.Controls.ComboBox.SboComboBoxValidValue 
        /// of the combo box, null if nothing is selected.
        /// </summary>
        public SboComboBoxValidValue Selected
        {
            get
            {
                if (InternalSboComboBoxObject.Selected != null)
                {
                    // A new wrapper is built on every read, so two reads give two separate objects
                    // over the same selected entry.
                    SboComboBoxValidValue sboValue = new SboComboBoxValidValue();
                    sboValue.InternalSboValidValueObject = InternalSboComboBoxObject.Selected;
                    return sboValue;
                }
                return null;
            }
        }
        /// <summary>
        /// Gets the Value of the currently selected value of the combo box.
        /// </summary>
        public string SelectedValue
        {
            // This returns the raw value without any empty-string check. It is null only when
            // nothing is selected.
            get { return InternalSboComboBoxObject.Selected == null ? null : InternalSboComboBoxObject.Selected.Value; }
        }

        /// <summary>
        /// Sets the currently selected item in the combo box by index.
        /// </summary>
        /// <param name="index">The index representing the item in the list that should be the new selected item.</param>
        public void SetSelection(int index)
        {
            this.InternalSboComboBoxObject.SelectExclusive(index, SAPbouiCOM.BoSearchKey.psk_Index);
        }
        /// <summary>
        /// Sets the currently selected item in the combo box by value.
        /// </summary>
        /// <param name="value">The value of the item in the list that should be the new selected item.</param>
        public void SetSelection(string value)
        {
            this.InternalSboComboBoxObject.SelectExclusive(value, SAPbouiCOM.BoSearchKey.psk_ByValue);
        }

        /// <summary>
        /// Bounds combo box to a datasource.
        /// </summary>
        /// <param name="tableName">Name of the SBO table.</param>
        /// <param name="alias">Name of the alias.</param>
        public void BindToDataSource(string tableName, string alias)
        {
            // Binds to a field of a database table, given by table name and column alias.
            this.InternalSboComboBoxObject.DataBind.SetBound(true, tableName, alias);
        }

        /// <summary>
        /// Bounds combo box to an user datasource.
        /// </summary>
        /// <param name="uniqueID">The unique ID of the user datasource.</param>
        public void BindToUserDataSource(string uniqueID)
        {
            // An empty table name binds to a user data source, identified only by its unique ID.
            this.InternalSboComboBoxObject.DataBind.SetBound(true, "", uniqueID);
        }

        /// <summary>
        /// Clears the selection by storing and removing the valid values then restoring them
        /// Note: since the first valid value (None / Null etc) cannot be cleared it is left there!
        /// </summary>
        public void ClearSelection()
        {
            // The field doubles as a guard: while a clear is in progress it is non-null, so a
            // nested call made during the clear returns without doing anything. It is reset to
            // null at the end so later calls work again.
            if (m_previousValidValue == null)
            {
                m_previousValidValue = new Collection<string[]>();

                lock (m_previousValidValue)
                {
                    // Entries are copied from the first one to the last one, in list order. Each
                    // entry is kept as a two-element array holding its value and then its
                    // description.
                    for (int i = 0; i < ValidValues.Count; i++)
                    {
                        // we can not store lists or arrays, so parse it down
                        m_previousValidValue.Add(new string[] { m_validValues[i].Value, m_validValues[i].Description });
                    }

                    // Clear() removes every valid value and leaves no selection, which is why the
                    // stored entries are added back afterwards.
                    this.Clear();

                    // Restore no sort
                    foreach (string[] item in m_previousValidValue)
                    {
                        // We use the original method because we already work inside a private guard
                        m_validValues.Add( item[0], item[1] );
                    }
                }

                // This reopens the guard. Without it, every later ClearSelection call would skip
                // its work.
                m_previousValidValue = null;
            }
        }

        /// <summary>
        /// Removes all valid values and leaves the combo box without a selection.
        /// </summary>
        public void Clear()
        {
            // We need to remove all valid values but we also need to select one to be only the first one,
            // because initially first is selected (null is it in original combo box).
            
            ValidValues.Clear();

            // A temporary entry with a null value and description is added. Selecting it moves the
            // selection off any real entry before the entry itself is removed.
            var firstValue = ValidValues.Add(null, null);
            // Selection is by value, so this picks the entry that was just added.
            SetSelection(firstValue.Value);
            //After switching to null we need to set combo that any other values can be set (if was null value in list)
            ValidValues.Remove(firstValue);

        }
        /// <summary>
        /// Gets SboControlAttribute implementation for this specific type of SboControl.
        /// </summary>
        /// <returns>SboControl attribute data for this specific type of SboControl.</returns>
        public override SboControlAttribute GetSboControlAttribute()
        {
            // The same static attribute instance is returned on every call.
            return s_sboControlAttr;
        }

        public void TryClick()
        {
            // Performs a regular single click on the item through the UI API.
            InternalSboItemObject.Click(SAPbouiCOM.BoCellClickType.ct_Regular);
        }

        /// <summary>
        /// SboControlAttribute implementation for this specific type of SboControl.
        /// </summary>
        static SboControlAttribute s_sboControlAttr = new SboControlAttribute(SboControlType.ComboBox);
    }
}
