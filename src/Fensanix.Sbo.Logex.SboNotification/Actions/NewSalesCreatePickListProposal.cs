/*
 * Handles a queued notification about an added or updated sales order by turning it into pick-list
 * proposals. It reads the order's DocEntry from the message keys and checks that the order is
 * approved and, unless zero price is allowed, has a non-zero total. It then generates proposals
 * per warehouse inside one retried transaction on a shared connection. With AllowGrouping on, it
 * regroups the generated lines into new proposals by delivery date, delivery method, pick-list
 * type and warehouse, then deletes the generated ones; with it off, it keeps them, deletes them,
 * or drops their zero-quantity lines. An SBO message goes out unless every proposal has something
 * to pick and full delivery is possible.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.SboNotification.Actions
{
	/// <summary>
	/// Holds no per-instance state; the only field is the static logger, so one instance can run
	/// Execute for any number of messages.
	/// </summary>
	public class NewSalesCreatePickListProposal : INotificationAction
	{
		#region private fields
		/// <summary>
		/// The logger is named after the declaring type, found through reflection on the running
		/// static initializer.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		/// <summary>
		/// Parameter names looked up on the configured NotificationAction at the start of Execute.
		/// </summary>
		private static class Definitions
		{
			public const string PARAM_ALLOW_GROUPING = "AllowGrouping";
			public const string PARAM_ALLOW_ZERO_PRICE = "AllowZeroPrice";
		}

		#region INotificationAction implementation
		/// <summary>
		/// Runs the whole flow for one queue message. It ignores transaction types other than "A"
		/// and "U" and throws FensanixException when no DocEntry key exists. Every other step runs
		/// in the delegate passed to InvokeMethodInTransactionWithRetries, which returns false on
		/// each early exit and true once the end is reached.
		/// </summary>
		public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
		{
			//Process parameters
			bool allowGrouping = (action.GetParameterValue(Definitions.PARAM_ALLOW_GROUPING) != "N");
			bool allowZeroPrice = (action.GetParameterValue(Definitions.PARAM_ALLOW_ZERO_PRICE) == "Y");

			// Any other transaction type is logged at info level and ignored without error.
			if ((msg.TransactionType != "A")
				&& (msg.TransactionType != "U"))
			{
				s_log.InfoFormat("'{0}' only applies to transaction types 'A' and 'U'", this.GetType().FullName);
				return;
			}

			//Read SalesOrder key from queue
			int? salesOrderDocEntry = null;
			// Every key is scanned; if several keys are named DocEntry, the last one wins, and
			// Convert.ToInt32 throws on a non-numeric value.
			foreach (QueueMessageKey key in msg.KeyColumns)
			{
				if (key.KeyName == "DocEntry")
				{
					salesOrderDocEntry = Convert.ToInt32(key.KeyValue);
				}
			}
			if (salesOrderDocEntry == null)
			{
				throw new FensanixException(string.Format("Key with name 'DocEntry' is missing", msg.ToXml()));
			}

			// Points the connection manager at connStrSbo before the connections below are
			// obtained from it.
			TordeniaDbConnectionMgr.GI.SetConnectionSource(connStrSbo);

			// Startup tasks run only when the client's QuantityDecimals is 0, on a separate
			// connection that is disposed before the transactional work starts.
			if (StartUpValues.GetStartUpValuesForClient().QuantityDecimals == 0)
			{
				//APA-1327 here we make sure the FixQty system form is loaded (DB fields updated), otherwise just using our code we may not have the proper NumbersDigits
				using (var cnt = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
				{
					new TordeniaStartUpProvider(cnt).PerformStartupTasks();
				}
			}

			//do the stuff
			using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())
			{
				// Every query and business-object call below uses connArg, so they all share the
				// transaction; the delegate's parameter array is not read.
				conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connArg, object[] parametersArg)
																{
																	//Get SalesOrder info
																	string sqlSalesOrderInfo = GetQueryGetSalesOrderInfo(salesOrderDocEntry.Value, connArg.DbTool);
																	// The info query groups to a single row per order,
																	// and HasOnlyOneRecord enforces that. This recordset
																	// stays open for the rest of the delegate because
																	// DocNum, PartSupply, TrnspCode and the header
																	// columns are read from it much later.
																	using (ISboRecordset rsSalesOrderInfo = SboRecordsetHelper.RunQuery(s_log, sqlSalesOrderInfo, connArg, null))
																	{
																		ValidateSbo.HasOnlyOneRecord(rsSalesOrderInfo, "SalesOrderInfo");

																		// Any value other than "Y", including null, counts
																		// as not approved.
																		if (rsSalesOrderInfo.GetTypedValue<string>("Confirmed") != "Y") //the SalesOrder is not approved
																		{
																			s_log.InfoFormat("SalesOrder {0} is not approved.", salesOrderDocEntry);

																			return false;
																		}
																		// Totals within half a cent of zero count as zero:
																		// 0.004 or -0.004 stop here, while 0.01 continues.
																		if ((!allowZeroPrice) && Math.Abs(rsSalesOrderInfo.GetTypedValue<Double>("DocTotal")) < 0.005)
																		{
																			s_log.InfoFormat("SalesOrder {0} DocTotal == 0.00", salesOrderDocEntry);

																			return false;
																		}

																		//Generate proposals
																		var docRefs = new Collection<DocumentRef> { new DocumentRef(SboObjectType.SalesOrder, salesOrderDocEntry.Value) };
																		var parameters = new TordeniaSortedDictionary<string, TordeniaParameterValue>();
																		// "PPGG-ER" is passed as true to the generator; the
																		// same name is read back from the generator's
																		// parameters in the non-grouping branch.
																		parameters["PPGG-ER"] = new TordeniaParameterValue("PPGG-ER", "PPGG-ER", true);
																		var pickListProposalProvider = new TordeniaPickListProposalProviderBase(connArg);
																		// Keys are the code values returned by the warehouse
																		// query, and each maps to the DocEntries generated
																		// for that code.
																		var newPickListProposals = new TordeniaDictionary<string, Collection<int>>(); //the key is the warehouse of the line
																		int generatedProposalsNr = 0;
																		// The query text variable is reused; this query
																		// returns one distinct code per warehouse used by
																		// the order's lines, under the alias MIN_WhsCode.
																		sqlSalesOrderInfo = GetQueryGetSalesOrderWhs(salesOrderDocEntry.Value, connArg.DbCultureInfo);
																		using (ISboRecordset rsSalesOrderWhsCodes = SboRecordsetHelper.RunQuery(s_log, sqlSalesOrderInfo, connArg, null))
																		{
																			while (!rsSalesOrderWhsCodes.EoF)
																			{
																				string keyWarehouseCode = Convert.ToString(rsSalesOrderWhsCodes["MIN_WhsCode"]);
																				// An entry is created even when the generator yields
																				// nothing for that warehouse; such empty entries add
																				// nothing to the count or to the proposal array.
																				if (!newPickListProposals.ContainsKey(keyWarehouseCode))
																				{
																					newPickListProposals.Add(keyWarehouseCode, new Collection<int>());
																				}
																				// Each generated DocEntry is stored and counted. For
																				// example, two warehouses yielding one and two
																				// proposals give generatedProposalsNr = 3.
																				foreach (int pickListProposalDocEntry in pickListProposalProvider.GeneratePickListProposalsForSalesOrders(docRefs, keyWarehouseCode, null, parameters, null))
																				{
																					newPickListProposals[keyWarehouseCode].Add(pickListProposalDocEntry);
																					generatedProposalsNr++;
																				}
																				rsSalesOrderWhsCodes.MoveNext();
																			}
																		}
																		// If no warehouse produced a proposal, no grouping,
																		// deleting or alerting happens.
																		if (generatedProposalsNr < 1) //no proposals for the sales order
																		{
																			s_log.InfoFormat("SalesOrder {0} generated proposals = 0", salesOrderDocEntry);

																			return false;
																		}

																		//Get my data
																		sqlSalesOrderInfo = GetQueryGetSalesOrderLines(salesOrderDocEntry.Value, connArg.DbTool);
																		DataTable tblSalesOrder;
																		using (ISboRecordset rsSalesOrder = SboRecordsetHelper.RunQuery(s_log, sqlSalesOrderInfo, connArg, null))
																		{
																			tblSalesOrder = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rsSalesOrder).Tables[0];
																		}

																		// Lines are keyed by LineNum so that each proposal
																		// line can find its order line through BaseLine.
																		var htblSalesOrderLines = new TordeniaSortedDictionary<int, DataRow>(); //key is LineNum
																		foreach (DataRow row in tblSalesOrder.Rows)
																		{
																			htblSalesOrderLines[Convert.ToInt32(row["LineNum"])] = row;
																		}

																		// Only "Y" enables partial supply; "N" and null both
																		// mean full delivery is required.
																		string partSupply = rsSalesOrderInfo.GetTypedValue<string>("PartSupply"); //can be Y, N or null
																		bool partSupplyRequired = (partSupply == "Y");

																		//These flags can be used for partial generation
																		bool fullDelivPossible = true;
																		bool mustMakeADeliv = true;

																		var groupedProposalLines = new GroupedProposalLines();

																		DateTime? shipDate = (partSupplyRequired) ? null : rsSalesOrderInfo.GetTypedValue<Nullable<DateTime>>("MAX_ShipDate");
																		int? trnsCode = (partSupplyRequired) ? null : rsSalesOrderInfo.GetTypedValue<Nullable<int>>("TrnspCode");
																		// The array is sized to the generated count; it is
																		// filled in the dictionary's iteration order, and
																		// index starts at -1 so that the first increment
																		// gives slot 0.
																		var finalPickListsProposals = new TordeniaPickListProposal[generatedProposalsNr];
																		int index = -1;
																		foreach (KeyValuePair<string, Collection<int>> dic in newPickListProposals)
																		{
																			for (int i = 0; i < dic.Value.Count; i++)
																			{
																				index++;
																				// Each generated proposal is reloaded as a business
																				// object so that its lines and pick-list type can be
																				// read.
																				finalPickListsProposals[index] = pickListProposalProvider.GetBO(dic.Value[i]);

																				// Reset per proposal; it stays false only if every
																				// line of this proposal has status None.
																				bool mustMakeAMove = false;
																				foreach (TordeniaPickListProposalLine proposalLine in finalPickListsProposals[index].DocLines)
																				{
																					if (proposalLine.NotExpiredStockStatus != TordeniaPickListProposalStockStatus.All)
																					{
																						fullDelivPossible = false;
																					}

																					//Create the chunks for each picklist
																					DataRow saleOrderLine = htblSalesOrderLines[proposalLine.BaseLine.Value]; //the sale order line with the corresponding LineNum
																					string backOrder = Convert.ToString(saleOrderLine["BackOrdr"]);

																					if (proposalLine.NotExpiredStockStatus != TordeniaPickListProposalStockStatus.None)
																					{
																						mustMakeAMove = true;
																					}

																					// A new key is built per line, and lines whose keys
																					// compare equal end up in the same group list.
																					var cgd = new PickListGroupingData();

																					// ShipDate here is the line date or, when that is
																					// null, DocDueDate. When it equals DocDueDate, the
																					// header U_TORDENIA_DDTH, U_TORDENIA_DDTM and
																					// U_TORDENIA_DDTA values are applied through
																					// AddTimeToDate, with null numbers treated as 0.
																					DateTime deliveryDate = Convert.ToDateTime(saleOrderLine["ShipDate"]);
																					if (deliveryDate ==
																						Convert.ToDateTime(saleOrderLine["DocDueDate"]))
																					{
																						deliveryDate = DateTimeHelper.AddTimeToDate(deliveryDate, Convertor.ConvertToInt32Nullable(saleOrderLine["U_TORDENIA_DDTH"]).GetValueOrDefault(), Convertor.ConvertToInt32Nullable(saleOrderLine["U_TORDENIA_DDTM"]).GetValueOrDefault(), 0, Convert.ToString(saleOrderLine["U_TORDENIA_DDTA"], CultureInfo.InvariantCulture));
																					}

																					// Only lines on back-order "Y" (the line value,
																					// falling back to the header PartSupply) or with
																					// full stock are grouped; all other lines are left
																					// out of the regrouped proposals.
																					if ((backOrder == "Y") || (proposalLine.NotExpiredStockStatus == TordeniaPickListProposalStockStatus.All))
																					{
																						// For example, with PartSupply "N" and line dates
																						// 3rd and 7th, both lines get the 7th; with
																						// PartSupply "Y" each keeps its own date, so they
																						// fall into different groups.
																						cgd.DelivDate = shipDate.HasValue ? shipDate.Value : deliveryDate;
																						cgd.DelivMethod = trnsCode.HasValue ? trnsCode.Value : Convert.ToInt32(saleOrderLine["TrnsCode"]);
																						cgd.PickListType = finalPickListsProposals[index].PickListType;
																						cgd.WareHouseCode = dic.Key;

																						if (!groupedProposalLines.ContainsKey(cgd))
																						{
																							groupedProposalLines[cgd] = new List<TordeniaPickListProposalLine>();
																						}
																						groupedProposalLines[cgd].Add(proposalLine);
																					}
																				}
																				// A single proposal with nothing to pick clears
																				// mustMakeADeliv for the whole order.
																				if (!mustMakeAMove)
																				{
																					mustMakeADeliv = false;
																				}
																			}
																		}

																		// This stays null unless the grouping branch builds
																		// proposals, and it is only passed to SendAlert in
																		// the partial-delivery case.
																		Collection<int> changedPickListIds = null;
																		if (allowGrouping)
																		{
																			// New grouped proposals are made only when
																			// everything is deliverable, or when partial supply
																			// is allowed and every proposal had something to
																			// pick. Otherwise no replacement is made, yet the
																			// generated proposals below are still deleted.
																			if (fullDelivPossible || (partSupplyRequired && mustMakeADeliv))
																			{
																				changedPickListIds = MakeOrExtendPickListProposals(rsSalesOrderInfo,
																																groupedProposalLines,
																																connArg);
																			}

																			//Delete the automatically created proposal(s)
																			foreach (TordeniaPickListProposal ppl in finalPickListsProposals)
																			{
																				// The generated proposals are deleted in every
																				// grouping case, whether or not replacements were
																				// made.
																				pickListProposalProvider.DeleteBO(ppl);
																			}
																		}
																		else //regenerate the picklist
																		{
																			// Without grouping, proposals are dropped only when
																			// delivery is incomplete and either partial supply
																			// is not allowed or some proposal had nothing to
																			// pick at all.
																			if ((!fullDelivPossible) && ((!partSupplyRequired) || (!mustMakeADeliv)))
																			{
																				s_log.InfoFormat("SalesOrder {0}: delete partial proposals", salesOrderDocEntry);

																				foreach (TordeniaPickListProposal ppl in finalPickListsProposals)
																				{
																					pickListProposalProvider.DeleteBO(ppl);
																				}
																			}
																			else
																			{
																				//Clear out picklist lines not needed: unterdelivery
																				bool eraseZeroPickListsLines = TordeniaParameterValueProvider.GetParameterValue<bool>(pickListProposalProvider.GetParametersProposalGenerator(), "PPGG-ER", false);
																				// Zero-quantity lines are stripped only when that
																				// parameter reads false.
																				if (!eraseZeroPickListsLines)
																				{
																					foreach (TordeniaPickListProposal ppl in finalPickListsProposals)
																					{
																						bool lineRemoved = false;
																						// The decrement after Remove keeps the next element
																						// from being skipped. For example, quantities [0, 0,
																						// 5]: index 0 is removed, i returns to 0, the second
																						// 0 is removed, and 5 is kept.
																						for (int i = 0; i < ppl.Lines.Count; i++)
																						{
																							if (ppl.Lines[i].Quantity == 0)
																							{
																								ppl.Lines.Remove(ppl.Lines[i]);
																								lineRemoved = true;
																								i--;
																							}
																						}

																						if (lineRemoved)
																						{
																							// A proposal left with no lines is first saved
																							// without them and then deleted.
																							if (ppl.Lines.Count == 0)
																							{
																								pickListProposalProvider.UpdateBO(ppl, false);
																								pickListProposalProvider.DeleteBO(ppl);
																							}
																							else
																							{
																								pickListProposalProvider.UpdateBO(ppl, false);
																							}
																						}
																					}
																				}
																			}
																		}

																		// The alert text quotes DocNum from the info row,
																		// not the DocEntry used everywhere else.
																		int salesOrderDocNum = Convert.ToInt32(rsSalesOrderInfo["DocNum"]);
																		// Alert choice: some proposal empty gives a "no
																		// delivery" alert; full delivery gives no alert;
																		// partial supply allowed gives a "partial delivery"
																		// alert; anything else gives a "no delivery" alert.
																		if (!mustMakeADeliv)
																		{
																			SendAlert(false, salesOrderDocNum, null, connArg, connStrSbo);
																		}
																		else if (fullDelivPossible)
																		{
																			//we don't send alerts if we generate a full delivery
																		}
																		else if (partSupplyRequired)
																		{
																			//partial delivery created		use: changedPickListIds
																			SendAlert(true, salesOrderDocNum, changedPickListIds, connArg, connStrSbo);
																		}
																		else
																		{
																			SendAlert(false, salesOrderDocNum, null, connArg, connStrSbo);
																		}
																	}

																	return true;
																}
					);
			}
		}
		#endregion

		#region Helper methods
		/// <summary>
		/// Reads every config row whose Code starts with "ASPG/". It returns early only when the
		/// row for this alert kind exists and its value is false; a missing row lets sending go on.
		/// The subject and body come from the title row and the recipients from the recipient row,
		/// and the message is sent over a new SBO connection built from sboConnStr rather than over
		/// the transactional connection.
		/// </summary>
		private void SendAlert(bool partialDeliveryCreated,
								int salesOrderDocNum,
								IList<int> pickListProposalDocEntries,
								TordeniaDbConnection dbConn,
								string sboConnStr)
		{
			//Get the alert configuration
			var configProvider = new TordeniaConfigProvider(dbConn);
			var configBOs = new List<TordeniaConfig>();
			// The LIKE pattern matches codes starting with "ASPG/", with an escaped Code column.
			configProvider.GetBOsByWhereClause(s_log, string.Format("{0} LIKE '{1}%'", SqlCommandHelper.EscapeColumnName("Code"), "ASPG/"), null, false, configBOs);
			TordeniaSortedDictionary<string, TordeniaConfig> htConfigBOs = new TordeniaSortedDictionary<string, TordeniaConfig>();

			string sendMessageConfigCode = (partialDeliveryCreated) ? "ASPG/P_PS_SO_DL_AE" : "ASPG/P_PS_SO_NODL_AE";

			foreach (TordeniaConfig config in configBOs)
			{
				// ConfigValue is parsed with Convert.ToBoolean, so only "True" or "False" text in
				// any case is accepted; other text throws FormatException.
				if ((config.Code == sendMessageConfigCode) && (!Convert.ToBoolean(config.ConfigValue))) //the sender didn't set "current state is error"
				{
					return;
				}
				htConfigBOs[config.Code] = config;
			}

			string[] recipientsList;
			string messageHeader;
			if (partialDeliveryCreated)
			{
				// Recipients may be separated by commas, semicolons or pipes. Empty entries are
				// kept: "a;b," gives "a", "b" and "".
				recipientsList = htConfigBOs["ASPG/P_PS_SO_DL_AR"].ConfigValue.Split(new char[] { ',', ';', '|' });
				messageHeader = htConfigBOs["ASPG/P_PS_SO_DL_AT"].ConfigValue;
			}
			else
			{
				recipientsList = htConfigBOs["ASPG/P_PS_SO_NODL_AR"].ConfigValue.Split(new char[] { ',', ';', '|' });
				messageHeader = htConfigBOs["ASPG/P_PS_SO_NODL_AT"].ConfigValue;
			}

			// The first line of the title config becomes the subject; every later line is copied
			// into the body in order.
			string[] messageHeaderLines = messageHeader.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
			string messageSubject = messageHeaderLines[0];
			StringBuilder messageText = new StringBuilder();
			// For example, a 60-character first line is put at the top of the body followed by a
			// blank line, and the subject becomes its first 47 characters plus "...", which is 50
			// in total.
			if (messageSubject.Length > 50)
			{
				messageText.AppendLine(messageSubject);
				messageText.AppendLine();
				messageSubject = messageSubject.Substring(0, 47) + "...";
			}
			if (messageHeaderLines.Length > 1)
			{
				for (int i = 1; i < messageHeaderLines.Length; i++)
				{
					messageText.AppendLine(messageHeaderLines[i]);
				}
			}

			// The list of pick lists appears only when partial delivery is set and DocEntries
			// exist. Without grouping, changedPickListIds is null, so even a partial-delivery
			// alert uses the "No picklist" text.
			if (partialDeliveryCreated && pickListProposalDocEntries != null && pickListProposalDocEntries.Count > 0)
			{
				// The delimiter switches from the prefix to a comma after the first id: [12, 15]
				// with order 100 gives "Pick lists 12, 15 made for sales order 100".
				if (pickListProposalDocEntries.Count > 1)
				{
					string delimiter = "Pick lists ";
					foreach (int proposalId in pickListProposalDocEntries)
					{
						messageText.Append(delimiter);
						messageText.Append(proposalId);
						delimiter = ", ";
					}
				}
				else
				{
					messageText.AppendFormat("Pick list {0}", pickListProposalDocEntries[0]);
				}
				messageText.AppendFormat(" made for sales order {0}", salesOrderDocNum);
			}
			else
			{
				messageText.AppendFormat("No picklist made for sales sorder {0}", salesOrderDocNum);
			}

			// The connection is opened here and disposed once the message is sent.
			using (TordeniaDbConnection dbConnSbo = new SboConnection(sboConnStr))
			{
				dbConnSbo.Open();
				new SboMessagesServiceProvider(dbConnSbo).SendMessage(null, recipientsList, messageSubject, messageText.ToString());
			}
		}

		/// <summary>
		/// For each group with at least one line of positive quantity, builds a proposal whose
		/// header comes from the order row and the group key, then clones the group's lines into
		/// it. The DocEntry check chooses between AddBO and UpdateBO. The returned ids are those of
		/// all proposals saved, without duplicates.
		/// </summary>
		private Collection<int> MakeOrExtendPickListProposals(Foundation.Data.Sbo.BusinessObjects.ISboRecordset rsSalesOrderInfo, GroupedProposalLines groupedProposalLines, TordeniaDbConnection dbConn)
		{
			var changedPickListIds = new Collection<int>();
			var pickListProposalProvider = new TordeniaPickListProposalProviderBase(dbConn);

			TordeniaPriorityProvider priorityProvider = new TordeniaPriorityProvider(dbConn);

			foreach (KeyValuePair<PickListGroupingData, List<TordeniaPickListProposalLine>> de in groupedProposalLines)
			{
				bool atLeastOnePickListMustBeMade = false;
				foreach (TordeniaPickListProposalLine proposalLine in de.Value)
				{
					// Any quantity of at least 0.0000005 counts; a group whose lines are all below
					// that gets no proposal.
					if (proposalLine.Quantity >= 0.0000005)
					{
						atLeastOnePickListMustBeMade = true;
						break;
					}
				}
				if (atLeastOnePickListMustBeMade)
				{
					string cardCode = Convert.ToString(rsSalesOrderInfo["CardCode"]);
					string shipToCode = Convert.ToString(rsSalesOrderInfo["ShipToCode"]);

					TordeniaPickListProposal proposal = null;

					// The group's warehouse is the warehouse element's code (the order's warehouse query gives it), which
					// the dock lookup takes as it is.
					string startUpLocationCode = de.Key.WareHouseCode;

					TordeniaOseDockProvider oseDockProvider = new TordeniaOseDockProvider(dbConn);
					proposal = pickListProposalProvider.GetNewBO();
					proposal.CardCode = cardCode;
					proposal.CardName = Convert.ToString(rsSalesOrderInfo["CardName"]);
					proposal.ShipToCode = shipToCode;
					proposal.ShipToAddress = Convert.ToString(rsSalesOrderInfo["Address2"]);
					proposal.DueDate = de.Key.DelivDate;
					// The destination is the first loading dock of the group's warehouse, looked
					// up by the group's warehouse code.
					proposal.DestinationStorageLocation = oseDockProvider.GetFirstLoadingDockOfWarehouse(startUpLocationCode);
					proposal.PickListType = de.Key.PickListType;

					foreach (TordeniaPickListProposalLine proposalLine in de.Value)
					{
						// Each grouped line becomes one new proposal line with its details copied.
						pickListProposalProvider.GetNewAddedLine(proposal, true).CloneDetailsFrom(proposalLine);
					}

					if (!proposal.DocEntry.HasValue)
					{
						// The value AddBO returns is converted to the new DocEntry.
						int docEntryNew = Convert.ToInt32(pickListProposalProvider.AddBO(proposal));
						if (!changedPickListIds.Contains(docEntryNew))
						{
							changedPickListIds.Add(docEntryNew);
						}
					}
					else
					{
						pickListProposalProvider.UpdateBO(proposal, false);
						if (!changedPickListIds.Contains(proposal.DocEntry.Value))
						{
							changedPickListIds.Add(proposal.DocEntry.Value);
						}
					}
				}
			}
			return changedPickListIds;
		}

		/// <summary>
		/// Gets the sales order basic information.
		/// </summary>
		private static string GetQueryGetSalesOrderInfo(int salesOrderDocEntry,
														DbTool dbTool)
		{
			// Builds a query that returns one row per order. Header columns appear in both SELECT
			// and GROUP BY, while line values are aggregated. IFNULL comes from the database's
			// query builder, so the null fallback syntax follows the connected database.
			CultureInfo dbCulture = dbTool.CultureInfo;
			DbQueryBuilder sqlQuery = dbTool.GetQueryBuilder();

			sqlQuery.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocNum"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocTotal"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "CardName"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "ShipToCode"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "Address2"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocDueDate"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "PartSupply"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "TrnspCode"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCTG", "U_TORDENIA_AUTOGEN_PL"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "Confirmed"));
			// Each line value falls back to its header value before aggregation. For example, line
			// ship dates null and the 5th with DocDueDate the 10th give MIN_ShipDate = the 5th and
			// MAX_ShipDate = the 10th.
			sqlQuery.AppendFormat(", MIN( {4}( {0}, {1} ) ) AS {2}, MAX( {4}( {0}, {1} ) ) AS {3}", SqlCommandHelper.EscapeTableColumnName("RDR1", "ShipDate"), SqlCommandHelper.EscapeTableColumnName("ORDR", "DocDueDate"), SqlCommandHelper.EscapeColumnName("MIN_ShipDate"), SqlCommandHelper.EscapeColumnName("MAX_ShipDate"), sqlQuery.IFNULL);
			sqlQuery.AppendFormat(", MIN( {4}( {0}, {1} ) ) AS {2}, MAX( {4}( {0}, {1} ) ) AS {3}", SqlCommandHelper.EscapeTableColumnName("RDR1", "BackOrdr"), SqlCommandHelper.EscapeTableColumnName("ORDR", "PartSupply"), SqlCommandHelper.EscapeColumnName("MIN_BackOrdr"), SqlCommandHelper.EscapeColumnName("MAX_BackOrdr"), sqlQuery.IFNULL);
			sqlQuery.AppendFormat(", MIN( {4}( {0}, {1} ) ) AS {2}, MAX( {4}( {0}, {1} ) ) AS {3}", SqlCommandHelper.EscapeTableColumnName("RDR1", "TrnsCode"), SqlCommandHelper.EscapeTableColumnName("ORDR", "TrnspCode"), SqlCommandHelper.EscapeColumnName("MIN_TrnsCode"), SqlCommandHelper.EscapeColumnName("MAX_TrnsCode"), sqlQuery.IFNULL);
			// MIN_WhsCode here is the smallest RDR1 warehouse code; the warehouse query reuses the
			// same alias for the TORDENIA_OSWH Code.
			sqlQuery.AppendFormat(", MIN( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "WhsCode"), SqlCommandHelper.EscapeColumnName("MIN_WhsCode"));

			sqlQuery.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("ORDR"));
			sqlQuery.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
			sqlQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

			sqlQuery.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OCTG"));
			sqlQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCTG", "GroupNum"), SqlCommandHelper.EscapeTableColumnName("ORDR", "GroupNum"));

			sqlQuery.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
			sqlQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), SqlCommandHelper.EscapeTableColumnName("RDR1", "WhsCode"));

			// The DocEntry value is formatted for the database culture rather than concatenated
			// raw.
			sqlQuery.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(salesOrderDocEntry, dbCulture));

			// Every non-aggregated column in the SELECT is repeated here so that the aggregates
			// reduce to one row for the order.
			sqlQuery.AppendFormat("\r\nGROUP BY {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocNum"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocTotal"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "CardName"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "ShipToCode"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "Address2"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocDueDate"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "PartSupply"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "TrnspCode"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCTG", "U_TORDENIA_AUTOGEN_PL"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "Confirmed"));

			return sqlQuery.ToString();
		}

		/// <summary>
		/// Returns one row per distinct TORDENIA_OSWH Code linked to the order lines' warehouses,
		/// aliased MIN_WhsCode as Execute expects. Because of the LEFT JOIN, lines whose warehouse
		/// has no TORDENIA_OSWH row give a NULL code row.
		/// </summary>
		private static string GetQueryGetSalesOrderWhs(int salesOrderDocEntry, CultureInfo dbCulture)
		{
			StringBuilder sqlQuery = new StringBuilder();
			sqlQuery.AppendFormat("SELECT DISTINCT {0} AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), SqlCommandHelper.EscapeColumnName("MIN_WhsCode"));

			sqlQuery.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("ORDR"));
			sqlQuery.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
			sqlQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

			sqlQuery.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OCTG"));
			sqlQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCTG", "GroupNum"), SqlCommandHelper.EscapeTableColumnName("ORDR", "GroupNum"));

			sqlQuery.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
			sqlQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), SqlCommandHelper.EscapeTableColumnName("RDR1", "WhsCode"));

			sqlQuery.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(salesOrderDocEntry, dbCulture));
			return sqlQuery.ToString();
		}

		/// <summary>
		/// Gets the sales order lines.
		/// </summary>
		private static string GetQueryGetSalesOrderLines(int salesOrderDocEntry,
														DbTool dbTool)
		{
			// Returns one row per order line, using the same IFNULL header fallbacks that the info
			// query aggregates. The header date columns repeat on every row so that each line can
			// be compared and adjusted alone.
			CultureInfo dbCulture = dbTool.CultureInfo;
			DbQueryBuilder sqlQuery = dbTool.GetQueryBuilder();

			sqlQuery.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
			// Execute compares this fallback ShipDate with DocDueDate to decide whether the header
			// values are applied.
			sqlQuery.AppendFormat(", {3}( {0}, {1} ) AS {2}", SqlCommandHelper.EscapeTableColumnName("RDR1", "ShipDate"), SqlCommandHelper.EscapeTableColumnName("ORDR", "DocDueDate"), SqlCommandHelper.EscapeColumnName("ShipDate"), sqlQuery.IFNULL);
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocDueDate"));
			sqlQuery.AppendFormat(", {3}( {0}, {1} ) AS {2}", SqlCommandHelper.EscapeTableColumnName("RDR1", "BackOrdr"), SqlCommandHelper.EscapeTableColumnName("ORDR", "PartSupply"), SqlCommandHelper.EscapeColumnName("BackOrdr"), sqlQuery.IFNULL);
			sqlQuery.AppendFormat(", {3}( {0}, {1} ) AS {2}", SqlCommandHelper.EscapeTableColumnName("RDR1", "TrnsCode"), SqlCommandHelper.EscapeTableColumnName("ORDR", "TrnspCode"), SqlCommandHelper.EscapeColumnName("TrnsCode"), sqlQuery.IFNULL);
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_DDTH"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_DDTM"));
			sqlQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_DDTA"));

			sqlQuery.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("ORDR"));
			sqlQuery.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
			sqlQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

			sqlQuery.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(salesOrderDocEntry, dbCulture));
			return sqlQuery.ToString();
		}

		#endregion

		#region definitions

		/// <summary>
		/// Keys are PickListGroupingData, which orders through CompareTo and overrides neither
		/// Equals nor GetHashCode, so lines merge into one group only when the dictionary compares
		/// keys with CompareTo.
		/// </summary>
		private class GroupedProposalLines : TordeniaSortedDictionary<PickListGroupingData, List<TordeniaPickListProposalLine>>
		{
		}

		/// <summary>
		/// The grouping key of a regrouped proposal: lines with equal date, method, type and
		/// warehouse share one new proposal.
		/// </summary>
		private class PickListGroupingData : IComparable<PickListGroupingData>
		{
			public DateTime DelivDate { get; set; }
			public int DelivMethod { get; set; }
			public string PickListType { get; set; }
			public string WareHouseCode { get; set; }

			#region IComparable<PickListGroupingData> Members
			/// <summary>
			/// Compares the delivery date first, then the delivery method, then the pick-list type,
			/// then the warehouse code; for example, equal dates with methods 1 and 2 give -1. The
			/// string comparisons are culture-sensitive, and PickListType and WareHouseCode must be
			/// non-null on this instance.
			/// </summary>
			public int CompareTo(PickListGroupingData other)
			{
				if (this.DelivDate < other.DelivDate)
				{
					return -1;
				}
				if (this.DelivDate > other.DelivDate)
				{
					return 1;
				}
				if (this.DelivMethod.CompareTo(other.DelivMethod) != 0)
				{
					return this.DelivMethod.CompareTo(other.DelivMethod);
				}
				if (this.PickListType.CompareTo(other.PickListType) != 0)
				{
					return this.PickListType.CompareTo(other.PickListType);
				}
				if (this.WareHouseCode.CompareTo(other.WareHouseCode) != 0)
				{
					return this.WareHouseCode.CompareTo(other.WareHouseCode);
				}
				return 0;
			}

			#endregion
		}
		#endregion
	}
}
