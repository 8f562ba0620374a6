/*
 * Reads and writes SAP Business One warehouses through the DI API and returns them as a T derived
 * from SboWarehouse, looked up by warehouse code. Add, update and delete need Connection to be in
 * a transaction, treat a nonzero DI return code as failure and report errors under the warehouse
 * code. Active warehouses are also listed by running a fixed SQL query over OWHS through a
 * separate command provider, which maps the rows into a view object. FensanixException passes
 * through unchanged, and any other exception is wrapped in one.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	public abstract class SboWarehouseProvider<T> : SboBOProviderBase<T> where T : SboWarehouse
	{
		#region Fields

		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		protected SboWarehouseProvider() { }

		#region Methods

		#region Helper methods

		public override T GetNewBO()
		{
            try
            {
                s_log.Debug("Getting new warehouse");

                // The new DI object is handed to ConvertSboObjectToBO rather than released here.
                IWarehouses warehouses = this.SboConnection.GetSBOBusinessObject<IWarehouses>(BoObjectTypes.oWarehouses);

                return ConvertSboObjectToBO(warehouses);
            }
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
			}
		}

		/// <summary>
		/// Loads the warehouse whose code equals key, or returns null when GetByKey finds none. A
		/// null or empty key is rejected before any DI object is created.
		/// </summary>
		public override T GetBO(string key)
		{
			s_log.DebugFormat("Getting warehouse with key '{0}'", key);

			Validate.IsNotNullOrEmpty(key, "WarehouseKey");

           IWarehouses warehouses = null;

            // The finally block frees the COM object unless it was passed to ConvertSboObjectToBO,
            // so neither a miss nor an exception leaves it alive.
            bool releaseComObject = true;
            try
            {
                warehouses = this.SboConnection.GetSBOBusinessObject<IWarehouses>(BoObjectTypes.oWarehouses);

                if (warehouses.GetByKey(key))
                {
                    s_log.DebugFormat("Warehouse found with key '{0}'", key);

                    releaseComObject = false;

                    return ConvertSboObjectToBO(warehouses);
                }
                else
                {
                    s_log.InfoFormat("No warehouse found with key '{0}'", key);

                    releaseComObject = true;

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
                if (releaseComObject && (warehouses != null))
                {
                    Marshal.ReleaseComObject(warehouses);
                    warehouses = null;
                }
            }
		}

		public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			s_log.Debug("Updating warehouse");

			Validate.IsNotNull(bo, "SboWarehouse");

			// Every write checks for an open transaction before calling the DI API, so nothing is
			// sent outside one.
			if (!Connection.InTransaction)
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));

			try
			{
				if (s_log.IsDebugEnabled)
					s_log.DebugFormat("Updating warehouse with code '{0}'", bo.WarehouseCode);

				// Any nonzero result from Update is a failure. The DI error code and text are read
				// from the Company immediately after and reported with the warehouse code.
				if (bo.SboObject.Update() != 0)
					throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.WarehouseCode, this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.WarehouseCode, ex), ex);
			}
		}

		public override string AddBO(T bo)
		{
			s_log.Debug("Adding warehouse");

			Validate.IsNotNull(bo, "SboWarehouse");

			if (!Connection.InTransaction)
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));

			try
			{
				if (s_log.IsDebugEnabled)
					s_log.DebugFormat("Adding warehouse with code '{0}'", bo.WarehouseCode);

				if (bo.SboObject.Add() != 0)
					throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.WarehouseCode, this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));

				// Returns the key the Company reports for the object just added.
				return this.SboConnection.Company.GetNewObjectKey();
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.WarehouseCode, ex), ex);
			}
		}

		public override void DeleteBO(T bo)
		{
			s_log.Debug("Deleting warehouse");

			Validate.IsNotNull(bo, "SboWarehouse");

			if (!Connection.InTransaction)
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));

			try
			{
				if (s_log.IsDebugEnabled)
					s_log.DebugFormat("Deleting warehouse with code '{0}'", bo.WarehouseCode);

				// Remove follows the same rule: zero means success, and any other value raises the
				// DI error for this warehouse code.
				if (bo.SboObject.Remove() != 0)
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.WarehouseCode, this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.WarehouseCode, ex), ex);
			}
		}

		#endregion

		#region Specific methods

		/// <summary>
		/// Builds SQL that selects WhsCode and WhsName from OWHS where Inactive equals N, ordered
		/// by WhsCode, so the result lists active warehouses in code order. Every name and the
		/// value go through SqlCommandHelper for escaping.
		/// </summary>
		private static string GetQueryGetWarehousesCodeName()
		{
			// 255 is only the starting capacity; the builder grows if the query runs longer.
			var query = new StringBuilder(255);
			// Select part
			query.Append("SELECT ");
			query.Append(SqlCommandHelper.EscapeColumnName("WhsCode"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeColumnName("WhsName"));
			// From part
			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("OWHS"));
			// Where part
			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OWHS", "Inactive"));
			query.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("N", System.Globalization.CultureInfo.InvariantCulture));
			// OrderBy part
			query.Append(" ORDER BY ");
			query.Append(SqlCommandHelper.EscapeColumnName("WhsCode"));

			return query.ToString();
		}

		/// <summary>
		/// Returns the code and name of each active warehouse as an SboGetWarehousesCodeNameView.
		/// Each call creates a new command provider on this provider's Connection to run the query.
		/// </summary>
		public SboGetWarehousesCodeNameView GetWarehousesCodeName()
		{
			var commandProvider = new Providers.TordeniaCommandProviderInternal(this.Connection);
			return commandProvider.RunQuery<SboGetWarehousesCodeNameView>(GetQueryGetWarehousesCodeName());
		}
		#endregion

		#endregion
	}
}
