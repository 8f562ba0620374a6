/*
 * Hands RowCommandClicked handlers the column's command and the clicked row index; both are fixed
 * at construction.
 */
using System;

namespace Fensanix.Foundation.WinGui
{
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
			get { return m_command; }
		}

		public int RowIndex
		{
			get { return m_rowIndex; }
		}
	}
}
