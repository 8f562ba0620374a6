/*
 * Builds a form in code that lists old and new SSCC pairs from a DataTable supplied by the caller,
 * and opens a report selection form for the logistic unit ids in that table's rows. The caller
 * must set OldAndNewSSCCs before Initialize runs, because Initialize binds that table as the data
 * source and then starts printing straight away. The matrix columns show an SBO data table whose
 * columns bind to NewSSCC and OldSSCC. Printing reads the Luid column, and the Print button runs
 * the same step again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Garritix.AddOnPlugin.Definitions;
namespace Fensanix.Sbo.Logex.Garritix.AddOnPlugin.Forms
{
    using Fensanix.Sbo.Logex.AddOn.Forms;

    [SboForm(SboFormLoadType.GuiByCode, TordeniaFormTypeGarritix.SHOW_SSCC__SBO)]
    public class GarritixShowSSCCsForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private SboButton m_okButton;
        private SboButton m_printButton;

        /// <summary>
        /// Backing table for OldAndNewSSCCs; it must have NewSSCC, OldSSCC and Luid columns,
        /// because Initialize binds the first two and printing reads Luid.
        /// </summary>
        private DataTable oldAndNewSSCCs;

        private SboDataTable m_ssccDataTable;
        private SboDataTableColumn m_ssccDataTableOldColumn;
        private SboDataTableColumn m_ssccDataTableNewColumn;

        private SboMatrix m_ssccMatrix;
        private SboMatrixEditTextColumn m_ssccMatrixNewColumn;
        private SboMatrixEditTextColumn m_ssccMatrixOldColumn;

        /// <summary>
        /// Set this before Initialize: Initialize uses it as the data source and then reads its
        /// rows, so a null value ends in a NullReferenceException.
        /// </summary>
        public DataTable OldAndNewSSCCs
        {
            get
            {
                return this.oldAndNewSSCCs;
            }
            set
            {
                this.oldAndNewSSCCs = value;
            }
        }

        /// <summary>
        /// Column names in the caller's DataTable that the form's data table columns bind to.
        /// </summary>
        public const string NEWSSCCCOLUMN = "NewSSCC";
        public const string OLDSSCCCOLUMN = "OldSSCC";

        private static class Definitions
        {
            public const string OK_BUTTON_ID = "1";
            public const string PRINT_BUTTON_ID = "TORDENIA_2000";
            public const string SSCC_DATA_TABLE_ID = "TORDENIA_2001";
            public const string SSCC_DATA_TABLE_NEW_COLUMN_ID = "TORDENIA_2002";
            public const string SSCC_DATA_TABLE_OLD_COLUMN_ID = "TORDENIA_2003";
            public const string SSCC_MATRIX_ID = "TORDENIA_2102";
            public const string SSCC_MATRIX_NEW_COLUMN_ID = "TORDENIA_2102";
            public const string SSCC_MATRIX_OLD_COLUMN_ID = "TORDENIA_2103";

            /// <summary>
            /// Sizes are in pixels: the 330-wide matrix starts at left 5 and ends at 335, inside
            /// the 340-wide form.
            /// </summary>
            public const int HEIGHT_MATRIX = 380;
            public const int WIDTH_MATRIX = 330;
            public const int LEFT_STATIC = 5;
            public const int WIDTH_OLDSSCCCOLUMN = 156;
            public const int WIDTH_NEWSSCCCOLUMN = 156;
        }

        /// <summary>
        /// Collects logistic unit ids for the report form; each print starts a new list.
        /// </summary>
        List<int> printSSCC=new List<int>();

        public GarritixShowSSCCsForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            this.LocalizationKey = "Logex.AddOn.GarritixShowSSCCsForm";
            this.Title = "Show old and new SSCC's";
            this.Size = new System.Drawing.Size(340, 450);

            int startingTop = 5;

            this.m_ssccMatrix = this.Controls.Add<SboMatrix>(Definitions.SSCC_MATRIX_ID);
            this.m_ssccMatrix.Location = new System.Drawing.Point(Definitions.LEFT_STATIC, startingTop);
            this.m_ssccMatrix.Size = new System.Drawing.Size(Definitions.WIDTH_MATRIX, Definitions.HEIGHT_MATRIX);
            this.m_ssccMatrix.SelectionMode = Foundation.SboGui.Controls.Matrix.SboMatrixSelectionMode.Auto;
            this.m_ssccMatrix.LocalizationKey = "Logex.AddOn.GarritixShowSSCCsForm.MatrixSSCC";

            this.m_ssccMatrixNewColumn = this.m_ssccMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.SSCC_MATRIX_NEW_COLUMN_ID);
            this.m_ssccMatrixNewColumn.Title = "New SSCC";
            this.m_ssccMatrixNewColumn.Width = Definitions.WIDTH_NEWSSCCCOLUMN;
            // Only the new SSCC column is editable; the old column is display-only.
            this.m_ssccMatrixNewColumn.Editable = true;

            this.m_ssccMatrixOldColumn = this.m_ssccMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.SSCC_MATRIX_OLD_COLUMN_ID);
            this.m_ssccMatrixOldColumn.Title = "Old SSCC";
            this.m_ssccMatrixOldColumn.Width = Definitions.WIDTH_OLDSSCCCOLUMN;
            this.m_ssccMatrixOldColumn.Editable = false;

            // The data table and its columns must exist and be bound before the matrix columns
            // bind to them by id.
            this.m_ssccDataTable = this.DataTables.Add(Definitions.SSCC_DATA_TABLE_ID);
            this.m_ssccDataTableNewColumn = this.m_ssccDataTable.Columns.Add(Definitions.SSCC_DATA_TABLE_NEW_COLUMN_ID, SboDataTableColumnType.AlphaNumeric);
            this.m_ssccDataTableNewColumn.Bind(NEWSSCCCOLUMN);
            this.m_ssccDataTableOldColumn = this.m_ssccDataTable.Columns.Add(Definitions.SSCC_DATA_TABLE_OLD_COLUMN_ID, SboDataTableColumnType.AlphaNumeric);
            this.m_ssccDataTableOldColumn.Bind(OLDSSCCCOLUMN);
            this.m_ssccMatrixNewColumn.BindDataTable(Definitions.SSCC_DATA_TABLE_ID, Definitions.SSCC_DATA_TABLE_NEW_COLUMN_ID);
            this.m_ssccMatrixOldColumn.BindDataTable(Definitions.SSCC_DATA_TABLE_ID, Definitions.SSCC_DATA_TABLE_OLD_COLUMN_ID);

            // The data table rows are cleared and reloaded from OldAndNewSSCCs, and then the
            // matrix is cleared and refilled from that data table, so the grid reflects the
            // caller's rows.
            this.m_ssccDataTable.Rows.Clear();
            this.m_ssccDataTable.DataSource = OldAndNewSSCCs;
            this.m_ssccDataTable.LoadFromDataSource("", "");

            this.m_ssccMatrix.Clear();
            this.m_ssccMatrix.LoadFromDataSource();

            this.m_okButton = this.Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
            // The buttons sit one startingTop gap below the matrix: 5 + 380 + 5 = 390, inside the
            // 450-high form.
            this.m_okButton.Location = new System.Drawing.Point(Definitions.LEFT_STATIC, startingTop + this.m_ssccMatrix.Height + startingTop);
            this.m_okButton.Size = new System.Drawing.Size(65, 19);
            this.m_okButton.Caption = "OK";
            this.m_okButton.LocalizationKey = "Logex.AddOn.GarritixShowSSCCsForm.BtnOk";

            this.m_printButton = this.Controls.Add<SboButton>(Definitions.PRINT_BUTTON_ID);
            // The Print button sits 15 pixels to the right of the OK button: 5 + 65 + 15 = 85.
            this.m_printButton.Location = new System.Drawing.Point(this.m_okButton.Location.X + 15 + this.m_okButton.Size.Width, startingTop + this.m_ssccMatrix.Height + startingTop);
            this.m_printButton.Size = new System.Drawing.Size(65, 19);
            this.m_printButton.Caption = "Print";
            this.m_printButton.Click += m_printButton_Click;
            this.m_printButton.LocalizationKey = "Logex.AddOn.GarritixShowSSCCsForm.BtnPrint";

            // Printing runs once as soon as the form is built, so the report selection form opens
            // along with this one.
            PrintLULabelReception();
        }

        /// <summary>
        /// Collects the Luid of each row and hands the list to a new report selection form set to
        /// master LU reports; if the table is empty it only shows an error in the status bar.
        /// </summary>
        private void PrintLULabelReception()
        {
            if (OldAndNewSSCCs.Rows.Count > 0)
            {
                printSSCC = new List<int>();
                for (int i = 0; i < oldAndNewSSCCs.Rows.Count; i++)
                {
                    // Convert.ToInt32 throws if Luid is DBNull or not numeric. Example: rows with
                    // Luid 12 and 15 give Keys [12, 15].
                    printSSCC.Add(Convert.ToInt32(oldAndNewSSCCs.Rows[i]["Luid"]));
                }
            }
            else
            {
                // No report form opens when there are no rows; the message uses the inventory
                // report form's localization key.
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedCannotPrint",
                    Foundation.SboGui.SboStatusBarMessageTime.Short,
                    Foundation.SboGui.SboStatusBarMessageType.Error);
                return;
            }

            TordeniaSelectReportForm reportForm = new Fensanix.Sbo.Logex.AddOn.Forms.TordeniaSelectReportForm(this.Parent, null);
            // ReportType and Keys are set before the form is handed to AddUserForm.
            reportForm.ReportType = SelectReportType.MasterLUReports;

            // Passes the list itself, not a copy; each print builds a fresh list.
            reportForm.Keys = printSSCC;
            this.Parent.AddUserForm(reportForm);
        }
        /// <summary>
        /// Handler for the Print button; it repeats the collection and report-opening step on the
        /// current table.
        /// </summary>
        private void m_printButton_Click(object sender, SboButtonEventArgs e)
        {
            PrintLULabelReception();
        }
    }
}
