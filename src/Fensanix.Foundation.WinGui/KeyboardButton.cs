/*
 * A button on the on-screen Keyboard: KeyCode picks its entry in the current key map, and Keyboard
 * sets its Text and Highlighted as the state changes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
	public class KeyboardButton : Button
	{
		private static class Definitions
		{
			public const Boolean DEFAULT_VALUE_SELECTABLE = false;
		}

		private int m_keyCode;
		private Boolean	m_highlighted;

		public event EventHandler HighlightedChanged;

		public KeyboardButton()
			: base()
		{
			this.Margin = new Padding(0);
			// False matches the DefaultValue attribute on Selectable, so the designer stores the
			// property only when it is changed.
			Selectable = false;
		}

		public int KeyCode
		{
			get { return m_keyCode; }
			set { m_keyCode = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Boolean Highlighted
		{
			get { return m_highlighted; }
			set
			{
				// Setting the same value again raises no HighlightedChanged.
				if(m_highlighted == value)
				{
					return;
				}

				m_highlighted = value;
				OnHighlightedChanged( EventArgs.Empty );
			}
		}

		[DefaultValue(Definitions.DEFAULT_VALUE_SELECTABLE)]
		public override bool Selectable
		{
			get
			{
				return base.Selectable;
			}
			set
			{
				base.Selectable = value;
			}
		}

		protected virtual void OnHighlightedChanged(EventArgs e)
		{
			if(HighlightedChanged == null)
			{
				return;
			}

			HighlightedChanged(this, e);
		}
	}
}
