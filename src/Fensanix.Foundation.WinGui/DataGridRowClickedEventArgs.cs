/*
 * Carries the index of the grid row whose selection a click toggled, for
 * DataGrid.SelectionChangedClick.
 */
using System;

namespace Fensanix.Foundation.WinGui
{
    public class DataGridRowClickedEventArgs : EventArgs
    {
        int m_rowIndex;

        public DataGridRowClickedEventArgs(int rowIndex)
        {
            this.m_rowIndex = rowIndex;
        }

        public int RowIndex
        {
            get {
                return m_rowIndex;
            }
        }
    }
}
