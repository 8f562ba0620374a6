/*
 * Wraps the SAP Business One unit-of-measurement company service so a generic provider can create,
 * read, update, add and delete UoM business objects of type T. It also translates between UoM
 * codes and integer entries through cached database queries. Each service method obtains the
 * service from SboHelper, makes one call and turns failures into FensanixException. It releases
 * each COM object it obtained in a finally block. Add, update and delete require the connection to
 * already be in a transaction and check this before touching the service, while the two lookup
 * methods share static dictionaries that fill on a cache miss.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;

// ReSharper disable RedundantNameQualifier
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Utilities;
// ReSharper restore RedundantNameQualifier

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Because T is constrained to SboUom, every converted object exposes SboObject and AbsEntry,
    /// which the update, add and delete paths pass to the service and use in error messages.
    /// </summary>
    public abstract class SboUomProvider<T> : SboBOProviderBase<T>
        where T : SboUom
    {
        /// <summary>
        /// Passed to SboHelper.GetSBOCompanyService together with the interface type each time a
        /// method needs the UoM service.
        /// </summary>
        private const ServiceTypes UnitOfMeasurementsServiceType = (ServiceTypes)10000199;
        /// <summary>
        /// Substituted as the reported error code in AddBO when the service call throws but the
        /// company reports a last error code of 0.
        /// </summary>
        private const int AlreadyExistsErrorCode = 41027;

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static fields of a generic class exist once per constructed type, so each
        /// SboUomProvider&lt;T&gt; has its own code-to-entry cache shared by all its instances;
        /// this class only ever adds to it.
        /// </summary>
        private static TordeniaDictionary<string, int> s_listOfUomEntriesByCode = new TordeniaDictionary<string, int>();
        /// <summary>
        /// Reverse cache, entry to code, filled independently of the forward cache, so looking up a
        /// code does not populate this one.
        /// </summary>
        private static TordeniaDictionary<int, string> s_listOfUomCodesByEntry = new TordeniaDictionary<int, string>();

        protected SboUomProvider()
        {
        }

        /// <summary>
        /// Builds an empty UoM data interface from the service and wraps it as a new BO without
        /// saving anything.
        /// </summary>
        public override T GetNewBO()
        {
            IUnitOfMeasurementsService unitOfMeasurementService = null;
            try
            {
                s_log.Debug("Getting new Uom");

                unitOfMeasurementService = Utilities.SboHelper.GetSBOCompanyService<IUnitOfMeasurementsService>(SboConnection, UnitOfMeasurementsServiceType);

                // The data interface is handed to ConvertSboObjectToBO and is not released here,
                // unlike the service itself.
                UnitOfMeasurement sboObject = (UnitOfMeasurement)unitOfMeasurementService.GetDataInterface(UnitOfMeasurementsServiceDataInterfaces.uomsdiUnitOfMeasurement);
                return ConvertSboObjectToBO(sboObject);
            }
            catch (FensanixException)
            {
                // A FensanixException has already been logged and shaped, so it is rethrown as is
                // and not wrapped a second time.
                throw;
            }
            catch (Exception e)
            {
                throw new Foundation.FensanixException(Sbo.FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), e), e);
            }
            finally
            {
                // Releasing the service in finally means it is freed both on return and when one
                // of the catch blocks rethrows.
                if (unitOfMeasurementService != null)
                {
                    Marshal.ReleaseComObject(unitOfMeasurementService);
                    // ReSharper disable once RedundantAssignment
                    unitOfMeasurementService = null;
                }
            }
        }

        /// <summary>
        /// Looks a UoM up by its absolute entry through a params object; returns null when the
        /// service returns no object.
        /// </summary>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting uom with integer entry '{0}'", key);

            IUnitOfMeasurementsService unitOfMeasurementService = null;
            UnitOfMeasurement sboObjectUom = null;
            UnitOfMeasurementParams uomParams = null;
            // Controls whether the fetched UoM is released in finally; it starts true so a failure
            // before a successful conversion does not leave the COM object held.
            bool release = true;
            try
            {
                unitOfMeasurementService = Utilities.SboHelper.GetSBOCompanyService<IUnitOfMeasurementsService>(SboConnection, UnitOfMeasurementsServiceType);

                uomParams = (UnitOfMeasurementParams)unitOfMeasurementService.GetDataInterface(UnitOfMeasurementsServiceDataInterfaces.uomsdiUnitOfMeasurementParams);
                uomParams.AbsEntry = key;

                sboObjectUom = unitOfMeasurementService.Get(uomParams);
                if (sboObjectUom != null)
                {
                    s_log.DebugFormat("Uom found with entry '{0}'", key);
                    // A found object is cleared for release before conversion because the returned
                    // BO wraps it and must keep it alive after this method returns.
                    release = false;
                    return ConvertSboObjectToBO(sboObjectUom);
                }

                s_log.InfoFormat("No uom found with entry '{0}'", key);
                release = true;
                return null;
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new Foundation.FensanixException(Sbo.FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(CultureInfo.InvariantCulture), e), e);
            }
            finally
            {
                // Only the unconverted UoM object depends on the flag; params and service are
                // always released, in reverse order of creation.
                if (release && sboObjectUom != null)
                {
                    Marshal.ReleaseComObject(sboObjectUom);
                    // ReSharper disable once RedundantAssignment
                    sboObjectUom = null;
                }

                if (uomParams != null)
                {
                    Marshal.ReleaseComObject(uomParams);
                    // ReSharper disable once RedundantAssignment
                    uomParams = null;
                }

                if (unitOfMeasurementService != null)
                {
                    Marshal.ReleaseComObject(unitOfMeasurementService);
                    // ReSharper disable once RedundantAssignment
                    unitOfMeasurementService = null;
                }
            }
        }

        /// <summary>
        /// Accepts the key as text, for example "12", which is parsed with invariant culture and
        /// forwarded to the integer overload.
        /// </summary>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting uom with string key '{0}'", key);
            Validate.IsNotNullOrEmpty(key, "UomKey");

            int intKey;
            try
            {
                // A non-numeric key such as "kg" raises FormatException and becomes
                // KeyMustBeTypeInteger; a numeric key outside the int range raises
                // OverflowException, which is not caught here.
                intKey = int.Parse(key, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new FensanixException(Sbo.FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
            }

            return GetBO(intKey);
        }

        /// <summary>
        /// Sends the BO's wrapped SAP object to the service's Update call; onlyUpdateHeader and
        /// baseDocumentIsClosing are not used by this method.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating uom");
            Validate.IsNotNull(bo, "SboUom");

            IUnitOfMeasurementsService unitOfMeasurementService = null;
            // The transaction check comes first, so nothing is obtained from the service when no
            // transaction is open.
            if (!Connection.InTransaction)
            {
                throw new Foundation.FensanixException(Sbo.FensanixErrors.TransactionMustBeStarted(s_log));
            }

            bool inService = false;
            try
            {
                if (s_log.IsDebugEnabled)
                    s_log.DebugFormat("Updating uom with entry '{0}'", bo.AbsEntry);

                unitOfMeasurementService = Utilities.SboHelper.GetSBOCompanyService<IUnitOfMeasurementsService>(this.SboConnection, UnitOfMeasurementsServiceType);

                // Set just before the service call so a failure from Update is reported with the
                // company's last error code and description, while a failure obtaining the service
                // is reported as unknown with the original exception attached.
                inService = true;
                unitOfMeasurementService.Update(bo.SboObject);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                // The SAP error branch builds its exception without the caught exception as inner,
                // so the company's last error is the only detail carried.
                if (inService)
                    throw new Foundation.FensanixException(Sbo.FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                else
                    throw new Foundation.FensanixException(Sbo.FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), e), e);
            }
            finally
            {
                if (unitOfMeasurementService != null)
                {
                    Marshal.ReleaseComObject(unitOfMeasurementService);
                    // ReSharper disable once RedundantAssignment
                    unitOfMeasurementService = null;
                }
            }
        }

        /// <summary>
        /// Adds an entity with the SAP B1 UoM service and returns the absolute entry assigned by the service as a string.
        /// </summary>
        /// <param name="bo">The BO.</param>
        /// <returns>The absolute entry of the added uom.</returns>
        /// <exception cref="Fensanix.Foundation.FensanixException">Transaction must be started before calling this function!</exception>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding uom");
            Validate.IsNotNull(bo, "SboUom");

            // Same precondition as update and delete: adding outside an open transaction is
            // rejected before the service is requested.
            if (!Connection.InTransaction)
            {
                throw new Foundation.FensanixException(Sbo.FensanixErrors.TransactionMustBeStarted(s_log));
            }

            bool inService = false;
            IUnitOfMeasurementsService unitOfMeasurementService = null;
            UnitOfMeasurementParams uomParams = null;

            try
            {
                if (s_log.IsDebugEnabled)
                    s_log.DebugFormat("Adding uom with entry '{0}'", bo.AbsEntry);

                unitOfMeasurementService = Utilities.SboHelper.GetSBOCompanyService<IUnitOfMeasurementsService>(SboConnection, UnitOfMeasurementsServiceType);

                // Marks the point after which errors are attributed to the service call rather
                // than to obtaining the service.
                inService = true;
                uomParams = unitOfMeasurementService.Add(bo.SboObject);

                // The entry comes from the params object returned by Add, not from the BO passed
                // in, so the new key is whatever the service assigned.
                return uomParams.AbsEntry.ToString();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                if (inService)
                {
                    // When the service throws yet reports error code 0, AlreadyExistsErrorCode and
                    // the exception message are reported in place of the empty last error.
                    if (SboConnection.Company.GetLastErrorCode() == 0)
                    {
                        throw new FensanixException(Sbo.FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), AlreadyExistsErrorCode, e.Message));
                    }
                    throw new FensanixException(Sbo.FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
                else
                {
                    throw new FensanixException(Sbo.FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), e), e);
                }
            }
            finally
            {
                // The params object returned by Add is released here as well, after the service,
                // whether or not the entry was read from it.
                if (unitOfMeasurementService != null)
                {
                    Marshal.ReleaseComObject(unitOfMeasurementService);
                    // ReSharper disable once RedundantAssignment
                    unitOfMeasurementService = null;
                }
                if (uomParams != null)
                {
                    Marshal.ReleaseComObject(uomParams);
                    // ReSharper disable once RedundantAssignment
                    uomParams = null;
                }
            }
        }

        /// <summary>
        /// Deletes by building a params object holding the BO's absolute entry and passing it to
        /// the service's Delete call.
        /// </summary>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting uom");
            Validate.IsNotNull(bo, "SboUom");
            
            if (!Connection.InTransaction)
            {
                throw new Foundation.FensanixException(Sbo.FensanixErrors.TransactionMustBeStarted(s_log));
            }
            
            if (s_log.IsDebugEnabled)
                s_log.DebugFormat("Deleting uom with entry '{0}'", bo.AbsEntry);

            bool inService = false;

            IUnitOfMeasurementsService unitOfMeasurementService = null;
            UnitOfMeasurementParams uomParams = null;
            try
            {
                unitOfMeasurementService = Utilities.SboHelper.GetSBOCompanyService<IUnitOfMeasurementsService>(SboConnection, UnitOfMeasurementsServiceType);

                uomParams = (UnitOfMeasurementParams)unitOfMeasurementService.GetDataInterface(UnitOfMeasurementsServiceDataInterfaces.uomsdiUnitOfMeasurementParams);
                // The entry is taken from the wrapped SAP object, while logging and error messages
                // use bo.AbsEntry.
                uomParams.AbsEntry = bo.SboObject.AbsEntry;

                inService = true;
                // inService is set only now, so a failure creating the params object is still
                // reported as an unknown error with its inner exception.
                unitOfMeasurementService.Delete(uomParams);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                if (inService)
                    throw new Foundation.FensanixException(Sbo.FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                else
                    throw new Foundation.FensanixException(Sbo.FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), e), e);
            }
            finally
            {
                // Params are released before the service, the reverse of the order in which they
                // were obtained.
                if (uomParams != null)
                {
                    Marshal.ReleaseComObject(uomParams);
                    // ReSharper disable once RedundantAssignment
                    uomParams = null;
                }
                if (unitOfMeasurementService != null)
                {
                    Marshal.ReleaseComObject(unitOfMeasurementService);
                    // ReSharper disable once RedundantAssignment
                    unitOfMeasurementService = null;
                }
            }
        }

        /// <summary>
        /// Gets the uom entry of uom code based on current cached values. If the value is not in the cache, it queries it 
        /// from the database and adds to the cached values. If it still can not be found, an exception is thrown.
        /// </summary>
        /// <param name="uomCode">The uom code.</param>
        /// <returns></returns>
        public int GetUomEntryOfUomCode(string uomCode)
        {
            // A null code cannot be a dictionary key, so it is reported as not found before any
            // cache or database access.
            if (uomCode == null)
                throw new Foundation.FensanixException(Sbo.FensanixErrors.UomNotFound(s_log, uomCode));

            // On a miss the database is queried once; for example, the first call with "KG" runs
            // the query and caches the entry, and a second call with "KG" returns the cached value
            // without a query.
            if (!s_listOfUomEntriesByCode.ContainsKey(uomCode))
            {
                string query = Sbo.SboCommands.GetUomEntryOfUomCode(uomCode, Connection.DbCultureInfo);
                using (var rs = Utilities.SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
                {
                    if (rs.RecordCount == 0)
                        throw new Foundation.FensanixException(Sbo.FensanixErrors.UomNotFound(s_log, uomCode));

                    // Only the first row's UomEntry column is read and converted with
                    // Convert.ToInt32; a query with zero rows has already thrown UomNotFound, so
                    // no entry is cached for an unknown code.
                    s_listOfUomEntriesByCode.Add(uomCode, Convert.ToInt32(rs["UomEntry"]));
                }
            }

            // After the branch above the key is guaranteed to be present, so this indexer lookup
            // cannot miss.
            return s_listOfUomEntriesByCode[uomCode];
        }

        /// <summary>
        /// Gets the uom code of uom entry based on current cached values. If the value is not in the cache, it queries it 
        /// from the database and adds to the cached values. If it still can not be found, an exception is thrown.
        /// </summary>
        /// <param name="uomEntry"></param>
        public string GetUomCodeOfUomEntry(int uomEntry)
        {
            // Mirrors GetUomEntryOfUomCode in the other direction; no null check is needed because
            // the key is an int.
            if (!s_listOfUomCodesByEntry.ContainsKey(uomEntry))
            {
                string query = Sbo.SboCommands.GetUomCodeOfUomEntry(uomEntry, Connection.DbCultureInfo);
                using (var rs = Utilities.SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
                {
                    if (rs.RecordCount == 0)
                        throw new Foundation.FensanixException(Sbo.FensanixErrors.UomNotFound(s_log, uomEntry.ToString()));

                    // The UomCode column of the first row is cached via Convert.ToString, so later
                    // calls for the same entry skip the query.
                    s_listOfUomCodesByEntry.Add(uomEntry, Convert.ToString(rs["UomCode"]));
                }
            }

            return s_listOfUomCodesByEntry[uomEntry];
        }
    }
}
