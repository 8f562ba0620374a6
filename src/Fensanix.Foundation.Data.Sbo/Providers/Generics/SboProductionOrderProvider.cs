/*
 * Manages SAP Business One production orders through the DI API for an order type T whose lines
 * are of type S. Loading and creation go through the two-argument ConvertSboObjectToBO, which is
 * told whether the COM object is a blank order; the one-argument base form throws
 * NotSupportedException. Update and add require an open transaction and turn a nonzero DI API
 * return into a FensanixException with the company's last error. Closing sets the status to Closed
 * and saves through UpdateBO. CloseAllDocuments first collects the keys of open orders with a
 * query, then loads and closes each.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// S needs a parameterless constructor so GetNewAddedProductionOrderLine can create line
    /// wrappers with new S().
    /// </summary>
    public abstract class SboProductionOrderProvider<T, S> : SboBOProviderBase<T>
            where T : SboProductionOrder<S>
            where S : SboProductionOrderLine, new()
    {
        /// <summary>
        /// Receives true from GetNewBO and false from GetBO(int), so derived converters can treat
        /// blank and loaded COM objects differently.
        /// </summary>
        [System.CLSCompliant(false)]
        protected abstract T ConvertSboObjectToBO(IProductionOrders obj, bool isNewProductionOrder);

        protected SboProductionOrderProvider()
        {
        }

        /// <summary>
        /// The blank COM object is not released here; it is handed to the converter with
        /// isNewProductionOrder set to true.
        /// </summary>
        public override T GetNewBO()
        {
            try
            {
                s_log.DebugFormat("Getting new production order of type '{0}'", typeof(T));
                IProductionOrders bObject = this.GetSBOProductionOrderObject();
                return this.ConvertSboObjectToBO(bObject, true);
            }
            catch (FensanixException)
            {
                // Errors that are already FensanixException pass through unchanged so they are not
                // wrapped twice; anything else is wrapped with the original as inner exception.
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), e), e);
            }
        }

        /// <summary>
        /// The key is parsed as Int32 with the database culture before delegating to GetBO(int); a
        /// null key parses to 0, and a non-numeric key throws from Convert outside any wrapping try
        /// block.
        /// </summary>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting production order of type '{1}' with key '{0}'", key, typeof(T));
            return GetBO(Convert.ToInt32(key, this.Connection.DbCultureInfo));
        }

        /// <summary>
        /// Shortcut that passes false for both flags; CloseBO saves through it.
        /// </summary>
        public void UpdateBO(T bo)
        {
            this.UpdateBO(bo, false, false);
        }

        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.DebugFormat("Updating production order of type '{0}'.", typeof(T));
            Validate.IsNotNull(bo, "SboProductionOrder");

            // Checked before the COM call, so no save reaches the DI API while the connection is
            // not in a transaction.
            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating production order of type '{0}' with docEntry '{1}'", typeof(T), bo.DocEntry);
                }

                // A nonzero result is turned into a FensanixException, with DocEntry formatted in
                // the database culture as the identifier.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(this.Connection.DbCultureInfo), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(this.Connection.DbCultureInfo), e), e);
            }
        }

        /// <summary>
        /// Returns the key the company reports for the order just added, read straight after a
        /// successful Add.
        /// </summary>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding production order");
            Validate.IsNotNull(bo, "SboProductionOrder");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating production order of type '{0}' with docEntry '{1}'", typeof(T), bo.DocEntry);
                }

                if (bo.SboObject.Add() != 0)
                {
                    // An order has no DocEntry yet when Add fails, so the error names it with the
                    // placeholder "<new>".
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), "<new>", this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }

                return this.SboConnection.Company.GetNewObjectKey();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), "<new>", e), e);
            }
        }

        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting production order");
        }


        /// <summary>
        /// GetNewBO and GetBO(int) both create their oProductionOrders COM object through this
        /// method.
        /// </summary>
        [System.CLSCompliant(false)]
        protected IProductionOrders GetSBOProductionOrderObject()
        {
            return SboHelper.GetSBOBusinessObject<IProductionOrders>(this.SboConnection, BoObjectTypes.oProductionOrders);
        }

        /// <summary>
        /// Blocks the base one-argument conversion, because a production order converter must also
        /// know whether the object is new.
        /// </summary>
        protected override T ConvertSboObjectToBO(object obj)
        {
            throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
        }

        /// <summary>
        /// Returns null when GetByKey finds no order; only a COM object that was not handed to a
        /// returned order is released.
        /// </summary>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting v of type '{1}' with key '{0}'", key, typeof(T));

            IProductionOrders bObject = null;
            // Starts true so that a throw from object creation or GetByKey still releases the COM
            // object in the finally block.
            bool releaseCom = true;
            try
            {
                bObject = this.GetSBOProductionOrderObject();

                if (bObject.GetByKey(key))
                {
                    s_log.DebugFormat("Production order of type '{1}' found with key '{0}'", key, typeof(T));
                    // Cleared before conversion because the returned order keeps the loaded COM
                    // object.
                    releaseCom = false;
                    return this.ConvertSboObjectToBO(bObject, false);
                }
                else
                {
                    s_log.InfoFormat("No production order of type '{1}' found with key '{0}'", key, typeof(T));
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
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(this.Connection.DbCultureInfo), e), e);
            }
            finally
            {
                if (releaseCom && bObject != null)
                {
                    Marshal.ReleaseComObject(bObject);
                    bObject = null;
                }
            }
        }

        /// <summary>
        /// The first call, with po.Lines empty, wraps the line the COM Lines object already exposes
        /// (passing true); each later call has the wrapper create a new COM line. In both cases the
        /// wrapper is appended to po.Lines, so a second call sees Count 1 and creates a line.
        /// </summary>
        public virtual S GetNewAddedProductionOrderLine(T po)
        {
            S addedPOLine = new S();
            if (po.Lines.Count == 0)
            {
                addedPOLine.SetObjectAndLineNum(po.SboObject.Lines, po.SboObject.Lines.LineNumber, true);
            }
            else
            {
                addedPOLine.CreateNewProductionOrderLine(po.SboObject.Lines);
            }
            po.Lines.Add(addedPOLine);
            return addedPOLine;
        }

        /// <summary>
        /// Parses with Convert.ToInt32 and no format provider, so the current culture applies; a
        /// null key becomes 0.
        /// </summary>
        public override bool DoesBOExists(string key)
        {
            return DoesBOExists(Convert.ToInt32(key));
        }

        public bool DoesBOExists(int key)
        {
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, this.Connection, typeof(T), key);
        }

        /// <summary>
        /// Same as CloseBO; both names lead to the same status change and save.
        /// </summary>
        public void CloseDocument(T bo)
        {
            this.CloseBO(bo);
        }

        /// <summary>
        /// An order already Closed is left as it is, with no save and no transaction check.
        /// Otherwise the status is set to Closed and the save goes through UpdateBO, which throws
        /// if no transaction is open.
        /// </summary>
        public void CloseBO(T bo)
        {
            s_log.DebugFormat("Close document of type '{0}'.", typeof(T));
            Validate.IsNotNull(bo, "bo");

            if (bo.Status != SboProductionOrderStatus.Closed)
            {
                bo.Status = SboProductionOrderStatus.Closed;
                this.UpdateBO(bo);
            }
        }

        /// <summary>
        /// Collects the DocEntry of every row the open-orders query returns, moving forward until
        /// EoF; no rows give an empty list.
        /// </summary>
        protected virtual List<int> GetNonClosedProductionOrders()
        {
            List<int> result = new List<int>();
            using (var recordSet = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetNonClosedProductionOrders(this.Connection.DbTool), this.Connection))
            {
                while (!recordSet.EoF)
                {
                    result.Add(recordSet.GetTypedValue<int>("DocEntry"));
                    recordSet.MoveNext();
                }
            }
            return result;
        }

        /// <summary>
        /// All keys are read and the recordset disposed before any order is loaded or saved. Each
        /// open order is then loaded again by key and closed, so a transaction must be open for the
        /// saves.
        /// </summary>
        public virtual void CloseAllDocuments()
        {
            foreach (var productionOrderKey in GetNonClosedProductionOrders())
            {
                T productionOrder = this.GetBO(productionOrderKey);
                CloseBO(productionOrder);
            }
        }

        #region Logger

        /// <summary>
        /// Each closed generic type gets its own static copy of this logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion
    }

}
