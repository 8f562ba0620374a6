/*
 * Provides generic create, read, update and delete operations for item business objects over an
 * SAP Business One DI API connection, plus lookups for an item's price and its inventory flag.
 * GetNewBO and GetBO get an IItems COM object from SboHelper and pass it to ConvertSboObjectToBO,
 * which stores it in the returned BO. UpdateBO, AddBO and DeleteBO then call Update, Add or Remove
 * on that stored SboObject. These writes need Connection.InTransaction to be true. A nonzero DI
 * API return code becomes a FensanixException carrying the company's last error code and
 * description.
 */
using System;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <inheritdoc cref="SboBOProviderBase{SboItem}" />
    public abstract class SboItemProvider<T> : SboBOProviderBase<T> where T : SboItem
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Protected, so instances only come from derived providers.
        /// </summary>
        protected SboItemProvider() { }

        /// <inheritdoc />
        public override T GetNewBO()
        {
            try
            {
                s_log.Debug("Getting new item");

                // A fresh, empty IItems object. It is not released here, because the BO built from
                // it keeps it as its SboObject.
                SAPbobsCOM.IItems boobj = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IItems>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oItems);

                return this.ConvertSboObjectToBO(boobj);
            }
            catch (FensanixException)
            {
                // Rethrown as is so its specific error is kept; the general catch below would
                // otherwise wrap it a second time as an unknown error.
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), e), e);
            }

        }

        /// <inheritdoc />
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting item with key '{0}'", key);
            // Null or empty keys are rejected before any COM object is created. This runs outside
            // the try, so whatever Validate throws reaches the caller unwrapped.
            Validate.IsNotNullOrEmpty(key, "ItemKey");


            SAPbobsCOM.IItems boobj = null;
            // Starts true so that any exit other than a successful lookup releases the COM object
            // in finally. That includes an exception thrown by GetByKey.
            bool returnDefaultValue = true;

            try
            {
                boobj = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IItems>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oItems);

                // GetByKey returns false when no item has this key, and positions the object on
                // the item when one does.
                bool result = boobj.GetByKey(key);
                if (result)
                {
                    s_log.DebugFormat("Item found with key '{0}'", key);

                    // Cleared before the conversion, so finally leaves the COM object alive for
                    // the BO that now holds it.
                    returnDefaultValue = false;
                    return this.ConvertSboObjectToBO(boobj);
                }

                s_log.InfoFormat("No item found with key '{0}'", key);
                returnDefaultValue = true;
                // A missing item is not an error. Because T is a class, callers get null.
                return default(T);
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
                // if the default value will be returned it means the SboObject object is not contained in the BO.
                // release it from the memory
                if (returnDefaultValue && boobj != null)
                {
                    Marshal.ReleaseComObject(boobj);
                    boobj = null;
                }
            }
        }

        /// <inheritdoc />
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating item");

            Validate.IsNotNull(bo, "SboItem");

            // Writes only run inside an open transaction. The check comes before anything is sent
            // to the DI API.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                // Guarded so ItemCode is only read and formatted when debug output is on.
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating item with itemCode '{0}'", bo.ItemCode);
                }

                // Update writes the field values set on the COM object the BO holds. The DI API
                // returns 0 on success.
                int result = bo.SboObject.Update();

                if (result != 0)
                {
                    // The last error code and description are read from the company right after
                    // the failed call, so they describe this failure.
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

        /// <inheritdoc />
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding item");

            Validate.IsNotNull(bo, "SboItem");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding item with itemCode '{0}'", bo.ItemCode);
                }

                // Add inserts the item described by the BO's COM object. A nonzero result is
                // reported like a failed update.
                int result = bo.SboObject.Add();

                if (result != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.ItemCode, this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }

                // The company reports the key of the object just added, and it is returned as a
                // string.
                string newDocEntryString = this.SboConnection.Company.GetNewObjectKey();
                return newDocEntryString;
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

        /// <inheritdoc />
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting item");
            Validate.IsNotNull(bo, "SboItem");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Deleting item with itemCode '{0}'", bo.ItemCode);
                }

                // Remove deletes the item the BO's COM object is positioned on. A nonzero result
                // becomes SboErrorDeletingBO.
                int result = bo.SboObject.Remove();

                if (result != 0)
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
        /// Asks the DI API bridge object for the price a business partner pays for an item at a
        /// given amount and date, and returns null when the item is not found. There is no
        /// transaction check and no exception wrapping, so COM or cast failures reach the caller
        /// unchanged.
        /// </summary>
        public ItemPrice GetItemPrice(string cardCode, string itemCode, double transactionAmount, DateTime transactionDate)
        {
            SAPbobsCOM.SBObob oBridge = SboHelper.GetSBOBusinessObject<SAPbobsCOM.SBObob>(this.SboConnection, SAPbobsCOM.BoObjectTypes.BoBridge);

            //Call SBO bridge object and get the item price
            SAPbobsCOM.Recordset rsItemPrice = (SAPbobsCOM.Recordset)oBridge.GetItemPrice(cardCode, itemCode, transactionAmount, transactionDate);

            // The SboRecordset wrapper is disposed at the end of the block, after both fields have
            // been copied into ItemPrice.
            using (SboRecordset rs = new SboRecordset(rsItemPrice))
            {
                ItemPrice itemPrice = new ItemPrice();

                // The casts expect Price to come back as a double and Currency as a string. A
                // value of another type throws InvalidCastException.
                itemPrice.Price = (double)rs["Price"];
                itemPrice.Currency = (string)rs["Currency"];

                //If both price and currency is empty, the item is not found
                if (itemPrice.Price == 0 && String.IsNullOrEmpty(itemPrice.Currency))
                {
                    // Example: Price 0 with an empty Currency gives null. Price 0 with a currency
                    // set is still returned as a zero price.
                    return null;
                }

                return itemPrice;
            }
        }

        /// <summary>
        /// Finds out whether an item is flagged as an inventory item by running a query, without
        /// loading the item object.
        /// </summary>
        public bool IsItemInventoryItem(string itemCode)
        {
            string query = SboCommands.GetQueryGetIsInventoryItem(itemCode, Connection.DbCultureInfo, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                // Zero rows means the item code does not exist. This throws, unlike GetBO, which
                // returns null for a missing item.
                if (rs.RecordCount == 0)
                {
                    throw new FensanixException(FensanixErrors.ItemNotFound(s_log, itemCode));
                }

                // Only the exact value Y counts as true. N, any other text, or a null field gives
                // false.
                if ("Y".Equals((string)rs["InvntItem"]))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
