/*
 * Runs a two-stage picking job: it creates pick list proposals for open sales orders, then builds
 * a pick list wave from each proposal returned by the unlinked-proposals query and prints the
 * resulting pick lists. Each stage first reads its work list from a query and then handles one
 * document per transaction, logging and skipping failures so the rest continue.
 * PerformPickListRobot runs proposal creation before pick list creation. A failure escaping the
 * first stage is logged and does not stop the second, while a failure escaping pick list creation
 * also skips printing. The report key and location used for printing come from the parameter
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
using Fensanix.Sbo.Logex.Data.Providers;
using System.Transactions;

namespace Fensanix.Sbo.Logex.SYROTO.Generators.PickListRobot
{
    /// <summary>
    /// The default implementation of <see cref="IPickListRobot"/>.
    /// </summary>
    public class PickListRobot : SboProvider, IPickListRobot
    {
        #region  logger
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// Composed keys are ExtCode, a dot and the key, for example "SYROTO_PLRB.SYROTO_PRRK";
        /// PrintPickLists looks the values up by the part after the dot only.
        /// </summary>
        public static class IDs
        {
            /// <summary>
            /// The external code of the controller.
            /// </summary>
            public const string ExtCode = "SYROTO_PLRB";

            /// <summary>
            /// The report key generation parameter for the 'Pick List Robot' option.
            /// </summary>
            public const string ExtParamReportKey = ExtCode + ".SYROTO_PRRK";

            /// <summary>
            /// The generation parameter for the 'Pick List Robot' option.
            /// </summary>
            public const string ExtParamLocationCode = ExtCode + ".SYROTO_PRLC";

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PickListRobot"/> class.
        /// </summary>
        public PickListRobot()
        {

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PickListRobot"/> class.
        /// </summary>
        /// <param name="conn">The connection.</param>
        public PickListRobot(TordeniaDbConnection conn)
        {
            Connection = conn;

        }
        /// <summary>
        /// Performs the pick list robot.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">The location code.</param>
        /// <param name="cardCode"></param>
        /// <param name="parameters">The parameters.</param>
        public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            Collection<int> listOfPickList = new Collection<int>();
            
            s_log.Info("* PerformPickListRobot");

            try
            {
                s_log.Info("* CreateProposals");
                // An exception escaping CreateProposals, such as one from the order query, is
                // logged below and the run still goes on to pick list creation.
                CreateProposals();
            }
            catch (Exception e)
            {
                s_log.Error("", e);
            }

            try
            {
                s_log.Info("* CreatePicklists");
                listOfPickList = CreatePickListsFromProposals();

                s_log.Info("* PrintReports");
                // Printing shares this try with pick list creation, so if creation throws nothing
                // is printed.
                PrintPickLists(listOfPickList, parameters);
            }
            catch (Exception e)
            {
                s_log.Error("", e);
            }
            s_log.Info("* PerformPickListRobot - Done.");
        }

        private void CreateProposals()
        {
            TordeniaPickListProposalProvider proposalProvider = new TordeniaPickListProposalProvider(Connection);
            Collection<int> totalResult = new Collection<int>();
            Dictionary<int, string> dicSalesOrders = new Dictionary<int, string>();
            string query = SboCommands.GetOpenSalesOrderWithStockStatus(Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    // Rows of other object types are skipped; only sales orders get proposals.
                    if (rs.GetTypedValue<string>("ObjType") == BoObjectTypes.OORDR)
                    {
                        int docEntry = rs.GetTypedValue<int>("DocEntry");
                        string tordeniaWarehouseCode = rs.GetTypedValue<string>("TordeniaWhsCode");
                        // Dictionary.Add throws on a DocEntry already present, and such an
                        // exception leaves this method before any proposal is generated.
                        dicSalesOrders.Add(docEntry, tordeniaWarehouseCode);
                    }
                    rs.MoveNext();
                }
            }
            foreach (KeyValuePair<int, string> kvp in dicSalesOrders)
            {
                Collection<DocumentRef> listOfSaleOrders = new Collection<DocumentRef>();
                Collection<int> result = new Collection<int>();
                // Each order is sent on its own, so a failure rolls back and logs only that order.
                listOfSaleOrders.Add(new DocumentRef(BoObjectTypes.OORDR, kvp.Key));

                try
                {
                    // Disposing the scope without Complete rolls back this order's proposal work.
                    using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        Connection.EnlistTransaction(Transaction.Current);
                        result = proposalProvider.GeneratePickListProposalsForSalesOrders(listOfSaleOrders, kvp.Value, null, null, null);
                        transaction.Complete();
                    }
                }
                catch (Exception e)
                {
                    s_log.Error(string.Format("Error when creating proposal for sales order with entry {0}", kvp.Key), e);
                }

                if (result.Count > 0)
                {
                    // Only the first entry returned for each order is kept.
                    totalResult.Add(result[0]);
                }
            }
            Console.WriteLine();
        }

        private Collection<int> CreatePickListsFromProposals()
        {
            TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(Connection);
            Collection<int> totalResult = new Collection<int>();
            Collection<int> result = new Collection<int>();
            string query = SboCommands.GetAllProposalsNotLinkedToPickList(Connection.DbTool);
            
            Collection<int> allEntryNumbers = new Collection<int>();
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    int docEntry = rs.GetTypedValue<int>("DocEntry");
                    // Duplicate DocEntry rows are collapsed here, keeping first-seen order;
                    // Contains scans the list, so the cost grows with the square of the row count.
                    if (!allEntryNumbers.Contains(docEntry))
                        allEntryNumbers.Add(docEntry);

                    rs.MoveNext();
                }
            }

            foreach (int entryNum in allEntryNumbers)
            {
                result = new Collection<int>();
                try
                {
                    using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        Connection.EnlistTransaction(Transaction.Current);
                        // Each wave is built from a single proposal, so a failure affects only
                        // that proposal.
                        result = pickListProvider.GeneratePickListWave(new Collection<int>() { entryNum });
                        transaction.Complete();
                    }
                }
                catch (Exception e)
                {
                    s_log.Error(string.Format("Error when creating pick list for proposal with entry {0}", entryNum), e);
                }

                // result is reset for every proposal, so after a failed wave it is empty and
                // nothing is added for that proposal.
                if (result.Count > 0)
                {
                    // Only the first id returned by each wave is kept, and only those ids are
                    // printed.
                    totalResult.Add(result[0]);
                }
            }

            return totalResult;
        }

        private void PrintPickLists(Collection<int> listOfPickList, Dictionary<string, TordeniaParameterValue> parameters)
        {
            TordeniaPrintReportProvider printreportProvider = new TordeniaPrintReportProvider(Connection);

            // An empty list prints nothing.
            foreach(int pickListNum in listOfPickList)
            {
                Collection<ReportParameter> reportParameters = new Collection<ReportParameter>();
                // The report receives the pick list id under the parameter name docEntry.
                reportParameters.Add(new ReportParameter("docEntry", pickListNum));

                // Missing keys fall back to an empty location code and a report key of 0.
                string locationCode = TordeniaParameterValueProvider.GetParameterValue(parameters, "SYROTO_PRLC", string.Empty);
                int reportKey = TordeniaParameterValueProvider.GetParameterValue(parameters, "SYROTO_PRRK", 0);

                // With a report key of 0, whether set or missing, nothing is printed; otherwise
                // one copy is printed with no device id.
                if (reportKey != 0)
                {
                    printreportProvider.PrintReport(reportParameters, reportKey, numberOfCopies: 1, deviceID: null, locationCode: locationCode);
                }
            }
        }
    }
}
