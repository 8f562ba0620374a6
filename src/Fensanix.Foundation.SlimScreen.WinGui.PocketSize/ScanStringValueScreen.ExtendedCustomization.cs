/*
 * Declares the button panel, three buttons and information label that InitializeComponent builds
 * and OnLoad shows or hides.
 */
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize;
using Fensanix.Foundation.WinGui.PocketSize;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	public partial class ScanStringValueScreen
	{
		/// <summary>
		/// Rows 0 to 2 hold the buttons, and SetButtonVisibility collapses a row to zero height
		/// when its button has no allowed key.
		/// </summary>
		private TableLayoutPanel tlpButtons;
		[ControlCustomization("btn1", false)]
		private Button m_btn1;
		[ControlCustomization("btn2", false)]
		private Button m_btn2;
		[ControlCustomization("btn3", false)]
		private Button m_btn3;
		[ControlCustomization("lblInformation", false)]
		private TransparentStyledLabel m_lblInformation;
	}
}
