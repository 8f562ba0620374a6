/*
 * Reads, creates, updates and deletes SBO resource records through the DI API resources service,
 * converting between the COM resource object and the business object type T. Each method gets the
 * resources service from SboHelper on the provider's SboConnection, makes one service call, and
 * releases COM objects in a finally block. Add, update and delete refuse to run unless the
 * connection is inside a transaction. Other failures are wrapped in FensanixException; once the
 * service call has been reached, the wrapped error carries SBO's last error code and description
 * instead of the .NET exception.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	/// <summary>
	/// A typesafe version of SboResourceProvider. This class should be used whenever 
	/// possible, since it will give compile-time checking to the values being passed 
	/// around.
	/// </summary>
	public abstract class SboResourceProvider<T> : SboBOProviderBase<T>
		where T : SboResource
	{
		#region Private Fields

		/// <summary>
		/// There is one static logger per closed generic type. Every method below writes to it and
		/// passes it to the FensanixErrors factories.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion // Private Fields

		#region Public Methods

		/// <summary>
		/// Asks the service for an empty rsResource data interface and wraps it through
		/// ConvertSboObjectToBO. Only the service is released here; the Resource object goes to the
		/// conversion and is not released by this method.
		/// </summary>
		public override T GetNewBO()
		{
            SAPbobsCOM.IResourcesService sboResourceService = null;
			try
			{
				s_log.Debug("Getting new resource");

                sboResourceService = SboHelper.GetSBOService<SAPbobsCOM.IResourcesService>(this.SboConnection, SAPbobsCOM.ServiceTypes.ResourceService);
                SAPbobsCOM.Resource sboResource = (SAPbobsCOM.Resource)(sboResourceService.GetDataInterface(SAPbobsCOM.ResourcesServiceDataInterfaces.rsResource));
				return ConvertSboObjectToBO(sboResource);
			}
			catch (FensanixException)
			{
				// Rethrown unchanged so an error that is already a FensanixException is not
				// wrapped a second time.
				throw;
			}
			catch (Exception ex)
			{
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
			}
            finally
            {
                if (sboResourceService != null)
                {
                    // Releasing the runtime callable wrapper frees the COM reference now instead
                    // of at garbage collection.
                    Marshal.ReleaseComObject(sboResourceService);
                    sboResourceService = null;
                }
            }
		}
		
		/// <summary>
		/// A null or empty key is rejected by Validate before any COM call. When the service
		/// returns null, the method returns default(T), which is null because T derives from
		/// SboResource.
		/// </summary>
		public override T GetBO(string key)
		{
			s_log.DebugFormat("Getting resource with key '{0}'", key);

            Validate.IsNotNullOrEmpty(key, "ResourceKey");

            SAPbobsCOM.IResource sboResource = null;
			// The flag starts true so the finally block releases sboResource on any exit except
			// the found path. The flag is cleared just before conversion so the object handed to
			// ConvertSboObjectToBO is not released under it.
			bool isExceptionThrown = true; 

            try
            {
                SAPbobsCOM.IResourcesService sboResourceService = SboHelper.GetSBOService<SAPbobsCOM.IResourcesService>(this.SboConnection, SAPbobsCOM.ServiceTypes.ResourceService);

                SAPbobsCOM.ResourceParams sboResourceParams = (SAPbobsCOM.ResourceParams)(sboResourceService.GetDataInterface(SAPbobsCOM.ResourcesServiceDataInterfaces.rsResourceParams));

                sboResourceParams.Code = key;

                sboResource = sboResourceService.Get(sboResourceParams);
                if (sboResource != null)
                {
                    s_log.DebugFormat("Resource found found with code '{0}'", key);

					isExceptionThrown = false;
					return ConvertSboObjectToBO(sboResource);
                }
                else
                {
                    s_log.InfoFormat("No resource found with code '{0}'", key);

					isExceptionThrown = true;
					return default(T);
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The key is included so the wrapped error identifies which lookup failed.
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key, ex), ex);
            }
			finally
			{
				// Both conditions are needed. In the not-found branch sboResource is null, and on
				// a failure before Get it was never assigned, so nothing is released in either
				// case.
				if (isExceptionThrown && sboResource != null)
				{
					Marshal.ReleaseComObject(sboResource);
					sboResource = null;
				}
			}
		}

        /// <summary>
        /// Checks that bo is not null, then that a transaction is open, before touching COM. It
        /// then passes bo.SboObject to the service's Update. The header and closing flags are not
        /// read in this method.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			s_log.Debug("Updating resource");

            Validate.IsNotNull(bo, "SboResource");

            SAPbobsCOM.IResourcesService sboResourceService = null;

            // The transaction check comes before the try, so its FensanixException is thrown
            // directly and nothing needs releasing.
            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

			// The flag is set just before the service call. The catch uses it to tell a failure
			// inside Update, reported through Company's last error, from a failure while getting
			// the service, which wraps the original exception.
			bool isUpdateCalled = false; 

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating resource with entry '{0}'", bo.Code);
                }

                sboResourceService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IResourcesService>(this.SboConnection, SAPbobsCOM.ServiceTypes.ResourceService);

                // The update method works with equal probability whether or not the object has been changed.
                // Therefore we just update that beaby, without testing for change.
				isUpdateCalled = true; 
				sboResourceService.Update(bo.SboObject);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                if (isUpdateCalled)
                {
					// The original exception is not attached here; the SBO error code and
					// description stand in for it.
					throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), 
						bo.Code, SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
				else
				{
					throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), 
						bo.Code, ex), ex);
				}
            }
            finally
            {
                if (sboResourceService != null)
                {
                    Marshal.ReleaseComObject(sboResourceService);
                    sboResourceService = null;
                }
            }
		}

		/// <summary>
		/// Checks the same preconditions as UpdateBO, then adds bo.SboObject. It returns the Code
		/// of the ResourceParams that Add hands back.
		/// </summary>
		public override string AddBO(T bo)
		{
			s_log.Debug("Adding resource");

            Validate.IsNotNull(bo, "SboResource");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

			bool isUpdateCalled = false; 

            SAPbobsCOM.IResourcesService sboResourceService = null;
            SAPbobsCOM.ResourceParams sboResourceParams = null;
            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding resource with code '{0}'", bo.Code);
                }
                
				sboResourceService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IResourcesService>(this.SboConnection, SAPbobsCOM.ServiceTypes.ResourceService);

                isUpdateCalled = true; 

                sboResourceParams = sboResourceService.Add(bo.SboObject);

                return sboResourceParams.Code;
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The flag is true only once Add has been reached, so only then is the company's
                // last error meaningful.
                if (isUpdateCalled)
                {
                    // If Add threw but SBO reports last error code 0, the error is built with the
                    // fixed code 41027 and the exception's message, so it still carries a
                    // description.
                    if (SboConnection.Company.GetLastErrorCode() == 0)
                    {
                        // set error codes manually
                        throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.Code,
                            41027, ex.Message));
                    }

                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(),
                        bo.Code, SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
                else
                {
                    throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), 
						bo.Code, ex), ex);
                }
            }
            finally
            {
                if (sboResourceService != null)
                {
                    Marshal.ReleaseComObject(sboResourceService);
                    sboResourceService = null;
                }
                // The returned Code string is evaluated before this finally block runs, so
                // releasing the params afterwards does not affect the value the caller receives.
                if (sboResourceParams != null)
                {
                    Marshal.ReleaseComObject(sboResourceParams);
                    sboResourceParams = null;
                }
            }
		}
		
		/// <summary>
		/// Validates bo and the transaction, then builds a ResourceParams carrying bo.Code and
		/// deletes by that code. Only the code is used, not the rest of bo.SboObject.
		/// </summary>
		public override void DeleteBO(T bo)
		{
			s_log.Debug("Deleting resource");

            Validate.IsNotNull(bo, "SboResource");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Deleting resource with code '{0}'", bo.Code);
            }

            bool isUpdateCalled = false; 

            SAPbobsCOM.IResourcesService sboResourceService = null;
            SAPbobsCOM.ResourceParams sboResourceParams = null;
            try
            {
                sboResourceService = SboHelper.GetSBOService<SAPbobsCOM.IResourcesService>(this.SboConnection, SAPbobsCOM.ServiceTypes.ResourceService);

                sboResourceParams = (SAPbobsCOM.ResourceParams)(sboResourceService.GetDataInterface(SAPbobsCOM.ResourcesServiceDataInterfaces.rsResourceParams));

                sboResourceParams.Code = bo.Code;

                // Set only after the params are built, so a failure in GetDataInterface or in
                // setting Code is reported as an unknown error with the original exception
                // attached.
                isUpdateCalled = true;  
                
				sboResourceService.Delete(sboResourceParams);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                if (isUpdateCalled)
                {
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), 
						bo.Code, SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
				else
				{
					throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), 
						bo.Code, ex), ex);
				}
            }
			finally
			{
				// Both COM objects created in this method are released, params first and then the
				// service, whether Delete succeeded or threw.
				if (sboResourceParams != null)
				{
					Marshal.ReleaseComObject(sboResourceParams);
					sboResourceParams = null;
				}
				if (sboResourceService != null)
				{
					Marshal.ReleaseComObject(sboResourceService);
					sboResourceService = null;
				}
			}
		}

        #endregion // Public Methods
    }
}
