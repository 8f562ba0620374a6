/*
 * Reads which item user fields are enabled for which warehouse flow and renders the enabled ones
 * as label/value pairs from the item's current data. GetUdfFields runs FetchUdfFieldsForItem on
 * the UI thread when SboHelper.UiControl is set, and directly otherwise. The fetch first loads
 * availability records through a direct database connection and filters them by flow type. It then
 * reads the item through a SAPbobsCOM company connection and formats each field by its value type,
 * taking labels from the static s_userFields cache. AddBO and CheckBO extend the base save with a
 * transaction notification and an item existence check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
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
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provides specific functionalities to the <see cref="TordeniaItemUdfAvailability"/> business object.
    /// In BLL this class should be accessed typically through the <see cref="TordeniaBoProviderFacade"/>.
    /// </summary>
    public class TordeniaItemUdfAvailabilityProvider : TordeniaDataInternalKeyProvider<TordeniaItemUdfAvailability>
    {
        #region fields and properties

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Maps user field names of the OITM table to their descriptions. It is static, shared by
        /// every caller and assigned only while null, so the first fetch decides its contents for
        /// the rest of the process.
        /// </summary>
        private static TordeniaDictionary<string, string> s_userFields = null;
        #endregion

        #region constructor & destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaItemUdfAvailabilityProvider"></see> class.
        /// </summary>
        public TordeniaItemUdfAvailabilityProvider() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaItemUdfAvailabilityProvider"/> class.
        /// </summary>
        /// <param name="conn">The connection.</param>
        public TordeniaItemUdfAvailabilityProvider(TordeniaDbConnection conn) : base()
        {
            this.Connection = conn;
        }
        #endregion

        #region queries

        /// <summary>
        /// The collection is created here and filled in place by GetBOsByWhereClause, using a where
        /// clause built from the item code and the connection's culture. Callers get this same
        /// instance back whether or not the helper added anything.
        /// </summary>
        public Collection<TordeniaItemUdfAvailability> GetItemUdfAvailabilities(string itemCode)
        {
            s_log.DebugFormat("Getting available UDFs for item with code '{0}'", itemCode);
            Collection<TordeniaItemUdfAvailability> tordeniaItemUdfAvailabilities =
                new Collection<TordeniaItemUdfAvailability>();

            string whereClause = SboCommands.GetWhereClauseGetBatchAttributesOfItem(itemCode, this.Connection.DbCultureInfo);

            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, this.Connection, typeof(TordeniaItemUdfAvailability), whereClause, null, false, tordeniaItemUdfAvailabilities);

            return tordeniaItemUdfAvailabilities;
        }

        #endregion
        #region Overrides of TordeniaDataProvider<TordeniaItemUdfAvailability,string>


        /// <summary>
        /// A missing item is reported by adding to the errors collection after the base checks, not
        /// by throwing.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaItemUdfAvailability bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            if (!TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, this.Connection, typeof(TordeniaItem), bo.ItemCode))
            {
                errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, bo.ItemCode));
            }
        }

        /// <summary>
        /// The base insert and the transaction notification share one scope. Complete is reached
        /// only when both return, so an exception from the notification leaves the insert
        /// uncommitted.
        /// </summary>
        public override string AddBO(TordeniaItemUdfAvailability bo)
        {
            string key;
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                key = base.AddBO(bo);
                this.RunTransactionNotification(bo, SboTransactionType.Add);

                ts.Complete();
            }
            return key;
        }

        #endregion

        #region methods

        #region GetUdfFieldAvailability

        /// <summary>
        /// A null flowType returns an empty list at once. Control.Invoke runs the fetch
        /// synchronously on the UI control's thread, so result is filled before this method returns
        /// in both branches. A flowType other than the five names tested in FetchUdfFieldsForItem
        /// matches no record and also yields an empty list, though the item is still loaded.
        /// </summary>
        public static System.Collections.Generic.List<KeyValuePair<string, string>> GetUdfFields(
            string itemCode, string flowType)
            {
                var result = new System.Collections.Generic.List<KeyValuePair<string, string>>();

                if (flowType == null)
                {
                    return result;
                }

                // Collects the names of the fields enabled for the flow; the first half of the
                // fetch fills it and the second half reads it.
                System.Collections.Generic.List<string> udfFields = new System.Collections.Generic.List<string>();

                if (SboHelper.UiControl != null)
                {
                    ((System.Windows.Forms.Control)SboHelper.UiControl).Invoke((System.Windows.Forms.MethodInvoker)delegate ()
                    {
                        FetchUdfFieldsForItem(itemCode, flowType, result, udfFields);
                    });
                }
                else
                {
                    FetchUdfFieldsForItem(itemCode, flowType, result, udfFields);
                }

                return result;
    }

        /// <summary>
        /// Works in two phases inside one transaction scope. A direct database connection supplies
        /// the field cache and the availability records. A SAPbobsCOM connection, opened with the
        /// SboHelper credentials, then loads the item and reads the selected fields. Both lists are
        /// filled in place.
        /// </summary>
        private static void FetchUdfFieldsForItem(
            string itemCode,
            string flowType,
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> result,
            System.Collections.Generic.List<string> udfFields)
        {

            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false))
                {
                    if (s_userFields == null)
                    {
                        s_userFields = new TordeniaDictionary<string, string>(new Foundation.Data.Sbo.Providers.SboUserFieldMDProvider(conn)
                            .GetUserFields("OITM").ToDictionary(x => x.Key, x => x.Value));
                    }
                    TordeniaItemUdfAvailabilityProvider provider = new TordeniaItemUdfAvailabilityProvider(conn);

                    foreach (TordeniaItemUdfAvailability tordeniaItemUdfAvailability in provider.GetItemUdfAvailabilities(itemCode))
                    {
                        // Flow names are compared exactly and case-sensitively. For example,
                        // flowType "Picking" adds a record's UdfName only when its Picking flag is
                        // set, and the other flags are ignored.
                        if (flowType == "AdHocMoves")
                        {
                            if (tordeniaItemUdfAvailability.AdHocMoves)
                                udfFields.Add(tordeniaItemUdfAvailability.UdfName);
                        }
                        else if (flowType == "CycleCount")
                        {
                            if (tordeniaItemUdfAvailability.CycleCount)
                                udfFields.Add(tordeniaItemUdfAvailability.UdfName);
                        }
                        else if (flowType == "Picking")
                        {
                            if (tordeniaItemUdfAvailability.Picking)
                                udfFields.Add(tordeniaItemUdfAvailability.UdfName);
                        }
                        else if (flowType == "PutAway")
                        {
                            if (tordeniaItemUdfAvailability.PutAway)
                                udfFields.Add(tordeniaItemUdfAvailability.UdfName);
                        }
                        else if (flowType == "Reception")
                        {
                            if (tordeniaItemUdfAvailability.Reception)
                                udfFields.Add(tordeniaItemUdfAvailability.UdfName);
                        }
                    }
                }

                using (SboConnection sboConnection =
                    TordeniaDbConnectionMgr.GI.GetOpenSboConnection(SboHelper.SboUsername, SboHelper.SboPassword))
                {
                    // The Items object is loaded by item code. Fields are read through the U_
                    // prefix added to each stored name, while the description lookup uses the name
                    // without the prefix.
                    Items item = sboConnection.Company.GetBusinessObject(BoObjectTypes.oItems) as Items;
                    item.GetByKey(itemCode);

                    foreach (var field in udfFields)
                    {
                        var label = s_userFields[field] + ":";

                        // The runtime type of the field's current value chooses the formatting
                        // branch; a value of any other type adds nothing.
                        System.Type type = item.UserFields.Fields.Item("U_" + field).Value.GetType();
                        SAPbobsCOM.Field f = item.UserFields.Fields.Item("U_" + field);

                        if (type == typeof(System.String))
                        {
                            var validValue = f.ValidValue;
                            var newValue = f.Value.ToString();
                            // Empty string values are skipped. Otherwise ValidValue is used when
                            // it is non-empty, and the raw value is the fallback.
                            if (string.IsNullOrEmpty(newValue))
                            {
                                continue;
                            }

                            if (string.IsNullOrEmpty(validValue))
                            {
                                result.Add(new KeyValuePair<string, string>(label, newValue));
                            }
                            else
                            {
                                result.Add(new KeyValuePair<string, string>(label, validValue));
                            }
                        }
                        else if (type == typeof(System.DateTime))
                        {
                            DateTime value = (DateTime)f.Value;
                            // A value before year 1900 is treated as carrying only a time: one
                            // with a time part, such as 14:30, is shown as "14:30", and one at
                            // midnight adds nothing. Later values are shown as a short date in the
                            // current culture.
                            if (value.Year < 1900)
                            {
                                if (value.TimeOfDay.Ticks > 0)
                                {
                                    result.Add(new KeyValuePair<string, string>(label, value.ToString("HH:mm")));
                                }
                            }
                            else
                            {
                                result.Add(new KeyValuePair<string, string>(label, value.ToShortDateString()));
                            }
                        }
                        else if (type == typeof(System.Int32))
                        {
                            int value = (int)f.Value;
                            // A zero integer is treated as unset and skipped.
                            if (value != 0)
                            {
                                result.Add(new KeyValuePair<string, string>(label, value.ToString()));
                            }
                        }
                        else if (type == typeof(System.Double))
                        {
                            double value = (double)f.Value;
                            // Zero is skipped. Other values use fixed-point format with the
                            // QuantityDecimals start-up value; for example, QuantityDecimals 2
                            // renders 3.14159 as "3.14".
                            if (value != 0)
                            {
                                result.Add(new KeyValuePair<string, string>(label,
                                    value.ToString("F" +
                                                   StartUpValues.GetStartUpValues(sboConnection).QuantityDecimals)));
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #endregion
    }

}
