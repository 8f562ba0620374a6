/*
 * Generic provider for production orders over the SAP Business One DI API; derived classes supply
 * the order type T and its line type S. New and loaded IProductionOrders COM objects come from
 * GetSBOProductionOrderObject and are turned into BOs by the abstract two-argument
 * ConvertSboObjectToBO, whose flag is true for new orders and false for loaded ones. Update and
 * Add call the DI API on the BO's SboObject and need an open transaction. Closing loads each order
 * whose DocEntry a query reports as not closed, sets its status to Closed and updates it.
 * GetNewAddedProductionOrderLine keeps the BO's Lines list in step with the COM object's lines.
 */
using System;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <inheritdoc cref="SboBOProviderBase{SboProductionOrder}" />
    public abstract class SboProductionOrderProvider<T, S> : SboBOProviderBase<T>
        where T : SboProductionOrder<S>
        where S : SboProductionOrderLine, new()
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructors the provider protected.
        /// </summary>
        protected SboProductionOrderProvider() { }

        /// <summary>
        /// Converts the sbo object to the type of the BO.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        protected abstract T ConvertSboObjectToBO(SAPbobsCOM.IProductionOrders obj, bool isNewProductionOrder);

        /// <inheritdoc />
        public override T GetNewBO()
        {
            try
            {
                s_log.DebugFormat("Getting new production order of type '{0}'", typeof(T));
                SAPbobsCOM.IProductionOrders boobj = this.GetSBOProductionOrderObject();

                // true marks the order as new; GetBO(int) passes false for an order loaded from
                // the database.
                return this.ConvertSboObjectToBO(boobj, true);
            }
            catch (FensanixException)
            {
                // FensanixExceptions pass through untouched so that their specific error is kept;
                // anything else is wrapped as an unknown get-new error with the original as inner
                // exception.
                throw;
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception, and the message names the
                // requested type.
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), e), e);
            }

        }

        /// <inheritdoc />
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting production order of type '{1}' with key '{0}'", key, typeof(T));

            // The string key is parsed with the database culture, so a non-numeric key throws
            // here, before the COM object is created, and is not wrapped as a FensanixException.
            return this.GetBO(Convert.ToInt32(key, Connection.DbCultureInfo));
        }

        /// <inheritdoc />
        public void UpdateBO(T bo)
        {
            // Shortcut for a full update with both flags false. The override below does not read
            // either flag.
            UpdateBO(bo, false, false);
        }

        /// <inheritdoc />
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.DebugFormat("Updating production order of type '{0}'.", typeof(T));

            Validate.IsNotNull(bo, "SboProductionOrder");

            // Updates are only allowed inside an open transaction; otherwise a
            // TransactionMustBeStarted error is thrown before the DI API is called.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating production order of type '{0}' with docEntry '{1}'", typeof(T), bo.DocEntry);
                }

                // Update writes the values set on the BO's COM object. The DI API returns 0 on
                // success.
                int result = bo.SboObject.Update();

                if (result != 0)
                {
                    // The DocEntry is formatted with the database culture, and the company's last
                    // error details are read right after the failed call.
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }

            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), e), e);
            }

        }

        /// <inheritdoc />
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding production order");
            Validate.IsNotNull(bo, "SboProductionOrder");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating production order of type '{0}' with docEntry '{1}'", typeof(T), bo.DocEntry);
                }

                int result = bo.SboObject.Add();

                if (result != 0)
                {
                    // A failed add has no DocEntry to report, so the error names the order as
                    // <new>.
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), "<new>", this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }

                // The company reports the key of the object just added, and it is returned to the
                // caller as a string.
                string newDocEntryString = this.SboConnection.Company.GetNewObjectKey();
                return newDocEntryString;
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Unexpected exceptions are wrapped as unknown add errors, with the original kept
                // as the inner exception.
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), "<new>", e), e);
            }
        }

        /// <inheritdoc />
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting production order");
        }

        /// <summary>
        /// Gets the SBO production order object.
        /// </summary>
        /// <returns></returns>
        [CLSCompliant(false)]
        protected SAPbobsCOM.IProductionOrders GetSBOProductionOrderObject()
        {
            // Each call creates a new COM object. The caller either keeps it in a BO or releases
            // it, as GetBO(int) does.
            return SboHelper.GetSBOBusinessObject<SAPbobsCOM.IProductionOrders>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oProductionOrders);
        }

        /// <inheritdoc />
        protected override T ConvertSboObjectToBO(object obj)
        {
            // Blocks the one-argument conversion, so every conversion goes through the overload
            // that carries the new-or-loaded flag.
            throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
        }

        /// <summary>
        /// Gets the specified BO.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting v of type '{1}' with key '{0}'", key, typeof(T));

            SAPbobsCOM.IProductionOrders boobj = null;
            // Starts true so that a failed lookup, or an exception from GetByKey, releases the COM
            // object in finally.
            bool returnDefaultValue = true;
            try
            {
                boobj = GetSBOProductionOrderObject();

                // GetByKey returns false when no production order has this key.
                bool result = boobj.GetByKey(key);
                if (result)
                {
                    s_log.DebugFormat("Production order of type '{1}' found with key '{0}'", key, typeof(T));

                    returnDefaultValue = false;
                    // false tells the converter that this order was loaded rather than newly
                    // created.
                    return this.ConvertSboObjectToBO(boobj, false);
                }

                s_log.InfoFormat("No production order of type '{1}' found with key '{0}'", key, typeof(T));
                returnDefaultValue = true;
                // A missing order is not an error. Callers get null, because T is a class.
                return default(T);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                // The key is formatted with the database culture for the error message.
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(Connection.DbCultureInfo), e), e);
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

        /// <summary>
        /// Gets the new added production order line.
        /// </summary>
        /// <param name="po"></param>
        public virtual S GetNewAddedProductionOrderLine(T po)
        {
            // The new() constraint on S lets the provider create the line wrapper itself.
            S line = new S();

            if (po.Lines.Count == 0)
            {
                // With no lines tracked yet, the wrapper is bound to the line the COM Lines object
                // points at, given by its LineNumber, and no line is added.
                line.SetObjectAndLineNum(po.SboObject.Lines, po.SboObject.Lines.LineNumber, true);
            }
            else //Add new production order line if there are already lines in the production order
            {
                // When lines are already tracked, the wrapper creates a further line on the COM
                // Lines object.
                line.CreateNewProductionOrderLine(po.SboObject.Lines);
            }

            // Appending keeps po.Lines in step with the COM lines. Example: the first call binds
            // to the existing line and Count becomes 1. The second call sees Count 1, creates a
            // line, and Count becomes 2.
            po.Lines.Add(line);

            return line;
        }

        public override bool DoesBOExists(string key)
        {
            // The key is converted to int before the lookup. A non-numeric key throws
            // FormatException from Convert.ToInt32, which is not wrapped.
            return DoesBOExists(Convert.ToInt32(key));
        }

        public bool DoesBOExists(int key)
        {
            // The check itself is done by the helper, using this connection, the BO type and the
            // integer key.
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(T), key);
        }

        public void CloseDocument(T bo)
        {
            // Same as CloseBO.
            CloseBO(bo);
        }

        public void CloseBO(T bo)
        {
            s_log.DebugFormat("Close document of type '{0}'.", typeof(T));

            Validate.IsNotNull(bo, "bo");

            // An order that is already Closed is left alone. No update is made, so no transaction
            // is needed for it.
            if (bo.Status != SboProductionOrderStatus.Closed)
            {
                bo.Status = SboProductionOrderStatus.Closed;
                // Goes through UpdateBO, so closing needs an open transaction, and a DI API
                // failure comes back as a FensanixException.
                UpdateBO(bo);
            }
        }

        /// <summary>
        /// Gets the doc entries of all non-closed production orders.
        /// </summary>
        protected virtual List<int> GetNonClosedProductionOrders()
        {
            List<int> nonClosedProductionOrderDocEntries = new List<int>();

            // The query text is built for the database tool this connection uses.
            string query = SboCommands.GetNonClosedProductionOrders(Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                // Reads the DocEntry column row by row until EoF. An empty result gives an empty
                // list.
                while (!rs.EoF)
                {
                    nonClosedProductionOrderDocEntries.Add(rs.GetTypedValue<int>("DocEntry"));
                    rs.MoveNext();
                }
            }

            return nonClosedProductionOrderDocEntries;
        }

        /// <summary>
        /// Closes all document.
        /// </summary>
        public virtual void CloseAllDocuments()
        {
            // All DocEntries are collected, and the recordset is closed, before any order is
            // loaded or updated.
            List<int> nonClosedProductionOrderDocEntries = GetNonClosedProductionOrders();

            //Close all documents
            foreach (int docEntry in nonClosedProductionOrderDocEntries)
            {
                // Each order is loaded and closed in turn, each close being its own DI API update.
                // If an order is not found, GetBO returns null and CloseBO's null check rejects
                // it.
                T bo = this.GetBO(docEntry);
                CloseBO(bo);
            }
        }
    }
}
