/*
 * Reads and writes item master records through the SAP Business One DI API. GetNewBO and GetBO
 * build the item from an oItems COM object, which goes to ConvertSboObjectToBO. Update, add and
 * delete call the COM object each SboItem carries, and only after checking that the connection is
 * already in a transaction. A nonzero DI API return becomes a FensanixException carrying the
 * company's last error code and description; other exceptions are wrapped, while FensanixException
 * passes through. GetItemPrice and IsItemInventoryItem answer lookups through the bridge object
 * and an SQL query.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Generic over the concrete item type so each derived provider decides which SboItem subclass
    /// ConvertSboObjectToBO returns.
    /// </summary>
    public abstract class SboItemProvider<T> : SboBOProviderBase<T>
        where T : SboItem
    {
        protected SboItemProvider()
        {
        }

        /// <summary>
        /// Nothing here releases the new oItems COM object; it is passed to the converter, and the
        /// item it returns is left holding it.
        /// </summary>
        public override T GetNewBO()
        {
            try
            {
                s_log.Debug("Getting new item");
                IItems bObject = SboHelper.GetSBOBusinessObject<IItems>(this.SboConnection, BoObjectTypes.oItems);
                return this.ConvertSboObjectToBO(bObject);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), e), e);
            }
        }

        /// <summary>
        /// A null or empty key is rejected by Validate before any COM object is created, and an
        /// unknown key gives null rather than an exception.
        /// </summary>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting item with key '{0}'", key);
            Validate.IsNotNullOrEmpty(key, "ItemKey");

            IItems bObject = null;
            // Starts true so that a throw from object creation or GetByKey still releases the COM
            // object in the finally block.
            bool releaseCom = true;
            try
            {
                bObject = SboHelper.GetSBOBusinessObject<IItems>(this.SboConnection, BoObjectTypes.oItems);

                // GetByKey loads the record into this same COM object when it returns true; false
                // means no item has this code.
                if (bObject.GetByKey(key))
                {
                    s_log.DebugFormat("Item found with key '{0}'", key);
                    // Cleared before conversion because the returned item keeps using bObject, so
                    // the finally block must not release it.
                    releaseCom = false;
                    return this.ConvertSboObjectToBO(bObject);
                }
                else
                {
                    s_log.InfoFormat("No item found with key '{0}'", key);
                    releaseCom = true;
                    return null;
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key, e), e);
            }
            finally
            {
                // Runs on every exit path; it only releases an object that was not handed to a
                // returned item.
                if (releaseCom && bObject != null)
                {
                    Marshal.ReleaseComObject(bObject);
                    bObject = null;
                }
            }
        }

        /// <summary>
        /// Saves whatever the caller has already set on bo.SboObject; no field is copied from bo
        /// here.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating item");
            Validate.IsNotNull(bo, "SboItem");

            // Checked before touching the COM object, so no write reaches the DI API while the
            // connection is not in a transaction.
            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                // The guard skips reading ItemCode and formatting the message when debug logging
                // is off.
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating item with itemCode '{0}'", bo.ItemCode);
                }

                // The DI API returns 0 on success; the last error code and text are read straight
                // after the failing call, before any other company call can replace them.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.ItemCode, this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.ItemCode, e), e);
            }
        }

        /// <summary>
        /// Returns the key the company reports for the record just added, read straight after a
        /// successful Add.
        /// </summary>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding item");
            Validate.IsNotNull(bo, "SboItem");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding item with itemCode '{0}'", bo.ItemCode);
                }

                if (bo.SboObject.Add() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.ItemCode, this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }

                return this.SboConnection.Company.GetNewObjectKey();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.ItemCode, e), e);
            }
        }

        /// <summary>
        /// Removes the record behind bo.SboObject, with the same transaction check and error
        /// handling as UpdateBO.
        /// </summary>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting item");

            Validate.IsNotNull(bo, "SboItem");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Deleting item with itemCode '{0}'", bo.ItemCode);
                }

                if (bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.ItemCode, this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.ItemCode, e), e);
            }
        }

        /// <summary>
        /// Asks the DI API bridge object for the price this business partner gets for the item at
        /// the given amount and date, and reads Price and Currency from the current row of the
        /// returned recordset.
        /// </summary>
        public ItemPrice GetItemPrice(string cardCode, string itemCode, double transactionAmount, DateTime transactionDate)
        {
            using (SboRecordset recordSet = new SboRecordset((IRecordset)((ISBObob)SboHelper.GetSBOBusinessObject<SBObob>(this.SboConnection, BoObjectTypes.BoBridge)).GetItemPrice(cardCode, itemCode, transactionAmount, transactionDate)))
            {

                ItemPrice price = new ItemPrice();
                price.Price = (double)recordSet["Price"];
                price.Currency = (string)recordSet["Currency"];


                // Zero price with no currency counts as no price and gives null; a price of 0 with
                // currency "EUR" is still returned as a real zero price.
                if (price.Price == 0 && string.IsNullOrEmpty(price.Currency))
                {
                    return null;
                }

                return price;
            }
        }

        /// <summary>
        /// Returns true only when the InvntItem column is "Y"; an item code that matches no row
        /// throws ItemNotFound instead of returning false.
        /// </summary>
        public bool IsItemInventoryItem(string itemCode)
        {
            const string ItemInventoryFlag = "Y";
            
            string query = SboCommands.GetQueryGetIsInventoryItem(itemCode, this.Connection.DbCultureInfo, this.Connection.DbTool);
            using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, default(List<KeyValuePair<string, object>>)))
            {
                if (recordSet.RecordCount == 0)
                {
                    throw new FensanixException(FensanixErrors.ItemNotFound(s_log, itemCode));
                }
                // String.Equals here is ordinal and case-sensitive, so "y", any other value or a
                // null column all give false.
                if (ItemInventoryFlag.Equals((string)recordSet["InvntItem"]))
                {
                    return true;
                }

                return false;
            }

        }

        #region Logger

        /// <summary>
        /// Each closed generic type gets its own static copy of this field, so all providers built
        /// on the same type share one logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
