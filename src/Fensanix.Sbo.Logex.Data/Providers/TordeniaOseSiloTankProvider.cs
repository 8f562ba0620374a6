/*
 * Manages silo tanks, which are storage locations holding a list of allowed items with minimum and
 * maximum quantities. Each tank also has a property record whose code is the tank code followed by
 * "->CONS_ALG" and which holds its consumption algorithm. Adding a tank creates that property, and
 * updating creates or updates it. Deleting first removes every property value and property whose
 * code starts with the tank code and "->", then removes the tank. Validation reports unknown and
 * repeated item codes and minimums above maximums. The storage check limits a fixed tank to its
 * listed items and their maximum quantities.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Reflection;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaOseSiloTankProvider : TordeniaOseStorageLocationBaseProvider<TordeniaOseSiloTank>
    {
        public TordeniaOseSiloTankProvider()
        {
        }

        public TordeniaOseSiloTankProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Creates an item line through the master-data line factory with the given tank as its
        /// parent, ready to be added to that tank's Items.
        /// </summary>
        public TordeniaOseStorageItem GetNewSiloTankItem(TordeniaOseSiloTank siloTank)
        {
            return GetNewMasterDataLine<TordeniaOseStorageItem>(siloTank);
        }

        public override TordeniaOseSiloTank GetNewBO()
        {
            TordeniaOseSiloTank d = base.GetNewBO();
            // New tanks start unfixed, so CanItemBeStoredOnStorageLocation accepts any item that
            // passes the base rules until IsFixedItem is set.
            d.IsFixedItem = false;
            return d;
        }

        public override string AddBO(TordeniaOseSiloTank bo)
        {
            // The base add returns the stored code, which the property code is built from; for
            // code "T1" the property is "T1->CONS_ALG".
            string code = base.AddBO(bo);
            TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(this.Connection);
            TordeniaProperty property = propertyProvider.GetNewBO();
            property.Code = code + "->CONS_ALG";
            property.ExtensionTypeCode = "CONS_ALG";
            property.Name = "Consumption algorithm for " + code;
            property.ExtensionCode = bo.ConsummationAlgorithm;
            propertyProvider.AddBO(property);
            return code;
        }

        public override void UpdateBO(TordeniaOseSiloTank bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            // The tank is written first, then its consumption-algorithm property is looked up by
            // code and created here if no such property exists yet.
            base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
            TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(this.Connection);
            TordeniaProperty property = propertyProvider.GetBO(bo.Code + "->CONS_ALG");
            if (property == null)
            {
                property = propertyProvider.GetNewBO();
                property.Code = bo.Code + "->CONS_ALG";
                property.ExtensionTypeCode = "CONS_ALG";
                property.Name = "Consumption algorithm for " + bo.Code;
                property.ExtensionCode = bo.ConsummationAlgorithm;
                propertyProvider.AddBO(property);
            }
            else
            {
                property.ExtensionCode = bo.ConsummationAlgorithm;
                // Passes the same header-only and closing flags through to the property update.
                propertyProvider.UpdateBO(property, onlyUpdateHeader, baseDocumentIsClosing);
            }
        }

        public override void DeleteBO(TordeniaOseSiloTank bo)
        {
            TordeniaCommandProviderInternal cpi = new TordeniaCommandProviderInternal(this.Connection);
            StringBuilder b = new StringBuilder();
            // Property values go first, then properties, then the tank itself; both patterns match
            // every code starting with the tank code and "->", not only the consumption-algorithm
            // one.
            b.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PAVA"));
            b.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(b, "TORDENIA_PAVA", "PropertyCode");
            // Quotes are doubled so a code containing an apostrophe still gives a valid literal;
            // "%" or "_" in the code are escaped so they match literally.
            b.AppendFormat(" LIKE '{0}->%' ESCAPE '!'", EscapeSqlLiteral(EscapeLikePattern(bo.Code)));
            cpi.RunQuery(b.ToString());
            b = new StringBuilder();
            b.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PROP"));
            b.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(b, "TORDENIA_PROP", "Code");
            b.AppendFormat(" LIKE '{0}->%' ESCAPE '!'", EscapeSqlLiteral(EscapeLikePattern(bo.Code)));
            cpi.RunQuery(b.ToString());
            base.DeleteBO(bo);
        }

        /// <summary>
        /// Doubles single quotes, so O'B becomes O''B; null passes through as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Prepares text for a LIKE with '!' as escape character. '!' is doubled first so the
        /// escapes added for '%' and '_' are not themselves doubled; "A_5%" becomes "A!_5!%".
        /// </summary>
        private static string EscapeLikePattern(string value)
        {
            return value == null ? null : value.Replace("!", "!!").Replace("%", "!%").Replace("_", "!_");
        }

        protected override void CheckBO(Collection<FensanixError> errors, TordeniaOseSiloTank bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            var itemsProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            // Holds the item codes already seen in this tank; List.Contains compares ordinally, so
            // "abc" and "ABC" count as different items.
            List<string> itemCodes = new List<string>();
            foreach (var item in bo.Items)
            {
                if (!itemCodes.Contains(item.ItemCode))
                {
                    itemCodes.Add(item.ItemCode);
                    // Each distinct code is looked up once; items X, X give one lookup and one
                    // already-added error.
                    var itemInfo = itemsProvider.GetCachedItemInfo(item.ItemCode);
                    if (itemInfo == null)
                        errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, item.ItemCode));
                }
                else
                {
                    errors.Add(FensanixErrors.SiloTankItemAlreadyAdded(s_log, bo.Code, item.ItemCode));
                }

                // Checked for every line, repeated codes included.
                if (item.MinimumNumberOfItems > item.MaximumNumberOfItems)
                    errors.Add(FensanixErrors.MinimumQuantityLargerThanMaximumQuantity(s_log, item.ItemCode));
            }
        }

        public override bool CanItemBeStoredOnStorageLocation(TordeniaOseStorageLocationBase storageLocation, string itemCode, TordeniaStorageLocationCanItemBeStoredInfo itemQuantityItriKeysBatchNums)
        {
            // The base rules must pass first; a base refusal is returned without checking the
            // tank's own items.
            if (!base.CanItemBeStoredOnStorageLocation(storageLocation, itemCode, itemQuantityItriKeysBatchNums))
                return false;

            Validate.IsOfType(storageLocation, "StorageLocationObject", typeof(TordeniaOseSiloTank));
            var siloTank = storageLocation as TordeniaOseSiloTank;
            if (siloTank.IsFixedItem == false)
            {
                s_log.DebugFormat("The item with code '{0}' can be stored on silo tank with code '{1}' because the silo tank is not fixed for an item.",
                    itemCode, siloTank.Code);
                return true;
            }
            var inventoryProvider = new TordeniaInventoryProvider(this.Connection);
            foreach (var item in siloTank.Items)
            {
                // Codes match case-insensitively here, unlike the repeat check in CheckBO.
                if (string.Compare(itemCode, item.ItemCode, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Current stock of this item on this tank.
                    double quantity = inventoryProvider.GetStockQuantity(itemCode, null, false, null, null, storageLocation.Code, null, null,
                        false, false);
                    // The incoming quantity is added to current stock and compared inclusively;
                    // with 80 in stock and a maximum of 100, 20 more is accepted and 21 is
                    // refused.
                    if (quantity + itemQuantityItriKeysBatchNums.Quantity <= item.MaximumNumberOfItems)
                    {
                        s_log.DebugFormat("The item with code '{0}' can be stored on silo tank with code '{1}' because item is allowed on the silo tank.",
                            itemCode, siloTank.Code);
                        return true;
                    }
                    else
                    {
                        s_log.DebugFormat("The item with code '{0}' can NOT be stored on silo tank with code '{1}' because the maximum quantity will be exceeded",
                            itemCode, siloTank.Code);
                        // Only the first matching line is considered; leaving the loop falls
                        // through to the refusal below.
                        break;
                    }
                }
            }
            s_log.DebugFormat("The item with code '{0}' can NOT be stored on silo tank with code '{1}' because the item is not one of the allowed items on the silo tank.",
                    itemCode, siloTank.Code);
            return false;
        }

        public void CopySiloTank(TordeniaOseSiloTank source, TordeniaOseSiloTank destination)
        {
            // An existing destination code is kept; only an empty one is filled from the source.
            if (string.IsNullOrEmpty(destination.Code))
                destination.Code = source.Code;
            destination.IsActive = source.IsActive;
            destination.IsFixedItem = source.IsFixedItem;
            destination.IsPickLocation = source.IsPickLocation;
            destination.Sequence = source.Sequence;
            destination.Name = source.Name;
            destination.ParentCode = source.ParentCode;

            // Items are rebuilt rather than shared: each becomes a new line created for the
            // destination, with code, maximum and minimum copied.
            destination.Items.Clear();
            foreach (var item in source.Items)
            {
                var destinationItem = GetNewSiloTankItem(destination);
                destinationItem.ItemCode = item.ItemCode;
                destinationItem.MaximumNumberOfItems = item.MaximumNumberOfItems;
                destinationItem.MinimumNumberOfItems = item.MinimumNumberOfItems;
                destination.Items.Add(destinationItem);
            }
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
