/*
 * Describes one command that a grid column can carry in its Tag; when the clicked cell's column
 * carries one, DataGridView raises RowCommandClicked instead of changing the row's selection.
 */
using System.Diagnostics.CodeAnalysis;

using System.Drawing;

namespace Fensanix.Foundation.WinGui
{
	public class DataGridRowCommand
	{
		private string m_name;
		private string m_displayText;
		private Image m_displayImage;
		/// <summary>
		/// Stays -1 until it is assigned.
		/// </summary>
		private int m_displayIndex = -1;

		public DataGridRowCommand()
		{
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string DisplayText
		{
			get { return m_displayText; }
			set { m_displayText = value; }
		}

		public Image DisplayImage
		{
			get { return m_displayImage; }
			set { m_displayImage = value; }
		}

		public int DisplayIndex
		{
			get { return m_displayIndex; }
			set { m_displayIndex = value; }
		}
	}
}
