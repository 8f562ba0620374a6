/*
 * Maps barcode records kept by the SAP Business One DI API BarCodesService onto business objects
 * of type T, for reading, creating, updating and deleting them. Every method opens the service
 * through SboHelper with SboConnection and works through the service's data interfaces, keyed by
 * the integer AbsEntry. Each method releases the COM objects it obtained in a finally block. The
 * string-key lookup parses the key and hands off to the integer lookup, and turning a raw BarCode
 * into T is left to ConvertSboObjectToBO. Add, update and delete refuse to run unless
 * Connection.InTransaction is true, and failures inside the service work are rethrown as
 * FensanixException.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Generic barcode provider.
    /// </summary>
    /// <subsystem>4.03 Adat hozzáférés</subsystem>
    public abstract class SboBarcodeProvider<T> : SboBOProviderBase<T> where T : SboBarcode
    {
        /// <summary>
        /// Derived classes fix the concrete barcode type T; no setup happens here.
        /// </summary>
        protected SboBarcodeProvider()
        {
        }
        
        /// <summary>
        /// Acquires a new Barcode object.
        /// </summary>
        /// <returns>New empty Barcode object.</returns>
        public override T GetNewBO()
        {
            // Declared outside the try so the finally block can release the service whether the
            // data-interface call succeeded or threw.
            SAPbobsCOM.IBarCodesService barSBOService = null;
            try
            {
                s_log.Debug("Getting new Barcode");
                // Each call obtains its own service instance and releases it before returning, so
                // no service is kept between calls.
                barSBOService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IBarCodesService>(SboConnection, SAPbobsCOM.ServiceTypes.BarCodesService);
                // The empty BarCode comes from the service's data-interface factory rather than
                // from a constructor, and it is passed straight to ConvertSboObjectToBO.
                SAPbobsCOM.BarCode newBarcode = (SAPbobsCOM.BarCode)barSBOService.GetDataInterface(SAPbobsCOM.BarCodesServiceDataInterfaces.bcsBarCode);
                return ConvertSboObjectToBO(newBarcode);
            }
            catch (FensanixException)
            {
                // A FensanixException from SboHelper or from the conversion passes through
                // unchanged, so it is not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped with the original as inner exception and the name
                // of T for context.
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
            finally
            {
				if (barSBOService != null)
				{
                    Marshal.ReleaseComObject(barSBOService);
					barSBOService = null;
				}               
            }
        }


        /// <summary>
        /// Get a Barcode object.
        /// </summary>
        /// <param name="key">Barcode's key.</param>
        /// <returns>Barcode object or null if not found.</returns>
        public T GetBO(int key)
        {
            // Returns null only when the service returns no object. Every other failure leaves as
            // a FensanixException.
            s_log.DebugFormat("Getting barcode with integer entry '{0}'", key);
            // Three COM objects are held here, and each is released in the finally block if it was
            // assigned; the null checks cover a throw before assignment.
            SAPbobsCOM.IBarCodesService barSBOService = null;
            SAPbobsCOM.BarCode SBOobject = null;
            SAPbobsCOM.BarCodeParams SBOobjectKeys = null;
            // Starts true so the raw BarCode is released by default; it becomes false only just
            // before the object is handed to ConvertSboObjectToBO.
            bool releaseSBOobject = true;
            try
            {
                barSBOService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IBarCodesService>(SboConnection, SAPbobsCOM.ServiceTypes.BarCodesService);
                SBOobjectKeys = (SAPbobsCOM.BarCodeParams)barSBOService.GetDataInterface(SAPbobsCOM.BarCodesServiceDataInterfaces.bcsBarCodeParams);
                // The lookup is by integer AbsEntry, so a key of 12 asks the service for entry 12.
                SBOobjectKeys.AbsEntry = key;

                SBOobject = barSBOService.Get(SBOobjectKeys);                
                if (SBOobject != null)
                {
                    s_log.DebugFormat("Barcode found with entry '{0}'", key);
                    releaseSBOobject = false;
                    return ConvertSboObjectToBO(SBOobject);
                }
                else
                {
                    // A miss is logged at info level, while a hit is logged only at debug level.
                    s_log.InfoFormat("No barcode found with entry '{0}'", key);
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
                // On the found path the flag is false, so the object given to the conversion is
                // left alone; on the miss or error path it is released.
                if (releaseSBOobject && SBOobject != null)
                {
                    Marshal.ReleaseComObject(SBOobject);
                    SBOobject = null;
                }
                // The key parameters and the service are released on every path, found or not.
                if (SBOobjectKeys != null)
                {
                    Marshal.ReleaseComObject(SBOobjectKeys);
                    SBOobjectKeys = null;
                }
				if (barSBOService != null)
				{
                    Marshal.ReleaseComObject(barSBOService);
					barSBOService = null;
				}                
            }
        }

        /// <summary>
        /// Get a Barcode object.
        /// </summary>
        /// <param name="key">Object's key.</param>
        /// <returns>Barcode object or null if not found.</returns>
        public override T GetBO(string key)
        {
            // Logged before validation, so a null or empty key still shows up in the debug log.
            s_log.DebugFormat("Getting barcode with string key '{0}'", key);
            // A null or empty key is rejected by Validate before any parsing.
            Validate.IsNotNullOrEmpty(key, "BarcodeKey");
            int intKey;
            try
            {
                // With the invariant culture, Int32.Parse accepts an optional sign and surrounding
                // white space, so " 12 " becomes 12. "12a" raises FormatException. "3000000000"
                // raises OverflowException, which the catch below does not handle, so it leaves
                // unwrapped.
                intKey = Int32.Parse(key, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // The error carries the raw key text, and no inner exception is attached.
                throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
            }
            // The not-found null result and the error wrapping come from the integer overload.
            return GetBO(intKey);
        }

        /// <summary>
        /// Update the Barcode in SBO.
        /// </summary>
        /// <param name="bo">Barcode to update.</param>
        /// <param name="onlyUpdateHeader">This parameter is not used during the SBO Update.</param>
        /// <param name="baseDocumentIsClosing">This parameter is not used during the SBO Update.</param>
        /// <remarks>
        /// SQLs must be done before or in the caller, because this class doesn't have any knowledge about such requests.
        /// </remarks>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating barcode");
            // A null bo is rejected before the transaction check.
            Validate.IsNotNull(bo, "SboBarcode");

            SAPbobsCOM.IBarCodesService barSBOService = null;
            // Writes run only inside an open transaction on Connection; without one the method
            // throws before any service is obtained.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            // Stays false while the service is being obtained and turns true just before the DI
            // call, so the catch can tell a rejection by SBO from an earlier failure.
            bool sboErrorOccured = false;
            try
            {
                // The guard keeps AbsEntry from being formatted when debug logging is off.
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating barcode with entry '{0}'", bo.AbsEntry);
                }
                barSBOService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IBarCodesService>(SboConnection, SAPbobsCOM.ServiceTypes.BarCodesService);
                sboErrorOccured = true;
                // The BarCode wrapped by bo is sent as it stands; onlyUpdateHeader and
                // baseDocumentIsClosing play no part.
                barSBOService.Update(bo.SboObject);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // After the service call, the message is built from the company's last error code
                // and description, and ex is not attached; before that call, ex is wrapped as
                // inner exception under an unknown-error message.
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
				if (barSBOService != null)
				{
                    Marshal.ReleaseComObject(barSBOService);
					barSBOService = null;
				}
            }
        }

        /// <summary>
        /// Add an Barcode to SBO.
        /// </summary>
        /// <param name="bo">Barcode to be added.</param>
        /// <returns>Barcode's key value (as string).</returns>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding barcode");
            Validate.IsNotNull(bo, "SboBarcode");

            // Adding needs an open transaction, just as updating does.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            bool sboErrorOccured = false;
            SAPbobsCOM.IBarCodesService barSBOService = null;
            SAPbobsCOM.BarCodeParams paramBarCode = null;
            try
            {
                if (s_log.IsDebugEnabled)
                {
                    // The AbsEntry logged here is the value bo holds before the add.
                    s_log.DebugFormat("Adding barcode with entry '{0}'", bo.AbsEntry);
                }
                barSBOService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IBarCodesService>(SboConnection, SAPbobsCOM.ServiceTypes.BarCodesService);
                sboErrorOccured = true;
                // Add returns a BarCodeParams holding the entry SBO assigned, and its AbsEntry
                // becomes the result; a new entry 57 yields "57".
                paramBarCode = barSBOService.Add(bo.SboObject);
                return paramBarCode.AbsEntry.ToString();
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
				// The service and the returned params are both released after the return value has
				// been computed.
				if (barSBOService != null)
				{
                    Marshal.ReleaseComObject(barSBOService);
					barSBOService = null;
				}
                if (paramBarCode != null)
                {
                    Marshal.ReleaseComObject(paramBarCode);
                    paramBarCode = null;
                }
            }
        }

        /// <summary>
        /// Delete the Barcode from SBO.
        /// </summary>
        /// <param name="bo">Barcode to be deleted.</param>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting barcode");
            Validate.IsNotNull(bo, "SboBarcode");
            // Deleting also needs an open transaction, checked after the null check.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Deleting barcode with entry '{0}'", bo.AbsEntry);
            }
            // Same flag as in UpdateBO: true only once the Delete call is reached.
            bool sboErrorOccured = false;
            SAPbobsCOM.IBarCodesService barSBOService = null;
            SAPbobsCOM.BarCodeParams SBOobjectKeys = null;
            try
            {
                barSBOService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IBarCodesService>(SboConnection, SAPbobsCOM.ServiceTypes.BarCodesService);
                SBOobjectKeys = ((SAPbobsCOM.BarCodeParams)barSBOService.GetDataInterface(SAPbobsCOM.BarCodesServiceDataInterfaces.bcsBarCodeParams));
				// The delete key comes from the wrapped BarCode's own AbsEntry, while bo.AbsEntry
				// is used only in log and error text.
				SBOobjectKeys.AbsEntry = bo.SboObject.AbsEntry;
                sboErrorOccured = true;
                barSBOService.Delete(SBOobjectKeys);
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
                // Keys and service are released whatever the outcome of the delete.
                if (SBOobjectKeys != null)
                {
                    Marshal.ReleaseComObject(SBOobjectKeys);
                    SBOobjectKeys = null;
                }
				if (barSBOService != null)
				{
                    Marshal.ReleaseComObject(barSBOService);
					barSBOService = null;
				}
            }
        }

        /// <summary>
        /// Because the field sits in a generic class, each closed type T has its own copy; the
        /// logger is looked up by the declaring type of the initializer that runs it.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
