/*
 * Edits production order step lists: a header with a parent item code and description, plus an
 * ordered set of lines, each with a sequence number, a child item code and a disassembly flag. A
 * loaded business object's lines are copied into the in-memory DataTable CurrentStepListLines. The
 * Add, Insert and Delete buttons, matrix clicks and choose-from-list picks all edit that table,
 * and LoadLineInfo then pushes it through the form's data table into the matrix. Record navigation
 * overrides and the OK button fetch a business object through the step list provider, pass it to
 * LoadFormData and set the form mode; SaveFormData maps the table back onto the object's lines
 * before adding or updating it. Form mode carries the edit state: edits switch to Update, and
 * Update or Add prompt before navigation or closing discards them, while m_suppressNextFormClose
 * cancels one close after a successful OK.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Transactions;
using System.Windows.Forms;

using SAPbouiCOM;

using DataTable = System.Data.DataTable;
using DataColumn = System.Data.DataColumn;
using Validate = Fensanix.Foundation.Validate;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
   /// <summary>
   /// The layout is loaded from the embedded .srf resource named here, so every item, column and
   /// data table ID used below must exist in that file.
   /// </summary>
   [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0016", "TORDENIA_0015",
            SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaProductionOrderStepListForm.srf")]
   public class TordeniaProductionOrderStepListForm : SboForm
   {
      #region Nested classes

      /// <summary>
      /// UIDs of items in the .srf layout; Initialize looks every control, column and data table up
      /// by these strings, so they must stay equal to the layout.
      /// </summary>
      private static class Definitions
      {
         /// <summary>
         /// OnFormClose compares m_lastButtonClicked against this ID to skip the save prompt when
         /// the form is closed through this button.
         /// </summary>
         public const string BTN_CANCEL_ID = "2";
         public const string LBL_ITEM_TO_PRODUCE_ID = "LBL_ITEM";
         public const string TXT_ITEM_TO_PRODUCE_ID = "TXT_ITEM";
         public const string LBL_DESCRIPTION_ID = "LBL_DESCR";
         public const string TXT_DESCRIPTION_ID = "TXT_DESCR";
         /// <summary>
         /// Clicks on this button run PressOkButton, whose action depends on the current form mode.
         /// </summary>
         public const string BTN_OK_ID = "1";
         /// <summary>
         /// Header choose-from-list for the item to produce; SetChooseFromList restricts it to
         /// inventory items.
         /// </summary>
         public const string CFL_ITEMS_ID = "TORDENIA_L_001";
         /// <summary>
         /// Choose-from-list used inside the matrix lines; it gets the same inventory-item
         /// condition as the header list.
         /// </summary>
         public const string CFL_ITEMS_IN_LINES_ID = "TORDENIA_L_002";
         /// <summary>
         /// User data source that holds the parent item code shown in the item field.
         /// </summary>
         public const string ITEM_DS_ID = "ItemDS";
         public const string GRID_STEP_LINES_ID = "GRID_LINES";
         public const string COLUMN_SEQUENCE_ID = "COL_SEQ";
         public const string COLUMN_ITEM_ID = "COL_ITEM";
         public const string COLUMN_ISDISASSEMBLY_ID = "COL_ASMBLY";
         /// <summary>
         /// Form data table that sits between the DataTable working copy and the matrix.
         /// </summary>
         public const string DATA_TABLE_STEP_LINE_ID = "DT_STEP";
         /// <summary>
         /// Data table columns bound in Initialize to the sequence, item code and disassembly
         /// fields of the working copy.
         /// </summary>
         public const string DATA_TABLE_COL_SEQUENCE_ID = "DT_CL_SEQ";
         public const string DATA_TABLE_COL_ITEMCODE_ID = "DT_CL_ITEM";
         public const string DATA_TABLE_COL_ISDISASSEMBLY_ID = "DT_CL_DISA";
         public const string BTN_ADD_ID = "BTN_ADD";
         public const string BTN_DELETE_ID = "BTN_DEL";
         public const string BTN_INSERT_ID = "BTN_INSERT";
      }

      #endregion

      #region Private members

      /// <summary>
      /// One logger shared by every instance of this form.
      /// </summary>
      private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      private SboEditText m_txtItemToProduce;
      private SboEditText m_txtDescription;
      private SboMatrix m_matrixLines = null;
      private SboButton m_btnCancel;
      private SboButton m_btnOk;
      private SboUserDataSource m_itemDS;
      private SboDataTable m_stepLinesDataTable;
      /// <summary>
      /// Working copy of the current record's lines; null until a record is loaded, and set back to
      /// null by ClearFormData.
      /// </summary>
      private DataTable m_currentStepListLines = null;
      private SboButton m_btnAdd;
      private SboButton m_btnInsert;
      private SboButton m_btnDelete;
      SboMatrixEditTextColumn m_matrixSequenceColumn;
      SboMatrixLinkedButtonColumn m_matrixItemCodeColumn;
      SboMatrixCheckBoxColumn m_matrixIsDisassemblyColumn;
      private SboDataTableColumn m_dataTableSequenceColumn;
      private SboDataTableColumn m_dataTableItemCodeColumn;
      private SboDataTableColumn m_dataTableIsDisassemblyColumn;
      /// <summary>
      /// UID of the last OK or Cancel button clicked; read by OnFormClose to decide whether to
      /// prompt about unsaved changes.
      /// </summary>
      private string m_lastButtonClicked;
      /// <summary>
      /// Set after a successful OK so that OnFormClose cancels the next close once and then resets
      /// the flag.
      /// </summary>
      private bool m_suppressNextFormClose;

      #endregion

      #region Constructors

      public TordeniaProductionOrderStepListForm(SboAddOn parent, string formUID, SboForm parentForm)
         : base(parent, formUID, parentForm)
      {
      }

      public TordeniaProductionOrderStepListForm(SboAddOn parent, SboForm parentForm)
         : base(parent, parentForm)
      {
      }

      #endregion

      #region Public members

      /// <summary>
      /// Starts in Find mode with the line buttons disabled; LoadHeaderInfo enables them once a
      /// record is loaded, and OnFindPressed disables them again.
      /// </summary>
      public override void Initialize()
      {
         base.Initialize();
         // Find mode makes the first OK press run a search in PressOkButton instead of a save.
         FormMode = SboFormMode.Find;

         // A 50-character user data source that the item field binds to; LoadHeaderInfo and the
         // item choose-from-list handler write the parent item code into it.
         this.m_itemDS = this.UserDataSources.Add(Definitions.ITEM_DS_ID, 50);

         // Adds the inventory-item condition to both choose-from-lists before the item field is
         // attached to the first of them.
         this.SetChooseFromList();

         this.m_txtItemToProduce = this.Controls.Get<SboEditText>(Definitions.TXT_ITEM_TO_PRODUCE_ID);
         this.m_txtItemToProduce.AffectsFormMode = true;
         this.m_txtItemToProduce.BindToUserDataSource(Definitions.ITEM_DS_ID);
         this.m_txtItemToProduce.SetChooseFromList(Definitions.CFL_ITEMS_ID, "ItemCode");
         // The handler copies the picked code into the user data source after the pick completes.
         this.m_txtItemToProduce.ChooseFromList += new EventHandler<SboChooseFromListEventArgs>(this.m_txtItemToProduce_ChooseFromList);

         this.m_txtDescription = this.Controls.Get<SboEditText>(Definitions.TXT_DESCRIPTION_ID);
         this.m_txtDescription.AffectsFormMode = true;

         this.m_matrixLines = this.Controls.Get<SboMatrix>(Definitions.GRID_STEP_LINES_ID);
         this.m_matrixLines.LocalizationKey = "Logex.AddOn.ProductionOrderStepListForm.MatrixStepLines";
         this.m_matrixLines.ChooseFromList += new EventHandler<SboChooseFromListEventArgs>(this.m_matrixLines_ChooseFromList);
         // Click handling selects the clicked row and toggles the disassembly flag in the working
         // copy.
         this.m_matrixLines.Click += new EventHandler<SboMatrixEventArgs>(this.m_matrixLines_Click);

         this.m_stepLinesDataTable = this.DataTables.Get(Definitions.DATA_TABLE_STEP_LINE_ID);
         // No record is loaded yet, so this source is normally null; LoadLineInfo replaces it
         // through SetDataSourceAndLoad every time the lines change.
         this.m_stepLinesDataTable.DataSource = this.CurrentStepListLines;

         this.m_dataTableSequenceColumn = this.m_stepLinesDataTable.Columns.Get(Definitions.DATA_TABLE_COL_SEQUENCE_ID);
         // Each data table column is bound to a field of the working copy; the item code field
         // name "ItemCode" is the same literal that SaveFormData and the matrix choose-from-list
         // handler read and write.
         this.m_dataTableSequenceColumn.Bind(TordeniaProductionOrderStepListLine.SequenceFieldName);

         this.m_dataTableItemCodeColumn = this.m_stepLinesDataTable.Columns.Get(Definitions.DATA_TABLE_COL_ITEMCODE_ID);
         this.m_dataTableItemCodeColumn.Bind("ItemCode");

         this.m_dataTableIsDisassemblyColumn = this.m_stepLinesDataTable.Columns.Get(Definitions.DATA_TABLE_COL_ISDISASSEMBLY_ID);
         this.m_dataTableIsDisassemblyColumn.Bind(TordeniaProductionOrderStepListLine.IsDisassemblyFieldName);

         // Matrix columns are fetched by UID so that their widths can be set; their data binding
         // comes from the layout.
         this.m_matrixSequenceColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_SEQUENCE_ID);
         this.m_matrixItemCodeColumn = this.m_matrixLines.Columns.Get<SboMatrixLinkedButtonColumn>(Definitions.COLUMN_ITEM_ID);
      
         this.m_matrixItemCodeColumn.Width = 240;

         this.m_matrixIsDisassemblyColumn = this.m_matrixLines.Columns.Get<SboMatrixCheckBoxColumn>(Definitions.COLUMN_ISDISASSEMBLY_ID);
         this.m_matrixIsDisassemblyColumn.Width = 80;

         this.m_matrixSequenceColumn.GetDataBindColumnName();
         this.m_matrixItemCodeColumn.GetDataBindColumnName();
         this.m_matrixIsDisassemblyColumn.GetDataBindColumnName();

         this.m_btnCancel = this.Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);
         this.m_btnCancel.Click += new EventHandler<SboButtonEventArgs>(this.m_btnCancel_Click);

         this.m_btnOk = this.Controls.Get<SboButton>(Definitions.BTN_OK_ID);
         this.m_btnOk.Click += new EventHandler<SboButtonEventArgs>(this.m_btnOk_Click);

         this.m_btnInsert = this.Controls.Get<SboButton>(Definitions.BTN_INSERT_ID);
         this.m_btnInsert.Click += new EventHandler<SboButtonEventArgs>(this.m_btnInsert_Click);
         // Line editing stays off until a record is loaded, because until then
         // CurrentStepListLines has no table to add rows to.
         this.m_btnInsert.Enabled = false;

         this.m_btnAdd = this.Controls.Get<SboButton>(Definitions.BTN_ADD_ID);
         this.m_btnAdd.Click += new EventHandler<SboButtonEventArgs>(this.m_btnAdd_Click);
         this.m_btnAdd.Enabled = false;

         this.m_btnDelete = this.Controls.Get<SboButton>(Definitions.BTN_DELETE_ID);
         this.m_btnDelete.Click += new EventHandler<SboButtonEventArgs>(this.m_btnDelete_Click);
         this.m_btnDelete.Enabled = false;

         // Enable record navigation menu items
         this.EnableMenu("1290");
         this.EnableMenu("1289");
         this.EnableMenu("1288");
         this.EnableMenu("1291");
         
         this.DisableMenu("1293");
      }

      #endregion

      #region Event handlers

      private void m_btnDelete_Click(object sender, SboButtonEventArgs e)
      {
         int selectedRowInMatrix = m_matrixLines.GetFirstSelectedMatrixRow();
         if (selectedRowInMatrix == -1)
         {
            return;
         }

         // The sequence is read from the form data table at the selected position, because that
         // table is loaded sorted by sequence and so follows the matrix order.
         int selectedSequence = (int)this.m_stepLinesDataTable.GetValue(Definitions.DATA_TABLE_COL_SEQUENCE_ID, selectedRowInMatrix);
         // Finds the working copy row with that sequence; if no row matches, indexing the empty
         // result with [0] throws.
         DataRow rowToBeRemoved = this.CurrentStepListLines.Select(string.Format("{0} = {1}", TordeniaProductionOrderStepListLine.SequenceFieldName, selectedSequence.ToString()), string.Format("{0} ASC", TordeniaProductionOrderStepListLine.SequenceFieldName))[0];
         this.CurrentStepListLines.Rows.Remove(rowToBeRemoved);

         // Later rows come back in ascending order, so the i-th one gets selectedSequence + i and
         // the numbering stays contiguous.
         DataRow[] subsequentLines = this.CurrentStepListLines.Select(string.Format("{0} > {1}", TordeniaProductionOrderStepListLine.SequenceFieldName, selectedSequence.ToString()), string.Format("{0} ASC", TordeniaProductionOrderStepListLine.SequenceFieldName));
         for (int i = 0; i < subsequentLines.Length; i++)
         {
            subsequentLines[i][TordeniaProductionOrderStepListLine.SequenceFieldName] = (selectedSequence + i);
         }

         using (new Freezer(this))
         {
            // Add mode is kept so that saving still creates the record; any other mode becomes
            // Update, which makes closing or navigating prompt about the change.
            if (this.FormMode != SboFormMode.Add)
            {
               this.FormMode = SboFormMode.Update;
            }

            // Rebinds and reloads the matrix so that it shows the removal and the new numbering.
            LoadLineInfo();
         }
      }

      /// <summary>
      /// Adds an empty line, either after the last sequence when no row is selected or at a
      /// position derived from the selected row. Example: selected index 2 gives newSequence 3,
      /// existing sequences 3 and 4 become 4 and 5, and the new row takes 3.
      /// </summary>
      private void m_btnInsert_Click(object sender, SboButtonEventArgs e)
      {
         int selectedRowInMatrix = m_matrixLines.GetFirstSelectedMatrixRow();
         int newSequence;
         if (selectedRowInMatrix == -1)
         {
            // if there is no selected row it is add at the end
            DataRow[] emptySelection = this.CurrentStepListLines.Select("", string.Format("{0} DESC", TordeniaProductionOrderStepListLine.SequenceFieldName));
            // An empty table starts numbering at 1.
            if (emptySelection.Length == 0)
            {
               newSequence = 1;
            }
            else
            {
               // The rows are sorted descending, so the first row holds the highest sequence; for
               // example, a highest sequence of 4 gives 5.
               newSequence = (int)emptySelection[0][TordeniaProductionOrderStepListLine.SequenceFieldName] + 1;
            }
         }
         else 
         {
            // if there is a row selected then a row is inserted at that row number
            newSequence = selectedRowInMatrix + 1;
            DataRow[] subsequentLines = this.CurrentStepListLines.Select(string.Format("{0} >= {1}", TordeniaProductionOrderStepListLine.SequenceFieldName, newSequence.ToString()), string.Format("{0} ASC", TordeniaProductionOrderStepListLine.SequenceFieldName));
            for (int i = 0; i < subsequentLines.Length; i++)
            {
               subsequentLines[i][TordeniaProductionOrderStepListLine.SequenceFieldName] = (newSequence + i + 1); // don't forget to make room for one more row before the insert position
            }
         }

         // The new row only gets a sequence; its internal key, item code and disassembly flag stay
         // DBNull, which LoadFormData allows by setting AllowDBNull on every column. The null key
         // is what SaveFormData uses to treat the row as new.
         DataRow newEmptyRow = this.CurrentStepListLines.NewRow();
         newEmptyRow[TordeniaProductionOrderStepListLine.SequenceFieldName] = newSequence;
         this.CurrentStepListLines.Rows.Add(newEmptyRow);

         using (new Freezer(this))
         {
            LoadLineInfo();

            if (this.FormMode != SboFormMode.Add)
            {
               this.FormMode = SboFormMode.Update;
            }

            // Selects the added line by its sequence number after the matrix reload.
            this.m_matrixLines.SelectRow(newSequence);
         }
      }

      /// <summary>
      /// Always appends after the highest sequence, whatever row is selected; an empty table gives
      /// sequence 1.
      /// </summary>
      private void m_btnAdd_Click(object sender, SboButtonEventArgs e)
      {
         int newSequence;
         DataRow[] emptySelection = this.CurrentStepListLines.Select("", string.Format("{0} DESC", TordeniaProductionOrderStepListLine.SequenceFieldName));
         if (emptySelection.Length == 0)
         {
            newSequence = 1;
         }
         else
         {
            newSequence = (int)emptySelection[0][TordeniaProductionOrderStepListLine.SequenceFieldName] + 1;
         }

         DataRow newEmptyRow = this.CurrentStepListLines.NewRow();
         newEmptyRow[TordeniaProductionOrderStepListLine.SequenceFieldName] = newSequence;
         this.CurrentStepListLines.Rows.Add(newEmptyRow);

         using (new Freezer(this))
         {
            LoadLineInfo();
            if (this.FormMode != SboFormMode.Add)
            {
               this.FormMode = SboFormMode.Update;
            }

            this.m_matrixLines.SelectRow(newSequence);
         }
      }

      /// <summary>
      /// Row 0 is the column header, so clicks on it are cancelled before any row logic runs.
      /// </summary>
      private void m_matrixLines_Click(object sender, SboMatrixEventArgs e)
      {
         if (e.Row == 0)
         {
            e.Cancel = true;
            return;
         }

         // The row is selected in both the before and after phases of the click.
         this.m_matrixLines.SelectRow(e.Row);

         // is it the IsDisassembly checkbox column
         if (e.BeforeAction == false && e.ColumnID == Definitions.COLUMN_ISDISASSEMBLY_ID)
         {
            // select for modifying the IsDisssembly value
            // Note : The matrix does not reload from the DataTable at this point 
            DataRow rowToBeRemoved = this.CurrentStepListLines.Select(string.Format("{0} = {1}", TordeniaProductionOrderStepListLine.SequenceFieldName, e.Row.ToString()), string.Format("{0} ASC", TordeniaProductionOrderStepListLine.SequenceFieldName))[0];
            // Flips the stored flag: "Y" becomes "N", and anything else, including DBNull for a
            // new row, becomes "Y". The flag is toggled only in the after phase, so each click
            // toggles it once. The lookup treats the matrix row number as the sequence value.
            rowToBeRemoved[TordeniaProductionOrderStepListLine.IsDisassemblyFieldName] = (rowToBeRemoved[TordeniaProductionOrderStepListLine.IsDisassemblyFieldName].ToString() == "Y" ? "N" : "Y"); 
         }
      }

      /// <summary>
      /// After a pick with a selection, writes the chosen code into the working copy row whose
      /// sequence equals the matrix row, then reloads the matrix so it shows the code.
      /// </summary>
      private void m_matrixLines_ChooseFromList(object sender, SboChooseFromListEventArgs e)
      {
         if (e.SelectedObjects != null && e.BeforeAction == false)
         {
            string selectedValue = e.SelectedCodeValue;
            DataRow rowToBeChanged = this.CurrentStepListLines.Select(string.Format("{0} = {1}", TordeniaProductionOrderStepListLine.SequenceFieldName, e.Row.ToString()), string.Format("{0} ASC", TordeniaProductionOrderStepListLine.SequenceFieldName))[0];
            rowToBeChanged["ItemCode"] = selectedValue;
            LoadLineInfo();
         }
      }

      private void m_btnOk_Click(object sender, SboButtonEventArgs e)
      {
         // Recorded before the work starts so that OnFormClose knows the close did not come from
         // the Cancel button.
         m_lastButtonClicked = ((SboButton)sender).UniqueID;
         try
         {
            this.PressOkButton();
         }
         catch (Exception ex)
         { 
            s_log.Debug(ex.Message, ex);
            this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
            e.Cancel = true;
         }
      }
      
      /// <summary>
      /// Records the Cancel button's UID so that OnFormClose closes without offering to save.
      /// </summary>
      private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
      {
         m_lastButtonClicked = ((SboButton)sender).UniqueID;
         this.Close();
      }

      private void m_txtItemToProduce_ChooseFromList(object sender, SboChooseFromListEventArgs e)
      {
         if (!e.BeforeAction)
         {
            // Writes the picked code straight into the user data source through the underlying UI
            // form object, after the pick completes.
            this.InternalSboFormObject.DataSources.UserDataSources.Item(Definitions.ITEM_DS_ID).ValueEx = e.SelectedCodeValue;
         }
      }

      #endregion

      #region SBO Form event handlers

      /// <summary>
      /// Before the Add action, asks for confirmation if there are unsaved edits, then loads a
      /// fresh business object from GetNewBO in Add mode.
      /// </summary>
      protected override void OnAddPressed(bool beforeAction)
      {
         base.OnAddPressed(beforeAction);
         if (beforeAction)
         {
            if ((this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add) && this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
               return;
            }

            // Complete is reached only if nothing throws; otherwise disposing the scope rolls the
            // transaction back.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
               using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
               {
		          TordeniaProductionOrderStepListProvider productionOrderStepListProvider = new TordeniaProductionOrderStepListProvider(connection);
                  TordeniaProductionOrderStepList newStepList = productionOrderStepListProvider.GetNewBO();

                  // A null result leaves the form as it was.
                  if (newStepList != null)
                  {
                     using (new Freezer(this))
                     {      
                        this.FormMode = SboFormMode.Add;
                        // Add mode is set before LoadFormData, and the item field is re-enabled
                        // afterwards because LoadHeaderInfo disables it.
                        LoadFormData(newStepList);
                        m_txtItemToProduce.Enabled = true;
                        m_txtItemToProduce.Active = true;
                     }
                  }
               }
               scope.Complete();
            }
         }
      }

      /// <summary>
      /// Prompts only in Update mode and only when the close did not come from the Cancel button,
      /// so Add mode closes without this prompt. Yes saves, and a failed save reports the error and
      /// keeps the form open. No disposes the current business object. Cancel keeps the form open.
      /// </summary>
      protected override void OnFormClose(SboForm sender, CancelEventArgs e)
      {
         if (this.FormMode == SboFormMode.Update && m_lastButtonClicked != Definitions.BTN_CANCEL_ID)
         {
            switch (this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.SaveChanges", MessageBoxButtons.YesNoCancel))
            {
               case DialogResult.Yes:
               {
                  try
                  {
                     this.SaveFormData();
                  }
                  catch (Exception ex)
                  { 
                     s_log.Debug(ex.Message, ex);
                     this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                     e.Cancel = true;
                  }
               }
               break;
               case DialogResult.No:
               {
                  // discard changes
                  if (this.CurrentStepList != null)
                  {
                     this.CurrentStepList.Dispose();
                  }
                  break;
               }
               case DialogResult.Cancel:
               {
                  e.Cancel = true;
                  break;
               }
            }
         }

         // Runs after the prompt logic, so a close that follows a successful OK is cancelled once
         // whatever the mode.
         if (m_suppressNextFormClose)
         {
            e.Cancel = true;

            this.m_suppressNextFormClose = false;
         }
      }

      /// <summary>
      /// Before Find, asks for confirmation if there are unsaved edits, then empties the form and
      /// leaves only the header fields editable for a search.
      /// </summary>
      protected override void OnFindPressed(bool beforeAction)
      {
         base.OnFindPressed(beforeAction);
         if (beforeAction)
         {
            if ((this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add) && this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
               return;
            }

            ClearFormData();
            m_txtItemToProduce.Enabled = true;
            m_txtItemToProduce.Active = true;
            this.m_txtDescription.Enabled = true;

            // The line buttons are disabled because ClearFormData leaves CurrentStepListLines
            // null.
            this.m_btnAdd.Enabled = false;
            this.m_btnInsert.Enabled = false;
            this.m_btnDelete.Enabled = false;
         }
      }

      /// <summary>
      /// Loads the first stored step list and switches to OK mode; a null result leaves the form
      /// unchanged.
      /// </summary>
      protected override void OnFirstRecordPressed(bool beforeAction)
      {
         base.OnFirstRecordPressed(beforeAction);
         if (beforeAction)
         {
            if ((this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add) && this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
               return;
            }

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
               using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
               {
		          TordeniaProductionOrderStepListProvider productionOrderStepListProvider = new TordeniaProductionOrderStepListProvider(connection);
                  var firstPackageType = productionOrderStepListProvider.GetFirstBO();
                  if (firstPackageType != null)
                  {
                     using (new Freezer(this))
                     {      
                        LoadFormData(firstPackageType);
                        this.FormMode = SboFormMode.OK;
                     }
                  }
               }
               scope.Complete();
            }
         }
      }

      /// <summary>
      /// With no current record, Previous starts from the last stored record; otherwise it asks for
      /// the record before the current internal key.
      /// </summary>
      protected override void OnPreviousRecordPressed(bool beforeAction)
      {
         base.OnPreviousRecordPressed(beforeAction);
         if (beforeAction)
         {
            if ((this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add) && this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
               return;
            }

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
               using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
               {
		          TordeniaProductionOrderStepListProvider productionOrderStepListProvider = new TordeniaProductionOrderStepListProvider(connection);
                  TordeniaProductionOrderStepList previousStepList = null;
                  if (this.CurrentStepList == null)
                  {
                     previousStepList = productionOrderStepListProvider.GetLastBO();
                  }
                  else
                  {
                     previousStepList = productionOrderStepListProvider.GetPreviousBO(this.CurrentStepList.InternalKey.ToString());;
                  }

                  if (previousStepList != null)
                  {
                     using (new Freezer(this))
                     {      
                        LoadFormData(previousStepList);
                        this.FormMode = SboFormMode.OK;
                     }
                  }
               }
               scope.Complete();
            }
         }
      }

      /// <summary>
      /// With no current record, Next starts from the first stored record; otherwise it asks for
      /// the record after the current internal key.
      /// </summary>
      protected override void OnNextRecordPressed(bool beforeAction)
      {
         base.OnNextRecordPressed(beforeAction);
         if (beforeAction)
         {
            if ((this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add) && this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
               return;
            }

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
               using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
               {
		          TordeniaProductionOrderStepListProvider productionOrderStepListProvider = new TordeniaProductionOrderStepListProvider(connection);
                  TordeniaProductionOrderStepList nextStepList = null;
                  if (this.CurrentStepList == null)
                  {
                     nextStepList = productionOrderStepListProvider.GetFirstBO();
                  }
                  else
                  {
                     nextStepList = productionOrderStepListProvider.GetNextBO(this.CurrentStepList.InternalKey.ToString());;
                  }

                  if (nextStepList != null)
                  {
                     using (new Freezer(this))
                     {      
                        LoadFormData(nextStepList);
                        this.FormMode = SboFormMode.OK;
                     }
                  }
               }
               scope.Complete();
            }
         }
      }

      /// <summary>
      /// Loads the last stored step list; here OK mode is set before LoadFormData rather than after
      /// it.
      /// </summary>
      protected override void OnLastRecordPressed(bool beforeAction)
      {
         base.OnLastRecordPressed(beforeAction);
         if (beforeAction)
         {
            if ((this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add) && this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
               return;
            }

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
               using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
               {
		          TordeniaProductionOrderStepListProvider productionOrderStepListProvider = new TordeniaProductionOrderStepListProvider(connection);
                  var lastSupplierPackageType = productionOrderStepListProvider.GetLastBO();
                  if (lastSupplierPackageType != null)
                  {
                     using (new Freezer(this))
                     {      
                        this.FormMode = SboFormMode.OK;
                        LoadFormData(lastSupplierPackageType);
                     }
                  }
               }
               scope.Complete();
            }
         }
      }

      #endregion

      #region Private helper methods

      /// <summary>
      /// Exceptions are only logged, so the form still opens if a choose-from-list cannot be found,
      /// and the lists then stay unfiltered.
      /// </summary>
      private void SetChooseFromList()
      {
         try
         {
            var oCFLs = this.InternalSboFormObject.ChooseFromLists;
            
            SetItemsCFLConditionsToOnlyInventoryItems(oCFLs, Definitions.CFL_ITEMS_ID);

            SetItemsCFLConditionsToOnlyInventoryItems(oCFLs, Definitions.CFL_ITEMS_IN_LINES_ID);
         }
         catch (Exception ex)
         {
            s_log.Debug(ex.Message);
         }
      }

      /// <summary>
      /// Appends an InvntItem equal to "Y" condition to the list's existing conditions and writes
      /// the extended set back with SetConditions.
      /// </summary>
      private static void SetItemsCFLConditionsToOnlyInventoryItems(ChooseFromListCollection oCFLs, string id)
      {
         var oCFL = oCFLs.Item(id);
         Conditions oCons = oCFL.GetConditions();
         var oCon = oCons.Add();
         oCon.Alias = "InvntItem";
         oCon.Operation = BoConditionOperation.co_EQUAL;
         oCon.CondVal = "Y";
         oCFL.SetConditions(oCons);
      }
      
      /// <summary>
      /// Runs the OK action for the current mode: Find searches for a record, while Update and Add
      /// save it and reload it. OK, View and any other mode do nothing, and the click goes through.
      /// </summary>
      private void PressOkButton()
      {
         switch (this.FormMode)
         {
            case SboFormMode.Find:
            {
               using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
               {
                  string itemToProduce = this.m_txtItemToProduce.Value;
                  string description = this.m_txtDescription.Value;

                  // A "*" entry does not search; if the item field has focus, Shift+F2 is sent to
                  // the host, and the method returns.
                  if (itemToProduce == "*")
                  {
                     if (base.ActiveControl.UniqueID == Definitions.TXT_ITEM_TO_PRODUCE_ID)
                     {
                        base.Parent.Host.SendKeys("+{F2}");
                     }
                     return;
                  }

                  TordeniaProductionOrderStepList currentStepList = null;

                  // An empty item code skips the search, so currentStepList stays null and the
                  // warning below is shown.
                  if (!string.IsNullOrEmpty(itemToProduce))
                  {
                     using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                     {
                        TordeniaProductionOrderStepListProvider productionOrderStepListProvider = new TordeniaProductionOrderStepListProvider(connection);

                        currentStepList = productionOrderStepListProvider.SearchBO(itemToProduce, description);
                     }
                   }

                  if (currentStepList != null)
                  {
                     using (new Freezer(this))
                     {
                        // The OK press that found the record would otherwise also close the form,
                        // so the next close is suppressed.
                        this.m_suppressNextFormClose = true;
                        this.FormMode = SboFormMode.OK;
                        
                        LoadFormData(currentStepList);
                     }
                  }
                  else
                  {
                     // message - there is no step list for this item
                     this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.ProductionOrderStepListForm.Messages.NoStepListFound", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Warning);
                  }
                  scope.Complete();
               }
            }
            break;
            case SboFormMode.Update:
            {
               using (new Freezer(this))
               {
                  // SaveFormData throws on failure, so the flag and mode below are set only after
                  // a successful save; the reload brings back the database keys for lines added in
                  // this save.
                  this.SaveFormData();
                  this.ReloadFormData();

                  this.m_suppressNextFormClose = true;
                  this.FormMode = SboFormMode.OK;
               }
            }
            break;
            case SboFormMode.Add: 
            {
               using (new Freezer(this))
               {
                  // SaveFormData chooses AddBO by checking for Add mode, so the mode must still be
                  // Add here and is switched to OK only after the save.
                  this.SaveFormData();

                  this.m_suppressNextFormClose = true;

                  this.FormMode = SboFormMode.OK;
                  
                  this.ReloadFormData();
               }
            }
            break;
            case SboFormMode.OK:
            case SboFormMode.View:
            default:
               return;
         }
      }

      /// <summary>
      /// Makes the given object current, fetches all its lines by internal key, and replaces the
      /// working copy with the first table of the converted recordset. Every column then allows
      /// DBNull so that rows added by the Add and Insert handlers, which set only the sequence, can
      /// be stored. RefreshFormData finally fills the header and the matrix.
      /// </summary>
      private void LoadFormData(TordeniaProductionOrderStepList stepList)
      {
         // Validate rejects a null step list before any state changes.
         Validate.IsNotNull(stepList, "Production order step list");
         this.CurrentStepList = stepList;

         using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
         {
            using (TordeniaDbConnection connection  = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
               TordeniaProductionOrderStepListProvider provider = new TordeniaProductionOrderStepListProvider(connection);
               // The recordset is disposed once it has been converted into a DataSet.
               using (var allLines = provider.GetAllStepListLines(stepList.InternalKey))
               {
                  this.CurrentStepListLines = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, allLines).Tables[0];

                  foreach (var col in this.CurrentStepListLines.Columns)
                  {
                     ((DataColumn)col).AllowDBNull = true;
                  }
               }
               RefreshFormData();
            }
            scope.Complete();
         }
      }

      /// <summary>
      /// Copies the header fields and the working copy back onto CurrentStepList, then adds or
      /// updates it in one transaction. Nothing happens while either the object or its lines are
      /// null, for example after a Find clears the form.
      /// </summary>
      private void SaveFormData()
      {
         if (this.CurrentStepListLines != null && this.CurrentStepList != null)
         {
            Collection<TordeniaProductionOrderStepListLine> linesToRollback = new Collection<TordeniaProductionOrderStepListLine>();
            SboBooleanConvertor boolean = new SboBooleanConvertor();

            try
            {
               using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
               {
                  this.CurrentStepList.ParentItemCode = this.m_txtItemToProduce.Value;
                  this.CurrentStepList.Description = this.m_txtDescription.Value;

                  using (SboConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                  {
                     TordeniaProductionOrderStepListProvider provider = new TordeniaProductionOrderStepListProvider(connection);

                     // add new rows to list lines
                     DataRow[] newRows = this.CurrentStepListLines.Select(string.Format("{0} IS NULL", TordeniaDataInternalKey.InternalKeyFieldName), string.Format("{0} ASC", TordeniaProductionOrderStepListLine.SequenceFieldName));
                     for (int i = 0; i < newRows.Length; i++)
                     {
                        // The provider creates each new line for CurrentStepList, and the line is
                        // recorded in linesToRollback so that the catch block can remove it again.
                        TordeniaProductionOrderStepListLine stepListLine = provider.GetNewAddedProductionOrderStepListLine(this.CurrentStepList);
                        stepListLine.Sequence = (int)newRows[i][TordeniaProductionOrderStepListLine.SequenceFieldName];
                        // A new row with no item picked still holds DBNull, so this cast throws
                        // and the catch block removes the lines added so far.
                        stepListLine.ChildItemCode = (string)newRows[i]["ItemCode"];
                        // Convert.ToString turns a DBNull flag, on a new row whose checkbox was
                        // never clicked, into an empty string before the boolean conversion.
                        stepListLine.IsDisassembly = (bool)boolean.ConvertColumnToBOProperty(Convert.ToString(newRows[i][TordeniaProductionOrderStepListLine.IsDisassemblyFieldName]));
                        linesToRollback.Add(stepListLine);
                     }

                     // update old rows with new values
                     Collection<TordeniaProductionOrderStepListLine> lineToBeRemoved = new Collection<TordeniaProductionOrderStepListLine>();

                     foreach (TordeniaProductionOrderStepListLine line in this.CurrentStepList.Lines)
                     {
                        int? internalKey = line.InternalKey;
                        if (internalKey == null)
                        {
                           // all lines with internal key has been proceesed so we can exit
                           break;
                        }

                        // Matches each stored line to its row in the working copy by internal key:
                        // zero matches means the user deleted it, one means its values are copied
                        // back, and more than one throws.
                        DataRow[] rowsToChange = this.CurrentStepListLines.Select(string.Format("{0} = {1}", TordeniaDataInternalKey.InternalKeyFieldName, internalKey.ToString()));
                        switch (rowsToChange.Length)
                        {
                           case 0:
                           {
                              // line exists in the BO but it is not found int the data table it means it has been deleted by the user so we need to remove it from the BO
                              lineToBeRemoved.Add(line);
                           }
                           break;
                           case 1:
                           {
                              line.Sequence = (int)rowsToChange[0][TordeniaProductionOrderStepListLine.SequenceFieldName];
                              line.ChildItemCode = (string)rowsToChange[0]["ItemCode"];
                              line.IsDisassembly = (bool)boolean.ConvertColumnToBOProperty((string)rowsToChange[0][TordeniaProductionOrderStepListLine.IsDisassemblyFieldName]);
                           }
                           break;
                           default:
                              throw new Exception("More then one lines found with the same internal key");
                        }
                     }

                     // Deleted lines are collected first and removed after the loop, so Lines is
                     // not changed while it is being enumerated.
                     foreach (TordeniaProductionOrderStepListLine line in lineToBeRemoved)
                     {
                        this.CurrentStepList.Lines.Remove(line);
                     }

                     // The form mode decides between creating the record and updating the stored
                     // one.
                     if (this.FormMode == SboFormMode.Add)
                     {
                        //add whole step list
                        provider.AddBO(this.CurrentStepList);
                     }
                     else
                     {
                        provider.UpdateBO(this.CurrentStepList, false);
                     }
                     scope.Complete();
                  }
               }
            }
            catch (Exception ex)
            {
               // Removes the lines created in this attempt from the business object; their working
               // copy rows still have null keys, so the next save creates them again instead of
               // duplicating them.
               foreach (TordeniaProductionOrderStepListLine line in linesToRollback)
               {
                  if (linesToRollback.Contains(line))
                  {
                this.CurrentStepList.Lines.Remove(line);
                  }
               }

               // for an out of range entity id show the inner error and throw it further
               var fensanixEx = ex as FensanixException;
               if (fensanixEx != null && fensanixEx.Error.ErrorCode == 41009)
               {
                  this.Parent.SetStatusBarMessage(fensanixEx.Error.InnerErrors[0].ToString(), SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);

                  if (fensanixEx.Error.InnerErrors.Count > 0)
                  {
                     throw new FensanixException(fensanixEx.Error.InnerErrors[0]);
                  }
               }
               // Rethrows the original exception with its stack so that the callers can report it.
               throw;
            }
         }
      }

      /// <summary>
      /// Re-reads the current object's lines from the database, so rows saved just now get their
      /// internal keys in the working copy.
      /// </summary>
      private void ReloadFormData()
      {
         if (this.CurrentStepList != null)
         {
            this.LoadFormData(this.CurrentStepList);
         }
      }

      /// <summary>
      /// Nulls the current object and lines, so RefreshFormData and SaveFormData do nothing until a
      /// record is loaded, then empties the header fields, the matrix and the form data table.
      /// </summary>
      private void ClearFormData()
      {
         this.CurrentStepList = null;
         this.CurrentStepListLines = null;

         this.m_txtItemToProduce.Value = string.Empty;
         this.m_txtDescription.Value = string.Empty;
         this.m_matrixLines.Clear();
         this.m_stepLinesDataTable.Rows.Clear();
      }

      /// <summary>
      /// Both the object and its lines are needed, because the header reads CurrentStepList and the
      /// matrix reads CurrentStepListLines.
      /// </summary>
      private void RefreshFormData()
      {
         if (this.CurrentStepList != null && this.CurrentStepListLines != null)
         {
            this.LoadHeaderInfo();
            this.LoadLineInfo();
         }
      }

      /// <summary>
      /// Rebinds the form data table to the working copy sorted by ascending sequence and then
      /// reloads the matrix. The matrix order therefore always follows the sequence, which the
      /// Delete and Click handlers rely on when they map positions to sequences.
      /// </summary>
      private void LoadLineInfo()
      {
         this.m_stepLinesDataTable.SetDataSourceAndLoad(this.CurrentStepListLines, "", string.Format("{0} ASC", TordeniaProductionOrderStepListLine.SequenceFieldName));

         this.m_matrixLines.Clear();
         this.m_matrixLines.LoadFromDataSource();
      }

      /// <summary>
      /// Locks the parent item field for a loaded record, focuses the editable description, shows
      /// the header values and enables line editing.
      /// </summary>
      private void LoadHeaderInfo()
      {
         this.m_txtDescription.Enabled = true;
         this.m_txtDescription.Active = true;
         this.m_txtItemToProduce.Enabled = false;

         // The item field is bound to this user data source, so its value is set here instead of
         // on the control.
         this.m_itemDS.Value = this.CurrentStepList.ParentItemCode;
         this.m_txtDescription.Value = this.CurrentStepList.Description;
         this.m_btnAdd.Enabled = true;
         this.m_btnDelete.Enabled = true;
         this.m_btnInsert.Enabled = true;
      }

      #endregion

      #region Public properties

      /// <summary>
      /// Set by LoadFormData and cleared by ClearFormData; Previous and Next navigation use its
      /// internal key to find the neighbouring record.
      /// </summary>
      public TordeniaProductionOrderStepList CurrentStepList { get; internal set; }

      /// <summary>
      /// Working copy of the lines; assigning it does not refresh the form, so LoadLineInfo must
      /// run afterwards for the matrix to show the change.
      /// </summary>
      public DataTable CurrentStepListLines
      {
         get
         {
            return m_currentStepListLines;
         }
         internal set
         {
            m_currentStepListLines = value;
         }
      }

      #endregion
   }
}
