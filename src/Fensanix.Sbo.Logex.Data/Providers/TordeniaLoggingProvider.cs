/*
 * Writes one log row per call. LogData opens a transaction scope, fills a new business object with
 * the base type, entry, optional line and message, adds it, and completes the scope so the insert
 * is committed.
 */
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaLoggingProvider : TordeniaDataInternalKeyProvider<TordeniaLogging>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaLoggingProvider() { }

        public TordeniaLoggingProvider(TordeniaDbConnection conn) { Connection = conn; }

        public void LogData(string baseType, int baseEntry, int? baseLine, string message)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var logging = GetNewBO())
                {
                    logging.BaseType = baseType;
                    logging.BaseEntry = baseEntry;
                    logging.BaseLine = baseLine;
                    logging.Message = message;

                    AddBO(logging);
                }
                // Without Complete the scope rolls back on dispose and the added row is lost.
                scope.Complete();
            }
        }
    }
}
