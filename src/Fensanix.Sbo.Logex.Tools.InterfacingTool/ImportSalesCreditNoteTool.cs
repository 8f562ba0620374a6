/*
 * Imports sales credit notes through a provider bound to an SBO connection that is opened per call
 * and disposed when the using block exits. Failures are logged and swallowed.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportSalesCreditNoteTool
	{
		string m_connectionString;

		public ImportSalesCreditNoteTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportSalesCreditNote()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaSalesCreditNoteProvider(dbConnection);

					provider.ImportSalesCreditNote(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing sales credit note", ex);
			}
		}

		/// <summary>
		/// Open runs here, so an unreachable server surfaces as an exception in the caller's catch
		/// and is logged there.
		/// </summary>
		SboConnection GetOpenSboDbConnection()
		{
			var connection = new SboConnection(m_connectionString);

			connection.Open();

			return connection;
		}

		static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
