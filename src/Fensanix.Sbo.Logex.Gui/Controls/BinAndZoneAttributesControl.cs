/*
 * Lists and edits the attribute rows of one storage item, named by OseCode, in a grid bound to
 * m_bindingSourceBO, with an editing strip below made of a code combo, a value text box or value
 * list, and Add, Update, Delete and Reset buttons. LoadBOs and LoadExtraData fetch the rows and
 * the attribute type catalog through one shared provider, LoadDetailsBO pushes the selected row
 * into the code combo, and CopyInputData validates the inputs and writes them back into a row.
 * Choosing a code in the combo is the hub: it moves the grid selection, picks which value input is
 * shown and sets the button states. When the item belongs to a zone, the zone's rows are kept in
 * m_parentBOs and decide whether a row is inherited, whether it can be deleted and what Reset
 * restores. OseCode must be set before LoadBOs runs; otherwise editing is disabled.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    using Foundation.Common;
    using Data.BusinessObjects;
    using Data.BusinessObjects.Convertors;
    using Data.BusinessObjects.Definitions;
    using Data.Providers;
    using Button = Foundation.WinGui.Sbo.Button;
    using ComboBox = Foundation.WinGui.Sbo.ComboBox;
    using DataGridView = Foundation.WinGui.Sbo.DataGridView;
    using Label = Foundation.WinGui.Sbo.Label;
    using MessageBox = Foundation.WinGui.Sbo.MessageBox;
    using TextBox = Foundation.WinGui.Sbo.TextBox;

    /// <summary>
    /// Attribute list for one storage bin or zone (OseCode). A bin can take over attributes from
    /// its zone: a row is inherited when the zone has the same attribute code, and its value is
    /// inherited until the user overrides it.
    /// </summary>
    public class BinAndZoneAttributesControl : BaseListUserControl
    {
        #region New Code

        /// <summary>
        /// Reads rows, attribute types and valid values, and validates entries; the handlers assume
        /// a load method has already created it.
        /// </summary>
        private TordeniaOseAttributesProvider m_oseAttributeProvider;
        /// <summary>
        /// Attribute rows of the item's zone, or null when there is no zone or the item is the
        /// zone, in which case GetParentAttributeBO always returns null.
        /// </summary>
        private Collection<TordeniaOseAttributes> m_parentBOs;
        /// <summary>
        /// Attribute type catalog from LoadExtraData; it fills the code combo and is searched by
        /// GetAttributeType.
        /// </summary>
        private Collection<TordeniaOseAttributeType> m_attrTypes;
        private string m_oseCode;
        private bool m_isZone;
        /// <summary>
        /// Set by Reset just before it saves, and read and cleared by the next CopyInputData.
        /// </summary>
        private bool m_resetActivated;
        /// <summary>
        /// Localized texts for true and false, loaded in LoadBOs and used by CellFormatting.
        /// </summary>
        private string m_yesValue;
        private string m_noValue;

        /// <summary>
        /// New rows take this value as their OseCode; when it is null or empty, LoadBOs loads
        /// nothing and disables editing.
        /// </summary>
        public string OseCode
        {
            get { return m_oseCode; }
            set { m_oseCode = value; }
        }

        public bool IsZone
        {
            get { return m_isZone; }
            set { m_isZone = value; }
        }

        #endregion

        public BinAndZoneAttributesControl()
        {
            InitializeComponent();

            // Row type of the list; it matches the binding source's DataSource set in
            // InitializeComponent.
            BusinessObjectType = typeof (TordeniaOseAttributes);
        }

        protected override void LoadBOs(TordeniaDbConnection connection)
        {
            // Used by CellFormatting to display the inherited-value flag.
            m_yesValue = ScreenLocalizer.GetMessageWithParameterizedKey("Logex.AddOn.Boolean.Yes");
            m_noValue = ScreenLocalizer.GetMessageWithParameterizedKey("Logex.AddOn.Boolean.No");
            // The text box and value list share one slot, as do Reset and Delete; only one of each
            // pair is visible at a time.
            m_txtAttributeValue.Location = new System.Drawing.Point(m_cmbAttributeValueList.Location.X,
                m_cmbAttributeValueList.Location.Y);

            m_btnReset.Location = new System.Drawing.Point(m_btnDelete.Location.X, m_btnDelete.Location.Y);

            // Reset starts hidden; only the code selection handler and CopyInputData show it
            // again.
            m_btnReset.Visible = false;

            // Without an OSE code nothing is loaded and all editing is disabled.
            if (string.IsNullOrEmpty(m_oseCode))
            {
                m_cmbAttributeCode.Enabled = false;
                m_cmbAttributeValueList.Enabled = false;
                m_txtAttributeValue.Visible = false;
                m_btnAdd.Enabled = false;
                m_btnUpdate.Enabled = false;
                m_btnDelete.Enabled = false;

                return;
            }

            if (m_oseAttributeProvider == null)
            {
                m_oseAttributeProvider = new TordeniaOseAttributesProvider(connection);
            }

            var oseProvider = new TordeniaOseProvider(connection);
            // The item record supplies the zone code used for inheritance.
            TordeniaOseBase osePartBO = oseProvider.GetOseItemByCode(m_oseCode);

            // No parent list when the item has no zone or is itself the zone, so a zone never
            // inherits from itself.
            m_parentBOs = string.IsNullOrEmpty(osePartBO.TordeniaZoneCode) ||
                          osePartBO.TordeniaZoneCode == m_oseCode
                ? null
                : m_oseAttributeProvider.GetBOs(osePartBO.TordeniaZoneCode);

            // Runs before the list is read so the grid shows any rows it changes.
            m_oseAttributeProvider.RepairAttributes(m_parentBOs, m_oseCode, null);

            var list = m_oseAttributeProvider.GetBOs(m_oseCode);

            // The BindingList wraps the loaded list, so the grid sees rows added or removed
            // through it.
            BindingListBO = new BindingList<TordeniaOseAttributes>(list);

            // Delete needs at least one row.
            m_btnDelete.Enabled = list.Count > 0;
        }

        /// <summary>
        /// Whichever load method runs first creates the provider; the other one reuses it.
        /// </summary>
        protected override void LoadExtraData(TordeniaDbConnection connection)
        {
            if (m_oseAttributeProvider == null)
            {
                m_oseAttributeProvider = new TordeniaOseAttributesProvider(connection);
            }

            // A null result leaves the code combo empty.
            m_attrTypes = m_oseAttributeProvider.GetAttributeTypes();

            // Cleared first so a repeated load does not list codes twice.
            m_cmbAttributeCode.Items.Clear();
            if (m_attrTypes != null)
            {
                foreach (var attrType in m_attrTypes)
                {
                    m_cmbAttributeCode.Items.Add(attrType.Code);
                }
            }
        }

        protected override void LoadDetailsBO(SboBusinessObject bo)
        {
            var tmp = bo as TordeniaOseAttributes;

            // Setting the code fires SelectedValueChanged, which fills the value input and button
            // states for the row.
            if (m_grdBOs.SelectedRows.Count > 0)
            {
                // Only runs with a selected row, so with no selection the combo keeps its current
                // code.
                m_cmbAttributeCode.SelectedItem = tmp.AttributeCode;
            }
        }

        protected override void RefreshGrid()
        {
            // Only repaints; the bound list is not reloaded here.
            m_grdBOs.Refresh();
        }

        /// <summary>
        /// Builds the entry in a temporary object and copies it into editBO only after CheckBO
        /// passes. Returns false without a message when no code is chosen.
        /// </summary>
        protected override bool CopyInputData(SboBusinessObject bo)
        {
            // editBO is the row being added or updated; when validation fails it is left
            // unchanged.
            var editBO = bo as TordeniaOseAttributes;
            var tmp = new TordeniaOseAttributes();

            if (m_cmbAttributeCode.SelectedItem == null)
            {
                return false;
            }

            // New entries are tied to the item shown by this control.
            tmp.OseCode = OseCode;
            tmp.AttributeCode = m_cmbAttributeCode.SelectedItem.ToString();

            // The visible input decides the source: the text box for free values, the list for
            // boolean attributes.
            if (m_txtAttributeValue.Visible)
            {
                // Trimmed, so leading and trailing spaces are never stored.
                tmp.AttributeValue = m_txtAttributeValue.Text.Trim();
            }
            else
            {
                tmp.AttributeValue = m_cmbAttributeValueList.SelectedItem.ToString().Trim();
            }

            TordeniaOseAttributes parentBO = GetParentAttributeBO(tmp.AttributeCode);
            // Recomputed on every save from the zone rows: a code present in the zone gives true,
            // a code the zone lacks gives false.
            tmp.IsInheritedAttribute = parentBO != null;

            // The reset flag applies to one save only. Reset followed by a save stores true; any
            // later save stores false, so the value counts as overridden.
            tmp.IsInheritedAttributeValue = m_resetActivated;
            m_resetActivated = false;

            // Unknown codes get the String fallback type, so attrType is never null here.
            var attrType = GetAttributeType(tmp.AttributeCode);
            var convertor = new TordeniaValueConvertorConvertor();
            // The attribute type's convertor is stored in its column form as text.
            tmp.ValueConvertor = convertor.ConvertBOPropertyToColumn(attrType.Convertor).ToString();

            var errors = new Collection<Foundation.FensanixError>();

            // Validation runs on the temporary copy, so a rejected entry never touches the bound
            // row.
            if (m_oseAttributeProvider.CheckBO(errors, tmp))
            {
                // An empty OseCode marks a new entry. Only then are the key fields set; existing
                // rows keep their code and convertor.
                if (String.IsNullOrEmpty(editBO.OseCode))
                {
                    editBO.OseCode = tmp.OseCode;
                    editBO.AttributeCode = tmp.AttributeCode;
                    editBO.ValueConvertor = tmp.ValueConvertor;
                }

                editBO.AttributeValue = tmp.AttributeValue;
                // Assigned only on change, so an unchanged flag is not written again.
                if (editBO.IsInheritedAttribute != tmp.IsInheritedAttribute)
                {
                    editBO.IsInheritedAttribute = tmp.IsInheritedAttribute;
                }

                if (editBO.IsInheritedAttributeValue != tmp.IsInheritedAttributeValue)
                {
                    editBO.IsInheritedAttributeValue = tmp.IsInheritedAttributeValue;
                }

                // Same rule as in the code selection handler: Reset is shown for an inherited
                // attribute with an overridden value.
                m_btnReset.Visible = editBO.IsInheritedAttribute && !editBO.IsInheritedAttributeValue;

                // After a successful save Add stays off until the code selection handler enables
                // it again.
                m_btnAdd.Enabled = false;

                // True tells the caller the row now holds the input.
                return true;
            }

            // Only the first validation error is shown.
            MessageBox.Show(ScreenLocalizer, "Logex.AddOn.BinAndZoneAttributesControl.InvalidValue.ErrorPopup.Caption",
                errors[0]);

            // The reset flag was already cleared above, so after a rejected Reset save the user
            // must press Reset again for the value to count as inherited.
            return false;
        }

        /// <summary>
        /// First parent attribute with this code, or null when there is no zone or no match.
        /// </summary>
        private TordeniaOseAttributes GetParentAttributeBO(string attributeCode)
        {
            if (m_parentBOs != null)
            {
                foreach (var bo in m_parentBOs)
                {
                    if (bo.AttributeCode == attributeCode)
                    {
                        return bo;
                    }
                }
            }

            return null;
        }

        private void m_grdBOs_SelectionChanged(object sender, EventArgs e)
        {
            // The base list's selection handling runs first; the column rule is applied on top of
            // it.
            GridSelectionChanged(sender, e);
            // Column 0 (OseCode) is hidden again after every selection change.
            m_grdBOs.Columns[0].Visible = false;
        }

        /// <summary>
        /// Guards against re-entry. The handler changes the grid selection and the binding
        /// position, which can raise this event again; nested calls do nothing. The flag is set
        /// back to true at the end.
        /// </summary>
        private bool m_runOnce_AttributeCode_SelectedValue = true;

        /// <summary>
        /// Central handler for the code combo: syncs the grid to the chosen code, then sets inputs,
        /// buttons and the tool tip.
        /// </summary>
        private void m_cmbAttributeCode_SelectedValueChanged(object sender, EventArgs e)
        {
            if (m_runOnce_AttributeCode_SelectedValue)
            {
                m_runOnce_AttributeCode_SelectedValue = false;

                // The combo only holds codes added in LoadExtraData, read back as strings.
                var attrType = GetAttributeType(m_cmbAttributeCode.SelectedItem.ToString());

                // Current is the row at the binding position, which may not match the chosen code.
                var attributeBO = (TordeniaOseAttributes)m_bindingSourceBO.Current;
                if (m_grdBOs.RowCount > 0)
                {
                    // The chosen code differs from the current row, or nothing is selected. All
                    // rows are deselected and the position moves to the row with this code (the
                    // last match). If no row has the code, nothing stays selected, which puts the
                    // form into add mode.
                    if (m_grdBOs.SelectedRows.Count == 0 ||  attrType.Code !=  attributeBO.AttributeCode)
                    {
                        var position = -1;
                        // Example: rows A, B, A with code A chosen give position 2; every selected
                        // grid row is cleared in the same pass.
                        for (int i = 0; i < m_bindingSourceBO.Count; i++)
                        {
                            if (attrType.Code == ((TordeniaOseAttributes) m_bindingSourceBO[i]).AttributeCode)
                            {
                                position = i;
                            }

                            // The loop uses i as the index for both the binding list and the grid
                            // rows.
                            if (m_grdBOs.Rows[i].Selected)
                            {
                                m_grdBOs.Rows[i].Selected = false;
                            }
                        }

                        if (position >= 0)
                        {
                            m_bindingSourceBO.Position = position;
                        }
                    }
                 }

                // Starts with the text box; boolean attributes switch to the value list below.
                m_cmbAttributeValueList.DataSource = null;
                m_cmbAttributeValueList.Visible = false;
                m_txtAttributeValue.Visible = true;

                // Inheritance is looked up by code in the zone rows, not taken from the row's
                // stored flag.
                var parentBO = GetParentAttributeBO(attrType.Code);

                // Boolean attributes start with Add disabled. The value list handler enables Add
                // once a value is picked. Inherited rows cannot be deleted.
                m_btnAdd.Enabled = m_grdBOs.SelectedRows.Count == 0 && attrType.Convertor != TordeniaValueConvertor.ValidValueList;
                // Update needs a selected row; its state also tells the value list handler whether
                // the form is in add mode.
                m_btnUpdate.Enabled = m_grdBOs.SelectedRows.Count > 0;
                m_btnDelete.Enabled = m_grdBOs.SelectedRows.Count > 0 && parentBO == null;
                // Read after any position move above, so it is the value of the row now selected.
                string attrValue = null;
                if (m_grdBOs.SelectedRows.Count > 0)
                {
                    attrValue = ((TordeniaOseAttributes)m_bindingSourceBO.Current).AttributeValue;
                }

                // Reset is offered only on a selected inherited row whose value was overridden.
                m_btnReset.Visible = m_grdBOs.SelectedRows.Count > 0 && parentBO != null &&
                                     !((TordeniaOseAttributes)m_bindingSourceBO.Current).IsInheritedAttributeValue;

                if (attrType.Convertor == TordeniaValueConvertor.ValidValueList)
                {
                    m_cmbAttributeValueList.Visible = true;
                    m_txtAttributeValue.Visible = false;
                    // Valid values are fetched again on every selection; the DataSource was
                    // cleared above first.
                    m_cmbAttributeValueList.DataSource = m_oseAttributeProvider.GetListOfValidValues(attrType.Code);
                }

                if (m_grdBOs.SelectedRows.Count > 0)
                {
                    if (attrType.Convertor == TordeniaValueConvertor.ValidValueList)
                    {
                        m_cmbAttributeValueList.SelectedItem = attrValue;
                    }
                    else
                    {
                        m_txtAttributeValue.Text = attrValue;
                    }
                }
                else
                {
                    // In add mode both inputs are cleared.
                    m_cmbAttributeValueList.SelectedItem = null;
                    m_txtAttributeValue.Text = string.Empty;
                }

                // A new ToolTip is created on each run; its text is the type's name and convertor
                // joined by " - ".
                ToolTip toolTip = new ToolTip();
                toolTip.SetToolTip(m_txtAttributeValue, string.Format("{0} - {1}", attrType.Name, attrType.Convertor));

                m_runOnce_AttributeCode_SelectedValue = true;
            }
        }

        /// <summary>
        /// An unknown code falls back to a new type with the String convertor, so the value is
        /// handled as free text.
        /// </summary>
        private TordeniaOseAttributeType GetAttributeType(string attributeCode)
        {
            // Codes are compared with string Equals, so matching is case-sensitive.
            if (m_attrTypes != null)
            {
                foreach (var attrType in m_attrTypes)
                {
                    if (attrType.Code.Equals(attributeCode))
                    {
                        return attrType;
                    }
                }
            }

            var retVal = new TordeniaOseAttributeType();
            retVal.Convertor = TordeniaValueConvertor.String;
            return retVal;
        }

        /// <summary>
        /// Only in add mode (Update disabled), and then Add follows whether a value is picked.
        /// </summary>
        private void m_cmbAttributeValueList_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!m_btnUpdate.Enabled)
            {
                // A null selection, as after the code handler clears the list, keeps Add disabled.
                m_btnAdd.Enabled = m_cmbAttributeValueList.SelectedItem != null;
            }
        }

        /// <summary>
        /// Relies on Reset being visible only for inherited rows, so a zone attribute exists. It
        /// copies the zone value into the input, then saves through the normal update path with the
        /// value marked inherited.
        /// </summary>
        private void m_btnReset_Click(object sender, EventArgs e)
        {
            // The code combo still holds the selected row's code, so the zone row is found by it.
            var parentBO = GetParentAttributeBO(m_cmbAttributeCode.SelectedItem.ToString());
            var attrType = GetAttributeType(parentBO.AttributeCode);

            // The zone value goes into whichever input CopyInputData will read for this attribute
            // type.
            if (attrType.Convertor == TordeniaValueConvertor.ValidValueList)
            {
                m_cmbAttributeValueList.SelectedItem = parentBO.AttributeValue;
            }
            else
            {
                m_txtAttributeValue.Text = parentBO.AttributeValue;
            }

            // Set right before the save so that CopyInputData stores the value as inherited and
            // then clears the flag.
            m_resetActivated = true;
            m_btnUpdate_Click(sender, e);
        }

        private void m_grdBOs_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Column 4 is IsInheritedAttributeValue, a text column bound to a bool, so it shows
            // the localized Yes/No text. The index follows the AddRange order, hidden columns
            // included.
            if (e.ColumnIndex == 4)
            {
                // Values that are not bool, such as null, pass through unchanged.
                if (e.Value is bool)
                {
                    e.Value = (bool)e.Value == true ? m_yesValue : m_noValue;
                }
            }
        }

        #region Designer

        /// <summary>
        /// Designer container; Dispose releases it together with the components it holds.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DataGridView m_grdBOs;
        private Label m_lblAttributeCode;
        private Label m_lblAttributeValue;
        private ComboBox m_cmbAttributeCode;
        private TextBox m_txtAttributeValue;
        private ComboBox m_cmbAttributeValueList;
        private Button m_btnReset;
        /// <summary>
        /// InitializeComponent adds the columns in this order; CellFormatting and the selection
        /// handler depend on indexes 4 and 0.
        /// </summary>
        private DataGridViewTextBoxColumn oseCodeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn attributeCodeDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn isInheritedAttributeDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn attributeValueDataGridViewTextBoxColumn;
        /// <summary>
        /// A text column, not a checkbox one, so CellFormatting can replace its bool with the
        /// Yes/No text.
        /// </summary>
        private DataGridViewTextBoxColumn isInheritedAttributeValueDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn valueConvertorDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn internalKeyDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn canceledDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn userSignDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn createDateDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn createTimeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn createDateTimeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn updateDateTimeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn updateDateDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn updateTimeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn versionDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn selfCloneForDBUpdateDataGridViewTextBoxColumn;
        /// <summary>
        /// Bound to IsInheritedAttributeValueAsString and kept hidden; the visible flag column
        /// relies on CellFormatting instead.
        /// </summary>
        private DataGridViewTextBoxColumn IsInheritedAttributeValueAsString;

        /// <summary>
        /// Releases the designer container only when disposing; base disposal runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: builds the grid with its columns bound to row properties, places the
        /// editing controls and wires the event handlers. Add, Update, Delete and the binding
        /// source are inherited, so here they are only repositioned or given a data source.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.m_grdBOs = new DataGridView();
            this.m_lblAttributeCode = new Label();
            this.m_lblAttributeValue = new Label();
            this.m_cmbAttributeCode = new ComboBox();
            this.m_txtAttributeValue = new TextBox();
            this.m_cmbAttributeValueList = new ComboBox();
            this.m_btnReset = new Button();
            this.oseCodeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.attributeCodeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.isInheritedAttributeDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
            this.attributeValueDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.isInheritedAttributeValueDataGridViewCheckBoxColumn = new DataGridViewTextBoxColumn();
            this.valueConvertorDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.internalKeyDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.canceledDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
            this.userSignDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.createDateDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.createTimeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.createDateTimeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.updateDateTimeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.updateDateDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.updateTimeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.versionDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.selfCloneForDBUpdateDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.IsInheritedAttributeValueAsString = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.m_bindingSourceBO)).BeginInit();
            ((ISupportInitialize)(this.m_grdBOs)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSourceBO
            // 
            this.m_bindingSourceBO.DataSource = typeof(TordeniaOseAttributes);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Location = new System.Drawing.Point(425, 157);
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.Location = new System.Drawing.Point(425, 178);
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.Location = new System.Drawing.Point(425, 199);
            // 
            // m_grdBOs
            // 
            this.m_grdBOs.AllowUserToAddRows = false;
            this.m_grdBOs.AllowUserToDeleteRows = false;
            this.m_grdBOs.AllowUserToOrderColumns = true;
            this.m_grdBOs.AllowUserToResizeRows = false;
            this.m_grdBOs.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.m_grdBOs.AutoGenerateColumns = false;
            this.m_grdBOs.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.m_grdBOs.BackgroundColor = System.Drawing.Color.White;
            this.m_grdBOs.BorderStyle = BorderStyle.None;
            this.m_grdBOs.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.m_grdBOs.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.m_grdBOs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_grdBOs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdBOs.Columns.AddRange(new DataGridViewColumn[] {
            this.oseCodeDataGridViewTextBoxColumn,
            this.attributeCodeDataGridViewTextBoxColumn,
            this.isInheritedAttributeDataGridViewCheckBoxColumn,
            this.attributeValueDataGridViewTextBoxColumn,
            this.isInheritedAttributeValueDataGridViewCheckBoxColumn,
            this.valueConvertorDataGridViewTextBoxColumn,
            this.internalKeyDataGridViewTextBoxColumn,
            this.canceledDataGridViewCheckBoxColumn,
            this.userSignDataGridViewTextBoxColumn,
            this.createDateDataGridViewTextBoxColumn,
            this.createTimeDataGridViewTextBoxColumn,
            this.createDateTimeDataGridViewTextBoxColumn,
            this.updateDateTimeDataGridViewTextBoxColumn,
            this.updateDateDataGridViewTextBoxColumn,
            this.updateTimeDataGridViewTextBoxColumn,
            this.versionDataGridViewTextBoxColumn,
            this.selfCloneForDBUpdateDataGridViewTextBoxColumn,
            this.IsInheritedAttributeValueAsString});
            this.m_grdBOs.DataSource = this.m_bindingSourceBO;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.m_grdBOs.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_grdBOs.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.m_grdBOs.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdBOs.LocalizationKey = "Logex.AddOn.BinAndZoneAttributesControl.GridBOs";
            this.m_grdBOs.Location = new System.Drawing.Point(0, 0);
            this.m_grdBOs.MultiSelect = false;
            this.m_grdBOs.Name = "m_grdBOs";
            this.m_grdBOs.ReadOnly = true;
            this.m_grdBOs.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.m_grdBOs.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdBOs.RowHeadersWidth = 20;
            this.m_grdBOs.RowTemplate.Height = 20;
            this.m_grdBOs.RowTemplate.ReadOnly = true;
            this.m_grdBOs.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.m_grdBOs.Size = new System.Drawing.Size(500, 145);
            this.m_grdBOs.TabIndex = 0;
            this.m_grdBOs.UseBackColorOfColumn = false;
            this.m_grdBOs.CellFormatting += new DataGridViewCellFormattingEventHandler(this.m_grdBOs_CellFormatting);
            this.m_grdBOs.SelectionChanged += new EventHandler(this.m_grdBOs_SelectionChanged);
            // 
            // m_lblAttributeCode
            // 
            this.m_lblAttributeCode.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_lblAttributeCode.LocalizationKey = "Logex.AddOn.BinAndZoneAttributesControl.LblAttributeCode";
            this.m_lblAttributeCode.Location = new System.Drawing.Point(6, 156);
            this.m_lblAttributeCode.Margin = new Padding(0, 0, 0, 1);
            this.m_lblAttributeCode.Name = "m_lblAttributeCode";
            this.m_lblAttributeCode.Padding = new Padding(0, 0, 0, 1);
            this.m_lblAttributeCode.Size = new System.Drawing.Size(115, 23);
            this.m_lblAttributeCode.TabIndex = 1;
            this.m_lblAttributeCode.Text = "Attribute Code";
            this.m_lblAttributeCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblAttributeValue
            // 
            this.m_lblAttributeValue.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_lblAttributeValue.LocalizationKey = "Logex.AddOn.BinAndZoneAttributesControl.LbLAttributeValue";
            this.m_lblAttributeValue.Location = new System.Drawing.Point(6, 198);
            this.m_lblAttributeValue.Margin = new Padding(0, 0, 0, 1);
            this.m_lblAttributeValue.Name = "m_lblAttributeValue";
            this.m_lblAttributeValue.Padding = new Padding(0, 0, 0, 1);
            this.m_lblAttributeValue.Size = new System.Drawing.Size(115, 20);
            this.m_lblAttributeValue.TabIndex = 3;
            this.m_lblAttributeValue.Text = "Attribute Value";
            this.m_lblAttributeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbAttributeCode
            // 
            this.m_cmbAttributeCode.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.m_cmbAttributeCode.BackColor = System.Drawing.Color.White;
            this.m_cmbAttributeCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbAttributeCode.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbAttributeCode.FormattingEnabled = true;
            this.m_cmbAttributeCode.LinkedLabelID = null;
            this.m_cmbAttributeCode.Location = new System.Drawing.Point(121, 158);
            this.m_cmbAttributeCode.Margin = new Padding(0, 0, 0, 1);
            this.m_cmbAttributeCode.Name = "m_cmbAttributeCode";
            this.m_cmbAttributeCode.Size = new System.Drawing.Size(272, 21);
            this.m_cmbAttributeCode.TabIndex = 2;
            this.m_cmbAttributeCode.SelectedValueChanged += new EventHandler(this.m_cmbAttributeCode_SelectedValueChanged);
            // 
            // m_txtAttributeValue
            // 
            this.m_txtAttributeValue.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.m_txtAttributeValue.BackColor = System.Drawing.Color.White;
            this.m_txtAttributeValue.BorderStyle = BorderStyle.FixedSingle;
            this.m_txtAttributeValue.Location = new System.Drawing.Point(102, 183);
            this.m_txtAttributeValue.Margin = new Padding(0, 0, 0, 1);
            this.m_txtAttributeValue.Multiline = true;
            this.m_txtAttributeValue.Name = "m_txtAttributeValue";
            this.m_txtAttributeValue.Size = new System.Drawing.Size(272, 20);
            this.m_txtAttributeValue.TabIndex = 5;
            // 
            // m_cmbAttributeValueList
            // 
            this.m_cmbAttributeValueList.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.m_cmbAttributeValueList.BackColor = System.Drawing.Color.White;
            this.m_cmbAttributeValueList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbAttributeValueList.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbAttributeValueList.FormattingEnabled = true;
            this.m_cmbAttributeValueList.LinkedLabelID = null;
            this.m_cmbAttributeValueList.Location = new System.Drawing.Point(121, 197);
            this.m_cmbAttributeValueList.Margin = new Padding(0, 0, 0, 1);
            this.m_cmbAttributeValueList.Name = "m_cmbAttributeValueList";
            this.m_cmbAttributeValueList.Size = new System.Drawing.Size(272, 21);
            this.m_cmbAttributeValueList.TabIndex = 4;
            this.m_cmbAttributeValueList.SelectedValueChanged += new EventHandler(this.m_cmbAttributeValueList_SelectedValueChanged);
            // 
            // m_btnReset
            // 
            this.m_btnReset.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_btnReset.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnReset.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnReset.Image = null;
            this.m_btnReset.LocalizationKey = "Logex.AddOn.BinAndZoneAttributesControl.BtnReset";
            this.m_btnReset.Location = new System.Drawing.Point(347, 180);
            this.m_btnReset.Name = "m_btnReset";
            this.m_btnReset.Size = new System.Drawing.Size(75, 20);
            this.m_btnReset.TabIndex = 6;
            this.m_btnReset.Text = "Reset";
            this.m_btnReset.UseVisualStyleBackColor = true;
            this.m_btnReset.Click += new EventHandler(this.m_btnReset_Click);
            // 
            // oseCodeDataGridViewTextBoxColumn
            // 
            this.oseCodeDataGridViewTextBoxColumn.DataPropertyName = "OseCode";
            this.oseCodeDataGridViewTextBoxColumn.HeaderText = "OseCode";
            this.oseCodeDataGridViewTextBoxColumn.Name = "oseCodeDataGridViewTextBoxColumn";
            this.oseCodeDataGridViewTextBoxColumn.ReadOnly = true;
            this.oseCodeDataGridViewTextBoxColumn.Visible = false;
            // 
            // attributeCodeDataGridViewTextBoxColumn
            // 
            this.attributeCodeDataGridViewTextBoxColumn.DataPropertyName = "AttributeCode";
            this.attributeCodeDataGridViewTextBoxColumn.HeaderText = "Attribute Code";
            this.attributeCodeDataGridViewTextBoxColumn.MinimumWidth = 100;
            this.attributeCodeDataGridViewTextBoxColumn.Name = "attributeCodeDataGridViewTextBoxColumn";
            this.attributeCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // isInheritedAttributeDataGridViewCheckBoxColumn
            // 
            this.isInheritedAttributeDataGridViewCheckBoxColumn.DataPropertyName = "IsInheritedAttribute";
            this.isInheritedAttributeDataGridViewCheckBoxColumn.HeaderText = "IsInheritedAttribute";
            this.isInheritedAttributeDataGridViewCheckBoxColumn.Name = "isInheritedAttributeDataGridViewCheckBoxColumn";
            this.isInheritedAttributeDataGridViewCheckBoxColumn.ReadOnly = true;
            this.isInheritedAttributeDataGridViewCheckBoxColumn.Visible = false;
            // 
            // attributeValueDataGridViewTextBoxColumn
            // 
            this.attributeValueDataGridViewTextBoxColumn.DataPropertyName = "AttributeValue";
            this.attributeValueDataGridViewTextBoxColumn.HeaderText = "Attribute Value";
            this.attributeValueDataGridViewTextBoxColumn.MinimumWidth = 100;
            this.attributeValueDataGridViewTextBoxColumn.Name = "attributeValueDataGridViewTextBoxColumn";
            this.attributeValueDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // isInheritedAttributeValueDataGridViewCheckBoxColumn
            // 
            this.isInheritedAttributeValueDataGridViewCheckBoxColumn.DataPropertyName = "IsInheritedAttributeValue";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.isInheritedAttributeValueDataGridViewCheckBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.isInheritedAttributeValueDataGridViewCheckBoxColumn.HeaderText = "Is Inherited Value";
            this.isInheritedAttributeValueDataGridViewCheckBoxColumn.Name = "isInheritedAttributeValueDataGridViewCheckBoxColumn";
            this.isInheritedAttributeValueDataGridViewCheckBoxColumn.ReadOnly = true;
            this.isInheritedAttributeValueDataGridViewCheckBoxColumn.Resizable = DataGridViewTriState.True;
            this.isInheritedAttributeValueDataGridViewCheckBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // valueConvertorDataGridViewTextBoxColumn
            // 
            this.valueConvertorDataGridViewTextBoxColumn.DataPropertyName = "ValueConvertor";
            this.valueConvertorDataGridViewTextBoxColumn.HeaderText = "ValueConvertor";
            this.valueConvertorDataGridViewTextBoxColumn.Name = "valueConvertorDataGridViewTextBoxColumn";
            this.valueConvertorDataGridViewTextBoxColumn.ReadOnly = true;
            this.valueConvertorDataGridViewTextBoxColumn.Visible = false;
            // 
            // internalKeyDataGridViewTextBoxColumn
            // 
            this.internalKeyDataGridViewTextBoxColumn.DataPropertyName = "InternalKey";
            this.internalKeyDataGridViewTextBoxColumn.HeaderText = "InternalKey";
            this.internalKeyDataGridViewTextBoxColumn.Name = "internalKeyDataGridViewTextBoxColumn";
            this.internalKeyDataGridViewTextBoxColumn.ReadOnly = true;
            this.internalKeyDataGridViewTextBoxColumn.Visible = false;
            // 
            // canceledDataGridViewCheckBoxColumn
            // 
            this.canceledDataGridViewCheckBoxColumn.DataPropertyName = "Canceled";
            this.canceledDataGridViewCheckBoxColumn.HeaderText = "Canceled";
            this.canceledDataGridViewCheckBoxColumn.Name = "canceledDataGridViewCheckBoxColumn";
            this.canceledDataGridViewCheckBoxColumn.ReadOnly = true;
            this.canceledDataGridViewCheckBoxColumn.Visible = false;
            // 
            // userSignDataGridViewTextBoxColumn
            // 
            this.userSignDataGridViewTextBoxColumn.DataPropertyName = "UserSign";
            this.userSignDataGridViewTextBoxColumn.HeaderText = "UserSign";
            this.userSignDataGridViewTextBoxColumn.Name = "userSignDataGridViewTextBoxColumn";
            this.userSignDataGridViewTextBoxColumn.ReadOnly = true;
            this.userSignDataGridViewTextBoxColumn.Visible = false;
            // 
            // createDateDataGridViewTextBoxColumn
            // 
            this.createDateDataGridViewTextBoxColumn.DataPropertyName = "CreateDate";
            this.createDateDataGridViewTextBoxColumn.HeaderText = "CreateDate";
            this.createDateDataGridViewTextBoxColumn.Name = "createDateDataGridViewTextBoxColumn";
            this.createDateDataGridViewTextBoxColumn.ReadOnly = true;
            this.createDateDataGridViewTextBoxColumn.Visible = false;
            // 
            // createTimeDataGridViewTextBoxColumn
            // 
            this.createTimeDataGridViewTextBoxColumn.DataPropertyName = "CreateTime";
            this.createTimeDataGridViewTextBoxColumn.HeaderText = "CreateTime";
            this.createTimeDataGridViewTextBoxColumn.Name = "createTimeDataGridViewTextBoxColumn";
            this.createTimeDataGridViewTextBoxColumn.ReadOnly = true;
            this.createTimeDataGridViewTextBoxColumn.Visible = false;
            // 
            // createDateTimeDataGridViewTextBoxColumn
            // 
            this.createDateTimeDataGridViewTextBoxColumn.DataPropertyName = "CreateDateTime";
            this.createDateTimeDataGridViewTextBoxColumn.HeaderText = "CreateDateTime";
            this.createDateTimeDataGridViewTextBoxColumn.Name = "createDateTimeDataGridViewTextBoxColumn";
            this.createDateTimeDataGridViewTextBoxColumn.ReadOnly = true;
            this.createDateTimeDataGridViewTextBoxColumn.Visible = false;
            // 
            // updateDateTimeDataGridViewTextBoxColumn
            // 
            this.updateDateTimeDataGridViewTextBoxColumn.DataPropertyName = "UpdateDateTime";
            this.updateDateTimeDataGridViewTextBoxColumn.HeaderText = "UpdateDateTime";
            this.updateDateTimeDataGridViewTextBoxColumn.Name = "updateDateTimeDataGridViewTextBoxColumn";
            this.updateDateTimeDataGridViewTextBoxColumn.ReadOnly = true;
            this.updateDateTimeDataGridViewTextBoxColumn.Visible = false;
            // 
            // updateDateDataGridViewTextBoxColumn
            // 
            this.updateDateDataGridViewTextBoxColumn.DataPropertyName = "UpdateDate";
            this.updateDateDataGridViewTextBoxColumn.HeaderText = "UpdateDate";
            this.updateDateDataGridViewTextBoxColumn.Name = "updateDateDataGridViewTextBoxColumn";
            this.updateDateDataGridViewTextBoxColumn.ReadOnly = true;
            this.updateDateDataGridViewTextBoxColumn.Visible = false;
            // 
            // updateTimeDataGridViewTextBoxColumn
            // 
            this.updateTimeDataGridViewTextBoxColumn.DataPropertyName = "UpdateTime";
            this.updateTimeDataGridViewTextBoxColumn.HeaderText = "UpdateTime";
            this.updateTimeDataGridViewTextBoxColumn.Name = "updateTimeDataGridViewTextBoxColumn";
            this.updateTimeDataGridViewTextBoxColumn.ReadOnly = true;
            this.updateTimeDataGridViewTextBoxColumn.Visible = false;
            // 
            // versionDataGridViewTextBoxColumn
            // 
            this.versionDataGridViewTextBoxColumn.DataPropertyName = "Version";
            this.versionDataGridViewTextBoxColumn.HeaderText = "Version";
            this.versionDataGridViewTextBoxColumn.Name = "versionDataGridViewTextBoxColumn";
            this.versionDataGridViewTextBoxColumn.ReadOnly = true;
            this.versionDataGridViewTextBoxColumn.Visible = false;
            // 
            // selfCloneForDBUpdateDataGridViewTextBoxColumn
            // 
            this.selfCloneForDBUpdateDataGridViewTextBoxColumn.DataPropertyName = "SelfCloneForDBUpdate";
            this.selfCloneForDBUpdateDataGridViewTextBoxColumn.HeaderText = "SelfCloneForDBUpdate";
            this.selfCloneForDBUpdateDataGridViewTextBoxColumn.Name = "selfCloneForDBUpdateDataGridViewTextBoxColumn";
            this.selfCloneForDBUpdateDataGridViewTextBoxColumn.ReadOnly = true;
            this.selfCloneForDBUpdateDataGridViewTextBoxColumn.Visible = false;
            // 
            // IsInheritedAttributeValueAsString
            // 
            this.IsInheritedAttributeValueAsString.DataPropertyName = "IsInheritedAttributeValueAsString";
            this.IsInheritedAttributeValueAsString.HeaderText = "IsInheritedAttributeValueAsString";
            this.IsInheritedAttributeValueAsString.Name = "IsInheritedAttributeValueAsString";
            this.IsInheritedAttributeValueAsString.ReadOnly = true;
            this.IsInheritedAttributeValueAsString.Visible = false;
            // 
            // BinAndZoneAttributesControl
            // 
            this.Controls.Add(this.m_btnReset);
            this.Controls.Add(this.m_cmbAttributeValueList);
            this.Controls.Add(this.m_txtAttributeValue);
            this.Controls.Add(this.m_cmbAttributeCode);
            this.Controls.Add(this.m_lblAttributeValue);
            this.Controls.Add(this.m_lblAttributeCode);
            this.Controls.Add(this.m_grdBOs);
            this.Name = "BinAndZoneAttributesControl";
            this.Size = new System.Drawing.Size(500, 220);
            this.Controls.SetChildIndex(this.m_btnDelete, 0);
            this.Controls.SetChildIndex(this.m_btnUpdate, 0);
            this.Controls.SetChildIndex(this.m_btnAdd, 0);
            this.Controls.SetChildIndex(this.m_grdBOs, 0);
            this.Controls.SetChildIndex(this.m_lblAttributeCode, 0);
            this.Controls.SetChildIndex(this.m_lblAttributeValue, 0);
            this.Controls.SetChildIndex(this.m_cmbAttributeCode, 0);
            this.Controls.SetChildIndex(this.m_txtAttributeValue, 0);
            this.Controls.SetChildIndex(this.m_cmbAttributeValueList, 0);
            this.Controls.SetChildIndex(this.m_btnReset, 0);
            ((ISupportInitialize)(this.m_bindingSourceBO)).EndInit();
            ((ISupportInitialize)(this.m_grdBOs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
