/*
 * Stores and reads lined-up locations: records that tie a production line code to a location code,
 * optionally to a production order line and document entry, with a flag saying whether the
 * ingredient must be produced. Reads go through generated queries or where clauses built with the
 * connection's culture. Writes go through the inherited add and delete of business objects. The
 * bulk add and the bulk delete each run inside one transaction scope, so an exception part way
 * rolls back the whole batch.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Transactions;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaLinedUpLocationProvider : TordeniaDataInternalKeyProvider<TordeniaLinedUpLocation>
    {
        /// <summary>
        /// Leaves Connection unset, so it must be assigned before any query method runs, since each
        /// one reads Connection.DbCultureInfo.
        /// </summary>
        public TordeniaLinedUpLocationProvider()
        {
        }

        public TordeniaLinedUpLocationProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Lets callers fetch a lined-up location by a string key through the inherited GetBO.
        /// </summary>
        public TordeniaLinedUpLocation GetBOWithString(string key)
        {
            return base.GetBO(key);
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns first BO of TordeniaLinedUpLocations
        /// </summary>
        public KeyValuePair<string, bool> GetFirstLinedUpLocationCodeAndIngredientMustBeProducedForProductionLine(string productionLineCode, int productionOrderLine, int productionOrderDocEntry)
        {
            // Default result when the query returns no rows: a null code and false.
            KeyValuePair<string, bool> returnKeyValuePair = new KeyValuePair<string, bool>(null, false);
            string query = SboCommands.GetQueryFirstLinedUpLocationCodesAndIngredientMustBeProducedForProductionLine(productionLineCode, productionOrderLine,
                productionOrderDocEntry, Connection.DbCultureInfo, Connection.DbTool);
            using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                // Only the first row is read; any further rows are ignored.
                if (recordSet.EoF == false)
                {
                    string linedUpLocationCode = recordSet.GetTypedValue<string>("LinedUpLocationCode");
                    // The flag is stored as text and only an exact "Y" gives true, so "N", "y" or
                    // a null value all give false.
                    bool ingredientMustBeProduced = recordSet.GetTypedValue<string>("IngredientMustBeProduced") == "Y";
                    returnKeyValuePair = new KeyValuePair<string, bool>(linedUpLocationCode, ingredientMustBeProduced);
                }
            }
            return returnKeyValuePair;
        }

        /// <summary>
        /// Returns all lined up locations for production line.
        /// </summary>
        public Collection<TordeniaLinedUpLocation> GetLinedUpLocationsForProductionLine(string productionLineCode)
        {
            // Null line and document entry are passed on to the where-clause builder in place of
            // those two filter values.
            return GetLinedUpLocationsForProductionLine(productionLineCode, null, null);
        }

        public Collection<TordeniaLinedUpLocation> GetLinedUpLocationsForProductionLine(string productionLineCode,
            int? productionOrderLine, int? productionOrderDocEntry)
        {
            Collection<TordeniaLinedUpLocation> linedUpLocations = new Collection<TordeniaLinedUpLocation>();
            string whereClause = SboCommands.GetWhereClauseGetLinedUpLocationsForProductionLine(productionLineCode, productionOrderLine,
                productionOrderDocEntry, Connection.DbCultureInfo);
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaLinedUpLocation),
                whereClause, null, false, linedUpLocations);
            return linedUpLocations;
        }

        public void DeleteAllLinedUpLocationsForProductionLine(string productionLineCode, int? productionOrderDocEntry)
        {
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Passes null for the order line, so the removal is not narrowed to a single
                // production order line.
                foreach (var linedUpLocation in GetLinedUpLocationsForProductionLine(productionLineCode, null, productionOrderDocEntry))
                    base.DeleteBO(linedUpLocation);

                // Complete is reached only after every delete succeeded; an exception leaves the
                // scope uncompleted and the deletes already made are rolled back.
                trans.Complete();
            }
        }

        public void AddLinedUpLocations(string productionLineCode, int productionOrderDocEntry,
            Collection<KeyValuePair<string, System.Tuple<int, bool>>> listOfLinedUpLocations)
        {
            // A null list does nothing and opens no transaction.
            if (listOfLinedUpLocations != null)
            {
                using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                {
                    foreach (var item in listOfLinedUpLocations)
                    {
                        // Each new business object is disposed as soon as it has been added.
                        using (var linedUpLocation = base.GetNewBO())
                        {
                            linedUpLocation.ProductionLineCode = productionLineCode;
                            linedUpLocation.LinedUpLocationCode = item.Key;
                            linedUpLocation.ProductionOrderLineNum = item.Value.Item1;
                            linedUpLocation.ProductionOrderDocEntry = productionOrderDocEntry;
                            linedUpLocation.IngredientMustBeProduced = item.Value.Item2;

                            base.AddBO(linedUpLocation);
                        }
                    }

                    trans.Complete();
                }
            }
        }

        public void DeleteLinedUpLocationsForProductionLineAndItem(string productionLineCode, string itemCode)
        {
            string query = SboCommands.GetQueryDeleteLinedUpLocationsForProductionLineAndItem(productionLineCode,
                itemCode, Connection.DbCultureInfo);
            // Runs as a single statement on the connection without a transaction scope of its own.
            SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);
        }
    }
}
