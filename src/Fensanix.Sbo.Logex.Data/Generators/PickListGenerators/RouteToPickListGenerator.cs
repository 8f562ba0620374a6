/*
 * Creates pick lists for all pick list proposals of a route by running the proposal generator once
 * per proposal row inside one outer transaction scope, and returns the keys of the pick lists
 * created.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.PickListGenerators
{
    using System.Transactions;

    using Data.BusinessObjects;
    using Data.Providers;
    using Foundation.Diagnostics;

    using Foundation.Data.Sbo;
    using Foundation.Data.Sbo.Providers;
    using Foundation.Data.Sbo.Utilities;

    public class RouteToPickListGenerator : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
        }

        public RouteToPickListGenerator()
            : base()
        {
        }

        public RouteToPickListGenerator(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Each proposal goes through the one-argument overload, so each gets its own new wave and
        /// the default priority. Proposals that yield no pick list add nothing, and if none yield
        /// one, null is returned instead of an empty collection.
        /// </summary>
        public System.Collections.ObjectModel.Collection<int> GeneratePickList(int routeKey)
        {
            System.Collections.ObjectModel.Collection<int> generatedPickListEntries = new System.Collections.ObjectModel.Collection<int>();

            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                string query = SboCommands.GetAllPickListProposalsOfRoute(routeKey, Connection.DbCultureInfo);

                using (var prpRS = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!prpRS.EoF)
                    {
                        PickListProposalToPickListGenerator pl = new PickListProposalToPickListGenerator(Connection);

                        int? pickListEntry = pl.GeneratePickList(prpRS.GetTypedValue<int>("DocEntry"));

                        if (pickListEntry != null)
                        {
                            generatedPickListEntries.Add(pickListEntry.Value);
                        }

                        // MoveNext runs for every row, including those that yield null, so the
                        // loop always advances toward EoF.
                        prpRS.MoveNext();
                    }
                }

                // SCOPE --------
                transactionScope.Complete();
                // --------------
            }

            if (generatedPickListEntries.Count > 0)
            {
                return generatedPickListEntries;
            }

            return null;
        }
    }
}
