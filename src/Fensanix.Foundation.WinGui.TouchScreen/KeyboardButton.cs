/*
 * Derives from the base keyboard button and draws it flat, with font and colors from
 * Styles.Me.KeyboardButton. Colors are set in the constructor and again whenever Highlighted
 * changes, through SetColors.
 */
using System;
using System.Windows.Forms;
using System.Drawing;



namespace Fensanix.Foundation.WinGui.TouchScreen
{
	public class KeyboardButton : Fensanix.Foundation.WinGui.KeyboardButton
    {


		public KeyboardButton()
			: base()
		{
			// FlatAppearance hover and press colors only take effect in flat style.
			FlatStyle = FlatStyle.Flat;
			SetColors();
		}

		protected override Font DefaultFont => Styles.Me.KeyboardButton.Font;
		protected override Color DefaultForeColor => Styles.Me.KeyboardButton.ForeColor;

		protected override void OnHighlightedChanged(EventArgs e)
		{
			base.OnHighlightedChanged(e);
			SetColors();
		}

		private void SetColors()
		{
			if (!Highlighted)
			{
				BackColor = Styles.Me.KeyboardButton.BackColorNonPushed;
				FlatAppearance.MouseOverBackColor = Styles.Me.KeyboardButton.BackColorNonPushed;
				FlatAppearance.MouseDownBackColor = Styles.Me.KeyboardButton.BackColorPushed;
			}
			else
			{
				BackColor = Styles.Me.KeyboardButton.BackColorHighlighted;
				FlatAppearance.MouseOverBackColor = Styles.Me.KeyboardButton.BackColorHighlighted;
				// Highlighted uses one color for hover and press, so it shows no pressed change.
				FlatAppearance.MouseDownBackColor = Styles.Me.KeyboardButton.BackColorHighlighted;
			}
		}
    }
}
