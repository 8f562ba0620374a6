/*
 * Shows a read-only list of production steps for one step list in an SAP Business One form built
 * in code. The caller must set StepList to the list's key before Initialize runs, because
 * Initialize lays out the header fields, buttons, a data table and a matrix bound to it, and then
 * calls LoadFormData, which reads that key. LoadFormData takes the product number and description
 * from the list's business object, runs the steps query into the data table and loads it into the
 * matrix. Clicking a matrix cell shows the matching data table value in the status bar.
 */
namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    using System;
    using System.Drawing;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.SboGui;
    using Fensanix.Foundation.SboGui.Attributes;
    using Fensanix.Foundation.SboGui.Controls;
    using Fensanix.Foundation.SboGui.Controls.Matrix;
    using Fensanix.Foundation.SboGui.Data;
    using Fensanix.Sbo.Logex.Data;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.Providers;
    using System.Reflection;
    using SboCommands = Fensanix.Sbo.Logex.AddOn.SboCommands;

    /// <summary>
    /// The form is built in Initialize rather than loaded from a resource, and is registered under
    /// the form type and UID "TORDENIA_0007".
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0007", "TORDENIA_0007")]
    public class TordeniaProductionStepListForm : SboForm
    {
        #region definitions
        /// <summary>
        /// Class for holding UI definitions for this form.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// SAP Business One gives item IDs "1" and "2" the built-in OK and Cancel behaviour of
            /// a form.
            /// </summary>
            public const string OK_BUTTON_ID = "1";
            public const string CANCEL_BUTTON_ID = "2";
            /// <summary>
            /// The steps query fills this table, and the matrix columns are bound to the column
            /// names below.
            /// </summary>
            public const string STEPS_DATA_TABLE_ID = "TORDENIA_0002";
            public const string STEPS_DATA_TABLE_LINE_NUM_COLUMN_ID = "Sequence";
            public const string STEPS_DATA_TABLE_ITEM_CODE_COLUMN_ID = "ChildItemCode";
            public const string STEPS_DATA_TABLE_ITEM_NAME_COLUMN_ID = "ItemName";
            public const string STEPS_DATA_TABLE_DISASSEMBLY_COLUMN_ID = "IsDisassembly";
            /// <summary>
            /// The internal key column is added to the table but no matrix column is bound to it,
            /// so it is never shown.
            /// </summary>
            public const string STEPS_DATA_TABLE_INTERNAL_KEY_COLUMN_ID = "InternalKey";
            public const string STEPS_MATRIX_ID = "TORDENIA_0013";
            public const string STEPS_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_0014";
            public const string STEPS_MATRIX_ITEM_CODE_COLUMN_ID = "TORDENIA_0015";
            public const string STEPS_MATRIX_ITEM_NAME_COLUMN_ID = "TORDENIA_0016";
            public const string STEPS_MATRIX_DISASSEMBLY_COLUMN_ID = "TORDENIA_0017";
            public const string ITEM_CODE_STATIC_TEXT_ID = "TORDENIA_0026";
            public const string ITEM_CODE_EDIT_TEXT_ID = "TORDENIA_0027";
            public const string ITEM_DESCRIPTION_STATIC_TEXT_ID = "TORDENIA_0028";
            public const string ITEM_DESCRIPTION_EDIT_TEXT_ID = "TORDENIA_0029";
        }
        #endregion

        #region loggins

        /// <summary>
        /// The logger is named after the declaring type, which is found by reflection.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

       
        #endregion

		private SboButton m_okButton;
        private SboButton m_cancelButton;

        private SboDataTable m_stepsDataTable;
        private SboDataTableColumn m_stepsDataTableLineNumberColumn;
        private SboDataTableColumn m_stepsDataTableItemCodeColumn;
        private SboDataTableColumn m_stepsDataTableItemNameColumn;
        private SboDataTableColumn m_stepsDataTableDisassemblyColumn;
     

        private SboMatrix m_stepsMatrix;
        private SboMatrixEditTextColumn m_stepsMatrixLineNumberColumn;
        private SboMatrixLinkedButtonColumn m_stepsMatrixItemCodeColumn;
        private SboMatrixEditTextColumn m_stepsMatrixItemNameColumn;
        private SboMatrixCheckBoxColumn m_stepsMatrixDisassemblyColumn;

        private SboStaticText m_itemCodeStaticText;
        private SboEditText m_itemCodeEditText;
        private SboStaticText m_itemDescriptionStaticText;
        private SboEditText m_itemDescriptionEditText;

        /// <summary>
        /// This is the step list key used by both the business object lookup and the steps query in
        /// LoadFormData; it is null until StepList is set.
        /// </summary>
        private string m_stepList;

        public string StepList
        {
            get { return m_stepList; }
            set { m_stepList = value; }
        }



        /// <summary>
        /// The constructor only passes its arguments to the base; every control is created later,
        /// in Initialize.
        /// </summary>
        public TordeniaProductionStepListForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        public override void Initialize()
        {
            InternalSboFormObject.Settings.Enabled = true;
            base.Initialize();
            this.Title = "Production step list";

            // The matrix spans y 55 to 310 inside this 386-high form, which leaves room for the
            // buttons at y 330.
            Size = new Size(563, 386);
            Location = new Point(400, 100);

            m_itemCodeStaticText = Controls.Add<SboStaticText>(Definitions.ITEM_CODE_STATIC_TEXT_ID);
            m_itemCodeStaticText.Location = new Point(10, 10);
            m_itemCodeStaticText.Size = new Size(65, 14);
            // The label and its edit text link to each other, so that each one points at its
            // partner.
            m_itemCodeStaticText.LinkTo = Definitions.ITEM_CODE_EDIT_TEXT_ID;
            m_itemCodeStaticText.Caption = "Product No.";

            m_itemCodeEditText = Controls.Add<SboEditText>(Definitions.ITEM_CODE_EDIT_TEXT_ID);
            m_itemCodeEditText.Location = new Point(100, 10);
            m_itemCodeEditText.Size = new Size(65, 14);
            m_itemCodeEditText.LinkTo = Definitions.ITEM_CODE_STATIC_TEXT_ID;
            // These fields are display-only, so AffectsFormMode is false: filling them in
            // LoadFormData does not switch the form into update mode.
            m_itemCodeEditText.AffectsFormMode = false;
            m_itemCodeEditText.Enabled = false;

            m_itemDescriptionStaticText = Controls.Add<SboStaticText>(Definitions.ITEM_DESCRIPTION_STATIC_TEXT_ID);
            m_itemDescriptionStaticText.Location = new Point(10, 25);
            m_itemDescriptionStaticText.Size = new Size(65, 14);
            m_itemDescriptionStaticText.LinkTo = Definitions.ITEM_DESCRIPTION_EDIT_TEXT_ID;
            m_itemDescriptionStaticText.Caption = "Product Description";

            m_itemDescriptionEditText = Controls.Add<SboEditText>(Definitions.ITEM_DESCRIPTION_EDIT_TEXT_ID);
            m_itemDescriptionEditText.Location = new Point(100, 25);
            m_itemDescriptionEditText.Size = new Size(200, 14);
            m_itemDescriptionEditText.LinkTo = Definitions.ITEM_DESCRIPTION_STATIC_TEXT_ID;
            m_itemDescriptionEditText.AffectsFormMode = false;
            m_itemDescriptionEditText.Enabled = false;


            #region Buttons

            m_okButton = Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
            m_okButton.Location = new Point(10, 330);
            m_okButton.Size = new Size(65, 19);
			m_okButton.Caption = "OK";
			// The handler is subscribed here, but the closing behaviour comes from the button's
			// "1" ID.
			m_okButton.Click += m_okButton_Click;

            m_cancelButton = Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_cancelButton.Location = new Point(80, 330);
            m_cancelButton.Size = new Size(65, 19);
            m_cancelButton.Caption = "Cancel";
			m_cancelButton.Click += m_cancelButton_Click;
			#endregion Buttons

			#region StepsMatrix
			m_stepsDataTable = DataTables.Add(Definitions.STEPS_DATA_TABLE_ID);
			// The internal key column is added first, and its return value is not kept because
			// nothing reads it.
			m_stepsDataTable.Columns.Add(Definitions.STEPS_DATA_TABLE_INTERNAL_KEY_COLUMN_ID, SboDataTableColumnType.AlphaNumeric);

			m_stepsDataTableLineNumberColumn = m_stepsDataTable.Columns.Add(Definitions.STEPS_DATA_TABLE_LINE_NUM_COLUMN_ID, SboDataTableColumnType.AlphaNumeric);
			m_stepsDataTableItemCodeColumn = m_stepsDataTable.Columns.Add(Definitions.STEPS_DATA_TABLE_ITEM_CODE_COLUMN_ID, SboDataTableColumnType.AlphaNumeric);
			m_stepsDataTableDisassemblyColumn = m_stepsDataTable.Columns.Add(Definitions.STEPS_DATA_TABLE_DISASSEMBLY_COLUMN_ID, SboDataTableColumnType.AlphaNumeric);
			m_stepsDataTableItemNameColumn = m_stepsDataTable.Columns.Add(Definitions.STEPS_DATA_TABLE_ITEM_NAME_COLUMN_ID, SboDataTableColumnType.AlphaNumeric);


			m_stepsMatrix = Controls.Add<SboMatrix>(Definitions.STEPS_MATRIX_ID);
            m_stepsMatrix.Location = new Point(10, 55);
            m_stepsMatrix.Size = new Size(515, 255);
            // With single selection, a click selects one whole row at a time.
            m_stepsMatrix.SelectionMode = SboMatrixSelectionMode.Single;
            m_stepsMatrix.Click += new EventHandler<SboMatrixEventArgs>(this.m_stepsMatrix_Click);
                  
            // Each matrix column is read-only and bound to one data table column, so the matrix
            // only shows what LoadFormData loads.
            m_stepsMatrixLineNumberColumn = m_stepsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.STEPS_MATRIX_LINE_NUM_COLUMN_ID);
            m_stepsMatrixLineNumberColumn.Title = "#";
            m_stepsMatrixLineNumberColumn.Width = 30;
            m_stepsMatrixLineNumberColumn.Editable = false;
            m_stepsMatrixLineNumberColumn.BindDataTable(m_stepsDataTableLineNumberColumn);

            m_stepsMatrixItemCodeColumn = m_stepsMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(Definitions.STEPS_MATRIX_ITEM_CODE_COLUMN_ID);
            m_stepsMatrixItemCodeColumn.Title = "Item Code";
            m_stepsMatrixItemCodeColumn.Width = 80;
            m_stepsMatrixItemCodeColumn.Editable = false;
            // Linking the column to Items gives each item code a link arrow to that item's master
            // record.
            m_stepsMatrixItemCodeColumn.LinkedBusinessObject = SboBusinessObjectType.Items;
            m_stepsMatrixItemCodeColumn.BindDataTable(m_stepsDataTableItemCodeColumn);

            m_stepsMatrixItemNameColumn = m_stepsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.STEPS_MATRIX_ITEM_NAME_COLUMN_ID);
            m_stepsMatrixItemNameColumn.Title = "Item Name";
            m_stepsMatrixItemNameColumn.Width = 300;
            m_stepsMatrixItemNameColumn.Editable = false;
            m_stepsMatrixItemNameColumn.BindDataTable(m_stepsDataTableItemNameColumn);

            m_stepsMatrixDisassemblyColumn = m_stepsMatrix.Columns.Add<SboMatrixCheckBoxColumn>(Definitions.STEPS_MATRIX_DISASSEMBLY_COLUMN_ID);
            m_stepsMatrixDisassemblyColumn.Title = "Disassembly";
            m_stepsMatrixDisassemblyColumn.Width = 80;
            m_stepsMatrixDisassemblyColumn.Editable = false;
            m_stepsMatrixDisassemblyColumn.BindDataTable(m_stepsDataTableDisassemblyColumn);
			#endregion StepsMatrix
			// load data from BusinessObject

			LoadFormData();
        }

		#region stepsMatrix
		/// <summary>
		/// Shows the clicked cell's value in the status bar, read from the data table row behind
		/// the matrix row the event reports (matrix rows count from 1, data table rows from 0).
		/// </summary>
		private void m_stepsMatrix_Click(object sender, SboMatrixEventArgs e)
		{
			// The value is read from the data table and not from the matrix cell, in the data
			// table column the clicked matrix column is bound to (their IDs differ).
			string column = e.ColumnID == Definitions.STEPS_MATRIX_LINE_NUM_COLUMN_ID ? Definitions.STEPS_DATA_TABLE_LINE_NUM_COLUMN_ID
				: e.ColumnID == Definitions.STEPS_MATRIX_ITEM_CODE_COLUMN_ID ? Definitions.STEPS_DATA_TABLE_ITEM_CODE_COLUMN_ID
				: e.ColumnID == Definitions.STEPS_MATRIX_DISASSEMBLY_COLUMN_ID ? Definitions.STEPS_DATA_TABLE_DISASSEMBLY_COLUMN_ID
				: Definitions.STEPS_DATA_TABLE_ITEM_NAME_COLUMN_ID;
			// The data table row index is one less than the matrix row, so matrix row 1 reads data
			// table row 0.
			string message = Convert.ToString(m_stepsDataTable.Rows[e.Row - 1][column]);

			Parent.SetStatusBarMessage(message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.None);
		}
		#endregion stepsMatrix

		private void LoadFormData()
		{
            try
            {
                // The business object is fetched by step list key and disposed at the end of the
                // using block, after the query and the matrix load.
                using (var step = new TordeniaProductionOrderStepListProvider(Parent.SboConnection).GetBO(m_stepList))
                {

                    m_itemCodeEditText.Value = step.ParentItemCode;
                    m_itemDescriptionEditText.Value = step.Description;

                // The query is built with the connection's culture and database tool, so its
                // literals fit the database in use.
                var query = SboCommands.GetQueryGetAllProductionSteps(m_stepList, Parent.SboConnection.DbCultureInfo, Parent.SboConnection.DbTool);

                    m_stepsDataTable.ExecuteQuery(query);

                    // ExecuteQuery fills only the data table; the matrix shows the rows once they
                    // are loaded from it here.
                    RefreshFormData();

                    // One more row is then added to the matrix, beyond the rows loaded from the
                    // query.
                    m_stepsMatrix.InternalSboMatrixObject.AddRow(1, 1);

                    // Flushing writes the matrix rows, including the added one, back into the data
                    // table, so both have the same row count for the click handler's index
                    // arithmetic.
                    m_stepsMatrix.InternalSboMatrixObject.FlushToDataSource();


                }
            }

            catch (Exception ex)
			{
				// Any failure is logged at debug level with its exception and shown as an error in
				// the status bar. The form stays open with whatever had loaded before the failure.
				s_log.Debug(ex.Message, ex);
		      	Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
			}
		}

        /// <summary>
        /// The data table must already hold rows when this is called, because it only copies them
        /// into the matrix.
        /// </summary>
        private void RefreshFormData()
        {
            m_stepsMatrix.LoadFromDataSource(); 
        }



        private void m_okButton_Click(object sender, SboButtonEventArgs e)
        {
        }

        /// <summary>
        /// The handler is subscribed in Initialize; the closing behaviour comes from the button's
        /// "2" ID.
        /// </summary>
        private void m_cancelButton_Click(object sender, SboButtonEventArgs e)
        {
         
        }

    }
}
