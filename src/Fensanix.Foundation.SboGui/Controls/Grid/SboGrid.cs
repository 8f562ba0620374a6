/*
 * Wraps an SAP grid item: row selection, data table binding and query execution, cell colouring
 * and focus, column caption localization, and turning SAP item events into .NET events. All
 * members reach SAP through InternalSboGridObject, which fetches the SAP grid once and caches it.
 * GenerateItemEvents takes each item event together with the owning form. It builds the matching
 * event args, invokes the handlers through the On... methods, and returns false when a handler set
 * Cancel. Columns are exposed through a SboGridColumnCollection that is created in the constructor
 * and bound to this grid.
 */
namespace Fensanix.Foundation.SboGui.Controls.Grid
{
    using System;
    using System.Data;
    using System.Drawing;

    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.Reflection;
    using Fensanix.Foundation.SboGui.Attributes;
    using Fensanix.Foundation.SboGui.Controls;
    using Fensanix.Foundation.SboGui.Data;
    using Fensanix.Foundation.SboGui.Globalization;
    using Fensanix.Foundation.Utilities;

    [SboControl(SboControlType.Grid)]
    public class SboGrid : SboControl
    {
        private global::SAPbouiCOM.Grid m_grid;

        /// <summary>
        /// Raised from GenerateItemEvents; for every event except ChooseFromList, a handler that
        /// sets Cancel makes that method return false.
        /// </summary>
        public event EventHandler<SboLinkPressedEventArgs> LinkPressed;
        public event EventHandler<KeyDownEventArgs> KeyDown;
        public event EventHandler<SboGridEventArgs> Click;
        public event EventHandler<SboGridEventArgs> DoubleClick;
        public event EventHandler<SboGridEventArgs> Validate;
        public event EventHandler<SboChooseFromListEventArgs> ChooseFromList;

        public SboGrid()
        {
            // Created once; the collection resolves the SAP column list lazily through this grid,
            // so building it here does not touch SAP yet.
            this.Columns = new SboGridColumnCollection(this);
        }

        [CLSCompliant(false)]
        public global::SAPbouiCOM.Grid InternalSboGridObject
        {
            get
            {
                // The SAP grid is resolved lazily; the selection and RowCount members below read
                // it through this property.
                return m_grid ?? (m_grid = this.GetSpecificSboItemObject<global::SAPbouiCOM.Grid>());
            }
        }

        /// <summary>
        /// Returns the first row in selection order (ot_SelectionOrder), which is not necessarily
        /// the lowest row number; null when no row is selected.
        /// </summary>
        public int? GetFirstSelectedRow()
        {
            SAPbouiCOM.SelectedRows selectedRows = InternalSboGridObject.Rows.SelectedRows;
            if ((selectedRows).Count > 0)
            {
                return (selectedRows).Item(0, SAPbouiCOM.BoOrderType.ot_SelectionOrder);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns every selected row in selection order; the array is empty when no row is
        /// selected.
        /// </summary>
        public int[] GetSelectedRows()
        {
            SAPbouiCOM.SelectedRows selectedRows = InternalSboGridObject.Rows.SelectedRows;
            int[] selectedRowsNumbers = new int[selectedRows.Count];

            for (int i = 0; i < selectedRowsNumbers.Length; i++)
            {
                selectedRowsNumbers[i] = (selectedRows).Item(i, SAPbouiCOM.BoOrderType.ot_SelectionOrder);
            }

            return selectedRowsNumbers;
        }

        public void SelectRow(int rowNumber)
        {
            (InternalSboGridObject.Rows.SelectedRows).Add(rowNumber);
        }

        public void SelectRows(int fromRowNumber, int numberOfRows)
        {
            (InternalSboGridObject.Rows.SelectedRows).AddRange(fromRowNumber, numberOfRows);
        }

        public void SelectAllRows()
        {
            // Skips AddRange when the grid has no rows, so a range with a zero count is never sent
            // to SAP.
            if (this.RowCount > 0)
            {
                (InternalSboGridObject.Rows.SelectedRows).AddRange(0, this.RowCount);
            }
        }

        public void DeselectRow(int rowNumber)
        {
            (InternalSboGridObject.Rows.SelectedRows).Remove(rowNumber);
        }

        public void DeselectAllRows()
        {
            (InternalSboGridObject.Rows.SelectedRows).Clear();
        }

        public int RowCount
        {
            get
            {
                return (InternalSboGridObject.Rows).Count;
            }
        }

        /// <summary>
        /// Binds the given data table to the grid; ExecuteQueryOnDataTable then runs queries
        /// against it.
        /// </summary>
        public void DataTable(SboDataTable value)
        {
            InternalSboGridObject.DataTable = value.InternalSboDataTableObject;
        }

        /// <summary>
        /// Returns false and does nothing when no data table is bound; otherwise it runs the query
        /// and returns true.
        /// </summary>
        public bool ExecuteQueryOnDataTable(string query)
        {
            if (InternalSboGridObject.DataTable != null)
            {
                System.Diagnostics.Stopwatch sw = null;

                // Timing is measured only while debug logging is on; otherwise the stopwatch stays
                // null.
                if (s_log.IsDebugEnabled)
                {
                    s_log.Debug("ExecuteQueryOnDataTable() - " + query);
                    sw = System.Diagnostics.Stopwatch.StartNew();
                }

                InternalSboGridObject.DataTable.ExecuteQuery(query);

                if (s_log.IsDebugEnabled)
                {
                    sw.Stop();
                    s_log.Debug(string.Format("ExecuteQueryOnDataTable() - Query Execution Time: {0} - {1}", sw.Elapsed, query));
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps a visible grid row to its row in the bound data table;
        /// SetCellFocusForDataTableIndex relies on this mapping to go the other way.
        /// </summary>
        public int GetDataTableRowIndex(int gridRowIndex)
        {
            return InternalSboGridObject.GetDataTableRowIndex(gridRowIndex);
        }

        public SboGridColumnCollection Columns { get; }

        /// <summary>
        /// Redraws the form that holds the grid.
        /// </summary>
        public void Refresh()
        {
            InternalSboItemObject.Form.Update();
        }

        /// <summary>
        /// The SAP enum value is cast directly to SboGridSelectionMode and back, so both enums must
        /// keep the same numeric values. Setting it also redraws the whole form through Refresh.
        /// </summary>
        public SboGridSelectionMode SelectionMode
        {
            get
            {
                return (SboGridSelectionMode)this.InternalSboGridObject.SelectionMode;
            }
            set
            {
                this.InternalSboGridObject.SelectionMode = (SAPbouiCOM.BoMatrixSelect)value;
                this.Refresh();
            }
        }
        
        public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
        {
            // Stays true for event types not handled below, for ChooseFromList, and when a handler
            // throws before Cancel is read.
            bool retVal = true;

            SboItemEventType eventType;

            try
            {
                eventType = e.EventType;

                switch (eventType)
                {
                    case SboItemEventType.KEY_DOWN:
                        KeyDownEventArgs keyDownEvent = new KeyDownEventArgs(e);
                        OnKeyDown(keyDownEvent);
                        // A handler that sets Cancel makes the method return false.
                        retVal = !keyDownEvent.Cancel;
                        break;
                    case SboItemEventType.CLICK:
                        SboGridEventArgs clickevent = new SboGridEventArgs(e);
                        OnClick(clickevent);
                        retVal = !clickevent.Cancel;
                        break;
                    case SboItemEventType.DOUBLE_CLICK:
                        SboGridEventArgs doubleClickEvent = new SboGridEventArgs(e);
                        OnDoubleClick(doubleClickEvent);
                        retVal = !doubleClickEvent.Cancel;
                        break;
                    case SboItemEventType.MATRIX_LINK_PRESSED:
                        SboLinkPressedEventArgs args = new SboLinkPressedEventArgs(e);
                        OnLinkPressed(args);
                        retVal = !args.Cancel;
                        break;
                    case SboItemEventType.VALIDATE:
                        var validateEvent = new SboGridEventArgs(e);
                        OnValidate(validateEvent);
                        retVal = !validateEvent.Cancel;
                        break;
                    case SboItemEventType.CHOOSE_FROM_LIST:
                        // This event has no Cancel check, so retVal stays true.
                        OnChooseFromList(new SboChooseFromListEventArgs(e.InternalSboItemEventObject));
                        break;
                }
            }
            catch (FensanixException ex)
            {
                // A framework exception shows its own error on the status bar through
                // parent.Parent, and the method still returns true.
                s_log.Error("Error when processing event of type '" + e.EventType + "' on Grid '" + this.UniqueID + "'", ex);
                parent.Parent.SetStatusBarErrorMessageLocalized(ex.Error);
            }
            catch (Exception ex)
            {
                // Any other exception is logged and shown with a generic localized message that
                // includes the event type, the grid id and the exception text.
                s_log.Error("Error when processing event of type '" + e.EventType + "' on Grid '" + this.UniqueID + "'", ex);
                parent.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.GridEvent", "Error when processing event of type '{0}' on Grid '{1}'. Error: '{2}'", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, e.EventType.ToString(), this.UniqueID, ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Virtual so that subclasses can act before or instead of the handlers; OnLinkPressed is
        /// private and cannot be overridden.
        /// </summary>
        protected virtual void OnChooseFromList(SboChooseFromListEventArgs e)
        {
            this.ChooseFromList?.Invoke(this, e);
        }

        private void OnLinkPressed(SboLinkPressedEventArgs args)
        {
            this.LinkPressed?.Invoke(this, args);
        }

        protected virtual void OnKeyDown(KeyDownEventArgs e)
        {
            this.KeyDown?.Invoke(this, e);
        }

        protected virtual void OnClick(SboGridEventArgs e)
        {
            this.Click?.Invoke(this, e);
        }

        protected virtual void OnDoubleClick(SboGridEventArgs e)
        {
            this.DoubleClick?.Invoke(this, e);
        }

        protected virtual void OnValidate(SboGridEventArgs e)
        {
            this.Validate?.Invoke(this, e);
        }

        /// <summary>
        /// Sets the background color of grid cell
        /// </summary>
        /// <param name="rowNumber">Row number of the cell to color</param>
        /// <param name="columnIndex">Column number of the cell to color</param>
        /// <param name="backColor">Background color</param>
        public void SetBackColorForCell(int rowNumber, int columnIndex, Color backColor)
        {
            // Swaps red and blue to the BGR integer order and drops alpha, as in the column font colour.
            Color sboColor = System.Drawing.Color.FromArgb(0, backColor.B, backColor.G, backColor.R);
            this.InternalSboGridObject.CommonSetting.SetCellBackColor(rowNumber, columnIndex, sboColor.ToArgb());
        }

        /// <summary>
        /// Sets the font color of grid cell
        /// </summary>
        /// <param name="rowNumber">Row number of the cell to color</param>
        /// <param name="columnIndex">Column number of the cell to color</param>
        /// <param name="fontColor">Font color</param>
        public void SetFontColorForCell(int rowNumber, int columnIndex, Color fontColor)
        {
            // Uses the same BGR conversion as SetBackColorForCell. For Color.Red (255, 0, 0) the
            // swapped colour is FromArgb(0, 0, 0, 255), and ToArgb gives 255.
            Color sboColor = System.Drawing.Color.FromArgb(0, fontColor.B, fontColor.G, fontColor.R);
            this.InternalSboGridObject.CommonSetting.SetCellFontColor(rowNumber, columnIndex, sboColor.ToArgb());
        }

        public void HideTextForCell(int row, int column)
        {
            // Writes a fixed grey with alpha 0 (ToArgb 0x00E7E7E7) as the font colour and sets the
            // font size to 1.
            Color hideColor = System.Drawing.Color.FromArgb(0, 231, 231, 231);
            this.InternalSboGridObject.CommonSetting.SetCellFontColor(row, column, hideColor.ToArgb());
            this.InternalSboGridObject.CommonSetting.SetCellFontSize(row, column, 1);
        }

        public void UnhideTextForCell(int row, int column)
        {
            // Writes colour 0 and font size -1 rather than restoring earlier values, so a font
            // colour set earlier with SetFontColorForCell is lost.
            this.InternalSboGridObject.CommonSetting.SetCellFontColor(row, column, 0);
            this.InternalSboGridObject.CommonSetting.SetCellFontSize(row, column, -1);
        }

        /// <summary>
        /// Allows to set cell focus for a grid based on data table row index
        /// </summary>
        /// <param name="dataTableRowIndex">data table row index</param>
        /// <param name="column">column</param>
        /// <returns>success</returns>
        public bool SetCellFocusForDataTableIndex(int dataTableRowIndex, int column)
        {
            // Scans grid rows in order and focuses the first one whose data table row matches.
            // Returns false when no row maps to dataTableRowIndex; with RowCount 0 the loop never
            // runs and the result is false.
            for (int idx = 0; idx < this.RowCount; idx++)
            {
                if (this.GetDataTableRowIndex(idx) == dataTableRowIndex)
                {
                    this.InternalSboGridObject.SetCellFocus(idx, column);
                    return true;
                }
            }
            return false;
        }

        public void LocalizeColumns(TordeniaDictionary<string, string> columnLocalizationKeys, SboLocalizer screenLocalizer)
        {
            // Uses each column's current caption as the lookup key and replaces it with the
            // localized message; captions without a key stay as they are. Because the key is the
            // current caption, a second call matches only captions that are still unchanged.
            foreach (SAPbouiCOM.GridColumn col in this.InternalSboGridObject.Columns)
            {
                SAPbouiCOM.ColumnTitle ct = col.TitleObject;
                string locKey;
                if (columnLocalizationKeys.TryGetValue(ct.Caption, out locKey))
                {
                    ct.Caption = LocalizerHelper.GetMessage(screenLocalizer, locKey);
                }
            }
        }
    }
}
