/*
 * Wraps the SAPbobsCOM warehouse object (IWarehouses) for business objects of type T. It hands out
 * blank objects, loads one by warehouse code, and adds, updates or removes one. Loads create a COM
 * object through SboHelper and hand it to ConvertSboObjectToBO. Writes act on the COM object in
 * bo.SboObject and need an open transaction on Connection. A separate path reads the code and name
 * of active warehouses into a view object with a plain SQL query rather than through COM objects.
 * Failures leave as FensanixException, with the warehouse code in the message.
 */
using System;
using System.Globalization;
using System.Text;

using sboBusinessObjects = Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <typeparam name="T">Class which inherits from SboWarehouse.</typeparam>
    public abstract class SboWarehouseProvider<T> : SboBOProviderBase<T>
        where T : sboBusinessObjects.SboWarehouse
    {
        /// <summary>
        /// A static field of a generic class exists once per closed type, so each T gets its own
        /// logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected SboWarehouseProvider()
            : base()
        {

        }

        /// <summary>
        /// The COM object created here is owned by the returned business object and is not
        /// released.
        /// </summary>
        public override T GetNewBO()
        {
            try
            {
                s_log.Debug("Getting new warehouse");
                var sboWarehouse = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IWarehouses>(
                    base.SboConnection, SAPbobsCOM.BoObjectTypes.oWarehouses);
                return ConvertSboObjectToBO(sboWarehouse);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log,  typeof(T).ToString(), ex), ex);
            }
        }

        /// <summary>
        /// Returns null when no warehouse has this code; a found warehouse keeps its COM object
        /// inside the returned T.
        /// </summary>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting warehouse with key '{0}'", key);

            // A null or empty code is rejected before any COM object is created.
            Validate.IsNotNullOrEmpty(key, "WarehouseKey");

            SAPbobsCOM.IWarehouses sboWarehouse = null;
            // True by default, so the finally block releases the COM object when nothing is found
            // or when GetByKey throws. It is cleared only when the object is handed to the result.
            bool releaseSboObject = true;
            try
            {
                sboWarehouse = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IWarehouses>(
                    base.SboConnection, SAPbobsCOM.BoObjectTypes.oWarehouses);
                if (sboWarehouse.GetByKey(key)) // Get by key
                {
                    s_log.DebugFormat("Warehouse found with key '{0}'", key);
                    releaseSboObject = false;
                    return ConvertSboObjectToBO(sboWarehouse);
                }
                else
                {
                    s_log.InfoFormat("No warehouse found with key '{0}'", key);
                    releaseSboObject = true;
                    return null;
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key, ex), ex);
            }
            finally
            {
                // The null check covers a failure while creating the COM object, when there is
                // nothing to release.
                if (releaseSboObject && sboWarehouse != null)
                {
                    Marshal.ReleaseComObject(sboWarehouse);
                    sboWarehouse = null;
                }
            }
        }

        /// <summary>
        /// Saves the changes made on bo.SboObject; the two flags are not read here. A non-zero
        /// Update result becomes SboErrorUpdatingBO with the company's last error code and
        /// description. Any other exception is wrapped as UnknownErrorUpdatingBO.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating warehouse");
            Validate.IsNotNull(bo, "SboWarehouse");

            // Refuses to write outside a transaction on Connection, before touching the COM
            // object.
            if (!base.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating warehouse with code '{0}'", bo.WarehouseCode);
                }

                if (bo.SboObject.Update() != 0)
                // If error, throw exception.
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(),
                        bo.WarehouseCode, base.SboConnection.Company.GetLastErrorCode(), base.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                // A FensanixException raised by the result check above leaves unchanged rather
                // than being wrapped as an unknown error.
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(),
                    bo.WarehouseCode, ex), ex);
            }
        }

        /// <summary>
        /// Adds bo.SboObject as a new warehouse and returns the key the company assigns, as text.
        /// </summary>
        public override String AddBO(T bo)
        {
            s_log.Debug("Adding warehouse");
            Validate.IsNotNull(bo, "SboWarehouse");

            if (!base.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding warehouse with code '{0}'", bo.WarehouseCode);
                }

                if (bo.SboObject.Add() != 0)
                // If error, throw exception.
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(),
                                bo.WarehouseCode,
                                base.SboConnection.Company.GetLastErrorCode(),
                                base.SboConnection.Company.GetLastErrorDescription()));
                }

                // GetNewObjectKey reports the key of the last object added, so it is read straight
                // after the successful Add.
                return base.SboConnection.Company.GetNewObjectKey();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(),
                    bo.WarehouseCode, ex), ex);
            }
        }

        /// <summary>
        /// Same transaction check and error handling as UpdateBO, around a Remove call.
        /// </summary>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting warehouse");
            Validate.IsNotNull(bo, "SboWarehouse");

            if (!base.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Deleting warehouse with code '{0}'", bo.WarehouseCode);
                }

                if (bo.SboObject.Remove() != 0)
                // If error, throw exception.
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(),
                        bo.WarehouseCode, base.SboConnection.Company.GetLastErrorCode(), base.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(),
                    bo.WarehouseCode, ex), ex);
            }
        }

        /// <summary>
        /// Builds, from no input, a query for the code and name of every warehouse whose Inactive
        /// flag is "N", sorted by code. Table, column names and the literal all pass through
        /// SqlCommandHelper escaping.
        /// </summary>
        static private String GetQueryGetWarehousesCodeName()
        {
            // 255 is only the starting capacity; the builder grows if the query is longer.
            StringBuilder sbQueryProductionParameterSeries = new StringBuilder(255);

            sbQueryProductionParameterSeries.Append("SELECT ");
            sbQueryProductionParameterSeries.Append(SqlCommandHelper.EscapeColumnName("WhsCode"));
            sbQueryProductionParameterSeries.Append(", ");
            sbQueryProductionParameterSeries.Append(SqlCommandHelper.EscapeColumnName("WhsName"));

            sbQueryProductionParameterSeries.Append(" FROM ");
            sbQueryProductionParameterSeries.Append(SqlCommandHelper.EscapeTableName("OWHS"));

            sbQueryProductionParameterSeries.Append(" WHERE ");
            sbQueryProductionParameterSeries.Append(SqlCommandHelper.EscapeTableColumnName("OWHS", "Inactive"));
            // The literal is formatted by SqlCommandHelper rather than written inline, so its
            // quoting follows the helper's rules.
            sbQueryProductionParameterSeries.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("N", CultureInfo.InvariantCulture)); // Show only active warehouses

            sbQueryProductionParameterSeries.Append(" ORDER BY ");
            sbQueryProductionParameterSeries.Append(SqlCommandHelper.EscapeColumnName("WhsCode")); // Show warehouses sorted by code

            return sbQueryProductionParameterSeries.ToString();
        }

        /// <summary>
        /// Runs the fixed query on this provider's Connection and maps the rows into a
        /// SboGetWarehousesCodeNameView.
        /// </summary>
        public SboGetWarehousesCodeNameView GetWarehousesCodeName()
        {
            return new TordeniaCommandProviderInternal(this.Connection).RunQuery<SboGetWarehousesCodeNameView>(GetQueryGetWarehousesCodeName());
        }
    }
}
