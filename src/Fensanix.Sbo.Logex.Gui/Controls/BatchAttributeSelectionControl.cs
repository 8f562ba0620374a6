/*
 * Shows a grid where the user picks batch attributes for one item and enters a value, or a from/to
 * range, for each one, inside a wrapper form prepared by SetFormParameters. On load, InitData
 * fills the attribute combo column from the database. AddDataToGrid then fills rows either from
 * the stored attributes of the batch identified by m_itriKey or from the selections the caller
 * passed in. Choosing an attribute raises CellValueChanged, which lays an editor control over the
 * row's value cells according to the attribute's convertor code. The editor and its cell point to
 * each other through their Tag properties, and Leave or selection handlers copy the edited value
 * back into the cell as text. With m_itriKey set, OK saves the rows to the database; otherwise
 * OnFormClosed turns the rows into selection infos and passes them, with the parent row index, to
 * the caller form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using WinGui = Fensanix.Foundation.WinGui;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// Works in one of two modes, chosen by whether m_itriKey has a value. In batch mode it edits
    /// the stored attributes of one batch, with the attribute column read-only and values saved
    /// when OK is pressed. In selection mode it builds an attribute filter that is handed back to
    /// the caller when the form closes with OK.
    /// </summary>
    public class BatchAttributeSelectionControl : BaseUserControl, IFormControl
    {
        /// <summary>
        /// Shared by every instance; the recordset helper logs queries through it, and exceptions
        /// caught by the OK handler are written to it.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Receives the result through RefreshDataOnCloseChildForm when the form closes with OK;
        /// when it is null, nothing is sent back.
        /// </summary>
        private SboForm m_callerForm;

        /// <summary>
        /// Narrows both the attribute types query and the stored-attributes query, and is looked up
        /// to show the item text in the header panel.
        /// </summary>
        private string m_itemCode;

        /// <summary>
        /// When true, InitData hides the ValueTo column; CellValueChanged then creates no To
        /// editors, and combo From editors get no blank entry.
        /// </summary>
        private bool m_hideValueTo;

        /// <summary>
        /// Used in selection mode only: pads the grid with blank rows up to this count and then
        /// stops the user from adding or deleting rows. When null, the grid keeps its trailing new
        /// row.
        /// </summary>
        private int? m_numberOfRows;

        /// <summary>
        /// Not read here; it is passed back unchanged as the second element of the result array so
        /// the caller knows which of its rows to update.
        /// </summary>
        private int? m_parentRowIndex;

        /// <summary>
        /// Mode switch: when it has a value, the header panel is shown, rows come from the stored
        /// attributes of this key, and OK writes them back under it.
        /// </summary>
        private int? m_itriKey;

        /// <summary>
        /// Maps each attribute code offered for the item to its info; it is rebuilt by every
        /// InitData call and read by every handler that needs a convertor code or valid values.
        /// </summary>
        private TordeniaDictionary<string, BatchAttributeInfo> m_listOfBatchAttributeInfos;

        /// <summary>
        /// Static cache of valid values grouped by attribute code. It is filled by the first
        /// InitData of any instance, and nothing here clears it, so it stays loaded for the life of
        /// the process.
        /// </summary>
        private static TordeniaDictionary<string, Collection<string>> listOfValidValues = null;

        /// <summary>
        /// The constructor replaces this initial instance with the caller's dictionary.
        /// OnFormClosed clears and refills that same object, so the caller's reference sees the new
        /// content.
        /// </summary>
        private TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> m_listOfBatchAttributesToSend = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();

        /// <summary>
        /// Set by SetFormParameters. OnLoad hooks FormClosed only when it is non-null, so the
        /// result is delivered only if SetFormParameters ran before Load.
        /// </summary>
        private FormHelper m_formHelper;

        private IContainer components;

        private WinGui.Sbo.DataGridView m_dgBatchAttributes;

        private WinGui.Sbo.Button m_btnOk;

        /// <summary>
        /// First grid column, which CellValueChanged reads as index 0. Its items are
        /// ComboBoxItemBatchAttribute entries whose Code becomes the cell value.
        /// </summary>
        private DataGridViewComboBoxColumn m_colBatchAttribute;

        private DataGridViewTextBoxColumn m_colBatchAttributeValueFrom;

        private DataGridViewTextBoxColumn m_colBatchAttributeValueTo;

        /// <summary>
        /// Hidden column holding a stored row's key as text. Rows without a key convert to 0 on
        /// save, and the saved item then gets no InternalKey.
        /// </summary>
        private DataGridViewTextBoxColumn m_colInternalKey;

        /// <summary>
        /// Hidden column holding the stored link flag; only the text "Y" makes IsLinkedToBatch true
        /// on save.
        /// </summary>
        private DataGridViewTextBoxColumn m_colIsLinkedToBatch;

        /// <summary>
        /// Hidden column holding the stored entry option. "REQUIRED" keeps a date picker checked
        /// without a checkbox and forces value conversion on save even when the value is empty.
        /// </summary>
        private DataGridViewTextBoxColumn m_colValueEntryOption;

        private TableLayoutPanel m_tlp;

        /// <summary>
        /// Header panel with read-only item, batch and best-before fields; the constructor shows it
        /// only in batch mode.
        /// </summary>
        private System.Windows.Forms.Panel m_pnl;

        private WinGui.Sbo.Label m_lblBBD;

        private WinGui.Sbo.Label m_lblBatch2;

        private WinGui.Sbo.Label m_lblBatch;

        private WinGui.Sbo.Label m_lblItem;

        private WinGui.Sbo.TextBox m_txtBatch;

        private WinGui.Sbo.TextBox m_txtItem;

        private WinGui.Sbo.TextBox m_txtBBD;

        private WinGui.Sbo.TextBox m_txtBatch2;

        private WinGui.Sbo.Button m_btnCancel;

        public override Localizer ScreenLocalizer
        {
            get
            {
                return base.ScreenLocalizer;
            }
            set
            {
                // Besides storing the localizer, gives the wrapper form this control's
                // localization key, but only if the control already has a WinGui.Sbo.Form as
                // parent when the localizer is assigned.
                base.ScreenLocalizer = value;
                if (base.Parent is WinGui.Sbo.Form)
                {
                    ((WinGui.Sbo.Form)base.Parent).LocalizationKey = "Logex.AddOn.BatchAttributeSelectionControl";
                }
            }
        }

        /// <summary>
        /// Only stores the arguments and builds the controls; no database work happens until the
        /// Load event runs InitData.
        /// </summary>
        public BatchAttributeSelectionControl(SboAddOn sboAddOn, SboForm callerForm, TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes, string itemCode, int? parentRowIndex, bool hideValueTo, int? numberOfRows, int? itriKey)
        {
            m_sboAddOn = sboAddOn;
            m_callerForm = callerForm;
            m_listOfBatchAttributesToSend = listOfBatchAttributes;
            m_itemCode = itemCode;
            m_hideValueTo = hideValueTo;
            m_numberOfRows = numberOfRows;
            m_parentRowIndex = parentRowIndex;
            m_itriKey = itriKey;
            InitializeComponent();
            m_pnl.Visible = m_itriKey.HasValue;
        }

        /// <summary>
        /// Loads everything the grid needs over one Sbo connection, which is also handed to
        /// AddDataToGrid. The grid's BeginInit/EndInit and the layout suspension bracket the whole
        /// load so the many rows and overlay controls are laid out once at the end.
        /// </summary>
        private void InitData()
        {
            ((ISupportInitialize)m_dgBatchAttributes).BeginInit();
            SuspendLayout();
            m_colBatchAttributeValueTo.Visible = !m_hideValueTo;
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                // Rebuilt on each call, so attribute infos never carry over between loads, unlike
                // the static valid-values cache.
                m_listOfBatchAttributeInfos = new TordeniaDictionary<string, BatchAttributeInfo>();
                TordeniaConvertorProvider provider = new TordeniaConvertorProvider(dbConn);
                // The valid-values query runs only once per process; later instances reuse the
                // cached groups.
                if (listOfValidValues is null)
                {
                    string validValuesQuery = SboCommands.GetBatchAttributeValidValues(null, dbConn.DbCultureInfo);
                    listOfValidValues = new TordeniaDictionary<string, Collection<string>>();
                    using ISboRecordset validValuesRecordset = SboRecordsetHelper.RunQuery(s_log, validValuesQuery, dbConn);
                    while (!validValuesRecordset.EoF)
                    {
                        string batchAttributeCode = validValuesRecordset.GetTypedValue<string>("U_BatchAttributeType");
                        string value = validValuesRecordset.GetTypedValue<string>("U_Value");
                        // Groups values by attribute code; for example, rows (A, x), (A, y), (B,
                        // z) give A → [x, y] and B → [z].
                        if (!listOfValidValues.ContainsKey(batchAttributeCode))
                        {
                            listOfValidValues.Add(batchAttributeCode, new Collection<string>());
                        }
                        listOfValidValues[batchAttributeCode].Add(value);
                        validValuesRecordset.MoveNext();
                    }
                }
                string typesQuery = SboCommands.GetQueryGetAllBatchAttributeTypes(m_itemCode, dbConn.DbTool);
                using (ISboRecordset typesRecordset = SboRecordsetHelper.RunQuery(s_log, typesQuery, dbConn))
                {
                    // Mono's grid differs from Windows' here: entering the new row has already made it
                    // a row of its own (an empty attribute), and its combo column hands each new item to
                    // the open combo editor, whose empty selection it cannot look up (ArgumentNullException
                    // in SyncItems). There the grid is emptied and edits wait until the rows are loaded.
                    if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    {
                        m_dgBatchAttributes.EditMode = DataGridViewEditMode.EditProgrammatically;
                        m_dgBatchAttributes.CurrentCell = null;
                        m_dgBatchAttributes.Rows.Clear();
                    }
                    // A blank entry with code "" lets the user set a row back to no attribute;
                    // CellValueChanged then removes the row's editors and stops at the empty code.
                    m_colBatchAttribute.Items.Add(new ComboBoxItemBatchAttribute("", new BatchAttributeInfo()));
                    // Each type row becomes both a combo item and an entry in
                    // m_listOfBatchAttributeInfos under the same code, which is how later handlers
                    // map a chosen code to its convertor and valid values.
                    while (!typesRecordset.EoF)
                    {
                        string code = typesRecordset.GetTypedValue<string>("Code");
                        BatchAttributeInfo batchAttributeInfo = new BatchAttributeInfo();
                        batchAttributeInfo.Code = code;
                        batchAttributeInfo.ConvertorCode = typesRecordset.GetTypedValue<string>("U_Convertor");
                        provider.GetConvertor(batchAttributeInfo.ConvertorCode);
                        batchAttributeInfo.Name = typesRecordset.GetTypedValue<string>("Name");
                        // Only codes present in the cache get valid values attached; the CONVVL
                        // editors list whatever ValidValues holds.
                        if (listOfValidValues.ContainsKey(code))
                        {
                            batchAttributeInfo.ValidValues = listOfValidValues[code];
                        }
                        string text = typesRecordset.GetTypedValue<string>("U_TranslationKey");
                        // A translation is looked up only when the type row carries a translation
                        // key; otherwise Translation keeps its default.
                        if (!string.IsNullOrEmpty(text))
                        {
                            batchAttributeInfo.Translation = LocalizerHelper.GetMessage(ScreenLocalizer, text);
                        }
                        m_colBatchAttribute.Items.Add(new ComboBoxItemBatchAttribute(code, batchAttributeInfo));
                        m_listOfBatchAttributeInfos.Add(code, batchAttributeInfo);
                        typesRecordset.MoveNext();
                    }
                }
                // The cell value is the item's Code and the shown text is its Description, so rows
                // store attribute codes while displaying descriptions.
                m_colBatchAttribute.ValueMember = "Code";
                m_colBatchAttribute.DisplayMember = "Description";
                // Batch mode fills the header: item code with its custom description, both batch
                // numbers, and the best-before date formatted with DateTimeHelper.DateTimeFormat,
                // or an empty string when the date is null.
                if (m_itriKey.HasValue)
                {
                    TordeniaItemTransactionalInfoProviderBase itriProvider = new TordeniaItemTransactionalInfoProviderBase(dbConn);
                    TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(dbConn);
                    using (TordeniaItemTransactionalInfo batch = itriProvider.GetBO(m_itriKey.Value))
                    {
                        TordeniaItemInfo cachedItemInfo = itemProvider.GetCachedItemInfo(m_itemCode);
                        m_txtItem.Text = $"{cachedItemInfo.ItemCode} - {cachedItemInfo.CustomItemDescription}";
                        m_txtBatch.Text = batch.BatchNumber1;
                        m_txtBatch2.Text = batch.BatchNumber2;
                        m_txtBBD.Text = (batch.BestBeforeDate.HasValue ? batch.BestBeforeDate.Value.ToString(DateTimeHelper.DateTimeFormat) : "");
                    }
                }
                // Must follow the combo and info setup, because setting a row's attribute code
                // raises CellValueChanged, which looks the code up in m_listOfBatchAttributeInfos
                // to build the editors.
                AddDataToGrid(dbConn);
                // On non-Windows platforms, editing is turned back on only now, after every row
                // and overlay exists.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    m_dgBatchAttributes.EditMode = DataGridViewEditMode.EditOnEnter;
                }
            }
            ((ISupportInitialize)m_dgBatchAttributes).EndInit();
            ResumeLayout();
        }

        /// <summary>
        /// Adds one row per stored attribute in batch mode, or one row per passed-in selection in
        /// selection mode. Each row's code is set first so its editors exist, then its values are
        /// copied into both the cell and the editor.
        /// </summary>
        private void AddDataToGrid(TordeniaDbConnection dbConn)
        {
            TordeniaConvertorProvider provider = new TordeniaConvertorProvider();
            if (m_itriKey.HasValue)
            {
                string query = SboCommands.GetBatchAttributes(m_itriKey.Value, m_itemCode, dbConn.DbCultureInfo);
                using ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, dbConn);
                while (!recordset.EoF)
                {
                    string attributeCode = recordset.GetTypedValue<string>("BatchAttributeCode");
                    string attributeValue = recordset.GetTypedValue<string>("AttributeValue");
                    int internalKey = recordset.GetTypedValue<int>("InternalKey");
                    // Relies on the grid's trailing new row: with only that row present, Count is
                    // 1, so index is 0, and Rows.Add inserts the data row there, pushing the new
                    // row to index 1.
                    int index = m_dgBatchAttributes.Rows.Count - 1;
                    m_dgBatchAttributes.Rows.Add();
                    // Setting the code raises CellValueChanged, which creates the overlay and
                    // clears both value cells. That is why the value is written only after this
                    // line.
                    m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttribute.Index].Value = attributeCode;
                    m_dgBatchAttributes.CurrentCell = m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttributeValueFrom.Index];
                    m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttributeValueFrom.Index].Value = attributeValue;
                    m_dgBatchAttributes.Rows[index].Cells[m_colInternalKey.Index].Value = internalKey.ToString();
                    m_dgBatchAttributes.Rows[index].Cells[m_colValueEntryOption.Index].Value = recordset.GetTypedValue<string>("ValueEntryOption");
                    m_dgBatchAttributes.Rows[index].Cells[m_colIsLinkedToBatch.Index].Value = recordset.GetTypedValue<string>("IsLinkedToBatch");
                    // The Tag is the overlay CellValueChanged just created; a convertor code
                    // without a case leaves no Tag, and the value then shows as plain cell text.
                    if (m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttributeValueFrom.Index].Tag is Control)
                    {
                        if (m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttributeValueFrom.Index].Tag is WinGui.Sbo.DateTimePicker)
                        {
                            WinGui.Sbo.DateTimePicker dateTimePicker = (WinGui.Sbo.DateTimePicker)m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttributeValueFrom.Index].Tag;
                            if (!string.IsNullOrEmpty(attributeValue))
                            {
                                // The convertor turns the stored text back into a DateTime for the
                                // picker; the cell keeps the original text.
                                dateTimePicker.Value = (DateTime)provider.GetConvertor(m_listOfBatchAttributeInfos[attributeCode].ConvertorCode).ConvertStringToObject(attributeValue);
                                // For a required attribute the picker is checked and its checkbox
                                // is hidden, so the user cannot clear the date.
                                if (Convert.ToString(m_dgBatchAttributes.Rows[index].Cells[m_colValueEntryOption.Index].Value) == "REQUIRED")
                                {
                                    dateTimePicker.Checked = true;
                                    dateTimePicker.ShowCheckBox = false;
                                }
                            }
                            else if (Convert.ToString(m_dgBatchAttributes.Rows[index].Cells[m_colValueEntryOption.Index].Value) == "REQUIRED")
                            {
                                dateTimePicker.Checked = true;
                                dateTimePicker.ShowCheckBox = false;
                            }
                            else
                            {
                                // An unchecked picker makes dtp_Leave write an empty string,
                                // matching the empty stored value.
                                dateTimePicker.Checked = false;
                            }
                        }
                        else if (m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttributeValueFrom.Index].Tag is WinGui.Sbo.ComboBox)
                        {
                            ((WinGui.Sbo.ComboBox)m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttributeValueFrom.Index].Tag).SelectedItem = attributeValue;
                        }
                        else if (m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttributeValueFrom.Index].Tag is NumericEdit)
                        {
                            if (!string.IsNullOrEmpty(attributeValue))
                            {
                                ((NumericEdit)m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttributeValueFrom.Index].Tag).SetValue(provider.GetConvertor(m_listOfBatchAttributeInfos[attributeCode].ConvertorCode).ConvertStringToObject(attributeValue));
                            }
                        }
                        else if (m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttributeValueFrom.Index].Tag is WinGui.Sbo.TextBox && !string.IsNullOrEmpty(attributeValue))
                        {
                            ((WinGui.Sbo.TextBox)m_dgBatchAttributes.Rows[index].Cells[m_colBatchAttributeValueFrom.Index].Tag).Text = attributeValue;
                        }
                    }
                    recordset.MoveNext();
                }
                // Rows are fixed to the stored attributes: no rows can be added or deleted and the
                // attribute column is read-only, so only values can change.
                m_dgBatchAttributes.AllowUserToDeleteRows = false;
                m_dgBatchAttributes.AllowUserToAddRows = false;
                m_colBatchAttribute.ReadOnly = true;
                if (m_dgBatchAttributes.Rows.Count > 0)
                {
                    m_dgBatchAttributes.CurrentCell = m_dgBatchAttributes.Rows[0].Cells[m_colBatchAttribute.Index];
                }
            }
            else
            {
                // Each selection info gives a row. A code not offered for this item still adds a
                // row, but the row is left empty.
                foreach (string attributeCode in m_listOfBatchAttributesToSend.Keys)
                {
                    foreach (BatchAttributeSelectionInfo selectionInfo in m_listOfBatchAttributesToSend[attributeCode])
                    {
                        // Same index rule as in batch mode: the new data row takes the place of
                        // the trailing new row.
                        int rowIndex = m_dgBatchAttributes.Rows.Count - 1;
                        m_dgBatchAttributes.Rows.Add();
                        if (m_listOfBatchAttributeInfos.ContainsKey(attributeCode))
                        {
                            m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttribute.Index].Value = attributeCode;
                            m_dgBatchAttributes.CurrentCell = m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueFrom.Index];
                            m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueFrom.Index].Value = selectionInfo.StringValueFrom;
                            m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueTo.Index].Value = selectionInfo.StringValueTo;
                            if (m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueFrom.Index].Tag is Control)
                            {
                                if (m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueFrom.Index].Tag is WinGui.Sbo.DateTimePicker)
                                {
                                    WinGui.Sbo.DateTimePicker dateTimePickerFrom = (WinGui.Sbo.DateTimePicker)m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueFrom.Index].Tag;
                                    if (!string.IsNullOrEmpty(selectionInfo.StringValueFrom))
                                    {
                                        dateTimePickerFrom.Value = (DateTime)provider.GetConvertor(m_listOfBatchAttributeInfos[attributeCode].ConvertorCode).ConvertStringToObject(selectionInfo.StringValueFrom);
                                    }
                                    else
                                    {
                                        dateTimePickerFrom.Checked = false;
                                    }
                                }
                                else if (m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueFrom.Index].Tag is WinGui.Sbo.ComboBox)
                                {
                                    ((WinGui.Sbo.ComboBox)m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueFrom.Index].Tag).SelectedItem = selectionInfo.StringValueFrom;
                                }
                                else if (m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueFrom.Index].Tag is NumericEdit)
                                {
                                    NumericEdit numericEditFrom = (NumericEdit)m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueFrom.Index].Tag;
                                    if (!string.IsNullOrEmpty(selectionInfo.StringValueFrom))
                                    {
                                        numericEditFrom.SetValue(provider.GetConvertor(m_listOfBatchAttributeInfos[attributeCode].ConvertorCode).ConvertStringToObject(selectionInfo.StringValueFrom));
                                    }
                                }
                                else if (m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueFrom.Index].Tag is WinGui.Sbo.TextBox)
                                {
                                    ((WinGui.Sbo.TextBox)m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueFrom.Index].Tag).Text = selectionInfo.StringValueFrom;
                                }
                            }
                            // With the To column hidden, or with no To overlay, the loop moves on
                            // to the next selection after the From side.
                            if (!m_colBatchAttributeValueTo.Visible || !(m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueTo.Index].Tag is Control))
                            {
                                continue;
                            }
                            if (m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueTo.Index].Tag is WinGui.Sbo.DateTimePicker)
                            {
                                WinGui.Sbo.DateTimePicker dateTimePickerTo = (WinGui.Sbo.DateTimePicker)m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueTo.Index].Tag;
                                if (!string.IsNullOrEmpty(selectionInfo.StringValueTo))
                                {
                                    dateTimePickerTo.Value = (DateTime)provider.GetConvertor(m_listOfBatchAttributeInfos[attributeCode].ConvertorCode).ConvertStringToObject(selectionInfo.StringValueTo);
                                }
                                else
                                {
                                    dateTimePickerTo.Checked = false;
                                }
                            }
                            else if (m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueTo.Index].Tag is WinGui.Sbo.ComboBox)
                            {
                                ((WinGui.Sbo.ComboBox)m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueTo.Index].Tag).SelectedItem = selectionInfo.StringValueTo;
                            }
                            else if (m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueTo.Index].Tag is NumericEdit)
                            {
                                NumericEdit numericEditTo = (NumericEdit)m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueTo.Index].Tag;
                                if (!string.IsNullOrEmpty(selectionInfo.StringValueTo))
                                {
                                    numericEditTo.SetValue(provider.GetConvertor(m_listOfBatchAttributeInfos[attributeCode].ConvertorCode).ConvertStringToObject(selectionInfo.StringValueTo));
                                }
                            }
                            else if (m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueTo.Index].Tag is WinGui.Sbo.TextBox)
                            {
                                ((WinGui.Sbo.TextBox)m_dgBatchAttributes.Rows[rowIndex].Cells[m_colBatchAttributeValueTo.Index].Tag).Text = selectionInfo.StringValueTo;
                            }
                        }
                    }
                }
                // Pads with blank rows after switching off the new row. For example, 2 selections
                // with numberOfRows 5 add 3 blank rows, giving 5 rows in all.
                if (m_numberOfRows.HasValue)
                {
                    m_dgBatchAttributes.AllowUserToDeleteRows = false;
                    m_dgBatchAttributes.AllowUserToAddRows = false;
                    for (int i = m_dgBatchAttributes.Rows.Count; i < m_numberOfRows.Value; i++)
                    {
                        m_dgBatchAttributes.Rows.Add();
                    }
                    m_dgBatchAttributes.CurrentCell = m_dgBatchAttributes.Rows[0].Cells[m_colBatchAttribute.Index];
                }
            }
        }

        /// <summary>
        /// Hooks FormClosed on the wrapper form before base load processing, which raises Load and
        /// so runs InitData.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (m_formHelper != null)
            {
                base.ParentFormAsFensanixWinGuiForm.FormClosed += OnFormClosed;
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Delivers the result only when the form closes with DialogResult OK and a caller form
        /// exists; Cancel, or any other close, sends nothing back.
        /// </summary>
        protected void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            if (!(m_callerForm is null) && base.ParentForm.DialogResult == DialogResult.OK)
            {
                if (m_listOfBatchAttributesToSend == null)
                {
                    m_listOfBatchAttributesToSend = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();
                }
                // Clearing first means earlier selections are replaced by the grid's current rows,
                // not merged with them.
                m_listOfBatchAttributesToSend.Clear();
                TordeniaConvertorProvider provider = new TordeniaConvertorProvider();
                // In batch mode the values are already saved by the OK handler, so the caller
                // receives the dictionary empty.
                if (!m_itriKey.HasValue)
                {
                    for (int i = 0; i < m_dgBatchAttributes.Rows.Count; i++)
                    {
                        string attributeCode = Convert.ToString(m_dgBatchAttributes.Rows[i].Cells[m_colBatchAttribute.Index].Value);
                        if (string.IsNullOrEmpty(attributeCode))
                        {
                            continue;
                        }
                        string valueFrom = Convert.ToString(m_dgBatchAttributes.Rows[i].Cells[m_colBatchAttributeValueFrom.Index].Value);
                        string valueTo = Convert.ToString(m_dgBatchAttributes.Rows[i].Cells[m_colBatchAttributeValueTo.Index].Value);
                        // A row is kept when either end has text. For example, From "5" with an
                        // empty To gives a ValueFrom converted by the attribute's convertor and
                        // leaves ValueTo unset.
                        if (!string.IsNullOrEmpty(valueFrom) || !string.IsNullOrEmpty(valueTo))
                        {
                            // Several rows with the same code gather into one collection under
                            // that code, in grid order.
                            if (!m_listOfBatchAttributesToSend.ContainsKey(attributeCode))
                            {
                                m_listOfBatchAttributesToSend.Add(attributeCode, new Collection<BatchAttributeSelectionInfo>());
                            }
                            BatchAttributeSelectionInfo batchAttributeSelectionInfo = new BatchAttributeSelectionInfo();
                            batchAttributeSelectionInfo.Code = attributeCode;
                            batchAttributeSelectionInfo.StringValueFrom = valueFrom;
                            batchAttributeSelectionInfo.StringValueTo = valueTo;
                            batchAttributeSelectionInfo.ConvertorCode = m_listOfBatchAttributeInfos[attributeCode].ConvertorCode;
                            if (!string.IsNullOrEmpty(batchAttributeSelectionInfo.StringValueFrom))
                            {
                                batchAttributeSelectionInfo.ValueFrom = provider.GetConvertor(batchAttributeSelectionInfo.ConvertorCode).ConvertStringToObject(batchAttributeSelectionInfo.StringValueFrom);
                            }
                            if (!string.IsNullOrEmpty(batchAttributeSelectionInfo.StringValueTo))
                            {
                                batchAttributeSelectionInfo.ValueTo = provider.GetConvertor(batchAttributeSelectionInfo.ConvertorCode).ConvertStringToObject(batchAttributeSelectionInfo.StringValueTo);
                            }
                            m_listOfBatchAttributesToSend[attributeCode].Add(batchAttributeSelectionInfo);
                        }
                    }
                }
                // The caller receives an array of two elements: the dictionary and the parent row
                // index, which may be null.
                m_callerForm.RefreshDataOnCloseChildForm(this, new object[] { m_listOfBatchAttributesToSend, m_parentRowIndex });
            }
        }

        /// <summary>
        /// Must be called before the control loads: it stores the form helper OnLoad checks and
        /// makes the wrapper form the parent. The wrapper gets the control's own size of 733 by 307
        /// as its minimum and starting size, and its control box is removed, so OK and Cancel are
        /// the ways to close it.
        /// </summary>
        public void SetFormParameters(FormHelper formHelper, System.Windows.Forms.Form wrapperForm)
        {
            m_formHelper = formHelper;
            if (!(wrapperForm is WinGui.Sbo.Form))
            {
                wrapperForm.FormBorderStyle = FormBorderStyle.Sizable;
            }
            wrapperForm.Text = "Batch attributes control";
            wrapperForm.ControlBox = false;
            wrapperForm.MinimizeBox = false;
            wrapperForm.MinimumSize = new System.Drawing.Size(733, 307);
            wrapperForm.Size = new System.Drawing.Size(733, 307);
            base.Dock = DockStyle.Fill;
            base.Parent = wrapperForm;
            BringToFront();
        }

        /// <summary>
        /// Closes without setting DialogResult to OK, so OnFormClosed passes nothing to the caller.
        /// </summary>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            base.ParentForm.Close();
        }

        /// <summary>
        /// In batch mode, saves every row inside one transaction scope before closing. In selection
        /// mode, it only sets DialogResult OK, and OnFormClosed then collects the rows.
        /// </summary>
        private void m_btnOk_Click(object sender, EventArgs e)
        {
            if (m_itriKey.HasValue)
            {
                try
                {
                    using TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope();
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(dbConn);
                        TordeniaItemTransactionalBatchAttributeProvider provider = new TordeniaItemTransactionalBatchAttributeProvider(dbConn);
                        Collection<ItemTransactionalBatchAttributeInfo> batchAttributes = new Collection<ItemTransactionalBatchAttributeInfo>();
                        for (int i = 0; i < m_dgBatchAttributes.Rows.Count; i++)
                        {
                            string cellCode = Convert.ToString(m_dgBatchAttributes.Rows[i].Cells[m_colBatchAttribute.Index].Value);
                            string cellValue = Convert.ToString(m_dgBatchAttributes.Rows[i].Cells[m_colBatchAttributeValueFrom.Index].Value);
                            string optionValue = Convert.ToString(m_dgBatchAttributes.Rows[i].Cells[m_colValueEntryOption.Index].Value);
                            // Convert.ToInt32 turns a null cell into 0, which marks a row without
                            // a stored key.
                            int internalKey = Convert.ToInt32(m_dgBatchAttributes.Rows[i].Cells[m_colInternalKey.Index].Value);
                            ItemTransactionalBatchAttributeInfo item = new ItemTransactionalBatchAttributeInfo();
                            if (internalKey != 0)
                            {
                                item.InternalKey = internalKey;
                            }
                            item.ItriKey = m_itriKey;
                            item.BatchAttributeCode = cellCode;
                            item.ValueConvertor = m_listOfBatchAttributeInfos[cellCode].ConvertorCode;
                            item.IsLinkedToBatch = Convert.ToString(m_dgBatchAttributes.Rows[i].Cells[m_colIsLinkedToBatch.Index].Value) == "Y";
                            try
                            {
                                if (!string.IsNullOrEmpty(cellValue) || optionValue == "REQUIRED")
                                {
                                    // Converting the text to an object and back normalises the
                                    // value to the convertor's format; text the convertor cannot
                                    // read lands in the catch below.
                                    item.AttributeValue = convertorProvider.GetConvertor(item.ValueConvertor).ConvertObjectToString(convertorProvider.GetConvertor(item.ValueConvertor).ConvertStringToObject(Convert.ToString(cellValue)));
                                }
                                else
                                {
                                    item.AttributeValue = "";
                                }
                            }
                            catch (Exception ex)
                            {
                                s_log.Error(ex);
                                m_sboAddOn.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaChangeBatchAttributesForm.Errors.ValueNotValid", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, cellValue, cellCode);
                                transactionScope.Complete();
                                return;
                            }
                            batchAttributes.Add(item);
                        }
                        // All rows go to the provider in one call, under the batch key, inside the
                        // transaction scope.
                        provider.AddUpdateBatchAttributes(batchAttributes, m_itriKey.Value);
                    }
                    transactionScope.Complete();
                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                    WinGui.Sbo.MessageBox.Show(ScreenLocalizer, "Logex.AddOn.ContainerStatusControl.ErrorPopup.Caption", ex);
                    return;
                }
            }
            // Reached in selection mode directly, and in batch mode only after a successful save.
            base.ParentForm.DialogResult = DialogResult.OK;
            base.ParentForm.Close();
        }

        /// <summary>
        /// Rebuilds the editor overlays of a row whenever its attribute changes. The old overlays
        /// and values are dropped first, so switching attributes never leaves an editor of the
        /// wrong type behind.
        /// </summary>
        private void m_dgBatchAttributes_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only to the attribute column of real rows, and only once a code is set;
            // column 0 is the attribute column because it is added to the grid first.
            if (e.ColumnIndex != m_colBatchAttribute.Index || e.RowIndex < 0 || m_dgBatchAttributes[0, e.RowIndex].Value == null)
            {
                return;
            }
            DataGridViewCell valueFromCell = m_dgBatchAttributes.Rows[e.RowIndex].Cells[m_colBatchAttributeValueFrom.Index];
            DataGridViewCell valueToCell = m_dgBatchAttributes.Rows[e.RowIndex].Cells[m_colBatchAttributeValueTo.Index];
            // Overlays are children of the grid's Controls collection, so they must be removed
            // there and unlinked from the cell.
            if (valueFromCell.Tag is Control)
            {
                m_dgBatchAttributes.Controls.Remove((Control)valueFromCell.Tag);
                valueFromCell.Tag = null;
            }
            if (valueToCell.Tag is Control)
            {
                m_dgBatchAttributes.Controls.Remove((Control)valueToCell.Tag);
                valueToCell.Tag = null;
            }
            valueFromCell.Value = null;
            valueToCell.Value = null;
            string attributeCode = m_dgBatchAttributes[0, e.RowIndex].Value.ToString();
            // The blank combo entry, or a code not loaded for this item, stops here after the
            // cleanup, leaving empty value cells.
            if (string.IsNullOrEmpty(attributeCode) || !m_listOfBatchAttributeInfos.ContainsKey(attributeCode))
            {
                return;
            }
            int valueFromColumnIndex = valueFromCell.ColumnIndex;
            int valueToColumnIndex = valueToCell.ColumnIndex;
            int rowIndex = valueFromCell.RowIndex;
            // Unknown convertor codes return without overlays, so the value cells are edited as
            // plain text.
            switch (m_listOfBatchAttributeInfos[attributeCode].ConvertorCode)
            {
                default:
                    return;
                // Date pickers have a checkbox so a date can be left empty; each one is sized and
                // placed over its cell's visible rectangle.
                case "CONVDTTM":
                    {
                        WinGui.Sbo.DateTimePicker dateTimePickerFrom = new WinGui.Sbo.DateTimePicker();
                        valueFromCell.Tag = dateTimePickerFrom;
                        dateTimePickerFrom.Tag = valueFromCell;
                        dateTimePickerFrom.Visible = true;
                        dateTimePickerFrom.Enabled = true;
                        dateTimePickerFrom.Leave += dtp_Leave;
                        dateTimePickerFrom.Enter += control_Enter;
                        dateTimePickerFrom.Size = m_dgBatchAttributes.GetCellDisplayRectangle(valueFromColumnIndex, rowIndex, cutOverflow: true).Size;
                        dateTimePickerFrom.Location = m_dgBatchAttributes.GetCellDisplayRectangle(valueFromColumnIndex, rowIndex, cutOverflow: true).Location;
                        dateTimePickerFrom.ShowCheckBox = true;
                        m_dgBatchAttributes.Controls.Add(dateTimePickerFrom);
                        TordeniaConvertorProvider tordeniaConvertorProvider = new TordeniaConvertorProvider();
                        // The cell starts with the picker's current value as text, so a new date
                        // row has a value before the picker is ever left.
                        valueFromCell.Value = tordeniaConvertorProvider.GetConvertor(m_listOfBatchAttributeInfos[attributeCode].ConvertorCode).ConvertObjectToString(dateTimePickerFrom.Value);
                        if (!m_colBatchAttributeValueTo.Visible)
                        {
                            break;
                        }
                        WinGui.Sbo.DateTimePicker dateTimePickerTo = new WinGui.Sbo.DateTimePicker();
                        valueToCell.Tag = dateTimePickerTo;
                        dateTimePickerTo.Tag = valueToCell;
                        dateTimePickerTo.Visible = true;
                        dateTimePickerTo.Enabled = true;
                        dateTimePickerTo.Leave += dtp_Leave;
                        dateTimePickerTo.Enter += control_Enter;
                        dateTimePickerTo.Size = m_dgBatchAttributes.GetCellDisplayRectangle(valueToColumnIndex, rowIndex, cutOverflow: true).Size;
                        dateTimePickerTo.Location = m_dgBatchAttributes.GetCellDisplayRectangle(valueToColumnIndex, rowIndex, cutOverflow: true).Location;
                        dateTimePickerTo.ShowCheckBox = true;
                        m_dgBatchAttributes.Controls.Add(dateTimePickerTo);
                        valueToCell.Value = tordeniaConvertorProvider.GetConvertor(m_listOfBatchAttributeInfos[attributeCode].ConvertorCode).ConvertObjectToString(dateTimePickerTo.Value);
                        break;
                    }
                // Combos offer the attribute's valid values. The From list starts with a blank
                // entry only when a range is possible, so a single value must be picked, while
                // either end of a range may stay open.
                case "CONVVL":
                    {
                        WinGui.Sbo.ComboBox comboBoxFrom = new WinGui.Sbo.ComboBox();
                        valueFromCell.Tag = comboBoxFrom;
                        comboBoxFrom.Tag = valueFromCell;
                        if (m_colBatchAttributeValueTo.Visible)
                        {
                            comboBoxFrom.Items.Add("");
                        }
                        comboBoxFrom.Items.AddRange(m_listOfBatchAttributeInfos[attributeCode].ValidValues.ToArray());
                        comboBoxFrom.Enabled = true;
                        comboBoxFrom.SelectionChangeCommitted += cmb_SelectionChangeCommitted;
                        comboBoxFrom.Enter += control_Enter;
                        comboBoxFrom.Focus();
                        comboBoxFrom.Size = m_dgBatchAttributes.GetCellDisplayRectangle(valueFromColumnIndex, rowIndex, cutOverflow: true).Size;
                        comboBoxFrom.Location = m_dgBatchAttributes.GetCellDisplayRectangle(valueFromColumnIndex, rowIndex, cutOverflow: true).Location;
                        m_dgBatchAttributes.Controls.Add(comboBoxFrom);
                        if (!m_colBatchAttributeValueTo.Visible)
                        {
                            break;
                        }
                        WinGui.Sbo.ComboBox comboBoxTo = new WinGui.Sbo.ComboBox();
                        valueToCell.Tag = comboBoxTo;
                        comboBoxTo.Tag = valueToCell;
                        comboBoxTo.Items.Add("");
                        comboBoxTo.Items.AddRange(m_listOfBatchAttributeInfos[attributeCode].ValidValues.ToArray());
                        comboBoxTo.Visible = comboBoxFrom.Visible = true;
                        comboBoxTo.SelectionChangeCommitted += cmb_SelectionChangeCommitted;
                        comboBoxTo.Enter += control_Enter;
                        comboBoxTo.Size = m_dgBatchAttributes.GetCellDisplayRectangle(valueToColumnIndex, rowIndex, cutOverflow: true).Size;
                        comboBoxTo.Location = m_dgBatchAttributes.GetCellDisplayRectangle(valueToColumnIndex, rowIndex, cutOverflow: true).Location;
                        m_dgBatchAttributes.Controls.Add(comboBoxTo);
                        break;
                    }
                // CONVDBL editors take Money input and CONVINT editors take Integer input;
                // ne_Leave converts their value back to text.
                case "CONVINT":
                case "CONVDBL":
                    {
                        NumericEdit numericEditFrom = new NumericEdit();
                        valueFromCell.Tag = numericEditFrom;
                        numericEditFrom.Tag = valueFromCell;
                        if (m_listOfBatchAttributeInfos[attributeCode].ConvertorCode == "CONVDBL")
                        {
                            numericEditFrom.InputType = NumEditType.Money;
                        }
                        else
                        {
                            numericEditFrom.InputType = NumEditType.Integer;
                        }
                        numericEditFrom.Visible = true;
                        numericEditFrom.Enabled = true;
                        numericEditFrom.Leave += ne_Leave;
                        numericEditFrom.Enter += control_Enter;
                        numericEditFrom.Focus();
                        numericEditFrom.Size = m_dgBatchAttributes.GetCellDisplayRectangle(valueFromColumnIndex, rowIndex, cutOverflow: true).Size;
                        numericEditFrom.Location = m_dgBatchAttributes.GetCellDisplayRectangle(valueFromColumnIndex, rowIndex, cutOverflow: true).Location;
                        m_dgBatchAttributes.Controls.Add(numericEditFrom);
                        if (!m_colBatchAttributeValueTo.Visible)
                        {
                            break;
                        }
                        NumericEdit numericEditTo = new NumericEdit();
                        valueToCell.Tag = numericEditTo;
                        numericEditTo.Tag = valueToCell;
                        if (m_listOfBatchAttributeInfos[attributeCode].ConvertorCode == "CONVDBL")
                        {
                            numericEditTo.InputType = NumEditType.Money;
                        }
                        else
                        {
                            numericEditTo.InputType = NumEditType.Integer;
                        }
                        numericEditTo.Visible = true;
                        numericEditTo.Enabled = true;
                        numericEditTo.Leave += ne_Leave;
                        numericEditTo.Enter += control_Enter;
                        numericEditTo.Size = m_dgBatchAttributes.GetCellDisplayRectangle(valueToColumnIndex, rowIndex, cutOverflow: true).Size;
                        numericEditTo.Location = m_dgBatchAttributes.GetCellDisplayRectangle(valueToColumnIndex, rowIndex, cutOverflow: true).Location;
                        m_dgBatchAttributes.Controls.Add(numericEditTo);
                        break;
                    }
                // Plain text boxes whose text txt_Leave copies to the cell unchanged.
                case "CONVSTR":
                    {
                        WinGui.Sbo.TextBox textBoxFrom = new WinGui.Sbo.TextBox();
                        valueFromCell.Tag = textBoxFrom;
                        textBoxFrom.Tag = valueFromCell;
                        textBoxFrom.Visible = true;
                        textBoxFrom.Enabled = true;
                        textBoxFrom.Leave += txt_Leave;
                        textBoxFrom.Enter += control_Enter;
                        textBoxFrom.Focus();
                        textBoxFrom.Size = m_dgBatchAttributes.GetCellDisplayRectangle(valueFromColumnIndex, rowIndex, cutOverflow: true).Size;
                        textBoxFrom.Location = m_dgBatchAttributes.GetCellDisplayRectangle(valueFromColumnIndex, rowIndex, cutOverflow: true).Location;
                        m_dgBatchAttributes.Controls.Add(textBoxFrom);
                        if (m_colBatchAttributeValueTo.Visible)
                        {
                            WinGui.Sbo.TextBox textBoxTo = new WinGui.Sbo.TextBox();
                            valueToCell.Tag = textBoxTo;
                            textBoxTo.Tag = valueToCell;
                            textBoxTo.Visible = true;
                            textBoxTo.Enabled = true;
                            textBoxTo.Leave += txt_Leave;
                            textBoxTo.Enter += control_Enter;
                            textBoxTo.Size = m_dgBatchAttributes.GetCellDisplayRectangle(valueToColumnIndex, rowIndex, cutOverflow: true).Size;
                            textBoxTo.Location = m_dgBatchAttributes.GetCellDisplayRectangle(valueToColumnIndex, rowIndex, cutOverflow: true).Location;
                            m_dgBatchAttributes.Controls.Add(textBoxTo);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Load handler; it runs after InitData has filled the combo column, and hides the wrapper
        /// form when that column has no items.
        /// </summary>
        private void BatchAttributeSelectionControl_Load(object sender, EventArgs e)
        {
            InitData();
            if (m_colBatchAttribute.Items.Count == 0)
            {
                base.ParentForm.Hide();
            }
        }

        /// <summary>
        /// Copies the box text into the linked cell as typed.
        /// </summary>
        private void txt_Leave(object sender, EventArgs e)
        {
            WinGui.Sbo.TextBox textBox = (WinGui.Sbo.TextBox)sender;
            if (textBox.Tag is DataGridViewCell)
            {
                ((DataGridViewCell)textBox.Tag).Value = textBox.Text;
            }
        }

        /// <summary>
        /// Moves the grid's current cell to the overlay's cell so selection follows the editor in
        /// use. The saved edit mode is put back right after the move.
        /// </summary>
        private void control_Enter(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            if (control.Tag is DataGridViewCell)
            {
                DataGridViewCell currentCell = (DataGridViewCell)control.Tag;
                // Windows' grid starts no edit here, since the overlay, not the grid, has the focus. Mono's starts one,
                // whose editing control takes the focus from the overlay and, when the edit ends, writes its own text
                // over the value the overlay wrote; there the current cell moves without an edit.
                DataGridViewEditMode editMode = m_dgBatchAttributes.EditMode;
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    m_dgBatchAttributes.EditMode = DataGridViewEditMode.EditProgrammatically;
                }
                m_dgBatchAttributes.CurrentCell = currentCell;
                m_dgBatchAttributes.EditMode = editMode;
            }
        }

        /// <summary>
        /// Writes an empty string for an empty editor; otherwise it writes the editor's value
        /// converted to text by the row's attribute convertor.
        /// </summary>
        private void ne_Leave(object sender, EventArgs e)
        {
            NumericEdit numericEdit = (NumericEdit)sender;
            if (numericEdit.Tag is DataGridViewCell)
            {
                DataGridViewCell cell = (DataGridViewCell)numericEdit.Tag;
                string attributeCode = Convert.ToString(m_dgBatchAttributes.Rows[cell.RowIndex].Cells[m_colBatchAttribute.Index].Value);
                TordeniaConvertorProvider tordeniaConvertorProvider = new TordeniaConvertorProvider();
                if (string.IsNullOrEmpty(numericEdit.Text))
                {
                    cell.Value = "";
                }
                else
                {
                    cell.Value = tordeniaConvertorProvider.GetConvertor(m_listOfBatchAttributeInfos[attributeCode].ConvertorCode).ConvertObjectToString(numericEdit.GetValue());
                }
            }
        }

        /// <summary>
        /// A checked picker writes only the date part through the convertor, so a day picked at
        /// 14:30 is stored as that day at midnight; an unchecked picker writes an empty string.
        /// </summary>
        private void dtp_Leave(object sender, EventArgs e)
        {
            WinGui.Sbo.DateTimePicker dateTimePicker = (WinGui.Sbo.DateTimePicker)sender;
            if (dateTimePicker.Tag is DataGridViewCell)
            {
                DataGridViewCell cell = (DataGridViewCell)dateTimePicker.Tag;
                if (dateTimePicker.Checked)
                {
                    string attributeCode = Convert.ToString(m_dgBatchAttributes.Rows[cell.RowIndex].Cells[m_colBatchAttribute.Index].Value);
                    TordeniaConvertorProvider tordeniaConvertorProvider = new TordeniaConvertorProvider();
                    cell.Value = tordeniaConvertorProvider.GetConvertor(m_listOfBatchAttributeInfos[attributeCode].ConvertorCode).ConvertObjectToString(dateTimePicker.Value.Date);
                }
                else
                {
                    cell.Value = "";
                }
            }
        }

        /// <summary>
        /// Combos have no Leave handler; the chosen item's text is written as soon as the user
        /// commits a selection.
        /// </summary>
        private void cmb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            WinGui.Sbo.ComboBox comboBox = (WinGui.Sbo.ComboBox)sender;
            if (comboBox.Tag is DataGridViewCell)
            {
                ((DataGridViewCell)comboBox.Tag).Value = (comboBox.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Overlays sit on the grid rather than in cells, so they must be resized and moved by
        /// hand. With fill sizing, a change to the value column's width shifts the other value
        /// column as well.
        /// </summary>
        private void m_dgBatchAttributes_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (e.Column.Index != m_colBatchAttributeValueFrom.Index)
            {
                return;
            }
            foreach (Control control in m_dgBatchAttributes.Controls)
            {
                if (control.Tag is DataGridViewCell)
                {
                    DataGridViewCell dataGridViewCell = (DataGridViewCell)control.Tag;
                    control.Size = m_dgBatchAttributes.GetCellDisplayRectangle(dataGridViewCell.ColumnIndex, dataGridViewCell.RowIndex, cutOverflow: true).Size;
                    control.Location = m_dgBatchAttributes.GetCellDisplayRectangle(dataGridViewCell.ColumnIndex, dataGridViewCell.RowIndex, cutOverflow: true).Location;
                }
            }
        }

        /// <summary>
        /// A click on a row header ends any edit and switches to row selection so whole rows can be
        /// selected; a click anywhere else returns to cell selection with editing on enter.
        /// </summary>
        private void m_dgBatchAttributes_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_dgBatchAttributes.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.RowHeader)
            {
                m_dgBatchAttributes.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                m_dgBatchAttributes.EndEdit();
                m_dgBatchAttributes.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            }
            else
            {
                m_dgBatchAttributes.EditMode = DataGridViewEditMode.EditOnEnter;
                m_dgBatchAttributes.SelectionMode = DataGridViewSelectionMode.CellSelect;
            }
        }

        /// <summary>
        /// Overlays whose cell has left the grid, with RowIndex below 0, are removed. The rest are
        /// moved, since rows below a deleted one shift up.
        /// </summary>
        private void m_dgBatchAttributes_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            Collection<Control> collection = new Collection<Control>();
            foreach (Control control in m_dgBatchAttributes.Controls)
            {
                if (control.Tag is DataGridViewCell)
                {
                    DataGridViewCell dataGridViewCell = (DataGridViewCell)control.Tag;
                    if (dataGridViewCell.RowIndex >= 0)
                    {
                        control.Size = m_dgBatchAttributes.GetCellDisplayRectangle(dataGridViewCell.ColumnIndex, dataGridViewCell.RowIndex, cutOverflow: true).Size;
                        control.Location = m_dgBatchAttributes.GetCellDisplayRectangle(dataGridViewCell.ColumnIndex, dataGridViewCell.RowIndex, cutOverflow: true).Location;
                    }
                    else
                    {
                        collection.Add(control);
                    }
                }
            }
            foreach (Control item in collection)
            {
                m_dgBatchAttributes.Controls.Remove(item);
            }
        }

        /// <summary>
        /// Commits each change at once so choosing an attribute in the combo raises
        /// CellValueChanged right away, instead of when the cell is left.
        /// </summary>
        private void m_dgBatchAttributes_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (m_dgBatchAttributes.IsCurrentCellDirty)
            {
                m_dgBatchAttributes.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The layout panel's first row sizes to the header panel and its
        /// second fills with the grid; the three hidden columns carry the stored key, the link flag
        /// and the entry option for each row.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            m_dgBatchAttributes = new WinGui.Sbo.DataGridView();
            m_colBatchAttribute = new DataGridViewComboBoxColumn();
            m_colBatchAttributeValueFrom = new DataGridViewTextBoxColumn();
            m_colBatchAttributeValueTo = new DataGridViewTextBoxColumn();
            m_colInternalKey = new DataGridViewTextBoxColumn();
            m_colIsLinkedToBatch = new DataGridViewTextBoxColumn();
            m_colValueEntryOption = new DataGridViewTextBoxColumn();
            m_btnOk = new WinGui.Sbo.Button();
            m_tlp = new TableLayoutPanel();
            m_pnl = new System.Windows.Forms.Panel();
            m_txtBBD = new WinGui.Sbo.TextBox();
            m_txtBatch2 = new WinGui.Sbo.TextBox();
            m_txtBatch = new WinGui.Sbo.TextBox();
            m_txtItem = new WinGui.Sbo.TextBox();
            m_lblBBD = new WinGui.Sbo.Label();
            m_lblBatch2 = new WinGui.Sbo.Label();
            m_lblBatch = new WinGui.Sbo.Label();
            m_lblItem = new WinGui.Sbo.Label();
            m_btnCancel = new WinGui.Sbo.Button();
            ((ISupportInitialize)m_dgBatchAttributes).BeginInit();
            m_tlp.SuspendLayout();
            m_pnl.SuspendLayout();
            SuspendLayout();
            m_dgBatchAttributes.AllowUserToResizeRows = false;
            m_dgBatchAttributes.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            m_dgBatchAttributes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_dgBatchAttributes.BackgroundColor = System.Drawing.Color.White;
            m_dgBatchAttributes.BorderStyle = BorderStyle.None;
            m_dgBatchAttributes.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            m_dgBatchAttributes.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            dataGridViewCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            m_dgBatchAttributes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            m_dgBatchAttributes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_dgBatchAttributes.Columns.AddRange(m_colBatchAttribute, m_colBatchAttributeValueFrom, m_colBatchAttributeValueTo, m_colInternalKey, m_colIsLinkedToBatch, m_colValueEntryOption);
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(252, 221, 130);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            m_dgBatchAttributes.DefaultCellStyle = dataGridViewCellStyle2;
            m_dgBatchAttributes.EditMode = DataGridViewEditMode.EditOnEnter;
            m_dgBatchAttributes.GridColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_dgBatchAttributes.LocalizationKey = "Logex.AddOn.BatchAttributeSelectionControl.GrdBatchAttributes";
            m_dgBatchAttributes.Location = new System.Drawing.Point(3, 83);
            m_dgBatchAttributes.Name = "m_dgBatchAttributes";
            m_dgBatchAttributes.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(202, 209, 214);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            m_dgBatchAttributes.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            m_dgBatchAttributes.RowHeadersWidth = 20;
            m_dgBatchAttributes.RowTemplate.Height = 20;
            m_dgBatchAttributes.SelectionMode = DataGridViewSelectionMode.CellSelect;
            m_dgBatchAttributes.Size = new System.Drawing.Size(721, 178);
            m_dgBatchAttributes.TabIndex = 17;
            m_dgBatchAttributes.CellValueChanged += m_dgBatchAttributes_CellValueChanged;
            m_dgBatchAttributes.MouseClick += m_dgBatchAttributes_MouseClick;
            m_dgBatchAttributes.CurrentCellDirtyStateChanged += m_dgBatchAttributes_CurrentCellDirtyStateChanged;
            m_dgBatchAttributes.RowsRemoved += m_dgBatchAttributes_RowsRemoved;
            m_dgBatchAttributes.ColumnWidthChanged += m_dgBatchAttributes_ColumnWidthChanged;
            m_colBatchAttribute.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            m_colBatchAttribute.FillWeight = 50f;
            m_colBatchAttribute.HeaderText = "Batch attribute";
            m_colBatchAttribute.Name = "m_colBatchAttribute";
            m_colBatchAttributeValueFrom.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            m_colBatchAttributeValueFrom.FillWeight = 50f;
            m_colBatchAttributeValueFrom.HeaderText = "Value";
            m_colBatchAttributeValueFrom.Name = "m_colBatchAttributeValueFrom";
            m_colBatchAttributeValueTo.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            m_colBatchAttributeValueTo.FillWeight = 50f;
            m_colBatchAttributeValueTo.HeaderText = "ValueTo";
            m_colBatchAttributeValueTo.Name = "m_colBatchAttributeValueTo";
            m_colInternalKey.HeaderText = "ID";
            m_colInternalKey.Name = "m_colInternalKey";
            m_colInternalKey.Visible = false;
            m_colIsLinkedToBatch.HeaderText = "Is linked to batch?";
            m_colIsLinkedToBatch.Name = "m_colIsLinkedToBatch";
            m_colIsLinkedToBatch.Visible = false;
            m_colValueEntryOption.HeaderText = "Option";
            m_colValueEntryOption.Name = "m_colValueEntryOption";
            m_colValueEntryOption.Visible = false;
            m_btnOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            m_btnOk.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            m_btnOk.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            m_btnOk.Image = null;
            m_btnOk.LocalizationKey = "Logex.AddOn.BatchAttributesSelection.BtnOk";
            m_btnOk.Location = new System.Drawing.Point(6, 276);
            m_btnOk.Margin = new Padding(0, 0, 0, 1);
            m_btnOk.Name = "m_btnOk";
            m_btnOk.Size = new System.Drawing.Size(94, 20);
            m_btnOk.TabIndex = 18;
            m_btnOk.Text = "OK";
            m_btnOk.UseMnemonic = false;
            m_btnOk.UseVisualStyleBackColor = true;
            m_btnOk.Click += m_btnOk_Click;
            m_tlp.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            m_tlp.ColumnCount = 1;
            m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            m_tlp.Controls.Add(m_dgBatchAttributes, 0, 1);
            m_tlp.Controls.Add(m_pnl, 0, 0);
            m_tlp.Location = new System.Drawing.Point(3, 3);
            m_tlp.Name = "m_tlp";
            m_tlp.RowCount = 2;
            m_tlp.RowStyles.Add(new RowStyle());
            m_tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            m_tlp.Size = new System.Drawing.Size(727, 264);
            m_tlp.TabIndex = 19;
            m_pnl.Controls.Add(m_txtBBD);
            m_pnl.Controls.Add(m_txtBatch2);
            m_pnl.Controls.Add(m_txtBatch);
            m_pnl.Controls.Add(m_txtItem);
            m_pnl.Controls.Add(m_lblBBD);
            m_pnl.Controls.Add(m_lblBatch2);
            m_pnl.Controls.Add(m_lblBatch);
            m_pnl.Controls.Add(m_lblItem);
            m_pnl.Dock = DockStyle.Fill;
            m_pnl.Location = new System.Drawing.Point(0, 0);
            m_pnl.Margin = new Padding(0);
            m_pnl.Name = "m_pnl";
            m_pnl.Size = new System.Drawing.Size(727, 80);
            m_pnl.TabIndex = 18;
            m_txtBBD.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_txtBBD.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            m_txtBBD.BorderStyle = BorderStyle.FixedSingle;
            m_txtBBD.Location = new System.Drawing.Point(121, 60);
            m_txtBBD.Margin = new Padding(0, 1, 1, 1);
            m_txtBBD.Multiline = true;
            m_txtBBD.Name = "m_txtBBD";
            m_txtBBD.ReadOnly = true;
            m_txtBBD.Size = new System.Drawing.Size(400, 18);
            m_txtBBD.TabIndex = 59;
            m_txtBatch2.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_txtBatch2.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            m_txtBatch2.BorderStyle = BorderStyle.FixedSingle;
            m_txtBatch2.Location = new System.Drawing.Point(121, 41);
            m_txtBatch2.Margin = new Padding(0, 1, 1, 1);
            m_txtBatch2.Multiline = true;
            m_txtBatch2.Name = "m_txtBatch2";
            m_txtBatch2.ReadOnly = true;
            m_txtBatch2.Size = new System.Drawing.Size(400, 18);
            m_txtBatch2.TabIndex = 58;
            m_txtBatch.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_txtBatch.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            m_txtBatch.BorderStyle = BorderStyle.FixedSingle;
            m_txtBatch.Location = new System.Drawing.Point(121, 22);
            m_txtBatch.Margin = new Padding(0, 5, 1, 1);
            m_txtBatch.Multiline = true;
            m_txtBatch.Name = "m_txtBatch";
            m_txtBatch.ReadOnly = true;
            m_txtBatch.Size = new System.Drawing.Size(400, 18);
            m_txtBatch.TabIndex = 57;
            m_txtItem.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_txtItem.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            m_txtItem.BorderStyle = BorderStyle.FixedSingle;
            m_txtItem.Location = new System.Drawing.Point(121, 3);
            m_txtItem.Margin = new Padding(0, 1, 1, 1);
            m_txtItem.Multiline = true;
            m_txtItem.Name = "m_txtItem";
            m_txtItem.ReadOnly = true;
            m_txtItem.Size = new System.Drawing.Size(400, 18);
            m_txtItem.TabIndex = 56;
            m_lblBBD.LocalizationKey = "Logex.AddOn.ChangeBatchAttributesForm.BestBeforeDate";
            m_lblBBD.Location = new System.Drawing.Point(1, 62);
            m_lblBBD.Margin = new Padding(0, 0, 0, 1);
            m_lblBBD.Name = "m_lblBBD";
            m_lblBBD.Padding = new Padding(0, 0, 0, 1);
            m_lblBBD.Size = new System.Drawing.Size(120, 16);
            m_lblBBD.TabIndex = 55;
            m_lblBBD.Text = "BBD:";
            ((global::System.Windows.Forms.Label)(object)m_lblBBD).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_lblBatch2.LocalizationKey = "Logex.AddOn.ChangeBatchAttributesForm.BatchNumber2";
            m_lblBatch2.Location = new System.Drawing.Point(1, 43);
            m_lblBatch2.Margin = new Padding(0, 0, 0, 1);
            m_lblBatch2.Name = "m_lblBatch2";
            m_lblBatch2.Padding = new Padding(0, 0, 0, 1);
            m_lblBatch2.Size = new System.Drawing.Size(120, 16);
            m_lblBatch2.TabIndex = 54;
            m_lblBatch2.Text = "Batch 2:";
            ((global::System.Windows.Forms.Label)(object)m_lblBatch2).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_lblBatch.LocalizationKey = "Logex.AddOn.ChangeBatchAttributesForm.BatchNumber";
            m_lblBatch.Location = new System.Drawing.Point(1, 24);
            m_lblBatch.Margin = new Padding(0, 0, 0, 1);
            m_lblBatch.Name = "m_lblBatch";
            m_lblBatch.Padding = new Padding(0, 0, 0, 1);
            m_lblBatch.Size = new System.Drawing.Size(120, 16);
            m_lblBatch.TabIndex = 53;
            m_lblBatch.Text = "Batch:";
            ((global::System.Windows.Forms.Label)(object)m_lblBatch).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_lblItem.LocalizationKey = "Logex.AddOn.ChangeBatchAttributesForm.Item";
            m_lblItem.Location = new System.Drawing.Point(1, 5);
            m_lblItem.Margin = new Padding(0, 0, 0, 1);
            m_lblItem.Name = "m_lblItem";
            m_lblItem.Padding = new Padding(0, 0, 0, 1);
            m_lblItem.Size = new System.Drawing.Size(120, 16);
            m_lblItem.TabIndex = 52;
            m_lblItem.Text = "Item:";
            ((global::System.Windows.Forms.Label)(object)m_lblItem).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            m_btnCancel.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            m_btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            m_btnCancel.Image = null;
            m_btnCancel.LocalizationKey = "Logex.AddOn.BatchAttributesSelection.BtnCancel";
            m_btnCancel.Location = new System.Drawing.Point(106, 276);
            m_btnCancel.Margin = new Padding(0, 0, 0, 1);
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.Size = new System.Drawing.Size(94, 20);
            m_btnCancel.TabIndex = 18;
            m_btnCancel.Text = "Cancel";
            m_btnCancel.UseMnemonic = false;
            m_btnCancel.UseVisualStyleBackColor = true;
            m_btnCancel.Click += m_btnCancel_Click;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(m_tlp);
            base.Controls.Add(m_btnCancel);
            base.Controls.Add(m_btnOk);
            base.Name = "BatchAttributeSelectionControl";
            base.Size = new System.Drawing.Size(733, 307);
            base.Load += BatchAttributeSelectionControl_Load;
            ((ISupportInitialize)m_dgBatchAttributes).EndInit();
            m_tlp.ResumeLayout(false);
            m_pnl.ResumeLayout(false);
            m_pnl.PerformLayout();
            ResumeLayout(false);
        }
    }
}
