/*
 * Makes pick lists ready, either one document found by its DocEntry or every pick list that a
 * query returns for a wave. The wave path runs that query and calls the DocEntry overload for each
 * row, inside its own transaction scope. The DocEntry path loads the pick list through a provider
 * and hands it by reference to the line-level MakePicklistReady. It then reloads the pick list and
 * updates it. Overloads without a line number pass null for it.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Shared;
using SAPbobsCOM;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListController
{
    public partial class PickListController : SboProvider, IPickListController
    {
        public PickListController()
            : base()
        {
        }

        public PickListController(TordeniaDbConnection conn)
            : base()
        {
            // Only this constructor sets the connection that the query and the providers below
            // use.
            Connection = conn;
        }

        public void MakePicklistReadyFromWave(
            PickListControllerParameters parameters,
            int waveKey)
        {
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Each row of this query gives one DocEntry; an empty result completes the scope
                // without touching any pick list.
                string sql = SboCommands.GetQueryGetPickListsForWave(waveKey, Connection.DbTool);
                using (var rs = new TordeniaCommandProviderInternal(Connection).RunQuery(sql))
                {
                    while (!rs.EoF)
                    {
                        this.MakePicklistReadyFromDocEntry(parameters, rs.GetTypedValue<int>("DocEntry"));

                        rs.MoveNext();
                    }
                }

                // This is reached only if every row succeeded; an exception from any pick list
                // skips Complete for this scope.
                scope.Complete();
            }
        }

        public bool MakePicklistReadyFromDocEntry(PickListControllerParameters parameters, int docEntry)
        {
            return MakePicklistReadyFromDocEntry(parameters, docEntry, default(int?));
        }

        public bool MakePicklistReadyFromDocEntry(PickListControllerParameters parameters, int docEntry, int? lineNum)
        {
            bool retVal;
            
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                var provider = new TordeniaPickListProvider(Connection);
                var pickList = provider.GetBO(docEntry);
                // A missing pick list throws rather than returning false, so this scope is never
                // completed.
                if (pickList == null)
                {
                    throw new Fensanix.Foundation.FensanixException(FensanixErrors.PickListNotFoundWithDocEntry(s_log, docEntry));
                }

                retVal = MakePicklistReady(parameters, ref pickList, lineNum);

                // The pick list is read again by DocEntry, so the update writes the newly loaded
                // copy, not the object passed by ref above.
                pickList = provider.GetBO(docEntry);
                provider.UpdateBO(pickList);

                scope.Complete();
            }

            return retVal;
        }

        public bool MakePicklistReady(PickListControllerParameters parameters,
            ref TordeniaPickList pickList)
        {
            return MakePicklistReady(parameters, ref pickList, default(int?));
        }
    }
}
