/*
 * Reacts to a queued add or update of a sales order. It generates pick list proposals for the
 * order and uses their stock status to decide whether real pick lists may be made, sending a
 * message when stock falls short. Execute reads the order header and lines, then groups the usable
 * proposal lines by delivery date, delivery method and pick list type. MakeOrExtendPickLists
 * attaches each group to the wave of an open pick list for the same customer, ship-to and date, or
 * to a new wave. The evaluation proposals are deleted afterwards, SendAlert builds the message
 * from configuration rows, and all database work runs in one transaction callback, tried up to
 * three times.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Text;

namespace Fensanix.Sbo.Logex.SboNotification.Actions
{
	/// <summary>
	/// Stateless apart from the static logger: Execute keeps everything in locals, so one instance
	/// can serve any number of messages.
	/// </summary>
	public class NewSalesCreatePicklist : INotificationAction
	{
		private static readonly ILog s_log = LogProvider.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );

		/// <summary>
		/// Runs the whole check for the order named by the message's DocEntry key. Early exits
		/// (wrong transaction type, or a failed condition inside the callback) only log at info
		/// level. An exception on the final attempt propagates to the caller.
		/// </summary>
		public void Execute( NotificationAction action, QueueMessage msg, string connStrSbo )
		{
			// Grouping on shipping type is on unless the parameter is exactly "N", so a missing or
			// empty value enables it. Zero-price orders are allowed only for exactly "Y".
			bool allowGroupingOnShippingType = action.GetParameterValue( Definitions.PARAM_ALLOW_GROUPING_ON_SHIPPING_TYPE ) != "N";
			bool allowZeroPrice = action.GetParameterValue( Definitions.PARAM_ALLOW_ZERO_PRICE ) == "Y";

			// Only add ("A") and update ("U") messages are handled; any other type returns before
			// any database access.
			if( ( msg.TransactionType != "A" ) && ( msg.TransactionType != "U" ) )
			{
				s_log.InfoFormat( "'{0}' only applies to transaction types 'A' and 'U'", this.GetType().FullName );
				return;
			}

			int? salesOrderDocEntry = null;
			// If several keys are named DocEntry, the last one wins. Convert.ToInt32 throws on a
			// value that is not an integer.
			foreach( QueueMessageKey key in msg.KeyColumns )
			{
				if( key.KeyName == "DocEntry" )
				{
					salesOrderDocEntry = Convert.ToInt32( key.KeyValue );
				}
			}

			// Without a DocEntry key there is no order to process, so this is an error rather than
			// a logged skip.
			if( salesOrderDocEntry == null )
			{
				throw new FensanixException( string.Format( "Key with name 'DocEntry' is missing", msg.ToXml() ) );
			}

			// Up to three attempts. A failed attempt is logged as a warning and retried, the third
			// failure is rethrown, and a pass without an exception breaks out.
			for( int attempt = 1; attempt <= 3; ++attempt )
			{
				try
				{
					// The connection manager is a shared instance, so on each attempt its source
					// is set to this message's database before any connection is requested from
					// it.
					TordeniaDbConnectionMgr.GI.SetConnectionSource( connStrSbo );

					// Zero quantity decimals in the client start-up values triggers the start-up
					// tasks. They run on a temporary direct connection that is closed before the
					// working connection opens.
					if( StartUpValues.GetStartUpValuesForClient().QuantityDecimals == 0 )
					{
						using( TordeniaDbConnection tempDbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Direct, null, null ) )
						{
							new TordeniaStartUpProvider( tempDbConn ).PerformStartupTasks();
						}
					}

					using( TordeniaDbConnectionDirect dbConn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection() )
					{
						// Everything from reading the order to sending alerts runs in this
						// callback on the transaction's connection. The callback returns false at
						// each early exit below and true after a completed pass.
						dbConn.InvokeMethodInTransactionWithRetries( ( conn, subParameters ) =>
						{
							// The info query returns one row per order, aggregated over its lines.
							// An order without lines gives no row, because the lines are
							// inner-joined.
							string sql = GetQueryGetSalesOrderInfo( salesOrderDocEntry.Value, conn.DbTool );
							using( ISboRecordset rsSalesOrderInfo = SboRecordsetHelper.RunQuery( s_log, sql, conn ) )
							{
								rsSalesOrderInfo.HasOnlyOneRecord( "SalesOrderInfo" );

								// The automatic pick list flag comes from the order's payment
								// terms. Anything but "Y", including terms that were not found,
								// ends processing.
								if( rsSalesOrderInfo.GetTypedValue<string>( "U_TORDENIA_AUTOGEN_PL" ) != "Y" )
								{
									s_log.InfoFormat( "SalesOrder {0} uses PaymentTerms with AutoGenPicklist != 'Y'", salesOrderDocEntry );
									return false;
								}

								if( rsSalesOrderInfo.GetTypedValue<string>( "Confirmed" ) != "Y" )
								{
									s_log.InfoFormat( "SalesOrder {0} is not approved.", salesOrderDocEntry );
									return false;
								}

								// A total within half a cent of zero counts as zero: 0.004 or
								// -0.004 stops here unless zero prices are allowed, while 0.01
								// goes on.
								if( !allowZeroPrice && Math.Abs( rsSalesOrderInfo.GetTypedValue<double>( "DocTotal" ) ) < 0.005 )
								{
									s_log.InfoFormat( "SalesOrder {0} DocTotal == 0.00", salesOrderDocEntry );
									return false;
								}

								// MIN_WhsCode is the lowest warehouse code across the order's
								// lines, so an order spread over several warehouses is proposed
								// from one of them only.
								string warehouse = Convert.ToString( rsSalesOrderInfo[ "MIN_WhsCode" ] );

								Collection<DocumentRef> salesOrderRef = new Collection<DocumentRef>
								{
									new DocumentRef( SboObjectType.SalesOrder, salesOrderDocEntry.Value )
								};

								TordeniaSortedDictionary<string, TordeniaParameterValue> extraParameters = new TordeniaSortedDictionary<string, TordeniaParameterValue>();
								// Extra parameter passed unchanged to proposal generation,
								// alongside the single order reference.
								extraParameters[ "PPGG-ER" ] = new TordeniaParameterValue( "PPGG-ER", "PPGG-ER", true );

								// The order's warehouse code is translated by the warehouse
								// provider before proposals are generated for it.
								warehouse = new TordeniaOseWarehouseProvider( conn ).GetTordeniaWarehouseCodeForSboWarehouse( warehouse );
								var pickListProposalProvider = new TordeniaPickListProposalProviderBase( conn );
								var pickListProposalEntries = pickListProposalProvider.GeneratePickListProposalsForSalesOrders( salesOrderRef, warehouse, null, extraParameters );

								// With no proposals generated there is nothing to evaluate, create
								// or alert about.
								if( pickListProposalEntries.Count < 1 )
								{
									s_log.InfoFormat( "SalesOrder {0} generated proposals = 0", salesOrderDocEntry );
									return false;
								}

								// Line data is loaded into a DataTable and indexed by LineNum, so
								// each proposal line can find its source order line through
								// BaseLine.
								sql = GetQueryGetSalesOrderLines( salesOrderDocEntry.Value, conn.DbTool );
								DataTable dtSalesOrderLines;
								using( ISboRecordset rsSalesOrderLines = SboRecordsetHelper.RunQuery( s_log, sql, conn ) )
								{
									dtSalesOrderLines = rsSalesOrderLines.ConvertRecordsetToDataSet( s_log ).Tables[0];
								}

								var salesOrderLinesByLineNumDict = new TordeniaSortedDictionary<int, DataRow>();
								foreach( DataRow dtr in dtSalesOrderLines.Rows )
								{
									salesOrderLinesByLineNumDict[Convert.ToInt32( dtr[ "LineNum" ] )] = dtr;
								}

								// Three values drive the outcome. allProposalLinesAreComplete
								// drops to false when any proposal line lacks status All.
								// atLeastOnePickListNeedsToBeOrIsCreated drops to false when any
								// single proposal has no line with a status other than None. The
								// order's PartSupply setting decides which of the two matters.
								bool sboSpecif_PartSupply = rsSalesOrderInfo.GetTypedValue<string>( "PartSupply" ) == "Y";
								bool allProposalLinesAreComplete = true;
								bool atLeastOnePickListNeedsToBeOrIsCreated = true;
								var groupedProposalLines = new GroupedProposalLines();

								// Without partial supply, every line shares the order's latest
								// ship date and header transport code, so within a date and method
								// the grouping splits only by pick list type. With partial supply,
								// both stay null and each line uses its own values. Example: lines
								// shipping on days 3 and 5 with PartSupply "N" both get day 5.
								DateTime? globalDelivDate = sboSpecif_PartSupply ? default( DateTime? ) : rsSalesOrderInfo.GetTypedValue<DateTime?>( "MAX_ShipDate" );
								int? globalDelivMethod = sboSpecif_PartSupply ? default( int? ) : rsSalesOrderInfo.GetTypedValue<int?>( "TrnspCode" );

								TordeniaPickListProposal[] plpArray = new TordeniaPickListProposal[pickListProposalEntries.Count];

								for( int i = 0; i < pickListProposalEntries.Count; ++i )
								{
									// Each generated proposal is loaded in full; the array keeps
									// them for the deletion step after pick lists are made.
									plpArray[i] = pickListProposalProvider.GetBO( pickListProposalEntries[i] );

									bool foundAtLeastOneProposalLineThatsNotCompleteForThisDoc = false;
									foreach( TordeniaPickListProposalLine plLine in plpArray[i].DocLines )
									{
										if( plLine.NotExpiredStockStatus != TordeniaPickListProposalStockStatus.All )
										{
											allProposalLinesAreComplete = false;
										}

										int salesOrderLineNum = plLine.BaseLine.Value;
										// The order line this proposal line was based on, matched
										// by line number.
										DataRow dr_SalesOrderLine = salesOrderLinesByLineNumDict[salesOrderLineNum];

										string BackOrdr = Convert.ToString( dr_SalesOrderLine[ "BackOrdr" ] );

										if( plLine.NotExpiredStockStatus != TordeniaPickListProposalStockStatus.None )
										{
											foundAtLeastOneProposalLineThatsNotCompleteForThisDoc = true;
										}

										var delivGroupingData = new PickListGroupingData();

										DateTime shipDate = Convert.ToDateTime( dr_SalesOrderLine[ "ShipDate" ] );

										if( shipDate == Convert.ToDateTime( dr_SalesOrderLine[ "DocDueDate" ] ) )
										{
											// When a line's ship date equals the order due date
											// (which includes lines with no ship date, because the
											// query falls back to DocDueDate), the time of day is
											// taken from the header fields U_TORDENIA_DDTH,
											// U_TORDENIA_DDTM and U_TORDENIA_DDTA. Missing hours
											// or minutes count as 0. Lines with their own ship
											// date keep it as read.
											shipDate = DateTimeHelper.AddTimeToDate( shipDate, Convertor.ConvertToInt32Nullable( dr_SalesOrderLine[ "U_TORDENIA_DDTH" ] ).GetValueOrDefault(), Convertor.ConvertToInt32Nullable( dr_SalesOrderLine[ "U_TORDENIA_DDTM" ] ).GetValueOrDefault(), 0, Convert.ToString( dr_SalesOrderLine[ "U_TORDENIA_DDTA" ], CultureInfo.InvariantCulture ) );
										}

										// Only lines that may be back-ordered or have full stock
										// are grouped; the rest are left out of any pick list.
										// BackOrdr already falls back to the order's PartSupply in
										// the lines query.
										if( ( BackOrdr == "Y" ) || ( plLine.NotExpiredStockStatus == TordeniaPickListProposalStockStatus.All ) )
										{
											// Date, method and pick list type form the grouping
											// key. Example: with grouping on shipping type off,
											// the method is 0 for every line, so two lines with
											// the same date and type but transport codes 1 and 2
											// share one group.
											delivGroupingData.DelivDate = globalDelivDate.HasValue ? globalDelivDate.Value : shipDate;
											delivGroupingData.DelivMethod = allowGroupingOnShippingType ? ( globalDelivMethod.HasValue ? globalDelivMethod.Value : Convert.ToInt32( dr_SalesOrderLine[ "TrnsCode" ] ) ) : 0;
											delivGroupingData.PickListType = plpArray[i].PickListType;

											// Lines whose keys compare equal on all three fields
											// are appended to the same list.
											if( !groupedProposalLines.ContainsKey( delivGroupingData ) )
											{
												groupedProposalLines[delivGroupingData] = new List<TordeniaPickListProposalLine>();
											}

											groupedProposalLines[delivGroupingData].Add( plLine );
										}
									}

									// A proposal whose lines all have status None clears the flag
									// for the whole order, even if other proposals have stock.
									if( !foundAtLeastOneProposalLineThatsNotCompleteForThisDoc )
									{
										atLeastOnePickListNeedsToBeOrIsCreated = false;
									}
								}

								Collection<int> pickListIdsListForAlert = null;

								// Pick lists are made when every line has full stock, or when the
								// order allows partial supply and no proposal was entirely without
								// stock. The returned ids are used only by the partial-supply
								// alert.
								if( allProposalLinesAreComplete || ( sboSpecif_PartSupply && atLeastOnePickListNeedsToBeOrIsCreated ) )
								{
									pickListIdsListForAlert = MakeOrExtendPickLists( rsSalesOrderInfo, groupedProposalLines, conn );
								}

								// The evaluation proposals are deleted whether or not pick lists
								// were made. This must run after MakeOrExtendPickLists, which
								// copies their lines into new proposals.
								foreach( var pickListProposal in plpArray )
								{
									pickListProposalProvider.DeleteBO( pickListProposal ); // cleanup
								}

								int docNum = Convert.ToInt32( rsSalesOrderInfo[ "DocNum" ] );

								// No alert is sent when all lines are complete and every proposal
								// has some stock. A "nothing created" alert goes out when some
								// proposal has none, or when stock is short without partial
								// supply. A "created" alert listing the pick list ids goes out
								// when stock is short with partial supply.
								if( !atLeastOnePickListNeedsToBeOrIsCreated )
								{
									SendAlert( false, docNum, null, conn, connStrSbo );
								}
								else if( !allProposalLinesAreComplete )
								{
									if( sboSpecif_PartSupply )
									{
										SendAlert( true, docNum, pickListIdsListForAlert, conn, connStrSbo );
									}
									else
									{
										SendAlert( false, docNum, null, conn, connStrSbo );
									}
								}
							}

							return true;
						} );
					}
				}
				catch( Exception ex )
				{
					s_log.Warn( string.Format( "Unexpected exception on attempt {0}", attempt ), ex );

					if( attempt == 3 ) // last run?
						throw;

					continue;
				}

				break; // no exception = no need to retry
			}
		}

		/// <summary>
		/// Builds and sends one message from configuration rows whose Code starts with "ASOPLG/".
		/// The _DL_ keys serve the partial-delivery case and the _NODL_ keys the other. In each
		/// case the _AE row can stop sending, _AR holds the recipients and _AT holds the text.
		/// </summary>
		private void SendAlert( bool partialDeliveryCreated, int salesOrderDocNum, IList<int> pickListdocEntries, TordeniaDbConnection dbConn, string sboConnStr )
		{
			TordeniaConfigProvider configProvider = new TordeniaConfigProvider( dbConn );
			List<TordeniaConfig> configs = new List<TordeniaConfig>();
			// All ASOPLG/ rows are read in one query and keyed by Code in the loop below.
			configProvider.GetBOsByWhereClause( s_log, string.Format( "{0} LIKE '{1}%'", SqlCommandHelper.EscapeColumnName( "Code" ), "ASOPLG/" ), null, false, configs );

			TordeniaSortedDictionary<string, TordeniaConfig> configSorted = new TordeniaSortedDictionary<string, TordeniaConfig>();
			string categoryCode = partialDeliveryCreated ? "ASOPLG/PS_SO_DL_AE" : "ASOPLG/PS_SO_NODL_AE";

			foreach( TordeniaConfig tordeniaConfig in configs )
			{
				// Sending stops only when the selected enabling row exists and converts to false;
				// a missing row leaves sending on. Convert.ToBoolean throws on a value it cannot
				// parse, even on rows of the other case.
				if( tordeniaConfig.Code == categoryCode && !Convert.ToBoolean( tordeniaConfig.ConfigValue ) )
				{ // Email sending is disabled, return
					return;
				}

				configSorted[tordeniaConfig.Code] = tordeniaConfig;
			}

			string[] recipeints;
			string mailText;

			if( partialDeliveryCreated )
			{
				// Recipients are split on comma, semicolon or pipe without dropping empty parts,
				// so "a;b;" yields three entries, the last one empty. The indexer lookups expect
				// the recipients and text rows to exist.
				recipeints = configSorted[ "ASOPLG/PS_SO_DL_AR" ].ConfigValue.Split( new char[] { ',', ';', '|' } );
				mailText = configSorted[ "ASOPLG/PS_SO_DL_AT" ].ConfigValue;
			}
			else
			{
				recipeints = configSorted[ "ASOPLG/PS_SO_NODL_AR" ].ConfigValue.Split( new char[] { ',', ';', '|' } );
				mailText = configSorted[ "ASOPLG/PS_SO_NODL_AT" ].ConfigValue;
			}

			// Any line-break style separates the text. The first line is the subject and the rest
			// is the body.
			string[] lines = mailText.Split( new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None );

			string subject = lines[0];
			StringBuilder sb = new StringBuilder();

			// A subject over 50 characters is kept whole as the first body line, followed by a
			// blank line. The subject itself is cut to its first 47 characters plus "...", so a
			// 60-character subject becomes 50 characters.
			if( subject.Length > 50 ) // cut subject to 50 char and put the rest to body
			{
				sb.AppendLine( subject );
				sb.AppendLine( "" );
				subject = subject.Substring( 0, 47 ) + "...";
			}

			if( lines.Length > 1 )
			{
				for( int i = 1; i < lines.Length; ++i )
				{
					sb.AppendLine( lines[i] );
				}
			}

			// The closing sentence names the created pick lists. Example: ids 12 and 15 for order
			// 100 give "Picklijsten 12, 15 aangemaakt voor verkoopsorder 100", and a single id
			// gives the singular form. Without ids, or in the no-delivery case, the sentence says
			// no pick list was created.
			if( partialDeliveryCreated && ( pickListdocEntries != null ) && ( pickListdocEntries.Count > 0 ) )
			{
				if( pickListdocEntries.Count > 1 )
				{
					// msg holds the prefix for the next id: the plural label before the first id,
					// then a comma separator for each later one.
					string msg = "Picklijsten ";

					foreach( int docEntry in pickListdocEntries )
					{
						sb.Append( msg );
						sb.Append( docEntry );
						msg = ", ";
					}
				}
				else
				{
					sb.AppendFormat( "Picklijst {0}", pickListdocEntries[0] );
				}

				sb.AppendFormat( " aangemaakt voor verkoopsorder {0}", salesOrderDocNum );
			}
			else
			{
				sb.AppendFormat( "Geen picklijst aangemaakt voor verkoopsorder {0}", salesOrderDocNum );
			}

			// The message goes out through a new connection opened from the SBO connection string,
			// separate from the transaction's connection.
			using( SboConnection dbConnection = new SboConnection( sboConnStr ) )
			{
				dbConnection.Open();

				new SboMessagesServiceProvider( dbConnection ).SendMessage( null, recipeints, subject, sb.ToString() );
			}
		}

		/// <summary>
		/// For each group with a non-zero quantity, builds a new proposal from the order header and
		/// the group's lines, saves it, and extends a wave with it. Returns every id that
		/// ExtendWave reports across all groups.
		/// </summary>
		private Collection<int> MakeOrExtendPickLists( ISboRecordset rsSalesOrderInfo, GroupedProposalLines groupedProposalLines, TordeniaDbConnection dbConn )
		{
			Collection<int> pickListIdsList = new Collection<int>();

			TordeniaPickListProposalProviderBase pickListProposalProvider = new TordeniaPickListProposalProviderBase( dbConn );
			TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider( dbConn );
			var waveProvider = new TordeniaWaveProvider( dbConn );
			var prioProvider = new TordeniaPriorityProvider( dbConn );
			var warehouseProvider = new TordeniaOseWarehouseProvider( dbConn );

			foreach( var kv in groupedProposalLines )
			{
				bool requiredQtyTotalIsNotZero = false;

				foreach( TordeniaPickListProposalLine pickListProposalLine in kv.Value )
				{
					// A quantity of at least 0.0000005 counts as non-zero; a group whose lines are
					// all below that is skipped entirely.
					if( pickListProposalLine.Quantity >= 0.0000005 )
					{
						requiredQtyTotalIsNotZero = true;
						break;
					}
				}

				if( requiredQtyTotalIsNotZero ) // no need to create/extend pick lists with only zero qty lines
				{
					string cardCode = Convert.ToString( rsSalesOrderInfo[ "CardCode" ] );
					string shipToCode = Convert.ToString( rsSalesOrderInfo[ "ShipToCode" ] );
					// Looks for open pick lists with the same customer, ship-to and due date whose
					// order delivery method matches the group's.
					string sql = GetQueryGetMatchingPickLists( cardCode, shipToCode, kv.Key, dbConn.DbTool );

					TordeniaPickListProposal plProposal = null;
					TordeniaWave wave = null;

					using( ISboRecordset rsPickListsToExtend = SboRecordsetHelper.RunQuery( s_log, sql, dbConn ) )
					{
						// If any exist, the first row's wave is reused so the new pick list joins
						// it. Otherwise a new wave is prepared with the latest possible due date,
						// the default priority and same delivery set.
						if( !rsPickListsToExtend.EoF )
						{
							wave = waveProvider.GetBO( rsPickListsToExtend.GetTypedValue<int>( "PLHE_WaveKey" ) );
						}
						else
						{
							wave = waveProvider.GetNewBO();
							wave.DueDate = DateTime.MaxValue;
							wave.Priority = prioProvider.GetDefaultPriority().Sequence;
							wave.SameDelivery = true;
						}
					}

					TordeniaOseDockProvider tordeniaOseDockProvider = new TordeniaOseDockProvider( dbConn );

					plProposal = pickListProposalProvider.GetNewBO();
					plProposal.CardCode = cardCode;
					plProposal.CardName = Convert.ToString( rsSalesOrderInfo[ "CardName" ] );
					plProposal.ShipToCode = shipToCode;
					plProposal.ShipToAddress = Convert.ToString( rsSalesOrderInfo[ "Address2" ] );
					plProposal.DueDate = kv.Key.DelivDate;
					// The destination is the first loading dock of the warehouse mapped from the
					// order's lowest line warehouse code, the same warehouse the proposals were
					// generated for.
					plProposal.DestinationStorageLocation = tordeniaOseDockProvider.GetFirstLoadingDockOfWarehouse( warehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse( Convert.ToString( rsSalesOrderInfo[ "MIN_WhsCode" ] ) ) );
					plProposal.PickListType = kv.Key.PickListType;
					plProposal.PickPackRemarks = Convert.ToString( rsSalesOrderInfo[ "PickRmrk" ] );

					// Each grouped line is copied into a new line of this proposal; the source
					// lines belong to the evaluation proposals that Execute deletes later.
					foreach( var plLine in kv.Value )
					{
						pickListProposalProvider.GetNewAddedLine( plProposal ).CloneDetailsFrom( plLine );
					}

					// The proposal is added when it has no DocEntry yet and updated otherwise.
					// ExtendWave needs its DocEntry to have a value afterwards.
					if( !plProposal.DocEntry.HasValue )
					{
						pickListProposalProvider.AddBO( plProposal );
					}
					else
					{
						pickListProposalProvider.UpdateBO( plProposal );
					}

					foreach( int id in pickListProvider.ExtendWave( new int[] { plProposal.DocEntry.Value }, wave ) )
					{
						pickListIdsList.Add( id );
					}
				}
			}

			return pickListIdsList;
		}

		/// <summary>
		/// Grouping key. CompareTo orders by delivery date, then delivery method, then pick list
		/// type, and returns 0 only when all three match. Equals and GetHashCode are not
		/// overridden, so CompareTo is the only equality this type defines. PickListType must be
		/// non-null on the instance being compared.
		/// </summary>
		class PickListGroupingData : IComparable<PickListGroupingData>
		{
			public DateTime DelivDate { get; set; }
			public int DelivMethod { get; set; }
			public string PickListType { get; set; }

			public int CompareTo( PickListGroupingData other )
			{
				if( this.DelivDate < other.DelivDate )
				{
					return -1;
				}
				else if( this.DelivDate > other.DelivDate )
				{
					return 1;
				}
				else if( this.DelivMethod.CompareTo( other.DelivMethod ) != 0 )
				{
					return this.DelivMethod.CompareTo( other.DelivMethod );
				}
				else if( this.PickListType.CompareTo( other.PickListType ) != 0 )
				{
					// string.CompareTo is culture-sensitive, so pick list types are ordered by the
					// current culture's rules.
					return this.PickListType.CompareTo( other.PickListType );
				}

				return 0;
			}
		}

		/// <summary>
		/// Sorted map from grouping key to the proposal lines sharing it, filled in Execute and
		/// consumed by MakeOrExtendPickLists.
		/// </summary>
		class GroupedProposalLines : TordeniaSortedDictionary<PickListGroupingData, List<TordeniaPickListProposalLine>>
		{
		}

		/// <summary>
		/// Returns one row per matching proposal line, so one pick list can appear in several rows;
		/// the caller reads only the first.
		/// </summary>
		static string GetQueryGetMatchingPickLists( string cardCode, string shipToCode, PickListGroupingData pickListGroupingData, DbTool dbTool )
		{
			CultureInfo culture = dbTool.CultureInfo;
			var query = dbTool.GetQueryBuilder();

			query.AppendFormat( "SELECT {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias( "TORDENIA_PLPH", TordeniaPickListProposalTable.Columns.DocEntry.NAME, "PLPH_DocEntry" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias( "TORDENIA_PLHE", TordeniaPickListTable.Columns.DocEntry.NAME, "PLHE_DocEntry" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias( "TORDENIA_PLHE", TordeniaPickListTable.Columns.WaveKey.NAME, "PLHE_WaveKey" ) );
			query.AppendFormat( "{0}FROM {1}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableName( "TORDENIA_PLHE" ) );
			query.AppendFormat( "{0}INNER JOIN {1}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableName( "TORDENIA_PLPH" ) );
			query.AppendFormat( " ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLPH", TordeniaPickListProposalTable.Columns.DocEntry.NAME ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLHE", TordeniaPickListTable.Columns.PickListProposalEntry.NAME ) );
			query.AppendFormat( "{0}INNER JOIN {1}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableName( "TORDENIA_PLPL" ) );
			query.AppendFormat( " ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLPL", TordeniaPickListProposalLineTable.Columns.DocEntry.NAME ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLPH", TordeniaPickListProposalTable.Columns.DocEntry.NAME ) );
			query.AppendFormat( "{0}INNER JOIN {1}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableName( "RDR1" ) );
			// The sales order object type, formatted as a literal, is compared with the proposal
			// line's base type, limiting the join to lines based on sales orders.
			query.AppendFormat( " ON {0} = {1}", SqlCommandHelper.FormatAndEscapeColumnValue( ( (int)SboObjectType.SalesOrder ).ToString(), culture ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLPL", TordeniaPickListProposalLineTable.Columns.BaseType.NAME ) );
			query.AppendFormat( " AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "RDR1", SboDocumentLineColumns.DocEntry.NAME ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLPL", TordeniaPickListProposalLineTable.Columns.BaseEntry.NAME ) );
			query.AppendFormat( " AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "RDR1", SboDocumentLineColumns.LineNum.NAME ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLPL", TordeniaPickListProposalLineTable.Columns.BaseLine.NAME ) );
			query.AppendFormat( "{0}INNER JOIN {1}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableName( "ORDR" ) );
			query.AppendFormat( " ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.DocEntry.NAME ), SqlCommandHelper.EscapeTableColumnName( "RDR1", SboDocumentLineColumns.DocEntry.NAME ) );
			// Only pick lists with status 'N' qualify, and only for the same customer, ship-to
			// code and due date. Pick list type is not filtered.
			query.AppendFormat( "{0}WHERE {1} = {2}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLHE", TordeniaPickListTable.Columns.PickListStatus.NAME ), SqlCommandHelper.FormatAndEscapeColumnValue( 'N', culture ) );
			query.AppendFormat( "{0}AND {1} = {2}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLHE", TordeniaPickListTable.Columns.CardCode.NAME ), SqlCommandHelper.FormatAndEscapeColumnValue( cardCode, culture ) );
			query.AppendFormat( "{0}AND {1} = {2}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLHE", TordeniaPickListTable.Columns.ShipToCode.NAME ), SqlCommandHelper.FormatAndEscapeColumnValue( shipToCode, culture ) );
			query.AppendFormat( "{0}AND {1} = {2}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLHE", TordeniaPickListTable.Columns.DueDate.NAME ), SqlCommandHelper.FormatAndEscapeColumnValue( pickListGroupingData.DelivDate, culture ) );

			// Delivery-method matching depends on the linked order. Without partial supply, its
			// header TrnspCode must equal the group's method; with partial supply, the line
			// TrnsCode (or the header code when that is null) must. With grouping on shipping type
			// off the method is 0, so only code 0 matches.
			query.Append( "" + DbClientConstants.NEW_LINE + "AND ( (" );
			query.AppendFormat( "{0}    {1} = {2}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableColumnName( "ORDR", "PartSupply" ), SqlCommandHelper.FormatAndEscapeColumnValue( "N", culture ) );
			query.AppendFormat( "{0}    AND {1} = {2}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableColumnName( "ORDR", "TrnspCode" ), SqlCommandHelper.FormatAndEscapeColumnValue( pickListGroupingData.DelivMethod, culture ) );
			query.Append( "" + DbClientConstants.NEW_LINE + "  ) OR (" );
			query.AppendFormat( "{0}    {1} = {2}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableColumnName( "ORDR", "PartSupply" ), SqlCommandHelper.FormatAndEscapeColumnValue( "Y", culture ) );
			query.AppendFormat( "{0}    AND {4}( {1}, {2} ) = {3}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableColumnName( "RDR1", "TrnsCode" ), SqlCommandHelper.EscapeTableColumnName( "ORDR", "TrnspCode" ), SqlCommandHelper.FormatAndEscapeColumnValue( pickListGroupingData.DelivMethod, culture ), query.IFNULL );
			query.Append( "" + DbClientConstants.NEW_LINE + ") )" );

			return query.ToString();
		}

		/// <summary>
		/// Returns one row per order: header columns appear in both SELECT and GROUP BY, and line
		/// values are aggregated. Ship date, back-order flag and transport code fall back to header
		/// values when null, before MIN and MAX are taken.
		/// </summary>
		static string GetQueryGetSalesOrderInfo( int salesOrderDocEntry, DbTool dbTool )
		{
			CultureInfo culture = dbTool.CultureInfo;
			var query = dbTool.GetQueryBuilder();

			query.AppendFormat( "SELECT {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.DocNum.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.DocTotal.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.CardCode.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.CardName.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.ShipToCode.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.ShipToAddress.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "DocDueDate" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "PartSupply" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "TrnspCode" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OCTG", "U_TORDENIA_AUTOGEN_PL" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "Confirmed" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "PickRmrk" ) );

			query.AppendFormat( ", MIN( {4}( {0}, {1} ) ) AS {2}, MAX( {4}( {0}, {1} ) ) AS {3}", SqlCommandHelper.EscapeTableColumnName( "RDR1", "ShipDate" ), SqlCommandHelper.EscapeTableColumnName( "ORDR", "DocDueDate" ), SqlCommandHelper.EscapeColumnName( "MIN_ShipDate" ), SqlCommandHelper.EscapeColumnName( "MAX_ShipDate" ), query.IFNULL );
			query.AppendFormat( ", MIN( {4}( {0}, {1} ) ) AS {2}, MAX( {4}( {0}, {1} ) ) AS {3}", SqlCommandHelper.EscapeTableColumnName( "RDR1", "BackOrdr" ), SqlCommandHelper.EscapeTableColumnName( "ORDR", "PartSupply" ), SqlCommandHelper.EscapeColumnName( "MIN_BackOrdr" ), SqlCommandHelper.EscapeColumnName( "MAX_BackOrdr" ), query.IFNULL );
			query.AppendFormat( ", MIN( {4}( {0}, {1} ) ) AS {2}, MAX( {4}( {0}, {1} ) ) AS {3}", SqlCommandHelper.EscapeTableColumnName( "RDR1", "TrnsCode" ), SqlCommandHelper.EscapeTableColumnName( "ORDR", "TrnspCode" ), SqlCommandHelper.EscapeColumnName( "MIN_TrnsCode" ), SqlCommandHelper.EscapeColumnName( "MAX_TrnsCode" ), query.IFNULL );
			query.AppendFormat( ", MIN( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName( "RDR1", SboDocumentLineColumns.WhsCode.NAME ), SqlCommandHelper.EscapeColumnName( "MIN_WhsCode" ) );

			query.AppendFormat( "{0}FROM {1}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableName( "ORDR" ) );
			query.AppendFormat( "{0}INNER JOIN {1}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableName( "RDR1" ) );
			query.AppendFormat( " ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "RDR1", SboDocumentLineColumns.DocEntry.NAME ), SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.DocEntry.NAME ) );
			// Payment terms are left-joined, so an order without a matching terms row still
			// returns its row.
			query.AppendFormat( "{0}LEFT JOIN {1}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableName( "OCTG" ) );
			query.AppendFormat( " ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "OCTG", "GroupNum" ), SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.GroupNum.NAME ) );

			query.AppendFormat( "{0}WHERE {1} = {2}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.DocEntry.NAME ), SqlCommandHelper.FormatAndEscapeColumnValue( salesOrderDocEntry, culture ) );

			// The GROUP BY list must stay in step with the non-aggregated columns in the SELECT
			// above, or the query fails.
			query.AppendFormat( "{0}GROUP BY {1}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.DocNum.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.DocTotal.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.CardCode.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.CardName.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.ShipToCode.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.ShipToAddress.NAME ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "DocDueDate" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "PartSupply" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "TrnspCode" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OCTG", "U_TORDENIA_AUTOGEN_PL" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "Confirmed" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "PickRmrk" ) );

			return query.ToString();
		}

		/// <summary>
		/// Returns one row per order line, with null line values replaced by header values:
		/// ShipDate by DocDueDate, BackOrdr by PartSupply and TrnsCode by TrnspCode. The header due
		/// date and time fields are repeated on every row for the time-of-day step in Execute.
		/// </summary>
		static string GetQueryGetSalesOrderLines( int salesOrderDocEntry, DbTool dbTool )
		{
			CultureInfo culture = dbTool.CultureInfo;
			var query = dbTool.GetQueryBuilder();

			query.AppendFormat( "SELECT {0}", SqlCommandHelper.EscapeTableColumnName( "RDR1", SboDocumentLineColumns.LineNum.NAME ) );
			query.AppendFormat( ", {3}( {0}, {1} ) AS {2}", SqlCommandHelper.EscapeTableColumnName( "RDR1", "ShipDate" ), SqlCommandHelper.EscapeTableColumnName( "ORDR", "DocDueDate" ), SqlCommandHelper.EscapeColumnName( "ShipDate" ), query.IFNULL );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "DocDueDate" ) );
			query.AppendFormat( ", {3}( {0}, {1} ) AS {2}", SqlCommandHelper.EscapeTableColumnName( "RDR1", "BackOrdr" ), SqlCommandHelper.EscapeTableColumnName( "ORDR", "PartSupply" ), SqlCommandHelper.EscapeColumnName( "BackOrdr" ), query.IFNULL );
			query.AppendFormat( ", {3}( {0}, {1} ) AS {2}", SqlCommandHelper.EscapeTableColumnName( "RDR1", "TrnsCode" ), SqlCommandHelper.EscapeTableColumnName( "ORDR", "TrnspCode" ), SqlCommandHelper.EscapeColumnName( "TrnsCode" ), query.IFNULL );

			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "U_TORDENIA_DDTH" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "U_TORDENIA_DDTM" ) );
			query.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "ORDR", "U_TORDENIA_DDTA" ) );


			query.AppendFormat( "{0}FROM {1}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableName( "ORDR" ) );
			query.AppendFormat( "{0}INNER JOIN {1}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableName( "RDR1" ) );
			query.AppendFormat( " ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "RDR1", SboDocumentLineColumns.DocEntry.NAME ), SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.DocEntry.NAME ) );

			query.AppendFormat( "{0}WHERE {1} = {2}", DbClientConstants.NEW_LINE, SqlCommandHelper.EscapeTableColumnName( "ORDR", SboDocumentColumns.DocEntry.NAME ), SqlCommandHelper.FormatAndEscapeColumnValue( salesOrderDocEntry, culture ) );

			return query.ToString();
		}

		/// <summary>
		/// Names of the action parameters read at the start of Execute.
		/// </summary>
		private static class Definitions
		{
			public const string PARAM_ALLOW_GROUPING_ON_SHIPPING_TYPE = "AllowGroupingOnShippingType";
			public const string PARAM_ALLOW_ZERO_PRICE = "AllowZeroPrice";
		}
	}
}
