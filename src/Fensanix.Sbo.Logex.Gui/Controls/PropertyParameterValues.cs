/*
 * Builds and edits a two-column grid of parameter inputs for one property under one extension,
 * then validates and writes them back. SetData stores the extension and property codes and clears
 * earlier rows; LoadData then reads the extension's parameters and the property's stored values,
 * and AddControlsFor adds a label and a typed input for each parameter to m_tlpValues, with a
 * header row whenever the grouping name changes. Each input's Tag holds either the stored value or
 * the bare parameter, and that tag decides which convertor turns the input back into a string.
 * Edits reach m_changedParameterValues through control_Changed; ValidateData runs per-parameter
 * checks and cross-parameter dependency checks, and SaveData updates changed stored values and
 * adds or updates a value for each input tagged with a bare parameter.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.Collections;
using static Fensanix.Foundation.FensanixValues;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.Generators.CycleCountController;
using Fensanix.Foundation.CommonUI;
using CheckBox = Fensanix.Foundation.WinGui.Sbo.CheckBox;
using ComboBox = Fensanix.Foundation.WinGui.Sbo.ComboBox;
using Label = Fensanix.Foundation.WinGui.Sbo.Label;
using TextBox = Fensanix.Foundation.WinGui.Sbo.TextBox;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    public partial class PropertyParameterValues : BaseUserControl
    {
        /// <summary>
        /// Set only by SetData; LoadData does nothing while either is null, so SetData must run
        /// before LoadData.
        /// </summary>
        private string m_extensionCode;
        private string m_propertyCode;

        /// <summary>
        /// Every control AddControlsFor places into m_tlpValues, in placement order: an optional
        /// group header, then each parameter's label followed directly by its input.
        /// FilterParameters depends on that label-then-input pairing.
        /// </summary>
        private readonly Collection<Control> m_addedControls;
        /// <summary>
        /// Inputs only. Tag is a TordeniaParameterValue for stored values or a TordeniaExtensionParameter for
        /// parameters without one.
        /// </summary>
        private readonly Collection<Control> m_inputControls;
        /// <summary>
        /// Inputs whose change event has fired, each held once. SaveData writes only those tagged
        /// with a stored value, while ValidateExtensionParameters runs per-parameter checks on all
        /// of them.
        /// </summary>
        private readonly Collection<Control> m_changedParameterValues;
        /// <summary>
        /// Filled by SetData with the stored values of the current inputs when the extension
        /// changes but the property stays the same; Reset empties it.
        /// </summary>
        private readonly Collection<TordeniaParameterValue> m_deletedParameterValues;

        private static class Definitions
        {
            // used to store top value for first control if no other input controls exists
            public const int DEFAULT_TOP_START     = 25;
            public const int DEFAULT_V_SPACE_CONTROLS = 30;
        }

        /// <summary>
        /// Tracks the grouping name of consecutive parameters during LoadData so AddControlsFor can
        /// tell when a group header is due: a header is added whenever Current differs from
        /// Previous.
        /// </summary>
        private class Grouping
        {
            /// <summary>
            /// Current starts empty; Previous is not touched here because it is static.
            /// </summary>
            public Grouping()
            {
                Current = "";
                // NonGrouping means grouping is off; only HasGrouping enables it.
                m_grpState = Fensanix.Foundation.FensanixValues.Grouping.NonGrouping;
            }
            private Fensanix.Foundation.FensanixValues.Grouping m_grpState;
            public string Current { get; private set; }
            /// <summary>
            /// Static, so the value is shared by every instance of this control and carries over
            /// between loads until Enabled is set to false.
            /// </summary>
            public static string Previous { get; private set; }
            public bool Enabled
            {
                get { return m_grpState == Fensanix.Foundation.FensanixValues.Grouping.HasGrouping; }
                // Turning grouping off resets Previous to null and Current to empty, so the next
                // Change starts as if no group had been seen; turning it on changes neither.
                set
                {
                    if (value)
                    {
                        m_grpState = Foundation.FensanixValues.Grouping.HasGrouping;
                    }
                    else
                    {
                        m_grpState = Foundation.FensanixValues.Grouping.NonGrouping;
                        Previous = null;
                        Current = "";
                    }
                }
            }
            /// <summary>
            /// Write-only: records the next parameter's grouping name and moves the old one into
            /// Previous. Example: names A, A, B give Current/Previous of A/"" (header), then A/A
            /// (no header), then B/A (header).
            /// </summary>
            public string Change
            {
                set
                {
                    if (value != null)
                    {
                        // A null Previous marks the first name after a reset; Previous becomes
                        // empty so the first group still differs and gets a header.
                        if (Previous == null)
                        {
                            Previous = "";
                            Current = value;
                        }
                        else
                        {
                            Previous = Current;
                            Current = value;
                        }
                    }
                    else if ((Previous != null) || (Current.Length > 0))
                    {
                        // A null name after a named group ends that group: Previous keeps the old
                        // name and Current becomes empty, so the two differ once; a second null in
                        // a row makes both empty.
                        Previous = Current;
                        Current = "";
                    }
                }
            }
        }
        /// <summary>
        /// One per instance, although its Previous is static and shared.
        /// </summary>
        private readonly Grouping m_grouping;

        public PropertyParameterValues(): base()
        {
            // Runs first so the designer-created panels and header buttons exist before anything
            // reads them.
            InitializeComponent();

            m_grouping=new Grouping();
            m_addedControls = new Collection<Control>();
            m_inputControls = new Collection<Control>();
            m_changedParameterValues = new Collection<Control>();
            m_deletedParameterValues = new Collection<TordeniaParameterValue>();
        }

        /// <summary>
        /// Clears every tracked control and row, pending changes included; SetData calls this
        /// unless only the extension changed for the same property.
        /// </summary>
        private void Reset()
        {
            this.m_changedParameterValues.Clear();
            this.m_deletedParameterValues.Clear();
            this.m_inputControls.Clear();
            this.ResetTableLayoutPanels();
            this.m_addedControls.Clear();
        }

        /// <summary>
        /// Walks the extension's parameters in the order the provider returns them and builds each
        /// input from the property's stored value when one exists under the parameter code, or from
        /// the parameter's default otherwise.
        /// </summary>
        public override void LoadData(TordeniaDbConnection connection)
        {
            if (this.m_extensionCode == null || this.m_propertyCode == null)
            {
                return;
            }

            Collection<TordeniaExtensionParameter> parameters = new TordeniaExtensionParameterProvider(connection).GetParametersAsObjects(this.m_extensionCode);

            TordeniaDictionary<string, TordeniaParameterValue> paramValues = new TordeniaParameterValueProvider(connection).GetParameterValuesAsDictionary(this.m_propertyCode, true, false, true, false);

            // Enabled only for the length of the loop; setting it false afterwards also resets the
            // static Previous for the next load.
            m_grouping.Enabled = true;

            foreach (TordeniaExtensionParameter parameter in parameters)
            {
                // Must precede AddControlsFor, which compares Current with Previous to decide on a
                // header row.
                m_grouping.Change = parameter.Grouping;
                TordeniaParameterValue dbParameterValue;
                if (paramValues.TryGetValue(parameter.Code, out dbParameterValue))
                {
                    this.AddControlsFor(dbParameterValue, connection);
                }
                else
                {
                    this.AddControlsFor(parameter, connection);

                    // Raised for each parameter without a stored value, so a change notification
                    // goes out even though the user has edited nothing yet.
                    this.OnUserControlChanged(new EventArgs());
                }
            }
            TordeniaParameterValueProvider.ClearPropertyParameterValuesByParameterCodeCache();

            // A final row taking 100 percent of the leftover height sits below all parameter rows.
            this.AddRowToLayoutPanel(SizeType.Percent, 100f);
            m_grouping.Enabled = false;
            
            // Localization runs after all rows exist so the added labels and group headers, which
            // carry names and localization keys, are included.
            if (this.ScreenLocalizer != null)
            {
                this.ScreenLocalizer.LocalizeControl(this);
            }
        }

        /// <summary>
        /// Keeps RowCount and RowStyles in step; callers treat the old RowCount as the index of the
        /// new row.
        /// </summary>
        private void AddRowToLayoutPanel(SizeType sizeType, float size)
        {
            m_tlpValues.RowCount++;
            m_tlpValues.RowStyles.Add(new RowStyle(sizeType, size));
        }

        public override void ValidateData(TordeniaDbConnection connection)
        {
            this.ValidateExtensionParameters(connection);
        }

        /// <summary>
        /// Two passes, both inside a try whose catch wraps any failure, whether thrown by a
        /// parameter's Validate delegate or by the dependency check, in an exception titled
        /// Extension Parameter Validation with the original as InnerException.
        /// </summary>
        private void ValidateExtensionParameters(TordeniaDbConnection connection)
        {
            try
            {
                foreach (Control currentControl in m_changedParameterValues)
                {
                    // The tag tells which kind of source the input came from; for tagged inputs
                    // exactly one of these two casts succeeds.
                    var parameterExtension = currentControl.Tag as TordeniaExtensionParameter;
                    var parameterValue = currentControl.Tag as TordeniaParameterValue;

                    string parameterCode = parameterExtension?.GeneralParameterCode ?? parameterValue?.GeneralParameterCode;
                        
                    // Matched by GeneralParameterCode against the controller's parameter list; no
                    // match or a null Validate delegate means no check for this input.
                    TordeniaExtensionParameter param = CycleCountController.Me.ExtensionParameters.FirstOrDefault(x => x.GeneralParameterCode == parameterCode);
                    string currentValue = GetValueAsStringFromControl(connection, currentControl);
                    param?.Validate?.Invoke(currentValue, connection);
                }

                // Changed inputs are also input controls, so a control can appear twice here; that
                // repeats its dependency checks without changing their outcome.
                System.Collections.Generic.List<Control> all = new System.Collections.Generic.List<Control>();
                all.AddRange(m_changedParameterValues);
                all.AddRange(m_inputControls);
                foreach (Control currentControl in all)
                {
                    TordeniaExtensionParameter param = currentControl.Tag as TordeniaExtensionParameter;
                    TordeniaParameterValue paramValue = currentControl.Tag as TordeniaParameterValue;
                    string currentValue = GetValueAsStringFromControl(connection, currentControl);
                    string label = param?.Name ?? paramValue?.ParameterName;
                    string parameterCode = param?.GeneralParameterCode ?? paramValue?.GeneralParameterCode;
                    // Dependencies come from the controller's parameter with the same
                    // GeneralParameterCode; none found means this input triggers nothing.
                    System.Collections.Generic.List<ExtensionParameterDependency> dependencies = CycleCountController.Me.ExtensionParameters.FirstOrDefault(x => x.GeneralParameterCode == parameterCode)?.Dependencies;
                    if (dependencies != null)
                    {
                        foreach (ExtensionParameterDependency ed in dependencies)
                        {
                            // A dependency applies only when this input's converted string equals
                            // the trigger value exactly.
                            if (currentValue == ed.TriggerValue)
                            {
                                foreach (Control control in all)
                                {
                                    param = control.Tag as TordeniaExtensionParameter;
                                    paramValue = control.Tag as TordeniaParameterValue;
                                    // Here bare-parameter inputs are matched by Code and
                                    // stored-value inputs by GeneralParameterCode against the
                                    // dependency's required code.
                                    parameterCode = param?.Code ?? paramValue?.GeneralParameterCode;
                                    if (parameterCode == ed.RequiredExtensionParameterCode)
                                    {
                                        // Example: if a dependency has trigger "True" on a
                                        // checkbox and requires another input to be "5", a checked
                                        // box while that input reads "3" throws, naming both
                                        // labels.
                                        if (GetValueAsStringFromControl(connection, control) != ed.RequiredExtensionParameterValue)
                                        {
                                            string requireLabel = param?.Name ?? paramValue?.ParameterName;
                                            throw new Exception($"[{requireLabel}] should be [{GetUIFriendlyValue(control, ed.RequiredExtensionParameterValue)}] \nif [{label}] is [{GetUIFriendlyValue(currentControl, currentValue)}]");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Extension Parameter Validation", ex);
            }
        }

        /// <summary>
        /// Checkbox values are shown as Checked for "True" and Unchecked for anything else; other
        /// controls show the raw string.
        /// </summary>
        private string GetUIFriendlyValue(Control control, string value)
        {
            return !(control is CheckBox) ? value : (value == "True" ? "Checked" : "Unchecked");
        }

        /// <summary>
        /// Picks the convertor from the input's tag, bare parameter first, then stored value, and
        /// reads the input through the overload that takes a convertor.
        /// </summary>
        private static string GetValueAsStringFromControl(TordeniaDbConnection connection, Control currentControl)
        {
            var extParam = currentControl.Tag as TordeniaExtensionParameter;
            var paramValue = currentControl.Tag as TordeniaParameterValue;
            Foundation.Convertors.IConvertor convertor = null;
            if (extParam != null)
                convertor = GetConvertor(extParam, connection);
            else if (paramValue != null)
                convertor = GetConvertor(paramValue, connection);

            return GetValueAsStringFromControl(currentControl, convertor);
        }

        /// <summary>
        /// Stored values are written back only when their input changed; inputs tagged with a bare
        /// parameter are written on every save, edited or not, because no stored value existed for
        /// them at load time.
        /// </summary>
        public override void SaveData(TordeniaDbConnection connection)
        {
            TordeniaParameterValueProvider provider = new TordeniaParameterValueProvider(connection);

            foreach (Control ctrl in m_changedParameterValues)
            {
                TordeniaParameterValue paramValue = ctrl.Tag as TordeniaParameterValue;
                if (paramValue != null)
                {
                    Foundation.Convertors.IConvertor convertor = GetConvertor(paramValue, connection);

                    paramValue.ParameterValue = GetValueAsStringFromControl(ctrl, convertor);

                    provider.UpdateBO(paramValue, false, false);
                }
            }

            foreach (Control ctrl in m_inputControls)
            {
                TordeniaExtensionParameter extParameter = ctrl.Tag as TordeniaExtensionParameter;
                if (extParameter != null)
                {
                    TordeniaParameterValue existingParamVal;

                    // Looks the value up again at save time; if one exists now it is updated,
                    // otherwise a new one is built and added.
                    existingParamVal = provider.GetParameterValueFromData(this.m_propertyCode, extParameter.Code, extParameter.GeneralParameterCode);
                    bool paramExisted = true;

                    if (existingParamVal == null)
                    {
                        existingParamVal = new TordeniaParameterValue();
                        paramExisted = false;
                    }

                    existingParamVal.PropertyCode = m_propertyCode;
                    existingParamVal.ParameterCode = extParameter.Code;
                    existingParamVal.GeneralParameterCode = extParameter.GeneralParameterCode;
                    // Every added or updated value receives the provider's static ParameterSet.
                    existingParamVal.ParameterSet = TordeniaParameterValueProvider.ParameterSet;

                    Foundation.Convertors.IConvertor convertor = GetConvertor(extParameter, connection);

                    existingParamVal.ParameterValue = GetValueAsStringFromControl(ctrl, convertor);

                    if (paramExisted)
                    {
                        provider.UpdateBO(existingParamVal, false, false);
                    }
                    else
                    {
                        provider.AddBO(existingParamVal);
                    }
                }
            }
        }

        /// <summary>
        /// Control types are tested in this order and the first match decides how the raw value is
        /// read before the convertor turns it into a string; any other control type throws
        /// NotSupportedException.
        /// </summary>
        private static string GetValueAsStringFromControl(Control ctrl, Foundation.Convertors.IConvertor convertor)
        {
            NumericEdit numericEdit = ctrl as NumericEdit;
            if (numericEdit != null)
            {
                return convertor.ConvertObjectToString(numericEdit.GetValue());
            }
            TextBox textBox = ctrl as TextBox;
            if (textBox != null)
            {
                return convertor.ConvertObjectToString(textBox.Text);
            }

            CheckBox checkBox = ctrl as CheckBox;
            if (checkBox != null)
            {
                return convertor.ConvertObjectToString(checkBox.Checked);
            }

            ComboBox comboBox = ctrl as ComboBox;
            if (comboBox != null)
            {
                // A drop-down list with a selection yields the selected item's code rather than
                // its shown description; an editable combo, or a list with nothing selected,
                // yields its text.
                if ((comboBox.DropDownStyle == ComboBoxStyle.DropDownList) && (comboBox.SelectedItem != null))
                {
                    return convertor.ConvertObjectToString(((ComboBoxItemCodeName)comboBox.SelectedItem).Code);
                }
                else
                {
                    return convertor.ConvertObjectToString(comboBox.Text);
                }
            }

            throw new NotSupportedException(string.Format("Input control of type {0} is not supported", ctrl.GetType()));
        }

        /// <summary>
        /// Only records codes and clears rows; LoadData must be called afterwards to rebuild them.
        /// </summary>
        public void SetData(string extensionCode, string propertyCode)
        {
            // New extension on the same property: stored values shown for the old extension are
            // kept in m_deletedParameterValues, and unlike Reset this branch leaves
            // m_changedParameterValues and the deleted list in place.
            if ((this.m_extensionCode != null) && (string.CompareOrdinal(extensionCode, this.m_extensionCode) != 0) && (string.CompareOrdinal(propertyCode, this.m_propertyCode) == 0))
            {
                foreach (Control ctrl in this.m_inputControls)
                {
                    TordeniaParameterValue paramValue = ctrl.Tag as TordeniaParameterValue;
                    if (paramValue != null && !this.m_deletedParameterValues.Contains(paramValue))
                    {
                        this.m_deletedParameterValues.Add(paramValue);
                    }
                }

                this.m_inputControls.Clear();
                this.ResetTableLayoutPanels();
                this.m_addedControls.Clear();
            }
            else
            {
                this.Reset();
            }

            this.m_extensionCode = extensionCode;
            this.m_propertyCode = propertyCode;
        }

        /// <summary>
        /// Does nothing before rows exist. An empty filter shows every added control, group headers
        /// included; otherwise only parameter labels are tested, case-insensitively, and the input
        /// that follows each label takes the same visibility.
        /// </summary>
        public void FilterParameters(string filter)
        {
            if (m_addedControls.Count > 0)
            {
                if (string.IsNullOrEmpty(filter))
                {
                    foreach (Control ctrl in m_addedControls)
                    {
                        ctrl.Visible = true;
                    }
                }
                else
                {
                    this.ScrollControlIntoView(m_tlpDescription);
                    for (int i = 0; i < m_addedControls.Count; i++)
                    {
                        Control ctrl = m_addedControls[i];
                        // Group headers carry Tag true and inputs carry their source object, so
                        // only parameter labels pass; headers keep their current visibility.
                        // Example: filter "qty" matches label "Max Qty", showing it and its input.
                        if (ctrl.Tag == null && ctrl is System.Windows.Forms.Label)
                        {
                            bool paramState = false;
                            var lbl = (System.Windows.Forms.Label)ctrl;
                            if (lbl.Text.ToUpper().Contains(filter.ToUpper()))
                            {
                                paramState = true;
                            }
                            lbl.Visible = paramState;
                            if (i + 1 < m_addedControls.Count)
                            {
                                // Steps past the paired input so it is not tested as a label
                                // itself.
                                i++;
                                m_addedControls[i].Visible = paramState;
                            }
                        }
                    }
                }
            }
        }

        private static IConvertor GetConvertor(TordeniaParameterValue parameterValue, TordeniaDbConnection connection)
        {
            return GetConvertor(parameterValue.ConvertorCode, connection);
        }

        private static IConvertor GetConvertor(TordeniaExtensionParameter extensionParam, TordeniaDbConnection connection)
        {
            return GetConvertor(extensionParam.ConvertorCode, connection);
        }

        /// <summary>
        /// A new provider is created for each lookup.
        /// </summary>
        private static IConvertor GetConvertor(string convertorCode, TordeniaDbConnection connection)
        {
            TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(connection);
            return convertorProvider.GetConvertor(convertorCode);
        }

        /// <summary>
        /// Chooses the input control from the tag's convertor code first and, for other codes, from
        /// the runtime type of the value. Each branch sets the initial value before attaching
        /// control_Changed, so filling the control does not count as a user change.
        /// </summary>
        private Control GetControl(object valueAsObject, object tagObject, TordeniaDbConnection connection)
        {
            string convertorCode = null;
            string paramCode = null;
            if (tagObject is TordeniaExtensionParameter)
            {
                convertorCode = ((TordeniaExtensionParameter)tagObject).ConvertorCode;
                paramCode = ((TordeniaExtensionParameter)tagObject).GeneralParameterCode;
            }
            else if (tagObject is TordeniaParameterValue)
            {
                convertorCode = ((TordeniaParameterValue)tagObject).ConvertorCode;
                paramCode = ((TordeniaParameterValue)tagObject).GeneralParameterCode;
            }

            switch (convertorCode)
            {
                case "CONVPW":
                    var txtPassword = new TextBox();
                    txtPassword.PasswordChar = '*';
                    txtPassword.Text = Convert.ToString(valueAsObject);
                    txtPassword.TextChanged += this.control_Changed;
                    return txtPassword;

                case "CONVVL":
                case "CONVVV":
                    var cbo = new ComboBox();
                    // Valid values are fetched by the GeneralParameterCode taken from the tag.
                    Collection<TordeniaParameterValidValues> validValues = new TordeniaParameterValidValuesProvider(connection).GetAllParameterValidValues(paramCode);

                    switch (convertorCode)
                    {
                        case "CONVVL":
                            // Items carry code and description; the item whose code equals the
                            // value is selected, and if none matches the list starts with no
                            // selection, which makes GetValueAsStringFromControl fall back to the
                            // text.
                            cbo.DropDownStyle = ComboBoxStyle.DropDownList;
                            foreach (var validValue in validValues)
                            {
                                int validValuesIndex = cbo.Items.Add(new ComboBoxItemCodeName(validValue.ParameterValidValue,
                                    validValue.ParameterValidValueDescription));
                                if (validValue.ParameterValidValue == Convert.ToString(valueAsObject))
                                {
                                    cbo.SelectedIndex = validValuesIndex;
                                }
                            }
                            cbo.SelectedIndexChanged += this.control_Changed;
                            break;

                        case "CONVVV":
                            // Editable: the listed values are only suggestions and any typed text
                            // is kept.
                            cbo.DropDownStyle = ComboBoxStyle.DropDown;
                            foreach (var validValue in validValues)
                            {
                                cbo.Items.Add(validValue.ParameterValidValue);
                            }

                            cbo.Text = Convert.ToString(valueAsObject);
                            cbo.TextChanged += this.control_Changed;
                            break;
                    }

                    return cbo;

                default:
                    // Example: a bare parameter whose convertor object type is bool and which has
                    // no default arrives as false and becomes an unchecked checkbox; a string, or
                    // any type not listed below, gets a plain text box.
                    if (valueAsObject != null)
                    {
                        switch (Type.GetTypeCode(valueAsObject.GetType()))
                        {
                            case TypeCode.Boolean:
                                var chkBox = new CheckBox();
                                chkBox.Checked = Convert.ToBoolean(valueAsObject);
                                chkBox.CheckStateChanged += this.control_Changed;
                                return chkBox;

                            case TypeCode.Double:
                                var numericEditDouble = new NumericEdit();
                                numericEditDouble.InputType = NumEditType.NumericDouble;
                                numericEditDouble.SetValue(valueAsObject);
                                numericEditDouble.TextChanged += this.control_Changed;
                                return numericEditDouble;

                            case TypeCode.Int32:
                                var numericEditInt = new NumericEdit();
                                numericEditInt.InputType = NumEditType.NumericInt32;
                                numericEditInt.SetValue(valueAsObject);
                                numericEditInt.TextChanged += this.control_Changed;
                                return numericEditInt;
                        }

                        var genTextBox = new TextBox();

                        genTextBox.Text = Convert.ToString(valueAsObject);
                        genTextBox.TextChanged += this.control_Changed;
                        return genTextBox;
                    }
                    else
                    {
                        // A null value gets a plain text box as well.
                        var genTextBox = new TextBox();

                        genTextBox.Text = Convert.ToString(null);
                        genTextBox.TextChanged += this.control_Changed;
                        return genTextBox;
                    }
            }
        }

        /// <summary>
        /// Shared handler for every input's change event; adds the sender once to
        /// m_changedParameterValues and forwards the event. Declared with new, so it hides an
        /// inherited member of the same name.
        /// </summary>
        private new void control_Changed(object sender, EventArgs e)
        {
            var ctrl = (Control)sender;
            if (!m_changedParameterValues.Contains(ctrl))
            {
                m_changedParameterValues.Add(ctrl);
            }
            this.OnUserControlChanged(e);
        }

        /// <summary>
        /// A stored value is shown under its parameter name with its typed object value, and the
        /// stored value itself becomes the tag.
        /// </summary>
        private void AddControlsFor(TordeniaParameterValue parameterValue, TordeniaDbConnection connection)
        {
            this.AddControlsFor(parameterValue.GeneralParameterCode, parameterValue.ParameterName,  parameterValue.ParameterValueObject, parameterValue, connection);
        }

        /// <summary>
        /// A parameter without a stored value starts from its DefaultValue converted through its
        /// convertor, or from ReflectionHelper.DefaultForType of the convertor's object type when
        /// the default is null or empty.
        /// </summary>
        private void AddControlsFor(TordeniaExtensionParameter extensionParam, TordeniaDbConnection connection)
        {
            IConvertor convertor = GetConvertor(extensionParam.ConvertorCode, connection);

            object valueAsObject;

            if (!string.IsNullOrEmpty(extensionParam.DefaultValue))
            {
                valueAsObject = convertor.ConvertStringToObject(extensionParam.DefaultValue);
            }
            else
            {
                valueAsObject = ReflectionHelper.DefaultForType(convertor.ObjectType);
            }

            this.AddControlsFor(extensionParam.GeneralParameterCode, extensionParam.Name, valueAsObject, extensionParam, connection);
        }

        /// <summary>
        /// Appends rows to m_tlpValues: a 30-pixel absolute header row when grouping is on and the
        /// group changed, then an auto-size row with the label in column 0 and the input in column
        /// 1.
        /// </summary>
        private void AddControlsFor(string uniqueID, string labelText, object valueObject, object sourceObject, TordeniaDbConnection connection)
        {
            int topStart = Definitions.DEFAULT_TOP_START;
            var label = new Label();
            var lblGrp = new Label();
            // Built before the skip check below, so a skipped parameter still gets a control,
            // which is never added to m_inputControls and so is neither validated nor saved.
            var control = GetControl(valueObject, sourceObject, connection);

            // rowIndex follows RowCount: each added row increments both, so rowIndex - 1 is the
            // new row. Example: RowCount 3 puts a header at row 3 and the parameter at row 4.
            int rowIndex = m_tlpValues.RowCount;
            if (m_inputControls.Count > 0)
            {
                // get top location from last input control.
                topStart = m_inputControls[m_inputControls.Count - 1].Top + m_inputControls[m_inputControls.Count - 1].Height;
            }

            // Check if paramerter value should be group and group name has been changed.
            if (m_grouping.Enabled && m_grouping.Current != Grouping.Previous)
            {
                lblGrp.LocalizationKey = "Logex.AddOn.ExtensionGroup." + m_grouping.Current;
                lblGrp.Name = "m_lbl" + uniqueID + "grp";
                lblGrp.Left = m_lblDescription.Left;
                lblGrp.Top = topStart;
                lblGrp.Height = 30;
                lblGrp.Width = m_lblDescription.Width;
                lblGrp.Anchor = m_lblDescription.Anchor;
                lblGrp.UseMnemonic = false;
                lblGrp.Text = m_grouping.Current;
                lblGrp.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
                // A non-null tag keeps FilterParameters from treating the header as a parameter
                // label.
                lblGrp.Tag = true;

                m_addedControls.Add(lblGrp);

                rowIndex++;
                AddRowToLayoutPanel(System.Windows.Forms.SizeType.Absolute, 30f); // static group height
                m_tlpValues.Controls.Add(lblGrp, 0, rowIndex - 1);
                // new top location for next controls
                topStart = lblGrp.Top + lblGrp.Height + 8;
            }

            // Won't render label and input control if parameter code is equal to: PC-ASDL
            if (uniqueID != "PC-ASDL")
            {
                rowIndex++;
                AddRowToLayoutPanel(SizeType.AutoSize, 30f);

                label.Name = "m_lbl" + uniqueID;
                label.Left = m_lblDescription.Left;
                label.Top = topStart;
                label.Height = 30;
                label.Width = m_lblDescription.Width;
                label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                label.UseMnemonic = false;
                label.Text = labelText;
                m_addedControls.Add(label);
                m_tlpValues.Controls.Add(label, 0, rowIndex - 1);

                control.Name = "m_ctrl" + uniqueID;
                control.Left = m_lblValue.Left;
                // Aligns the input's bottom edge with the label's bottom, matching the bottom
                // anchor both share.
                control.Top = label.Top + label.Height - control.Height;
                control.Width = m_lblValue.Width;
                control.Anchor = label.Anchor;
                control.Tag = sourceObject;
                m_addedControls.Add(control);
                // Only inputs join m_inputControls; its last entry sets topStart for the next
                // call.
                m_inputControls.Add(control);
                m_tlpValues.Controls.Add(control, 1, rowIndex - 1);

                var comboBox = control as System.Windows.Forms.ComboBox;
                // Editable combos get a drop-down wide enough for their longest valid value, plus
                // the scrollbar width when items exceed MaxDropDownItems, capped at 550 pixels; it
                // never drops below the current DropDownWidth.
                if (comboBox != null && comboBox.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    int width = comboBox.DropDownWidth;
                    System.Drawing.Graphics g = comboBox.CreateGraphics();
                    System.Drawing.Font font = comboBox.Font;
                    int vertScrollBarWidth =
                        (comboBox.Items.Count > comboBox.MaxDropDownItems)
                        ? SystemInformation.VerticalScrollBarWidth : 0;

                    // Items of editable combos are plain strings, as GetControl adds them.
                    foreach (string item in comboBox.Items)
                    {
                        int newWidth = (int)g.MeasureString(item, font).Width
                            + vertScrollBarWidth;
                        if (width < newWidth)
                        {
                            width = newWidth;
                        }
                    }
                    comboBox.DropDownWidth = Math.Min(width, 550);
                }

                // Sets the panel height to reach the bottom of the last input, counting at least
                // 30 for the input's height.
                m_tlpValues.Height = control.Top + Math.Max(control.Height, 30);
            }
        }

        /// <summary>
        /// Returns m_tlpValues to an empty grid at the designer's height of 36.
        /// </summary>
        private void ResetTableLayoutPanels()
        {
            this.m_tlpValues.Controls.Clear();
            this.m_tlpValues.RowStyles.Clear();
            this.m_tlpValues.RowCount = 0;
            this.m_tlpValues.Height = 36;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
