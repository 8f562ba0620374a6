/*
 * Imports sales deliveries through TordeniaSalesDeliveryNoteProvider, using an SBO connection
 * opened from the stored string for each call. The using block disposes the connection. Errors are
 * logged instead of rethrown.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportSalesDeliveryTool
	{
		/// <summary>
		/// Each ImportSalesDelivery call builds its own connection from this string; no connection
		/// is kept between calls.
		/// </summary>
		string m_connectionString;

		public ImportSalesDeliveryTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportSalesDelivery()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaSalesDeliveryNoteProvider(dbConnection);

					provider.ImportSalesDelivery(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing sales delivery", ex);
			}
		}

		SboConnection GetOpenSboDbConnection()
		{
			var connection = new SboConnection(m_connectionString);

			connection.Open();

			return connection;
		}

		static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
