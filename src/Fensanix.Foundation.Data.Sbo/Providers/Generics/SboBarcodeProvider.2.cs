/*
 * Wraps the SAP Business One barcode service (IBarCodesService) to create, read, add, update and
 * delete barcode records as typed business objects. Each operation fetches the service from the
 * company connection through SboHelper, works through it, and releases the COM objects it created
 * in a finally block; only the BarCode handed to ConvertSboObjectToBO is left unreleased. Reads
 * need no transaction, but AddBO, UpdateBO and DeleteBO throw unless the connection is already in
 * a transaction. Errors inside each service block are rethrown as FensanixException: ones already
 * of that type pass through unchanged, and others are mapped to an error from FensanixErrors.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Transactions;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Sbo barcode provider
    /// </summary>
    /// <typeparam name="T">Specific barcode type that is passed tho this provider</typeparam>
    public abstract class SboBarcodeProvider<T> : SboBOProviderBase<T> where T : SboBarcode
    {
        /// <summary>
        /// Static, so each closed generic type of this provider shares one logger across all of its
        /// instances.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected SboBarcodeProvider()
            : base()
        { }

        #region IBarcodeProvider Members

        /// <summary>
        /// Returns an unsaved BarCode from the service's data-interface factory, converted to T.
        /// The service is released in the finally block, but the BarCode itself is not, since it
        /// has been passed on to ConvertSboObjectToBO.
        /// </summary>
        public override T GetNewBO()
        {
            IBarCodesService externalBarcode = null;

            try
            {
                s_log.Debug("Getting new Barcode");

                externalBarcode = SboHelper.GetSBOCompanyService<IBarCodesService>(this.SboConnection, ServiceTypes.BarCodesService);

                var newExternalBarcode = (BarCode)externalBarcode.GetDataInterface(BarCodesServiceDataInterfaces.bcsBarCode);

                return ConvertSboObjectToBO(newExternalBarcode);
            }
            catch (FensanixException)
            {
                // Errors that are already FensanixException, for instance from
                // ConvertSboObjectToBO, pass through without being wrapped a second time.
                throw;
            }
            catch (Exception exc)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), exc), exc);
            }
            finally
            {
                if (externalBarcode != null)
                {
                    Marshal.ReleaseComObject(externalBarcode);
                    externalBarcode = null;
                }
            }
        }

        /// <summary>
        /// Looks a barcode up by its AbsEntry and returns null when the service gives back no
        /// object. The lookup builds a BarCodeParams, sets only AbsEntry on it and passes it to
        /// Get.
        /// </summary>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting barcode with integer entry '{0}'", key);

            IBarCodesService externalBarcode = null;
            BarCode barcode = null;
            BarCodeParams externalBarcodeParams = null;
            // Tells the finally block whether it may release the BarCode. It is cleared only when
            // a found barcode is handed to ConvertSboObjectToBO, so that object is left unreleased
            // after conversion.
            bool barcodeConvertedAndReleased = true;
            try
            {
                externalBarcode = SboHelper.GetSBOCompanyService<IBarCodesService>(this.SboConnection, ServiceTypes.BarCodesService);
                externalBarcodeParams = (BarCodeParams)externalBarcode.GetDataInterface(BarCodesServiceDataInterfaces.bcsBarCodeParams);
                externalBarcodeParams.AbsEntry = key;

                barcode = externalBarcode.Get(externalBarcodeParams);
                if (barcode != null)
                {
                    s_log.DebugFormat("Barcode found with entry '{0}'", key);
                    barcodeConvertedAndReleased = false;
                    return ConvertSboObjectToBO(barcode);
                }
                else
                {
                    s_log.InfoFormat("No barcode found with entry '{0}'", key);
                    barcodeConvertedAndReleased = true;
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
                // Releases the BarCode (only when it was not converted), then the params, then the
                // service. If Get threw, barcode is still null and is skipped.
                if (barcodeConvertedAndReleased && barcode != null)
                {
                    Marshal.ReleaseComObject(barcode);
                    barcode = null;
                }
                if (externalBarcodeParams != null)
                {
                    Marshal.ReleaseComObject(externalBarcodeParams);
                    externalBarcodeParams = null;
                }

                if (externalBarcode != null)
                {
                    Marshal.ReleaseComObject(externalBarcode);
                    externalBarcode = null;
                }
            }
        }

        /// <summary>
        /// Entry point for string keys, such as the value AddBO returns. The key is parsed as an
        /// invariant-culture integer and passed to GetBO(int): "42" looks up entry 42, while "4x"
        /// raises the integer-key error. Only FormatException is mapped, so an out-of-range key
        /// such as "3000000000" lets OverflowException from Int32.Parse through unwrapped.
        /// </summary>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting barcode with string key '{0}'", key);

            Validate.IsNotNullOrEmpty(key, "BarcodeKey");

            int barcodeKey;
            try
            {
                barcodeKey = Int32.Parse(key, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
            }

            return GetBO(barcodeKey);
        }

        /// <summary>
        /// Sends bo.SboObject to the service's Update in one call. The transaction check runs
        /// before any COM object is created, so nothing needs releasing when it fails.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating barcode");

            Validate.IsNotNull(bo, "SboBarcode");
            IBarCodesService externalBarcode = null;

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            // Splits failures into two kinds. Before the service call, the caught exception is
            // wrapped as an unknown error. From the call onward, the error text comes from the
            // company's GetLastErrorCode and GetLastErrorDescription, and the caught exception is
            // not attached.
            bool sboObjectAccessed = false;
            
            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating barcode with entry '{0}'", bo.AbsEntry);
                }

                externalBarcode = SboHelper.GetSBOCompanyService<IBarCodesService>(this.SboConnection, ServiceTypes.BarCodesService);

                sboObjectAccessed = true;
                externalBarcode.Update(bo.SboObject);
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
                if (externalBarcode != null)
                {
                    Marshal.ReleaseComObject(externalBarcode);
                    externalBarcode = null;
                }
            }
        }

        /// <summary>
        /// Adds bo.SboObject through the service and returns the new AbsEntry, read from the
        /// BarCodeParams that Add returns, as a string. For example, 17 becomes "17", which
        /// GetBO(string) can parse back.
        /// </summary>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding barcode");

            Validate.IsNotNull(bo, "SboBarcode");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            bool sboObjectAccessed = false;

            IBarCodesService externalBarcode = null;
            BarCodeParams externalBarcodeParams = null;
            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding barcode with entry '{0}'", bo.AbsEntry);
                }

                externalBarcode = SboHelper.GetSBOCompanyService<IBarCodesService>(this.SboConnection, ServiceTypes.BarCodesService);

                sboObjectAccessed = true;
                // The returned params object is held in the outer local so the finally block can
                // release it after its AbsEntry has been read.
                externalBarcodeParams = externalBarcode.Add(bo.SboObject);

                return externalBarcodeParams.AbsEntry.ToString();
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
                if (externalBarcode != null)
                {
                    Marshal.ReleaseComObject(externalBarcode);
                    externalBarcode = null;
                }
                if (externalBarcodeParams != null)
                {
                    Marshal.ReleaseComObject(externalBarcodeParams);
                    externalBarcodeParams = null;
                }
            }
        }

        /// <summary>
        /// Deletes by building a fresh BarCodeParams whose AbsEntry is read from the wrapped
        /// BarCode (bo.SboObject), not from bo.AbsEntry. bo.AbsEntry is used only for logging and
        /// error text.
        /// </summary>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting barcode");

            Validate.IsNotNull(bo, "SboBarcode");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Deleting barcode with entry '{0}'", bo.AbsEntry);
            }

            bool sboObjectAccessed = false;

            IBarCodesService externalBarcode = null;
            BarCodeParams externalBarcodeParams = null;
            try
            {
                externalBarcode = SboHelper.GetSBOCompanyService<IBarCodesService>(this.SboConnection, ServiceTypes.BarCodesService);
                // A failure here, or in the cast on the next line, happens before
                // sboObjectAccessed is set, so it is reported as an unknown error that carries the
                // original exception.
                externalBarcodeParams = (BarCodeParams)externalBarcode.GetDataInterface(BarCodesServiceDataInterfaces.bcsBarCodeParams);
                externalBarcodeParams.AbsEntry = ((BarCode)bo.SboObject).AbsEntry;

                sboObjectAccessed = true;
                externalBarcode.Delete(externalBarcodeParams);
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
                if (externalBarcodeParams != null)
                {
                    Marshal.ReleaseComObject(externalBarcodeParams);
                    externalBarcodeParams = null;
                }

                if (externalBarcode != null)
                {
                    Marshal.ReleaseComObject(externalBarcode);
                    externalBarcode = null;
                }
            }
        }
        #endregion
    }
}
