/*
 * Wraps an inner grid returned by an override of DataGridViewInternal; while that is null,
 * properties fall back to fixed values and setters do nothing. On load it adds a column per
 * RowCommand, subscribes to the inner grid's events and turns off sorting. With a
 * ControlRowRenderer set, each painted row gets a hosted control kept in the row's Tag, placed
 * over the row, coloured by selection or active state and filled from the cells; scroll, resize
 * and row state events invalidate the grid so these controls follow. Clicks on them toggle row
 * selection and raise SelectionChangedClick, and GetControlData reads selected rows back through
 * the renderer.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Security.Principal;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.WinGui.Extensions;


namespace Fensanix.Foundation.WinGui
{
    /// <summary />
    public class DataGrid : UserControl
    {
        /// <summary>
        /// App settings key that UsePageScrollingOnButtonUpDown parses as a bool.
        /// </summary>
        private const string GRID_NAVIGATION_BY_PAGE = "Fensanix.Grid.NavigationByPage";
        /// <summary>
        /// Static cache of that setting: null until the first read, then shared by all DataGrid
        /// instances without reading the config again.
        /// </summary>
        private static bool? s_usePageScrollingOnButtonUpDown = null;

        /// <summary>
        /// Designer container; Dispose disposes it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Collection<DataGridRowCommand> RowCommands { get; } = new Collection<DataGridRowCommand>();

        /// <summary>
        /// Raised by OnRowRendererMouseClick, which forwards clicks from the IRowRenderer controls
        /// that RowPostPaint attaches to rows.
        /// </summary>
        public event EventHandler<RowRendererEventArgs> RowRendererMouseClick;
        
        /// <summary />
        public DataGrid()
        {
            this.InitializeComponent();
        }

        /// <summary />
        public event EventHandler<DataGridRowCommandEventArgs> RowCommandClicked;

        /// <summary />
        public event EventHandler<EventArgs> SelectionChanged;

        /// <summary />
        public event EventHandler<DataGridRowClickedEventArgs> SelectionChangedClick;

        /// <summary />
        public event DataGridViewCellEventHandler CellClick;

        /// <summary>
        /// Exposes the inner grid to code as a plain WinForms DataGridView, hidden from the
        /// designer and from serialization; it is null when DataGridViewInternal is not overridden.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Windows.Forms.DataGridView DataGridView
        {
            get
            {
                return this.DataGridViewInternal;
            }
        }

        /// <summary />
        protected virtual DataGridView DataGridViewInternal
        {
            // Derived classes return the real grid here; most members of this class check it for
            // null and fall back when it is missing.
            get { return null; }
        }

        [DefaultValue(true)]
        public bool MultiSelect
        {
            // Reports false when there is no inner grid, even though the designer default is true.
            get { return this.DataGridViewInternal != null && this.DataGridView.MultiSelect; }
            set
            {
                if (this.DataGridViewInternal != null)
                {
                    this.DataGridViewInternal.MultiSelect = value;
                }
            }
        }

        [DefaultValue(false)]
        public bool AllowNoSelection { get; set; }

        [DefaultValue(true)]
        public bool UsePageScrollingOnButtonUpDown
        {
            get
            {
                // Read only once: "false" gives false, while a missing or unparsable value such as
                // "no" gives true.
                if (!s_usePageScrollingOnButtonUpDown.HasValue)
                {
                    string configValue = ConfigurationManager.AppSettings[GRID_NAVIGATION_BY_PAGE];
                    if (bool.TryParse(configValue, out bool v))
                    {
                        s_usePageScrollingOnButtonUpDown = v;
                    }
                    else
                    {
                        s_usePageScrollingOnButtonUpDown = true; // default value
                    }
                }
                return s_usePageScrollingOnButtonUpDown.Value;
            }
        }

        /// <summary />
        public Color ActiveBackGroundColor
        {
            get
            {
                if (this.DataGridViewInternal != null)
                {
                    return this.DataGridViewInternal.ActiveBackgroundColor;
                }
                else
                {
                    // Fixed colours stand in when there is no inner grid, and the setter then
                    // discards the assigned value.
                    return Color.FromArgb(245, 40, 40);
                }
            }
            set
            {
                if (this.DataGridViewInternal != null)
                {
                    this.DataGridViewInternal.ActiveBackgroundColor = value;
                }
            }
        }

        /// <summary />
        public Color ActiveAlternateBackGroundColor
        {
            get
            {
                if (this.DataGridViewInternal != null)
                {
                    return this.DataGridViewInternal.ActiveAlternateBackgroundColor;
                }
                else
                {
                    return Color.FromArgb(255, 70, 70);
                }
            }
            set
            {
                if (this.DataGridViewInternal != null)
                {
                    this.DataGridViewInternal.ActiveAlternateBackgroundColor = value;
                }
            }
        }

        public object DataSource
        {
            get
            {
                if (this.DataGridViewInternal == null)
                {
                    return null;
                }
                else
                {
                    return this.DataGridView.DataSource;
                }
            }
            set
            {
                if (this.DataGridViewInternal != null)
                {
                    // Walks from the last index down to 1, because disposing a child control
                    // removes it from Controls and would shift later indices in a forward loop.
                    for (int i = this.DataGridView.Controls.Count - 1; i > 0; i--)
                    {
                        if (this.DataGridView.Controls[i] is IRowRenderer)
                        {
                            // NOTE: We don't need to de-register event handler in Dispose, because the parent handler isn't registered anyway.
                            this.DataGridView.Controls[i].Dispose();
                        }
                    }

                    // Rows of the new source start with no Tag, so RowPostPaint creates fresh
                    // hosted controls for them.
                    this.DataGridView.DataSource = value;
                }
            }
        }

        /// <summary />
        public DataGridViewHeaderBorderStyle ColumnHeadersBorderStyle
        {
            get
            {
                if(this.DataGridViewInternal == null)
                {
                    return DataGridViewHeaderBorderStyle.None;
                }
                else
                {
                    return this.DataGridView.ColumnHeadersBorderStyle;
                }
            }
            set
            {
                if (this.DataGridViewInternal != null)
                {
                    this.DataGridView.ColumnHeadersBorderStyle = value;
                }
            }
        }

        /// <summary />
        public int ColumnHeadersHeight
        {
            get
            {
                if (this.DataGridViewInternal == null)
                {
                    // Reports 4 as the header height when there is no inner grid.
                    return 4;
                }
                else
                {
                    return this.DataGridView.ColumnHeadersHeight;
                }
            }
            set
            {
                if (this.DataGridViewInternal != null)
                {
                    this.DataGridView.ColumnHeadersHeight = value;
                }
            }
        }

        /// <summary />
        public bool ColumnHeadersVisible
        {
            get
            {
                if (this.DataGridViewInternal == null)
                {
                    return true;
                }
                else
                {
                    return this.DataGridView.ColumnHeadersVisible;
                }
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
        /// When this is null, RowPostPaint draws no hosted controls and GetControlData returns an
        /// empty dictionary.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridControlRowRenderer ControlRowRenderer { get; set; }

        /// <summary />
        protected override void OnLoad(EventArgs e)
        {
            // Command columns are added first so that the sort-mode loop below covers them too,
            // and before base.OnLoad so that Load handlers already see them.
            this.AddCommandRows();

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
                foreach (DataGridViewColumn column in this.DataGridView.Columns)
                {
                    // Every column, the command columns included, is made NotSortable, so clicking
                    // a header does not reorder the rows.
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            base.OnLoad(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter is reported as not processed here, so the parent's dialog handling, such as a
            // form's accept button, never sees it.
            if (keyData == Keys.Return)
            {
                return false;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Change selection on Up and Down keys
        /// If row is out of area (out of view) it will scroll to selected
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Acts only when the inner grid is single-select and has rows. Example: with row 3
            // selected among 10 rows, Down selects row 4 and consumes the key, and Up selects row
            // 2.
            bool isHandled = false;
            DataGridView dataGridView = this.DataGridViewInternal;
            if (dataGridView == null)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            if (!dataGridView.MultiSelect && dataGridView.Rows.Count > 0)
            {
                int newRowIndex;
                // With no selection, any key selects row 0, but the key is still passed on to base
                // afterwards.
                if (dataGridView.SelectedRows.Count == 0)
                {
                    newRowIndex = 0;
                }
                else
                {
                    newRowIndex = dataGridView.SelectedRows[0].Index;
                    // Up on row 0 or Down on the last row keeps the index and leaves the key to
                    // base; other keys do the same.
                    if (keyData == Keys.Up && newRowIndex > 0)
                    {
                        --newRowIndex;
                        isHandled = true;
                    }
                    else if (keyData == Keys.Down && newRowIndex < dataGridView.Rows.Count - 1)
                    {
                        ++newRowIndex;
                        isHandled = true;
                    }
                }
                dataGridView.Rows[newRowIndex].Selected = true;
                // The cell of the first visible column in the new row is made current, which also
                // scrolls that row into view.
                for (int fceColIndex = 0; fceColIndex < dataGridView.Columns.Count; fceColIndex++)
                {
                    if (dataGridView.Columns[fceColIndex].Visible)
                    {
                        dataGridView.CurrentCell = dataGridView.Rows[newRowIndex].Cells[fceColIndex];
                        break;
                    }
                }
            }
            // Handled Up and Down keys stop here; every other key still reaches base processing.
            return isHandled || base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Adds one column per command, not rows; commands that are null or have no Name are
        /// skipped.
        /// </summary>
        private void AddCommandRows()
        {
            if (this.DataGridViewInternal == null)
            {
                return;
            }
            foreach (DataGridRowCommand command in this.RowCommands)
            {
                if (command == null || string.IsNullOrEmpty(command.Name))
                {
                    continue;
                }

                DataGridViewColumn newColumn;
                // An image column shows DisplayImage; otherwise a button column shows DisplayText
                // on every row.
                if (command.DisplayImage != null)
                {
                    newColumn = new DataGridViewImageColumn()
                    {
                        Image = command.DisplayImage,
                    };
                }
                else
                {
                    newColumn = new DataGridViewButtonColumn()
                    {
                        Text = command.DisplayText,
                        UseColumnTextForButtonValue = true,
                    };
                }
                newColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                newColumn.DisplayIndex = command.DisplayIndex;
                // Tag keeps the command with its column; the width is fixed at 50 and is not
                // auto-sized.
                newColumn.Tag = command;
                newColumn.Width = 50;
                this.DataGridView.Columns.Add(newColumn);
            }
        }

        /// <summary>
        /// Raises RowCommandClicked only when there are subscribers, relaying what the inner grid
        /// reported.
        /// </summary>
        private void OnRowCommandClicked(DataGridRowCommand command, int rowIndex)
        {
            if (this.RowCommandClicked == null)
            {
                return;
            }
            DataGridRowCommandEventArgs args = new DataGridRowCommandEventArgs(command, rowIndex);
            this.RowCommandClicked(this, args);
        }

        /// <summary />
        protected virtual void OnSelectionChanged(object sender, EventArgs e)
        {
            this.SelectionChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Public; tag_MouseDown calls it after toggling a row's selection.
        /// </summary>
        public void OnSelectionChangedClick(int rowIndex)
        {
            if (this.SelectionChangedClick == null)
            {
                return;
            }
            DataGridRowClickedEventArgs args = new DataGridRowClickedEventArgs(rowIndex);
            this.SelectionChangedClick(this, args);
        }

        /// <summary />
        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            this.CellClick?.Invoke(sender, e);
        }

        private void DataGridViewInternal_RowCommandClicked(object sender, DataGridRowCommandEventArgs e)
        {
            this.OnRowCommandClicked(e.Command, e.RowIndex);
        }

        private void DataGridViewInternal_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            this.OnCellClick(sender, e);
        }
        
        /// <summary>
        /// Runs after a row is painted and keeps a hosted control over that row: the control is
        /// created on the first paint, then repositioned, recoloured and refilled on later paints.
        /// </summary>
        private void DataGridViewInternal_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (this.ControlRowRenderer == null)
            {
                return;
            }
            DataGridView dataGridView = (DataGridView)sender;
            Rectangle bounds = e.RowBounds;
            DataGridViewRow row = dataGridView.Rows[e.RowIndex];
            Control tag = row.Tag as Control;
            ISupportInitialize isi;
            // A new control is made when the row has none, or when its old one was disposed, as
            // DataSource does before rebinding.
            if (row.Tag == null || (tag != null && tag.IsDisposed))
            {
                tag = this.ControlRowRenderer.CreateNewControlInstance();
                // Controls that implement ISupportInitialize are filled by data binding to each
                // mapped cell's Value, set up once here; DataSourceUpdateMode.Never keeps edits in
                // the control from writing back to the grid.
                isi = tag as ISupportInitialize;
                if (isi != null)
                {
                    isi.BeginInit();
                    tag.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.Never;
                    foreach (DataGridControlRowRendererPropertyMapping map in this.ControlRowRenderer.PropertyMappings)
                    {
                        tag.DataBindings.Add(map.ControlPropertyName, row.Cells[map.GridColumnName], "Value", true);
                    }
                }
                // Added as a child of the grid so it draws over the row; its MouseDown drives
                // selection, and row.Tag links the row to its control for later paints.
                dataGridView.Controls.Add(tag);
                tag.MouseDown += tag_MouseDown;
                row.Tag = tag;

                IRowRenderer rowRenderer = tag as IRowRenderer;
                if(rowRenderer != null)
                {
                    // IRowRenderer controls also receive their row, and their clicks are forwarded
                    // through OnRowRendererMouseClick.
                    rowRenderer.DataGridViewRow = row;
                    rowRenderer.RowRendererMouseClick += OnRowRendererMouseClick;
                }
            }
            else
            {
                // An existing control enters initialization, so the updates below are applied
                // between BeginInit and the EndInit at the end of this method.
                isi = tag as ISupportInitialize;
                if (isi != null)
                {
                    isi.BeginInit();
                }
            }
            // The control is sized to the row bounds and shown; RowStateChanged hides it again
            // when the row is no longer displayed.
            tag.Location = new Point(bounds.Left, bounds.Top);
            tag.Width = bounds.Width;
            tag.Height = bounds.Height;
            tag.Visible = true;
            // Selected rows use the selection colours, alternating by index: row 0 takes
            // DefaultCellStyle and row 1 takes AlternatingRowsDefaultCellStyle.
            if ((row.State & DataGridViewElementStates.Selected) != 0)
            {
                // Fill color of selected row
                if(row.Index %2 == 0)
                {
                    tag.BackColor = dataGridView.DefaultCellStyle.SelectionBackColor;
                }
                else
                {
                    tag.BackColor = dataGridView.AlternatingRowsDefaultCellStyle.SelectionBackColor;
                }

                // The control's own Tag holds true or false to record whether its row is selected.
                tag.Tag = true;
            }
            else
            {
                bool bIsActive = false;
                // Unselected rows use the active colours only when the control is an
                // IRenderControl whose IsActive returns true.
                if (tag is IRenderControl)
                {
                    bIsActive = ((IRenderControl)tag).IsActive();
                }
                if ((row.Index % 2) == 0)
                {
                    tag.BackColor = (bIsActive) ? dataGridView.ActiveBackgroundColor : dataGridView.DefaultCellStyle.BackColor;
                }
                else
                {
                    tag.BackColor = (bIsActive) ? dataGridView.ActiveAlternateBackgroundColor : dataGridView.AlternatingRowsDefaultCellStyle.BackColor;
                }

                tag.Tag = false;
            }
            // Without ISupportInitialize there is no binding, so every paint copies all cell
            // values, keyed by column name, through SetControlProperties.
            if (isi == null)
            {
                IDictionary<string, object> propertyValues = new TordeniaDictionary<string, object>();
                foreach (DataGridViewCell cell in row.Cells)
                {
                    propertyValues.Add(dataGridView.Columns[cell.ColumnIndex].Name, cell.Value);
                }
                this.ControlRowRenderer.SetControlProperties(tag, propertyValues);
            }
            else
            {
                isi.EndInit();
            }
        }

        /// <summary>
        /// Finds the row whose Tag is the clicked control by scanning all rows. With
        /// AllowNoSelection a click toggles the row; otherwise clicking the only selected row does
        /// nothing, so a click never deselects the last selected row.
        /// </summary>
        private void tag_MouseDown(object sender, MouseEventArgs e)
        {
            Control tag = (Control)sender;
            foreach (DataGridViewRow dataGridViewRow in DataGridViewInternal.Rows)
            {
                if (tag == dataGridViewRow.Tag)
                {
                    if (AllowNoSelection)
                    {
                        dataGridViewRow.Selected = !dataGridViewRow.Selected;
                        OnSelectionChangedClick(dataGridViewRow.Index);
                        break;
                    }
                    else
                    {
                        if (dataGridViewRow.Selected && DataGridViewInternal.SelectedRows.Count == 1)
                        {
                            break;
                        }
                        dataGridViewRow.Selected = !dataGridViewRow.Selected;
                        OnSelectionChangedClick(dataGridViewRow.Index);
                        break;
                    }
                }
            }
            // The hosted control's MouseDown is then raised as this DataGrid's MouseDown, with
            // coordinates relative to the hosted control.
            OnMouseDown(e);
        }

        /// <summary>
        /// Changes to column width, row height and scroll position invalidate the grid, so
        /// RowPostPaint runs again and moves the hosted controls to the new row bounds.
        /// </summary>
        private static void DataGridViewInternal_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;

            dataGridView.Invalidate();
        }

        private static void DataGridViewInternal_RowHeightChanged(object sender, DataGridViewRowEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;

            dataGridView.Invalidate();
        }

        private static void DataGridViewInternal_Scroll(object sender, ScrollEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;

            dataGridView.Invalidate();
        }

        private static void DataGridViewInternal_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            Control tag = e.Row.Tag as Control;
            if (tag == null)
            {
                return;
            }
            // The hosted control is shown only while its row has the Displayed state, since
            // RowPostPaint on its own never hides it.
            tag.Visible = (e.Row.State & DataGridViewElementStates.Displayed) != 0;
            dataGridView.Invalidate();
            return;
        }

        protected virtual void OnRowRendererMouseClick(object sender, RowRendererEventArgs e)
        {
            this.RowRendererMouseClick?.Invoke(sender, e);
        }

        /// <summary>
        /// Builds a dictionary that describes the selected rows: one throwaway control from the
        /// renderer is refilled for each selected row and read back with GetComponentValuesByName.
        /// </summary>
        public TordeniaDictionary<string, string> GetControlData()
        {
            TordeniaDictionary<string, string> result = new TordeniaDictionary<string, string>();
            if(ControlRowRenderer == null)
            {
                return result;
            }

            Control instance = ControlRowRenderer.CreateNewControlInstance();
            Int32 iSelectedRows = 0;
            foreach (DataGridViewRow row in DataGridView.Rows)
            {
                // Counts every row before the selection test, so the count is the 1-based
                // position: with the rows at indices 1 and 4 selected, "SelectedRow" becomes
                // "2|4".
                iSelectedRows += 1;
                if (DataGridView.SelectedRows.Contains(row))
                {
                    IDictionary<string, object> propertyValues = new TordeniaDictionary<string, object>();
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        propertyValues.Add(
                            DataGridView.Columns[cell.ColumnIndex].Name,
                            cell.Value);
                    }


                    ISupportInitialize isi;
                    if ((isi = instance as ISupportInitialize) != null)
                    {
                        isi.BeginInit();
                    }

                    this.ControlRowRenderer.SetControlProperties(
                        instance,
                        propertyValues);


                    if (isi != null)
                    {
                        isi.EndInit();
                    }

                    Dictionary<string, string> addedValues = instance.GetComponentValuesByName();

                    AddValueByKey(result, "SelectedRow", iSelectedRows.ToString());

                    foreach (var item in addedValues)
                    {
                        // Each value name gets the prefix "SelectedRow", and the values from
                        // several selected rows are joined under one key.
                        AddValueByKey(result, "SelectedRow" + item.Key, item.Value);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Appends with a '|' separator when the key already exists: adding "b" to "a" gives "a|b",
        /// while a new key gets the value alone.
        /// </summary>
        private static void AddValueByKey(TordeniaDictionary<string,string> result, string keyToSearch, string valueToAdd)
        {
            if (result.TryGetValue(keyToSearch, out string value))
            {
                result[keyToSearch] = value + '|' + valueToAdd;
                return;
            }
            result[keyToSearch] = valueToAdd;
        }

        /// <summary>
        /// Method makes the container retain the screen by moving active control to this instance, when the control is already defined to be focused.
        /// </summary>
        /// <returns>true if this method changed the focused control; otherwise, false.</returns>
        public new bool Focus()
        {
            // Records this control's Name in Utilities.ControlToFocus before asking WinForms for
            // focus.
            Utilities.ControlToFocus = this.Name;
            return base.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: a default size of 640 by 480, and AutoScaleMode None so the control is
        /// not rescaled for font or DPI.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DataGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DataGrid";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
        }
    }
}
