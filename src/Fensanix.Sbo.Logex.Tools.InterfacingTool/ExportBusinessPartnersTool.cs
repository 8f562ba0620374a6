/*
 * Exports business partners of one card type over a single SBO connection, opened from the stored
 * connection string for each call. The same open connection is given to the partner provider's
 * constructor and again to its ExportAll call. Any exception, including one from opening the
 * connection, is logged and swallowed.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ExportBusinessPartnersTool
	{
		string m_connectionString;

		public ExportBusinessPartnersTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		SboConnection GetOpenSboDbConnection()
		{
			var connection = new SboConnection(m_connectionString);

			connection.Open();

			return connection;
		}

		public void ExportBusinessPartners(string cardType)
		{
			try
			{
                using (var sboConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaBusinessPartnerProvider(sboConnection);

					// cardType is forwarded unchanged, and the middle argument is left null.
					provider.ExportAll(cardType, null, sboConnection);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error exporting business partners", ex );
			}
		}

		static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
