/*
 * Builds logged error objects for failures in the SBO GUI layer. Each method passes the log, a
 * fixed code from 52_000_000 to 52_000_003, a message template and one argument to the shared
 * CreateError, which fills the '{0}' placeholder.
 */
using System;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.SboGui
{
	public static class FensanixErrors
	{
		public static FensanixError FormCreationFailed(ILog log, string formType)
		{
			return Fensanix.Foundation.FensanixErrors.CreateError(log, 52_000_000, "The creation of a new user form of type '{0}' failed.", formType);
		}

		/// <summary>
		/// Like other public members here that take a SAPbouiCOM type, this one is marked
		/// non-CLS-compliant.
		/// </summary>
		[CLSCompliant(false)]
		public static FensanixError UnknownLanguage(ILog log, SAPbouiCOM.BoLanguages language)
		{
			return Fensanix.Foundation.FensanixErrors.CreateError(log, 52_000_001, "The SBO language '{0}' can not be converted to a CultureInfo because the mapping is not known.", language);
		}

		public static FensanixError ErrorConnectingToUIAPI(ILog log, string exceptionMessage)
		{
			return Fensanix.Foundation.FensanixErrors.CreateError(log, 52_000_002, "Please restart SAP Business One. Connection to UIAPI failed. Error: '{0}'.", exceptionMessage);
		}

		public static FensanixError ErrorConnectingToDIAPI(ILog log, string exceptionMessage)
		{
			return Fensanix.Foundation.FensanixErrors.CreateError(log, 52_000_003, "Please restart SAP Business One. Connection to DIAPI failed. Error: '{0}'.", exceptionMessage);
		}
	}
}
