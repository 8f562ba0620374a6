/*
 * Wraps the SAP Business One unit-of-measurement group service to create, read, add, update and
 * delete UoM groups as typed business objects. It follows the same per-call pattern as the barcode
 * provider: fetch the service through SboHelper, call it, release its COM objects in finally, and
 * wrap other exceptions in FensanixException. Writes require the connection to be in a
 * transaction. Conversion differs: the one-argument ConvertSboObjectToBO is blocked, and
 * subclasses implement a two-argument form that is told whether the group is new (GetNewBO) or
 * loaded (GetBO). GetNewAddedUomGroupLine builds an S line against a group's GroupDefinitions.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Sbo uom group provider
    /// </summary>
    /// <typeparam name="T">Specific uom group type that is passed tho this provider</typeparam>
    public abstract class SboUomGroupProvider<T, S> : SboBOProviderBase<T> where T : SboUomGroup<S> where S : SboUomGroupLine,new()
    {
        /// <summary>
        /// Static, so there is one logger per closed generic type, shared by all instances of that
        /// type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected SboUomGroupProvider()
            : base()
        { }

        /// <summary>
        /// Obtains an empty UnitOfMeasurementGroup data interface and converts it with
        /// isNewDocument set to true. Only the service is released, since the group object has been
        /// passed to the converter.
        /// </summary>
        public override T GetNewBO()
        {
            IUnitOfMeasurementGroupsService externalUomGroup = null;

            try
            {
                s_log.Debug("Getting new Uom group");

                externalUomGroup = SboHelper.GetSBOCompanyService<IUnitOfMeasurementGroupsService>(this.SboConnection, ServiceTypes.UnitOfMeasurementGroupsService);

                var newExternalUomGroup = (UnitOfMeasurementGroup)externalUomGroup.GetDataInterface(UnitOfMeasurementGroupsServiceDataInterfaces.uomgsUnitOfMeasurementGroup);

                return ConvertSboObjectToBO(newExternalUomGroup, true);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), exc), exc);
            }
            finally
            {
                if (externalUomGroup != null)
                {
                    Marshal.ReleaseComObject(externalUomGroup);
                    externalUomGroup = null;
                }
            }
        }

        /// <summary>
        /// Looks a group up by AbsEntry through a UnitOfMeasurementGroupParams and converts a hit
        /// with isNewDocument set to false. A null result from Get is logged at info level and
        /// returned as null rather than raised as an error.
        /// </summary>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting uom group with integer entry '{0}'", key);

            IUnitOfMeasurementGroupsService externalUomGroup = null;
            UnitOfMeasurementGroup uomGroup = null;
            UnitOfMeasurementGroupParams externalUomGroupParams = null;
            // Starts true, so a group is released by default. It is set false just before
            // conversion, which leaves that object unreleased once it is handed to the converter;
            // a null result leaves nothing to release.
            bool uomGroupConvertedAndReleased = true;
            try
            {
                externalUomGroup = SboHelper.GetSBOCompanyService<IUnitOfMeasurementGroupsService>(this.SboConnection, ServiceTypes.UnitOfMeasurementGroupsService);
                externalUomGroupParams = (UnitOfMeasurementGroupParams)externalUomGroup.GetDataInterface(UnitOfMeasurementGroupsServiceDataInterfaces.uomgsUnitOfMeasurementGroupParams);
                externalUomGroupParams.AbsEntry = key;

                uomGroup = externalUomGroup.Get(externalUomGroupParams);
                if (uomGroup != null)
                {
                    s_log.DebugFormat("Uom group found with entry '{0}'", key);
                    uomGroupConvertedAndReleased = false;
                    return ConvertSboObjectToBO(uomGroup, false);
                }
                else
                {
                    s_log.InfoFormat("No uom group found with entry '{0}'", key);
                    uomGroupConvertedAndReleased = true;
                    return null;
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(CultureInfo.InvariantCulture), exc), exc);
            }
            finally
            {
                // Releases the group (only if it was not converted), then the params, then the
                // service. If GetDataInterface or Get threw, the later locals are still null and
                // are skipped.
                if (uomGroupConvertedAndReleased && uomGroup != null)
                {
                    Marshal.ReleaseComObject(uomGroup);
                    uomGroup = null;
                }
                if (externalUomGroupParams != null)
                {
                    Marshal.ReleaseComObject(externalUomGroupParams);
                    externalUomGroupParams = null;
                }

                if (externalUomGroup != null)
                {
                    Marshal.ReleaseComObject(externalUomGroup);
                    externalUomGroup = null;
                }
            }
        }

        /// <summary>
        /// Parses the string key with the invariant culture and defers to GetBO(int): "8" loads
        /// entry 8, while "eight" gives the integer-key error. A key beyond the Int32 range raises
        /// OverflowException, which is not among the mapped exceptions.
        /// </summary>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting uom group with string key '{0}'", key);

            Validate.IsNotNullOrEmpty(key, "UomGroupKey");

            int uomGroupKey;
            try
            {
                uomGroupKey = Int32.Parse(key, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
            }

            return GetBO(uomGroupKey);
        }

        /// <summary>
        /// Sends the group's SboObject to the service in a single Update call. The transaction
        /// check comes first, before any COM object exists that would need releasing.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating uom group");

            Validate.IsNotNull(bo, "SboUomGroup");
            IUnitOfMeasurementGroupsService externalUomGroup = null;

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            // Once this is set, any failure is reported with the company's last error code and
            // description, and the caught exception is not attached. Before it is set, the
            // exception is wrapped as an unknown error.
            bool sboObjectAccessed = false;

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating uom group with entry '{0}'", bo.AbsEntry);
                }

                externalUomGroup = SboHelper.GetSBOCompanyService<IUnitOfMeasurementGroupsService>(this.SboConnection, ServiceTypes.UnitOfMeasurementGroupsService);

                sboObjectAccessed = true;
                externalUomGroup.Update(bo.SboObject);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception exc)
            {
                if (sboObjectAccessed)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
                else
                {
                    throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), exc), exc);
                }
            }
            finally
            {
                if (externalUomGroup != null)
                {
                    Marshal.ReleaseComObject(externalUomGroup);
                    externalUomGroup = null;
                }
            }
        }

        /// <summary>
        /// Adds the group and returns the AbsEntry the service assigned. The value is read from the
        /// returned params and formatted as a string that GetBO(string) accepts.
        /// </summary>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding uom group");

            Validate.IsNotNull(bo, "SboUomGroup");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            bool sboObjectAccessed = false;

            IUnitOfMeasurementGroupsService externalUomGroup = null;
            UnitOfMeasurementGroupParams externalUomGroupParams = null;
            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding uom group with entry '{0}'", bo.AbsEntry);
                }

                externalUomGroup = SboHelper.GetSBOCompanyService<IUnitOfMeasurementGroupsService>(this.SboConnection, ServiceTypes.UnitOfMeasurementGroupsService);

                sboObjectAccessed = true;
                // These params come back from Add rather than from GetDataInterface, and they are
                // held so the finally block can release them.
                externalUomGroupParams = externalUomGroup.Add(bo.SboObject);

                return externalUomGroupParams.AbsEntry.ToString();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception exc)
            {
                if (sboObjectAccessed)
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
                else
                {
                    throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), exc), exc);
                }
            }
            finally
            {
                if (externalUomGroup != null)
                {
                    Marshal.ReleaseComObject(externalUomGroup);
                    externalUomGroup = null;
                }
                if (externalUomGroupParams != null)
                {
                    Marshal.ReleaseComObject(externalUomGroupParams);
                    externalUomGroupParams = null;
                }
            }
        }

        /// <summary>
        /// Deletes by the AbsEntry taken from the wrapped UnitOfMeasurementGroup rather than from
        /// bo.AbsEntry. bo.AbsEntry only feeds the log and error messages.
        /// </summary>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting uom group");

            Validate.IsNotNull(bo, "SboUomGroup");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Deleting uom group with entry '{0}'", bo.AbsEntry);
            }

            bool sboObjectAccessed = false;

            IUnitOfMeasurementGroupsService externalUomGroup = null;
            UnitOfMeasurementGroupParams externalUomGroupParams = null;
            try
            {
                externalUomGroup = SboHelper.GetSBOCompanyService<IUnitOfMeasurementGroupsService>(this.SboConnection, ServiceTypes.UnitOfMeasurementGroupsService);
                // A failure in GetDataInterface, or in casting bo.SboObject on the next line,
                // occurs before sboObjectAccessed is set. It therefore surfaces as an unknown
                // delete error with the original exception attached.
                externalUomGroupParams = (UnitOfMeasurementGroupParams)externalUomGroup.GetDataInterface(UnitOfMeasurementGroupsServiceDataInterfaces.uomgsUnitOfMeasurementGroupParams);
                externalUomGroupParams.AbsEntry = ((UnitOfMeasurementGroup)bo.SboObject).AbsEntry;

                sboObjectAccessed = true;
                externalUomGroup.Delete(externalUomGroupParams);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception exc)
            {
                if (sboObjectAccessed)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
                else
                {
                    throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.AbsEntry.ToString(CultureInfo.InvariantCulture), exc), exc);
                }
            }
            finally
            {
                if (externalUomGroupParams != null)
                {
                    Marshal.ReleaseComObject(externalUomGroupParams);
                    externalUomGroupParams = null;
                }

                if (externalUomGroup != null)
                {
                    Marshal.ReleaseComObject(externalUomGroup);
                    externalUomGroup = null;
                }
            }
        }

        /// <summary>
        /// Blocks the base one-argument conversion, because conversion here needs the isNewDocument
        /// flag. Any path that calls this overload gets NotSupportedException.
        /// </summary>
        protected override T ConvertSboObjectToBO(object obj)
        {
            throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
        }

        /// <summary>
        /// Subclasses build T from a service group object. GetNewBO passes true for isNewDocument
        /// and GetBO passes false.
        /// </summary>
        [CLSCompliant(false)]
        protected abstract T ConvertSboObjectToBO(UnitOfMeasurementGroup obj, bool isNewDocument);

        /// <summary>
        /// Creates a new S through its parameterless constructor, calls CreateNewUomGroupLine on it
        /// with the passed group's SboObject.GroupDefinitions, and returns that S. The argument is
        /// used only to reach that collection.
        /// </summary>
        public virtual S GetNewAddedUomGroupLine(T uomGroupLine)
        {
            S result = new S();
            result.CreateNewUomGroupLine(uomGroupLine.SboObject.GroupDefinitions);
            return result;
        }
    }
}
