/*
 * Builds an editable list of configuration rows. LoadData reads every TordeniaConfig through the
 * provider and parses each stored string with the convertor named by its ConvertorCode. For each
 * row it adds a label to the left split panel and a typed editor to the right one. Each editor
 * carries its config row in Tag, and its change event records it in m_changedConfigValues.
 * SaveData converts only those recorded editors back to strings with the same convertor and
 * updates their rows. Each LoadData call first removes every row control added by the previous
 * call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Button = Fensanix.Foundation.WinGui.Sbo.Button;
using CheckBox = Fensanix.Foundation.WinGui.Sbo.CheckBox;
using Label = Fensanix.Foundation.WinGui.Sbo.Label;
using TextBox = Fensanix.Foundation.WinGui.Sbo.TextBox;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    public class ConfigValuesControl : BaseUserControl
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static class Definitions
        {
            /// <summary>
            /// Vertical layout of rows: row n has its label top at 25 + 25 * n, so the third row
            /// (index 2) sits at 75.
            /// </summary>
            public const int DEFAULT_TOP_START = 25;
            public const int DEFAULT_V_SPACE_CONTROLS = 25;
        }

        /// <summary>
        /// Every label and editor created at runtime, so Reset can take them out of their panels;
        /// the two designer header buttons are not in it.
        /// </summary>
        private readonly Collection<Control> m_addedControls = new Collection<Control>();
        /// <summary>
        /// Editors only; its count before a row is added is that row's index, used for control
        /// names and vertical position.
        /// </summary>
        private readonly Collection<Control> m_inputControls = new Collection<Control>();
        /// <summary>
        /// Contains the input controls whose configuration values have been changed through the UI.
        /// </summary>
        private readonly Collection<Control> m_changedConfigValues = new Collection<Control>();
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Header buttons that act as column titles; each row copies their Left, Width and Anchor.
        /// </summary>
        private Button m_lblDescription;
        private Button m_lblValue;
        private SplitContainer m_splitContainer;

        public ConfigValuesControl()
        {
            InitializeComponent();
        }

        private void Reset()
        {
            // Bookkeeping is cleared first, so edits pending from an earlier load are dropped and
            // are not saved.
            m_inputControls.Clear();
            m_changedConfigValues.Clear();

            foreach (Control wCurrControl in m_addedControls)
            {
                if (wCurrControl.Parent != null)
                    wCurrControl.Parent.Controls.Remove(wCurrControl);
            }
            m_addedControls.Clear();
        }

        public override void LoadData(TordeniaDbConnection connection)
        {
            Reset();

            // Header widths are matched to the panels here, because every row created below copies
            // these widths.
            m_lblDescription.Width = m_splitContainer.Panel1.Width;
            m_lblValue.Width = m_splitContainer.Panel2.Width;

            var wConfigProvider = new TordeniaConfigProvider(connection);
            var configValues = new Collection<TordeniaConfig>();
            wConfigProvider.GetBOsByWhereClause(s_log, null, "\"Code\"", false, configValues);

            foreach (TordeniaConfig wCurrCfgValue in configValues)
            {
                AddControlsFor(wCurrCfgValue, connection);
            }
        }

        public override void ValidateData(TordeniaDbConnection connection)
        {
        }

        /// <summary>
        /// Writes only edited rows. Each editor's Tag holds its TordeniaConfig, and the value goes back
        /// through the same convertor that parsed it on load.
        /// </summary>
        public override void SaveData(TordeniaDbConnection connection)
        {
            var wConfigProvider = new TordeniaConfigProvider(connection);
            foreach (Control wCurrConfigValueControl in m_changedConfigValues)
            {
                // An editor whose Tag is null or not a TordeniaConfig is skipped and nothing is
                // written for it.
                var wCurrCfgValue = wCurrConfigValueControl.Tag as TordeniaConfig;
                if (wCurrCfgValue != null)
                {
                    // The convertor is looked up again by code, so the value is formatted the same
                    // way it was parsed in AddControlsFor.
                    IConvertor wCurrConverter = GetConvertor(wCurrCfgValue.ConvertorCode, connection);
                    wCurrCfgValue.ConfigValue = GetValueAsStringFromControl(wCurrConfigValueControl, wCurrConverter);
                    wConfigProvider.UpdateBO(wCurrCfgValue, false, false);
                }
            }
        }

        /// <summary>
        /// The first matching editor type decides how the value is read; any other control type
        /// throws, which stops SaveData and leaves rows processed before it already updated.
        /// </summary>
        private static string GetValueAsStringFromControl(Control ctrl, IConvertor convertor)
        {
            var numEdit = ctrl as NumericEdit;

            if (numEdit != null)
                return convertor.ConvertObjectToString(numEdit.GetValue());

            var txtEdit = ctrl as TextBox;
            if (txtEdit != null)
                return convertor.ConvertObjectToString(txtEdit.Text);

            var chkEdit = ctrl as CheckBox;
            if (chkEdit != null)
                return convertor.ConvertObjectToString(chkEdit.Checked);

            throw new NotSupportedException(string.Format("Input control of type {0} is not supported", ctrl.GetType()));
        }

        private static IConvertor GetConvertor(string convertorCode, TordeniaDbConnection connection)
        {
            return new TordeniaConvertorProvider(connection).GetConvertor(convertorCode);
        }

        /// <summary>
        /// tagObject must be a TordeniaConfig or the cast throws. CONVPW is checked before null so an
        /// empty password is still masked. Null and types other than Boolean, Double and Int32 get
        /// a plain text box.
        /// </summary>
        private Control GetControl(object valueAsObject, object tagObject)
        {
            if (((TordeniaConfig)tagObject).ConvertorCode == "CONVPW")
            {
                var wTxt = new TextBox { PasswordChar = '*', Text = Convert.ToString(valueAsObject) };
                wTxt.TextChanged += control_Changed;
                return wTxt;
            }

            if (valueAsObject != null)
            {
                // The runtime type of the parsed value picks the editor, not the convertor's
                // declared ObjectType.
                switch (Type.GetTypeCode(valueAsObject.GetType()))
                {
                    case TypeCode.Boolean:
                        var boolChk = new CheckBox { Checked = Convert.ToBoolean(valueAsObject) };
                        boolChk.CheckStateChanged += control_Changed;
                        return boolChk;
                    case TypeCode.Double:
                        // DecimalText allows fractions for Double values, while Number below is
                        // used for Int32.
                        var numEditDouble = new NumericEdit { InputType = NumEditType.DecimalText };
                        numEditDouble.SetValue(valueAsObject);
                        numEditDouble.TextChanged += control_Changed;
                        return numEditDouble;
                    case TypeCode.Int32:
                        var numEditInt = new NumericEdit { InputType = NumEditType.Number };
                        numEditInt.SetValue(valueAsObject);
                        numEditInt.TextChanged += control_Changed;
                        return numEditInt;
                    default:
                        Control wTxt2 = new TextBox();
                        wTxt2.Text = Convert.ToString(valueAsObject);
                        wTxt2.TextChanged += control_Changed;
                        return wTxt2;
                }
            }
            else
            {
                Control wTxt2 = new TextBox();
                wTxt2.Text = Convert.ToString(null);
                wTxt2.TextChanged += control_Changed;
                return wTxt2;
            }
        }

        /// <summary>
        /// Initial values are set in GetControl before this handler is attached, so loading alone
        /// never marks an editor as changed.
        /// </summary>
        private void control_Changed(object sender, EventArgs e)
        {
            var senderControl = (Control)sender;
            // The Contains check keeps each editor in the list once, however often it is edited,
            // while the change notification below fires on every edit.
            if (!m_changedConfigValues.Contains(senderControl))
            {
                m_changedConfigValues.Add(senderControl);
            }
            OnUserControlChanged(e);
        }

        private void AddControlsFor(TordeniaConfig cfgValue, TordeniaDbConnection connection)
        {
            IConvertor wCurrConverter = GetConvertor(cfgValue.ConvertorCode, connection);
            object valueAsObject;
            // A null or empty stored string is not parsed; the default of the convertor's
            // ObjectType is used instead, e.g. 0 for Int32, which yields a NumericEdit, or null
            // for a reference type, which yields an empty text box.
            if (!string.IsNullOrEmpty(cfgValue.ConfigValue))
            {
                valueAsObject = wCurrConverter.ConvertStringToObject(cfgValue.ConfigValue);
            }
            else
            {
                valueAsObject = ReflectionHelper.DefaultForType(wCurrConverter.ObjectType);
            }

            AddControlsFor(cfgValue.Name, valueAsObject, cfgValue);
        }

        private void AddControlsFor(string labelText, object value, object tagObject)
        {
            // Read before the editor is added at the end of this method, so the first row gets
            // index 0 and names m_lbl0 and m_ctrl0.
            int wCurrInputControlsCount = m_inputControls.Count;

            var wLbl = new Label
            {
                Name = "m_lbl" + wCurrInputControlsCount.ToString(),
                Left = m_lblDescription.Left,
                Top = Definitions.DEFAULT_TOP_START + (Definitions.DEFAULT_V_SPACE_CONTROLS * wCurrInputControlsCount),
                Width = m_lblDescription.Width,
                Anchor = m_lblDescription.Anchor,
                UseMnemonic = false,
                Text = labelText
            };

            m_splitContainer.Panel1.Controls.Add(wLbl);
            m_addedControls.Add(wLbl);
            // Rows take the current BackColor when created; the BackColorChanged handler does not
            // reach them later.
            wLbl.BackColor = BackColor;

            Control wCtrl = GetControl(value, tagObject);
            wCtrl.Name = "m_ctrl" + wCurrInputControlsCount.ToString();                
            wCtrl.Left = m_lblValue.Left;
            // Bottom-aligns the editor with its label: with a label at 75 of height 23 and an
            // editor of height 20, the editor top is 78.
            wCtrl.Top = wLbl.Top + wLbl.Height - wCtrl.Height;
            wCtrl.Width = m_lblValue.Width;
            wCtrl.Anchor = m_lblValue.Anchor;
            // SaveData reads the config row back from this Tag.
            wCtrl.Tag = tagObject;
            m_splitContainer.Panel2.Controls.Add(wCtrl);
            m_addedControls.Add(wCtrl);
            m_inputControls.Add(wCtrl);
            wCtrl.BackColor = BackColor;

            // Grows the split container after each row so it encloses all rows; the user control's
            // AutoScroll then scrolls when it gets taller than the view.
            m_splitContainer.Height = wCtrl.Top + Definitions.DEFAULT_V_SPACE_CONTROLS;
        }

        private void ConfigValuesControl_BackColorChanged(object sender, EventArgs e)
        {
            // Only the direct children of this control are recolored; labels and editors live
            // inside the split panels, so they keep the color they were created with.
            foreach (object wCurrCtrl in Controls)
            {
                ((Control) wCurrCtrl).BackColor = BackColor;
            }

            m_splitContainer.Panel1.BackColor = BackColor;
            m_splitContainer.Panel2.BackColor = BackColor;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_lblDescription = new Button();
            m_lblValue = new Button();
            m_splitContainer = new SplitContainer();
            m_splitContainer.Panel1.SuspendLayout();
            m_splitContainer.Panel2.SuspendLayout();
            m_splitContainer.SuspendLayout();
            SuspendLayout();
            // 
            // m_lblDescription
            // 
            m_lblDescription.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            m_lblDescription.GradientColorOne = System.Drawing.Color.LightGray;
            m_lblDescription.GradientColorTwo = System.Drawing.Color.DarkGray;
            m_lblDescription.Image = null;
            m_lblDescription.LocalizationKey = "Logex.AddOn.PropertyParameterValuesControl.LblDescription";
            m_lblDescription.Location = new System.Drawing.Point(0, 0);
            m_lblDescription.Margin = new Padding(0, 0, 0, 1);
            m_lblDescription.Name = "m_lblDescription";
            m_lblDescription.Size = new System.Drawing.Size(184, 23);
            m_lblDescription.TabIndex = 0;
            m_lblDescription.Text = "Description";
            m_lblDescription.UseVisualStyleBackColor = true;
            // 
            // m_lblValue
            // 
            m_lblValue.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            m_lblValue.GradientColorOne = System.Drawing.Color.LightGray;
            m_lblValue.GradientColorTwo = System.Drawing.Color.DarkGray;
            m_lblValue.Image = null;
            m_lblValue.LocalizationKey = "Logex.AddOn.PropertyParameterValuesControl.LblValue";
            m_lblValue.Location = new System.Drawing.Point(0, 0);
            m_lblValue.Margin = new Padding(0, 0, 0, 1);
            m_lblValue.Name = "m_lblValue";
            m_lblValue.Size = new System.Drawing.Size(132, 23);
            m_lblValue.TabIndex = 1;
            m_lblValue.Text = "Value";
            m_lblValue.UseVisualStyleBackColor = true;
            // 
            // m_splitContainer
            // 
            m_splitContainer.Dock = DockStyle.Top;
            m_splitContainer.Location = new System.Drawing.Point(0, 0);
            m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            m_splitContainer.Panel1.BackColor = System.Drawing.SystemColors.Control;
            m_splitContainer.Panel1.Controls.Add(m_lblDescription);
            // 
            // m_splitContainer.Panel2
            // 
            m_splitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            m_splitContainer.Panel2.Controls.Add(m_lblValue);
            m_splitContainer.Size = new System.Drawing.Size(400, 150);
            m_splitContainer.SplitterDistance = 200;
            m_splitContainer.TabIndex = 2;
            // 
            // ConfigValuesControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = System.Drawing.SystemColors.Control;
            Controls.Add(m_splitContainer);
            Name = "ConfigValuesControl";
            Size = new System.Drawing.Size(400, 200);
            BackColorChanged += ConfigValuesControl_BackColorChanged;
            m_splitContainer.Panel1.ResumeLayout(false);
            m_splitContainer.Panel2.ResumeLayout(false);
            m_splitContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
