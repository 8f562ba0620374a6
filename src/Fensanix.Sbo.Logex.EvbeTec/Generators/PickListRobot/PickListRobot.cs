/*
 * Generates pick list proposals for open sales orders, optionally for one customer.
 * CreateProposals runs the SboCommands.GetAllOpenSalesOrders query and keeps rows of object type
 * "17" that have a warehouse code. It groups their document references per warehouse, then drains
 * each group in chunks sized by the CFL_CreateProposalMaxNumberOfRows app setting. Each chunk is
 * passed to TordeniaPickListProposalProvider inside its own transaction scope on the provider's
 * Connection. The public entry points log and swallow any exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.EvbeTec.Generators.PickListRobot {
	/// <summary>
	/// The pick list robot is capable of generating proposals for sales orders that can be packed fully with the existing quantities on hand.
	/// </summary>
	public class PickListRobot : SboProvider, IPickListRobot {
		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// ExtCode is the code under which the add/update script registers this robot as an
		/// extension.
		/// </summary>
		public static class IDs {
			public const string ExtCode = "CFL_PLRB";
		}

		public static class Definitions {
			public const int DueDateThresholdForCreation = 0;
		}

		public PickListRobot() :
			base() {}

		/// <summary>
		/// Sets the Connection inherited from SboProvider, which the query, the proposal provider
		/// and the transaction enlistment all use.
		/// </summary>
		public PickListRobot(TordeniaDbConnection conn) {
			Connection = conn;
		}

		/// <summary>
		/// Passes an empty card code, so the query is not filtered by customer. Because every chunk
		/// commits on its own, an exception logged here can follow chunks that were already
		/// committed.
		/// </summary>
		public void PerformPickListRobot(string tordeniaWarehouseCode, TordeniaDictionary<string, TordeniaParameterValue> parameters) {
			s_log.Info("* " + MethodInfo.GetCurrentMethod().Name);
			try {
				s_log.Info("* CreateProposals");
				CreateProposals("");
			} catch (Exception ex) {
				s_log.Error("", ex);
			}

			s_log.Info("* " + MethodInfo.GetCurrentMethod().Name + " - Done.");
		}

		/// <summary>
		/// Same as the overload above, but only orders of cardCode are read; a null or empty
		/// cardCode adds no customer filter in the query.
		/// </summary>
		public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
			s_log.Info("* " + MethodInfo.GetCurrentMethod().Name);
			try
			{
				s_log.Info("* CreateProposals");
				CreateProposals(cardCode);
			}
			catch (Exception ex)
			{
				s_log.Error("", ex);
			}

			s_log.Info("* " + MethodInfo.GetCurrentMethod().Name + " - Done.");
		}

		/// <summary>
		/// A missing or non-numeric setting leaves maxNumOfRows null, so each warehouse becomes a
		/// single chunk. For example, "50" with 120 orders in one warehouse gives chunks of 50, 50
		/// and 20. Since the limit is checked after adding, "0" or a negative value gives chunks of
		/// one order.
		/// </summary>
		private void CreateProposals(string cardCode) {
			string createProposalMaxNumberOfRows = ConfigMgr.GI.GetAppSetting("CFL_CreateProposalMaxNumberOfRows");
			int? maxNumOfRows = null;
			int tmpInt;
			if (int.TryParse(createProposalMaxNumberOfRows, out tmpInt)) {
				maxNumOfRows = tmpInt;
			}

			// A null top emits no TOP clause, so all matching rows are read, in the query's ORDER
			// BY order.
			string cmd = SboCommands.GetAllOpenSalesOrders(0, null, cardCode, Connection.DbCultureInfo);
			var provider = new TordeniaPickListProposalProvider(Connection);
			// Keyed by TORDENIA_OSWH code; each list keeps the order in which the query returned
			// the rows.
			var orderRefsByLocks = new Dictionary<string, Collection<DocumentRef>>();

			// Read the orders and group them per warehouse
			using (var recSet = Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(s_log, cmd, Connection)) {
				while (!recSet.EoF) {
					string objType = recSet.GetTypedValue<string>("ObjType");
                    if (objType == "17")
                    {
						int docEntry = recSet.GetTypedValue<int>("DocEntry");
						// Order lines without a matching TORDENIA_OSWH row have a NULL warehouse
						// Code and are skipped.
						string locCode = recSet.GetTypedValue<string>("Code");
						if (locCode == null) {
							// The cursor must be advanced before continue, or the loop would read
							// the same row forever.
							recSet.MoveNext();
							continue;
						}

						Collection<DocumentRef> orderRefs;
						if (!orderRefsByLocks.TryGetValue(locCode, out orderRefs)) {
							orderRefs = new Collection<DocumentRef>();
							orderRefsByLocks.Add(locCode, orderRefs);
						}

						// An order with lines in two mapped warehouses lands in both lists. The
						// query's DISTINCT gives one row per order and warehouse, so an order
						// appears at most once per list.
						orderRefs.Add(new DocumentRef(objType, docEntry));
					}
					recSet.MoveNext();
				}
			}

			// For each warehouse's orders
			foreach (var item in orderRefsByLocks) {
				// References are taken from the front of the list and removed, so the outer loop
				// ends when the warehouse's list is empty.
				while (item.Value.Count > 0) {
					Collection<DocumentRef> itemsToBeProcessed = new Collection<DocumentRef>();

					// Prepare the chunk
					while (item.Value.Count > 0) {
						itemsToBeProcessed.Add(item.Value[0]);
						item.Value.Remove(item.Value[0]);

						// If we reached the maximum number specified we stop here
						if (maxNumOfRows != null && itemsToBeProcessed.Count >= maxNumOfRows) {
							break;
						}
					}

					// Each chunk commits on its own. An exception rolls back only the current
					// chunk and leaves the loops, so later chunks and warehouses are not
					// processed.
					using (var ts = TordeniaDbConnection.GetNewTransactionScope()) {
						// Enlists the connection in the ambient transaction the new scope just
						// created, so the proposal writes belong to this chunk's scope.
						Connection.EnlistTransaction(System.Transactions.Transaction.Current);

						Console.Write("\nWarehouse {0} for '{1}' rows", item.Key, itemsToBeProcessed.Count);
						provider.GeneratePickListProposalsForSalesOrders(itemsToBeProcessed, item.Key, null, null, null);

						ts.Complete();
					}
				}
			}
			// Ends the line after the progress messages, each of which starts with a newline.
			Console.WriteLine();
		}
	}
}
