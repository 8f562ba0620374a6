/*
 * Stores a captured production time or operator name against a document entry. Each command is
 * built by SboCommands with the connection's culture and run on this provider's connection without
 * reading a result.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System;

namespace Fensanix.Sbo.Logex.Garritix.Data.Providers
{
    public class TordeniaGarritixProductionProvider : SboProvider
    {
        private readonly static ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaGarritixProductionProvider()
        {
        }

        public TordeniaGarritixProductionProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        public void UpdateProductionTime(int docEntry, int productionTime)
        {
            String query = SboCommands.InsertCapturedTime(docEntry, productionTime, base.Connection.DbCultureInfo);
            SboRecordsetHelper.RunQueryNoReturn(s_log, query, base.Connection);
        }

        public void UpdateProductionOperator(int docEntry, String operatorName)
        {
            String query = SboCommands.InsertCapturedOperator(docEntry, operatorName, base.Connection.DbCultureInfo);
            SboRecordsetHelper.RunQueryNoReturn(s_log, query, base.Connection);
        }
    }
}
