/*
 * Hosts a lookup dialog for business records. SetFormParameters docks the control into a wrapper
 * form, and InitData writes to ParentForm, so the control must already be on a form when InitData
 * is called. InitData stores the lookup settings in fields, runs the query that GetQuery picks by
 * object type, and binds the result to the grid. It returns OK straight away when exactly one row
 * comes back. Typing in the find box filters the cached result in memory, and Choose copies the
 * key, description and optional line number of the picked row into the fields behind the Selected*
 * properties. The outcome reaches the caller through the parent form's DialogResult.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.WinGui.Sbo;
using Foundation = Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.Gui.Controls.LookUp
{
    /// <summary>
    /// Look up search screen. It's a view through a screen based gui approach.
    /// </summary>
    public class LookUpSearchScreen : BaseUserControl, IFormControl
    {
        #region Private members

        /// <summary>Log instance</summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// When set, its localizer is used for the title and the grid; when null, the inherited
        /// ScreenLocalizer is used.
        /// </summary>
        private FormHelper m_formHelper;
        /// <summary>
        /// The selection fields are filled either by InitData when the query returns a single row
        /// or by Choose.
        /// </summary>
        private string m_selectedKey;
        private string m_selectedDescription;
        private int? m_selectedLineNum;
        /// <summary>
        /// Either a numeric object type code as text or a non-numeric name such as "TORDENIA_RTHE".
        /// It selects the query, the title resource key and the grid localization key.
        /// </summary>
        private string m_objType;
        /// <summary>
        /// These columns are searched by the find box filter; when null or empty, the filter falls
        /// back to the key and description columns.
        /// </summary>
        private Collection<ColumnDefinition> m_searchColumnDefinitions;
        private string m_keyColumnName;
        private string m_descriptionColumnName;
        private string m_lineNumColumnName;
        private string m_whereClause;
        private string m_searchKey;
        /// <summary>
        /// When true, an empty query result does not make InitData return Abort.
        /// </summary>
        private bool m_forceShowScreen;
        private bool m_isLookUpForLine;
        /// <summary>
        /// This is passed on only to the item query and has no effect for other object types.
        /// </summary>
        private bool m_forceLookUp;
        /// <summary>
        /// Holds the full, unfiltered query result, so every find filter starts again from all
        /// rows.
        /// </summary>
        private DataSet m_currentDataSet;

        private System.ComponentModel.IContainer components = null;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_dgvSearch;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblFind;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtFind;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnCancel;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnChoose;

        #endregion


        #region Public properties

        /// <summary>
        /// Key of selected.
        /// </summary>
        public string SelectedKey
        {
            get
            {
                return this.m_selectedKey;
            }
        }

        /// <summary>
        /// Description of selected.
        /// </summary>
        public string SelectedDescription
        {
            get
            {
                return this.m_selectedDescription;
            }
        }

        /// <summary>
        /// The SelectedLineNum property gets the selected record line number.
        /// </summary>
        public int? SelectedLineNum
        {
            get
            {
                return this.m_selectedLineNum;
            }
        }
        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LookUpSearchScreen"/> class.
        /// </summary>
        public LookUpSearchScreen()
            : base()
        {
            this.InitializeComponent();
        }
        #endregion


        #region Public methods

        /// <summary>
        /// Sets form parameters.
        /// </summary>
        /// <param name="formHelper">Form helper to localize controls with.</param>
        /// <param name="wrapperForm">Form to place the user control on.</param>
        public void SetFormParameters(FormHelper formHelper, System.Windows.Forms.Form wrapperForm)
        {
            this.m_formHelper = formHelper;

            // Only a form that is not the Sbo form subclass is made sizable by the user.
            if (!(wrapperForm is Foundation.WinGui.Sbo.Form))
            {
                wrapperForm.FormBorderStyle = FormBorderStyle.Sizable;
            }

            // This placeholder title is replaced by the localized title in InitData.
            wrapperForm.Text = "Search";
            wrapperForm.MinimumSize = new Size(538, 281);
            wrapperForm.Size = new Size(900, 400);

            wrapperForm.FormClosing += new FormClosingEventHandler(this.wrapperForm_FormClosing);

            this.Dock = DockStyle.Fill;
            // Setting Parent attaches the control to the wrapper, which is how ParentForm later
            // resolves to that form.
            this.Parent = wrapperForm;
            this.BringToFront();
        }

        private void wrapperForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close that the user starts is reported to the caller as Abort. Closes triggered by
            // the buttons set their own DialogResult instead.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.ParentForm.DialogResult = DialogResult.Abort;
            }
        }

        /// <summary>
        /// Initializes the data.
        /// </summary>
        /// <param name="whereClause">the where clause.</param>
        /// <param name="objType">Type of the obj.</param>
        /// <param name="searchColumnDefinitions">the searchColumnDefinitions.</param>
        /// <param name="keyColumnName">Name of the key column.</param>
        /// <param name="descriptionColumnName">Name of the description column.</param>
        /// <param name="searchKey">the search key.</param>
        /// <param name="forceShowScreen">if set to <c>true</c> forceShowScreen.</param>
        public DialogResult InitData(
            string whereClause,
            string objType,
            Collection<ColumnDefinition> searchColumnDefinitions,
            string keyColumnName,
            string descriptionColumnName,
            string searchKey,
            bool forceShowScreen)
        {
            // Uses the defaults of a header-level lookup: no line number column and forceLookUp
            // off.
            return this.InitData(whereClause, objType, searchColumnDefinitions, keyColumnName, descriptionColumnName, searchKey, forceShowScreen, false, null, false);
        }


        /// <summary>
        /// Initializes the data.
        /// </summary>
        /// <param name="whereClause">the where clause.</param>
        /// <param name="objType">Type of the obj.</param>
        /// <param name="searchColumnDefinitions">the searchColumnDefinitions.</param>
        /// <param name="keyColumnName">Name of the key column.</param>
        /// <param name="descriptionColumnName">Name of the description column.</param>
        /// <param name="searchKey">the search key.</param>
        /// <param name="forceShowScreen">if set to <c>true</c> forceShowScreen.</param>
        public DialogResult InitData(
            string whereClause,
            string objType,
            Collection<ColumnDefinition> searchColumnDefinitions,
            string keyColumnName,
            string descriptionColumnName,
            string searchKey,
            bool forceShowScreen,
            bool isLookUpForLine,
            string lineNumColumnName,
            bool forceLookUp)
        {
            // Every parameter is kept in a field because GetQuery, SetLocalizationKeyGrid, Choose
            // and the find filter read them later rather than taking arguments.
            this.m_objType = objType;
            this.m_searchColumnDefinitions = searchColumnDefinitions;
            this.m_keyColumnName = keyColumnName;
            this.m_descriptionColumnName = descriptionColumnName;
            this.m_whereClause = whereClause;
            this.m_searchKey = searchKey;
            this.m_forceShowScreen = forceShowScreen;
            this.m_isLookUpForLine = isLookUpForLine;
            this.m_lineNumColumnName = lineNumColumnName;
            this.m_forceLookUp = forceLookUp;

            if (this.m_formHelper != null)
            {
                // The resource key is built from the object type; for example, "TORDENIA_RTHE"
                // gives "Logex.AddOn.LookUpSearchScreen.Title.TORDENIA_RTHE".
                this.ParentForm.Text = this.m_formHelper.Localizer.ResourceStore
                    .GetValue<string>("Logex.AddOn.LookUpSearchScreen.Title." + m_objType);
            }
            else
            {
                this.ParentForm.Text = base.ScreenLocalizer.ResourceStore
                    .GetValue<string>("Logex.AddOn.LookUpSearchScreen.Title." + m_objType);
            }

            // None is returned when neither the empty-result Abort nor the single-row OK applies.
            // This covers several rows, and also no rows when forceShowScreen is true.
            DialogResult result = DialogResult.None;

            // The connection and the recordset are released at the end of these blocks, so the
            // grid binds to the DataSet copy made inside them.
            using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                string query = GetQuery(conn.DbCultureInfo, conn.DbTool);

                using (ISboRecordset recSet = SboRecordsetHelper.RunQuery(s_log, query, conn, null))
                {
                    // An empty result without forceShowScreen marks the result Abort, but the data
                    // set and grid are still filled so later handlers find a table.
                    if (recSet.EoF && !this.m_forceShowScreen)
                    {
                        result = DialogResult.Abort;
                    }

                    this.m_currentDataSet = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recSet);

                    this.m_dgvSearch.DataSource = this.m_currentDataSet.Tables[0];
                    // The last column takes up any remaining width of the grid.
                    this.m_dgvSearch.Columns[this.m_dgvSearch.ColumnCount - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
            }

            // With exactly one row the selection is made without user input. The key and
            // description columns must exist in the result, because they are read by name.
            if (this.m_currentDataSet.Tables[0].Rows.Count == 1)
            {
                this.m_selectedKey = Convert.ToString(this.m_currentDataSet.Tables[0].Rows[0][this.m_keyColumnName]);
                this.m_selectedDescription = Convert.ToString(this.m_currentDataSet.Tables[0].Rows[0][this.m_descriptionColumnName]);
                // The line number column is read only for line lookups; otherwise the line number
                // is cleared to null.
                this.m_selectedLineNum = this.m_isLookUpForLine ? Convert.ToInt32(this.m_currentDataSet.Tables[0].Rows[0][this.m_lineNumColumnName]) : null;
                result = DialogResult.OK;
            }

            return result;
        }



        #endregion


        #region Private methods

        private void LookUpSearchScreen_Load(object sender, EventArgs e)
        {
            // The grid's localization key must be set before LocalizeObject runs. That key depends
            // on m_objType and m_isLookUpForLine, which InitData sets.
            this.SetLocalizationKeyGrid();

            if (this.m_formHelper == null)
            {
                this.ScreenLocalizer.LocalizeObject(this.m_dgvSearch);
            }
            else
            {
                this.m_formHelper.Localizer.LocalizeObject(this.m_dgvSearch);
            }

            // Focus goes to the find box so the user can start typing a filter straight away.
            this.m_txtFind.Select();
            this.BringToFront();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // When the query returned nothing, Cancel reports Abort, the same result InitData
            // gives for an empty result. Otherwise it reports Cancel.
            if (this.m_currentDataSet.Tables[0].Rows.Count == 0)
            {
                this.ParentForm.DialogResult = DialogResult.Abort;
                return;
            }

            this.ParentForm.DialogResult = DialogResult.Cancel;
        }

        private void m_btnChoose_Click(object sender, EventArgs e)
        {
            this.Choose();
        }

        private void m_dgvSearch_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            this.Choose();
        }

        private void m_txtFind_TextChanged(object sender, EventArgs e)
        {
            // Clone copies only the schema. Matching rows are added through ItemArray because a
            // DataRow can belong to only one table.
            DataSet ds = this.m_currentDataSet.Clone();

            foreach (DataRow row in this.GetRowsFromSearch(this.m_currentDataSet))
            {
                ds.Tables[0].Rows.Add(row.ItemArray);
            }

            // Only the grid is rebound and m_currentDataSet stays unchanged, so clearing the find
            // text shows all rows again.
            this.m_dgvSearch.DataSource = ds.Tables[0];
        }

        private void SetLocalizationKeyGrid()
        {
            int resourceKey = -1;
            // int.TryParse sets the value to 0 on failure, so a non-numeric type such as
            // "TORDENIA_RTHE" falls to the default branch with its own text as the key.
            int.TryParse(this.m_objType, out resourceKey);

            switch (resourceKey)
            {
                case (int)SAPbobsCOM.BoObjectTypes.oOrders:
                case (int)SAPbobsCOM.BoObjectTypes.oPurchaseDeliveryNotes:
                case (int)SAPbobsCOM.BoObjectTypes.oPurchaseOrders:
                    {
                        // The three document types have separate grid layouts for header lookups
                        // and line lookups.
                        if (this.m_isLookUpForLine)
                        {
                            this.m_dgvSearch.LocalizationKey = "Logex.AddOn.LookUpSearchScreen.Grid.DocumentLine";
                        }
                        else
                        {
                            this.m_dgvSearch.LocalizationKey = "Logex.AddOn.LookUpSearchScreen.Grid.Document";
                        }

                        break;
                    }

                case (int)SAPbobsCOM.BoObjectTypes.oChartOfAccounts:
                    {
                        this.m_dgvSearch.LocalizationKey = "Logex.AddOn.LookUpSearchScreen.Grid.ChartOfAccount";
                        break;
                    }

                // Other types use their own text as the suffix; for example, "TORDENIA_RTHE" gives
                // "Logex.AddOn.LookUpSearchScreen.Grid.TORDENIA_RTHE".
                default:
                    {
                        this.m_dgvSearch.LocalizationKey = "Logex.AddOn.LookUpSearchScreen.Grid." + this.m_objType;
                        break;
                    }
            }
        }

        private void Choose()
        {
            // With no row selected nothing happens, and the dialog stays open.
            if (this.m_dgvSearch.SelectedRows.Count > 0)
            {
                DataGridViewRow selectedRow = this.m_dgvSearch.SelectedRows[0];
                // Cells are read by column name, so the query result must contain columns named by
                // m_keyColumnName and m_descriptionColumnName.
                this.m_selectedKey = Convert.ToString(selectedRow.Cells[this.m_keyColumnName].Value);
                this.m_selectedDescription = Convert.ToString(selectedRow.Cells[this.m_descriptionColumnName].Value);

                if (this.m_isLookUpForLine)
                {
                    this.m_selectedLineNum = Convert.ToInt32(selectedRow.Cells[this.m_lineNumColumnName].Value);
                }
                else
                {
                    this.m_selectedLineNum = null;
                }

                // Setting DialogResult on the hosting form closes a modal dialog with OK.
                this.ParentForm.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Line lookups are resolved first and support only the three document types, each paired
        /// with its header and line table. A non-numeric type reaches the line switch as 0 and
        /// throws. Apart from that, the only non-numeric type supported is "TORDENIA_RTHE".
        /// </summary>
        private string GetQuery(CultureInfo dbCulture, DbTool dbTool)
        {
            int resourceKey = -1;
            bool parsable = int.TryParse(this.m_objType, out resourceKey);

            // Line lookups are checked before the parsable test, so in that branch a non-numeric
            // type arrives as 0.
            if (this.m_isLookUpForLine)
            {
                switch (resourceKey)
                {
                    case (int)SAPbobsCOM.BoObjectTypes.oOrders:
                        return SboCommands.GetQueryGetLookupDocumentLines(this.m_searchKey, "ORDR", "RDR1", this.m_whereClause, dbCulture);

                    case (int)SAPbobsCOM.BoObjectTypes.oPurchaseDeliveryNotes:
                        return SboCommands.GetQueryGetLookupDocumentLines(this.m_searchKey, "OPDN", "PDN1", this.m_whereClause, dbCulture);

                    case (int)SAPbobsCOM.BoObjectTypes.oPurchaseOrders:
                        return SboCommands.GetQueryGetLookupDocumentLines(this.m_searchKey, "OPOR", "POR1", this.m_whereClause, dbCulture);
                    default:
                        throw new FensanixException(FensanixErrors.NotSupportedObjectTypeForLineLookUp(s_log, Convert.ToString(this.m_objType)));
                }
            }
            // Each supported numeric type maps to its query builder, and the document types also
            // pass their header table name.
            if (parsable)
            {
                switch (resourceKey)
                {
                    case (int)SAPbobsCOM.BoObjectTypes.oPurchaseOrders:
                        return SboCommands.GetQueryGetLookupDocuments(this.m_searchKey, "OPOR", this.m_whereClause, dbCulture);

                    case (int)SAPbobsCOM.BoObjectTypes.oOrders:
                        return SboCommands.GetQueryGetLookupDocuments(this.m_searchKey, "ORDR", this.m_whereClause, dbCulture);

                    case (int)SAPbobsCOM.BoObjectTypes.oPurchaseDeliveryNotes:
                        return SboCommands.GetQueryGetLookupDocuments(this.m_searchKey, "OPDN", this.m_whereClause, dbCulture);

                    case (int)SAPbobsCOM.BoObjectTypes.oItems:
                        return SboCommands.GetQueryGetLookupItems(this.m_searchKey, this.m_whereClause, this.m_forceLookUp, dbCulture, dbTool);

                    case (int)SAPbobsCOM.BoObjectTypes.oBusinessPartners:
                        return SboCommands.GetQueryGetLookupBusinessPartner(this.m_searchKey, this.m_whereClause, dbCulture);

                    case (int)SAPbobsCOM.BoObjectTypes.oChartOfAccounts:
                        return SboCommands.GetQueryGetLookupChartOfAccount(this.m_searchKey, this.m_whereClause, dbCulture, dbTool);

                    default:
                        throw new FensanixException(FensanixErrors.NotSupportedObjectTypeForLookUp(s_log, Convert.ToString(this.m_objType)));
                }
            }
            else
            {
                // Any other non-numeric type falls through to the throw at the end.
                if (this.m_objType == "TORDENIA_RTHE")
                {
                    return SboCommands.GetQueryGetLookupRoute(this.m_searchKey, this.m_whereClause, dbCulture);
                }
            }

            throw new FensanixException(FensanixErrors.NotSupportedObjectTypeForLookUp(s_log, Convert.ToString(this.m_objType)));
        }

        private DataRow[] GetRowsFromSearch(DataSet ds)
        {
            // The find text is escaped before it goes into the DataTable filter expression, so
            // user input cannot break the pattern or the quotes.
            string findText = EscapeFilterValue(this.m_txtFind.Text);

            // Builds one LIKE condition per search column, joined with OR. For example, columns
            // ItemCode and ItemName with text "ab" give " Convert(ItemCode, 'System.String') like
            // '*ab*'  OR  Convert(ItemName, 'System.String') like '*ab*' ".
            if (this.m_searchColumnDefinitions != null && this.m_searchColumnDefinitions.Count > 0)
            {
                StringBuilder selectFilterSb = new StringBuilder();
                string orConditionText = "";

                foreach (ColumnDefinition columnDefinition in this.m_searchColumnDefinitions)
                {
                    selectFilterSb.Append(orConditionText);
                    // Converting each column to string lets LIKE also match on non-text columns.
                    selectFilterSb.AppendFormat(" Convert({0}, 'System.String') like '*{1}*' ", columnDefinition.Name, findText);
                    orConditionText = " OR ";
                }

                return ds.Tables[0].Select(selectFilterSb.ToString());
            }

            // Without search columns, the filter matches the text anywhere in the key or
            // description column.
            return ds.Tables[0].Select("Convert(" + this.m_keyColumnName + ", 'System.String') like '*" + findText + "*' OR Convert(" + this.m_descriptionColumnName + ", 'System.String') like '*" + findText + "*' ");
        }

        private static string EscapeFilterValue(string value)
        {
            StringBuilder escapedSb = new StringBuilder();

            // A null value is treated as empty text, giving the pattern '**', which matches every
            // row.
            foreach (char c in value ?? string.Empty)
            {
                switch (c)
                {
                    // In a DataColumn expression, wildcard characters and brackets are made
                    // literal by wrapping them in brackets; for example, "50%" becomes "50[%]".
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        escapedSb.Append('[').Append(c).Append(']');
                        break;
                    // Doubling the quote keeps the string literal closed; for example, "O'Neil"
                    // becomes "O''Neil".
                    case '\'':
                        escapedSb.Append("''");
                        break;
                    default:
                        escapedSb.Append(c);
                        break;
                }
            }

            return escapedSb.ToString();
        }

        #endregion


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class handles the rest.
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
            this.m_dgvSearch = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.m_lblFind = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtFind = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_btnCancel = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnChoose = new Fensanix.Foundation.WinGui.Sbo.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_dgvSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // m_dgvSearch
            // 
            this.m_dgvSearch.AllowUserToAddRows = false;
            this.m_dgvSearch.AllowUserToDeleteRows = false;
            this.m_dgvSearch.AllowUserToResizeRows = false;
            this.m_dgvSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgvSearch.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.m_dgvSearch.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dgvSearch.LocalizationKey = null;
            this.m_dgvSearch.Location = new System.Drawing.Point(3, 30);
            this.m_dgvSearch.MultiSelect = false;
            this.m_dgvSearch.Name = "m_dgvSearch";
            this.m_dgvSearch.ReadOnly = true;
            this.m_dgvSearch.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dgvSearch.Size = new System.Drawing.Size(532, 218);
            this.m_dgvSearch.TabIndex = 1;
            this.m_dgvSearch.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.m_dgvSearch_CellMouseDoubleClick);
            // 
            // m_lblFind
            // 
            this.m_lblFind.LocalizationKey = "Logex.AddOn.LookUpSearchScreen.LblFind";
            this.m_lblFind.Location = new System.Drawing.Point(5, 6);
            this.m_lblFind.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFind.Name = "m_lblFind";
            this.m_lblFind.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFind.Size = new System.Drawing.Size(100, 20);
            this.m_lblFind.TabIndex = 7;
            this.m_lblFind.Text = "_Find";
            this.m_lblFind.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtFind
            // 
            this.m_txtFind.BackColor = System.Drawing.Color.White;
            this.m_txtFind.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFind.Location = new System.Drawing.Point(105, 6);
            this.m_txtFind.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtFind.Name = "m_txtFind";
            this.m_txtFind.Size = new System.Drawing.Size(320, 20);
            this.m_txtFind.TabIndex = 8;
            this.m_txtFind.TextChanged += new System.EventHandler(this.m_txtFind_TextChanged);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnCancel.Image = null;
            this.m_btnCancel.LocalizationKey = "Logex.AddOn.LookUpSearchScreen.BtnCancel";
            this.m_btnCancel.Location = new System.Drawing.Point(81, 251);
            this.m_btnCancel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 12;
            this.m_btnCancel.Text = "_Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnChoose
            // 
            this.m_btnChoose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnChoose.Image = null;
            this.m_btnChoose.LocalizationKey = "Logex.AddOn.LookUpSearchScreen.BtnChoose";
            this.m_btnChoose.Location = new System.Drawing.Point(6, 251);
            this.m_btnChoose.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnChoose.Name = "m_btnChoose";
            this.m_btnChoose.Size = new System.Drawing.Size(75, 23);
            this.m_btnChoose.TabIndex = 11;
            this.m_btnChoose.Text = "_Choose";
            this.m_btnChoose.UseVisualStyleBackColor = true;
            this.m_btnChoose.Click += new System.EventHandler(this.m_btnChoose_Click);
            // 
            // LookUpSearchScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnChoose);
            this.Controls.Add(this.m_txtFind);
            this.Controls.Add(this.m_lblFind);
            this.Controls.Add(this.m_dgvSearch);
            this.Name = "LookUpSearchScreen";
            this.Size = new System.Drawing.Size(538, 281);
            this.Load += new System.EventHandler(this.LookUpSearchScreen_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_dgvSearch)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
