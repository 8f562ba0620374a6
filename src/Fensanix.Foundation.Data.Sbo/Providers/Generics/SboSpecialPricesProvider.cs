/*
 * Provides SBO data access for special prices, records keyed by item code and card code together,
 * generic over the wrapper type T. New and loaded records come from an oSpecialPrices COM object
 * created through SboHelper and converted by ConvertSboObjectToBO. Add, update and delete call the
 * COM methods on the wrapper's SboObject and need an open transaction. Add and update first
 * require the wrapper's data-area list to match the COM collection, which
 * GetNewAddedSboSpecialPricesDataAreasLine keeps in step. Quantity areas are added one level down,
 * per data area, and error messages identify a record as itemCode|cardCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using SAPbobsCOM;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;

using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Declares no abstract member itself; subclasses only fix T.
    /// </summary>
    public abstract class SboSpecialPricesProvider<T> : SboBOProviderBase<T> where T : SboSpecialPrices
    {
        #region STATIC MEMBERS

        /// <summary>
        /// Every log message and every FensanixErrors call in this class goes through this logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region CTOR

        protected SboSpecialPricesProvider() { }

        #endregion

        #region PRIVATE METHODS

        #endregion

        #region PROTECTED METHODS

        /// <summary>
        /// Gets new special prices.
        /// </summary>
        /// <returns></returns>
        public override T GetNewBO()
        {
            try
            {
                s_log.Debug("Getting new special prices");
                // The COM object is created empty and handed to the BO; it is not released here.
                SAPbobsCOM.ISpecialPrices item = SboHelper.GetSBOBusinessObject<SAPbobsCOM.ISpecialPrices>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oSpecialPrices);
                return this.ConvertSboObjectToBO(item);
            }
            catch (FensanixException)
            {
                // Errors already raised as FensanixException pass through unchanged, so they are
                // not wrapped twice.
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
        }

        /// <summary>
        /// Updates the specified special prices.
        /// </summary>
        /// <param name="bo">The special prices BO to update.</param>
        /// <param name="onlyUpdateHeader">Only update the header.</param>
        /// <param name="baseDocumentIsClosing">The base document is closing.</param>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating special prices");
            Validate.IsNotNull(bo, "SboSpecialPrices");

            // The transaction check is outside the try block, so it fails before any SBO call.
            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                // A mismatch such as 2 data-area wrappers against 3 COM rows stops the update
                // before Update is called.
                if (bo.SboObject.SpecialPricesDataAreas.Count != bo.SpecialPricesDataAreas.Count)
                {
                    throw new FensanixException(FensanixErrors.SpecialPricesDataAreasCountInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.ItemCode, bo.CardCode, bo.SpecialPricesDataAreas.Count, bo.SboObject.SpecialPricesDataAreas.Count));
                }

                if (s_log.IsDebugEnabled) { s_log.DebugFormat("Updating special prices with itemcode '{0}' and cardCode '{1}'", bo.ItemCode, bo.CardCode); }

                // Update returns 0 on success; the error report names the record by its composite
                // key, for example ITEM1|CUST1.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), string.Format("{0}|{1}", bo.ItemCode, bo.CardCode), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), string.Format("{0}|{1}", bo.ItemCode, bo.CardCode), ex), ex);
            }
        }

        /// <summary>
        /// Adds new special prices passed as parameter T bo.
        /// </summary>
        /// <param name="bo">The new special prices BO which needs to be added.</param>
        /// <returns></returns>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding special prices");
            Validate.IsNotNull(bo, "SboSpecialPrices");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                // The same count rule as UpdateBO applies before a record is added.
                if (bo.SboObject.SpecialPricesDataAreas.Count != bo.SpecialPricesDataAreas.Count)
                {
                    throw new FensanixException(FensanixErrors.SpecialPricesDataAreasCountInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.ItemCode, bo.CardCode, bo.SpecialPricesDataAreas.Count, bo.SboObject.SpecialPricesDataAreas.Count));
                }

                if (s_log.IsDebugEnabled) { s_log.DebugFormat("Adding special prices with itemcode '{0}' and cardCode '{1}'", bo.ItemCode, bo.CardCode); }

                // Add returns 0 on success; the last error code and description are read right
                // after a failure, while they still describe this call.
                if (bo.SboObject.Add() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), string.Format("{0}|{1}", bo.ItemCode, bo.CardCode), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }

                // GetNewObjectKey returns the DI API key of the record just added, as a string.
                return this.SboConnection.Company.GetNewObjectKey();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), string.Format("{0}|{1}", bo.ItemCode, bo.CardCode), ex), ex);
            }
        }

        /// <summary>
        /// Deletes an existing special price.
        /// </summary>
        /// <param name="bo">The special prices BO to delete.</param>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting special prices");
            Validate.IsNotNull(bo, "SboSpecialPrices");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled) { s_log.DebugFormat("Deleting special prices with itemcode '{0}' and cardCode '{1}'", bo.ItemCode, bo.CardCode); }

                // Remove acts on the record already loaded in the wrapper; no data-area counts are
                // compared first.
                if (bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), string.Format("{0}|{1}", bo.ItemCode, bo.CardCode), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), string.Format("{0}|{1}", bo.ItemCode, bo.CardCode), ex), ex);
            }
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// A special price is keyed by item code and card code together, so it is read with the
        /// method taking both.
        /// </summary>
        public override T GetBO(string key)
        {
            // This throws NotSupportedException, not FensanixException, so callers that catch only
            // FensanixException will not catch it.
            throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
        }

        /// <summary>
        /// Gets the special price with the specified item code and card code.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="cardCode">The card code.</param>
        /// <returns></returns>
        public T GetBO(string itemCode, string cardCode)
        {
            s_log.DebugFormat("Getting special price with item code '{0}' and card code '{1}'", itemCode, cardCode);
            // A null or empty item code is rejected before any COM object is created.
            Validate.IsNotNullOrEmpty(itemCode, "SpecialPricesItemCode");
            Validate.IsNotNullOrEmpty(itemCode, "SpecialPricesCardCode");

            ISpecialPrices specialPricesData = null;
            // Starts true so the COM object is released on every path that does not hand it to a
            // BO, including an exception thrown by GetByKey.
            bool releaseObject = true;

            try
            {
                // Retrieve all required information
                specialPricesData = SboHelper.GetSBOBusinessObject<ISpecialPrices>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oSpecialPrices);
                // GetByKey loads the record in place and returns false when the item and card pair
                // has no special price.
                if (specialPricesData.GetByKey(itemCode, cardCode))
                {
                    s_log.DebugFormat("Special price found with item code '{0}' and card code '{1}'", itemCode, cardCode);

                    // Ownership of the COM object passes to the returned BO, so the finally block
                    // must leave it alive.
                    releaseObject = false;
                    return this.ConvertSboObjectToBO(specialPricesData);
                }
                else
                {
                    s_log.InfoFormat("No special price found with item code '{0}' and card code '{1}'", itemCode, cardCode);
                    releaseObject = true;
                    // A missing special price yields null rather than an exception.
                    return null;
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), string.Format("{0}|{1}", itemCode, cardCode), ex), ex);
            }
            finally
            {
                // The COM object is released at once when no BO took it, for example when ITEM1
                // has no special price for CUST1.
                if (releaseObject && specialPricesData != null)
                {
                    Marshal.ReleaseComObject(specialPricesData);
                    specialPricesData = null;
                }
            }
        }

        /// <summary>
        /// Gets the new added sbo special prices data areas line.
        /// </summary>
        /// <param name="specialPrices">The special prices.</param>
        /// <returns></returns>
        public virtual SboSpecialPricesDataAreas GetNewAddedSboSpecialPricesDataAreasLine(T specialPrices)
        {
            SboSpecialPricesDataAreas newLine = new SboSpecialPricesDataAreas();
            // The first data-area wrapper binds to the row the COM collection already holds, at
            // its RowNumber, instead of creating one; later ones go through
            // CreateNewSpecialPricesDataAreas.
            if (specialPrices.SpecialPricesDataAreas.Count == 0)
            {
                newLine.SetObjectAndLineNum(specialPrices.SboObject.SpecialPricesDataAreas, specialPrices.SboObject.SpecialPricesDataAreas.RowNumber);
            }
            else
            {
                newLine.CreateNewSpecialPricesDataAreas(specialPrices.SboObject.SpecialPricesDataAreas);
            }
            // Registering the wrapper keeps the list in step with the COM collection, which AddBO
            // and UpdateBO compare.
            specialPrices.SpecialPricesDataAreas.Add(newLine);

            return newLine;
        }

        /// <summary>
        /// Gets the new added sbo special prices quantity areas line.
        /// </summary>
        /// <param name="specialPricesDataAreas">The special prices data areas.</param>
        /// <returns></returns>
        public virtual SboSpecialPricesQuantityAreas GetNewAddedSboSpecialPricesQuantityAreasLine(SboSpecialPricesDataAreas specialPricesDataAreas)
        {
            SboSpecialPricesQuantityAreas newLine = new SboSpecialPricesQuantityAreas();
            // Both the count and the COM collection come from this one data area, so each data
            // area starts with its own first-row reuse; the first quantity line of a second data
            // area binds to that area's existing row.
            if (specialPricesDataAreas.SpecialPricesQuantityAreas.Count == 0)
            {
                newLine.SetObjectAndLineNum(specialPricesDataAreas.SboObject.SpecialPricesQuantityAreas, specialPricesDataAreas.SboObject.SpecialPricesQuantityAreas.RowNumber);
            }
            else
            {
                newLine.CreateNewSpecialPricesQuantityAreas(specialPricesDataAreas.SboObject.SpecialPricesQuantityAreas);
            }
            // The new line is tracked only in this data area's list, not in the special price as a
            // whole.
            specialPricesDataAreas.SpecialPricesQuantityAreas.Add(newLine);

            return newLine;
        }

        #endregion
    }
}
