/*
 * A Label that truncates text with an ellipsis unless told otherwise, and holds a LocalizationKey
 * for ILocalizable.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.WinGui
{
	public class Label : global::System.Windows.Forms.Label, ILocalizable
	{
		private String m_localizationKey;

		public Label()
		{
			// Re-declared below with DefaultValue(true) so the designer treats true as the default
			// and does not write it out.
			base.AutoEllipsis = true;
		}

		[DefaultValue(true)]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public new Boolean AutoEllipsis
		{
			get
			{
				return base.AutoEllipsis;
			}
			set
			{
				base.AutoEllipsis = value;
			}
		}

		#region Implementation of ILocalizable

		[Category("Globalization")]
		[Description("The key used for localizing component properties.")]
		public String LocalizationKey
		{
			get
			{
				return m_localizationKey;
			}
			set
			{
				m_localizationKey = value;
			}
		}

		#endregion
	}
}
