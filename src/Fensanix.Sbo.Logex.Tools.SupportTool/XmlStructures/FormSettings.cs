using System.Collections.Generic;
using System.Drawing;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures
{
    /// <summary>
    /// Stored layout of the main window, of its child windows and of the grid columns per node
    /// type, plus the developer folders and the mobile client program.
    /// </summary>
    public class XmlMainFormSizes : IXMLStorage
    {
        public Point FormLocation { get; set; }

        /// <summary>
        /// Width in X, height in Y.
        /// </summary>
        public Point FormSize { get; set; }

        public int SplitterDistance { get; set; }

        public string DevRoot { get; set; }

        public string ScanDevRoot { get; set; }

        public string FatClientExe { get; set; }

        public List<ChildForm> ChildForms { get; set; }

        public List<GridColumnSizes> GridSizes { get; set; }

        public string GetFilename()
        {
            return "MainFormSizes.xml";
        }
    }

    /// <summary>
    /// Stored layout and options of one child window, identified by FormId; each window gives
    /// the attribute lists its own meaning by position.
    /// </summary>
    public class ChildForm
    {
        public string FormId { get; set; }

        public Point FormLocation { get; set; }

        /// <summary>
        /// Width in X, height in Y.
        /// </summary>
        public Point FormSize { get; set; }

        public List<bool> BoolAttributes { get; set; }

        public List<int> IntAttributes { get; set; }

        public List<string> StringAttributes { get; set; }
    }

    /// <summary>
    /// Column widths the user set for the grid of one node type.
    /// </summary>
    public class GridColumnSizes
    {
        public string NodeId { get; set; }

        public List<ColumnSize> ColumnSizes { get; set; }
    }

    public class ColumnSize
    {
        /// <summary>
        /// Header text of the column.
        /// </summary>
        public string ColId { get; set; }

        public int ColWidth { get; set; }
    }

    /// <summary>
    /// A table or view the user picked lately in the table and column selector, with its alias.
    /// </summary>
    public class LastObject
    {
        public string TableName { get; set; }

        public string Alias { get; set; }
    }

    /// <summary>
    /// A column picked for a table read.
    /// </summary>
    public class DbTableField
    {
        public string FieldName { get; set; }
    }

    /// <summary>
    /// A table shown in the tree, with the filter, order and row limit the user set for its grid.
    /// </summary>
    public class DbTable
    {
        public string TableName { get; set; }

        public string TableDescription { get; set; }

        /// <summary>
        /// The columns the grid shows; empty or null for all.
        /// </summary>
        public List<string> Fields { get; set; }

        public int? TopRecordNum { get; set; }

        public bool IsTableFiltered { get; set; }

        public string FilterExpression { get; set; }

        public bool IsTableOrdered { get; set; }

        public string OrderByExpression { get; set; }

        public bool IsTableFilteredOrOrdered()
        {
            return this.IsTableFiltered || this.IsTableOrdered;
        }
    }
}
