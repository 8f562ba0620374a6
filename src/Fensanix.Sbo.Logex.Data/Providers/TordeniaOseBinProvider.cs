/*
 * Manages bins, which are storage locations that can be limited to a set of items, each with its
 * own minimum, maximum and replenish quantity. New bins start as free locations. Validation runs
 * the base checks first and then adds bin-specific errors: stock on the bin with a different
 * quality status, unknown or repeated item codes, and inconsistent limits. The placement check
 * uses the base rule first, and for fixed bins it then compares current stock plus the incoming
 * quantity with the item's maximum. Copying moves the bin flags and rebuilds the item lines
 * through GetNewBinItem so that every line belongs to the destination.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Collections.Generic;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public class TordeniaOseBinProvider : TordeniaOseStorageLocationBaseProvider<TordeniaOseBin>
	{
		#region Public Methods
		public TordeniaOseBinProvider() { }

		public TordeniaOseBinProvider(TordeniaDbConnection conn) : base()
		{
			// Connection is assigned after base() runs, and CheckBO and
			// CanItemBeStoredOnStorageLocation build their helper providers from it.
			Connection = conn;
		}

		public TordeniaOseStorageItem GetNewBinItem(TordeniaOseBin bin)
		{
			TordeniaOseStorageItem item = GetNewMasterDataLine<TordeniaOseStorageItem>(bin);
			item.IsChanged = true;
			return item;
		}

		public override TordeniaOseBin GetNewBO()
		{
			TordeniaOseBin bo = base.GetNewBO();
			// Default bin type is free location
			bo.IsFixedItem = false;
			return bo;
		}
		#endregion

		protected override void CheckBO(Collection<FensanixError> errors, TordeniaOseBin bo, bool baseDocumentIsClosing)
		{
			base.CheckBO(errors, bo, baseDocumentIsClosing);

			TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);

			// Only bins with a quality status are queried, and any returned row adds one error for
			// the whole bin.
			if (!string.IsNullOrEmpty(bo.QualityStatusCode))
			{
				string sqlQuery = SboCommands.GetStockForLocationWithDifferentQualityStatus(
					bo.Code, 
					bo.QualityStatusCode,
					Connection.DbTool);
				using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, sqlQuery, Connection))
				{
					if (recordset.RecordCount > 0)
					{
						errors.Add(FensanixErrors.LocationHasStockWithQualityStatusThatIsNotAllowed(s_log, bo.Code));
					}
				}
			}

			// itemCodes holds the codes seen so far, so the item lookup runs once per distinct
			// code and each repeat adds a duplicate error instead; Contains here compares
			// case-sensitively.
			List<string> itemCodes = new List<string>();
			foreach (TordeniaOseStorageItem item in bo.Items)
			{
				if (!itemCodes.Contains(item.ItemCode))
				{
					itemCodes.Add(item.ItemCode);
					if (itemProvider.GetCachedItemInfo(item.ItemCode) == null)
					{
						errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, item.ItemCode));
					}
				}
				else
				{
					errors.Add(FensanixErrors.BinItemAlreadyAdded(s_log, bo.Code, item.ItemCode));
				}
				
				if (item.MinimumNumberOfItems > item.MaximumNumberOfItems)
				{
					errors.Add(FensanixErrors.MinimumQuantityLargerThanMaximumQuantity(s_log, item.ItemCode));
				}

                // For example, minimum 10 with replenish 5 and maximum 12 gives 12 < 15, so this
                // error is added; minimum 15 with maximum 12 fails both this check and the
                // previous one, adding two errors.
                if (item.MaximumNumberOfItems < item.MinimumNumberOfItems + item.NumberOfItemsToReplenish)
                {
                    errors.Add(FensanixErrors.MinimumAndReplenishQuantityLargerThanMaximumQuantity(s_log, item.ItemCode));
                }
			}
		}

		public override bool CanItemBeStoredOnStorageLocation(TordeniaOseStorageLocationBase storageLocation, string itemCode, TordeniaStorageLocationCanItemBeStoredInfo itemQuantityItriKeysBatchNums)
		{
			bool retVal = base.CanItemBeStoredOnStorageLocation(storageLocation, itemCode, itemQuantityItriKeysBatchNums);
			if (retVal == false)
			{
				return false;
			}

			Validate.IsOfType(storageLocation, "StorageLocationObject", typeof(TordeniaOseBin));
			TordeniaOseBin bin = storageLocation as TordeniaOseBin;
			// A free bin accepts any item that the base rule allows.
			if (bin.IsFixedItem == false)
			{
				s_log.DebugFormat("The item with code '{0}' can be stored on bin with code '{1}' because the bin is not fixed for an item.", itemCode, bin.Code);
				return true;
			}

			TordeniaInventoryProvider invProvider = new TordeniaInventoryProvider(Connection);

			foreach (TordeniaOseStorageItem binItem in bin.Items)
			{
				if (string.Compare(itemCode, binItem.ItemCode, StringComparison.OrdinalIgnoreCase) == 0)
				{
					// Stock is read for this item on this location code only, with the other
					// filters passed as null or false.
					double stockOnBin =
						invProvider.GetStockQuantity(
							itemCode,
							null,
							false,
							null,
							null,
							storageLocation.Code);

					// For example, 40 on the bin plus 15 incoming with maximum 50 gives 55, so the
					// item is refused; 35 on the bin gives exactly 50 and is accepted.
					if (stockOnBin + itemQuantityItriKeysBatchNums.Quantity <= binItem.MaximumNumberOfItems)
					{
						s_log.DebugFormat("The item with code '{0}' can be stored on bin with code '{1}' because item is allowed on the bin.", itemCode, bin.Code);
						return true;
					}

					s_log.DebugFormat("The item with code '{0}' can NOT be stored on bin with code '{1}' because the maximum quantity will be exceeded", itemCode, bin.Code);
					// Breaking at the first matching line means later lines with the same code are
					// not tried; control falls through to the final log message and false.
					break;
				}
			}

			s_log.DebugFormat("The item with code '{0}' can NOT be stored on bin with code '{1}' because the item is not one of the allowed items on the bin.", itemCode, bin.Code);
			return false;
		}

		public override void Copy(TordeniaOseBin source, TordeniaOseBin destination)
		{
			base.Copy(source, destination);
			destination.IsActive = source.IsActive;
			destination.IsFixedItem = source.IsFixedItem;
			destination.IsPickLocation = source.IsPickLocation;
			destination.Sequence = source.Sequence;
			// Clearing first stops the destination's earlier lines from staying next to the copied
			// ones.
			destination.Items.Clear();

			foreach (TordeniaOseStorageItem binItem in source.Items)
			{
				// The code, the min/max limits and the replenish quantity are copied.
				TordeniaOseStorageItem item = GetNewBinItem(destination);
				item.ItemCode = binItem.ItemCode;
				item.MaximumNumberOfItems = binItem.MaximumNumberOfItems;
				item.MinimumNumberOfItems = binItem.MinimumNumberOfItems;
				item.NumberOfItemsToReplenish = binItem.NumberOfItemsToReplenish;
				destination.Items.Add(item);
			}
		}

		/// <summary>
		/// One logger per declaring type, shared by all instances and used by every check in this
		/// class.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
