using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// This provider manages temporary data that is used for checking if allowed ITRI-s match or not
    /// </summary>
    public class TordeniaTempAllowedItriKeyProvider : TordeniaDataInternalKeyProvider<TordeniaTempAllowedItriKey>
    {
        #region Public r-tors

        /// <summary>
        ///     Initializes a new instance of the TordeniaTempAllowedItriKeyProvider class.
        /// </summary>
        public TordeniaTempAllowedItriKeyProvider()
        {
        }

        /// <summary>
        ///  Parameterized c-tor
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaTempAllowedItriKeyProvider(TordeniaDbConnection conn)
        {
            // Connection must be set through this overload or afterwards before the pick list
            // method is used.
            Connection = conn;
        }

        #endregion

        /// <summary>
        /// Sets the allowed ITRI keys for picklist based on batch attributes
        /// </summary>
        /// <param name="pickListDocEntry"></param>
        public void SetAllowedItriKeysForPickListBasedOnBatchAttibutes(int pickListDocEntry)
        {
            // Delete and reinsert run in one scope, so a failed insert leaves the previous allowed
            // keys in place instead of an empty set.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                //delete the temporary ItriKeys
                string query = SboCommands.DeleteAllTempAllowedItriKeys(pickListDocEntry,
                    "TORDENIA_PLHE", Connection.DbTool);

                // The old rows for this pick list are cleared first so keys from an earlier run
                // never mix with the new ones.
                SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);
                //get for each batch attribute combination the allowed ItriKeys
                TordeniaDictionary<int, Collection<int>> values = new TordeniaItemTransactionalBatchAttributeProvider(Connection).GetListOfAllowedItriForPickList(pickListDocEntry, null, null);

                foreach (int batchAttribCombination in values.Keys)
                {
                    Collection<int> allowedItris = values[batchAttribCombination];

                    // A null list skips the combination entirely, writing no rows for it.
                    if (allowedItris != null)
                    {
                        if (allowedItris.Count == 0)
                        {
                            // An empty list is stored as the single key -1, so the combination
                            // still has a row recording that nothing is allowed, which differs
                            // from the null case above.
                            allowedItris.Add(-1);
                        }
                        //insert the data
                        IList<string> insertCommands = SboCommands.InsertTempAllowedItriList(pickListDocEntry, batchAttribCombination,
                                "TORDENIA_PLHE", allowedItris, Connection.InternalKeySboUser, Connection.DbTool);

                        // The helper may split the rows over several statements; all run inside
                        // the same scope.
                        foreach (string insertcmd in insertCommands)
                        {
                            SboRecordsetHelper.RunQueryNoReturn(s_log, insertcmd, Connection);
                        }
                    }
                }
                              

                ts.Complete();
            }
        }

        #region Local logger

        /// <summary>
        /// Local trace object.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
