using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.OnReleaseOfRouteController;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	/// <summary>
	/// A provider class for managing transportation routes in a logistics extension environment.
	///  <para>
	///  This class extends the TordeniaDocumentProvider to provide specific functionality related to 
	///  the management of TordeniaRoute documents, which represent transportation routes.
	/// </para>
	/// <para>
	/// The <see cref="TordeniaRouteProvider"/> class takes responsibility for: 
	/// <list type="bullet">
	/// <item>Updating loading dock information in related Pick List Proposals and Pick Lists</item> 
	/// <item>Setting default values on new route documents, such as route status and route POD.</item>
	/// <item>Validating the loading dock of a route before it is updated.</item>
	/// <item>Closing routes together with their pick lists and pick list proposals.</item></list> 
	/// </para>
	/// </summary>
	public class TordeniaRouteProvider : TordeniaDocumentProvider<TordeniaRoute, TordeniaRouteLine>
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		private static Type s_onReleaseOfRouteControllerType = null;

		public TordeniaRouteProvider()
		{
		}

		public TordeniaRouteProvider(TordeniaDbConnection conn)
		{
			Connection = conn;
		}

		/// <inheritdoc />
		public override TordeniaRoute GetNewBO()
		{
			TordeniaRoute newBo = base.GetNewBO();
			newBo.RouteStatus = TordeniaRouteStatus.NotReleased;
			newBo.IsPOD = IsPODByDefault();

			return newBo;
		}

		/// <inheritdoc />
		public override void UpdateBO(TordeniaRoute bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			// The header update and the loading dock updates on proposal and pick list lines
			// commit or roll back together, so linked documents never keep a stale destination
			// after the route changes.
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
				// The bulk updates run only when at least one linked document's destination
				// differs from the route's loading dock, which avoids writes when everything
				// already matches.
				if (CheckLoadingDockIsDifferentFromPickListProposals(bo))
				{
					UpdateLoadingDockOfAllPickListProposalLinesOfRoute((int)bo.DocEntry, bo.LoadingDock);
				}
				if (CheckLoadingDockIsDifferentFromPickList(bo))
				{
					UpdateLoadingDockOfAllPickListLinesOfRoute((int)bo.DocEntry, bo.LoadingDock);
				}
				scope.Complete();
			}
		}

		/// <summary>
		/// Checks if the loading dock is different from pick list proposals
		/// </summary>
		/// <param name="bo"></param>
		/// <returns>True if there exists a pick list proposals that has different destination storage location than the loading dock</returns>
		private bool CheckLoadingDockIsDifferentFromPickListProposals(TordeniaRoute bo)
		{
			bool result = false;
			// With no route lines there can be no linked documents, so the query is skipped. The
			// comparison is ordinal, so values that differ only in case count as different.
			if (bo.Lines.Count > 0)
			{
				TordeniaPickListProposalProvider pickListProposalProvider = new TordeniaPickListProposalProvider(Connection);
				using (ISboRecordset pickListProposalsRs = pickListProposalProvider.GetPickListProposalsOfRouteLine((int)bo.DocEntry, null))
				{
					while (!pickListProposalsRs.EoF)
					{
						if (string.CompareOrdinal(pickListProposalsRs.GetTypedValue<string>("DestStorLocCode"), bo.LoadingDock) != 0)
						{
							result = true;
							break;
						}
						pickListProposalsRs.MoveNext();
					}
				}
			}
			
			return result;
		}

		/// <summary>
		/// Checks if the loading dock is different from pick lists
		/// </summary>
		/// <param name="bo"></param>
		/// <returns>True if there exists a pick lists that has different destination storage location than the loading dock</returns>
		private bool CheckLoadingDockIsDifferentFromPickList(TordeniaRoute bo)
		{
			bool result = false;
			if (bo.Lines.Count > 0)
			{
				TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(Connection);
				using (ISboRecordset pickListsRs = pickListProvider.GetPickListsOfRouteLine((int)bo.DocEntry, null))
				{
					while (!pickListsRs.EoF)
					{
						if (string.CompareOrdinal(pickListsRs.GetTypedValue<string>("DestStorLocCode"), bo.LoadingDock) != 0)
						{
							result = true;
							break;
						}
						pickListsRs.MoveNext();
					}
				}
			}
			
			return result;
		}

		/// <summary>
		/// Checks if loading dock is changed between updates
		/// </summary>
		/// <param name="bo"></param>
		/// <param name="oldLoadingDock">String output with loading dock from DB</param>
		/// <returns>True if the loading dock is changed</returns>
		private bool CheckLoadingDockIsChanged(TordeniaRoute bo, out string oldLoadingDock)
		{
			bool result = false;
			s_log.Debug("Check if loading dock is changed");
			// A route without a DocEntry is new and has no stored loading dock, so it is never
			// treated as changed.
			if (bo.DocEntry.HasValue)
			{
				string queryStr = SboCommands.GetQueryGetLoadingDockOfRoute(bo.DocEntry.Value, Connection.DbCultureInfo);
				using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryStr, Connection))
				{
					// When no stored row is found, oldLoadingDock stays null and the route counts
					// as unchanged.
					if (rs.RecordCount < 1)
					{
						oldLoadingDock = null;
					}
					else
					{
						oldLoadingDock = rs["LoadingDock"].ToString();
						result = oldLoadingDock != bo.LoadingDock;
					}
				}
			}
			else
			{
				oldLoadingDock = null;
			}

			return result;
		}
		
		/// <summary>
		/// Checks if new loading dock is belongs to same warehouse
		/// </summary>
		/// <param name="errors"></param>
		/// <param name="route"></param>
		/// <param name="oldLoadingDock"></param>
		private void CheckNewLoadingDockBelongsToSameWarehouse(Collection<FensanixError> errors, TordeniaRoute route, string oldLoadingDock)
		{
			TordeniaOseProvider oseProvider = new TordeniaOseProvider(Connection);

			string tordeniaWarehouseCodeNew = oseProvider.GetTordeniaWarehouseInfo(route.LoadingDock).TordeniaWarehouseCode;
			string tordeniaWarehouseCodeOld = oseProvider.GetTordeniaWarehouseInfo(oldLoadingDock).TordeniaWarehouseCode;

			if (tordeniaWarehouseCodeNew != tordeniaWarehouseCodeOld)
			{
				errors.Add(FensanixErrors.NewLoadingDockDoesNotBelongToSameWarehouse(s_log, (int)route.DocEntry,
					route.LoadingDock, tordeniaWarehouseCodeNew, tordeniaWarehouseCodeOld));
			}
		}

		/// <inheritdoc />
		protected override void CheckBO(Collection<FensanixError> errors, TordeniaRoute bo, bool baseDocumentIsClosing)
		{
			// The destination check always runs, even when the loading dock has not changed.
			base.CheckBO(errors, bo, baseDocumentIsClosing);
			CheckIfDestinationExists(bo, errors);
			// The warehouse check runs only when the stored loading dock differs from the new one.
			// It compares the warehouse of the old dock with that of the new dock, so a dock may
			// be moved only within the same warehouse.
			if (CheckLoadingDockIsChanged(bo, out string oldLoadingDock))
			{
				CheckNewLoadingDockBelongsToSameWarehouse(errors, bo, oldLoadingDock);
			}
		}

		/// <summary>
		/// Checks if the destination exists and if it is destination for picking (else add error)
		/// </summary>
		/// <param name="bo">Route BO</param>
		/// <param name="errors">Error collection to add any errors</param>
		private void CheckIfDestinationExists(TordeniaRoute bo, Collection<FensanixError> errors)
		{
			TordeniaOseGeneralProvider oseProvider = new TordeniaOseGeneralProvider(Connection);
			if (!oseProvider.CheckOseIsDestinationForPickingAndExistsAndIsActive(bo.LoadingDock))
			{
				errors.Add(FensanixErrors.DestinationIsNotDestinationForPickingOrDoesNotExists(s_log, bo.DocEntry, bo.LoadingDock));
			}
		}

		/// <summary>
		/// Updates loading dock of all pick list proposal lines of route
		/// </summary>
		/// <param name="routeEntry">Entry of route</param>
		/// <param name="loadingDock">New loading dock</param>
		private void UpdateLoadingDockOfAllPickListProposalLinesOfRoute(int routeEntry, string loadingDock)
		{
			string queryStr = SboCommands.GetQueryUpdateLoadingDockOfAllPickListProposalLinesOfRoute(routeEntry, loadingDock, Connection.DbCultureInfo);
			SboRecordsetHelper.RunQueryNoReturn(s_log, queryStr, Connection);
		}

		/// <summary>
		/// Updates loading dock of all pick list lines of route
		/// </summary>
		/// <param name="routeEntry">Entry of route</param>
		/// <param name="loadingDock">New loading dock</param>
		private void UpdateLoadingDockOfAllPickListLinesOfRoute(int routeEntry, string loadingDock)
		{
			string queryStr = SboCommands.GetQueryUpdateLoadingDockOfAllPickListLinesOfRoute(routeEntry,
				loadingDock, Connection.DbCultureInfo);
			SboRecordsetHelper.RunQueryNoReturn(s_log, queryStr, Connection);
		}

		/// <summary>
		/// Delete a line
		/// </summary>
		/// <param name="line"></param>
		protected override void DeleteLine(TordeniaBusinessObjectLine line)
		{
			// Pick list proposals that reference this route line are deleted before the line
			// itself, so none are left pointing at a line that no longer exists.
			if (line is TordeniaRouteLine routeLine)
			{
				TordeniaPickListProposalProvider picklistPoposalProvider = new TordeniaPickListProposalProvider(Connection);
				using (ISboRecordset rs = picklistPoposalProvider.GetPickListProposalsOfRouteLine(routeLine.DocEntry.Value, routeLine.LineNum))
				{
					while (!rs.EoF)
					{
						using (TordeniaPickListProposal picklistPoposalBO = picklistPoposalProvider.GetBO(rs.GetTypedValue<int>("DocEntry")))
						{
							picklistPoposalProvider.DeleteBO(picklistPoposalBO);
						}
						rs.MoveNext();
					}
				}
			}
			
			base.DeleteLine(line);
		}

		/// <summary>
		/// Returns an available route for a certain card and date
		/// </summary>
		/// <param name="cardCode">Card code</param>
		/// <param name="shipToCode">Ship to code</param>
		/// <param name="fromDate">From date</param>
		/// <param name="getOldest"></param>
		/// <returns>Doc entry of route; Null if not found</returns>
		public int? GetAvailableRoute(string cardCode, string shipToCode, DateTime fromDate, bool getOldest)
		{
			s_log.DebugFormat("Getting route for card code '{0}' up to '{1}'", cardCode, fromDate.Date.ToString());
			string queryStr = SboCommands.GetQueryGetAvailableRoute(cardCode, shipToCode, fromDate, getOldest, Connection.DbCultureInfo);
			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryStr, Connection))
			{
				// When several routes match, only the first row is used. Which row comes first
				// depends on the query built with getOldest.
				if (rs.RecordCount >= 1)
				{
					s_log.Debug("Route(s) found");
					return (int)rs["DocEntry"];
				}
			}

			return null;
		}
		
		/// <summary>
		/// Returns a new route line which is already included in the collection
		/// </summary>
		/// <param name="route"></param>
		/// <returns></returns>
		public TordeniaRouteLine GetNewAddedRouteLine(TordeniaRoute route)
		{
			// The line is added to the route's collection here, so the caller must not add it
			// again.
			TordeniaRouteLine newLine = base.GetNewLine(route, false);
			route.Lines.Add(newLine);
			newLine.QuantityPerUom = 1;
			return newLine;
		}
		
		/// <summary>
		/// Gets the route by template and date
		/// </summary>
		/// <param name="date"></param>
		/// <param name="templateCode"></param>
		/// <returns>Route business object or null if no object was found</returns>
		public TordeniaRoute GetRouteByDateAndTemplate(DateTime date, string templateCode)
		{
			s_log.DebugFormat("Getting route for date '{0}' with template code '{1}'", date.Date.ToString(), templateCode);;
			string queryStr = SboCommands.GetQueryGetRouteByDateAndTemplate(date, templateCode, Connection.DbCultureInfo);
			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryStr, Connection))
			{
				int routesCount = rs.RecordCount;
				// More than one route for the same date and template breaks the rule that they are
				// unique, so an exception is thrown instead of picking one.
				switch (routesCount)
				{
					case 0:
						s_log.DebugFormat("No route found for date '{0}' with template code '{1}'", date.Date.ToString(), templateCode);
						return null;
					case 1:
						s_log.DebugFormat("User found for date '{0}' with template code '{1}'", date.Date.ToString(), templateCode);
						return GetBO((int)rs["DocEntry"]);
					default:
						s_log.DebugFormat("'{0}' users found for date '{1}' with template code '{2}'", routesCount, date.Date.ToString(), templateCode);
						throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaRoute).ToString(), routesCount));
				}
			}
		}

		/// <summary>
		/// Gets all route lines with details
		/// </summary>
		/// <param name="routeKey"></param>
		/// <returns></returns>
		public TordeniaGetAllRouteLinesWithDetailsView GetAllRouteLinesWithDetails(int routeKey)
		{
			s_log.Debug("Getting all route lines with details");
			TordeniaCommandProviderInternal cmdProvider = new TordeniaCommandProviderInternal(Connection);
			string queryStr = SboCommands.GetQueryGetAllPickListProposalsWithDetails(routeKey, Connection.DbCultureInfo);
			return cmdProvider.RunQuery<TordeniaGetAllRouteLinesWithDetailsView>(queryStr);
		}
		
		/// <summary>
		/// Returns recordset of opened routes
		/// </summary>
		/// <param name="sboWarehouses">All visible SBO warehouses</param>
		/// <returns>DB row for each opened route</returns>
		public TordeniaOpenRoutesView GetOpenRoutes(IList<string> sboWarehouses)
		{
			TordeniaCommandProviderInternal cmdProvider = new TordeniaCommandProviderInternal(Connection);

			string queryStr = SboCommands.GetQueryGetOpenRoutes(sboWarehouses, Connection.DbCultureInfo, Connection.DbTool);			
			return cmdProvider.RunQuery<TordeniaOpenRoutesView>(queryStr);
		}

		/// <summary>
		/// Resets the sequence numbers based on the current order of the lines
		/// </summary>
		/// <param name="route"></param>
		public static void ResetSequenceNumbers(TordeniaRoute route)
		{
			// Sequences become 1, 2, 3 and so on in collection order. Any gaps or duplicates that
			// were there before are overwritten.
			int sequence = 1;
			foreach (TordeniaRouteLine line in route.Lines)
			{
				line.Sequence = sequence;
				sequence++;
			}
		}

		/// <summary>
		/// Returns if a route can be closed
		/// </summary>
		/// <param name="routeKey"></param>
		/// <returns>true if route can be closed; false otherwise</returns>
		public bool CanRouteBeClosed(int routeKey)
		{
			s_log.Debug("Checking if the route can be closed.");

			TordeniaPickListProposalProvider picklistproposalProvider = new TordeniaPickListProposalProvider(Connection);

			bool result = false;

			string queryStr = SboCommands.GetQueryGetOpenPickListsForRoute(routeKey, Connection.DbCultureInfo);
			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryStr, Connection))
			{
				// The route is closed only when it has no open pick lists and no open pick list
				// proposals. Otherwise false is returned and nothing changes.
				if (rs.RecordCount == 0)
				{
					using (ISboRecordset rsPicklistProposals =
						picklistproposalProvider.GetOpenPickListProposalsOfRouteLine(routeKey))
					{
						if (rsPicklistProposals.RecordCount == 0)
						{
							using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
							{
								using (TordeniaRoute route = GetBO(routeKey, true))
								{
									Validate.IsNotNull(route, "Route");
									CloseDocument(route);
									result = true;
								}

								scope.Complete();
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Closes all Pick List and Pick List Proposal at first and then the Route(s) itself
		/// </summary>
		/// <param name="docentry"></param>
		public void CloseAllPickListAndProposalsForRoute(int docentry)
		{
			// Pick lists are closed first, then proposals, then the route, all in one transaction,
			// so either the whole route closes or none of it does.
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				TordeniaCommandProviderInternal cmdProvider = new TordeniaCommandProviderInternal(Connection);

				TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(Connection);
				TordeniaPickListProposalProvider pickListProposalProvider = new TordeniaPickListProposalProvider(Connection);

				string queryStr = SboCommands.GetQueryGetOpenPicklistOfRouteLine(docentry, null, Connection.DbCultureInfo);
				using (ISboRecordset rs = cmdProvider.RunQuery(queryStr))
				{
					while (!rs.EoF)
					{
						// An entry the provider cannot load is skipped instead of stopping the
						// close.
						using (TordeniaPickList pickListBO = pickListProvider.GetBO(rs.GetTypedValue<int>("DocEntry")))
						{
							if (pickListBO != null)
							{
								pickListProvider.CloseDocument(pickListBO);
							}
						}
						rs.MoveNext();
					}
				}

				using (ISboRecordset rsPicklistProposals = pickListProposalProvider.GetOpenPickListProposalsOfRouteLine(docentry))
				{
					while (!rsPicklistProposals.EoF)
					{
						using (TordeniaPickListProposal pickListProposalBO = pickListProposalProvider.GetBO(rsPicklistProposals.GetTypedValue<int>("DocEntry")))
						{
							if (pickListProposalBO != null)
							{
								pickListProposalProvider.CloseDocument(pickListProposalBO);
							}
						}
						rsPicklistProposals.MoveNext();
					}
				}

				using (TordeniaRoute route = GetBO(docentry))
				{
					// The route is closed only if it is still open, so calling this again on a
					// closed route only closes whatever documents are still open.
					if (route.DocStatus == TordeniaDocumentStatus.Open)
					{
						CloseDocument(route);
					}
				}

				scope.Complete();
			}
		}

		/// <inheritdoc />
		public override void CloseDocument(TordeniaRoute document)
		{
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// The route status is set before the base close so that it is saved together with
				// the closed document status.
				document.RouteStatus = TordeniaRouteStatus.Closed;
				base.CloseDocument(document);

				TordeniaContainerProvider containerProvider = new TordeniaContainerProvider(Connection);
				// Container lines based on this route are closed in the same transaction as the
				// route.
				containerProvider.CloseLineForBaseDocument("TORDENIA_RTHE", (int)document.DocEntry, null);

				scope.Complete();
			}
		}

		/// <summary>
		/// Get Pick List Entries for Route
		/// </summary>
		/// <param name="routeKey">Route KEy</param>
		/// <returns>Pick List Entries</returns>
		public List<int> GetPickListEntriesForRoute(int routeKey)
		{
			List<int> result = new List<int>();

			string queryStr = SboCommands.GetQueryGetPickListsForRoute(routeKey, false, Connection.DbCultureInfo);
			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryStr, Connection))
			{
				while (!rs.EoF)
				{
					result.Add(Convert.ToInt32(rs["DocEntry"]));
					rs.MoveNext();
				}
			}

			return result;
		}

		/// <summary>
		/// Gets closed route Entry for pick list
		/// </summary>
		/// <param name="pickListDocEntry">Pick list doc entry</param>
		/// <returns>Route entry, if not found null</returns>
		public int? GetClosedRouteForPickList(int pickListDocEntry)
		{
			int? result = null;

			var queryStr = SboCommands.GetQueryGetClosedRouteForPickList(pickListDocEntry, Connection.DbCultureInfo);
			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryStr, Connection))
			{
				if (!rs.EoF)
				{
					result = rs.GetTypedValue<int?>("RouteKey");
				}
			}

			return result;
		}

		/// <inheritdoc />
		protected override void CloseLine(TordeniaRouteLine line)
		{
			base.CloseLine(line);
			TordeniaCommandProviderInternal cmdProvider = new TordeniaCommandProviderInternal(Connection);
			string queryStr = SboCommands.GetQueryGetOpenPicklistOfRouteLine((int) line.DocEntry, line.LineNum, Connection.DbCultureInfo);
			using (ISboRecordset rs = cmdProvider.RunQuery(queryStr))
			{
				// Proposals of the line are closed only when the line has no open pick list.
				// Otherwise they are left open.
				if (rs.RecordCount == 0)
				{
					TordeniaPickListProposalProvider pickListProposalProvider = new TordeniaPickListProposalProvider(Connection);
					using (ISboRecordset rsPicklistProposals = pickListProposalProvider.GetPickListProposalsOfRouteLine((int) line.DocEntry, line.LineNum))
					{
						while (!rsPicklistProposals.EoF)
						{
							using (TordeniaPickListProposal picklistPoposalBO = pickListProposalProvider.GetBO(rsPicklistProposals.GetTypedValue<int>("DocEntry")))
							{
								if (picklistPoposalBO != null)
								{
									pickListProposalProvider.CloseDocument(picklistPoposalBO);
								}
							}
							rsPicklistProposals.MoveNext();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Sorts the route lines based on the template
		/// </summary>
		/// <param name="routeDocEntry">The docEntry of the route</param>
		/// <param name="startSeq">The smallest sequence number of the lines to sort</param>
		public void SortLinesUsingTemplate(int routeDocEntry, int startSeq)
		{
			// The read and the single bulk sequence update run in one transaction, so a failure
			// leaves all route line sequences as they were.
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				string queryStr = SboCommands.GetQueryGetRouteAndTemplateLineSeq(routeDocEntry, Connection.DbTool);
				s_log.Info("!!! " + queryStr);
				using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryStr, Connection))
				using (DataSet data = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rs))
				{
					DataRowCollection rows = data.Tables[0].Rows;
					string templateTordeniaRttlSequenceColumn = "TORDENIA_RTTL__Sequence";
					bool changed = false;

					// Only rows whose current sequence is at or above startSeq are moved; rows
					// below it stay fixed but still act as anchors for rows that are moved.
					for (int index = 0; index < rows.Count; index++)
					{
						// Each row is only compared with the rows before it, which have already
						// been placed, so the list behaves like an insertion sort keyed on
						// template sequence.
						if ((int)rows[index]["Sequence"] >= startSeq)
						{
							int rttlSequence = (int)rows[index][templateTordeniaRttlSequenceColumn];
							int newIndex = -1;
							// First choice: a row goes directly after the first earlier row with
							// the same template sequence, which keeps stops sharing a template
							// position together.
							for (int innerIndex = 0; innerIndex < index; innerIndex++)
							{
								if (rttlSequence == (int)rows[innerIndex][templateTordeniaRttlSequenceColumn])
								{
									s_log.InfoFormat("!!! Put after line with the same template sequence {0}", rttlSequence);
									newIndex = innerIndex + 1;
									break;
								}
							}

							// Second choice: find an adjacent pair of earlier rows whose template
							// sequences enclose this row's value in either direction, and insert
							// between them at the pair with the smallest distance. Example: with
							// earlier values 10, 30, 20 and a row at 25, both pairs enclose it
							// with distance 5; the first pair found wins, giving index 1.
							if (newIndex == -1)
							{
								// This starting distance only has to be larger than any real gap
								// between template sequences.
								int minDist = 1000000;
								for (int innerIndex = 1; innerIndex < index; innerIndex++)
								{
									if ((int)rows[innerIndex - 1][templateTordeniaRttlSequenceColumn] < rttlSequence && rttlSequence < (int)rows[innerIndex][templateTordeniaRttlSequenceColumn] ||
									    (int)rows[innerIndex - 1][templateTordeniaRttlSequenceColumn] > rttlSequence && rttlSequence > (int)rows[innerIndex][templateTordeniaRttlSequenceColumn])
									{
										int dist = Math.Min(Math.Abs(rttlSequence - (int)rows[innerIndex - 1][templateTordeniaRttlSequenceColumn]), Math.Abs(rttlSequence - (int)rows[innerIndex][templateTordeniaRttlSequenceColumn]));
										if (dist < minDist)
										{
											minDist = dist;
											newIndex = innerIndex;
										}
									}
								}
							}

							// Third choice: when nothing encloses the value, the row goes to the
							// front if it is closer to the first row's template sequence, or
							// equally close and smaller than it. Otherwise newIndex stays -1 and
							// the row keeps its place after the earlier rows. Example: first 10,
							// last 40, value 5 gives distBeg 5 and distEnd 35, so it goes to the
							// front.
							if (newIndex == -1 && index > 0)
							{
								int distBeg = Math.Abs((int)rows[0][templateTordeniaRttlSequenceColumn] - rttlSequence);
								int distEnd = Math.Abs((int)rows[index - 1][templateTordeniaRttlSequenceColumn] - rttlSequence);
								if (distBeg < distEnd || (distBeg == distEnd && rttlSequence < (int)rows[0][templateTordeniaRttlSequenceColumn]))
								{
									newIndex = 0;
								}
							}

							// A DataRow cannot be removed and put back in the same table, so its
							// values are copied into a new row first. Because the row moves to
							// newIndex, which is at most index, the loop's next index is still the
							// next unplaced row.
							if (newIndex != -1 && newIndex != index)
							{
								DataRow newRow = data.Tables[0].NewRow();
								newRow.ItemArray = (object[])rows[index].ItemArray.Clone();
								rows.RemoveAt(index);
								rows.InsertAt(newRow, newIndex);
								changed = true;
							}
						}
					}

					// Sequences are written back only when something moved. They are renumbered
					// from 1 in the new row order, so rows below startSeq are numbered again as
					// well.
					if (changed)
					{
						TordeniaDictionary<int, int> newLineSeqs = new TordeniaDictionary<int, int>();
						int sequence = 1;
						foreach (DataRow row in rows)
						{
							s_log.InfoFormat("!!! InternalKey {0} -> Seq {1}", row["InternalKey"], sequence);
							newLineSeqs[(int)row["InternalKey"]] = sequence++;
						}

						queryStr = SboCommands.GetQueryUpdateRouteLineSequences(newLineSeqs, Connection.DbCultureInfo);
						s_log.Info("!!! " + queryStr);
						SboRecordsetHelper.RunQueryNoReturn(s_log, queryStr, Connection);
					}
				}

				scope.Complete();
			}
		}

		/// <summary>
		/// Set required route status
		/// This procedure must be handled as one unit of work
		/// Outer scope or connection must be set up!
		/// </summary>
		/// <param name="docEntry">Route DocEntry</param>
		/// <param name="routeStatus">New route status</param>
		/// <param name="conn">Database connection</param>
		public string SetRouteStatus(int docEntry, TordeniaRouteStatus routeStatus, TordeniaDbConnection conn)
		{
			string result = null;

			bool shouldPerformActionsOnRelease = false;
			// The status is read inside a transaction that is enlisted on the passed connection,
			// so changes already made in the caller's outer scope are visible.
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				//establish connection is necessary to get actual changes
				conn.EnlistTransaction(Transaction.Current);

				using (TordeniaRoute route = GetBO(docEntry, false))
				{
					// When the status is already the requested one, nothing happens and null is
					// returned.
					if (route.RouteStatus == routeStatus)
					{
						scope.Complete();
						return null;
					}
				
					if (routeStatus == TordeniaRouteStatus.Released)
					{
						shouldPerformActionsOnRelease = true;
					}
					else if (routeStatus == TordeniaRouteStatus.NotReleased)
					{
					}
					else if (routeStatus == TordeniaRouteStatus.Closed)
					{
						// This branch never runs, because a route already in Closed status
						// returned above.
						if (route.RouteStatus == TordeniaRouteStatus.Closed)
						{
							throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.BusinessObjectChangedByOtherUser(s_log, "TORDENIA_RTHE", docEntry.ToString()));
						}

						CloseDocument(route);
					}
				}

				scope.Complete();
			}

			// The release actions run after the first scope has completed, outside it. The
			// Released status is saved only afterwards, in a separate transaction, so a failure in
			// the controller leaves the route not released.
			if (shouldPerformActionsOnRelease)
			{
				// Both a controller and its parameters must exist for the actions to run. Without
				// them the status is still set to Released, and null is returned.
				IOnReleaseOfRouteController onReleaseOfRouteController = GetOnReleaseOfRouteController((SboConnection)conn);
				TordeniaDictionary<string, TordeniaParameterValue> parameters = GetParametersOnReleaseOfRouteController();
				if (onReleaseOfRouteController != null && parameters != null)
				{
					result = onReleaseOfRouteController.PerformActions(parameters, docEntry);
				}
				
				using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					//establish connection is necessary to get actual changes
					Connection.EnlistTransaction(Transaction.Current);

					using (TordeniaRoute route = GetBO(docEntry, false))
					{
						route.RouteStatus = routeStatus;
						// Only the header is updated, but UpdateBO still syncs the loading dock of
						// linked documents when they differ.
						UpdateBO(route, true, false);
					}

					scope.Complete();
				}
			}

			return result;
		}

		/// <summary>
		/// Returns On Release of Route Type based of on release of route controller property
		/// </summary>
		/// <param name="sboConn"></param>
		private IOnReleaseOfRouteController GetOnReleaseOfRouteController(SboConnection sboConn)
		{
			// The resolved type is cached in a static field with double-checked locking. A type
			// name that fails to resolve, or a missing extension, leaves the field null, so
			// resolution is tried again on every call.
			if (s_onReleaseOfRouteControllerType == null)
			{
				// The lock is taken on the instance, so two separate provider instances are not
				// serialized against each other.
				lock (this)
				{
					if (s_onReleaseOfRouteControllerType == null)
					{
						TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(Connection);
						TordeniaProperty onReleaseOfRouteControllerProperty = propertyProvider.GetBO("RRCTRL");

						TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(Connection);
						using (TordeniaExtension onReleaseOfRouteExtension = extensionProvider.GetBO(onReleaseOfRouteControllerProperty.ExtensionCode))
						{
							if (onReleaseOfRouteExtension != null)
							{
								string onReleaseOfRouteType = onReleaseOfRouteExtension.Type;
								// Type.GetType returns null when the type name cannot be resolved,
								// and this is only logged.
								s_onReleaseOfRouteControllerType = Type.GetType(onReleaseOfRouteType);
								if (s_onReleaseOfRouteControllerType == null)
								{
									s_log.ErrorFormat("On release of route controller - The on release of route controller of type '{0}' can NOT be found.", onReleaseOfRouteType);
								}
							}
							else
							{
								s_log.InfoFormat("On release of route controller - No on release of route controller is set.");
							}
						}
					}
				}
			}

			if (s_onReleaseOfRouteControllerType != null)
			{
				// Every call creates a new controller instance bound to the given connection. Only
				// the type is shared.
				IOnReleaseOfRouteController onReleaseOfRouteController = (IOnReleaseOfRouteController)Activator.CreateInstance(s_onReleaseOfRouteControllerType);
				onReleaseOfRouteController.Connection = sboConn;
				return onReleaseOfRouteController;
			}

			return null;
		}

		/// <summary>
		/// Returns on release of route controller parameters
		/// </summary>
		private TordeniaDictionary<string, TordeniaParameterValue> GetParametersOnReleaseOfRouteController()
		{
			TordeniaParameterValueProvider parameterValueProvider = new TordeniaParameterValueProvider(Connection);
			// RRCTRL supplies the release controller's parameters, and RTCTRL below supplies the
			// route controller's parameters.
			return parameterValueProvider.GetParameterValuesAsDictionary("RRCTRL", true, true, true, true);
		}

		/// <summary>
		/// Returns route controller parameters
		/// </summary>
		public TordeniaDictionary<string, TordeniaParameterValue> GetParametersRouteController()
		{
			TordeniaParameterValueProvider parameterValueProvider = new TordeniaParameterValueProvider(Connection);
			return parameterValueProvider.GetParameterValuesAsDictionary("RTCTRL", true, true, true, true);
		}

		/// <summary>
		/// Gets the query text for a query that returns the pick lists and pick list proposals that are not connected to a route.
		/// The view name and the order by clause are taken from the route controller parameters.
		/// </summary>
		/// <param name="visibleSboWarehouses">List of viewable SAP B1 warehouse codes</param>
		/// <returns></returns>
		public string GetQueryGetPicklistsAndProposalsWithoutRoute(IList<string> visibleSboWarehouses)
		{
			TordeniaDictionary<string, TordeniaParameterValue> parametersRouteController = GetParametersRouteController();
			// The view names, order-by clauses and localization keys in the methods below come
			// from route controller parameters, with a built-in default used when a parameter is
			// not set.
			string queryVNOP = TordeniaParameterValueProvider.GetParameterValue<string>(parametersRouteController, "RC-VNOP", "TORDENIA_ROUTE_PLANNING_OPEN_PICK_LIST_PROPOSALS");
			string queryOBOP = TordeniaParameterValueProvider.GetParameterValue<string>(parametersRouteController, "RC-OBOP", "");
			return SboCommands.GetQueryGetPicklistsAndProposalsWithoutRoute(visibleSboWarehouses, queryVNOP, queryOBOP, Connection.DbTool);
		}

		/// <summary>
		/// Gets the query text for a query that returns all lines of the given route document with details.
		/// The view name is taken from the route controller parameters.
		/// </summary>
		/// <param name="routeDocEntry">Route DocEntry</param>
		/// <returns></returns>
		public string GetQueryGetRouteLinesWithDetails(int routeDocEntry)
		{
			TordeniaDictionary<string, TordeniaParameterValue> parametersRouteController = GetParametersRouteController();
			string queryVNRD = TordeniaParameterValueProvider.GetParameterValue<string>(parametersRouteController, "RC-VNRD", "TORDENIA_ROUTE_PLANNING_DETAILS");
			return SboCommands.GetQueryGetRouteLinesWithDetails(routeDocEntry, queryVNRD, Connection.DbTool);
		}

		/// <summary>
		/// Gets the query text for a query that returns the open routes.
		/// The view name and the order by clause are taken from the route controller parameters.
		/// </summary>
		/// <param name="visibleSboWarehouses">List of viewable SAP B1 warehouse codes</param>
		/// <returns></returns>
		public string GetQueryGetOpenRoutes(IList<string> visibleSboWarehouses)
		{
			TordeniaDictionary<string, TordeniaParameterValue> parametersRouteController = GetParametersRouteController();
			string queryVNOR = TordeniaParameterValueProvider.GetParameterValue<string>(parametersRouteController, "RC-VNOR", "TORDENIA_ROUTE_PLANNING_OPEN_ROUTES");
			// When no order is configured, open routes are sorted by the escaped DocEntry column.
			string queryOBOR = TordeniaParameterValueProvider.GetParameterValue<string>(parametersRouteController, "RC-OBOR", SqlCommandHelper.EscapeColumnName("DocEntry"));
			return SboCommands.GetQueryGetOpenRoutes(visibleSboWarehouses, queryVNOR, queryOBOR, Connection.DbTool);
		}
		#region Individual route document detail UI
		/// <summary>
		/// Gets the query text for the route detail header. The view name is taken from the RC-VNRDH parameter
		/// and the order by clause from the RC-OBRDH parameter of the route controller.
		/// </summary>
		/// <param name="routeDocEntry">Parameter for ROUTE DOC ENTRY</param>
		/// <returns></returns>
		public string GetQueryGetRouteDetailHeader(int routeDocEntry)
		{
			TordeniaDictionary<string, TordeniaParameterValue> parametersRouteController = GetParametersRouteController();
			string queryVNRDH = TordeniaParameterValueProvider.GetParameterValue<string>(parametersRouteController, "RC-VNRDH", "TORDENIA_ROUTE_PLANNING_DETAIL_HEADER");
			// No default is given for the detail header's order-by parameter.
			string queryOBRDH = TordeniaParameterValueProvider.GetParameterValue<string>(parametersRouteController, "RC-OBRDH");
			return SboCommands.GetQueryGetRouteDetailHeader(routeDocEntry, queryVNRDH, queryOBRDH, Connection.DbTool);
		}

		/// <summary>
		/// Gets the localization key for the localized labels to a column set of the picklists and picklist proposals grid
		/// </summary>
		/// <returns></returns>
		public string GetLocalizationKeyForPicklistsAndProposalsWithoutRouteGrid()
		{
			TordeniaDictionary<string, TordeniaParameterValue> parametersRouteController = GetParametersRouteController();
			return TordeniaParameterValueProvider.GetParameterValue<string>(parametersRouteController, "RC-LKOP", "Logex.AddOn.RoutePlanningControl.GrdPicklistsWithoutRoute");
		}

		/// <summary>
		/// Gets the localization key for the localized labels to a column set of the route lines grid
		/// </summary>
		/// <returns></returns>
		public string GetLocalizationKeyForRouteDetailGrid()
		{
			TordeniaDictionary<string, TordeniaParameterValue> parametersRouteController = GetParametersRouteController();
			return TordeniaParameterValueProvider.GetParameterValue<string>(parametersRouteController, "RC-LKRD", "Logex.AddOn.RouteEditorControl.GrdRouteLines");
		}

		/// <summary>
		/// Gets the default value for the ISPod field
		/// </summary>
		/// <returns></returns>
		public bool IsPODByDefault()
		{
			TordeniaDictionary<string, TordeniaParameterValue> parametersRouteController = GetParametersRouteController();
			return TordeniaParameterValueProvider.GetParameterValue(parametersRouteController, "RC-PODD", false);
		}

		/// <summary>
		/// Gets the localization key for the localized labels to a column set of the open routes grid
		/// </summary>
		/// <returns></returns>
		public string GetLocalizationKeyForOpentRoutesGrid()
		{
			TordeniaDictionary<string, TordeniaParameterValue> parametersRouteController = GetParametersRouteController();
			return TordeniaParameterValueProvider.GetParameterValue<string>(parametersRouteController, "RC-LKOR", "Logex.AddOn.RoutePlanningControl.GrdOpenRoutes");
		}
		#endregion
	}
}
