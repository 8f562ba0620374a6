// Stand-in for the ERP client's UI API: the Matrix item (columns, cells, rows bound to data
// sources) and the Grid item (columns over a DataTable, selected rows), with the cell settings
// both share. Matrix rows, like in the client, count from 1; grid rows from 0.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace SAPbouiCOM
{
    public class CellPosition
    {
        internal CellPosition(int rowIndex, int columnIndex)
        {
            this.rowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int rowIndex { get; }

        public int ColumnIndex { get; }
    }

    /// <summary>Colours and font sizes set on single cells, keyed by row and column index.</summary>
    public class CommonSetting
    {
        private readonly Dictionary<(int, int), int> m_backColors = new Dictionary<(int, int), int>();
        private readonly Dictionary<(int, int), int> m_fontColors = new Dictionary<(int, int), int>();
        private readonly Dictionary<(int, int), int> m_fontSizes = new Dictionary<(int, int), int>();
        private readonly Dictionary<(int, int), BoFontStyle> m_fontStyles = new Dictionary<(int, int), BoFontStyle>();

        public void SetCellBackColor(int Row, int Column, int Color) => m_backColors[(Row, Column)] = Color;

        public int GetCellBackColor(int Row, int Column) => m_backColors.TryGetValue((Row, Column), out int c) ? c : -1;

        public void SetCellFontColor(int Row, int Column, int Color) => m_fontColors[(Row, Column)] = Color;

        public int GetCellFontColor(int Row, int Column) => m_fontColors.TryGetValue((Row, Column), out int c) ? c : 0;

        public void SetCellFontSize(int Row, int Column, int Size) => m_fontSizes[(Row, Column)] = Size;

        public int GetCellFontSize(int Row, int Column) => m_fontSizes.TryGetValue((Row, Column), out int s) ? s : -1;

        public void SetCellFontStyle(int Row, int Column, BoFontStyle Style) => m_fontStyles[(Row, Column)] = Style;

        public BoFontStyle GetCellFontStyle(int Row, int Column) => m_fontStyles.TryGetValue((Row, Column), out BoFontStyle s) ? s : BoFontStyle.fs_Plain;
    }

    public class ColumnTitle
    {
        public string Caption { get; set; }

        public bool Sortable { get; set; }

        public BoGridSortType? SortType { get; private set; }

        /// <summary>
        /// This stub only records the sort type and leaves the rows in place. In the client,
        /// sorting through the column title reorders the grid's rows.
        /// </summary>
        public void Sort(BoGridSortType SortType)
        {
            this.SortType = SortType;
        }
    }

    public class Cell
    {
        private readonly Column m_column;

        internal Cell(Column column)
        {
            m_column = column;
            Specific = column.NewCellSpecific();
        }

        public object Specific { get; }

        public int ClickCount { get; private set; }

        /// <summary>
        /// In this stub a click only increments ClickCount and ignores both arguments. The client's
        /// Cell.Click clicks the cell, which raises the usual item events.
        /// </summary>
        public void Click(BoCellClickType ClickType = BoCellClickType.ct_Regular, int modifiers = 0)
        {
            ClickCount++;
        }

        /// <summary>The cell value as text, whatever the kind of cell.</summary>
        internal string Text
        {
            get
            {
                switch (Specific)
                {
                    case EditText edit: return edit.Value;
                    case ComboBox combo: return combo.Value;
                    case CheckBox check: return check.Checked ? check.ValOn : check.ValOff;
                    case StaticText text: return text.Caption ?? "";
                    default: return "";
                }
            }
            set
            {
                switch (Specific)
                {
                    case EditText edit: edit.Value = value; break;
                    case ComboBox combo: combo.SetValue(value); break;
                    case CheckBox check: check.Checked = value == check.ValOn; break;
                    case StaticText text: text.Caption = value; break;
                }
            }
        }
    }

    public class Cells
    {
        internal readonly List<Cell> List = new List<Cell>();

        public int Count => List.Count;

        /// <summary>The cell of a row (1-based).</summary>
        public Cell Item(object Index)
        {
            int row = Convert.ToInt32(Index);
            if (row < 1 || row > List.Count)
                throw new ArgumentOutOfRangeException(nameof(Index), Index, "No row " + row + " in the matrix.");
            return List[row - 1];
        }
    }

    public interface IColumn
    {
        bool DisplayDesc { get; set; }
    }

    public class Column : IColumn
    {
        internal Column(Matrix matrix, string uid, BoFormItemTypes type)
        {
            Matrix = matrix;
            UniqueID = uid;
            Type = type;
            TitleObject = new ColumnTitle();
            DataBind = new DataBind(matrix.Item?.Form);
            ValidValues = new ValidValues();
            Cells = new Cells();
            Visible = true;
            Editable = true;
            if (type == BoFormItemTypes.it_LINKED_BUTTON)
                ExtendedObject = new LinkedButton(null);
        }

        internal Matrix Matrix { get; }

        public string UniqueID { get; }

        public BoFormItemTypes Type { get; }

        public ColumnTitle TitleObject { get; }

        public string Title
        {
            get { return TitleObject.Caption; }
            set { TitleObject.Caption = value; }
        }

        public string Description { get; set; }

        public bool Editable { get; set; }

        public bool Visible { get; set; }

        public int Width { get; set; }

        public bool RightJustified { get; set; }

        public bool DisplayDesc { get; set; }

        public bool AffectsFormMode { get; set; }

        public int ForeColor { get; set; }

        public int BackColor { get; set; }

        public string ValOn { get; set; } = "Y";

        public string ValOff { get; set; } = "N";

        public DataBind DataBind { get; }

        public ValidValues ValidValues { get; }

        public string ChooseFromListUID { get; set; }

        public string ChooseFromListAlias { get; set; }

        /// <summary>The linked button of a linked-button column, else null.</summary>
        public object ExtendedObject { get; }

        public Cells Cells { get; }

        internal object NewCellSpecific()
        {
            switch (Type)
            {
                case BoFormItemTypes.it_COMBO_BOX: return new ComboBox(null, ValidValues);
                case BoFormItemTypes.it_CHECK_BOX: return new CheckBox(null) { ValOn = ValOn, ValOff = ValOff };
                case BoFormItemTypes.it_STATIC: return new StaticText(null);
                default: return new EditText(null);
            }
        }
    }

    public class Columns : IEnumerable
    {
        private readonly Matrix m_matrix;
        internal readonly List<Column> List = new List<Column>();

        internal Columns(Matrix matrix)
        {
            m_matrix = matrix;
        }

        public int Count => List.Count;

        public Column Add(string UniqueID, BoFormItemTypes Type)
        {
            if (List.Any(c => c.UniqueID == UniqueID))
                throw new ArgumentException("Column '" + UniqueID + "' already exists.", nameof(UniqueID));
            var column = new Column(m_matrix, UniqueID, Type);
            for (int r = 0; r < m_matrix.RowCount; r++)
                column.Cells.List.Add(new Cell(column));
            List.Add(column);
            return column;
        }

        /// <summary>The column of a unique id (string) or position (number, from 0).</summary>
        public Column Item(object Index)
        {
            if (Index is string uid)
            {
                var column = List.FirstOrDefault(c => c.UniqueID == uid);
                if (column == null)
                    throw new ArgumentException("Column '" + uid + "' does not exist.", nameof(Index));
                return column;
            }
            int i = Convert.ToInt32(Index);
            if (i < 0 || i >= List.Count)
                throw new ArgumentOutOfRangeException(nameof(Index), Index, "No column at this position.");
            return List[i];
        }

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
    }

    public interface IMatrix
    {
        void SetCellWithoutValidation(int RowNum, string ColUID, string strValue);

        string SerializeAsXML(BoMatrixXmlSelect XmlSelect);

        CellPosition GetCellFocus();
    }

    public class Matrix : ItemSpecific, IMatrix
    {
        private readonly List<bool> m_selected = new List<bool>();
        private readonly List<int> m_selectionOrder = new List<int>();
        private CellPosition m_focus;

        internal Matrix(Item item) : base(item)
        {
            Columns = new Columns(this);
            CommonSetting = new CommonSetting();
            SelectionMode = BoMatrixSelect.ms_None;
        }

        public Columns Columns { get; }

        public CommonSetting CommonSetting { get; }

        public BoMatrixSelect SelectionMode { get; set; }

        public BoMatrixLayoutType Layout { get; set; }

        public int RowCount => m_selected.Count;

        public int VisualRowCount => m_selected.Count;

        public void AddRow(int RowCount = 1, int Position = -1)
        {
            int at = Position < 0 || Position > m_selected.Count ? m_selected.Count : Position;
            for (int i = 0; i < RowCount; i++)
            {
                foreach (var column in Columns.List)
                    column.Cells.List.Insert(at, new Cell(column));
                m_selected.Insert(at, false);
                at++;
            }
        }

        public void DeleteRow(int RowNum)
        {
            CheckRow(RowNum);
            foreach (var column in Columns.List)
                column.Cells.List.RemoveAt(RowNum - 1);
            m_selected.RemoveAt(RowNum - 1);
            m_selectionOrder.Remove(RowNum);
            for (int i = 0; i < m_selectionOrder.Count; i++)
                if (m_selectionOrder[i] > RowNum)
                    m_selectionOrder[i]--;
        }

        public void Clear()
        {
            foreach (var column in Columns.List)
                column.Cells.List.Clear();
            m_selected.Clear();
            m_selectionOrder.Clear();
            m_focus = null;
        }

        public void ClearRowData(int RowNum)
        {
            CheckRow(RowNum);
            foreach (var column in Columns.List)
                column.Cells.List[RowNum - 1] = new Cell(column);
        }

        public object GetCellSpecific(object ColumnUID, int RowNum) => Columns.Item(ColumnUID).Cells.Item(RowNum).Specific;

        public void SetCellWithoutValidation(int RowNum, string ColUID, string strValue)
        {
            Columns.Item(ColUID).Cells.Item(RowNum).Text = strValue;
        }

        public void SetCellFocus(int RowNum, int ColumnIndex)
        {
            CheckRow(RowNum);
            m_focus = new CellPosition(RowNum, ColumnIndex);
        }

        /// <summary>Row and column position of the focused cell, or null when no cell has focus.</summary>
        public CellPosition GetCellFocus() => m_focus;

        public void SelectRow(int RowNum, bool Select, bool MultiSelect)
        {
            CheckRow(RowNum);
            if (Select && !MultiSelect)
                ClearSelections();
            m_selected[RowNum - 1] = Select;
            m_selectionOrder.Remove(RowNum);
            if (Select)
                m_selectionOrder.Add(RowNum);
        }

        public bool IsRowSelected(int RowNum)
        {
            CheckRow(RowNum);
            return m_selected[RowNum - 1];
        }

        public void ClearSelections()
        {
            for (int i = 0; i < m_selected.Count; i++)
                m_selected[i] = false;
            m_selectionOrder.Clear();
        }

        /// <summary>The next selected row after the given one (row order) or after it in selection order; -1 if none.</summary>
        public int GetNextSelectedRow(int StartRow = 0, BoOrderType OrderType = BoOrderType.ot_SelectionOrder)
        {
            if (OrderType == BoOrderType.ot_RowOrder)
            {
                for (int r = Math.Max(StartRow, 0) + 1; r <= m_selected.Count; r++)
                    if (m_selected[r - 1])
                        return r;
                return -1;
            }
            if (StartRow <= 0)
                return m_selectionOrder.Count > 0 ? m_selectionOrder[0] : -1;
            int i = m_selectionOrder.IndexOf(StartRow);
            return i >= 0 && i + 1 < m_selectionOrder.Count ? m_selectionOrder[i + 1] : -1;
        }

        /// <summary>
        /// Empty in this stub, so column widths stay as they were set. The client resizes the
        /// matrix columns to fit their contents.
        /// </summary>
        public void AutoResizeColumns()
        {
        }

        /// <summary>Fills the matrix from the data sources its columns are bound to (DB data sources and data tables).</summary>
        public void LoadFromDataSource()
        {
            int rows = -1;
            foreach (var column in Columns.List)
            {
                int size = SourceSize(column);
                if (size > rows)
                    rows = size;
            }
            if (rows < 0)
                return;
            Clear();
            AddRow(rows);
            foreach (var column in Columns.List)
                if (SourceSize(column) >= 0)
                    for (int r = 0; r < rows; r++)
                        column.Cells.List[r].Text = column.DataBind.Read(r) ?? "";
        }

        public void LoadFromDataSourceEx(bool rebuildMatrix = true)
        {
            LoadFromDataSource();
        }

        /// <summary>Writes the cell values back to the DB data sources and data tables the columns are bound to.</summary>
        public void FlushToDataSource()
        {
            var form = Item?.Form;
            if (form == null)
                return;
            foreach (var column in Columns.List)
            {
                var bind = column.DataBind;
                if (!bind.DataBound)
                    continue;
                if (bind.DataTable != null)
                {
                    var table = form.DataSources.DataTables.Find(bind.DataTable);
                    if (table == null)
                        continue;
                    while (table.Rows.Count < RowCount)
                        table.Rows.Add();
                }
                else if (!string.IsNullOrEmpty(bind.TableName))
                {
                    var db = form.DataSources.DBDataSources.Find(bind.TableName);
                    if (db == null)
                        continue;
                    while (db.Size < RowCount)
                        db.InsertRecord(db.Size);
                    while (db.Size > RowCount)
                        db.RemoveRecord(db.Size - 1);
                }
                else
                    continue;
                for (int r = 0; r < RowCount; r++)
                    bind.Write(column.Cells.List[r].Text, r);
            }
        }

        /// <summary>Copies the values of a row into the bound data sources (user data sources; DB data sources at their offset).</summary>
        public void GetLineData(int RowNum)
        {
            CheckRow(RowNum);
            foreach (var column in Columns.List)
                if (column.DataBind.DataBound && column.DataBind.DataTable == null)
                    column.DataBind.Write(column.Cells.List[RowNum - 1].Text);
        }

        /// <summary>Copies the values of the bound data sources into a row.</summary>
        public void SetLineData(int RowNum)
        {
            CheckRow(RowNum);
            foreach (var column in Columns.List)
                if (column.DataBind.DataBound && column.DataBind.DataTable == null)
                {
                    string value = column.DataBind.Read();
                    if (value != null)
                        column.Cells.List[RowNum - 1].Text = value;
                }
        }

        /// <summary>The rows as XML: Matrix/Rows/Row/Columns/Column with ID and Value.</summary>
        public string SerializeAsXML(BoMatrixXmlSelect XmlSelect)
        {
            var sb = new StringBuilder();
            using (var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("Matrix");
                w.WriteElementString("UniqueID", Item?.UniqueID ?? "");
                w.WriteStartElement("Rows");
                for (int r = 0; r < RowCount; r++)
                {
                    w.WriteStartElement("Row");
                    w.WriteStartElement("Columns");
                    foreach (var column in Columns.List)
                    {
                        w.WriteStartElement("Column");
                        w.WriteElementString("ID", column.UniqueID);
                        w.WriteElementString("Value", column.Cells.List[r].Text);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return sb.ToString();
        }

        /// <summary>The columns as XML: Matrix/Columns/Column with UniqueID, Type, Title and binding.</summary>
        public string GetSchema()
        {
            var sb = new StringBuilder();
            using (var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("Matrix");
                w.WriteStartElement("Columns");
                foreach (var column in Columns.List)
                {
                    w.WriteStartElement("Column");
                    w.WriteAttributeString("UniqueID", column.UniqueID);
                    w.WriteAttributeString("Type", ((int)column.Type).ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("Title", column.Title ?? "");
                    w.WriteAttributeString("TableName", column.DataBind.TableName ?? "");
                    w.WriteAttributeString("Alias", column.DataBind.Alias ?? "");
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return sb.ToString();
        }

        /// <summary>Rows in the column's bound DB data source or data table; -1 if it is bound to neither.</summary>
        private int SourceSize(Column column)
        {
            var bind = column.DataBind;
            var form = Item?.Form;
            if (!bind.DataBound || form == null)
                return -1;
            if (bind.DataTable != null)
                return form.DataSources.DataTables.Find(bind.DataTable)?.Rows.Count ?? -1;
            if (string.IsNullOrEmpty(bind.TableName))
                return -1;
            return form.DataSources.DBDataSources.Find(bind.TableName)?.Size ?? -1;
        }

        private void CheckRow(int rowNum)
        {
            if (rowNum < 1 || rowNum > m_selected.Count)
                throw new ArgumentOutOfRangeException(nameof(rowNum), rowNum, "No row " + rowNum + " in the matrix.");
        }
    }

    public interface EditTextColumn
    {
        string LinkedObjectType { get; set; }

        string ChooseFromListUID { get; set; }

        string ChooseFromListAlias { get; set; }
    }

    public interface ComboBoxColumn
    {
        ValidValues ValidValues { get; }

        bool DisplayDesc { get; set; }
    }

    public interface CheckBoxColumn
    {
    }

    public interface IGridColumn
    {
        BoGridColumnType Type { get; set; }
    }

    /// <summary>A grid column; its kind follows Type and it can be used as each kind of column.</summary>
    public class GridColumn : IGridColumn, EditTextColumn, ComboBoxColumn, CheckBoxColumn
    {
        internal GridColumn(string uid)
        {
            UniqueID = uid;
            // As in the client, a column made from its data table is titled with the column's name.
            TitleObject = new ColumnTitle { Caption = uid };
            ValidValues = new ValidValues();
            Visible = true;
            Editable = true;
        }

        public string UniqueID { get; }

        public BoGridColumnType Type { get; set; }

        public ColumnTitle TitleObject { get; }

        public string Description { get; set; }

        public bool Editable { get; set; }

        public bool Visible { get; set; }

        public int Width { get; set; }

        public bool RightJustified { get; set; }

        public int BackColor { get; set; }

        public int ForeColor { get; set; }

        public string LinkedObjectType { get; set; }

        public string ChooseFromListUID { get; set; }

        public string ChooseFromListAlias { get; set; }

        public ValidValues ValidValues { get; }

        public bool DisplayDesc { get; set; }
    }

    public interface IGridColumns
    {
        GridColumn Item(object Index);
    }

    public class GridColumns : IGridColumns, IEnumerable
    {
        private readonly Grid m_grid;
        private readonly Dictionary<string, GridColumn> m_columns = new Dictionary<string, GridColumn>();
        private object m_result;

        internal GridColumns(Grid grid)
        {
            m_grid = grid;
        }

        public int Count => m_grid.DataTable?.Columns.Count ?? 0;

        /// <summary>The column of a data table column uid (string) or position (number).</summary>
        public GridColumn Item(object Index)
        {
            if (m_grid.DataTable == null)
                throw new InvalidOperationException("The grid has no data table.");
            // As in the client, the columns are built anew from each result of the data table's query.
            if (m_result != m_grid.DataTable.Result)
            {
                m_columns.Clear();
                m_result = m_grid.DataTable.Result;
            }
            string uid = m_grid.DataTable.Columns.Item(Index).Name;
            GridColumn column;
            if (!m_columns.TryGetValue(uid, out column))
                m_columns[uid] = column = new GridColumn(uid);
            return column;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return Item(i);
        }
    }

    /// <summary>Selected grid rows, kept in selection order.</summary>
    public class SelectedRows
    {
        private readonly List<int> m_rows = new List<int>();

        public int Count => m_rows.Count;

        public int Item(object Index, BoOrderType OrderType = BoOrderType.ot_SelectionOrder)
        {
            int i = Convert.ToInt32(Index);
            var rows = OrderType == BoOrderType.ot_RowOrder ? m_rows.OrderBy(r => r).ToList() : m_rows;
            if (i < 0 || i >= rows.Count)
                throw new ArgumentOutOfRangeException(nameof(Index), Index, "No selected row at this index.");
            return rows[i];
        }

        public void Add(int Row)
        {
            if (!m_rows.Contains(Row))
                m_rows.Add(Row);
        }

        public void AddRange(int StartRow, int NumberOfRows)
        {
            for (int r = StartRow; r < StartRow + NumberOfRows; r++)
                Add(r);
        }

        public void Remove(int Row) => m_rows.Remove(Row);

        public void Clear() => m_rows.Clear();

        internal bool Contains(int row) => m_rows.Contains(row);
    }

    public class GridRows
    {
        private readonly Grid m_grid;

        internal GridRows(Grid grid)
        {
            m_grid = grid;
            SelectedRows = new SelectedRows();
        }

        public int Count => m_grid.DataTable?.Rows.Count ?? 0;

        public SelectedRows SelectedRows { get; }

        public bool IsSelected(int Row) => SelectedRows.Contains(Row);
    }

    public interface IGrid
    {
        GridColumns Columns { get; }
    }

    /// <summary>A grid shows the rows of its DataTable; values are read and written there.</summary>
    public class Grid : ItemSpecific, IGrid
    {
        private CellPosition m_focus;

        internal Grid(Item item) : base(item)
        {
            Columns = new GridColumns(this);
            Rows = new GridRows(this);
            CommonSetting = new CommonSetting();
        }

        public DataTable DataTable { get; set; }

        public GridColumns Columns { get; }

        public GridRows Rows { get; }

        public CommonSetting CommonSetting { get; }

        public BoMatrixSelect SelectionMode { get; set; }

        public int CollapseLevel { get; set; }

        /// <summary>The data table row shown in a grid row; rows are shown in data table order.</summary>
        public int GetDataTableRowIndex(int RowIndex)
        {
            // This stub never sorts or groups rows, so it returns the same index for a row in
            // range and -1 outside it. In the client, a grid row and its data table row can differ
            // once the grid is sorted or collapsed.
            if (RowIndex < 0 || RowIndex >= Rows.Count)
                return -1;
            return RowIndex;
        }

        public void SetCellFocus(int RowIndex, int ColumnIndex)
        {
            m_focus = new CellPosition(RowIndex, ColumnIndex);
        }

        public CellPosition GetCellFocus() => m_focus;

        /// <summary>
        /// Empty in this stub, so grid column widths do not change. The client resizes the grid
        /// columns to fit their contents.
        /// </summary>
        public void AutoResizeColumns()
        {
        }
    }
}
