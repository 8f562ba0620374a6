/*
 * Creates, reads, adds, updates and deletes resource business objects of type T through the SBO DI
 * API resources service. Each method gets the service from SboHelper, makes one service call, and
 * releases the COM objects it owns in a finally block. Results are turned into T by the inherited
 * ConvertSboObjectToBO. FensanixException passes through unchanged, and any other exception is
 * rewrapped with a message built by FensanixErrors. Add, update and delete refuse to run unless
 * Connection is already in a transaction.
 */
namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	using Fensanix.Foundation.Data.Sbo.BusinessObjects;
	using Fensanix.Foundation.Data.Sbo.Utilities;
	using Fensanix.Foundation.Diagnostics;

	/// <summary>
	/// The base class for sbo resource providers
	/// </summary>
	public abstract class SboResourceProvider<T> : SboBOProviderBase<T> where T : SboResource
	{
		/// <summary>
		/// A static logger that is handed to every FensanixErrors factory below, so each error
		/// message is built with this type's logger.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		///<summary>
		///SboResourceProvider Constructor
		///</summary>
		protected SboResourceProvider()
		{
		}

		///<Summary>
		///Gets a new IResource container.
		///</Summary>
		public override T GetNewBO()
		{
			// Declared outside the try so the finally can release it. It is still null if
			// SboHelper throws, and the null check below covers that case.
			SAPbobsCOM.IResourcesService resourceService = null;
			try
			{
				s_log.Debug("Getting new resource");
				resourceService = SboHelper.GetSBOService<SAPbobsCOM.IResourcesService>(this.SboConnection, SAPbobsCOM.ServiceTypes.ResourcesService);
				// The empty Resource data interface is not released here because the returned
				// business object keeps using it. Only the service is released.
				SAPbobsCOM.Resource sboResource = (SAPbobsCOM.Resource)resourceService.GetDataInterface(SAPbobsCOM.ResourcesServiceDataInterfaces.rsResource);

				return this.ConvertSboObjectToBO(sboResource);
			}
			catch (FensanixException)
			{
				// Errors already turned into FensanixException are passed on unchanged so they are
				// not wrapped or logged twice.
				throw;
			}
			catch (Exception exc)
			{
				// The original exception is kept as the inner exception so the underlying COM
				// error is not lost.
				throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), exc), exc);
			}
			finally
			{
				if (resourceService != null)
				{
					Marshal.ReleaseComObject(resourceService);
					resourceService = null;
				}
			}
		}// GetNewBO()

		///<Summary>
		///Gets the IResource-controlled SBOobject with the specified key.
		///</Summary>
		///<param name="key">The resource key (i.e. the resource code) in the database to return.</param>
		///<returns>An IResource-controlled SBO object with the properties set to the values from the database.</returns>
		public override T GetBO(string key)
		{
			s_log.DebugFormat("Getting resource with key '{0}'", key);

			// Runs before the try, so whatever it throws for a null or empty key is not rewrapped
			// as an unknown get error.
			Validate.IsNotNullOrEmpty(key, "ResourceKey");

			SAPbobsCOM.IResource sboResource = null;
			// Ownership flag for the fetched COM object. It starts as true so that every failure
			// path releases the object, and it becomes false only once a business object takes the
			// object over.
			bool releaseResource = true;

			try
			{
				SAPbobsCOM.IResourcesService resourceService = SboHelper.GetSBOService<SAPbobsCOM.IResourcesService>(this.SboConnection, SAPbobsCOM.ServiceTypes.ResourcesService);
				SAPbobsCOM.ResourceParams resourceParams = (SAPbobsCOM.ResourceParams)resourceService.GetDataInterface(SAPbobsCOM.ResourcesServiceDataInterfaces.rsResourceParams);
				resourceParams.Code = key;
				// Get can return null. The else branch then logs the miss and returns null instead
				// of throwing.
				sboResource = resourceService.Get(resourceParams);

				if (sboResource != null)
				{
					s_log.DebugFormat("Resource found found with code '{0}'", key);

					// From here the business object owns sboResource, so the finally must not
					// release it.
					releaseResource = false;

					return this.ConvertSboObjectToBO(sboResource);
				}
				else
				{
					s_log.InfoFormat("No resource found with code '{0}'", key);

					releaseResource = true;
					return null;
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key, exc), exc);
			}
			finally
			{
				// Releases the resource only when no business object took ownership, that is on a
				// miss or when an exception was thrown.
				if ((releaseResource) && (sboResource != null))
				{
					Marshal.ReleaseComObject(sboResource);
					sboResource = null;
				}
			}
		}//GetBO()

		///<summary>
		///Updates the resource in the database. 
		///</summary>
		///<param name="bo">The sboContainer.</param>
		public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			s_log.Debug("Updating resource");

			Validate.IsNotNull(bo, "SboResource");

			SAPbobsCOM.IResourcesService resourceService = null;

			// This is checked before any COM object is created, so nothing needs releasing when
			// there is no transaction.
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			bool commandExecuted = false;
			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Updating resource with entry '{0}'", bo.Code);
				}

				resourceService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IResourcesService>(this.SboConnection, SAPbobsCOM.ServiceTypes.ResourcesService);
				// Set just before the service call. If Update fails, the error is reported with
				// the company's last SBO error code and description. If getting the service fails,
				// the flag is still false, and the caught exception is wrapped as an unknown error
				// instead.
				commandExecuted = true;
				resourceService.Update(bo.SboObject);
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception exc)
			{
				if (commandExecuted)
				{
					// The SBO error path passes no inner exception. The company's last error code
					// and description stand in for it.
					throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Code, this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
				}
				else
				{
					throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Code, exc), exc);
				}
			}
			finally
			{
				if (resourceService != null)
				{
					Marshal.ReleaseComObject(resourceService);
					resourceService = null;
				}
			}
		}//UpdateBO()

		///<summary>
		///Adds the resource in the database. 
		///</summary>
		///<param name="bo">The sboContainer.</param>
		///<returns>The new code of the added resource.</returns>
		public override string AddBO(T bo)
		{
			s_log.Debug("Adding resource");

			Validate.IsNotNull(bo, "SboResource");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			bool commandExecuted = false;
			SAPbobsCOM.IResourcesService resourceService = null;
			SAPbobsCOM.ResourceParams resourceParams = null;
			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Adding resource with code '{0}'", bo.Code);
				}

				resourceService = SboHelper.GetSBOCompanyService<SAPbobsCOM.IResourcesService>(this.SboConnection, SAPbobsCOM.ServiceTypes.ResourcesService);
				commandExecuted = true;
				// Add returns a ResourceParams carrying the code the database assigned. That code
				// is read before the finally releases resourceParams.
				resourceParams = resourceService.Add(bo.SboObject);

				return resourceParams.Code;
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception exc)
			{
				if (commandExecuted)
				{
					// A last error code of 0 means the company recorded no error for this failure.
					// In that case the fixed code 41027 is reported together with the exception's
					// own message.
					if (this.SboConnection.Company.GetLastErrorCode() == 0)
					{
						throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.Code, 41027, exc.Message));
					}
					else
					{
						throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.Code, this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
					}
				}
				else
				{
					throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.Code, exc), exc);
				}
			}
			finally
			{
				if (resourceService != null)
				{
					Marshal.ReleaseComObject(resourceService);
					resourceService = null;
				}
				if (resourceParams != null)
				{
					Marshal.ReleaseComObject(resourceParams);
					resourceParams = null;
				}
			}
		}//AddBO()

		///<summary>
		///Deletes the specified resource from the database
		///</summary>
		/// <param name="bo">The business object representing the document to delete.</param>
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

			bool commandExecuted = false;
			SAPbobsCOM.IResourcesService resourceService = null;
			SAPbobsCOM.ResourceParams resourceParams = null;
			try
			{
				resourceService = SboHelper.GetSBOService<SAPbobsCOM.IResourcesService>(this.SboConnection, SAPbobsCOM.ServiceTypes.ResourcesService);
				resourceParams = (SAPbobsCOM.ResourceParams)resourceService.GetDataInterface(SAPbobsCOM.ResourcesServiceDataInterfaces.rsResourceParams);
				// The resource is identified only by bo.Code. No other field of bo is sent to
				// Delete.
				resourceParams.Code = bo.Code;
				// The flag is set after the params object is built. A failure while building it is
				// therefore reported as an unknown error, and only a failure in Delete uses the
				// SBO last error.
				commandExecuted = true;
				resourceService.Delete(resourceParams);
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception exc)
			{
				if (commandExecuted)
				{
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.Code, this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
				}
				else
				{
					throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.Code, exc), exc);
				}
			}
			finally
			{
				// The params object is released before the service that created it.
				if (resourceParams != null)
				{
					Marshal.ReleaseComObject(resourceParams);
					resourceParams = null;
				}
				if (resourceService != null)
				{
					Marshal.ReleaseComObject(resourceService);
					resourceService = null;
				}
			}
		}//DeleteBO()
	}//SboResourceProvider
}//Fensanix.Foundation.Data.Sbo.Providers.Generics
