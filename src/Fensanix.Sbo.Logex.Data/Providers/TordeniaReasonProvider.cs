/*
 * Reads reason master data from a user table and checks whether a reason may be deleted. Each
 * method builds a query text through SboCommands and runs it with a command provider bound to
 * Connection. It then either returns the open recordset or turns its rows into business objects.
 * The delete check counts the rows that refer to the reason code in pick lists, routes, purchase
 * returns and sales returns.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaReasonProvider : TordeniaUserTableMasterDataProvider<TordeniaReason>
    {
        /// <summary>
        /// Connection is not set here, but every query method below reads it, so it needs a value
        /// before they run.
        /// </summary>
        public TordeniaReasonProvider()
        {
        }

        public TordeniaReasonProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Works in two steps: the view yields the codes, then GetBO fetches the full object for
        /// each code, one lookup per row. An empty view gives an empty collection.
        /// </summary>
        public Collection<TordeniaReason> GetAllReasons()
        {
            Collection<TordeniaReason> collection = new Collection<TordeniaReason>();
            using (ISboRecordset recordset = GetAllReasonsView())
            {
                while (!recordset.EoF)
                {
                    collection.Add(GetBO(recordset.GetTypedValue<string>("Code")));
                    // Without MoveNext the EoF check never changes and the loop never ends.
                    recordset.MoveNext();
                }
            }

            return collection;
        }

        /// <summary>
        /// The returned recordset stays open, so the caller owns it and must dispose it.
        /// </summary>
        public ISboRecordset GetAllReasonsView()
        {
            s_log.DebugFormat("Getting all quality statuses");
            TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryGetAllReasons();
            return provider.RunQuery(query);
        }

        public override Collection<FensanixError> IsDeleteBOValid(TordeniaReason bo)
        {
            // Starts from the base checks, so the usage errors below are added to them.
            Collection<FensanixError> errors = base.IsDeleteBOValid(bo);

            // One command provider serves all four queries, and each recordset is disposed before
            // the next query runs. Every check runs even after an earlier one fails, so a reason
            // used by both a route and a sales return gets two errors.
            TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryGetPickListForReasons(bo.Code, Connection.DbCultureInfo);
            using (ISboRecordset result = provider.RunQuery(query))
            {
                if (result.RecordCount > 0)
                {
                    errors.Add(FensanixErrors.CannotDeleteReasonThatIsUsedByPickList(s_log, bo.Code));
                }
            }

            query = SboCommands.GetQueryGetPickListForRoute(bo.Code, Connection.DbCultureInfo);
            using (ISboRecordset result = provider.RunQuery(query))
            {
                if (result.RecordCount > 0)
                {
                    errors.Add(FensanixErrors.CannotDeleteReasonThatIsUsedByRoute(s_log, bo.Code));
                }
            }

            query = SboCommands.GetQueryGetPickListForPurchaseReturn(bo.Code, Connection.DbCultureInfo);
            using (ISboRecordset result = provider.RunQuery(query))
            {
                if (result.RecordCount > 0)
                {
                    errors.Add(FensanixErrors.CannotDeleteReasonThatIsUsedByPurchaseReturn(s_log, bo.Code));
                }
            }

            query = SboCommands.GetQueryGetPickListForSalesReturn(bo.Code, Connection.DbCultureInfo);
            using (ISboRecordset result = provider.RunQuery(query))
            {
                if (result.RecordCount > 0)
                {
                    errors.Add(FensanixErrors.CannotDeleteReasonThatIsUsedBySalesReturn(s_log, bo.Code));
                }
            }

            return errors;
        }

        public ISboRecordset GetAllReasonsView(bool? useForQualityStatusChange)
        {
            TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(Connection);
            // Passes the filter and the connection's culture to the query builder, and as above
            // the caller disposes the result.
            string query = SboCommands.GetQueryGetAllReasons(useForQualityStatusChange, Connection.DbCultureInfo);
            return provider.RunQuery(query);
        }

        public ISboRecordset GetAllReasonsView(string tableNameOfPropertyThatIsTrue)
        {
            TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryGetAllReasons(tableNameOfPropertyThatIsTrue, Connection.DbCultureInfo);
            return provider.RunQuery(query);
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
