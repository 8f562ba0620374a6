/*
 * Adds menu entries under one parent menu item of the SBO application, passing each text through
 * the localizer first. AddMenuItem creates a string entry and AddSubMenu a popup, and both return
 * the created item. That item can be handed to GetSboSubMenuCreator, which returns a creator
 * sharing the same application and localizer but adding under that item. For example, create a
 * popup with AddSubMenu, then add its own entries through the new creator's AddMenuItem.
 */
using System;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui.Globalization;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using SAPbouiCOM;

// Comment: creates menu entries below a parent menu item
 

namespace Fensanix.Foundation.SboGui {
	public class SboMenuCreator {
		private readonly SAPbouiCOM.Application m_application;
		private readonly SAPbouiCOM.MenuItem m_parentMenuItem;
		private readonly SboLocalizer m_localizer;

		[System.CLSCompliant(false)]
		public SboMenuCreator(SAPbouiCOM.Application application, SAPbouiCOM.MenuItem parentMenuItem, SboLocalizer localizer) {
			m_application = application;
			m_parentMenuItem = parentMenuItem;
			m_localizer = localizer;
		}

		[System.CLSCompliant(false)]
		public SAPbouiCOM.MenuItem AddMenuItem(string uniqueID, string text) {
			return SboApplicationHelper.AddMenuItem(m_application, m_parentMenuItem, uniqueID, LocalizerHelper.GetMessage(m_localizer, text), SAPbouiCOM.BoMenuType.mt_STRING);
		}

		[System.CLSCompliant(false)]
		public SAPbouiCOM.MenuItem AddSubMenu(string uniqueID, string text) {
			return SboApplicationHelper.AddMenuItem(m_application, m_parentMenuItem, uniqueID, LocalizerHelper.GetMessage(m_localizer, text), SAPbouiCOM.BoMenuType.mt_POPUP);
		}

		[System.CLSCompliant(false)]
		public SboMenuCreator GetSboSubMenuCreator(SAPbouiCOM.MenuItem parentMenuItem) {
			return new SboMenuCreator(m_application, parentMenuItem, m_localizer);
		}
	}
}
