/*
 * Turns a DataTable into a grid of auto-sized labels, one per cell, in a panel that follows the
 * control's width. Setting DataTableToShow rebuilds every label at once. Each later client-size
 * change sets the width of every label to an equal share of the control's width.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui.TouchScreen
{
    /// <summary>
    /// Shows a DataTable as a grid of labels, one per cell, each column an equal share of the
    /// width. The first column is bold; in a two-column table the last one is light.
    /// </summary>
    public class DataTableView : UserControl
    {
        private DataTable m_dataTableToShow;
        private TableLayoutPanel m_tableLayoutPanel;

        public DataTableView()
        {
            m_tableLayoutPanel = new TableLayoutPanel();
            m_tableLayoutPanel.AutoSize = true;
            m_tableLayoutPanel.Location = new Point(0, 0);
            m_tableLayoutPanel.Margin = new Padding(0);
            m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_tableLayoutPanel);
            Margin = new Padding(0);
            Name = "DataTableView";
            Size = new Size(320, 160);
            // The panel is auto-sized, so this handler is what keeps its width matched to the
            // control.
            ClientSizeChanged += new EventHandler(DataTableView_ClientSizeChanged);
        }

        public DataTable DataTableToShow
        {
            get { return m_dataTableToShow; }
            set
            {
                m_dataTableToShow = value;
                // The content is rebuilt on every assignment, even when the same table is assigned
                // again.
                RefreshDataTableContent();
            }
        }

        private void RefreshDataTableContent()
        {
            int rows = m_dataTableToShow.Rows.Count;
            int columns = m_dataTableToShow.Columns.Count;

            m_tableLayoutPanel.SuspendLayout();
            // Old labels, row styles and column styles are all removed, so each refresh starts
            // from an empty panel.
            m_tableLayoutPanel.Controls.Clear();
            m_tableLayoutPanel.RowCount = rows;
            m_tableLayoutPanel.ColumnCount = columns;
            m_tableLayoutPanel.RowStyles.Clear();
            m_tableLayoutPanel.ColumnStyles.Clear();

            // 100 / columns is integer division, for example 33 for three columns. Every column
            // still gets the same share. With zero columns the loop never runs, so nothing is
            // divided by zero.
            for (int index = 0; index < columns; index++) m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100 / columns));
            // Rows size to their labels, so the row height follows the wrapped text.
            for (int index = 0; index < rows; index++) m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            for (int rowIndex = 0; rowIndex < rows; rowIndex++)
            {
                object[] rowItems = m_dataTableToShow.Rows[rowIndex].ItemArray;
                for (int columnIndex = 0; columnIndex < columns; columnIndex++)
                {
                    StyledLabel l = new StyledLabel();
                    // Convert.ToString turns DBNull into an empty string, so null cells show as
                    // blank labels.
                    l.Text = Convert.ToString(rowItems[columnIndex]);
                    l.AutoSize = true;
                    // A single column is centred with the default style. Otherwise the first
                    // column is bold and left-aligned, the last is right-aligned, and middle
                    // columns are centred. For example, three columns give bold left, bold centre
                    // and bold right. Two columns give a bold left and a light right.
                    if (columns == 1)
                    {
                        l.TextAlign = ContentAlignment.MiddleCenter;
                    }
                    else if (columnIndex == 0)
                    {
                        l.TextAlign = ContentAlignment.MiddleLeft;
                        l.Style = LabelStyle.BoldText;
                    }
                    else if (columnIndex == columns - 1)
                    {
                        l.TextAlign = ContentAlignment.MiddleRight;
                        l.Style = columns == 2 ? LabelStyle.LightText : LabelStyle.BoldText;
                    }
                    else
                    {
                        l.TextAlign = ContentAlignment.MiddleCenter;
                        l.Style = LabelStyle.BoldText;
                    }

                    m_tableLayoutPanel.Controls.Add(l, columnIndex, rowIndex);
                }
            }
            m_tableLayoutPanel.ResumeLayout();
            // Runs after ResumeLayout so the new labels get their fixed widths straight away.
            ResizeLabels();
        }

        private void DataTableView_ClientSizeChanged(object sender, EventArgs e)
        {
            m_tableLayoutPanel.Width = Width;
            // A resize can come before any table is set, and ResizeLabels reads the table's column
            // count.
            if (m_dataTableToShow != null)
            {
                ResizeLabels();
            }
        }

        private void ResizeLabels()
        {
            foreach (Control l in m_tableLayoutPanel.Controls)
            {
                // The minimum and maximum widths are both Width / columns, which fixes each
                // label's width so longer text wraps. For example, 320 / 3 gives 106 pixels. Both
                // heights take the label's current maximum height.
                l.MaximumSize = new Size(Width / m_dataTableToShow.Columns.Count, l.MaximumSize.Height);
                l.MinimumSize = new Size(Width / m_dataTableToShow.Columns.Count, l.MaximumSize.Height);
            }
        }
    }
}
