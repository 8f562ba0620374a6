/*
 * Builds a WinForms host form for an IFormControl. It picks the SBO-styled or plain form class,
 * centres it, and sets its back colour from a freshly opened default database connection. It then
 * hands the form to the control, localizes it when a Localizer exists, and loads data for
 * BaseUserControl instances.
 */
using System.Windows.Forms;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.SboGui.Forms
{
	public class FormHelper {				
		private bool m_sboStyle;
		public Localizer Localizer {
			get { return m_localizer; }
		}
		private Localizer m_localizer;
        private SboBackColors m_sboBackColor;

		public FormHelper(bool sboStyle, Localizer localizer) {
			m_sboStyle = sboStyle;
			m_localizer = localizer;
		}

        public FormHelper(bool sboStyle, Localizer localizer, SboBackColors sboBackColor)
        {
            m_sboStyle = sboStyle;
            m_localizer = localizer;
            m_sboBackColor = sboBackColor;
        }

		public Form CreateForm(IFormControl formControl) {
			var form = (m_sboStyle) ? new Foundation.WinGui.Sbo.Form() : new Form();
			form.StartPosition = FormStartPosition.CenterScreen;

			// The connection is only needed to read the colour and is disposed straight after by
			// the using block.
			using (var dbConnection = Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Default, null, null)) {
				form.BackColor = SboFormHelper.GetBackColor(dbConnection);
			}
			
			// This runs before localization and data loading, so whatever the control puts on the
			// form is present for those steps.
			formControl.SetFormParameters(this, form);

			if (Localizer != null) {
				m_localizer.LocalizeControl(form, true);
			}
			if (formControl is BaseUserControl) {
				((BaseUserControl) formControl).LoadData(null);
			}
			return form;
		}
	}
}
