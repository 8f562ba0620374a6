/*
 * Subclasses the base grid, adding nothing beyond calling its constructor.
 */
namespace Fensanix.Foundation.WinGui.TouchScreen
{
	class DataGridView : Fensanix.Foundation.WinGui.DataGridView
	{
		public DataGridView()
			: base()
		{
		}
	}
}
