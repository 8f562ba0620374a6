/*
 * Manages units of measure through the company's IUnitOfMeasurementsService. Each method gets the
 * service, uses it and releases it in a finally block, together with any params object. A
 * UnitOfMeasurement that becomes the returned wrapper is not released. Add, update and delete need
 * an open transaction. A flag set just before the service call decides whether a failure is
 * reported as an SBO error, with the company's last error, or as an unknown error. Two static
 * caches, one per closed type T, map codes to entries and entries to codes, and are filled from
 * database queries on first lookup.
 */
using System;
using System.Reflection;
using System.Globalization;
using SAPbobsCOM;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	public abstract class SboUomProvider<T> : SboBOProviderBase<T> 
		where T : SboUom
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Code-to-entry cache. It is static, so all instances of a closed type share it; this
		/// class adds entries on first lookup and never removes or refreshes them, including in
		/// UpdateBO and DeleteBO.
		/// </summary>
		private static TordeniaDictionary<string, int> s_listOfUomEntriesByCode = new TordeniaDictionary<string, int>();
		/// <summary>
		/// Entry-to-code cache, filled the same way by GetUomCodeOfUomEntry and kept separately
		/// from the forward cache.
		/// </summary>
		private static TordeniaDictionary<int, string> s_listOfUomCodesByEntry = new TordeniaDictionary<int, string>();

		#region "Functions"

		protected SboUomProvider()
		{
		}

		/// <summary>
		/// Builds an empty UnitOfMeasurement data interface from the service; the service is
		/// released in finally, while the returned data object stays with the wrapper.
		/// </summary>
		public override T GetNewBO()
		{
			IUnitOfMeasurementsService unitOfMeasurementsService = null;
			try
			{
				s_log.Debug("Getting new Uom");
				unitOfMeasurementsService = SboHelper.GetSBOCompanyService<IUnitOfMeasurementsService>(this.SboConnection, ServiceTypes.UnitOfMeasurementsService);
				UnitOfMeasurement sboNewObject = (UnitOfMeasurement)unitOfMeasurementsService.GetDataInterface(UnitOfMeasurementsServiceDataInterfaces.uomsdiUnitOfMeasurement);
				return ConvertSboObjectToBO(sboNewObject);
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
			}
			finally
			{
				if (unitOfMeasurementsService != null)
				{
					Marshal.ReleaseComObject(unitOfMeasurementsService);
					unitOfMeasurementsService = null;
				}
			}
		}

		/// <summary>
		/// Fills a params object with the AbsEntry and asks the service for the unit. The params
		/// and the service are always released, but the unit is released only when it is not handed
		/// to the caller.
		/// </summary>
		public T GetBO(int key)
		{
			s_log.DebugFormat("Getting uom with integer entry '{0}'", key);
			
			IUnitOfMeasurementsService unitOfMeasurementsService = null;
			UnitOfMeasurement sboObject = null;
			UnitOfMeasurementParams sboMethodParameter = null;

			bool sboObjectIsInvalid = true;
			try
			{
				unitOfMeasurementsService = SboHelper.GetSBOCompanyService<IUnitOfMeasurementsService>(this.SboConnection, ServiceTypes.UnitOfMeasurementsService);
				sboMethodParameter = (UnitOfMeasurementParams)unitOfMeasurementsService.GetDataInterface(UnitOfMeasurementsServiceDataInterfaces.uomsdiUnitOfMeasurementParams);
				sboMethodParameter.AbsEntry = key;
				sboObject = unitOfMeasurementsService.Get(sboMethodParameter);
				// A null result means no unit was found and gives null, while an exception from
				// Get is wrapped as an unknown error that carries the key.
				if (sboObject != null)
				{
					s_log.DebugFormat("Uom found with entry '{0}'", key);
					sboObjectIsInvalid = false;
					return ConvertSboObjectToBO(sboObject);
				}


				s_log.InfoFormat("No uom found with entry '{0}'", key);
				sboObjectIsInvalid = true;
				return null;
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(CultureInfo.InvariantCulture), e), e);
			}
			finally
			{
				if (sboObjectIsInvalid && sboObject != null)
				{
					Marshal.ReleaseComObject(sboObject);
					sboObject = null;
				}
				if (sboMethodParameter != null)
				{
					Marshal.ReleaseComObject(sboMethodParameter);
					sboMethodParameter = null;
				}
				if (unitOfMeasurementsService != null)
				{
					Marshal.ReleaseComObject(unitOfMeasurementsService);
					unitOfMeasurementsService = null;
				}
			}
		}

		/// <summary>
		/// Parses the key with the invariant culture: "12" gives entry 12, and "abc" raises
		/// KeyMustBeTypeInteger. A number beyond the Int32 range raises OverflowException, which
		/// this catch does not handle.
		/// </summary>
		public override T GetBO(string key)
		{
			s_log.DebugFormat("Getting uom with string key '{0}'", key);

			Validate.IsNotNullOrEmpty(key, "UomKey");
			int intKey;
			try
			{
				intKey = Int32.Parse(key, CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
				throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
			}
			return GetBO(intKey);
		}

		/// <summary>
		/// The header flags are not read; the whole SboObject goes to the service's Update.
		/// </summary>
		public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			s_log.Debug("Updating uom");
			Validate.IsNotNull(bo, "SboUom");

			IUnitOfMeasurementsService unitOfMeasurementsService = null;

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			// This flag is set just before the service call. A failure while getting the service
			// is reported as an unknown error, and a failure from Update as an SBO error with the
			// company's last error code and description.
			bool sboMethodMightHaveAddedChangesToDB = false;
			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Updating uom with entry '{0}'", bo.AbsEntry);
				}

				unitOfMeasurementsService = SboHelper.GetSBOCompanyService<IUnitOfMeasurementsService>(this.SboConnection, ServiceTypes.UnitOfMeasurementsService);
				sboMethodMightHaveAddedChangesToDB = true;
				unitOfMeasurementsService.Update(bo.SboObject);
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				if (sboMethodMightHaveAddedChangesToDB)
				{
					throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
				}
				throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), ex), ex);
			}
			finally 
			{
				if (unitOfMeasurementsService != null)
				{
					Marshal.ReleaseComObject(unitOfMeasurementsService);
					unitOfMeasurementsService = null;
				}
			}
		}

		public override string AddBO(T bo)
		{
			s_log.Debug("Adding uom");
			Validate.IsNotNull(bo, "SboUom");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			bool sboMethodMightHaveAddedChangesToDB = false;
			IUnitOfMeasurementsService unitOfMeasurementsService = null;
			UnitOfMeasurementParams sboMethodParameter = null;

			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Adding uom with entry '{0}'", bo.AbsEntry);
				}

				unitOfMeasurementsService = SboHelper.GetSBOCompanyService<IUnitOfMeasurementsService>(this.SboConnection, ServiceTypes.UnitOfMeasurementsService);
				sboMethodMightHaveAddedChangesToDB = true;
				// The service returns a params object whose AbsEntry is the new key, returned as
				// text; the params object is released in finally after the key has been read.
				sboMethodParameter = unitOfMeasurementsService.Add(bo.SboObject);
				int newKey = sboMethodParameter.AbsEntry;
				return newKey.ToString();
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				if (sboMethodMightHaveAddedChangesToDB)
				{
					// When the company holds no last error code, the failure is reported with the
					// fixed code 41027 and the exception's message instead of the company's
					// description.
					if (this.SboConnection.Company.GetLastErrorCode() == 0)
					{
						throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), 41027, ex.Message));
					}
					throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));                    
				}
				throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), ex), ex);
			}
			finally
			{
				if (unitOfMeasurementsService != null)
				{
					Marshal.ReleaseComObject(unitOfMeasurementsService);
					unitOfMeasurementsService = null;
				}
				if (sboMethodParameter != null)
				{
					Marshal.ReleaseComObject(sboMethodParameter);
					sboMethodParameter = null;
				}
			}
		}

		public override void DeleteBO(T bo)
		{
			s_log.Debug("Deleting uom");
			Validate.IsNotNull(bo, "SboUom");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}
			if (s_log.IsDebugEnabled)
			{
				s_log.DebugFormat("Deleting uom with entry '{0}'", bo.AbsEntry);
			}

			bool sboMethodMightHaveAddedChangesToDB = false;
			IUnitOfMeasurementsService unitOfMeasurementsService = null;
			UnitOfMeasurementParams sboMethodParameter = null;
			try
			{
				unitOfMeasurementsService = SboHelper.GetSBOCompanyService<IUnitOfMeasurementsService>(this.SboConnection, ServiceTypes.UnitOfMeasurementsService);
				sboMethodParameter = (UnitOfMeasurementParams)unitOfMeasurementsService.GetDataInterface(UnitOfMeasurementsServiceDataInterfaces.uomsdiUnitOfMeasurementParams);
				// The params key is taken from the wrapped COM object's AbsEntry, while the log
				// and error messages use bo.AbsEntry.
				sboMethodParameter.AbsEntry = bo.SboObject.AbsEntry;


				sboMethodMightHaveAddedChangesToDB = true;
				unitOfMeasurementsService.Delete(sboMethodParameter);
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				if (sboMethodMightHaveAddedChangesToDB)
				{
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
				}
				throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), ex), ex);
			}
			finally
			{
				if (sboMethodParameter != null)
				{
					Marshal.ReleaseComObject(sboMethodParameter);
					sboMethodParameter = null;
				}
				if (unitOfMeasurementsService != null)
				{
					Marshal.ReleaseComObject(unitOfMeasurementsService);
					unitOfMeasurementsService = null;
				}
			}
		}

		/// <summary>
		/// Maps a unit code to its entry and queries the database only on a cache miss. For
		/// example, the first call for a code runs the query and stores the result, and later calls
		/// read the cache. Null is reported as UomNotFound, and a query with no rows throws the
		/// same error without caching anything.
		/// </summary>
		public int GetUomEntryOfUomCode(string uomCode)
		{
			if (uomCode == null)
			{
				throw new FensanixException(FensanixErrors.UomNotFound(s_log, uomCode));
			}

			if (!s_listOfUomEntriesByCode.ContainsKey(uomCode))
			{
				string query = SboCommands.GetUomEntryOfUomCode(uomCode, this.Connection.DbCultureInfo);
				using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
				{
					if (rs.RecordCount == 0)
					{
						throw new FensanixException(FensanixErrors.UomNotFound(s_log, uomCode));
					}
					// Only the current row's UomEntry column is used, converted to int.
					s_listOfUomEntriesByCode.Add(uomCode, Convert.ToInt32(rs["UomEntry"]));
				}
			}
			return s_listOfUomEntriesByCode[uomCode];
		}

		/// <summary>
		/// Does the reverse lookup with the same caching and not-found rules; there is no null case
		/// because the key is an int.
		/// </summary>
		public string GetUomCodeOfUomEntry(int uomEntry)
		{
			if (!s_listOfUomCodesByEntry.ContainsKey(uomEntry))
			{
				string query = SboCommands.GetUomCodeOfUomEntry(uomEntry, this.Connection.DbCultureInfo);
				using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
				{
					if (rs.RecordCount == 0)
					{
						throw new FensanixException(FensanixErrors.UomNotFound(s_log, uomEntry.ToString()));
					}
					// The code is stored as the string form of the UomCode column, so later calls
					// for this entry return the cached text without a query.
					s_listOfUomCodesByEntry.Add(uomEntry, Convert.ToString(rs["UomCode"]));
				}
			}
			return s_listOfUomCodesByEntry[uomEntry];
		}

		#endregion
	}
}
