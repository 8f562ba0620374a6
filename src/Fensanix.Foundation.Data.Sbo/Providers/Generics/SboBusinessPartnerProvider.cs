/*
 * Reads, adds, updates and removes SAP Business One business partners through the DI API for a
 * typed wrapper T, leaving the mapping from DI object to T to ConvertSboObjectToBO in the base
 * class. Each read obtains an IBusinessPartners COM object from SboHelper over the shared
 * SboConnection, while the write methods act on the DI object the wrapper already holds in
 * SboObject. Add, update and delete refuse to run unless Connection reports an open transaction,
 * so callers must start one first. Failures other than FensanixException are rethrown as one
 * naming the type T, and two query helpers return ship-to address views for a card code.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using System.Collections.Generic;
using System.Reflection;
using SAPbobsCOM;
using System.Runtime.InteropServices;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics {
    public abstract class SboBusinessPartnerProvider<T> : SboBOProviderBase<T> where T : SboBusinessPartner {
        #region Fields

        /// <summary>
        /// One logger shared by every instance of this provider, named after the class found
        /// through reflection when the static field is initialised.
        /// </summary>
        private static readonly ILog s_log =
            LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
        #region Constructors

        protected SboBusinessPartnerProvider() {}

        #endregion
        #region Methods

        /// <summary>
        /// Returns a wrapper over a business partner DI object that was never loaded with GetByKey,
        /// so it carries no stored record and is the starting point for AddBO.
        /// </summary>
        public override T GetNewBO()
        {
            // FensanixException passes through unchanged. Any other exception is wrapped with the
            // type name, so callers only ever see FensanixException.
            try {
                s_log.Debug("Getting new Business partner");
                IBusinessPartners bp;
                bp =
                    SboHelper.GetSBOBusinessObject<IBusinessPartners>(SboConnection, BoObjectTypes.oBusinessPartners);

                return ConvertSboObjectToBO(bp);
            } catch (FensanixException) {
                throw;
            } catch (Exception e) {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof (T).ToString(), e), e);
            }
        }

        /// <summary>
        /// Looks a partner up by its key string with GetByKey and returns null rather than throwing
        /// when nothing matches; a null or empty key fails validation before any COM object is
        /// created.
        /// </summary>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting business partner with key '{0}'", key);
            Validate.IsNotNullOrEmpty(key, "BusinessPartnerKey");
            IBusinessPartners bp = null;
            // Decides in finally whether the COM object is released: it stays true on a miss or an
            // exception so the object is freed, and turns false only once the object has gone to
            // ConvertSboObjectToBO for the returned wrapper.
            bool doClear = true;
            try {
                bp =
                    SboHelper.GetSBOBusinessObject<IBusinessPartners>(SboConnection, BoObjectTypes.oBusinessPartners);
                if (bp.GetByKey(key)) {
                    s_log.DebugFormat("Business partner found with key '{0}'", key);
                    doClear = false;
                    return ConvertSboObjectToBO(bp);
                } else {
                    s_log.InfoFormat("No business partner found with key '{0}'", key);
                    doClear = true;
                    return null;
                }
            } catch (FensanixException) {
                throw;
            } catch (Exception e) {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorGettingBO(s_log, typeof (T).ToString(), key, e), e);
            } finally {
                if (doClear && bp != null) {
                    // Drops this runtime wrapper's reference to the COM object; clearing bp
                    // afterwards keeps the released object from being used again.
                    Marshal.ReleaseComObject(bp);
                    bp = null;
                }
            }
        }

        /// <summary>
        /// Saves the changes held in bo.SboObject; the transaction check runs before anything
        /// touches the DI object.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating business partner");
            Validate.IsNotNull(bo, "SboBusinessPartner");
            if (!Connection.InTransaction) {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            try {
                // The DI object's bank account lines and the wrapper's BPBankAccounts list must
                // agree in count; for example 3 lines in SboObject against 2 in the wrapper stops
                // the update before Update is called, and the error reports both numbers.
                if (bo.SboObject.BPBankAccounts.Count != bo.BPBankAccounts.Count) {
                    throw new FensanixException(
                        FensanixErrors.BankAccountsCountInternalDifferentExternal(s_log, bo.GetType().ToString(),
                            bo.CardCode,
                            bo.BPBankAccounts.Count, bo.SboObject.BPBankAccounts.Count));
                }

                if (s_log.IsDebugEnabled) {
                    s_log.DebugFormat("Updating business partner with cardCode '{0}'", bo.CardCode);
                }
                // Update returns 0 on success; any other value is turned into an error carrying
                // the company's last error code and description, read immediately after the failed
                // call.
                if (bo.SboObject.Update() != 0) {
                    throw new FensanixException(
                        FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(),
                            bo.CardCode, SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            } catch (Exception e) {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof (T).ToString(), bo.CardCode, e), e);
            }
        }

        /// <summary>
        /// Inserts the partner held in bo.SboObject and returns the key from GetNewObjectKey, read
        /// directly after a successful Add so it refers to this insert.
        /// </summary>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding business partner");
            Validate.IsNotNull(bo, "SboBusinessPartner");
            if (!Connection.InTransaction) {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            try {
                if (bo.SboObject.BPBankAccounts.Count != bo.BPBankAccounts.Count) {
                    throw new FensanixException(
                        FensanixErrors.BankAccountsCountInternalDifferentExternal(s_log, bo.GetType().ToString(),
                            bo.CardCode,
                            bo.BPBankAccounts.Count, bo.SboObject.BPBankAccounts.Count));
                }

                // Contact person lines must agree as well, compared against ContactEmployeesCount
                // rather than a list; UpdateBO makes no such check.
                if (bo.SboObject.ContactEmployees.Count != bo.ContactEmployeesCount) {
                    throw new FensanixException(
                        FensanixErrors.ContactEmployeesCountInternalDifferentExternal(s_log, bo.GetType().ToString(),
                            bo.CardCode,
                            bo.ContactEmployeesCount, bo.SboObject.ContactEmployees.Count));
                }

                if (s_log.IsDebugEnabled) {
                    s_log.DebugFormat("Adding business partner with cardCode '{0}'", bo.CardCode);
                }
                if (bo.SboObject.Add() != 0) {
                    throw new FensanixException(
                        FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(),
                            bo.CardCode, SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));

                }
                return SboConnection.Company.GetNewObjectKey();
            } catch (FensanixException) {
                throw;
            } catch (Exception e) {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorAddingBO(s_log, typeof (T).ToString(), bo.CardCode, e), e);
            }
        }

        /// <summary>
        /// Removes the partner that bo.SboObject refers to, under the same open-transaction rule as
        /// AddBO and UpdateBO.
        /// </summary>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting business partner");
            Validate.IsNotNull(bo, "SboBusinessPartner");
            if (!Connection.InTransaction) {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            try {
                if (s_log.IsDebugEnabled) {
                    s_log.DebugFormat("Deleting business partner with cardCode '{0}'", bo.CardCode);
                }
                // A non-zero result from Remove is turned into a FensanixException carrying the DI
                // error code and description.
                if (bo.SboObject.Remove() != 0) {
                    throw new FensanixException(
                        FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(),
                            bo.CardCode, SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            } catch (FensanixException) {
                throw;
            } catch (Exception e) {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorDeletingBO(s_log, typeof (T).ToString(), bo.CardCode, e), e);
            }
        }

        /// <summary>
        /// Builds the ship-to address query for one card code using the connection's database
        /// culture, runs it through TordeniaCommandProviderInternal and returns the resulting view;
        /// a null or empty code fails validation first.
        /// </summary>
        public SboGetShipToAddressesView GetShipToAddresses(string cardCode) {
            Validate.IsNotNullOrEmpty(cardCode, "Card code");
            var shipToAddressesView =
                new TordeniaCommandProviderInternal(Connection).RunQuery<SboGetShipToAddressesView>(SboCommands.GetQueryGetShipToAddresses(cardCode, Connection.DbCultureInfo));
            return shipToAddressesView;
        }
        /// <summary>
        /// Follows the same path as GetShipToAddresses but runs the query built by
        /// GetQueryGetDefaultShipToAddress.
        /// </summary>
        public SboGetShipToAddressesView GetDefaultShipToAddress(string cardCode)
        {
            Validate.IsNotNullOrEmpty(cardCode, "Card code");
            var shipToAddressesView =
                new TordeniaCommandProviderInternal(Connection).RunQuery<SboGetShipToAddressesView>(SboCommands.GetQueryGetDefaultShipToAddress(cardCode, Connection.DbCultureInfo));
            return shipToAddressesView;
        }

        /// <summary>
        /// Creates a contact employee object from the given partner through its constructor and
        /// returns it as is.
        /// </summary>
        public SboContactEmployee GetNewAddedContactEmployee(SboBusinessPartner bo) {
            return new SboContactEmployee(bo);
        }

        /// <summary>
        /// Only the name of a single existing address is tested: a partner with one address named
        /// "" gets that same instance back, while one with no addresses, two addresses, or one
        /// named address gets a new SboBPAddress built from bo.
        /// </summary>
        public SboBPAddress GetNewAddedBPAddress(SboBusinessPartner bo) {
            SboBPAddress a= null;
            // when there is only one address, and it is completely empty, let's not add yet another empty address
            if (bo.BPAddresses.Count == 1 && bo.BPAddresses[0].AddressName == "") {
                a = bo.BPAddresses[0];
            } else {
                a = new SboBPAddress(bo);
            }
            return a;
        }

        #endregion
    }
}
