using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Reflection;
using System.Transactions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// ose provider
    /// </summary>
    public class TordeniaOseProvider : SboProvider
    {
        private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// A static cache shared by every provider instance and connection, keyed by warehouse
        /// code. Entries stay until ClearCache swaps in a new dictionary, so later changes to a
        /// warehouse are not seen before then.
        /// </summary>
        private static TordeniaDictionary<string, TordeniaOseWarehouseInfo> s_dictionaryWareHouseInfo = new TordeniaDictionary<string, TordeniaOseWarehouseInfo>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaOseProvider"/> class. 
        /// </summary>
        public TordeniaOseProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaOseProvider"/> class. 
        /// </summary>
        /// <param name="conn">A database connection</param>
        public TordeniaOseProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Returns the child ose items with type information 
        /// </summary>
        /// <param name="parentCode">The code of the parent</param>
        /// <returns>Returns the child ose items with type information </returns>
        public TordeniaGetOseWithTypeInfoAndCount GetOrganizationalStructureView(string parentCode)
        {
            // An empty parent code is treated the same as null when the view filter is built.
            if (parentCode == string.Empty)
            {
                parentCode = null;
            }

            var sboProvider = new TordeniaCommandProviderInternal(this.Connection);

            var where = SboCommands.GetWhereClauseOrganizationStructureView(parentCode, this.Connection.DbCultureInfo);
            var orderBy = SboCommands.GetOrderByClauseOrganizationStructureView();

            return sboProvider.RunView<TordeniaGetOseWithTypeInfoAndCount>(where, orderBy);
        }

        /// <summary>
        /// Gets the organizational state root items
        /// </summary>
        /// <returns>Returns the root items.</returns>
        public TordeniaGetOseWithTypeInfoAndCount GetOrganizationalStructureViewAll()
        {
            var sboProvider = new TordeniaCommandProviderInternal(this.Connection);
            var orderBy = SboCommands.GetOrderByClauseOrganizationStructureView();
            // No where clause, so the view returns every entry without a parent filter.
            return sboProvider.RunView<TordeniaGetOseWithTypeInfoAndCount>(null, orderBy);
        }

        /// <summary>
        /// Gets a warehouse specific data object
        /// </summary>
        /// <param name="code">The code of the warehouse</param>
        /// <returns>TordeniaOseWarehouseInfo cast of data</returns>
        public TordeniaOseWarehouseInfo GetTordeniaWarehouseInfo(string code)
        {
            Foundation.Validate.IsNotNullOrEmpty(code, nameof(code));

            // The query runs only on a cache miss. A code with no rows throws and is not cached,
            // so it is queried again on the next call.
            if (!s_dictionaryWareHouseInfo.ContainsKey(code))
            {
                var sboProvider = new TordeniaCommandProviderInternal(Connection);
                var query = SboCommands.GetQueryGetTordeniaWarehouseCode(code, Connection.DbCultureInfo);

                using (var recordset = sboProvider.RunQuery(query))
                {
                    if (recordset.RecordCount == 0)
                    {
                        throw new Foundation.FensanixException(FensanixErrors.OseNotFoundWithCode(s_log, code));
                    }

                    TordeniaOseWarehouseInfo linksCache = new TordeniaOseWarehouseInfo();
                    linksCache.TordeniaWarehouseCode = (string)recordset["TordeniaWhsCode"];
                    linksCache.StorageLocationCodeLogisticCarriers = (string)recordset["StorLocLogCar"];
                    linksCache.SboWarehouseCode = (string)recordset["SboWhsCode"];
                    // These columns go through GetTypedValue, which the other string columns here
                    // do not.
                    linksCache.StorageLocationCodeReturnableItem = recordset.GetTypedValue<string>("StorLocRetItem");
                    linksCache.StorageLocationCodeLostAndFound = recordset.GetTypedValue<string>("StorLocLostAndFound");
                    linksCache.WarehouseName = recordset.GetTypedValue<string>("Name");
                    // Only the exact value "Y" counts as true. Null or any other value gives
                    // false.
                    linksCache.IsManagedByFensanix = recordset.GetTypedValue<string>("U_TORDENIA_IMBP") == "Y";
                    linksCache.UseLocationSuggestions = recordset.GetTypedValue<string>("UseLocationSuggestions") == "Y";

                    s_dictionaryWareHouseInfo.Add(code, linksCache);
                }
            }

            return s_dictionaryWareHouseInfo[code];
        }

        /// <summary>
        /// Moves the given OSE item to another parent.
        /// </summary>
        /// <param name="oseCode">The code of the given OSE item</param>
        /// <param name="newParentCode">The parent code of the new parent</param>
        public void MoveOseItem(string oseCode, string newParentCode)
        {
            // Every step runs in one scope. The parent update, the stock check and the recursive
            // code changes either all commit or all roll back. A refusal thrown further down also
            // undoes the parent change written at line 133.
            using (TransactionScope currentTransaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                /* Get the TORDENIA data of the OSE Item to store the Warehouse and Zone */
                using (TordeniaOseBase ose = this.GetOseItemByCode(oseCode))
                {
                    string previousTordeniaWarehouseCode = ose.TordeniaWarehouseCode;
                    string previousZoneCode = ose.TordeniaZoneCode;

                    /* Set the parent code to the new parent code */
                    ose.ParentCode = newParentCode;
                    var provider = Foundation.Data.Sbo.Utilities.SboBusinessObjectHelper.GetProvider(ose.GetType());
                    provider.Connection = this.Connection;
                    provider.UpdateBaseBO(ose, false, false);

                    using (TordeniaOseBase parentOse = this.GetOseItemByCode(newParentCode))
                    {
                        // if we are in an inner ose then we can have a different warehouse code without having to set it anywhere down the line
                        if (parentOse.TordeniaWarehouseCode != previousTordeniaWarehouseCode)
                        {
                            var sql = SboCommands.GetReferencedLocations(oseCode, this.Connection.DbCultureInfo, this.Connection.DbTool);
                            // The generated script may hold several batches separated by "GO"
                            // lines. All batches except the last are run as plain commands,
                            // presumably to prepare data. Only the last batch is read as the
                            // result set. With no separator, the whole script is that last batch.
                            var sections = sql.Split(new[] { "\r\nGO\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                            if (sections.Length > 0)
                            {
                                var command = this.Connection.CreateCommand();

                                // Stops one short of the end so the final batch is kept for the
                                // reader below.
                                for (var i = 0; i < sections.Length - 1; i++)
                                {
                                    command.CommandText = sections[i];
                                    command.ExecuteNonQuery();
                                }

                                sql = sections[sections.Length - 1];
                            }

                            var recordset = this.Connection.CreateCommand(sql);

                            using (var dataReader = recordset.ExecuteReader())
                            {
                                // One location can land in both lists. Stock is checked first, so
                                // the inventory message wins when both apply.
                                if (dataReader.HasRows)
                                {
                                    var usedLocations = new List<string>();
                                    var referencedLocations = new List<string>();

                                    while (dataReader.Read())
                                    {
                                        if (!Foundation.Data.Tester.IsNullOrEmpty(dataReader["TORDENIA_INVT"]))
                                        {
                                            usedLocations.Add(Convert.ToString(dataReader["Code"]));
                                        }

                                        if (!Foundation.Data.Tester.IsNullOrEmpty(dataReader["TORDENIA_OSWH"]))
                                        {
                                            referencedLocations.Add(Convert.ToString(dataReader["Code"]));
                                        }
                                    }

                                    if (usedLocations.Count > 0)
                                    {
                                        // Sorted case-insensitively so the error lists the same
                                        // locations in the same order on every run.
                                        usedLocations.Sort(StringComparer.InvariantCultureIgnoreCase);
                                        throw new Foundation.FensanixException(FensanixErrors.StorageLocationsCanNotBeMovedToAnotherWarehouseWhileHavingInventory(s_log, usedLocations.ToArray()));
                                    }

                                    if (referencedLocations.Count > 0)
                                    {
                                        referencedLocations.Sort(StringComparer.InvariantCultureIgnoreCase);
                                        throw new Foundation.FensanixException(FensanixErrors.StorageLocationsCanNotBeMovedToAnotherWarehouseWhileReferencedByCurrentWarehouse(s_log, referencedLocations.ToArray()));
                                    }
                                }
                            }

                            /* call the function that shall recursively set the TORDENIA warehouse code for both the OSE and its chilcren */
                            this.SetTordeniaWarehouseCodeForChild(ose, parentOse.TordeniaWarehouseCode);
                        }

                        // The zone codes are refreshed only when the zone code captured before the
                        // move differs from the new parent's zone code.
                        if (previousZoneCode != parentOse.TordeniaZoneCode)
                        {
                            /* if we are in an inner ose then changing its place doesn't mean that we moved into another zone, so we set it to the same zone as we were before moving */
                            this.SetTordeniaZoneCodeForChild(ose, ose.Code == ose.TordeniaZoneCode ? null : parentOse.TordeniaZoneCode);

                            /* call the function that shall recursively set the TORDENIA zone code for both the OSE and its children */
                            var oseAttributesProvider = new TordeniaOseAttributesProvider(this.Connection);
                            // Applies the zone change from the moved item downward after its own
                            // code and its children's codes are set.
                            oseAttributesProvider.ChangeParentZone(ose.Code, ose.TordeniaZoneCode);
                        }
                    }
                }

                /* Commit the transaction if all went well */
                currentTransaction.Complete();
            }
        }

        /// <summary>
        /// Recursive function for setting an OSE's warehouse code to the given code
        /// </summary>
        /// <param name="ose">The OSE whose warehouse code should be changed, as well as all the TORDENIA warehouse codes of its children</param>
        /// <param name="tordeniaWarehouseCode">The TORDENIA warehouse code to change to</param>
        private void SetTordeniaWarehouseCodeForChild(TordeniaOseBase ose, string tordeniaWarehouseCode)
        {
            // Each level opens its own scope inside the caller's. If any child fails to complete,
            // the outer scope cannot commit either.
            using (TransactionScope currentTransaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                /* assign the warehouse code to the OSE given */
                ose.TordeniaWarehouseCode = tordeniaWarehouseCode;
                var provider = Foundation.Data.Sbo.Utilities.SboBusinessObjectHelper.GetProvider(ose.GetType());
                provider.Connection = this.Connection;
                provider.UpdateBaseBO(ose, false, false);

                // Call the function that returns the children of the OSE given with the Parent Code.
                using (TordeniaGetOseWithTypeInfoAndCount children = this.GetOrganizationalStructureView(ose.Code))
                {
                    // Each child is loaded in full and updated one by one. The cost grows with the
                    // size of the subtree.
                    while (!children.EoF)
                    {
                        // load the OSE and call the function recursively
                        using (TordeniaOseBase childOse = this.GetOseItemByCode(children.Code))
                        {
                            this.SetTordeniaWarehouseCodeForChild(childOse, tordeniaWarehouseCode);
                        }

                        children.MoveNext();
                    }
                }

                currentTransaction.Complete();
            }
        }

        /// <summary>
        /// Recursive function for setting an OSE's zone code to the given code
        /// </summary>
        /// <param name="ose">The OSE whose zone code should be changed, as well as all the TORDENIA zone codes of its children</param>
        /// <param name="tordeniaZoneCode">The TORDENIA zone code to change to</param>
        private void SetTordeniaZoneCodeForChild(TordeniaOseBase ose, string tordeniaZoneCode)
        {
            using (TransactionScope currentTransaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                /* Is this OSE a zone? */
                if (!TordeniaAttributeHelper.IsZone(ose))
                {
                    /* Not a Zone, so we just set it's TORDENIA Zone Code, but don't change them */
                    ose.TordeniaZoneCode = tordeniaZoneCode;
                    var provider = Foundation.Data.Sbo.Utilities.SboBusinessObjectHelper.GetProvider(ose.GetType());
                    provider.Connection = this.Connection;
                    provider.UpdateBaseBO(ose, false, false);

                    // Call the function that returns the children of the item given with the Parent Code.
                    using (TordeniaGetOseWithTypeInfoAndCount children = this.GetOrganizationalStructureView(ose.Code))
                    {
                        while (!children.EoF)
                        {
                            // load the OSE and call the function recursively
                            using (TordeniaOseBase childOse = this.GetOseItemByCode(children.Code))
                            {
                                this.SetTordeniaZoneCodeForChild(childOse, tordeniaZoneCode);
                            }

                            children.MoveNext();
                        }
                    }
                }
                else
                {
                    /* Is a Zone */
                    ose.TordeniaZoneCode = !String.IsNullOrEmpty(tordeniaZoneCode) ? tordeniaZoneCode : ose.Code;
                    TordeniaOseZoneProvider zoneProvider = new TordeniaOseZoneProvider(this.Connection);
                    zoneProvider.UpdateBaseBO(ose, false, false);

                    /* Capacity must be updated, temperature must be set */
                    zoneProvider.SetZoneTypes(ose.Code);
                }

                currentTransaction.Complete();
            }
        }

        /// <summary>
        /// Gets an OSE Item by it's current Code
        /// </summary>
        /// <param name="code">OSE Code</param>
        /// <returns>Returns the requested OSE Item or NULL if the OSE was not found with the given code</returns>
        public TordeniaOseBase GetOseItemByCode(string code)
        {
            s_log.DebugFormat("Getting OSE with code '{0}'", code);
            string query = SboCommands.GetQueryGetOSETypeFromCode(code, this.Connection.DbCultureInfo);
            using (var recordset = Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                int recordsFound = recordset.RecordCount;

                // A code must match at most one row. None gives null, and more than one throws.
                switch (recordsFound)
                {
                    case 0:
                        s_log.DebugFormat("No OSE found with code '{0}'", code);
                        return null;
                    case 1:
                        s_log.DebugFormat("OSE found with code '{0}'", code);

                        // We're good to go
                        var provider = Foundation.Data.Sbo.Utilities.SboBusinessObjectHelper.GetProvider(Type.GetType(Convert.ToString(recordset["BusinessObjectType"])));
                        provider.Connection = this.Connection;
                        return (TordeniaOseBase)provider.GetBaseBO(code);
                    default:
                        s_log.DebugFormat("'{0}' OSE's found with code '{1}'", recordsFound, code);
                        // The error names TordeniaOseGeneral whatever the stored types are.
                        throw new global::Fensanix.Foundation.FensanixException(Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaOseGeneral).ToString(), recordsFound));
                }
            }
        }

        /// <summary>
        /// Deletes the cached disallowed locations for picking of a given OSE so they will be cached again with fresh data.
        /// </summary>
        /// <param name="code">OSE code</param>
        public void DeleteCachedDisallowedLocationsForPicking(string code)
        {
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Removes the cached rows for this code so they are rebuilt from current data the
                // next time they are read.
                var query = SboCommands.GetQueryDeleteCachedDisallowedLocationsForPicking(this.Connection.DbTool, code);
                Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQueryNoReturn(s_log, query, this.Connection);
                transaction.Complete();
            }
        }

        /// <summary>
        /// Clears the cache of warehouse info
        /// </summary>
        public static void ClearCache()
        {
            // Replaces the dictionary instead of emptying it, so a caller already holding the old
            // instance is not affected.
            s_dictionaryWareHouseInfo = new TordeniaDictionary<string, TordeniaOseWarehouseInfo>();
        }
    }
}
