/*
 * Singleton invoice controller based on SboProvider that declares its extension metadata. The
 * first read of Me creates the instance and fills its property, extension type, extension and two
 * boolean parameters, both grouped under A/R Correction Invoice. Parameter IDs are built from
 * ExtCode plus a suffix, so they always share its prefix. The table name constants are declared
 * here for sales and purchase correction invoices and their lines.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Generators.InvoiceController
{
	public class InvoiceController : SboProvider, IInvoiceController
	{
		public const string SALES_CORRECTION_INVOICE_TABLE = "OCSI";
		public const string SALES_CORRECTION_INVOICE_LINE_TABLE = "CSI1";
		public const string PURCHASE_CORRECTION_INVOICE_TABLE = "OCPI";
		public const string PURCHASE_CORRECTION_INVOICE_LINE_TABLE = "CPI1";
		/// <summary>
		/// A static logger named after this class.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// The shared instance behind Me, null until the first read.
		/// </summary>
		private static InvoiceController m_me;

		public static class IDs
		{
			public const string ExtCode = "DEIVCTR";

			/// <summary>
			/// Marked static readonly instead of const because String.Format runs at type
			/// initialisation, so this evaluates to "DEIVCTR.IV-SRNBS".
			/// </summary>
			public static readonly string ExtParamSalesAllowReceptionOfNewBatchNumbersInSelectStockScreen = String.Format("{0}.IV-SRNBS", ExtCode);
			public static readonly string ExtParamSalesAllowReceptionOfNewSerialNumbersInSelectStockScreen = String.Format("{0}.IV-SRNSS", ExtCode);
		}

		public static class Grouping
		{
			public const string General = "General";
			public const string ARCorrectionInvoice = "A/R Correction Invoice";
		}

		public InvoiceController()
		{
		}

		public static InvoiceController Me
		{
			get
			{
				if (m_me == null)
				{
					m_me = new InvoiceController();
					// Metadata is filled only through Me, so this call doesn't run for an instance
					// made directly with the public constructor.
					m_me.FillExtensionParameterProperties();
				}
				return m_me;
			}
		}

		protected override void FillExtensionParameterProperties()
		{
			// The type code "IIVCTRL" given to Extension matches ExtensionType's code, and the
			// extension code "DEIVCTR" equals IDs.ExtCode.
			Property = new TordeniaProperty("IVCTRL", "Invoice controller", "IIVCTRL", "DEIVCTR");
			ExtensionType = new TordeniaExtensionType("IIVCTRL", "IInvoiceController - Controller type for invoices", typeof(IInvoiceController));
			Extension = new TordeniaExtension("DEIVCTR", "Default Invoice Controller - Controls the invoices", typeof(InvoiceController), "IIVCTRL");

			// Parameters are added first and their valid values second.
			FillExtensionParameters();
			FillParameterValidValues();
		}


		protected override void FillExtensionParameters()
		{
			// Each parameter repeats its suffix, such as "IV-SRNBS", separately from the full ID,
			// so both must change together, and its default is the string "False".
			ExtensionParameters.Add(new TordeniaExtensionParameter(InvoiceController.IDs.ExtParamSalesAllowReceptionOfNewBatchNumbersInSelectStockScreen, "Allow reception of new batch numbers in Select Stock screen", "DEIVCTR", "CONVBOOL", "False",
				"IV-SRNBS", InvoiceController.Grouping.ARCorrectionInvoice, null)
			);
			ExtensionParameters.Add(new TordeniaExtensionParameter(InvoiceController.IDs.ExtParamSalesAllowReceptionOfNewSerialNumbersInSelectStockScreen, "Allow reception of new serial numbers in Select Stock screen", "DEIVCTR", "CONVBOOL", "False",
				"IV-SRNSS", InvoiceController.Grouping.ARCorrectionInvoice, null)
			);
		}

		/// <summary>
		/// Empty: neither boolean parameter defines a list of valid values here.
		/// </summary>
		protected override void FillParameterValidValues()
		{
		}


	}
}
