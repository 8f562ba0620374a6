/*
 * Concrete edit-text control; all of its behaviour comes from SboEditTextBase, and it adds only
 * the control attribute it reports.
 */
using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Foundation.SboGui.Controls
{
	[SboControl(SboControlType.EditText)]
	public class SboEditText : SboEditTextBase
	{
		#region Private members

		/// <summary>
		/// One static attribute instance, matching the class attribute, is shared by every
		/// SboEditText and returned by GetSboControlAttribute.
		/// </summary>
		private static SboControlAttribute s_sboControlAttr = new SboControlAttribute(SboControlType.EditText);

		#endregion

		#region Constructors

		public SboEditText():base()
		{
		}

		public SboEditText(SboControlCollection coll, string uid) : base(coll, uid)
		{
		}

		#endregion

		#region SboControl's own members

		public override SboControlAttribute GetSboControlAttribute()
		{
			return s_sboControlAttr;
		}

		#endregion
	}
}
