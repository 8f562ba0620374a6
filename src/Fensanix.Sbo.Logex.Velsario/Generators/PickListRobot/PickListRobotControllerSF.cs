/*
 * Runs the Velsario pick-list robot in three stages, called in order by PerformPickListRobot.
 * First, open sales orders become pick-list proposals. Second, proposals not yet linked to a pick
 * list become pick lists. Third, a warehouse's pick lists that are spread over several waves are
 * moved into one wave. Each stage reads rows through a SboCommands query, groups them by
 * warehouse, and hands the groups to a Logex provider inside its own transaction scope, so later
 * stages work on what earlier ones committed.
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
using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using BoObjectTypes = SAPbobsCOM.BoObjectTypes;

namespace Fensanix.Sbo.Logex.Velsario.Generators.PickListRobot
{
    /// <summary>
    /// Business object for handling pick list generator generation robot for Velsario
    /// </summary>
    public class PickListRobotControllerSF : SboProvider, IPickListRobot
    {
        /// <summary>
        /// Logger for this instance
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        
        public static class IDs
        {
            public const string ExtCode = "PLRB_SF";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PickListRobotControllerSF()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn">The connection</param>
        public PickListRobotControllerSF(SboConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Each stage has its own try block and transaction scope. An exception in one stage is
        /// logged, and the next stage still runs, while whatever an earlier stage completed stays
        /// in place.
        /// </summary>
        public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
			//default behaviour, if error occurs at one part, one can still continue with the others
			try
			{
                this.CreateProposals(tordeniaWarehouseCode);
			}
			catch(Exception ex)
			{
                s_log.Error("", ex);
			}
            try
            {
                this.CreatePickListsFromProposals(tordeniaWarehouseCode);
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
            }
            try
            {
                this.GroupPickListsIntoWave(tordeniaWarehouseCode);
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
            }
		}

		private void CreateProposals(string tordeniaWarehouseCode)
		{
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// This query takes no warehouse code, so the choice of warehouse happens in memory
				// below; each row's warehouse is read from its Code column.
				string sql = SboCommands.GetAllOpenSalesOrdersThatShouldBeGeneratedByPickListRobot(this.Connection.DbCultureInfo);

				TordeniaPickListProposalProvider plProposalProvider = new TordeniaPickListProposalProvider(this.Connection);

				// For example, rows (order 100, W1), (order 101, W1) and (order 102, W2) give W1 →
				// [100, 101] and W2 → [102], each entry keeping the object type with its DocEntry.
				Dictionary<string, Collection<DocumentRef>> listOfDocumentsByWarehouse = new Dictionary<string, Collection<DocumentRef>>();

				using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sql, this.Connection))
				{
					while (!rs.EoF)
					{
						string objType = rs.GetTypedValue<string>("ObjType");

						// Only sales-order rows are collected; rows of any other object type
						// returned by the query, and order lines without a matching TORDENIA_OSWH
						// row (NULL warehouse Code), are skipped.
						if (objType == ((int)BoObjectTypes.oOrders).ToString() && rs.GetTypedValue<string>("Code") != null)
						{
							int docEntry = rs.GetTypedValue<int>("DocEntry");
							string sapWhsCode = rs.GetTypedValue<string>("Code");

							if (!listOfDocumentsByWarehouse.ContainsKey(sapWhsCode))
							{
								listOfDocumentsByWarehouse.Add(sapWhsCode, new Collection<DocumentRef>());
							}
							listOfDocumentsByWarehouse[sapWhsCode].Add(new DocumentRef(objType, docEntry));
						}

						rs.MoveNext();
					}
				}


				#region Generate proposal documents for open sales orders
				
					// With a warehouse code, only that bucket is sent, and only if orders were
					// found for it. With a null or empty code, each bucket gets its own provider
					// call, one warehouse at a time.
					if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
					{
                        if (listOfDocumentsByWarehouse.ContainsKey(tordeniaWarehouseCode) && listOfDocumentsByWarehouse[tordeniaWarehouseCode].Count > 0)
						{
                            plProposalProvider.GeneratePickListProposalsForSalesOrders(listOfDocumentsByWarehouse[tordeniaWarehouseCode], tordeniaWarehouseCode);
						}
					}
					else
					{
						foreach (string whsCode in listOfDocumentsByWarehouse.Keys)
						{
							if (listOfDocumentsByWarehouse[whsCode].Count > 0)
							{
                                plProposalProvider.GeneratePickListProposalsForSalesOrders(listOfDocumentsByWarehouse[whsCode], whsCode);
							}
						}
					}

				#endregion

				// Reached only when every provider call returned; otherwise the scope is disposed
				// uncompleted and PerformPickListRobot logs the exception.
				scope.Complete();
			}
        }

        private void CreatePickListsFromProposals(string tordeniaWarehouseCode)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
				#region create pick list documents from the proposals

				// Unlike proposal creation, the warehouse code is passed into the query itself,
				// and rows are grouped by TordeniaWhsCode.
				string sql = SboCommands.GetAllProposalsNotLinkedToPickListForAutoCreationOfPickList(tordeniaWarehouseCode, this.Connection.DbCultureInfo);

				Dictionary<string, Collection<int>> listOfProposalsByWarehouse = new Dictionary<string, Collection<int>>();

				using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sql, this.Connection))
				{
					while (!rs.EoF)
					{
						string whsCode = rs.GetTypedValue<string>("TordeniaWhsCode");

						if (!listOfProposalsByWarehouse.ContainsKey(whsCode))
						{
							listOfProposalsByWarehouse.Add(whsCode, new Collection<int>());
						}

						// A proposal may come back on several rows, so each DocEntry is kept once
						// per warehouse: rows (W1, 7), (W1, 7), (W1, 8) give W1 → [7, 8].
						if (!listOfProposalsByWarehouse[whsCode].Contains(rs.GetTypedValue<int>("DocEntry")))
						{
							listOfProposalsByWarehouse[whsCode].Add(rs.GetTypedValue<int>("DocEntry"));
						}

						rs.MoveNext();
					}
				}

				if (listOfProposalsByWarehouse.Count > 0)
				{
					this.CreatePickLists(listOfProposalsByWarehouse);
				}

				#endregion

				scope.Complete();
			}
        }

        private void GroupPickListsIntoWave(string tordeniaWarehouseCode)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
				// Rows are handled as a control break on TordeniaWhsCode, so the query must return
				// each warehouse's rows next to each other. Rows of one warehouse that are split
				// apart are handled as separate groups.
				string sql = SboCommands.GetAllPickListToGroup(tordeniaWarehouseCode, this.Connection.DbCultureInfo);

				// State of the warehouse group being scanned: its code, the wave key of its first
				// row, whether a different wave key has been seen, and the smallest wave key so
				// far.
				string processingWhsCode = null;
				int processingWaveKey = -1;
				bool shouldWaveBeMerged = false;
				int minWaveKeyForUse = Int32.MaxValue;

				Collection<int> listOfPickListToGroup = new Collection<int>();

				using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sql, this.Connection))
				{
					if (!rs.EoF)
					{
						processingWhsCode = rs.GetTypedValue<string>("TordeniaWhsCode");
						processingWaveKey = rs.GetTypedValue<int>("WaveKey");
					}

					while (!rs.EoF)
					{
						// On a change of warehouse, the finished group is merged if it spanned
						// more than one wave. All group state is then reset from the current row,
						// which is counted below as the new group's first row.
						if (processingWhsCode != rs.GetTypedValue<string>("TordeniaWhsCode"))
						{
							if (shouldWaveBeMerged == true)
							{
								this.GroupPickListsIntoWave(listOfPickListToGroup, minWaveKeyForUse);
							}
							listOfPickListToGroup.Clear();
							minWaveKeyForUse = Int32.MaxValue;
							shouldWaveBeMerged = false;
							processingWhsCode = rs.GetTypedValue<string>("TordeniaWhsCode");
							processingWaveKey = rs.GetTypedValue<int>("WaveKey");
						}

						int plDocEntry = rs.GetTypedValue<int>("DocEntry");
						if (!listOfPickListToGroup.Contains(plDocEntry))
						{
							listOfPickListToGroup.Add(plDocEntry);
						}

						// For example, in one warehouse, pick list 5 in wave 3, 6 in wave 2 and 7
						// in wave 3 set the flag at pick list 6 and leave the minimum at 2, so all
						// three move to wave 2. If every row had wave 3, nothing is merged.
						if (processingWaveKey != rs.GetTypedValue<int>("WaveKey"))
						{
							shouldWaveBeMerged = true;
						}

						if (minWaveKeyForUse > rs.GetTypedValue<int>("WaveKey"))
						{
							minWaveKeyForUse = rs.GetTypedValue<int>("WaveKey");
						}

						rs.MoveNext();
					}
				}

				// The last group is flushed here because no warehouse change follows it; an empty
				// recordset leaves the list empty and skips this.
				if (listOfPickListToGroup.Count > 1)
				{
					if (shouldWaveBeMerged == true)
					{
						this.GroupPickListsIntoWave(listOfPickListToGroup, minWaveKeyForUse);
					}
				}

				scope.Complete();
			}
        }

		private void GroupPickListsIntoWave(Collection<int> listOfPickLists, int waveKeyToUse)
		{
			// Fewer than two pick lists leave nothing to merge, so null and single-entry lists are
			// ignored; this also guards the flush inside the scan, which has no count check.
			if (listOfPickLists != null && listOfPickLists.Count > 1)
			{
				TordeniaWaveProvider waveProvider = new TordeniaWaveProvider(this.Connection);
				waveProvider.AddPickListsToWave(listOfPickLists, waveKeyToUse, true);
			}
		}

		private void CreatePickLists(Dictionary<string, Collection<int>> listOfProposalsByWarehouse)
		{
			TordeniaPickListProvider plProvider = new TordeniaPickListProvider(this.Connection);
			
			foreach (string tordeniaWhsCode in listOfProposalsByWarehouse.Keys)
			{
				// One call per warehouse, with that warehouse's distinct proposal DocEntries.
				plProvider.GeneratePickListWave(listOfProposalsByWarehouse[tordeniaWhsCode]);
			}
		}
    }
}
