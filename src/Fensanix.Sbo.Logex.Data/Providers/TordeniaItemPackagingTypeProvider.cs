/*
 * Reads, validates, adds and checks deletion of item packaging type records. Every query runs on
 * the Connection property, which the parameterless constructor leaves unset, so it must be
 * assigned before any method runs. Validation collects errors into a caller-supplied collection
 * instead of throwing; only CheckItemPackagingType turns collected errors into an exception. Adds
 * run inside a transaction together with a transaction notification.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public class TordeniaItemPackagingTypeProvider : TordeniaDataInternalKeyProvider<TordeniaItemPackagingType>
	{
		/// <summary>
		/// A single logger shared by all instances; it is passed to every helper call so their
		/// messages are logged under this type.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public TordeniaItemPackagingTypeProvider()
		{
		}

		public TordeniaItemPackagingTypeProvider(TordeniaDbConnection conn)
		{
			Connection = conn;
		}

		/// <summary>
		/// Loads every packaging type object that matches a where clause built from the item code;
		/// an empty collection comes back when none match.
		/// </summary>
		public Collection<TordeniaItemPackagingType> GetPackagingTypesOfItem(string itemCode)
		{
			s_log.DebugFormat("Getting packaging types for item with code '{0}'", itemCode);

			var packagingTypes = new Collection<TordeniaItemPackagingType>();

			var whereClause = SboCommands.GetWhereClauseGetPackagingTypesOfItem(itemCode, Connection.DbCultureInfo);

			TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaItemPackagingType), whereClause, null, false, packagingTypes);

			return packagingTypes;
		}

		/// <summary>
		/// Appends one error per failed rule rather than stopping at the first, so one call can
		/// report several problems; only the report section returns early.
		/// </summary>
		protected override void CheckBO(Collection<FensanixError> errors, TordeniaItemPackagingType bo, bool baseDocumentIsClosing)
		{
			base.CheckBO(errors, bo, baseDocumentIsClosing);

			// The GTIN check digit is validated only when the barcode type is GTIN and a barcode
			// is present; other barcode types are not format-checked.
			if (bo.BarcodeType == TordeniaBarcodeTypes.GTIN && !string.IsNullOrEmpty(bo.Barcode))
			{
				var fensanixErr = GS1DataElementValidator.CheckGTIN(bo.Barcode);
				if (fensanixErr != null)
				{
					errors.Add(fensanixErr);
				}
			}

			if (!TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(TordeniaItem), bo.ItemCode))
			{
				errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, bo.ItemCode));
			}

			//Check that the packaging type is not used as an UOM
			var query = SboCommands.GetQueryGetUomForPackagingType(bo.PackagingTypeCode, bo.ItemCode, Connection.DbCultureInfo, Connection.DbTool);
			using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
			{
				// Any row means this packaging type code already exists as a unit of measure for
				// the same item.
				if (rs.RecordCount > 0)
				{
					errors.Add(FensanixErrors.PackagingTypeAlreadyUsedAsUOM(s_log, bo.ItemCode, bo.PackagingTypeCode));
				}
			}

			if (!string.IsNullOrEmpty(bo.Barcode))
			{
				query = SboCommands.GetQueryGetPackagingTypeForBarcode(bo.InternalKey, bo.Barcode, Connection.DbCultureInfo);
				using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
				{
					if (rs.RecordCount > 0)
					{
						// The error names the item and packaging type codes read from the returned
						// recordset.
						errors.Add(FensanixErrors.DuplicatedBarcodeInItemPackagingType(s_log, bo.Barcode, rs.GetTypedValue<string>("ItemCode"), rs.GetTypedValue<string>("PackagingTypeCode")));
					}
				}

				query = SboCommands.GetQueryGetItemForBarcode(bo.ItemCode, bo.Barcode, Connection.DbCultureInfo, Connection.DbTool);
				using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
				{
					if (rs.RecordCount > 0)
					{
						errors.Add(FensanixErrors.DuplicatedBarcodeInItem(s_log, bo.Barcode, rs.GetTypedValue<string>("ItemCode")));
					}
				}

				query = SboCommands.GetUomGroupAndLinkedPackagingTypesWithQyt(bo.ItemCode, bo.PackagingTypeCode, Connection.DbTool);
				using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
				{
					// No row means the packaging type is not in the item's unit-of-measure group.
					if (rs.RecordCount <= 0)
					{
						errors.Add(FensanixErrors.PackagingTypeNotInUomGroup(s_log, bo.ItemCode, bo.PackagingTypeCode));
					}
					else
					{
						var ugpEntry = rs.GetTypedValue<int>("UgpEntry");
						// A UgpEntry of -1 skips the group comparison, so no quantity or
						// membership error is added.
						if (ugpEntry != -1)
						{
							var uomCode = rs.GetTypedValue<string>("UomCode");
							if (uomCode == bo.PackagingTypeCode)
							{
								var baseQty = rs.GetTypedValue<double>("BaseQty");
								var altQty = rs.GetTypedValue<double>("AltQty");
								// For example, BaseQty 12 and AltQty 1 give 12, which must equal
								// bo.Quantity exactly, since the comparison is plain double
								// equality.
								double quantity = baseQty / altQty;
								if (quantity != bo.Quantity)
									errors.Add(FensanixErrors.PackagingTypeQuantityDoesNotMatchUomGroupDef(s_log, bo.ItemCode, bo.PackagingTypeCode, quantity, bo.Quantity));
							}
							else
							{
								errors.Add(FensanixErrors.PackagingTypeNotInUomGroup(s_log, bo.ItemCode, bo.PackagingTypeCode));
							}
						}
					}
				}
			}

			var repoProvider = new TordeniaReportProvider(Connection);
			// When no report key is set, the report checks are skipped entirely.
			if (bo.ItemLabelReportKey.HasValue)
			{
				using (var itemLabelReport = repoProvider.GetBO(bo.ItemLabelReportKey.Value))
				{
					if (itemLabelReport == null)
					{
						errors.Add(FensanixErrors.ReportNotFoundWithCode(s_log, bo.ItemLabelReportKey.Value));
						// Returning here also skips the copies check, which needs an existing
						// report of the right type.
						return;
					}

					// The comparison is case-sensitive, so a report type of "itm-lbl" is rejected.
					if (string.Compare(itemLabelReport.ReportTypeCode, "ITM-LBL", false, CultureInfo.InvariantCulture) != 0)
					{
						errors.Add(FensanixErrors.ItemLabelReportHasIncorrectReportType(s_log, bo.ItemLabelReportKey.Value));
						return;
					}

					// Zero or a negative copy count is rejected once a label report is set.
					if (bo.ItemLabelReportNumberOfCopies < 1)
					{
						errors.Add(FensanixErrors.ItemLabelOnItemNumberOfCopiesNotCorrect(s_log, bo.ItemCode, bo.PackagingTypeCode));
					}
				}
			}
		}

		/// <summary>
		/// Runs the same rules as CheckBO, with baseDocumentIsClosing false, and throws one
		/// exception holding all collected errors, keyed by the record's InternalKey.
		/// </summary>
		public void CheckItemPackagingType(TordeniaItemPackagingType bo)
		{
			var errors = new Collection<FensanixError>();
			CheckBO(errors, bo, false);
			if (FensanixErrorHelper.HasErrors(errors))
			{
				throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ErrorUpdatingBO(s_log, typeof(TordeniaItemPackagingType).ToString(), Convert.ToString(bo.InternalKey), errors));
			}
		}

		public override string AddBO(TordeniaItemPackagingType bo)
		{
			string recorKey;

			// If the notification throws, Complete is not reached and disposing the scope rolls
			// back the add as well.
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				recorKey = base.AddBO(bo);
				RunTransactionNotification(bo, SboTransactionType.Add);
				scope.Complete();
			}

			return recorKey;
		}

		/// <summary>
		/// Returns the open recordset without disposing it, so the caller owns it and must dispose
		/// it.
		/// </summary>
		public ISboRecordset GetPackagingTypesInfoOfItem(string itemCode)
		{
			s_log.DebugFormat("Getting packaging types for item with code '{0}'", itemCode);

			string query = SboCommands.GetQueryGetItemPackagingTypes(itemCode, Connection.DbCultureInfo);

			return SboRecordsetHelper.RunQuery(s_log, query, Connection);
		}

		/// <inheritdoc/>
		public override Collection<FensanixError> IsDeleteBOValid(TordeniaItemPackagingType bo)
		{
			// Errors are added to the collection returned by the base check, so both sets of
			// errors reach the caller together.
			var parentErrors = base.IsDeleteBOValid(bo);
			var itemAllConnectionProvider = new TordeniaItemAllConnectionsProvider(Connection);

			var itemInfo = itemAllConnectionProvider.GetItemInfo(bo.ItemCode);

			// When no item info is found, no usage error is added and deletion is not blocked by
			// this rule.
			if (itemInfo != null && itemInfo.LowestSellablePackagingType == bo.PackagingTypeCode)
			{
				parentErrors.Add(FensanixErrors.CannotDeleteItemPackagingTypeBecauseItIsUsed(s_log, bo.PackagingTypeCode, bo.ItemCode, nameof(itemInfo.LowestSellablePackagingType)));
			}

			return parentErrors;
		}

		/// <summary>
		/// Gets a TordeniaItemPackagingType record by packaging type code and item code
		/// </summary>
		/// <param name="itemCode">Item code</param>
		/// <param name="packagingTypeCode">Packaging type code</param>
		/// <returns>TordeniaItemPackagingType record</returns>
		public TordeniaItemPackagingType GetPackagingTypeInfoForItemCode(string itemCode, string packagingTypeCode)
		{
			s_log.DebugFormat("Getting all pack info of item with code '{0}'& packagingType {1}", itemCode, packagingTypeCode);

			var query = SboCommands.GetAllPackgingTypeInfoForItemCodeAndPackagingType(itemCode, packagingTypeCode, this.Connection.DbCultureInfo);

			using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
			{
				// Zero rows gives null, one row reloads the full object through GetBO by its
				// InternalKey, and two or more rows throw an exception that carries the row count,
				// for example 2.
				switch (recordSet.RecordCount)
				{
					case 0:
						s_log.DebugFormat("No packaging type found for item with code '{0}' and packaging type code '{1}'", itemCode, packagingTypeCode);
						return null;
					case 1:
						s_log.DebugFormat("Packaging type found for item with code '{0}' and packaging type code '{1}'", itemCode, packagingTypeCode);
						return this.GetBO((int)recordSet["InternalKey"]);
					default:
						s_log.DebugFormat("'{0}' packaging types found for item with code '{1}' and packaging type code '{2}'", recordSet.RecordCount, itemCode, packagingTypeCode);
						throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaItemPackagingType).ToString(), recordSet.RecordCount));
				}
			}
		}

	}
}
