/*
 * Hosts a WinForms grid supplied by a subclass and adds optional up/down scroll buttons, per-row
 * command columns and a control overlaid on each row. The base DataGrid returns null for the inner
 * grid, the buttons and their images, so each member checks for null and a subclass overrides
 * those properties. On load, RowCommands become image or button columns tagged with their command,
 * and handlers on the inner grid forward command clicks and cell clicks as DataGrid events. When
 * ControlRowRenderer is set, each row's post-paint creates or reuses a control kept in the row's
 * Tag, lays it over the row bounds, colours it by selection and active state, and fills it from
 * the row's cell values. GetControlData rebuilds that control state for the selected rows into a
 * flat string dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui.Extensions;

namespace Fensanix.Foundation.WinGui
{
    /// <summary>
    /// Composite control whose grid behaviour depends on a subclass overriding
    /// DataGridViewInternal; in this class that property is null, so grid-backed getters return
    /// fallbacks and setters do nothing.
    /// </summary>
    public class DataGrid : UserControl
    {
        /// <summary>
        /// Disposed in Dispose when non-null; InitializeComponent here does not create it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Raised through OnRowRendererMouseClick when an overlay implementing IRowRenderer reports
        /// a click; the sender is that overlay, not this grid.
        /// </summary>
        public event EventHandler<RowRendererEventArgs> RowRendererMouseClick;
        /// <summary>
        /// Checked by HandleButtonUpClick; EnableButtons sets it true only while row 0 is scrolled
        /// out of view.
        /// </summary>
        private bool m_btnUpClickEnabled = true;
        /// <summary>
        /// Checked by HandleButtonDownClick; EnableButtons clears it once the last row is displayed
        /// and the visible range reaches the end.
        /// </summary>
        private bool m_btnDownClickEnabled = true;
        /// <summary>
        /// Read once, in OnLoad, by AddCommandRows; commands added after load get no column.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Collection<DataGridRowCommand> RowCommands { get; } = new Collection<DataGridRowCommand>();

        /// <summary>
        /// Static, so one value is shared by every DataGrid in the process; it is read from the app
        /// config on first access and never read again.
        /// </summary>
        private static bool? s_usePageScrollingOnButtonUpDown;
        /// <summary>
        /// appSettings key whose value must parse with bool.TryParse, such as "false" or "True"; a
        /// missing or unparsable value means true.
        /// </summary>
        const string GRID_NAVIGATION_BY_PAGE = "Fensanix.Grid.NavigationByPage";

        public DataGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Re-raised from the inner grid's RowCommandClicked with the same command and row index,
        /// but with this DataGrid as sender.
        /// </summary>
        public event EventHandler<DataGridRowCommandEventArgs> RowCommandClicked;
        /// <summary>
        /// Raised only through OnSelectionChanged, which passes its own sender argument along.
        /// </summary>
        public event EventHandler<EventArgs> SelectionChanged;
        /// <summary>
        /// Raised by OnSelectionChangedClick, which tag_MouseDown calls after an overlay click
        /// toggles a row's selection.
        /// </summary>
        public event EventHandler<DataGridRowClickedEventArgs> SelectionChangedClick;
        /// <summary>
        /// Forwarded from the inner grid's CellClick with the inner grid as sender, so handlers
        /// should not assume sender is this control.
        /// </summary>
        public event DataGridViewCellEventHandler CellClick;

        /// <summary>
        /// Public, non-virtual view of the inner grid typed as the framework base class; hidden
        /// from designer serialization so it is never persisted.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Windows.Forms.DataGridView DataGridView
        {
            get { return this.DataGridViewInternal; }
        }

        /// <summary>
        /// Extension point where a subclass returns its hosted grid; it is read many times per
        /// call, so an override should return the same instance each time.
        /// </summary>
        protected virtual DataGridView DataGridViewInternal
        {
            get { return null; }
        }
        /// <summary>
        /// Without an inner grid the getter reports false, whatever DefaultValue says, and the
        /// setter is ignored.
        /// </summary>
        [DefaultValue(true)]
        public bool MultiSelect
        {
            get
            {
                return this.DataGridViewInternal != null && this.DataGridView.MultiSelect;
            }
            set
            {
                if (this.DataGridViewInternal != null)
                {
                    this.DataGridViewInternal.MultiSelect = value;
                }
            }
        }

        /// <summary>
        /// Consulted only in tag_MouseDown: when true, clicking the overlay of the only selected
        /// row deselects it.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowNoSelection { get; set; }

        /// <summary>
        /// Read-only, so DefaultValue only informs the designer; the value comes from the shared
        /// static cache.
        /// </summary>
        [DefaultValue(true)]
        public bool UsePageScrollingOnButtonUpDown
        {
            get
            {
                // Lazy initialisation on the first access from any instance.
                if(!s_usePageScrollingOnButtonUpDown.HasValue)
                {
                    bool value;
                    // AppSettings yields null for a missing key, and TryParse fails on null, so a
                    // missing key falls through to true.
                    if(bool.TryParse(ConfigurationManager.AppSettings[GRID_NAVIGATION_BY_PAGE], out value))
                    {
                        s_usePageScrollingOnButtonUpDown = value;
                    }
                    else
                    {
                        s_usePageScrollingOnButtonUpDown = true;
                    }
                }

                return s_usePageScrollingOnButtonUpDown.Value;
            }
        }
        /// <summary>
        /// Overridden to expose the up button whose Image SetUpClickEnabled swaps; when null only
        /// the enabled flag changes.
        /// </summary>
        protected virtual Button ButtonUp
        {
            get
            {
                return null;
            }
        }

        protected virtual Button ButtonDown
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The Nav images form enabled/disabled pairs for the two buttons; a null image clears the
        /// button's Image.
        /// </summary>
        protected virtual Image NavUpImage
        {
            get { return null; }
        }

        protected virtual Image NavUpDisabledImage
        {
            get { return null; }
        }

        protected virtual Image NavDownImage
        {
            get { return null; }
        }

        protected virtual Image NavDownDisabledImage
        {
            get { return null; }
        }

        /// <summary>
        /// Recomputes both button flags and images from which rows are displayed; this class calls
        /// it after every button scroll.
        /// </summary>
        protected void EnableButtons()
        {
            DataGridView dataGridView = this.DataGridViewInternal;
            if(null == dataGridView)
            {
                return;
            }
            // With zero or one row there is nothing to scroll, so both buttons are disabled.
            if(dataGridView.RowCount > 1)
            {
                SetUpClickEnabled(!dataGridView.Rows[0].Displayed);
                // Down is disabled only when the last row is displayed and first displayed index
                // plus fully displayed rows reaches the row count. Example: 20 rows, first 15,
                // rows 15–19 fully shown: 15+5=20 >= 20, disabled; if row 19 is only partly shown,
                // DisplayedRowCount(false) gives 4, 19 < 20, still enabled.
                bool displayedAll = dataGridView.Rows[dataGridView.RowCount - 1].Displayed && ((dataGridView.FirstDisplayedScrollingRowIndex + dataGridView.DisplayedRowCount(false)) >= dataGridView.Rows.Count);
                SetDownClickEnabled(!displayedAll);
            }
            else
            {
                SetDownClickEnabled(false);
                SetUpClickEnabled(false);
            }
        }

        /// <summary>
        /// Stores the flag that HandleButtonUpClick checks and shows the matching image; the flag
        /// is kept even when no button exists.
        /// </summary>
        private void SetUpClickEnabled(bool enabled)
        {
            m_btnUpClickEnabled = enabled;
            if (this.ButtonUp != null)
            {
                this.ButtonUp.Image = enabled ? this.NavUpImage : this.NavUpDisabledImage;
            }
        }

        private void SetDownClickEnabled(bool enabled)
        {
            m_btnDownClickEnabled = enabled;
            if (this.ButtonDown != null)
            {
                this.ButtonDown.Image = enabled ? this.NavDownImage : this.NavDownDisabledImage;
            }
        }

        /// <summary>
        /// Entry point for a subclass's up-button handler; does nothing while the flag is off, so a
        /// click on a "disabled" image is ignored.
        /// </summary>
        protected void HandleButtonUpClick()
        {
            if(!m_btnUpClickEnabled)
            {
                return;
            }

            DataGridView dataGridView = this.DataGridViewInternal;
            if(null == dataGridView)
            {
                return;
            }

            if(UsePageScrollingOnButtonUpDown)
            {
                // Page up moves back by the number of fully visible rows, clamped at 0. Example:
                // first 12, 5 visible gives 7; first 3 gives max(0, -2) = 0.
                dataGridView.FirstDisplayedScrollingRowIndex = Math.Max(0, dataGridView.FirstDisplayedScrollingRowIndex - dataGridView.DisplayedRowCount(false));
            }
            else
            {
                // Single-row mode steps back one row unless already at the top.
                if (dataGridView.FirstDisplayedScrollingRowIndex > 0)
                {
                    --dataGridView.FirstDisplayedScrollingRowIndex;
                }
            }

            // Refresh both buttons so the flags match the new visible range.
            EnableButtons();
        }

        protected void HandleButtonDownClick()
        {
            if (!m_btnDownClickEnabled)
            {
                return;
            }

            DataGridView dataGridView = this.DataGridViewInternal;
            if (null == dataGridView)
            {
                return;
            }

            if (UsePageScrollingOnButtonUpDown)
            {
                // Page down moves forward by the visible row count, clamped to the last index.
                // Example: 30 rows, first 20, 8 visible gives min(29, 28) = 28.
                dataGridView.FirstDisplayedScrollingRowIndex = Math.Min(dataGridView.RowCount - 1, dataGridView.FirstDisplayedScrollingRowIndex + dataGridView.DisplayedRowCount(false));
            }
            else
            {
                // Single-row mode steps forward one row until the last row is the first displayed.
                if (dataGridView.FirstDisplayedScrollingRowIndex < dataGridView.Rows.Count - 1)
                {
                    ++dataGridView.FirstDisplayedScrollingRowIndex;
                }
            }

            EnableButtons();
        }

        /// <summary>
        /// Pass-through to the inner grid's colour for active, unselected even rows in
        /// RowPostPaint; without an inner grid the getter returns a fixed fallback and the setter
        /// is dropped.
        /// </summary>
        public Color ActiveBackGroundColor
        {
            get
            {
                if(this.DataGridViewInternal != null)
                {
                    return this.DataGridViewInternal.ActiveBackgroundColor;
                }

                return Color.FromArgb(245, 40, 40);
            }

            set
            {
                if (this.DataGridViewInternal != null)
                {
                    this.DataGridViewInternal.ActiveBackgroundColor = value;
                }
            }
        }

        /// <summary>
        /// Same as ActiveBackGroundColor, but for active, unselected odd rows.
        /// </summary>
        public Color ActiveAlternateBackGroundColor
        {
            get
            {
                if (this.DataGridViewInternal != null)
                {
                    return this.DataGridViewInternal.ActiveAlternateBackgroundColor;
                }

                return Color.FromArgb(255, 70, 70);
            }

            set
            {
                if (this.DataGridViewInternal != null)
                {
                    this.DataGridViewInternal.ActiveAlternateBackgroundColor = value;
                }
            }
        }

        /// <summary>
        /// Rebinding also clears overlay controls so that rows of the new source do not reuse them.
        /// </summary>
        public object DataSource
        {
            get
            {
                if(this.DataGridViewInternal == null)
                {
                    return null;
                }

                return this.DataGridView.DataSource;
            }
            set
            {
                if (this.DataGridViewInternal != null)
                {
                    // Walks from the end because disposing a child removes it from Controls, which
                    // would shift indices still to be visited.
                    for(int i = this.DataGridView.Controls.Count - 1; i > 0; --i)
                    {
                        if(this.DataGridView.Controls[i] is IRowRenderer)
                        {
                            this.DataGridView.Controls[i].Dispose();
                        }
                    }

                    // RowPostPaint recreates an overlay for any row whose Tag is empty or holds a
                    // disposed control.
                    this.DataGridView.DataSource = value;
                }
            }
        }

        public DataGridViewHeaderBorderStyle ColumnHeadersBorderStyle
        {
            get
            {
                if(this.DataGridViewInternal == null)
                {
                    return DataGridViewHeaderBorderStyle.None;
                }

                return this.DataGridView.ColumnHeadersBorderStyle;
            }
            set
            {
                if (this.DataGridViewInternal != null)
                {
                    this.DataGridView.ColumnHeadersBorderStyle = value;
                }
            }
        }

        /// <summary>
        /// Without an inner grid the getter reports 4 as a fallback height.
        /// </summary>
        public int ColumnHeadersHeight
        {
            get
            {
                if (this.DataGridViewInternal == null)
                {
                    return 4;
                }

                return this.DataGridView.ColumnHeadersHeight;
            }
            set
            {
                if (this.DataGridViewInternal != null)
                {
                    this.DataGridView.ColumnHeadersHeight = value;
                }
            }
        }

        public bool ColumnHeadersVisible
        {
            get
            {
                if(this.DataGridViewInternal == null)
                {
                    return true;
                }

                return this.DataGridView.ColumnHeadersVisible;
            }
            set
            {
                if (this.DataGridViewInternal != null)
                {
                    this.DataGridView.ColumnHeadersVisible = value;
                }
            }
        }

        /// <summary>
        /// When null, RowPostPaint does nothing and GetControlData returns an empty dictionary. It
        /// is hidden from the designer, so it has to be assigned in code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridControlRowRenderer ControlRowRenderer
        {
            get;
            set;
        }

        /// <summary>
        /// Command columns are added before sorting is turned off, so they become not sortable too;
        /// the inner grid's handlers are attached here rather than in the constructor because the
        /// subclass's grid is used.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Adds columns whose Tag is the command; the inner grid's OnCellMouseDown maps a click
            // on such a column back to it.
            AddCommandRows();

            if (this.DataGridViewInternal != null)
            {
                this.DataGridViewInternal.CellClick += this.DataGridViewInternal_CellClick;
                this.DataGridViewInternal.RowCommandClicked += this.DataGridViewInternal_RowCommandClicked;
                this.DataGridViewInternal.RowPostPaint += this.DataGridViewInternal_RowPostPaint;
                this.DataGridViewInternal.RowStateChanged += DataGridViewInternal_RowStateChanged;
                this.DataGridViewInternal.Scroll += DataGridViewInternal_Scroll;
                this.DataGridViewInternal.RowHeightChanged += DataGridViewInternal_RowHeightChanged;
                this.DataGridViewInternal.ColumnWidthChanged += DataGridViewInternal_ColumnWidthChanged;
            }

            if (this.DataGridViewInternal != null)
            {
                // Every column, command columns included, is made not sortable, so clicking a
                // header does not reorder rows.
                foreach (var column in this.DataGridView.Columns)
                {
                    ((DataGridViewColumn)column).SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }

            base.OnLoad(e);
        }


        /// <summary>
        /// Returning without calling base means parent containers, the form included, never see
        /// Enter as a dialog key from this control.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // With current state of Win Gui we should not process enter key as dialog
            if (keyData == Keys.Return)
            {
                return false;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Only in single-select mode with at least one row: every command key forces a row to be
        /// selected and made current, and Up/Down move the selection here. Example: 10 rows, row 9
        /// selected, Down: no move, cancel stays false, so base processing still runs.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool cancel = false;
            DataGridView dataGrid = this.DataGridViewInternal;
            if (dataGrid == null)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            if (!dataGrid.MultiSelect && dataGrid.Rows.Count > 0)
            {
                int selectedRangeRow;

                // With nothing selected, any command key selects row 0 without consuming the key.
                if (dataGrid.SelectedRows.Count == 0)
                {
                    selectedRangeRow = 0;
                }
                else
                {
                    // The first selected row is the anchor; single-select mode allows at most one.
                    selectedRangeRow = dataGrid.SelectedRows[0].Index;
                    if (keyData == Keys.Up && selectedRangeRow > 0)
                    {
                        --selectedRangeRow;
                        // Marks the key consumed so base handling does not move the selection a
                        // second time.
                        cancel = true;
                    }
                    else if (keyData == Keys.Down && selectedRangeRow < dataGrid.Rows.Count - 1)
                    {
                        ++selectedRangeRow;
                        cancel = true;
                    }
                }

                // The current cell goes to the first visible column because CurrentCell cannot be
                // set to a hidden cell; with no visible column it is left as is.
                dataGrid.Rows[selectedRangeRow].Selected = true;
                for (int j = 0; j < dataGrid.Columns.Count; j++)
                {
                    if (dataGrid.Columns[j].Visible)
                    {
                        dataGrid.CurrentCell = dataGrid.Rows[selectedRangeRow].Cells[j];
                        break;
                    }
                }
            }

            // True when an arrow moved the selection; otherwise the key goes on through the base
            // chain.
            return cancel || base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Turns each command with a non-empty Name into a column; null commands are skipped. An
        /// image gives an image column, otherwise a button column shows DisplayText on every row.
        /// </summary>
        private void AddCommandRows()
        {
            if (this.DataGridViewInternal == null)
            {
                return;
            }

            foreach (DataGridRowCommand command in this.RowCommands)
            {
                if (command != null && !string.IsNullOrEmpty(command.Name))
                {
                    DataGridViewColumn column;
                    if (command.DisplayImage != null)
                    {
                        column = new DataGridViewImageColumn
                        {
                            Image = command.DisplayImage
                        };
                    }
                    else
                    {
                        column = new DataGridViewButtonColumn
                        {
                            Text = command.DisplayText,
                            UseColumnTextForButtonValue = true
                        };
                    }

                    // Fixed 50-pixel width that auto-sizing will not change.
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    column.DisplayIndex = command.DisplayIndex;
                    // The Tag carries the command so the inner grid can raise RowCommandClicked
                    // for clicks in this column.
                    column.Tag = command;
                    column.Width = 50;

                    this.DataGridView.Columns.Add(column);
                }
            }
        }

        /// <summary>
        /// No-op without subscribers; otherwise re-raises with this control as sender.
        /// </summary>
        private void OnRowCommandClicked(DataGridRowCommand command, int rowIndex)
        {
            if (null == this.RowCommandClicked)
            {
                return;
            }

            var eventArgs = new DataGridRowCommandEventArgs(command, rowIndex);
            this.RowCommandClicked(this, eventArgs);
        }

        /// <summary>
        /// Virtual so subclasses can call or extend it; the given sender is passed along, not this.
        /// </summary>
        protected virtual void OnSelectionChanged(object sender, EventArgs e)
        {
            this.SelectionChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Public, so callers can raise SelectionChangedClick for a row index; tag_MouseDown calls
        /// it after each toggle.
        /// </summary>
        public void OnSelectionChangedClick(int rowIndex)
        {
            if (null == this.SelectionChangedClick)
            {
                return;
            }

            var eventArgs = new DataGridRowClickedEventArgs(rowIndex);
            this.SelectionChangedClick(this, eventArgs);
        }

        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            this.CellClick?.Invoke(sender, e);
        }

        private void DataGridViewInternal_RowCommandClicked(object sender, DataGridRowCommandEventArgs e)
        {
            OnRowCommandClicked(e.Command, e.RowIndex);
        }

        private void DataGridViewInternal_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            OnCellClick(sender, e);
        }

        /// <summary>
        /// Keeps a control overlaid on each painted row: it lives in the row's Tag and as a child
        /// of the inner grid, is created on first paint or when the old one was disposed, and is
        /// repositioned and recoloured on every paint.
        /// </summary>
        private void DataGridViewInternal_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (this.ControlRowRenderer == null) return;
            var dataGridView = (DataGridView) sender;

            Rectangle rect = e.RowBounds;
            DataGridViewRow gridRow = dataGridView.Rows[e.RowIndex];

            var gridRowTag = gridRow.Tag as Control;
            // A row keeps its overlay across paints; an empty Tag or a disposed overlay, as after
            // DataSource rebinding, gets a new instance.
            if (gridRow.Tag == null || gridRowTag != null && gridRowTag.IsDisposed)
            {
                gridRowTag = this.ControlRowRenderer.CreateNewControlInstance();
                ISupportInitialize supportInitialise = gridRowTag as ISupportInitialize;

                // Controls implementing ISupportInitialize get data bindings from each mapped
                // property to the cell's Value with source updates disabled; other controls are
                // filled by SetControlProperties at the end instead.
                if (supportInitialise != null)
                {
                    // Paired with EndInit at the end of the method, in both the create and the
                    // reuse path.
                    supportInitialise.BeginInit();
                    gridRowTag.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.Never;
                    foreach (var propertyMapping in this.ControlRowRenderer.PropertyMappings)
                    {
                        gridRowTag.DataBindings.Add(propertyMapping.ControlPropertyName, gridRow.Cells[propertyMapping.GridColumnName],
                                                   "Value", true);
                    }
                }

                dataGridView.Controls.Add(gridRowTag);
                // The overlay covers the row's cells and receives its clicks, so its mouse-down
                // drives row selection.
                gridRowTag.MouseDown += tag_MouseDown;
                gridRow.Tag = gridRowTag;
                var rowRenderer = gridRowTag as IRowRenderer;
                if (rowRenderer != null)
                {
                    // IRowRenderer overlays are told their row, and their click event is relayed
                    // as RowRendererMouseClick.
                    rowRenderer.DataGridViewRow = gridRow;
                    rowRenderer.RowRendererMouseClick += OnRowRendererMouseClick;
                }
            }
            else
            {
                // Reused overlay: only begin initialisation; its bindings already exist.
                ISupportInitialize supportInitialise = gridRowTag as ISupportInitialize;
                if (supportInitialise != null)
                {
                    supportInitialise.BeginInit();
                }
            }

            // Sized to the full row bounds on each paint; the Scroll, RowHeightChanged and
            // ColumnWidthChanged handlers invalidate the grid so overlays follow those changes.
            gridRowTag.Location = new Point(rect.Left, rect.Top);
            gridRowTag.Width = rect.Width;
            gridRowTag.Height = rect.Height;
            gridRowTag.Visible = true;

            // Selected rows take the grid's selection colours, alternating by even and odd index;
            // the overlay's own Tag records whether its row was selected at this paint.
            if ((gridRow.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
            {
                if ((gridRow.Index % 2) == 0)
                {
                    gridRowTag.BackColor = dataGridView.DefaultCellStyle.SelectionBackColor;
                }
                else
                {
                    gridRowTag.BackColor = dataGridView.AlternatingRowsDefaultCellStyle.SelectionBackColor;
                }

                gridRowTag.Tag = true;
            }
            else
            {
                // Unselected rows use the active colours when the overlay is an IRenderControl
                // whose IsActive() is true. Example: row 3 active gives
                // ActiveAlternateBackgroundColor; row 4 not active gives
                // DefaultCellStyle.BackColor.
                bool isActive = false;

                //if row is active, paint it with different color
                var cell = gridRowTag as IRenderControl;
                if (cell != null)
                {
                    isActive = cell.IsActive();
                }

                if ((gridRow.Index % 2) == 0)
                {
                    gridRowTag.BackColor = isActive ? dataGridView.ActiveBackgroundColor : dataGridView.DefaultCellStyle.BackColor;
                }
                else
                {
                    gridRowTag.BackColor = isActive ? dataGridView.ActiveAlternateBackgroundColor : dataGridView.AlternatingRowsDefaultCellStyle.BackColor;
                }

                gridRowTag.Tag = false;
            }

            // Unbound overlays are refreshed on every paint by reflection from a column-name to
            // cell-value map of the whole row; bound ones only finish initialisation.
            if (!(gridRowTag is ISupportInitialize))
            {
                IDictionary<string, object> currentRowPropertyValues = new TordeniaDictionary<string, object>();
                foreach (DataGridViewCell gridRowCell in gridRow.Cells)
                {
                    currentRowPropertyValues.Add(dataGridView.Columns[gridRowCell.ColumnIndex].Name, gridRowCell.Value);
                }

                this.ControlRowRenderer.SetControlProperties(gridRowTag, currentRowPropertyValues);
            }
            else
            {
                ISupportInitialize supportInitialise = gridRowTag as ISupportInitialize;
                supportInitialise.EndInit();
            }
        }

        /// <summary>
        /// Scans all rows for the one whose Tag is the clicked overlay, toggles its selection,
        /// raises SelectionChangedClick, then raises this control's MouseDown with coordinates
        /// relative to the overlay.
        /// </summary>
        private void tag_MouseDown(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            foreach (DataGridViewRow row in DataGridViewInternal.Rows)
            {
                if (control == row.Tag)
                {
                    // Every click toggles, so even the last selected row can be deselected.
                    if (AllowNoSelection)
                    {
                        row.Selected = !row.Selected;
                        OnSelectionChangedClick(row.Index);
                        break;
                    }
                    else
                    {
                        // ignore clicks on already selected items
                        if (row.Selected && DataGridViewInternal.SelectedRows.Count == 1)
                        {
                            break;
                        }

                        // With several rows selected a click can still deselect this one; a lone
                        // selected row is protected by the check above.
                        row.Selected = !row.Selected;
                        OnSelectionChangedClick(row.Index);
                        break;
                    }
                }
            }

            // Runs even when no row owns the overlay or the click was ignored.
            this.OnMouseDown(e);
        }

        /// <summary>
        /// A width change moves cells, so the whole grid is repainted and each RowPostPaint
        /// repositions its overlay.
        /// </summary>
        private static void DataGridViewInternal_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            ((DataGridView)sender).Invalidate();
        }

        /// <summary>
        /// A height change shifts the rows below it, so every overlay must be repositioned.
        /// </summary>
        private static void DataGridViewInternal_RowHeightChanged(object sender, DataGridViewRowEventArgs e)
        {
            ((DataGridView)sender).Invalidate();
        }

        /// <summary>
        /// Scrolling moves every row, and the repaint moves overlays with them.
        /// </summary>
        private static void DataGridViewInternal_Scroll(object sender, ScrollEventArgs e)
        {
            ((DataGridView) sender).Invalidate();
        }

        /// <summary>
        /// Hides an overlay when its row leaves the displayed state and shows it again when the row
        /// returns; rows whose Tag is not a Control are ignored.
        /// </summary>
        private static void DataGridViewInternal_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            var dataGridView = (DataGridView)sender;
            var tag = e.Row.Tag as Control;
            if (tag == null)
            {
                return;
            }

            tag.Visible = (e.Row.State & DataGridViewElementStates.Displayed) == DataGridViewElementStates.Displayed;
            dataGridView.Invalidate();
        }

        /// <summary>
        /// Virtual so subclasses can intercept overlay clicks; passes the overlay as sender.
        /// </summary>
        protected virtual void OnRowRendererMouseClick(object sender, RowRendererEventArgs e)
        {
            RowRendererMouseClick?.Invoke(sender, e);
        }

        /// <summary>
        /// Fills one scratch overlay with each selected row's values and reads its component values
        /// back. Keys get a "SelectedRow" prefix and values from several rows are joined with "|".
        /// Example: rows 2 and 5 selected give "SelectedRow" = "2|5".
        /// </summary>
        public TordeniaDictionary<string, string> GetControlData()
        {
            TordeniaDictionary<string, string> result = new TordeniaDictionary<string, string>();

            if (this.ControlRowRenderer == null)
            {
                return result;
            }

            // One instance is reused for every row and is never added to a parent.
            Control control = this.ControlRowRenderer.CreateNewControlInstance();

            int i = 0;
            foreach (DataGridViewRow row in this.DataGridView.Rows)
            {
                // Incremented before the selection test, so i is the 1-based row position counted
                // over all rows.
                i++;

                if (!DataGridView.SelectedRows.Contains(row))
                {
                    continue;
                }

                IDictionary<string, object> currentRowPropertyValues = new TordeniaDictionary<string, object>();
                foreach (DataGridViewCell gridRowCell in row.Cells)
                {
                    currentRowPropertyValues.Add(this.DataGridView.Columns[gridRowCell.ColumnIndex].Name,
                                                 gridRowCell.Value);
                }

                // No data bindings are made here; values always go through SetControlProperties,
                // with BeginInit/EndInit around it when supported.
                ISupportInitialize supportInitialise = control as ISupportInitialize;
                if (supportInitialise != null)
                {
                    supportInitialise.BeginInit();
                }

                this.ControlRowRenderer.SetControlProperties(control, currentRowPropertyValues);
                if (supportInitialise != null)
                {
                    supportInitialise.EndInit();
                }

                TordeniaDictionary<string, string> rowStateValues = control.GetComponentValuesByName();

                // The position goes in before the row's values, so the nth "|" segment of each key
                // belongs to the nth selected row when every row yields the same keys.
                AddValueByKey(result, "SelectedRow", i.ToString());
                foreach (var item in rowStateValues)
                {
                    AddValueByKey(result, "SelectedRow" + item.Key, item.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Appends to an existing entry with a "|" separator, otherwise creates it. Example:
        /// existing "3", adding "7" gives "3|7".
        /// </summary>
        private static void AddValueByKey(TordeniaDictionary<string, string> result, string keyToSearch, string valueToAdd)
        {
            string commandValue;
            if (result.TryGetValue(keyToSearch, out commandValue))
            {
                result[keyToSearch] = commandValue + "|" + valueToAdd;
            }
            else
            {
                result[keyToSearch] = valueToAdd;
            }
        }

        /// <summary>
        /// Records this control's Name in Utilities.ControlToFocus before focusing. Control.Focus
        /// is not virtual, so a call made through a Control reference skips the recording.
        /// </summary>
        public bool Focus()
        {
            Utilities.ControlToFocus = this.Name;
            return base.Focus();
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
        /// AutoScaleMode None means the control is not rescaled for font or DPI changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "DataGrid";
            this.Size = new Size(640, 480);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Describes the overlay control: a Control type built with its parameterless constructor, plus
    /// column-to-property mappings used either as data bindings or as reflection assignments.
    /// </summary>
    public class DataGridControlRowRenderer
    {
        /// <summary>
        /// Receives a warning for each property assignment that fails in SetControlProperties.
        /// </summary>
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Type m_controlType;
        public Collection<DataGridControlRowRendererPropertyMapping> PropertyMappings { get; } = new Collection<DataGridControlRowRendererPropertyMapping>();

        /// <summary>
        /// Activator.CreateInstance later needs a public parameterless constructor on this type and
        /// throws without one.
        /// </summary>
        public DataGridControlRowRenderer(Type controlType)
        {
            Validate.IsNotNull(controlType, "controlType");
            Validate.IsOfType(controlType, "controlType", typeof(Control));

            m_controlType = controlType;
        }

        internal Control CreateNewControlInstance()
        {
            return (Control) Activator.CreateInstance(m_controlType);
        }

        /// <summary>
        /// For each mapping whose column is in the values, finds the public instance property with
        /// the mapped name and assigns the converted value. Absent columns or properties are
        /// skipped without notice; conversion or assignment errors are logged and skipped.
        /// </summary>
        internal void SetControlProperties(Control control, IDictionary<string, object> propertyValues)
        {
            PropertyInfo[] controlProperties = control.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var propertyMapping in PropertyMappings)
            {
                if (!propertyValues.ContainsKey(propertyMapping.GridColumnName))
                {
                    continue;
                }

                foreach (var controlProperty in controlProperties)
                {
                    if (controlProperty.Name != propertyMapping.ControlPropertyName)
                    {
                        continue;
                    }

                    var value = propertyValues[propertyMapping.GridColumnName];
                    try
                    {
                        // A database null becomes a plain null for the property.
                        if (DBNull.Value.Equals(value))
                        {
                            controlProperty.SetValue(control, null, null);
                        }
                        else
                        {
                            Type propertyType = controlProperty.PropertyType;
                            // A Nullable<T> property is reduced to T so the switch matches it.
                            // Example: an int? property and a cell value of 5m go through
                            // Convert.ToInt32 to the boxed int 5.
                            if (propertyType.IsGenericType
                                && propertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                            {
                                var nullableConverter = new NullableConverter(propertyType);
                                propertyType = nullableConverter.UnderlyingType;
                            }

                            object typedValue;
                            // Only these numeric types and string are converted; bool, DateTime
                            // and other types take the raw value, which must already fit. Convert
                            // rounds to even, so 2.5 to Int32 gives 2 and 3.5 gives 4.
                            switch (Type.GetTypeCode(propertyType))
                            {
                                case TypeCode.Int16:
                                    typedValue = Convert.ToInt16(value);
                                    break;
                                case TypeCode.Int32:
                                    typedValue = Convert.ToInt32(value);
                                    break;
                                case TypeCode.Int64:
                                    typedValue = Convert.ToInt64(value);
                                    break;
                                case TypeCode.UInt16:
                                    typedValue = Convert.ToUInt16(value);
                                    break;
                                case TypeCode.UInt32:
                                    typedValue = Convert.ToUInt32(value);
                                    break;
                                case TypeCode.UInt64:
                                    typedValue = Convert.ToUInt64(value);
                                    break;
                                case TypeCode.Double:
                                    typedValue = Convert.ToDouble(value);
                                    break;
                                case TypeCode.Decimal:
                                    typedValue = Convert.ToDecimal(value);
                                    break;
                                case TypeCode.Single:
                                    typedValue = Convert.ToSingle(value);
                                    break;
                                case TypeCode.String:
                                    typedValue = Convert.ToString(value);
                                    break;
                                default:
                                    typedValue = value;
                                    break;
                            }

                            controlProperty.SetValue(control, typedValue, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        // One failing property does not stop the remaining mappings.
                        s_log.WarnFormat("SetControlProperties -- Failed to set control property '{0}' -- Exception: {1}", controlProperty.Name, ex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pairs a grid column Name, the key into a row's Cells or value map, with a control property
    /// name; both are read each time the mapping is used.
    /// </summary>
    public class DataGridControlRowRendererPropertyMapping
    {
        private string m_gridColumnName;
        private string m_controlPropertyName;

        public DataGridControlRowRendererPropertyMapping(string gridColumnName, string controlPropertyName)
        {
            m_gridColumnName = gridColumnName;
            m_controlPropertyName = controlPropertyName;
        }

        public string GridColumnName
        {
            get
            {
                return m_gridColumnName;
            }
            set
            {
                m_gridColumnName = value;
            }
        }

        public string ControlPropertyName
        {
            get
            {
                return m_controlPropertyName;
            }
            set
            {
                m_controlPropertyName = value;
            }
        }
    }

    /// <summary>
    /// Defines a per-row command column; a non-null DisplayImage takes precedence over DisplayText,
    /// and Name must be non-empty for a column to be created.
    /// </summary>
    public class DataGridRowCommand
    {
        private string m_name;
        private string m_displayText;
        private Image m_displayImage;
        /// <summary>
        /// Assigned to the column's DisplayIndex in AddCommandRows; -1 unless set.
        /// </summary>
        private int m_displayIndex = -1;

        public DataGridRowCommand()
        {
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public string DisplayText
        {
            get
            {
                return m_displayText;
            }
            set
            {
                m_displayText = value;
            }
        }

        public Image DisplayImage
        {
            get
            {
                return m_displayImage;
            }
            set
            {
                m_displayImage = value;
            }
        }

        public int DisplayIndex
        {
            get
            {
                return m_displayIndex;
            }
            set
            {
                m_displayIndex = value;
            }
        }
    }

    /// <summary>
    /// Carries the command whose column was clicked and the row index from the mouse-down.
    /// </summary>
    public class DataGridRowCommandEventArgs : EventArgs
    {
        private int m_rowIndex;
        private DataGridRowCommand m_command;

        public DataGridRowCommandEventArgs(DataGridRowCommand command, int rowIndex)
        {
            m_command = command;
            m_rowIndex = rowIndex;
        }

        public DataGridRowCommand Command
        {
            get
            {
                return m_command;
            }
        }

        public int RowIndex
        {
            get
            {
                return m_rowIndex;
            }
        }
    }

    /// <summary>
    /// Inner grid that reports clicks on command columns as RowCommandClicked, toggles row
    /// selection on cell mouse-down, ignores Enter and draws a two-pixel border.
    /// </summary>
    public class DataGridView : System.Windows.Forms.DataGridView
    {
        private Color m_activeBackgroundColor;
        private Color m_activeAlternateBackgroundColor;

        public event EventHandler<DataGridRowCommandEventArgs> RowCommandClicked;

        public DataGridView()
        {
            // Double-buffered user painting; Selectable off keeps the grid itself from taking
            // focus.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, false);

            // Default active colours read by the outer DataGrid's RowPostPaint.
            m_activeBackgroundColor = ColorTranslator.FromHtml("#FAE3D2");
            m_activeAlternateBackgroundColor = ColorTranslator.FromHtml("#FBCFAD");
        }

        /// <summary>
        /// After normal painting, draws two nested one-pixel rectangles at the edge in the colour
        /// RoundedRectanglePainter.ResolveBackgroundColor gives for this grid. Width - 1 and Height
        /// - 1 keep the right and bottom lines inside the client area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (Pen borderPen = new Pen(RoundedRectanglePainter.ResolveBackgroundColor(this)))
            {
                Rectangle borderRectangle = new Rectangle(0, 0, Width - 1, Height - 1);
                e.Graphics.DrawRectangle(borderPen, borderRectangle);
                e.Graphics.DrawRectangle(borderPen, Rectangle.Inflate(borderRectangle, -1, -1));
            }
        }

        /// <summary>
        /// Base is not called, so the grid's own mouse-down handling does not run; header cells,
        /// with index -1, do nothing. Command columns raise only RowCommandClicked; other cells
        /// raise CellClick and toggle the row.
        /// </summary>
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                DataGridViewColumn column = this.Columns[e.ColumnIndex];
                DataGridRowCommand command = column.Tag as DataGridRowCommand;
                if (command != null)
                {
                    OnRowCommandClicked(command, e.RowIndex);
                }
                else
                {
                    DataGridViewCellEventArgs cellClickEventArgs = new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex);
                    OnCellClick(cellClickEventArgs);
                    // a column tagged true fires the event but skips selecting the row
                    if (!(column.Tag is bool) || !(bool)column.Tag)
                    {
                        DataGridViewRow row = this.Rows[e.RowIndex];
                        // A toggle, so a second mouse-down on a selected row deselects it.
                        row.Selected = !row.Selected;
                    }
                }
            }
        }

        /// <summary>
        /// Empty override: base key-down handling does not run and KeyDown subscribers are never
        /// notified.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // ENTER key handle is not needed here
        }

        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // With current state of Win Gui we should not process enter key as dialog
            if (keyData == Keys.Return)
            {
                return false;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Enter is reported as unhandled here, so the grid does not move to the next row on Enter.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // With current state of Win Gui we should not process enter key as dialog
            if (e.KeyCode == Keys.Return)
            {
                return false;
            }

            return base.ProcessDataGridViewKey(e);
        }

        /// <summary>
        /// No-op without subscribers; the outer DataGrid subscribes in its OnLoad.
        /// </summary>
        private void OnRowCommandClicked(DataGridRowCommand command, int rowIndex)
        {
            if (null == this.RowCommandClicked)
            {
                return;
            }

            DataGridRowCommandEventArgs eventArgs = new DataGridRowCommandEventArgs(command, rowIndex);
            this.RowCommandClicked(this, eventArgs);
        }

        /// <summary>
        /// Plain storage read during the outer grid's row painting; a new value shows only after
        /// the next repaint.
        /// </summary>
        public Color ActiveBackgroundColor
        {
            get
            {
                return m_activeBackgroundColor;
            }

            set
            {
                m_activeBackgroundColor = value;
            }
        }

        public Color ActiveAlternateBackgroundColor
        {
            get
            {
                return m_activeAlternateBackgroundColor;
            }
            set
            {
                m_activeAlternateBackgroundColor = value;
            }
        }
    }
}
