/*
 * Wraps a SAP Business One UI matrix item. The COM Matrix is fetched on first use of
 * InternalSboMatrixObject and cached, and most members forward to it. GenerateItemEvents receives
 * item events from the form, raises the matching public event and turns a handler's Cancel into a
 * false return. Exceptions are logged and shown on the status bar instead of propagating. Cells
 * are wrapped through the column collection. AddColumnsToMatrixFromDataTable creates
 * data-table-bound columns and records a map from data-table column ids to matrix column ids.
 * ClearColumns resets that map and GetColumnIDFromDataTableColumnID reads it.
 */
using System;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Data;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    [SboControl(SboControlType.Matrix)]
    public class SboMatrix : SboControl
    {
        /// <summary>
        /// Keys are data-table column UniqueIDs and values are the matrix column ids created for
        /// them. AddColumnsToMatrixFromDataTable checks it so that a data-table column never gets a
        /// second matrix column, and ClearColumns empties it along with the columns.
        /// </summary>
        private TordeniaDictionary<string, string> m_linkDatatableColumnToMatrixColumn = new TordeniaDictionary<string, string>();

        /// <summary>
        /// Cache for the COM matrix; it stays null until InternalSboMatrixObject is first read.
        /// </summary>
        private SAPbouiCOM.Matrix m_matrix;
        private SboMatrixColumnCollection m_columns;

        /// <summary>
        /// Represents the method that will handle the Click event on a Matrix control.
        /// </summary>
        public event EventHandler<SboMatrixEventArgs> Click;

        /// <summary>
        /// Represents the method that will handle the Double Click event on a Matrix control.
        /// </summary>
        public event EventHandler<SboMatrixEventArgs> DoubleClick;

        /// <summary>
        /// Represents the method that will handle the selection change event on a Matrix control's combo.
        /// </summary>
        public event EventHandler<SboMatrixEventArgs> ComboBoxSelect;

        public event EventHandler<KeyDownEventArgs> KeyDown;

        public event EventHandler<SboMatrixEventArgs> Validate;

        public event EventHandler<SboLinkPressedEventArgs> LinkPressed;

        public event EventHandler<SboChooseFromListEventArgs> ChooseFromList;

        /// <summary>
        /// Fetches the typed COM object once through GetSpecificSboItemObject and reuses it on
        /// every later access.
        /// </summary>
        [CLSCompliant(false)]
        public SAPbouiCOM.Matrix InternalSboMatrixObject
        {
            get
            {
                if (m_matrix == null)
                {
                    m_matrix = GetSpecificSboItemObject<SAPbouiCOM.Matrix>();
                }
                return m_matrix;
            }
        }

        public void SetBackColorForCell(int rowNumber, int columnIndex, System.Drawing.Color backColor)
        {
            // FromArgb(0, B, G, R) swaps red and blue, so the packed int holds red in its lowest byte
            // and blue in the third, with alpha 0. Example: Color.Red (255, 0, 0) becomes
            // 0x000000FF.
            System.Drawing.Color backcolorModified = System.Drawing.Color.FromArgb(0, backColor.B, backColor.G, backColor.R);
            InternalSboMatrixObject.CommonSetting.SetCellBackColor(rowNumber, columnIndex, backcolorModified.ToArgb());
        }

        /// <summary>
        /// Uses the same red/blue swap as SetBackColorForCell. Example: Color.Blue (0, 0, 255)
        /// becomes FromArgb(0, 255, 0, 0), which packs to 0x00FF0000.
        /// </summary>
        public void SetFontColorForCell(int rowNumber, int columnIndex, System.Drawing.Color fontColor)
        {
            System.Drawing.Color fontColorModified = System.Drawing.Color.FromArgb(0, fontColor.B, fontColor.G, fontColor.R);
            InternalSboMatrixObject.CommonSetting.SetCellFontColor(rowNumber, columnIndex, fontColorModified.ToArgb());
        }

        /// <summary>
        /// Returns -1 when no cell has focus, otherwise the focused row index. The focus is queried
        /// from COM once for the null check and again for the value.
        /// </summary>
        public int ActiveRow
        {
            get
            {
                if (InternalSboMatrixObject.GetCellFocus() == null)
                    return -1;

                return InternalSboMatrixObject.GetCellFocus().rowIndex;
            }
        }

        /// <summary>
        /// Returns null when nothing has focus or the focused column index is -1. Otherwise it maps
        /// the numeric index to the column's UniqueID through Columns.
        /// </summary>
        public string ActiveColumn
        {
            get
            {
                if (InternalSboMatrixObject.GetCellFocus() == null)
                    return null;

                int columnIndex = InternalSboMatrixObject.GetCellFocus().ColumnIndex;

                if (columnIndex == -1)
                    return null;

                return Columns[columnIndex].UniqueID;
            }
        }

        /// <summary>
        /// Needs both a focused row and a non-empty column id. Each read of ActiveRow and
        /// ActiveColumn queries focus again. The cell is built by the non-generic GetCell, so its
        /// type follows the column's CellType.
        /// </summary>
        public SboMatrixCell ActiveCell
        {
            get
            {
                if (ActiveRow != -1 && ActiveColumn != null && ActiveColumn.Length != 0)
                {
                    return GetCell(ActiveColumn, ActiveRow);
                }
                else
                {
                    return null;
                }
            }
        }

        public SboMatrix()
            : base()
        {
            // The column collection is created once and tied to this matrix, so Columns never
            // returns null.
            m_columns = new SboMatrixColumnCollection(this);
        }

        /// <summary>
        /// Gets or sets the selection mode of Matrix control.
        /// </summary>
        public SboMatrixSelectionMode SelectionMode
        {
            // Both directions are plain enum casts, so SboMatrixSelectionMode and BoMatrixSelect
            // must share numeric values.
            get { return (SboMatrixSelectionMode)InternalSboMatrixObject.SelectionMode; }
            set { InternalSboMatrixObject.SelectionMode = (BoMatrixSelect)value; }
        }

        /// <summary>
        /// Gets the columns of this Matrix.
        /// </summary>
        public SboMatrixColumnCollection Columns
        {
            get { return m_columns; }
        }

        /// <summary>
        /// Delete specified row.
        /// </summary>
        public void DeleteRow(int rowNumber)
        {
            InternalSboMatrixObject.DeleteRow(rowNumber);
        }

        /// <summary>
        /// Adds a blank line before the last row of a Matrix control.
        /// </summary>
        public void AddRow()
        {
            // Adds one row, passing the current RowCount as the position; on an empty matrix that
            // position is 0.
            InternalSboMatrixObject.AddRow(1, InternalSboMatrixObject.RowCount);
        }

        /// <summary>
        /// Adds given number of blank lines before a row.
        /// </summary>
        public void AddRow(int position)
        {
            AddRow(1, position);
        }

        /// <summary>
        /// Adds a given number of blank lines before a row.
        /// </summary>
        public void AddRow(int count, int position)
        {
            InternalSboMatrixObject.AddRow(count, position);
        }

        /// <summary>
        /// Gets the number of rows in the Matrix.
        /// </summary>
        public int RowCount
        {
            get { return InternalSboMatrixObject.RowCount; }
        }

        /// <summary>
        /// Selects a row in the matrix.
        /// </summary>
        public void SelectRow(int row)
        {
            SelectRow(row, false);
        }

        /// <summary>
        /// Row 0 is ignored and no COM call is made. Any other row is selected with select set to
        /// true and multiSelect passed through.
        /// </summary>
        public void SelectRow(int row, bool multiSelect)
        {
            if (row != 0)
            {
                InternalSboMatrixObject.SelectRow(row, true, multiSelect);
            }
        }

        /// <summary>
        /// Returns true unless a handler sets Cancel on KEY_DOWN, CLICK, MATRIX_LINK_PRESSED or
        /// VALIDATE. The args of COMBO_SELECT, DOUBLE_CLICK and CHOOSE_FROM_LIST are never read
        /// back, and other event types are ignored. If a handler throws, the assignment from Cancel
        /// is skipped, so the method returns true.
        /// </summary>
        public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
        {
            bool returnValue = true;

            try
            {
                switch (e.EventType)
                {
                    case SboItemEventType.KEY_DOWN:
                        {
                            KeyDownEventArgs args = new KeyDownEventArgs(e);
                            OnKeyDown(args);
                            returnValue = !args.Cancel;
                            break;
                        }
                    case SboItemEventType.COMBO_SELECT:
                        {
                            OnComboBoxSelect(e);
                            break;
                        }
                    case SboItemEventType.CLICK:
                        {
                            SboMatrixEventArgs args = new SboMatrixEventArgs(e);
                            OnClick(args);
                            returnValue = !args.Cancel;
                            break;
                        }
                    case SboItemEventType.DOUBLE_CLICK:
                        {
                            OnDoubleClick(e);
                            break;
                        }
                    case SboItemEventType.MATRIX_LINK_PRESSED:
                        {
                            SboLinkPressedEventArgs args = new SboLinkPressedEventArgs(e);
                            OnLinkPressed(args);
                            returnValue = !args.Cancel;
                            break;
                        }
                    case SboItemEventType.VALIDATE:
                        {
                            SboMatrixEventArgs args = new SboMatrixEventArgs(e);
                            OnValidate(args);
                            returnValue = !args.Cancel;
                            break;
                        }
                    case SboItemEventType.CHOOSE_FROM_LIST:
                        {
                            OnChooseFromList(new SboChooseFromListEventArgs(e.InternalSboItemEventObject));
                            break;
                        }
                }
            }
            catch (FensanixException ex)
            {
                s_log.Error(string.Format("Error when processing event of type '{0}' on Matrix '{1}'", e.EventType.ToString(), UniqueID), ex);
                // A FensanixException carries its own localized message, which is shown as is.
                parent.Parent.SetStatusBarErrorMessageLocalized(ex.Error);
            }
            catch (COMException ex)
            {
                s_log.Error(string.Format("Error when processing event of type '{0}' on Matrix '{1}'", e.EventType.ToString(), UniqueID), ex);

                // COM errors with code -7650 are only logged. Every other COM error is also shown
                // on the status bar.
                if (ex.ErrorCode != -7650)
                {
                    parent.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.MatrixEvent",
                            "Error when processing event of type '{0}' on Matrix '{1}'. Error: '{2}'",
                            SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error,
                             e.EventType.ToString(), UniqueID, ex.Message);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is logged and reported with the generic localized
                // MatrixEvent message, including the exception text.
                s_log.Error(string.Format("Error when processing event of type '{0}' on Matrix '{1}'", e.EventType.ToString(), UniqueID), ex);
                parent.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.MatrixEvent",
                    "Error when processing event of type '{0}' on Matrix '{1}'. Error: '{2}'",
                    SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error,
                    e.EventType.ToString(), UniqueID, ex.Message);
            }

            return returnValue;
        }

        /// <summary>
        /// Private, unlike OnClick and the other raisers, so subclasses cannot override link
        /// handling.
        /// </summary>
        private void OnLinkPressed(SboLinkPressedEventArgs args)
        {
            if (LinkPressed != null)
            {
                LinkPressed(this, args);
            }
        }

        /// <summary>
        /// The args object is created only when at least one handler is subscribed.
        /// </summary>
        private void OnComboBoxSelect(ItemEventArgs e)
        {
            if (ComboBoxSelect != null)
            {
                SboMatrixEventArgs args = new SboMatrixEventArgs(e);
                ComboBoxSelect(this, args);
            }
        }

        /// <summary>
        /// Subclasses may override to react before or instead of subscribers; the event is raised
        /// only if the override calls the base method.
        /// </summary>
        protected virtual void OnClick(SboMatrixEventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }

        protected virtual void OnDoubleClick(ItemEventArgs e)
        {
            if (DoubleClick != null)
            {
                SboMatrixEventArgs args = new SboMatrixEventArgs(e);
                DoubleClick(this, args);
            }
        }

        protected virtual void OnChooseFromList(SboChooseFromListEventArgs e)
        {
            if (ChooseFromList != null)
            {
                ChooseFromList(this, e);
            }
        }

        protected virtual void OnKeyDown(KeyDownEventArgs e)
        {
            if (KeyDown != null)
            {
                KeyDown(this, e);
            }
        }

        protected virtual void OnValidate(SboMatrixEventArgs e)
        {
            if (Validate != null)
            {
                Validate(this, e);
            }
        }

        #region Forgarolista elemei

        /// <summary>
        /// Row 0 yields null. A row above RowCount is clamped to the last row: with RowCount 5, row
        /// 8 reads row 5. On an empty matrix any positive row becomes 0 and is passed on. The
        /// caller's T is used whatever the column's CellType is, and null is returned when the
        /// column yields no COM cell.
        /// </summary>
        public T GetCell<T>(string ColumnUid, int rowNumber) where T : SboMatrixCell, new()
        {
            if (rowNumber == 0)
            {
                return default(T);
            }
            else if (rowNumber > InternalSboMatrixObject.RowCount)
            {
                rowNumber = InternalSboMatrixObject.RowCount;
            }

            var column = Columns[ColumnUid];

            T returnValue = new T();
            returnValue.InternalSboCellObject = column.GetInternalSboCellObject(rowNumber);
            if (returnValue.InternalSboCellObject != null)
            {
                return returnValue;
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Follows the same row rules as GetCell&lt;T&gt;, but the wrapper type comes from
        /// column.CellType through Activator. That type therefore needs a public parameterless
        /// constructor.
        /// </summary>
        public SboMatrixCell GetCell(string ColumnUid, int rowNumber)
        {
            if (rowNumber == 0)
            {
                return null;
            }
            else if (rowNumber > InternalSboMatrixObject.RowCount)
            {
                rowNumber = InternalSboMatrixObject.RowCount;
            }

            var column = Columns[ColumnUid];

            SboMatrixCell returnValue = (SboMatrixCell)Activator.CreateInstance(column.CellType);
            returnValue.InternalSboCellObject = column.GetInternalSboCellObject(rowNumber);
            if (returnValue.InternalSboCellObject != null)
            {
                return returnValue;
            }
            else
            {
                return null;
            }
        }

        public int GetFirstSelectedMatrixRow()
        {
            // Searches from 0 and subtracts 1, so a selection is returned zero-based: a selected
            // row 3 gives 2. Any negative outcome is collapsed to -1 below.
            int rowNo = GetNextSelectedRow(0, BoOrderType.ot_RowOrder) - 1;

            // if there is no selected row anywhere, then rowNo will be -1
            // eventhough we set here a -1, we would like to make sure 
            // that it is equal to -1. If there were an unintentional initial
            // unselected row as the matrix's first row, NextSelectedRow = 0,
            // decreased by 1, equals -1. We want to negate this effect for
            // those developers who forget to set NextSelectedRow to 1 before 
            // retrieving the row number.
            if (rowNo < 0)
            {
                rowNo = -1;
            }

            return rowNo;
        }

        /// <summary>
        /// Always passes true, so a warning is shown when no row can be found.
        /// </summary>
        public int GetRealSelectedRow(SboForm parent)
        {
            return GetRealSelectedRow(parent, true);
        }
        public int GetRealSelectedRow(SboForm parent, bool showSelectRowMessage)
        {
            // Adds the 1 back, so the result is a one-based row number. If no row is selected, the
            // row of the focused cell is used instead.
            int selectedRow = GetFirstSelectedMatrixRow() + 1;

            if (selectedRow < 1)
            {
                CellPosition cellFocus = GetCellFocus();
                if (cellFocus != null)
                {
                    selectedRow = cellFocus.rowIndex;
                }
            }

            // The warning is only a message: the value below 1 is still returned. Example: nothing
            // selected and no focus gives -1 + 1 = 0, the warning is shown, and 0 is returned.
            if (selectedRow < 1 & showSelectRowMessage)
            {
                parent.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.SelectRow", "Select row first!", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Warning);
            }

            return selectedRow;
        }

        /// <summary>
        /// Returns the COM result unchanged, without the -1 adjustment done by
        /// GetFirstSelectedMatrixRow.
        /// </summary>
        public int GetNextSelectedMatrixRow(int firstRow = 0)
        {
            return InternalSboMatrixObject.GetNextSelectedRow(firstRow, BoOrderType.ot_RowOrder);
        }

        public void Clear()
        {
            InternalSboMatrixObject.Clear();
        }

        public void LoadFromDataSource()
        {
            InternalSboMatrixObject.LoadFromDataSource();
        }

        public void FlushToDataSource()
        {
            InternalSboMatrixObject.FlushToDataSource();
        }

        /// <summary>
        /// Clears all selections
        /// </summary>        
        public void ClearSelections()
        {
            InternalSboMatrixObject.ClearSelections();
        }

        #endregion

        #region SAP style

        /// <summary>
        /// Gets or sets the description of the control.
        /// </summary>
        public string Description
        {
            // Reads and writes the generic item object, not the matrix-specific one.
            get { return InternalSboItemObject.Description; }
            set { InternalSboItemObject.Description = value; }
        }

        /// <summary>
        /// Writes a light grey font colour, packed with alpha 0 like the other colour setters, and
        /// shrinks the font to size 1 in the given cell.
        /// </summary>
        public void HideTextForCell(int row, int column)
        {
            System.Drawing.Color fontColor = System.Drawing.Color.FromArgb(0, 231, 231, 231);

            InternalSboMatrixObject.CommonSetting.SetCellFontColor(row, column, fontColor.ToArgb());

            InternalSboMatrixObject.CommonSetting.SetCellFontSize(row, column, 1);
        }

        /// <summary>
        /// Undoes HideTextForCell by writing font colour 0 and font size -1 to the same cell.
        /// </summary>
        public void UnhideTextForCell(int row, int column)
        {
            InternalSboMatrixObject.CommonSetting.SetCellFontColor(row, column, 0);

            InternalSboMatrixObject.CommonSetting.SetCellFontSize(row, column, -1);
        }

        /// <summary>
        /// Matrix column ids are the prefix plus a running counter that starts at the current
        /// column count. Example: prefix "C" on an empty matrix with the dummy flag gives an
        /// unbound "C0", then "C1", "C2" for the data-table columns. Data-table columns already
        /// mapped are skipped, so a repeat call adds only new columns. Their ids continue from the
        /// new column count.
        /// </summary>
        public void AddColumnsToMatrixFromDataTable(SboDataTable dataTable, string prefix, bool addFirstDummyColumn)
        {
            int columnCounter = Columns.Count;

            // This id is used only by the dummy column. The dummy column is added only when the
            // matrix has no columns yet.
            string columnID = $"{prefix}{columnCounter.ToString()}";

            if (addFirstDummyColumn && Columns.Count == 0)
            {
                Columns.Add<SboMatrixEditTextColumn>(columnID);
                columnCounter++;
            }

            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                SboDataTableColumn column = dataTable.Columns[i];

                if (!m_linkDatatableColumnToMatrixColumn.ContainsKey(column.UniqueID))
                {
                    columnID = $"{prefix}{columnCounter.ToString()}";

                    SboMatrixEditTextColumn sboColumn = Columns.Add<SboMatrixEditTextColumn>(columnID);

                    // Each new column is bound to the data-table column, titled with its id and
                    // given width 100.
                    sboColumn.BindDataTable(dataTable.UniqueID, column.UniqueID);
                    sboColumn.Title = column.UniqueID;
                    sboColumn.Width = 100;
                    if (column.UniqueID.EndsWith("_")) //we mark hidden columns with the "_" suffix
                        sboColumn.InternalSboColumnObject.Visible = false;
                    columnCounter++;
                    // Recording the pair makes later calls skip this column and lets
                    // GetColumnIDFromDataTableColumnID find it.
                    m_linkDatatableColumnToMatrixColumn.Add(column.UniqueID, columnID);
                }
            }

            // Reloads the matrix so the new bindings show the data-table contents.
            LoadFromDataSource();
        }

        /// <summary>
        /// Both are cleared together, so the map never points at removed columns and the next
        /// AddColumnsToMatrixFromDataTable call recreates every column.
        /// </summary>
        public void ClearColumns()
        {
            Columns.Clear();
            m_linkDatatableColumnToMatrixColumn.Clear();
        }

        /// <summary>
        /// Looks up the id as given, then with a "_" suffix for columns added as hidden. Example:
        /// "Price" finds the column created for "Price_".
        /// </summary>
        public string GetColumnIDFromDataTableColumnID(string dataTableUniqueID)
        {
            string result;
            if (!m_linkDatatableColumnToMatrixColumn.TryGetValue(dataTableUniqueID, out result))
                //try to find the marked version of the column
                m_linkDatatableColumnToMatrixColumn.TryGetValue(dataTableUniqueID + "_", out result);

            return result;
        }

        public void AutoResizeColumns()
        {
            InternalSboMatrixObject.AutoResizeColumns();
        }

        public void ClearRowData(int rowNum)
        {
            InternalSboMatrixObject.ClearRowData(rowNum);
        }

        [CLSCompliant(false)]
        public CommonSetting CommonSetting
        {
            get { return InternalSboMatrixObject.CommonSetting; }
        }

        [CLSCompliant(false)]
        public CellPosition GetCellFocus()
        {
            return InternalSboMatrixObject.GetCellFocus();
        }

        public object GetCellSpecific(object columnIndex, int rowIndex)
        {
            return InternalSboMatrixObject.GetCellSpecific(columnIndex, rowIndex);
        }

        public void GetLineData(int rowNum)
        {
            InternalSboMatrixObject.GetLineData(rowNum);
        }

        [CLSCompliant(false)]
        public int GetNextSelectedRow(int firstRow, BoOrderType orderType)
        {
            return InternalSboMatrixObject.GetNextSelectedRow(firstRow, orderType);
        }

        public string GetSchema()
        {
            return InternalSboMatrixObject.GetSchema();
        }

        public bool IsRowSelected(int rowNum)
        {
            return InternalSboMatrixObject.IsRowSelected(rowNum);
        }

        [CLSCompliant(false)]
        public Item Item
        {
            get { return InternalSboMatrixObject.Item; }
        }

        [CLSCompliant(false)]
        public BoMatrixLayoutType Layout
        {
            get
            {
                return InternalSboMatrixObject.Layout;
            }
            set
            {
                InternalSboMatrixObject.Layout = value;
            }
        }

        public void LoadFromDataSourceEx(bool rebuildMatrix)
        {
            InternalSboMatrixObject.LoadFromDataSourceEx(rebuildMatrix);
        }

        /// <summary>
        /// Unlike SelectRow(row, multiSelect), this overload has no guard for row 0 and passes
        /// select as given.
        /// </summary>
        public void SelectRow(int rowNum, bool select, bool multiSelect)
        {
            InternalSboMatrixObject.SelectRow(rowNum, select, multiSelect);
        }

        [CLSCompliant(false)]
        public string SerializeAsXML(BoMatrixXmlSelect matrixXmlSelect)
        {
            return InternalSboMatrixObject.SerializeAsXML(matrixXmlSelect);
        }

        public void SetCellFocus(int rowIndex, int columnIndex)
        {
            InternalSboMatrixObject.SetCellFocus(rowIndex, columnIndex);
        }

        public void SetCellWithoutValidation(int rowNum, string strColUID, string value)
        {
            InternalSboMatrixObject.SetCellWithoutValidation(rowNum, strColUID, value);
        }

        public void SetLineData(int rowNum)
        {
            InternalSboMatrixObject.SetLineData(rowNum);
        }

        /// <summary>
        /// Gets or sets the tab order of the control.
        /// </summary>
        public int TabOrder
        {
            get { return InternalSboMatrixObject.TabOrder; }
            set { InternalSboMatrixObject.TabOrder = value; }
        }

        public int VisualRowCount
        {
            get { return InternalSboMatrixObject.VisualRowCount; }
        }
        #endregion
    }
}
