/*
 * Generic provider for user language records over the SAP Business One DI API, keyed by an integer
 * code. GetBO(string) parses the code and passes it to GetBO(int). GetBO(int) and GetNewBO get an
 * IUserLanguages COM object and pass it to ConvertSboObjectToBO, so the BO holds it. UpdateBO,
 * AddBO and DeleteBO call Update, Add or Remove on that held object and need an open transaction.
 * A nonzero return code becomes a FensanixException with the company's last error code and
 * description, and codes in messages use the invariant culture.
 */
using System;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Diagnostics;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System.Globalization;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    public abstract class SboUserLanguageProvider<T> : SboBOProviderBase<T>
        where T : SboUserLanguage
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected SboUserLanguageProvider() { }

        /// <inheritdoc />
        public override T GetNewBO()
        {
            try
            {
                s_log.Debug("Getting new User Language");

                // A fresh, empty COM object that the BO built from it keeps, so it is not released
                // here.
                SAPbobsCOM.IUserLanguages boobj = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUserLanguages>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oUserLanguages);

                return this.ConvertSboObjectToBO(boobj);
            }
            catch (FensanixException)
            {
                // Rethrown unchanged so its specific error is kept rather than being wrapped as an
                // unknown error.
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), e), e);
            }

        }

        /// <inheritdoc />
        public override T GetBO(string code)
        {
            s_log.DebugFormat("Getting user language with string code '{0}'", code);
            // Null or empty codes are rejected before parsing is tried.
            Validate.IsNotNullOrEmpty(code, "UserLanguageCode");

            int convertedLanguageCode = 0;   //Convert special char to int
            try
            {
                // Parsed with the invariant culture and default integer style: "12" and " 12 "
                // both give 12, and "12a" fails. A value outside the int range throws
                // OverflowException, which this catch does not handle.
                convertedLanguageCode = int.Parse(code, CultureInfo.InvariantCulture);
            }
            catch (System.FormatException)
            {
                // Non-numeric text becomes a FensanixException that names the BO type and the
                // rejected code.
                throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), code));
            }

            return GetBO(convertedLanguageCode);
        }

        public T GetBO(int code)
        {
            s_log.DebugFormat("Getting user language with integer code '{0}'", code);

            SAPbobsCOM.IUserLanguages boobj = null;
            // Starts true so that a failed lookup, or an exception from GetByKey, releases the COM
            // object in finally.
            bool returnDefaultValue = true;

            try
            {
                boobj = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUserLanguages>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oUserLanguages);

                // GetByKey returns false when no user language has this code.
                bool result = boobj.GetByKey(code);
                if (result)
                {
                    s_log.DebugFormat("User language found with code '{0}'", code);
                    // Cleared before the conversion, so finally keeps the COM object for the BO
                    // that now holds it.
                    returnDefaultValue = false;
                    return this.ConvertSboObjectToBO(boobj);
                }

                s_log.InfoFormat("No user language found with code '{0}'", code);
                returnDefaultValue = true;
                // A missing language is not an error. Callers get null, because T is a class.
                return default(T);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), code.ToString(CultureInfo.InvariantCulture), e), e);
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

        /// <inheritdoc />
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating user language");

            Validate.IsNotNull(bo, "SboUserLanguage");

            // Writes only run inside an open transaction.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating user language with code '{0}'", bo.Code);
                }

                // Update writes the values set on the BO's COM object. The DI API returns 0 on
                // success.
                int result = bo.SboObject.Update();

                if (result != 0)
                {
                    // The code is formatted with the invariant culture, and the company's last
                    // error details are read right after the failed call.
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Code.ToString(CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }

            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Code.ToString(CultureInfo.InvariantCulture), e), e);
            }

        }

        /// <inheritdoc />
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding user language");

            Validate.IsNotNull(bo, "SboUserLanguage");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding user with code '{0}'", bo.Code);
                }

                // Add inserts the language described by the BO's COM object. A nonzero result
                // becomes SboErrorAddingBO.
                int result = bo.SboObject.Add();

                if (result != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.Code.ToString(CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }

                // The company reports the key of the object just added, and it is returned as a
                // string.
                string newDocEntryString = this.SboConnection.Company.GetNewObjectKey();
                return newDocEntryString;
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.Code.ToString(CultureInfo.InvariantCulture), e), e);
            }
        }

        /// <inheritdoc />
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting user language");
            Validate.IsNotNull(bo, "SboUserLanguage");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Deleting user language with code '{0}'", bo.Code);
            }

            try
            {
                // Remove deletes the language the BO's COM object is positioned on. A nonzero
                // result becomes SboErrorDeletingBO.
                int result = bo.SboObject.Remove();

                if (result != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.Code.ToString(CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }

            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.Code.ToString(CultureInfo.InvariantCulture), e), e);
            }
        }
    }

}
