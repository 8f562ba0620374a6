/*
 * Shows the rows of the query passed to the constructor in a grid and lets the user pick one, by
 * clicking a row, by typing the start of a primary key into the search box, or by double-clicking.
 * Initialize must run first, because it creates the controls, subscribes their events and loads
 * the grid, and it also keeps a string copy of the rows in m_dataTable, which the search handler
 * filters. SaveResult reads the primary key column of the first selected grid row into m_result.
 * When the form closes, a non-null result is passed to the callback supplied by the caller.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0071", "TORDENIA_0063", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaChooseFromListForm.srf")]
    public class TordeniaChooseFromListForm : SboForm
    {
        #region Static fields

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Static fields

        #region Instance fields

        private readonly string m_localizationKey;
        private readonly string m_query;
        private readonly string m_primaryKeyColumnName;
        /// <summary>
        /// Callback run once from OnFormClosed with the chosen key, and not run at all when nothing
        /// was chosen.
        /// </summary>
        private readonly Action<object> m_loadObjectByPrimaryKey;
        private readonly TordeniaDictionary<string, string> m_columnLocalizations;

        private FormEditText m_searchEditText;
        private FormGrid m_grid;
        private FormButton m_okButton;
        /// <summary>
        /// Stays null until SaveResult finds a selected row, and that null check in OnFormClosed
        /// decides whether the callback runs.
        /// </summary>
        private object m_result;
        /// <summary>
        /// Refreshed by each FillGrid call; row indices in this copy are used directly as grid row
        /// indices, so it must keep the grid's row order.
        /// </summary>
        private DataTable m_dataTable;

        #endregion Instance fields

        #region Constructors and Destructors

        public TordeniaChooseFromListForm(SboAddOn parent,
                                     SboForm parentForm,
                                     string localizationKey,
                                     string query, 
                                     string primaryKeyColumnName,
                                     Action<object> loadObjectByPrimaryKey,
                                     TordeniaDictionary<string, string> columnLocalizations)
            : base(parent, parentForm)
        {
            m_localizationKey = localizationKey;
            m_query = query;
            m_primaryKeyColumnName = primaryKeyColumnName;
            m_loadObjectByPrimaryKey = loadObjectByPrimaryKey;
            m_columnLocalizations = columnLocalizations;
        }
        #endregion Constructors and Destructors

        #region Methods

        public override void Initialize()
        {
            base.Initialize();

            DisableMenu("1282");// Add
            DisableMenu("1281");// Find
            DisableMenu("1304");// Refresh

            LocalizationKey = m_localizationKey;
            // InitializeItems must come before LoadFormData, because FillGrid uses m_grid, which
            // is null until AddGrid has run.
            InitializeItems();
            LoadFormData(m_query);
        }

        private void LoadFormData(string query)
        {
            // FillGrid opens its own Freezer as well, so the two scopes nest.
            using (new Freezer(this))
            {
                FillGrid(query);
            }
        }

        private void FillGrid(string query)
        {
            using (new Freezer(this))
            {
                m_grid.SboDataTable.ExecuteQuery(query);
                // The copy is taken after the query so it holds the rows the grid now shows;
                // string columns let the search filter apply LIKE to the key column.
                m_dataTable = m_grid.SboDataTable.GetAsDotNetDataTableWithStrings();
                m_grid.SboGrid.LocalizeColumns(m_columnLocalizations, Parent.ScreenLocalizer);
            }
        }

        /// <summary>
        /// Initializes form items.
        /// </summary>
        private void InitializeItems()
        {
            m_searchEditText = AddEditText("SEARCH", "Logex.AddOn.Forms.ChooseFromList.Search");
            m_searchEditText.SboEditText.AffectsFormMode = false;
            m_grid = AddGrid("GRD_CFL", "DT_CFL");
            m_okButton = AddOkButton();
            m_okButton.SboButton.Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.Forms.ChooseFromList.Choose");

            InitializeItems_Events();
        }

        /// <summary>
        /// Each call subscribes the four handlers again, so it must run only once per form
        /// instance.
        /// </summary>
        private void InitializeItems_Events()
        {
            m_okButton.SboButton.ItemPressed += m_okButton_ItemPressed;
            m_grid.SboGrid.Click += m_grid_Click;
            m_grid.SboGrid.DoubleClick += m_grid_DoubleClick;
            m_searchEditText.SboEditText.KeyDown += m_searchEditText_KeyDown;
        }

        /// <summary>
        /// Grid Click event handler.
        /// </summary>
        /// <param name="sender">Reference to the object that raised the event.</param>
        /// <param name="e">The event data.</param>
        private void m_grid_Click(object sender, SboGridEventArgs e)
        {
            // A negative row, such as a column header, is ignored; replacing the selection with
            // the single clicked row makes it the row that SaveResult later reads.
            if (e.BeforeAction && e.Row >= 0)
            {
                var selectedRows = m_grid.SboGrid.InternalSboGridObject.Rows.SelectedRows;
                selectedRows.Clear();
                selectedRows.Add(e.Row);
            }
        }

        // change selection based on text entered into the search field
        // select the first grid row that has the same primary key as the entered text
        private void m_searchEditText_KeyDown(object sender, KeyDownEventArgs e)
        {
            // Runs on the after-action event and reads the edit text's value at that point.
            if (!e.BeforeAction)
            {
                string searchedNumber = m_searchEditText.SboEditText.Value;
                var selectedRows = m_grid.SboGrid.InternalSboGridObject.Rows.SelectedRows;

                // An empty search clears the selection, so a following OK press finds no row and
                // is cancelled.
                if (string.IsNullOrEmpty(searchedNumber))
                {
                    selectedRows.Clear();
                    return;
                }

                // Prefix match on the key column, taking the first match in table order; for
                // example, typing "12" against keys "312", "120" and "12A" matches "120" and "12A"
                // and selects "120".
                var rows = m_dataTable.Select(m_primaryKeyColumnName + " LIKE '" + EscapeLikeValue(searchedNumber) + "%'");
                if (rows.Length > 0)
                {
                    int _rowIndex = m_dataTable.Rows.IndexOf(rows[0]);
                    // Earlier selections are cleared so the matching row is the only one selected;
                    // SaveResult always takes the first selected row.
                    selectedRows.Clear();
                    selectedRows.Add(_rowIndex);
                }
                else
                {
                    selectedRows.Clear();
                }
            }
        }

        /// <summary>
        /// Escapes a value for use inside a LIKE pattern of a data table filter expression.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeLikeValue(string value)
        {
            // Quotes are doubled so they cannot end the filter literal, and brackets and wildcards
            // are wrapped in brackets so they match literally; for example, "5%[a]" becomes
            // "5[%][[]a[]]". A null value throws at value.Length, which the caller's IsNullOrEmpty
            // check avoids.
            var builder = new StringBuilder(value.Length);
            foreach (char character in value)
            {
                if (character == '\'')
                {
                    builder.Append("''");
                }
                else if (character == '[' || character == ']' || character == '*' || character == '%')
                {
                    builder.Append('[').Append(character).Append(']');
                }
                else
                {
                    builder.Append(character);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Grid double click event handler.
        /// </summary>
        /// <param name="sender">Reference to the object that raised the event.</param>
        /// <param name="e">The event data.</param>
        private void m_grid_DoubleClick(object sender, SboGridEventArgs e)
        {
            // Without a selected row the double click is cancelled and the form stays open; with
            // one, Close leads to OnFormClosed running the callback.
            if (e.BeforeAction)
            {
                if (!SaveResult())
                {
                    e.Cancel = true;
                    return;
                }

                Close();
            }
        }

        /// <summary>
        /// This method is called in order to save result to be passed to the caller form.
        /// </summary>
        /// <param name="sender">Reference to the object that raised the event.</param>
        /// <param name="e">The event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void m_okButton_ItemPressed(object sender, SboButtonEventArgs e)
        {
            // A press is cancelled only when no row is selected; unlike the double-click path, no
            // Close call is made here.
            if (e.BeforeAction && !SaveResult())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Save the result.
        /// </summary>
        private bool SaveResult()
        {
            var selectedRows = m_grid.SboGrid.InternalSboGridObject.Rows.SelectedRows;
            if (selectedRows.Count > 0)
            {
                // The first selected row in row order is the grid row index, and the key is read
                // from the grid's own data table rather than from m_dataTable.
                var row = selectedRows.Item(0, SAPbouiCOM.BoOrderType.ot_RowOrder);
                m_result = m_grid.SboDataTable.GetValue(m_primaryKeyColumnName, row);

                return true;
            }

            return false;
        }

        protected override void OnFormClosed(SboForm sboForm, System.ComponentModel.CancelEventArgs e)
        {
            // Closing without a saved choice leaves m_result null, so the callback is skipped.
            base.OnFormClosed(sboForm, e);

            if (m_result != null)
            {
                m_loadObjectByPrimaryKey(m_result);
            }
        }
        #endregion Methods
    }
}
