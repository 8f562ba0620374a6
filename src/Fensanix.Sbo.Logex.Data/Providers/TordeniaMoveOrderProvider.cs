/*
 * Manages move orders in SAP Business One. New orders get default values. Adds and updates run
 * inside a transaction scope that also recomputes the header move status from the line statuses
 * and queues the order for export when a line's source location belongs to warehouse automation.
 * Move lines and stock transfer lines consume quantities on the move order lines. CheckBO collects
 * validation errors without throwing. The warehouse automation controller, the import interface
 * and the replenishment and put-away generators are resolved from a property record and its
 * extension record. Each resolved Type is cached in a static field shared by all instances, and
 * every call creates a fresh object from it. ImportMoveOrder reads files from configured folders,
 * records each file in the interface monitor and moves it to an archive folder or an error folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Generators.PutAwayOrderGenerators;
using Fensanix.Sbo.Logex.Data.Generators.PutAwayProductionGenerators;
using Fensanix.Sbo.Logex.Data.Generators.PutAwayReceiveFromWhsGenerator;
using Fensanix.Sbo.Logex.Data.Generators.ReplenishmentGenerators;
using Fensanix.Sbo.Logex.Data.Generators.WarehouseAutomationController;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	/// <summary>
	/// Provider for <see cref="Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaMoveOrder" /> classes.
	/// </summary>
	public partial class TordeniaMoveOrderProvider : TordeniaDocumentProvider<TordeniaMoveOrder, TordeniaMoveOrderLine>
	{
		#region Trace logging

		/// <summary>
		/// Besides logging, this logger instance serves as the lock object for the controller and
		/// import interface lookups, so those two lookups serialize against each other across all
		/// provider instances.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Static variables

		/// <summary>
		/// Null means the controller type has not been resolved yet, and typeof(DBNull) means it
		/// was resolved and no extension is configured. The value is shared by every instance for
		/// the life of the process.
		/// </summary>
		private static Type s_warehouseAutomationControllerType;

		/// <summary>
		/// Stays null when the extension is missing or its type cannot be loaded, so the lookup
		/// runs again on the next call.
		/// </summary>
		private static Type s_tordeniaMoveOrderInterface;

		/// <summary>
		/// Like the other generator type fields, a failed lookup leaves this null and the property
		/// and extension are read again on the next call.
		/// </summary>
		private static Type s_replenishmentGeneratorType;

		private static Type s_putAwayReceiveFromWhsGeneratorType;

		private static Type s_putAwayProductionGeneratorType;

		private static Type s_putAwayOrderGeneratorType;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TordeniaMoveOrderProvider"/> class.
		/// </summary>
		public TordeniaMoveOrderProvider()
		{
			// do nothing
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TordeniaMoveOrderProvider"/> class.
		/// </summary>
		/// <param name="conn">The database connection.</param>
		public TordeniaMoveOrderProvider(TordeniaDbConnection conn)
		{
			// Every helper provider that the methods below create is given this connection, so it
			// must be set before any of them are called.
			Connection = conn;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gets a new move order.
		/// </summary>
		/// <returns>
		/// New move order.
		/// </returns>
		public override TordeniaMoveOrder GetNewBO()
		{
			// The default priority is read through a separate provider. Its Sequence, not its
			// code, becomes the move order's Priority.
			var priorityProvider = new TordeniaPriorityProvider(Connection);
			const TordeniaMoveOrderType defaultMoveType = TordeniaMoveOrderType.Move;

			var moveOrder = base.GetNewBO();
			// Local current time. CreateMoveOrder overwrites it with the caller's due date.
			moveOrder.DueDate = DateTime.Now;
			// UpdateBO relies on this starting status: while the header is still NothingMoved, it
			// resets each untouched line's OpenQuantity to Quantity.
			moveOrder.MoveOrderStatus = TordeniaMoveOrderStatus.NothingMoved;
			moveOrder.MoveOrderType = defaultMoveType;
			moveOrder.Priority = priorityProvider.GetDefaultPriority().Sequence;

			return moveOrder;
		}

		/// <summary>
		/// Returns the warehouse automation controller. This method also takes care of the creation operation
		/// </summary>
		/// <returns>The warehouse automation controller.</returns>
		public IWarehouseAutomationController GetWarehouseAutomationController()
		{
			// Double-checked locking. The outer check skips the lock once the type is cached, and
			// the inner check stops a second waiting thread from repeating the database lookup.
			if (s_warehouseAutomationControllerType == null)
			{
				lock (s_log)
				{
					if (s_warehouseAutomationControllerType == null)
					{
						// The "WACONTR" property names an extension, and the extension's Type
						// string holds the type name passed to Type.GetType.
						var waControllerProperty = new TordeniaPropertyProvider(Connection).GetBO("WACONTR");

						using (var extension = new TordeniaExtensionProvider(Connection).GetBO(waControllerProperty.ExtensionCode))
						{
							if (extension == null)
							{
								// The DBNull sentinel records that no controller is configured, so
								// later calls return null through the else branch without querying
								// the database again.
								s_warehouseAutomationControllerType = typeof(DBNull);
								s_log.InfoFormat("WarehouseAutomation - No controller is set.");
								return null;
							}
							var assemblyName = extension.Type;
							// Type.GetType returns null when the type cannot be loaded. The
							// exception below then leaves the field null, so the next call retries
							// the lookup.
							s_warehouseAutomationControllerType = Type.GetType(assemblyName);
							if (s_warehouseAutomationControllerType == null)
							{
								throw new FensanixException(string.Format("WarehouseAutomation - The controller of type '{0}' can NOT be found.", assemblyName));
							}
						}
					}
				}
			}
			else
			{
				if (s_warehouseAutomationControllerType == typeof(DBNull))
				{
					return null;
				}
			}

			// A new controller object is created on every call. The type needs a public
			// parameterless constructor and must implement IWarehouseAutomationController, or the
			// cast throws InvalidCastException.
			return (IWarehouseAutomationController)Activator.CreateInstance(s_warehouseAutomationControllerType);
		}

		/// <summary>
		/// Gets the parameters warehouse automation controller.
		/// </summary>
		/// <returns>The parameters warehouse automation controller.</returns>
		public TordeniaDictionary<string, TordeniaParameterValue> GetParametersWarehouseAutomationController()
		{
			return new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary("WACONTR", true, true, true, true);
		}

		/// <summary>
		/// Adds the move order to SAP Business One
		/// </summary>
		/// <param name="bo">The BO.</param>
		/// <returns>
		/// The key for the move order.
		/// </returns>
		public override string AddBO(TordeniaMoveOrder bo)
		{
			string docEntry;
			// The base add, the export check and the enqueue share one scope. If any of them
			// throws, Complete is skipped and disposing the scope rolls the transaction back.
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// The key comes back as a string. It is converted to int for the queue reference,
				// and Convert.ToInt32 throws on a non-numeric key.
				docEntry = base.AddBO(bo);

				var waProv = new TordeniaOseWarehouseAutomationProvider(Connection);

				bool needsToBeExported = false;
				foreach(var line in bo.Lines)
				{
					// Only source locations are tested, and GetAllWA is called again for each line
					// until the first match. One matching line is enough to export the whole
					// order.
					if(waProv.GetAllWA().Contains(line.SourceStorageLocationCode))
					{
						needsToBeExported = true;
						break;
					}	
				}

				if(needsToBeExported)
				{
					// The document type string "TORDENIA_MOHE_TORDENIA_OSWA" is what the notification queue
					// receives as the DocType for this export.
					ExportMoveOrderToQueue(new DocumentRef("TORDENIA_MOHE_TORDENIA_OSWA", Convert.ToInt32(docEntry)));
				}

				scope.Complete();
			}

			return docEntry;
		}

		/// <summary>
		/// Updates the BO.
		/// </summary>
		/// <param name="bo">The bo.</param>
		/// <param name="onlyUpdateHeader">if set to <c>true</c> [only update header].</param>
		/// <param name="baseDocumentIsClosing">if set to <c>true</c> [base document is closing].</param>
		public override void UpdateBO(TordeniaMoveOrder bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			// Without the export flag, an update queues the order only when its status ends up
			// Closed.
			UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing, false);
		}

		/// <summary>
		/// Updates the BO.
		/// </summary>
		/// <param name="bo">The bo.</param>
		/// <param name="onlyUpdateHeader">if set to <c>true</c> [only update header].</param>
		/// <param name="baseDocumentIsClosing">if set to <c>true</c> [base document is closing].</param>
		/// <param name="exportToWA">If the move orders should be exported to WA even though they are not closed.</param>
		public void UpdateBO(TordeniaMoveOrder bo, bool onlyUpdateHeader, bool baseDocumentIsClosing, bool exportToWA)
		{
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// While nothing has moved on the order, each untouched line's open quantity
				// follows its edited quantity. For example, a line whose Quantity changed from 5
				// to 8 gets OpenQuantity 8.
				if (bo.MoveOrderStatus == TordeniaMoveOrderStatus.NothingMoved)
				{
					foreach (var line in bo.Lines)
					{
						if (line.MoveOrderLineStatus == TordeniaMoveOrderStatus.NothingMoved)
						{
							line.OpenQuantity = line.Quantity;
						}
					}
				}

				// The header status is recomputed from the lines before deciding between closing
				// and a normal update.
				bo.MoveOrderStatus = ChangeStatus(bo);
				// When every line is closed but the document is still open, CloseDocument replaces
				// base.UpdateBO. The onlyUpdateHeader and baseDocumentIsClosing flags are not used
				// on that path.
				if (bo.MoveOrderStatus == TordeniaMoveOrderStatus.Closed && bo.DocStatus != TordeniaDocumentStatus.Closed)
				{
					this.CloseDocument(bo);
				}
				else
				{
					base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
				}

				// This uses the same source-location test as AddBO. bo.DocEntry must have a value
				// here, or .Value throws InvalidOperationException.
				if(exportToWA ||  bo.MoveOrderStatus == TordeniaMoveOrderStatus.Closed)
				{
					var waProv = new TordeniaOseWarehouseAutomationProvider(Connection);

					bool needsToBeExported = false;
					foreach(var line in bo.Lines)
					{
						if(waProv.GetAllWA().Contains(line.SourceStorageLocationCode))
						{
							needsToBeExported = true;
							break;
						}	
					}

					if(needsToBeExported)
					{
						ExportMoveOrderToQueue(new DocumentRef("TORDENIA_MOHE_TORDENIA_OSWA", bo.DocEntry.Value));
					}
				}

				scope.Complete();
			}
		}

		/// <summary>
		/// Starts by assuming the order is both fully closed and fully open. Closed lines clear
		/// isOpen, NothingMoved lines clear isClosed, PartiallyMoved lines clear both, and other
		/// statuses change nothing. For example, lines Closed and NothingMoved give PartiallyMoved,
		/// all Closed gives Closed, and all NothingMoved gives NothingMoved. An order with no lines
		/// gives Closed, because isClosed is tested first.
		/// </summary>
		private static TordeniaMoveOrderStatus ChangeStatus(TordeniaMoveOrder bo)
		{
			TordeniaMoveOrderStatus moveOrderStatus;

			bool isClosed = true;
			bool isOpen = true;

			foreach (TordeniaMoveOrderLine line in bo.Lines)
			{
				switch (line.MoveOrderLineStatus)
				{
					case(TordeniaMoveOrderStatus.Closed):
						isOpen = false;
						break;
					case(TordeniaMoveOrderStatus.NothingMoved):
						isClosed = false;
						break;
					case (TordeniaMoveOrderStatus.PartiallyMoved):
						isClosed = false;
						isOpen = false;
						break;
				}
			}

			if(isClosed)
			{
				moveOrderStatus = TordeniaMoveOrderStatus.Closed;
			}
			else
			{
				moveOrderStatus = isOpen
						? TordeniaMoveOrderStatus.NothingMoved
						: TordeniaMoveOrderStatus.PartiallyMoved;
			}

			return moveOrderStatus;
		}

		/// <summary>
		/// Gets a new line that is added to the document with this provider.
		/// </summary>
		/// <param name="bo">The bo we want to add a line to.</param>
		/// <param name="autoLineNum">Indicates whether or not to automatically set the LineNum on the new line.</param>
		/// <returns>The new line that will be added</returns>
		protected override TordeniaMoveOrderLine GetNewLine(TordeniaMoveOrder bo, bool autoLineNum)
		{
			// New lines start as NothingMoved, so ChangeStatus counts them as open.
			TordeniaMoveOrderLine moveOrderLine = base.GetNewLine(bo, autoLineNum);
			moveOrderLine.MoveOrderLineStatus = TordeniaMoveOrderStatus.NothingMoved;
			return moveOrderLine;
		}

		/// <summary>
		/// Locks the move order.
		/// </summary>
		/// <param name="docEntry">The doc entry.</param>
		public void LockMoveOrder(int docEntry)
		{
			// An unknown docEntry throws MoveOrderNotFound. A lock held by another user throws. A
			// LockedBy of null or 0 counts as unlocked, and relocking by the same user simply
			// saves again.
			using (var bo = GetBO(docEntry))
			{
				if (bo != null)
				{
					if (bo.LockedBy.HasValue && bo.LockedBy.Value > 0)
					{
						if (bo.LockedBy.Value != Connection.InternalKeySboUser)
						{
							throw new FensanixException(FensanixErrors.MoveOrderAlreadyLocked(s_log, bo.LockedBy.Value, docEntry));
						}
					}

					// Closed documents cannot be locked, even by the user who already holds the
					// lock.
					if (bo.DocStatus != TordeniaDocumentStatus.Closed)
					{
						bo.LockedBy = Connection.InternalKeySboUser;
						this.UpdateBO(bo);
					}
					else
					{
						throw new FensanixException(FensanixErrors.CannotLockClosedMoveOrder(s_log, docEntry));
					}
				}
				else
				{
					throw new FensanixException(FensanixErrors.MoveOrderNotFound(s_log, docEntry));
				}
			}
		}

		/// <summary>
		/// Unlocks the move order.
		/// </summary>
		/// <param name="docEntry">The doc entry.</param>
		public void UnlockMoveOrder(int docEntry)
		{
			using (var bo = GetBO(docEntry))
			{
				if (bo != null)
				{
					// The lock holder is not compared with the current user, so any user can
					// unlock. Unlocking an order that is not locked only logs a warning.
					if (bo.LockedBy == null)
					{
						s_log.WarnFormat("Trying to unlock move order with docentry '{0}', but the move order is not locked.", docEntry);
					}
					else
					{
						if (s_log.IsDebugEnabled)
						{
							s_log.DebugFormat("Unlocking move order with docEntry '{0}'. It was locked by '{1}'", docEntry, bo.LockedBy);
						}

						bo.LockedBy = null;
						this.UpdateBO(bo);
					}
				}
				else
				{
					throw new FensanixException(FensanixErrors.MoveOrderNotFound(s_log, docEntry));
				}
			}
		}

		/// <summary>
		/// Closes the move order if possible. The move order lines has to have only logistic carriers and the company has to be configured to have only one storage location for logistic carriers.
		/// </summary>
		/// <param name="docEntry">The doc entry.</param>
		/// <returns>true if closed, false otherwise</returns>
		public bool CloseMoveOrderIfPossible(int docEntry)
		{
			s_log.DebugFormat("CloseMoveOrderIfPossible-Trying to close the move order with docEntry '{0}' if the move order only has logistic carriers left and this is configured in the company.", docEntry);

			var ret = false;
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				var ocProv = new TordeniaOseCompanyProvider(Connection);
				// Without this company setting the method returns false and still completes the
				// scope.
				if (ocProv.AreAllLogisticCarriersStoredOnOneStorageLocation())
				{
					string query = SboCommands.GetQueryGetMoveOrderWithOnlyLogisticCarriers(new Collection<int> { docEntry }, Connection.DbCultureInfo, Connection.DbTool);
					using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
					{
						// The query is run for this single docEntry, and any returned row triggers
						// the close.
						if (rs.RecordCount > 0)
						{
							s_log.DebugFormat("CloseMoveOrderIfPossible-Closing move order '{0}' because it only has open lines that are logistic carriers and it is configured in the company that all logistic carriers must be stored on one storage location.", docEntry);
							var mo = GetBO(docEntry);
							CloseDocument(mo);
							ret = true;
						}
					}
				}
				scope.Complete();
			}

			return ret;
		}

		/// <summary>
		/// Only TordeniaMoveLine consumers are accepted. QuantityPerUom must match exactly. Uom is
		/// compared after trimming and case-sensitively, and only when both sides are non-empty.
		/// For example, "PCS " against "PCS" passes, "pcs" against "PCS" throws, and an empty Uom
		/// on either side skips the check.
		/// </summary>
		protected override void ConsumeDocLineByDocLine<U>(TordeniaMoveOrderLine sourceLine, U consumerLine)
		{
			Validate.IsNotNull(sourceLine, "TordeniaMoveOrderLine");
			Validate.IsNotNull(consumerLine, "ConsumerLine");


			if (!(consumerLine is TordeniaMoveLine))
			{
				throw new FensanixException(FensanixErrors.ConsumerTypeNotSupportedByMoveOrderLine(s_log, typeof(U).ToString()));
			}

			var consumerMoveLine = consumerLine as TordeniaMoveLine;

			if (consumerMoveLine.QuantityPerUom != sourceLine.QuantityPerUom ||
				(!string.IsNullOrEmpty(consumerMoveLine.Uom) && !string.IsNullOrEmpty(sourceLine.Uom) && string.Compare(consumerMoveLine.Uom.Trim(), sourceLine.Uom.Trim(), false, CultureInfo.InvariantCulture) != 0))
			{
				throw new FensanixException(FensanixErrors.QuantityPerUomOrUomMayNotBeDifferentBetweenMoveOrderLineAndMoveLine(s_log
					, sourceLine.DocEntry
					, sourceLine.LineNum
					, consumerMoveLine.DocEntry
					, consumerMoveLine.LineNum
					, sourceLine.QuantityPerUom
					, consumerMoveLine.QuantityPerUom
					, sourceLine.Uom
					, consumerMoveLine.Uom));
			}

			base.ConsumeDocLineByDocLine<U>(sourceLine, consumerLine);
		}

		/// <summary>
		/// Sets the line's move status from its reduced OpenQuantity before the consumed line is
		/// saved.
		/// </summary>
		protected override void BeforeSaveConsumeDocLineByDocLine<U>(TordeniaMoveOrderLine sourceLine, U consumerLine)
		{
			SetMoveOrderLineStatus(sourceLine);
		}



		/// <summary>
		/// Runs only for move lines linked to a base line at 0 or above. BaseEntry must then have a
		/// value, or .Value throws.
		/// </summary>
		internal void ConsumeMoveOrderLineByMoveLine(TordeniaMoveLine moveLine)
		{
			if (moveLine.BaseLine != null && moveLine.BaseLine >= 0)
			{
				using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					var lineIsCompletlyConsumed = false;
					using (TordeniaMoveOrder moveOrder = this.GetBO(moveLine.BaseEntry.Value))
					{
						foreach (var moveOrderLine in moveOrder.Lines)
						{
							if (moveOrderLine.LineNum == moveLine.BaseLine)
							{
								// MasterLuid lines are closed whole instead of having a quantity
								// consumed.
								if (moveOrderLine.StockLevel == TordeniaMoveOrderStockLevel.MasterLuid)
								{
									if (moveOrderLine.LineStatus == TordeniaDocumentLineStatus.Open)
									{
										this.CloseMoveOrderLine(moveOrderLine);
										this.UpdateLineOfBO(moveOrderLine);
									}
									// This is set even when the line was already closed, so
									// MasterLuid lines never go through quantity consumption
									// below.
									lineIsCompletlyConsumed = true;
								}

								break;
							}
						}
					}

					if (!lineIsCompletlyConsumed)
					{
						// Quantity consumption for ordinary lines goes through the base overload
						// that takes only the move line.
						this.ConsumeDocLineByDocLine(moveLine);
					}

					// The order is loaded again so its header reflects what consumption or the
					// line close just saved.
					using (TordeniaMoveOrder moveOrder = this.GetBO(moveLine.BaseEntry.Value))
					{
						// The reloaded order is saved only while its header still reads
						// NothingMoved, or when a MasterLuid line was closed and the document is
						// still open.
						if (moveOrder.MoveOrderStatus == TordeniaMoveOrderStatus.NothingMoved || (lineIsCompletlyConsumed && moveOrder.DocStatus == TordeniaDocumentStatus.Open))
						{
							this.UpdateBO(moveOrder);
						}
					}

					scope.Complete();
				}
			}
		}

		/// <summary>
		/// Exact comparisons on OpenQuantity against Quantity. With Quantity 10, an OpenQuantity of
		/// 0 gives Closed, 4 gives PartiallyMoved and 10 gives NothingMoved. A negative open
		/// quantity such as -2 gives PartiallyMoved.
		/// </summary>
		public void SetMoveOrderLineStatus(TordeniaMoveOrderLine sourceLine)
		{
			if (sourceLine.OpenQuantity == 0)
			{
				sourceLine.MoveOrderLineStatus = TordeniaMoveOrderStatus.Closed;
				if(s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("All items are moved so set line status to 'Closed' for the line with docEntry '{0}' and lineNum '{1}'", sourceLine.DocEntry, sourceLine.LineNum);
				}
			}
			else if (sourceLine.OpenQuantity != sourceLine.Quantity)
			{
				sourceLine.MoveOrderLineStatus = TordeniaMoveOrderStatus.PartiallyMoved;
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Some items are moved so set the line status to 'Partially moved' for the line with docEntry '{0}' and lineNum '{1}'", sourceLine.DocEntry, sourceLine.LineNum);
				}
			}
			else
			{
				sourceLine.MoveOrderLineStatus = TordeniaMoveOrderStatus.NothingMoved;
				if(s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("No items are moved so set the line status to 'Partially moved' for the line with docEntry '{0}' and lineNum '{1}'", sourceLine.DocEntry, sourceLine.LineNum);
				}
			}
		}

		/// <summary>
		/// A base line of -1 means the stock transfer line has no move order link, and nothing is
		/// done.
		/// </summary>
		internal void ConsumeMoveOrderLineByStockTransferLine(int tordeniaBaseEntry, int tordeniaBaseLine, double quantity)
		{
			if (tordeniaBaseLine != -1)
			{
				using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					TordeniaMoveOrderLine lineFromTordenia = GetDocLineOfBO(tordeniaBaseEntry, tordeniaBaseLine, true);
					if (lineFromTordenia != null)
					{
						var lineClosed = false;
						// For example, OpenQuantity 10 with quantity 4 leaves 6, so the line
						// becomes PartiallyMoved. With quantity 10 it leaves 0 and the status
						// becomes Closed.
						lineFromTordenia.OpenQuantity = (lineFromTordenia.OpenQuantity - quantity);
						// Whether the line closes is decided by the base rule after the reduction.
						// SetMoveOrderLineStatus runs afterwards, so the move status always
						// follows the new open quantity.
						if (this.CloseLineAfterQuantityReduce(lineFromTordenia))
						{
							this.CloseLine(lineFromTordenia);
							lineClosed = true;
						}
						
						this.SetMoveOrderLineStatus(lineFromTordenia);

						this.UpdateLineOfBO(lineFromTordenia);

						// Reloaded after the line update, so the Lines collection includes the
						// line that may just have closed.
						TordeniaMoveOrder moveOrder = GetBO(lineFromTordenia.DocEntry.Value, true);
						// The document is closed only when this call closed a line and every
						// line's document status is now Closed.
						if (lineClosed)
						{
							bool isMoveOrderClosed = true;
							foreach (var moveOrderLine in moveOrder.Lines)
							{
								if (moveOrderLine.LineStatus != TordeniaDocumentLineStatus.Closed)
								{
									isMoveOrderClosed = false;
									break;
								}
							}

							if (isMoveOrderClosed)
							{
								this.CloseDocument(moveOrder);
							}
						}

						// A header that still reads NothingMoved after a line has moved is saved
						// again.
						if (moveOrder.MoveOrderStatus == TordeniaMoveOrderStatus.NothingMoved)
						{
							this.UpdateBO(moveOrder);
						}
					}
					// When the line is not found, nothing changes but the scope still completes.
					scope.Complete();
				}
			}
		}

		/// <summary>
		/// Errors are appended to the collection rather than thrown, after the base checks. Item
		/// existence, item info and ITRI lookups are each done once per distinct key.
		/// </summary>
		protected override void CheckBO(Collection<FensanixError> errors, TordeniaMoveOrder bo, bool baseDocumentIsClosing)
		{
			base.CheckBO(errors, bo, baseDocumentIsClosing);

			var itemCodes = new Collection<string>();
			var fromLocationCodes = new Collection<string>();
			var toLocationCodes = new Collection<string>();
			var checkedSrcMLUIDs = new Collection<string>();
			var itemCodesInMO = new Collection<string>();
			foreach (TordeniaMoveOrderLine line in bo.Lines)
			{
				if (!itemCodesInMO.Contains(line.ItemCode))
				{
					itemCodesInMO.Add(line.ItemCode);
				}
			}

			var itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
			// Item flags are loaded in one call for every distinct item code on the order, and are
			// read from this cache for each non-MasterLuid line below.
			var itemCache = itemProvider.GetCachedItemInfoInDictionary(itemCodesInMO);

			var itriProv = new TordeniaItemTransactionalInfoProvider(Connection);
			var itriDict = new TordeniaDictionary<int, TordeniaItemTransactionalInfo>();


			var waProv = new TordeniaOseWarehouseAutomationProvider(Connection);
			var waLocations = new List<string>();
			// Maps a location code to the warehouse automation codes it belongs to. Each
			// automation maps its own code to itself, and its output location maps to its code.
			// For example, A and B both with output X give A→[A], B→[B] and X→[A,B].
			var dynamicLocations = new TordeniaDictionary<string, List<string>>();
			var doesMoveOrderOnlyUseOneSourceStorageLocation = false;
			List<string> onlyListOfAllowedSourceStorageLocations = null;
			var allWas = new List<TordeniaOseWarehouseAutomation>();
			waProv.GetBOsByWhereClause(s_log, null, null, false, allWas);
			foreach (var wa in allWas)
			{
				waLocations.Add(wa.Code);

				List<string> locations;
				if (!dynamicLocations.TryGetValue(wa.Code, out locations))
				{
					locations = new List<string>();
					dynamicLocations.Add(wa.Code, locations);
				}
				locations.Add(wa.Code);

				if (!string.IsNullOrEmpty(wa.OutputLocationCode))
				{
					if (!dynamicLocations.TryGetValue(wa.OutputLocationCode, out locations))
					{
						locations = new List<string>();
						dynamicLocations.Add(wa.OutputLocationCode, locations);
					}

					locations.Add(wa.Code);
				}
			}

			try
			{
				// Both warehouses are required for Move and WarehouseTransfer orders. Allowed
				// source locations come from the From warehouse. Allowed destinations are queried
				// with the flag true when the warehouses differ and null when they are the same.
				if (bo.MoveOrderType == TordeniaMoveOrderType.Move || bo.MoveOrderType == TordeniaMoveOrderType.WarehouseTransfer)
				{
					if (String.IsNullOrEmpty(bo.FromTordeniaWhsCode))
					{
						errors.Add(FensanixErrors.WarehouseNotFilledIn(s_log, "From warehouse", bo.DocEntry == null ? "New object" : bo.DocEntry.Value.ToString(), "Move order"));
					}

					if (String.IsNullOrEmpty(bo.ToTordeniaWhsCode))
					{
						errors.Add(FensanixErrors.WarehouseNotFilledIn(s_log, "To warehouse", bo.DocEntry == null ? "New object" : bo.DocEntry.Value.ToString(), "Move order"));
					}


					string locationQuery = SboCommands.GetAllLocationsForMoveOrders(bo.FromTordeniaWhsCode, null, null, null, Connection.DbTool);
					using (var rs = SboRecordsetHelper.RunQuery(s_log, locationQuery, Connection))
					{
						while (!rs.EoF)
						{
							fromLocationCodes.Add(rs.GetTypedValue<string>("Code"));

							rs.MoveNext();
						}
					}
					locationQuery = SboCommands.GetAllLocationsForMoveOrders(bo.FromTordeniaWhsCode, bo.FromTordeniaWhsCode != bo.ToTordeniaWhsCode ? true : (bool?)null, bo.ToTordeniaWhsCode, null, Connection.DbTool);
					using (var rs = SboRecordsetHelper.RunQuery(s_log, locationQuery, Connection))
					{
						while (!rs.EoF)
						{
							toLocationCodes.Add(rs.GetTypedValue<string>("Code"));

							rs.MoveNext();
						}
					}
				}

				// Tracks the first non-MasterLuid line's destination so later lines can be
				// compared with it. A missing destination LUID is normalized to -1, so null
				// matches null. An empty destination does not become the reference: for
				// destinations "", "L1", "L2" the reference becomes "L1", and "L2" is reported.
				string destStorLocNotLuId = null;
				int? destLuId = null;
				var itemLuIDs = new List<int>();
				foreach (TordeniaMoveOrderLine line in bo.Lines)
				{
					if (!string.IsNullOrEmpty(line.ItemCode) && !itemCodes.Contains(line.ItemCode))
					{
						// Each distinct item code is checked for existence only once, and a
						// missing item is reported once.
						bool exists = TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(TordeniaItem), line.ItemCode);
						if (!exists)
						{
							errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, line.ItemCode));
						}
						itemCodes.Add(line.ItemCode);
					}

					if (bo.MoveOrderType == TordeniaMoveOrderType.Move || bo.MoveOrderType == TordeniaMoveOrderType.WarehouseTransfer)
					{
						if (line.SourceMasterLogisticUnitIdentKey != null && line.StockLevel != TordeniaMoveOrderStockLevel.MasterLuid)
						{
							errors.Add(FensanixErrors.MoveOrderSourceMasterLUIDNotAllowedForStockLevel(s_log, line.SourceMasterLogisticUnitIdentKey.Value));
						}

						// A MasterLuid line must carry the source master LUID and leave every
						// other field empty. A Quantity of zero or less passes, and each master
						// LUID may appear on only one line.
						if (line.StockLevel == TordeniaMoveOrderStockLevel.MasterLuid)
						{
							if (line.SourceMasterLogisticUnitIdentKey == null)
							{
								errors.Add(FensanixErrors.MoveOrderSourceMasterLUIDMandatory(s_log, line.LineNum == null ? -1 : line.LineNum.Value));
							}
							else
							{
								if (!String.IsNullOrEmpty(line.ItemCode))
								{
									errors.Add(FensanixErrors.MoveOrderMasterLUIDFieldShouldBeEmpty(s_log, line.SourceMasterLogisticUnitIdentKey.Value, "ItemCode"));
								}
								if (!string.IsNullOrEmpty(line.SourceStorageLocationCode))
								{
									errors.Add(FensanixErrors.MoveOrderMasterLUIDFieldShouldBeEmpty(s_log, line.SourceMasterLogisticUnitIdentKey.Value, "SrcStorLocCode"));
								}

								if (line.ItemTransactionalInfoKey != null)
								{
									errors.Add(FensanixErrors.MoveOrderMasterLUIDFieldShouldBeEmpty(s_log, line.SourceMasterLogisticUnitIdentKey.Value, "ItemTransactionalInfoKey"));
								}
								if (line.SourceLogisticUnitIdentKey != null)
								{
									errors.Add(FensanixErrors.MoveOrderMasterLUIDFieldShouldBeEmpty(s_log, line.SourceMasterLogisticUnitIdentKey.Value, "SrcLogUnitIdentKey"));
								}
								if (line.DestinationLogisticUnitIdentKey != null)
								{
									errors.Add(FensanixErrors.MoveOrderMasterLUIDFieldShouldBeEmpty(s_log, line.SourceMasterLogisticUnitIdentKey.Value, "DestLogUnitIdentKey"));
								}
								if (line.Quantity > 0)
								{
									errors.Add(FensanixErrors.MoveOrderMasterLUIDFieldShouldBeEmpty(s_log, line.SourceMasterLogisticUnitIdentKey.Value, "Quantity"));
								}
								if (!String.IsNullOrEmpty(line.QualityStatusCode))
								{
									errors.Add(FensanixErrors.MoveOrderMasterLUIDFieldShouldBeEmpty(s_log, line.SourceMasterLogisticUnitIdentKey.Value, "QualityStatusCode"));
								}
								if (itemLuIDs.Contains(line.SourceMasterLogisticUnitIdentKey.Value))
								{
									errors.Add(FensanixErrors.MoveOrderDuplicatedMasterLUID(s_log, line.SourceMasterLogisticUnitIdentKey.Value));
								}
								else
								{
									itemLuIDs.Add(line.SourceMasterLogisticUnitIdentKey.Value);
								}
							}
						}
						else
						{
							// The source location is mandatory only at Detail stock level. A
							// filled source must still be among the From warehouse locations.
							if (String.IsNullOrEmpty(line.SourceStorageLocationCode) && line.StockLevel == TordeniaMoveOrderStockLevel.Detail)
							{
								errors.Add(FensanixErrors.LocationIsRequired(s_log, "Source location", bo.DocEntry == null ? "New object" : bo.DocEntry.Value.ToString(), "Move order", line.LineNum));
							}

							if (!String.IsNullOrEmpty(line.SourceStorageLocationCode) && !fromLocationCodes.Contains(line.SourceStorageLocationCode))
							{
								errors.Add(FensanixErrors.LocationNotAllowed(s_log, "Source location", bo.DocEntry == null ? "New object" : bo.DocEntry.Value.ToString(), "Move order", line.LineNum));
							}

							if (!String.IsNullOrEmpty(line.DestinationStorageLocationCode) && !toLocationCodes.Contains(line.DestinationStorageLocationCode))
							{
								errors.Add(FensanixErrors.LocationNotAllowed(s_log, "Destination location", bo.DocEntry == null ? "New object" : bo.DocEntry.Value.ToString(), "Move order", line.LineNum));
							}

							if (String.IsNullOrEmpty(destStorLocNotLuId))
							{
								destStorLocNotLuId = line.DestinationStorageLocationCode;
							}
							else
							{
								if (destStorLocNotLuId != line.DestinationStorageLocationCode)
								{
									errors.Add(FensanixErrors.AllDestinationLocationsShouldBeTheSame(s_log, bo.DocEntry));
								}
							}

							if (destLuId == null)
							{
								destLuId = line.DestinationLogisticUnitIdentKey ?? -1;
							}
							else
							{
								if (destLuId != (line.DestinationLogisticUnitIdentKey ?? -1))
								{
									errors.Add(FensanixErrors.AllDestinationLUIDsShouldBeTheSame(s_log, bo.DocEntry));
								}
							}

							// Items with a batch number, a second batch number or a best-before
							// date need an ITRI at Detail level. Items with none of these may not
							// have an ITRI at any level.
							if (line.StockLevel == TordeniaMoveOrderStockLevel.Detail && (itemCache[line.ItemCode].HasBatchnumber || itemCache[line.ItemCode].HasSecondBatchNumber || itemCache[line.ItemCode].HasBestBeforeDate))
							{
								if (line.ItemTransactionalInfoKey == null)
								{
									errors.Add(FensanixErrors.ItriShouldBeSetForStockLevelDetail(s_log, line.LineNum));
								}
							}

							if (!itemCache[line.ItemCode].HasBatchnumber && !itemCache[line.ItemCode].HasSecondBatchNumber && !itemCache[line.ItemCode].HasBestBeforeDate)
							{
								if (line.ItemTransactionalInfoKey != null)
								{
									errors.Add(FensanixErrors.ItriCannotBeSet(s_log, line.LineNum));
								}
							}

							if (line.ItemTransactionalInfoKey != null)
							{
								// Each ITRI key is fetched once. A key that is not found is stored
								// as null and reported with an empty owner item code.
								if (!itriDict.ContainsKey(line.ItemTransactionalInfoKey.Value))
								{
									itriDict.Add(line.ItemTransactionalInfoKey.Value, itriProv.GetBO(line.ItemTransactionalInfoKey.Value));
								}
								if (itriDict[line.ItemTransactionalInfoKey.Value] == null || itriDict[line.ItemTransactionalInfoKey.Value].ItemCode != line.ItemCode)
								{
									errors.Add(FensanixErrors.ItriDoesNotBelongToItem(s_log, line.ItemCode, line.ItemTransactionalInfoKey.Value, itriDict[line.ItemTransactionalInfoKey.Value] == null ? "" : itriDict[line.ItemTransactionalInfoKey.Value].ItemCode));
								}
							}
						}

						// Warehouse transfers may use a warehouse automation location as neither
						// source nor destination.
						if(bo.MoveOrderType == TordeniaMoveOrderType.WarehouseTransfer)
						{
							if(waLocations.Contains(line.SourceStorageLocationCode) || waLocations.Contains(line.DestinationStorageLocationCode))
							{
								errors.Add(FensanixErrors.WhsTransferOrderDoesNotAllowMoveToFromWALocation(s_log, bo.DocEntry.HasValue ? bo.DocEntry.Value : -1));
							}
						}
					}
					// Applies to every order type. Sources that are automation or output locations
					// narrow a shared candidate list of automation codes by intersection. A source
					// outside the map sets the one-location flag. Mixing the two kinds is
					// reported, but several different plain source locations are not reported
					// here. For example, X gives [A,B], then A gives [A], then B gives [] and an
					// error.
					if (!string.IsNullOrEmpty(line.SourceStorageLocationCode))
					{
						List<string> locations;
						if (dynamicLocations.TryGetValue(line.SourceStorageLocationCode, out locations))
						{
							if (doesMoveOrderOnlyUseOneSourceStorageLocation)
							{
								errors.Add(FensanixErrors.AllMoveOrderLinesShouldHaveTheSameSourceStorageLocation(s_log, bo.DocEntry));
							}
							else if (onlyListOfAllowedSourceStorageLocations == null)
							{
								// This takes the list stored in dynamicLocations. Later narrowing
								// builds new lists, so the map itself is not changed.
								onlyListOfAllowedSourceStorageLocations = locations;
							}
							else
							{
								var tmpAllowedList = new List<string>();
								foreach (var allowed in locations)
								{
									if (onlyListOfAllowedSourceStorageLocations.Contains(allowed))
									{
										tmpAllowedList.Add(allowed);
									}
								}
								onlyListOfAllowedSourceStorageLocations = tmpAllowedList;
								if (tmpAllowedList.Count < 1)
								{
									errors.Add(FensanixErrors.AllMoveOrderLinesShouldHaveTheSameSourceStorageLocation(s_log, bo.DocEntry));
								}
							}
						}
						else
						{
							if (!doesMoveOrderOnlyUseOneSourceStorageLocation)
							{
								doesMoveOrderOnlyUseOneSourceStorageLocation = true;
								if (onlyListOfAllowedSourceStorageLocations != null)
								{
									errors.Add(FensanixErrors.AllMoveOrderLinesShouldHaveTheSameSourceStorageLocation(s_log, bo.DocEntry));
								}
							}
						}
					}
				}

				// Each line's source LUID must equal its destination LUID, with null equal to
				// null. From the second line on, every source LUID must be filled and match the
				// first line's, and every destination LUID must match the first line's. The first
				// mismatch stops validation, so a single line with a null source passes this part.
				if (bo.MoveLogUnitIn1Time == TordeniaMoveInOneTime.CanBeInOneTime || bo.MoveLogUnitIn1Time == TordeniaMoveInOneTime.MustBeMovedInOneTime)
				{
					if (bo.Lines.Count > 0)
					{
						int? totalSrcLogUnitId = null;
						int? totalDestLogUnitId = null;
						for (int i = 0; i < bo.Lines.Count; i++)
						{
							var line = bo.Lines[i];

							if (!line.SourceLogisticUnitIdentKey.Equals(line.DestinationLogisticUnitIdentKey))
							{
								errors.Add(FensanixErrors.SrcLogUnitIDNotEqualDestLogUnitID(s_log, line.SourceLogisticUnitIdentKey, line.DestinationLogisticUnitIdentKey));
							}

							if (i == 0)
							{
								totalSrcLogUnitId = line.SourceLogisticUnitIdentKey;
								totalDestLogUnitId = line.DestinationLogisticUnitIdentKey;
							}
							else
							{
								if (line.SourceLogisticUnitIdentKey == null || !totalSrcLogUnitId.Equals(line.SourceLogisticUnitIdentKey))
								{
									errors.Add(FensanixErrors.AllSrcLogUnitIDsAreNotEqualOrNotFilledIn(s_log, bo.DocEntry));
									return;
								}
								if (!totalDestLogUnitId.Equals(line.DestinationLogisticUnitIdentKey))
								{
									errors.Add(FensanixErrors.AllDestLogUnitCodesAreNotEqual(s_log, bo.DocEntry));
									return;
								}
							}
						}
					}
				}
			}
			finally
			{
				// Runs even on the early returns above or on an exception, so every ITRI fetched
				// during validation is disposed.
				if (itriDict != null)
				{
					foreach (var itri in itriDict.Values)
					{
						itri?.Dispose();
					}
				}
			}
		}
		#endregion

		#region Indirect Methods

		/// <summary>
		/// The generator parameters come from the same "PARGEN" code that names its extension. A
		/// missing generator makes the call do nothing, silently.
		/// </summary>
		public void GeneratePutAwayReceiveFromWhs(int stockTransferDocEntry, int priority, DateTime? dueDate, bool checkForExisting, string currentLocation)
		{
			var pGenProv = new TordeniaParameterValueProvider(Connection);
			var parameters = pGenProv.GetParameterValuesAsDictionary("PARGEN", true, true, true, true);

			var putAwayGenerator = GetPutAwayReceiveFromWhsGenerator();
			putAwayGenerator?.GeneratePutAwayForReceiveFromWhs(parameters, stockTransferDocEntry, priority, dueDate, checkForExisting, currentLocation);
		}

		public void GeneratePutAwayOrder(int purchaseDeliveryNoteDocEntry, int priority, DateTime? dueDate, bool checkForExisting, string currentLocation)
		{
			// When no generator type could be resolved, the null-conditional call does nothing.
			var putAwayGenerator = GetPutAwayOrderGenerator();
			putAwayGenerator?.GeneratePutAwayOrdersUsingPurchaseDeliveryNote(purchaseDeliveryNoteDocEntry, priority, dueDate, checkForExisting, currentLocation);
		}

		public void GeneratePutAwayProduction(int productionReceiptDocEntry, int priority, DateTime? dueDate, bool checkForExisting, string currentLocation)
		{
			// When no generator type could be resolved, the null-conditional call does nothing.
			var putAwayGenerator = GetPutAwayProductionGenerator();
			putAwayGenerator?.GeneratePutAwayOrdersUsingProductionReceipt(productionReceiptDocEntry, priority, dueDate, checkForExisting, currentLocation);
		}

		public static string GetQueryGetAllMoveOrderLines(int? moveKey, CultureInfo cultureInfo, DbTool dbTool)
		{
			return SboCommands.GetQueryGetAllMoveOrderLines(moveKey, cultureInfo, dbTool);
		}


		public static string GetQueryGetAllMoveOrderLinesFromInventory(Collection<int> inventoryKeys, CultureInfo cultureInfo, DbTool dbTool)
		{
			return SboCommands.GetQueryGetAllMoveOrderLinesFromInventory(inventoryKeys, cultureInfo, dbTool);
		}

		public override void CloseDocument(TordeniaMoveOrder document)
		{
			Validate.IsNotNull(document, "document");

			// The header move status is set before the base close, so it is saved together with
			// the closed document.
			document.MoveOrderStatus = TordeniaMoveOrderStatus.Closed;
			base.CloseDocument(document);
		}

		public void CloseMoveOrderLine(TordeniaMoveOrderLine line)
		{
			CloseLine(line);
		}

		protected override void CloseLine(TordeniaMoveOrderLine line)
		{
			// The line's move status is set to Closed before the base rule closes the document
			// line.
			if (line.MoveOrderLineStatus != TordeniaMoveOrderStatus.Closed)
			{
				line.MoveOrderLineStatus = TordeniaMoveOrderStatus.Closed;
			}

			base.CloseLine(line);
		}

		/// <summary>
		/// Errors never propagate from here. Per-file failures are recorded in the interface
		/// monitor, and any other failure is logged and ends the run, skipping the remaining files.
		/// </summary>
		public void ImportMoveOrder(int? intfLogDocEntry)
		{
			string errorPath;

			try
			{
				var conn = Connection;

				var cfgProv = new TordeniaConfigProvider(conn);
				var cfg = cfgProv.GetBO("IM_I_PTH");

				var conProv = new TordeniaConvertorProvider(conn);
				IConvertor convertor = conProv.GetConvertor(cfg.ConvertorCode);

				// The convertor chosen by the input path config is reused to convert the archive
				// and error path values.
				var inputPath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));

				cfg = cfgProv.GetBO("IM_I_A_P");
				var archivedPath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));

				cfg = cfgProv.GetBO("IM_I_E_P");
				errorPath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));

				var intf = GetTordeniaMoveOrderInterface(conn);

				// Creates the folders if they are missing, so they exist before files are listed
				// or moved.
				Directory.CreateDirectory(inputPath);
				Directory.CreateDirectory(archivedPath);
				Directory.CreateDirectory(errorPath);


				// For reprocessing, the placeholder only makes the loop run once. The real file is
				// taken from the monitor entry and the error folder.
				foreach (string file in intfLogDocEntry == null ? intf.GetFiles(inputPath) : new string[]{"REPROCESSING"})
				{
					var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
					TordeniaInterfaceMonitor intfMon = null;
					var fi = new FileInfo(file);

					// Creating or loading the monitor entry runs in its own transaction. intfMon
					// and fi are assigned inside the delegate and used after it.
					conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection conn1, object[] args)
					{
						if (intfLogDocEntry == null)
						{
							intfMon = intfMonProv.GetNewBO();
							intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
							intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
							intfMon.InterfaceTypeCode = "TORDENIA_MOHE";
							intfMon.FileName = fi.Name;
							intfMonProv.AddBO(intfMon);
						}
						else
						{
							intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
							fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
							// The retry count is only raised in memory here. It is saved by the
							// UpdateBO call at the end of the loop body.
							intfMon.NumberOfRetries = intfMon.NumberOfRetries + 1;
						}

						return true;
					});

					// Separates failures before and after the import. A later failure, such as
					// moving the file, leaves the entry Processed but adds an Error line.
					bool imported = false;
					try
					{
						Collection<int> linkedDocEntries = null;
						base.Connection.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
						{
							linkedDocEntries = intf.ImportMoveOrder(fi.FullName, connInDelegate);
							return true;
						});
						imported = true;

						if (linkedDocEntries != null)
						{
							// A linked document is recorded only when exactly one was created, and
							// the same value is stored as both entry and number.
							if (linkedDocEntries.Count == 1)
							{
								intfMon.LinkedDocEntry = linkedDocEntries[0];
								intfMon.LinkedDocNum = linkedDocEntries[0];
							}
						}

						intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
						var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
						intfMonLine.CreateDateTime = DateTime.Now;
						intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

						string destFileName = Path.Combine(archivedPath, fi.Name);

						// A missing input file goes through the error path, where the entry stays
						// Processed because the move order was imported.
						if(File.Exists(fi.FullName))
						{
							File.Move(fi.FullName, destFileName);
						}
						else
						{
							throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
						}
					}
					catch (Exception ex)
					{
						// The file is moved to the error folder so it is not picked up from the
						// input folder again. If that also fails, the inner catch adds a second
						// error line with ex2's message.
						s_log.Error(string.Empty, ex);
						try
						{
							intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
							var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
							intfMonLine.CreateDateTime = DateTime.Now;
							intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
							intfMonLine.Message = SboProvider.GetErrorMessage(ex);

							string destFileName = Path.Combine(errorPath, fi.Name);
							if(File.Exists(fi.FullName))
							{
								File.Move(fi.FullName, destFileName);
							}
							else
							{
								throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
							}
						}
						catch (Exception ex2)
						{
							s_log.Error(string.Empty, ex2);
							intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
							var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
							intfMonLine.CreateDateTime = DateTime.Now;
							intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
							intfMonLine.Message = ex2.Message;
						}
					}

					// The monitor entry is saved in its own transaction after both success and a
					// handled failure.
					base.Connection.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection conn1, object[] args)
					{
						intfMonProv.UpdateBO(intfMon);
						return true;
					});
				}
			}
			catch (Exception ex)
			{
				s_log.Error(string.Empty, ex);
				return;
			}
		}

		/// <summary>
		/// Works like the controller lookup but logs instead of throwing. A missing or unloadable
		/// type leaves the field null, and Activator.CreateInstance(null) then throws
		/// ArgumentNullException, which ImportMoveOrder's outer catch logs.
		/// </summary>
		private static ITordeniaMoveOrderInterface GetTordeniaMoveOrderInterface(TordeniaDbConnection conn)
		{
			if (s_tordeniaMoveOrderInterface == null)
			{
				lock (s_log)
				{
					if (s_tordeniaMoveOrderInterface == null)
					{
						var moInterfaceProperty = new TordeniaPropertyProvider(conn).GetBO("IPMXMO");

						using (var extension = new TordeniaExtensionProvider(conn).GetBO(moInterfaceProperty.ExtensionCode))
						{
							if (extension != null)
							{
								var assemblyName = extension.Type;
								s_tordeniaMoveOrderInterface = Type.GetType(assemblyName);
								if (s_tordeniaMoveOrderInterface == null)
								{
									s_log.ErrorFormat("The controller of type '{0}' can NOT be found.", assemblyName);
								}

							}
							else
							{
								s_log.ErrorFormat("Move order interface: No controller is set.");
							}
						}
					}
				}
			}

			return (ITordeniaMoveOrderInterface)Activator.CreateInstance(s_tordeniaMoveOrderInterface);
		}

		public void CreateReplenishOrders()
		{
			CreateReplenishOrders(null);
		}

		/// <summary>
		/// The parameterless overload passes null. The generator call is skipped silently when
		/// either the generator or its parameters are null.
		/// </summary>
		public void CreateReplenishOrders(List<string> locationCodes)
		{
			var generator = GetReplenishmentGenerator();
			var parameters = GetParametersReplenishmentGenerator();
			if (generator != null && parameters != null)
			{
				generator.CreateReplenishOrders(parameters, locationCodes);
			}
		}

		/// <summary>
		/// Resolves the type from the "REPLGE" property and its extension, caches it statically and
		/// retries on the next call after a failure. Each call returns a new generator bound to
		/// this provider's connection.
		/// </summary>
		public IReplenishmentGenerator GetReplenishmentGenerator()
		{
			if (s_replenishmentGeneratorType == null)
			{
				lock (this)
				{
					if (s_replenishmentGeneratorType == null)
					{
						var replPgenProperty = new TordeniaPropertyProvider(Connection).GetBO("REPLGE");

						using (var extension = new TordeniaExtensionProvider(Connection).GetBO(replPgenProperty.ExtensionCode))
						{
							if (extension != null)
							{
								var assemblyName = extension.Type;
								s_replenishmentGeneratorType = Type.GetType(assemblyName);
								if (s_replenishmentGeneratorType == null)
								{
									s_log.ErrorFormat("Replenishment generator - The generator of type '{0}' can NOT be found.", assemblyName);
								}
							}
							else
							{
								s_log.ErrorFormat("Replenishment generator - No replenishment generator is set.");
							}
						}
					}
				}
			}

			if (s_replenishmentGeneratorType != null)
			{
				var replenishmentGenerator = (IReplenishmentGenerator)Activator.CreateInstance(s_replenishmentGeneratorType);
				replenishmentGenerator.Connection = Connection;
				return replenishmentGenerator;
			}

			return null;
		}

		public TordeniaDictionary<string, TordeniaParameterValue> GetParametersReplenishmentGenerator()
		{
			return new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary("REPLGE", true, true, true, true);
		}

		/// <summary>
		/// One scope covers all closes. A failing order is logged and skipped, and the scope still
		/// completes.
		/// </summary>
		public void CloseAllOpenReplenismentOrders(List<string> locationCodes)
		{
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				var query = SboCommands.GetQueryGetAllOpenNotMovedReplenishOrders(locationCodes, Connection.DbCultureInfo);
				using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
				{
					while (!rs.EoF)
					{
						try
						{
							using (var mo = GetBO(rs.GetTypedValue<int>("DocEntry")))
							{
								if (mo != null)
								{
									CloseDocument(mo);
								}
							}
						}
						catch (Exception ex)
						{
							s_log.Error(string.Format("Could not close replenish move-order {0}", rs["DocEntry"]), ex);
						}
						finally
						{
							// The row advances in finally, so a failing order cannot stall the
							// loop on the same row.
							rs.MoveNext();
						}
					}
				}
				scope.Complete();
			}
		}

		/// <summary>
		/// Uses the same close loop as CloseAllOpenReplenismentOrders, with orders selected by the
		/// void query and no location filter.
		/// </summary>
		public void CloseVoidReplenismentOrders()
		{
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				var query = SboCommands.GetQueryGetVoidReplenishOrders(Connection.DbTool);
				using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
				{
					while (!rs.EoF)
					{
						try
						{
							using (var mo = GetBO(rs.GetTypedValue<int>("DocEntry")))
							{
								if (mo != null)
								{
									CloseDocument(mo);
								}
							}
						}
						catch (Exception ex)
						{
							s_log.Error(string.Format("Could not close replenish move-order {0}", rs["DocEntry"]), ex);
						}
						finally
						{
							rs.MoveNext();
						}
					}
				}
				scope.Complete();
			}
		}

		public void CreateReplenishmentOrdersForPickedLocations(List<int> pickListDocEntries)
		{
			// Source locations are collected as returned, duplicates included. An empty result is
			// passed on as an empty list, not as null.
			var locationCodes = new List<string>();
			var query = SboCommands.GetPickedLocationsForPickLists(pickListDocEntries, Connection.DbTool);
			using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
			{
				while (!rs.EoF)
				{
					locationCodes.Add(rs.GetTypedValue<string>("SrcStorLocCode"));
					rs.MoveNext();
				}
			}

			CreateReplenishOrders(locationCodes);
		}

		/// <summary>
		/// Resolves the "PARGEN" extension type in the same way as GetReplenishmentGenerator,
		/// returning null when it cannot be resolved.
		/// </summary>
		public IPutAwayReceiveFromWhsGenerator GetPutAwayReceiveFromWhsGenerator()
		{
			if (s_putAwayReceiveFromWhsGeneratorType == null)
			{
				lock (this)
				{
					if (s_putAwayReceiveFromWhsGeneratorType == null)
					{
						var replPgenProperty = new TordeniaPropertyProvider(Connection).GetBO("PARGEN");

						using (var extension = new TordeniaExtensionProvider(Connection).GetBO(replPgenProperty.ExtensionCode))
						{
							if (extension != null)
							{
								var assemblyName = extension.Type;
								s_putAwayReceiveFromWhsGeneratorType = Type.GetType(assemblyName);
								if (s_putAwayReceiveFromWhsGeneratorType == null)
								{
									s_log.ErrorFormat("Put away for receive from warehouse generator - The generator of type '{0}' can NOT be found.", assemblyName);
								}
							}
							else
							{
								s_log.ErrorFormat("Put away for receive from warehouse generator - No generator is set.");
							}
						}
					}
				}
			}

			if (s_putAwayReceiveFromWhsGeneratorType != null)
			{
				var putAwayGenerator = (IPutAwayReceiveFromWhsGenerator)Activator.CreateInstance(s_putAwayReceiveFromWhsGeneratorType);
				putAwayGenerator.Connection = Connection;
				return putAwayGenerator;
			}

			return null;
		}

		/// <summary>
		/// Resolves the "PAPGEN" extension type in the same way, returning null when no generator
		/// type is available.
		/// </summary>
		public IPutAwayProductionGenerator GetPutAwayProductionGenerator()
		{
			if (s_putAwayProductionGeneratorType == null)
			{
				lock (this)
				{
					if (s_putAwayProductionGeneratorType == null)
					{
						var productionPutAwayGeneratorProperty = new TordeniaPropertyProvider(Connection).GetBO("PAPGEN");

						using (var extension = new TordeniaExtensionProvider(Connection).GetBO(productionPutAwayGeneratorProperty.ExtensionCode))
						{
							if (extension != null)
							{
								var assemblyName = extension.Type;
								s_putAwayProductionGeneratorType = Type.GetType(assemblyName);
								if (s_putAwayProductionGeneratorType == null)
								{
									s_log.ErrorFormat("Put away for production generator - The generator of type '{0}' can NOT be found.", assemblyName);
								}
							}
							else
							{
								s_log.ErrorFormat("Put away for production generator - No generator is set.");
							}
						}
					}
				}
			}

			if (s_putAwayProductionGeneratorType != null)
			{
				var putAwayGenerator = (IPutAwayProductionGenerator)Activator.CreateInstance(s_putAwayProductionGeneratorType);
				putAwayGenerator.Connection = Connection;
				return putAwayGenerator;
			}

			return null;
		}

		/// <summary>
		/// Resolves the "PAOGEN" extension type in the same way, returning null when no generator
		/// type is available.
		/// </summary>
		public IPutAwayOrderGenerator GetPutAwayOrderGenerator()
		{
			if (s_putAwayOrderGeneratorType == null)
			{
				lock (this)
				{
					if (s_putAwayOrderGeneratorType == null)
					{
						var replPgenProperty = new TordeniaPropertyProvider(Connection).GetBO("PAOGEN");

						using (var extension = new TordeniaExtensionProvider(Connection).GetBO(replPgenProperty.ExtensionCode))
						{
							if (extension != null)
							{
								var assemblyName = extension.Type;
								s_putAwayOrderGeneratorType = Type.GetType(assemblyName);
								if (s_putAwayOrderGeneratorType == null)
								{
									s_log.ErrorFormat("Put away generator - The generator of type '{0}' can NOT be found.", assemblyName);
								}
							}
							else
							{
								s_log.ErrorFormat("Put away generator - No generator is set.");
							}
						}
					}
				}
			}

			if (s_putAwayOrderGeneratorType != null)
			{
				var putAwayGenerator = (IPutAwayOrderGenerator)Activator.CreateInstance(s_putAwayOrderGeneratorType);
				putAwayGenerator.Connection = Connection;
				return putAwayGenerator;
			}

			return null;
		}

		public void ExportMoveOrderToQueue(DocumentRef moveOrder)
		{
			ExportMoveOrdersToQueue(new List<DocumentRef>() { moveOrder });
		}


		/// <summary>
		/// Enqueues one Add notification per reference, in list order and without removing
		/// duplicates, with the business object provider as source.
		/// </summary>
		public void ExportMoveOrdersToQueue(IList<DocumentRef> moveOrders)
		{
			var queueProvider = new TordeniaNotificationQueueProvider(Connection);
			foreach (DocumentRef moveOrderDocRef in moveOrders)
			{
				queueProvider.Enqueue(
					TordeniaNotificationQueueAction.Add, moveOrderDocRef.DocType, moveOrderDocRef.DocEntry.ToString(), TordeniaNotificationQueueSource.BusinessObjectProvider, "");
			}
		}

		/// <summary>
		/// A line matches only when all seven fields are equal, with strings compared ordinally and
		/// null keys equal to null. The first match is returned, otherwise a new line is added to
		/// the order.
		/// </summary>
		public TordeniaMoveOrderLine GetMoveOrderLineForMoveOrder(TordeniaMoveOrder moveOrder, string itemCode, string qualityStatusCode, int? itriKey, string sourceStorageLocationCode, string destinationStorageLocationCode, int? sourceLogisticUnitIdentKey, int? destinationLogisticUnitIdentKey)
		{
			foreach (var line in moveOrder.Lines)
			{
				if (line.ItemCode == itemCode && line.QualityStatusCode == qualityStatusCode && line.ItemTransactionalInfoKey == itriKey && line.SourceStorageLocationCode == sourceStorageLocationCode && line.DestinationStorageLocationCode == destinationStorageLocationCode && line.SourceLogisticUnitIdentKey == sourceLogisticUnitIdentKey && line.DestinationLogisticUnitIdentKey == destinationLogisticUnitIdentKey)
				{
					return line;
				}
			}

			return GetNewAddedLine(moveOrder);
		}

		public void AddOrUpdateMoveOrderLineInMemory(TordeniaMoveOrder mo, string itemCode, TordeniaItemInfo itemInfo, string qualityStatusCode, string sourceStorageLocationCode, string destinationStorageLocationCode, double quantity, int? itri, int? sourceLogisticUnitIdentKey, int? destinationLogisticUnitIdentKey, TordeniaMoveOrderStockLevel? moveOrderStockLevel = null, string uom = null, string uom2 = null)
		{
			var line = GetMoveOrderLineForMoveOrder(mo, itemCode, qualityStatusCode, itri, sourceStorageLocationCode, destinationStorageLocationCode, sourceLogisticUnitIdentKey, destinationLogisticUnitIdentKey);
			// The item code is taken from itemInfo, not from the itemCode used for matching, so
			// the two should agree for later calls to find this line.
			line.ItemCode = itemInfo.ItemCode;
			line.ItemDescription = itemInfo.Description;

			if (!string.IsNullOrEmpty(qualityStatusCode))
			{
				line.QualityStatusCode = qualityStatusCode;
			}

			// Quantities add up. A matched line holding 3 that receives 2 ends with 5.
			line.Quantity = line.Quantity + quantity;
			line.ItemTransactionalInfoKey = itri;
			line.SourceStorageLocationCode = sourceStorageLocationCode;
			line.DestinationStorageLocationCode = destinationStorageLocationCode;
			// Stock level defaults to Detail. Uom and Uom2 are always overwritten, with null when
			// not given, while the quality status code is kept when the argument is empty.
			line.StockLevel = moveOrderStockLevel ?? TordeniaMoveOrderStockLevel.Detail;
			line.SourceLogisticUnitIdentKey = sourceLogisticUnitIdentKey;
			line.DestinationLogisticUnitIdentKey = destinationLogisticUnitIdentKey;
			line.Uom = uom;
			line.Uom2 = uom2;
		}

		public TordeniaMoveOrder CreateMoveOrder(string srcTordeniaWhsCode, string destTordeniaWhsCode, int sequence, string remarks, DateTime dueDate, TordeniaMoveInOneTime? moveLogUnitIn1Time = null)
		{
			TordeniaMoveOrder moveOrder = GetNewBO();
			moveOrder.FromTordeniaWhsCode = srcTordeniaWhsCode;
			moveOrder.ToTordeniaWhsCode = destTordeniaWhsCode;
			// Equal warehouse codes make a Move, and different codes make a WarehouseTransfer. The
			// given sequence replaces the default priority set by GetNewBO.
			moveOrder.MoveOrderType = srcTordeniaWhsCode == destTordeniaWhsCode ? TordeniaMoveOrderType.Move : TordeniaMoveOrderType.WarehouseTransfer;
			moveOrder.Priority = sequence;
			moveOrder.Remarks = remarks;
			moveOrder.DueDate = dueDate;
			// Without a value the move-in-one-time setting keeps whatever GetNewBO left on the new
			// order.
			if (moveLogUnitIn1Time.HasValue)
			{
				moveOrder.MoveLogUnitIn1Time = moveLogUnitIn1Time.Value;
			}
			return moveOrder;
		}


		#endregion
	}
}
