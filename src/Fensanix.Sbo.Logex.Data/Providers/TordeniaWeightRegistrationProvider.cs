/*
 * Deletes the weight registrations for a document, or for one of its lines, through a single SQL
 * statement built by SboCommands. The delete runs inside a TransactionScope that is completed only
 * after the query returns. If the query throws, the scope is left uncompleted, and the delete is
 * rolled back when the scope is disposed.
 */
using System;
using System.Data.Common;
using System.Reflection;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaWeightRegistrationProvider : TordeniaDataInternalKeyProvider<TordeniaWeightRegistration>
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public TordeniaWeightRegistrationProvider() : base()
		{ }

		public TordeniaWeightRegistrationProvider(TordeniaDbConnection conn)
		{
			Connection = conn;
		}

		#region These methods need transaction

        public void DeleteAllRegistrations(string objType, int docEntry, int? lineNum)
        {
            using (System.Transactions.TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {

                var sqlq = SboCommands.GetQueryDeleteAllWeightRegistrations(objType, docEntry, lineNum, Connection.DbTool);

                SboRecordsetHelper.RunQueryNoReturn(s_log, sqlq, Connection);

                scope.Complete();
            }
        }

		#endregion
	}
}
