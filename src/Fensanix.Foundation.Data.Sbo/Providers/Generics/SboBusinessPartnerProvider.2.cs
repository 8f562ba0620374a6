using System;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using SAPbobsCOM;

using Fensanix.Foundation.Data.Common;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	/// <summary>
	/// This abstract class defines the base business object provider for SboBusinessPartner business objects.
	/// </summary>
	/// <typeparam name="T">The type of the business object.</typeparam>
	public abstract class SboBusinessPartnerProvider<T> : SboBOProviderBase<T>
        where T : SboBusinessPartner
	{
		/// <summary>
		/// Instantiate the LogInternal class.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Initializes a new instance of the &lt;SboBusinessPartnerProvider&lt;T&gt;&gt; class.
		/// </summary>		
		protected SboBusinessPartnerProvider()
            : base() { }

		/// <summary>
		/// Instantiates a new BO corresponding to the provider.
		/// </summary>
		/// <returns>The new BO</returns>
		/// <exception cref="FensanixException">Thrown if an unknown exception occurs: FensanixErrors.UnknownErrorGettingNewBO</exception>
		public override T GetNewBO()
		{
			try
			{
				s_log.Debug("Getting new Business partner");
				// The DI API object created here is handed to the business object, so it is not
				// released in this method.
				IBusinessPartners tempSboBO =
					 SboHelper.GetSBOBusinessObject<IBusinessPartners>(SboConnection, BoObjectTypes.oBusinessPartners);
				return ConvertSboObjectToBO(tempSboBO);
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof (T).ToString(), ex), ex);
			}
		}

		/// <summary>
		/// Gets the BO defined by the given key.
		/// </summary>
		/// <param name="key">The key defining the BO.</param>
		/// <returns>If the BO is found the BO otherwise null</returns>
		/// <exception cref="FensanixException">Thrown if an unknown exception occurs: FensanixErrors.UnknownErrorGettingBO</exception>
		public override T GetBO(string key)
		{
			s_log.DebugFormat("Getting business partner with key '{0}'", key);
			Validate.IsNotNullOrEmpty(key, "BusinessPartnerKey");
			IBusinessPartners tempSboBO = null;
			// The COM object is released in finally unless ownership passes to the returned
			// business object.
			bool releaseObject = true;
			try
			{
				tempSboBO =
					 SboHelper.GetSBOBusinessObject<IBusinessPartners>(SboConnection, BoObjectTypes.oBusinessPartners);

				// GetByKey returns false when the card code does not exist; that case returns null
				// and does not throw.
				if (tempSboBO.GetByKey((string) key))
				{
					s_log.DebugFormat("Business partner found with key '{0}'", key);
					// The business object now owns the COM object and must keep it alive, so it
					// must not be released here.
					releaseObject = false;
					return ConvertSboObjectToBO(tempSboBO);
				}
				s_log.InfoFormat("No business partner found with key '{0}'", key);
				releaseObject = true;
				return null;
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof (T).ToString(), key, ex), ex);
			}
			finally
			{
				if (releaseObject && tempSboBO != null)
				{
					Marshal.ReleaseComObject(tempSboBO);
					tempSboBO = null;
				}
			}
		}

		/// <summary>
		/// Updates the given BO.
		/// </summary>
		/// <param name="bo">The BO.</param>
		/// <param name="onlyUpdateHeader">Indication of whether only the header of the document is loaded.</param>
		/// <exception cref="FensanixException">Updating the BO fails.</exception>
        /// <exception cref="FensanixException">Thrown if an unknown exception occurs: FensanixErrors.UnknownErrorUpdatingBO</exception>
		public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
            s_log.Debug("Updating business partner");
			Validate.IsNotNull(bo, "SboBusinessPartner");

			// All write operations require a transaction already started on the connection; none
			// is opened here.
			if (!Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			try
			{
				// A mismatch between the wrapped bank-account list and the DI API list means the
				// two went out of step, so the write stops before reaching the database.
				if (bo.SboObject.BPBankAccounts.Count != bo.BPBankAccounts.Count)
				{
					throw new FensanixException(FensanixErrors.BankAccountsCountInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.CardCode, bo.BPBankAccounts.Count,
						bo.SboObject.BPBankAccounts.Count));
				}

				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Updating business partner with cardCode '{0}'", bo.CardCode);
				}

				// The DI API returns 0 on success; otherwise the company's last error code and
				// text are reported.
				if (bo.SboObject.Update() != 0)
				{
					throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.CardCode, SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
			    throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof (T).ToString(), bo.CardCode, ex), ex);
			}
		}

		/// <summary>
		/// Adds the given BO.
		/// </summary>
		/// <param name="bo">The business object.</param>
		/// <returns>The key of the business object.</returns>
		/// <exception cref="FensanixException">Thrown if an unknown exception occurs: FensanixErrors.UnknownErrorAddingBO</exception>
		public override string AddBO(T bo)
		{
			s_log.Debug("Adding business partner");
			Validate.IsNotNull(bo, "SboBusinessPartner");

			if (!Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			try
			{
                if (bo.SboObject.BPBankAccounts.Count != bo.BPBankAccounts.Count)
                {
                    throw new FensanixException(FensanixErrors.BankAccountsCountInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.CardCode, bo.BPBankAccounts.Count,
                        bo.SboObject.BPBankAccounts.Count));
                }

			    // On add, the contact employees are checked as well as the bank accounts; update
			    // checks bank accounts only.
			    if (bo.SboObject.ContactEmployees.Count != bo.ContactEmployeesCount)
				{
                    throw new FensanixException(FensanixErrors.ContactEmployeesCountInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.CardCode, bo.ContactEmployeesCount,
						bo.SboObject.ContactEmployees.Count));
				}

				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Adding business partner with cardCode '{0}'", bo.CardCode);
				}

				if (bo.SboObject.Add() != 0)
				{
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.CardCode, SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
				}

				// GetNewObjectKey is read right after Add so it reflects this add and not a later
				// one on the same company.
				return SboConnection.Company.GetNewObjectKey();
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.CardCode, ex), ex);
			}
		}

		/// <summary>
		/// Deletes the given BO.
		/// </summary>
		/// <param name="bo">The BO.</param>
		/// <exception cref="FensanixException">Thrown if an unknown exception occurs: FensanixErrors.UnknownErrorDeletingBO</exception>
		public override void DeleteBO(T bo)
		{
			s_log.Debug("Deleting business partner");
			Validate.IsNotNull(bo, "SboBusinessPartner");

			if (!Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Deleting business partner with cardCode '{0}'", bo.CardCode);
				}

				if (bo.SboObject.Remove() != 0)
				{
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.CardCode, SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.CardCode, ex), ex);
			}
		}

		/// <summary>
		/// Gets a list of ship-to addresses for given business partner.
		/// </summary>
		/// <param name="cardCode">Card code of business partner.</param>
		/// <returns>List of ship-to addresses.</returns>
		public SboGetShipToAddressesView GetShipToAddresses(string cardCode)
		{
			Validate.IsNotNullOrEmpty(cardCode, "Card code");

			TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);
			string query = SboCommands.GetQueryGetShipToAddresses(cardCode, this.Connection.DbCultureInfo);
			return provider.RunQuery<SboGetShipToAddressesView>(query);
		}

		/// <summary>
		/// Gets default ship-to address for business partner.
		/// </summary>
		/// <param name="cardCode">Card code of business partner.</param>
		/// <returns><see cref="ViewObjectBase"/></returns>
		public SboGetShipToAddressesView GetDefaultShipToAddress(string cardCode)
		{
			Validate.IsNotNullOrEmpty(cardCode, "Card code");

			TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);
			string query = SboCommands.GetQueryGetDefaultShipToAddress(cardCode, this.Connection.DbCultureInfo);
			return provider.RunQuery<SboGetShipToAddressesView>(query);
		}

	    public SboContactEmployee GetNewAddedContactEmployee(SboBusinessPartner bo)
	    {
	        return new SboContactEmployee(bo);
	    }

        public SboBPAddress GetNewAddedBPAddress(SboBusinessPartner bo)
        {
            SboBPAddress result = null;

            // A partner with exactly one address whose name is empty has that address reused
            // instead of a second one being added.
            if (bo.BPAddresses.Count == 1 && bo.BPAddresses[0].AddressName == "")
            {
                result = bo.BPAddresses[0];
            }
            else
            {
                result = new SboBPAddress(bo);
            }
            return result;
        }
	}
}
