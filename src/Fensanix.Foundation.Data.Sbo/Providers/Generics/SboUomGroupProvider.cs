/*
 * Maps unit-of-measure groups kept by the SAP Business One DI API UnitOfMeasurementGroupsService
 * onto business objects of type T, whose lines are of type S. Every method opens the service
 * through SboHelper, works through its data interfaces keyed by integer AbsEntry, and releases the
 * COM objects it obtained in a finally block. Conversion of a raw group goes through the abstract
 * two-argument ConvertSboObjectToBO, which is told whether the group is new (from GetNewBO) or
 * read back (from GetBO); the inherited one-argument form always throws. Add, update and delete
 * demand an open transaction on Connection, and failures in the service work are rethrown as
 * FensanixException. GetNewAddedUomGroupLine builds a line of type S from a group's definitions.
 */
using System;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Generic Uom group.
    /// </summary>
    /// <subsystem>4.03 Adat hozzáférés</subsystem>
    public abstract class SboUomGroupProvider<T, S> : SboBOProviderBase<T>
        where T : SboUomGroup<S>
        where S : SboUomGroupLine, new()
    {
        /// <summary>
        /// Derived classes fix the concrete group type T and line type S; no setup happens here.
        /// </summary>
        protected SboUomGroupProvider()
        {
        }

        /// <summary>
        /// Derived providers must implement this overload. isNewDocument is true for a freshly
        /// created group from GetNewBO and false for one read back by GetBO.
        /// </summary>
        [CLSCompliant(false)]
        protected abstract T ConvertSboObjectToBO(SAPbobsCOM.UnitOfMeasurementGroup obj, bool isNewDocument);

        /// <summary>
        /// Acquires a new Uom group object.
        /// </summary>
        /// <returns>New empty Uom group object.</returns>
        public override T GetNewBO()
        {
            // Declared outside the try so the finally block can release the service even when a
            // later step throws.
            SAPbobsCOM.IUnitOfMeasurementGroupsService uomGroupSBOService = null;
            try
            {
                s_log.Debug("Getting new Uom group");
                // A fresh service instance is obtained on each call and released before the method
                // returns.
                uomGroupSBOService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IUnitOfMeasurementGroupsService>(SboConnection, SAPbobsCOM.ServiceTypes.UnitOfMeasurementGroupsService);
                // The empty group comes from the service's data-interface factory rather than from
                // a constructor.
                SAPbobsCOM.UnitOfMeasurementGroup newUomGroup = (SAPbobsCOM.UnitOfMeasurementGroup)uomGroupSBOService.GetDataInterface(SAPbobsCOM.UnitOfMeasurementGroupsServiceDataInterfaces.uomgsUnitOfMeasurementGroup);
                // Passing true tells the conversion that this group has never been stored.
                return ConvertSboObjectToBO(newUomGroup, true);
            }
            catch (FensanixException)
            {
                // A FensanixException from SboHelper or from the conversion passes through without
                // being wrapped again.
                throw;
            }
            catch (Exception ex)
            {
                // Other exceptions are wrapped with the original attached and the name of T for
                // context.
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
            finally
            {
                if (uomGroupSBOService != null)
                {
                    Marshal.ReleaseComObject(uomGroupSBOService);
                    uomGroupSBOService = null;
                }
            }
        }


        /// <summary>
        /// Get a Uom group object.
        /// </summary>
        /// <param name="key">Uom group's key.</param>
        /// <returns>Uom group object or null if not found.</returns>
        public T GetBO(int key)
        {
            // Returns null only when the service hands back no object. Every other failure leaves
            // as a FensanixException.
            s_log.DebugFormat("Getting uom group with integer entry '{0}'", key);
            // Service, key parameters and the fetched group are each released in the finally block
            // if assigned, and left alone if a throw came first.
            SAPbobsCOM.IUnitOfMeasurementGroupsService uomGroupSBOService = null;
            SAPbobsCOM.UnitOfMeasurementGroup SBOobject = null;
            SAPbobsCOM.UnitOfMeasurementGroupParams SBOobjectKeys = null;
            // Starts true so the raw group is released by default; it turns false only just before
            // the object is handed to the conversion.
            bool releaseSBOobject = true;
            try
            {
                uomGroupSBOService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IUnitOfMeasurementGroupsService>(SboConnection, SAPbobsCOM.ServiceTypes.UnitOfMeasurementGroupsService);
                SBOobjectKeys = (SAPbobsCOM.UnitOfMeasurementGroupParams)uomGroupSBOService.GetDataInterface(SAPbobsCOM.UnitOfMeasurementGroupsServiceDataInterfaces.uomgsUnitOfMeasurementGroupParams);
                // The lookup is by integer AbsEntry, so a key of 5 asks the service for group
                // entry 5.
                SBOobjectKeys.AbsEntry = key;

                // A null result leads to the not-found branch; a failure inside Get lands in the
                // general catch.
                SBOobject = uomGroupSBOService.Get(SBOobjectKeys);
                if (SBOobject != null)
                {
                    s_log.DebugFormat("Uom group found with entry '{0}'", key);
                    releaseSBOobject = false;
                    // Passing false marks the group as one read back from SBO, not a new one.
                    return ConvertSboObjectToBO(SBOobject, false);
                }
                else
                {
                    // A miss is logged at info level, while a hit is logged only at debug level.
                    s_log.InfoFormat("No uom group found with entry '{0}'", key);
                    releaseSBOobject = true;
                    return null;
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(System.Globalization.CultureInfo.InvariantCulture), ex), ex);
            }
            finally
            {
                // Only a group that was not handed to the conversion is released here.
                if (releaseSBOobject && SBOobject != null)
                {
                    Marshal.ReleaseComObject(SBOobject);
                    SBOobject = null;
                }
                // The key parameters and the service are released on every path.
                if (SBOobjectKeys != null)
                {
                    Marshal.ReleaseComObject(SBOobjectKeys);
                    SBOobjectKeys = null;
                }
                if (uomGroupSBOService != null)
                {
                    Marshal.ReleaseComObject(uomGroupSBOService);
                    uomGroupSBOService = null;
                }
            }
        }

        /// <summary>
        /// Get a Uom group object.
        /// </summary>
        /// <param name="key">Uom group's key.</param>
        /// <returns>Uom group object or null if not found.</returns>
        public override T GetBO(string key)
        {
            // Logged before validation, so a null or empty key still appears in the debug log.
            s_log.DebugFormat("Getting uom group with string key '{0}'", key);
            // A null or empty key is rejected before parsing.
            Validate.IsNotNullOrEmpty(key, "UomGroupKey");
            int intKey;
            try
            {
                // With the invariant culture, " 5 " parses to 5 and "5x" raises FormatException.
                // An out-of-range value such as "3000000000" raises OverflowException, which the
                // catch below does not handle.
                intKey = Int32.Parse(key, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // The error names the raw key text, and no inner exception is attached.
                throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
            }
            // The null-if-missing result and the error wrapping come from the integer overload.
            return GetBO(intKey);
        }

        /// <summary>
        /// Update the Uom group in SBO.
        /// </summary>
        /// <param name="bo">Uom group.</param>
        /// <param name="onlyUpdateHeader">This parameter is not used during the SBO Update.</param>
        /// <param name="baseDocumentIsClosing">This parameter is not used during the SBO Update.</param>
        /// <remarks>
        /// SQLs must be done before or in the caller, because this class doesn't have any knowledge about such requests.
        /// </remarks>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating uom group");
            // A null bo is rejected before the transaction check.
            Validate.IsNotNull(bo, "SboUomGroup");

            SAPbobsCOM.IUnitOfMeasurementGroupsService uomGroupSBOService = null;
            // Writes run only inside an open transaction on Connection; without one the method
            // throws before obtaining a service.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            // Stays false until just before the DI call, so the catch can tell an SBO rejection
            // from a failure while obtaining the service.
            bool sboErrorOccured = false;
            try
            {
                // The guard keeps AbsEntry from being formatted when debug logging is off.
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating uom group with entry '{0}'", bo.AbsEntry);
                }
                uomGroupSBOService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IUnitOfMeasurementGroupsService>(SboConnection, SAPbobsCOM.ServiceTypes.UnitOfMeasurementGroupsService);
                sboErrorOccured = true;
                // The wrapped UnitOfMeasurementGroup is sent as it stands; the two boolean
                // parameters have no effect here.
                uomGroupSBOService.Update(bo.SboObject);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // After the service call, the message uses the company's last error code and
                // description without attaching ex; before that call, ex is wrapped as inner
                // exception.
                if (sboErrorOccured)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                                                        SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
                else
                {
                    throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(System.Globalization.CultureInfo.InvariantCulture), ex), ex);
                }
            }
            finally
            {
                // The service is released even when Update throws.
                if (uomGroupSBOService != null)
                {
                    Marshal.ReleaseComObject(uomGroupSBOService);
                    uomGroupSBOService = null;
                }
            }
        }

        /// <summary>
        /// Add an Uom group to SBO.
        /// </summary>
        /// <param name="bo">Uom group to be added.</param>
        /// <returns>Uom group's key value (as string).</returns>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding uom group");
            Validate.IsNotNull(bo, "SboUomGroup");
            // Adding also needs an open transaction.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            bool sboErrorOccured = false;
            SAPbobsCOM.IUnitOfMeasurementGroupsService uomGroupSBOService = null;
            SAPbobsCOM.UnitOfMeasurementGroupParams paramUomGroup = null;
            try
            {
                if (s_log.IsDebugEnabled)
                {
                    // The AbsEntry logged is whatever bo holds before the add.
                    s_log.DebugFormat("Adding uom group with entry '{0}'", bo.AbsEntry);
                }
                uomGroupSBOService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IUnitOfMeasurementGroupsService>(SboConnection, SAPbobsCOM.ServiceTypes.UnitOfMeasurementGroupsService);
                sboErrorOccured = true;
                // Add returns the params of the stored group, and its AbsEntry becomes the result;
                // a new entry 8 returns "8".
                paramUomGroup = uomGroupSBOService.Add(bo.SboObject);
                return paramUomGroup.AbsEntry.ToString();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                if (sboErrorOccured)
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                                                                SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
                else
                {
                    throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(System.Globalization.CultureInfo.InvariantCulture), ex), ex);
                }
            }
            finally
            {
                // The service and the returned params are released after the result string has
                // been built.
                if (uomGroupSBOService != null)
                {
                    Marshal.ReleaseComObject(uomGroupSBOService);
                    uomGroupSBOService = null;
                }
                if (paramUomGroup != null)
                {
                    Marshal.ReleaseComObject(paramUomGroup);
                    paramUomGroup = null;
                }
            }
        }

        /// <summary>
        /// Delete the Uom group from SBO.
        /// </summary>
        /// <param name="bo">Uom group to be deleted.</param>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting uom group");
            Validate.IsNotNull(bo, "SboUomGroup");
            // Deleting also needs an open transaction, checked after the null check.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Deleting uom group with entry '{0}'", bo.AbsEntry);
            }
            // True only once the Delete call is reached, which picks between the SBO error and the
            // unknown error in the catch.
            bool sboErrorOccured = false;
            SAPbobsCOM.IUnitOfMeasurementGroupsService uomGroupSBOService = null;
            SAPbobsCOM.UnitOfMeasurementGroupParams SBOobjectKeys = null;
            try
            {
                uomGroupSBOService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IUnitOfMeasurementGroupsService>(SboConnection, SAPbobsCOM.ServiceTypes.UnitOfMeasurementGroupsService);
                SBOobjectKeys = ((SAPbobsCOM.UnitOfMeasurementGroupParams)uomGroupSBOService.GetDataInterface(SAPbobsCOM.UnitOfMeasurementGroupsServiceDataInterfaces.uomgsUnitOfMeasurementGroupParams));
                // The delete key is taken from the wrapped UnitOfMeasurementGroup's AbsEntry, and
                // bo.AbsEntry only feeds log and error text.
                SBOobjectKeys.AbsEntry = bo.SboObject.AbsEntry;
                sboErrorOccured = true;
                uomGroupSBOService.Delete(SBOobjectKeys);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                if (sboErrorOccured)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                                                                    SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
                else
                {
                    throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(System.Globalization.CultureInfo.InvariantCulture), ex), ex);
                }
            }
            finally
            {
                // Key parameters and service are released whatever the delete's outcome.
                if (SBOobjectKeys != null)
                {
                    Marshal.ReleaseComObject(SBOobjectKeys);
                    SBOobjectKeys = null;
                }
                if (uomGroupSBOService != null)
                {
                    Marshal.ReleaseComObject(uomGroupSBOService);
                    uomGroupSBOService = null;
                }
            }
        }

        /// <summary>
        /// Use the 2 parameter method instead of this one. This method will throw an exception every time.
        /// </summary>
        /// <param name="obj">SBO object.</param>
        /// <returns>Uom group object.</returns>
        protected override T ConvertSboObjectToBO(object obj)
        {
            // Always throws NotSupportedException, so all conversion in this class goes through
            // the two-argument overload.
            throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
        }

        /// <summary>
        /// Get a new Uom group line created on the given Uom group's definitions.
        /// </summary>
        /// <param name="uomGroupLine">Uom group.</param>
        /// <returns>Uom group line object.</returns>
        public virtual S GetNewAddedUomGroupLine(T uomGroupLine)
        {
            // The new() constraint on S lets the line be created here without knowing its concrete
            // type.
            S newLine = new S();
            // The argument is a group of type T, and the new line is set up from the
            // GroupDefinitions of the SBO object that group wraps. A null group, or one whose
            // SboObject is null, fails here with NullReferenceException, since nothing checks them
            // first.
            newLine.CreateNewUomGroupLine(uomGroupLine.SboObject.GroupDefinitions);
            return newLine;
        }

        /// <summary>
        /// Each closed pair of T and S gets its own static logger, looked up by the declaring type
        /// of the running initializer.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
