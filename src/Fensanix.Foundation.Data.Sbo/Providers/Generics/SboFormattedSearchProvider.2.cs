using System;
using SAPbobsCOM;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Globalization;

using Fensanix.Foundation.Data.Common;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	/// <summary>
	/// This abstract class defines the base business object provider for SboFormattedSearch business objects.
	/// </summary>
	/// <typeparam name="T">The type of the business object.</typeparam>
	public abstract class SboFormattedSearchProvider<T> : SboBOProviderBase<T>
        where T : SboFormattedSearch
	{
		/// <summary>
		/// Instantiate the LogInternal class.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Initializes a new instance of the  &lt;SboFormattedSearchProvider&lt;T&gt;&gt; class.
		/// </summary>		
		protected SboFormattedSearchProvider()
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
				s_log.Debug("Getting new FormattedSearch");
				// The DI API object is wrapped in the returned business object and is not released
				// here.
				IFormattedSearches tempSboBO =
					 SboHelper.GetSBOBusinessObject<IFormattedSearches>(SboConnection, BoObjectTypes.oFormattedSearches);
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
		/// <exception cref="FensanixException">Thrown if an unknown exception occurs</exception>
		public T GetBO(int key)
		{
			s_log.DebugFormat("Getting formattedSearch with integer key '{0}'", key);
			IFormattedSearches tempSboBO = null;
			// The COM object is released in finally unless it was handed to the returned business
			// object.
			bool releaseObject = true;
			try
			{
				tempSboBO = SboHelper.GetSBOBusinessObject<IFormattedSearches>(SboConnection, BoObjectTypes.oFormattedSearches);

				if (tempSboBO.GetByKey(key))
				{
					s_log.DebugFormat("FormattedSearch found with key '{0}'", key);
					releaseObject = false;
					return ConvertSboObjectToBO(tempSboBO);
				}
				s_log.InfoFormat("No formattedSearch found with key '{0}'", key);
				releaseObject = true;
				return null;
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof (T).ToString(), key.ToString(CultureInfo.InvariantCulture), ex), ex);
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
		/// Gets the BO defined by the given key.
		/// </summary>
		/// <param name="key">The key defining the BO.</param>
		/// <returns>If the BO is found the BO otherwise null</returns>
		/// <exception cref="FensanixException">Thrown if an unknown exception occurs: FensanixErrors.UnknownErrorGettingBO</exception>
		public override T GetBO(string key)
		{
			s_log.DebugFormat("Getting formattedSearch with string key '{0}'", key);
			Validate.IsNotNullOrEmpty(key, "FormattedSearchKey");
			int internalKey;
			try
			{
				// Only an integer key is accepted; a non-numeric string raises
				// KeyMustBeTypeInteger. An out-of-range number throws OverflowException, which is
				// not caught here.
				internalKey = Int32.Parse(key, CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
				throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
			}

			return GetBO(internalKey);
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
            s_log.Debug("Updating formattedSearch");
			Validate.IsNotNull(bo, "SboFormattedSearch");

			if (!Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Updating formattedSearch with index '{0}'", bo.Index);
				}

                // Writes go through the wrapped DI API object; a non-zero return is a failure
                // whose detail comes from the company's last error.
                if (bo.InternalSboFormattedSearchesObject.Update() != 0)
				{
					throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Index.ToString(CultureInfo.InvariantCulture), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Index.ToString(CultureInfo.InvariantCulture), ex), ex);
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
			s_log.Debug("Adding formattedSearch");
            Validate.IsNotNull(bo, "SboFormattedSearch");

			if (!Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}
			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Adding formattedSearch with index '{0}'", bo.Index);
				}

                if (bo.InternalSboFormattedSearchesObject.Add() != 0)
				{
					throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.Index.ToString(CultureInfo.InvariantCulture), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
				}

				return SboConnection.Company.GetNewObjectKey();
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.Index.ToString(CultureInfo.InvariantCulture), ex), ex);
			}
		}

		/// <summary>
		/// Deletes the given BO.
		/// </summary>
		/// <param name="bo">The BO.</param>
		/// <exception cref="FensanixException">Thrown if an unknown exception occurs: FensanixErrors.UnknownErrorDeletingBO</exception>
		public override void DeleteBO(T bo)
		{
            s_log.Debug("Deleting formattedSearch");
			Validate.IsNotNull(bo, "SboFormattedSearch");

			if (!Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			// The debug line is written before the try block, so a failure reading bo.Index here
			// is not wrapped as UnknownErrorDeletingBO.
			if (s_log.IsDebugEnabled)
			{
				s_log.DebugFormat("Deleting formattedSearch with index '{0}'", bo.Index);
			}
			try
			{
                if (bo.InternalSboFormattedSearchesObject.Remove() != 0)
				{
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.Index.ToString(CultureInfo.InvariantCulture), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.Index.ToString(CultureInfo.InvariantCulture), ex), ex);
			}
		}

        /// <summary>
        /// Finds the single formatted search for the form, item and column, then loads it by its
        /// index.
        /// </summary>
        public T GetFormattedSearchIndex(string formType, string itemUID, string columnUID)
		{
			s_log.DebugFormat("Getting formattedSearch with form type '{0}' and item ID '{1}'.", formType , itemUID);
			String queryGetFormattedSearchIndex = SboCommands.GetQueryGetFormattedSearchIndex(formType, itemUID, columnUID);
			// Disposing the recordset after the lookup frees it before the business object is
			// loaded.
			using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, queryGetFormattedSearchIndex, this.Connection))
			{
				int count = recordSet.RecordCount;
				switch (count)
				{
					case 0:
						s_log.DebugFormat("No formattedSearch found with form type '{0}' and item ID '{1}'.", formType, itemUID);
						return null;
					case 1:
						s_log.DebugFormat("FormattedSearch found with with form type '{0}' and item ID '{1}'.", formType, itemUID);
						// IndexID is cast to Int32 directly, so a column of another type throws
						// InvalidCastException.
						return GetBO(Convert.ToInt32((Int32) recordSet["IndexID"]));
					// More than one match is treated as an error, not resolved by picking one.
					default:
						s_log.DebugFormat("'{0}' formattedSearchs found with form type '{1}' and item ID '{2}'.", count, formType, itemUID);
						throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(T).ToString(), count));
				}
			}
		}
	}
}
