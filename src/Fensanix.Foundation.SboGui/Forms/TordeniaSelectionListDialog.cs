using System;
using System.Drawing;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Foundation.SboGui.Forms
{
    /// <summary>
    /// Lists the rows of a query for the user to pick. Prepare must be called before the dialog is
    /// added with AddUserForm: the query runs then, into DataTable, and the matrix shows one column per
    /// query column, named as the query column. Choosing raises ItemsSelected with the selected rows,
    /// holding only the return columns, and closes the dialog.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_SEL1")]
    public class TordeniaSelectionListDialog : SboForm
    {
        private static class Definitions
        {
            public const string MATRIX_ID = "TORDENIA_M1";
            public const string DATA_TABLE_ID = "TORDENIA_DT1";
            public const string CHOOSE_BUTTON_ID = "TORDENIA_B1";
            /// <summary>
            /// Cancel uses the standard SAP B1 ID, so it closes the form without a click handler here.
            /// </summary>
            public const string CANCEL_BUTTON_ID = "2";
        }

        private string m_query;
        private SboMatrixSelectionMode m_selectionMode;
        private string[] m_returnColumns;

        private SboButton m_chooseButton;
        private SboButton m_cancelButton;

        public event EventHandler<ItemsSelectedEventArgs> ItemsSelected;

        public TordeniaSelectionListDialog(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// The query result; filled when the dialog is added.
        /// </summary>
        public SboDataTable DataTable { get; private set; }

        public SboMatrix Matrix { get; private set; }

        public void Prepare(string query, SboMatrixSelectionMode selectionMode, string[] returnColumns, string localizationKey)
        {
            m_query = query;
            m_selectionMode = selectionMode;
            m_returnColumns = returnColumns;
            LocalizationKey = localizationKey;
        }

        public override void Initialize()
        {
            base.Initialize();

            Title = GetLocalizedMessage(LocalizationKey);
            Size = new Size(500, 340);

            DataTable = DataTables.Add(Definitions.DATA_TABLE_ID);
            DataTable.ExecuteQuery(m_query);

            Matrix = Controls.Add<SboMatrix>(Definitions.MATRIX_ID);
            Matrix.Location = new Point(5, 5);
            Matrix.Size = new Size(480, 270);
            Matrix.SelectionMode = m_selectionMode;
            // One read-only column per query column, with the query column's name as its ID and
            // title, so callers find a column by the name of the query column.
            for (int i = 0; i < DataTable.Columns.Count; i++)
            {
                string columnName = DataTable.Columns[i].UniqueID;
                SboMatrixEditTextColumn column = Matrix.Columns.Add<SboMatrixEditTextColumn>(columnName);
                column.BindDataTable(Definitions.DATA_TABLE_ID, columnName);
                column.Title = columnName;
                column.Width = 100;
                column.Editable = false;
            }
            Matrix.LoadFromDataSource();

            m_chooseButton = Controls.Add<SboButton>(Definitions.CHOOSE_BUTTON_ID);
            m_chooseButton.Location = new Point(5, 285);
            m_chooseButton.Size = new Size(65, 19);
            m_chooseButton.Caption = GetLocalizedMessage("Fensanix.Foundation.SboGui.SelectionListDialog.Choose");
            m_chooseButton.ItemPressed += m_chooseButton_ItemPressed;

            m_cancelButton = Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_cancelButton.Location = new Point(75, 285);
            m_cancelButton.Size = new Size(65, 19);
            m_cancelButton.Caption = GetLocalizedMessage("Fensanix.Foundation.SboGui.SelectionListDialog.Cancel");
        }

        private void m_chooseButton_ItemPressed(object sender, SboButtonEventArgs e)
        {
            if (e.BeforeAction)
            {
                return;
            }

            System.Data.DataTable table = new System.Data.DataTable();
            foreach (string columnName in m_returnColumns)
            {
                table.Columns.Add(columnName, typeof(object));
            }

            // An empty query result still shows one blank matrix row, which is no choice.
            if (!DataTable.InternalSboDataTableObject.IsEmpty)
            {
                // Matrix rows count from 1, data table rows from 0.
                for (int row = Matrix.GetNextSelectedMatrixRow(); row > 0; row = Matrix.GetNextSelectedMatrixRow(row))
                {
                    System.Data.DataRow dataRow = table.NewRow();
                    foreach (string columnName in m_returnColumns)
                    {
                        dataRow[columnName] = DataTable.GetValue(columnName, row - 1);
                    }
                    table.Rows.Add(dataRow);
                }
            }

            ItemsSelected?.Invoke(this, new ItemsSelectedEventArgs(table));
            Close();
        }

        public class ItemsSelectedEventArgs : EventArgs
        {
            public ItemsSelectedEventArgs(System.Data.DataTable table)
            {
                Table = table;
            }

            /// <summary>
            /// The selected rows, with the return columns only.
            /// </summary>
            public System.Data.DataTable Table { get; }
        }
    }
}
