/*
 * Wraps the ERP's permission-tree COM object in SboUserPermissionTree objects and runs add,
 * lookup, update and delete against it. Every returned wrapper holds the live COM object as
 * SboObject, and the write methods act on that object. To add a tree, a caller gets a blank
 * wrapper from GetNewBO, fills it, and passes it to AddBO. GetNewAddedUserPermissionForm keeps the
 * wrapper's form list and the COM form collection growing together, one entry each per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Reflection = System.Reflection;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	/// <summary>
	/// Provider for the ERP's permission trees. Add, update and delete all require an open
	/// transaction on the connection, and every non-product exception is wrapped in a
	/// FensanixException.
	/// </summary>
	public class SboUserPermissionTreeProvider : SboBOProviderBase<SboUserPermissionTree>
	{
		#region Constructors
		/// <summary>
		/// The connection is stored in Connection, which the transaction checks in AddBO, UpdateBO
		/// and DeleteBO read.
		/// </summary>
		public SboUserPermissionTreeProvider(TordeniaDbConnection conn) : base()
		{
			Connection = conn;
		}

		/// <summary>
		/// Assigns no connection itself, so Connection must be set before any write method reads
		/// Connection.InTransaction.
		/// </summary>
		public SboUserPermissionTreeProvider() : base()
		{}
		#endregion

		#region Methods
		public override SboUserPermissionTree GetNewBO()
		{
			try
			{
				s_log.Debug("Getting new user permission tree");

				// The new COM object is not released here, because the returned wrapper keeps
				// using it.
				IUserPermissionTree sboUserPermissionTree = SboHelper.GetSBOBusinessObject<IUserPermissionTree>(SboConnection, BoObjectTypes.oUserPermissionTree);
				return ConvertSboObjectToBO(sboUserPermissionTree);
			}
			catch (FensanixException)
			{ throw; }
			catch (Exception exc)
			{
				// FensanixException is rethrown unchanged above, so an error is wrapped only once
				// and the original is kept as the inner exception.
				throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(SboUserPermissionTree).ToString(), exc), exc);
			}
		}

		public override string AddBO(SboUserPermissionTree bo)
		{
			s_log.Debug("Adding user permission tree");

			Validate.IsNotNull(bo, "SboUserPermissionTree");

			// A null bo is rejected before the transaction state is read.
			if (!Connection.InTransaction)
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));

			try
			{
				if (s_log.IsDebugEnabled)
					s_log.DebugFormat("Adding user permission tree with permissionID '{0}'", bo.PermissionID);

				// Add returns a nonzero code on failure. The error code and description are read
				// from the company straight after, so they describe this call.
				if (bo.SboObject.Add() != 0)
					throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(SboUserPermissionTree).ToString(), bo.PermissionID,
																	  SboConnection.Company.GetLastErrorCode(),
																	  SboConnection.Company.GetLastErrorDescription()));
				// The key returned is whatever PermissionID the wrapper holds. No new key is read
				// back from the company.
				return bo.PermissionID;
			}
			catch (FensanixException)
			{ throw; }
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(SboUserPermissionTree).ToString(), bo.PermissionID, exc), exc);
			}
		}

		public override SboUserPermissionTree GetBO(string key)
		{
			s_log.DebugFormat("Getting user permission tree with key '{0}'", key);

			IUserPermissionTree sboUserPermissionTree = null;
			// Starts true so that every exception path releases the COM object in finally. Only
			// the found path sets it to false, because that object then belongs to the returned
			// wrapper.
			bool clearObj = true;
			try
			{
				sboUserPermissionTree = SboHelper.GetSBOBusinessObject<IUserPermissionTree>(SboConnection, BoObjectTypes.oUserPermissionTree);
				if (sboUserPermissionTree.GetByKey(key))
				{
					s_log.DebugFormat("User permission tree found with key '{0}'", key);
					clearObj = false;
					return ConvertSboObjectToBO(sboUserPermissionTree);
				}
				else
				{
					// A missing key is not an error: the method returns null and the COM object is
					// released.
					s_log.InfoFormat("No user permission tree found with key '{0}'", key);
					clearObj = true;
					return null;
				}
			}
			catch (FensanixException)
			{ throw; }
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(SboUserPermissionTree).ToString(), key.ToString(System.Globalization.CultureInfo.InvariantCulture), exc), exc);
			}
			finally
			{
				if (clearObj)
				{
					if (sboUserPermissionTree != null)
					{
						// Drops the COM reference now rather than leaving it until finalization.
						Marshal.ReleaseComObject(sboUserPermissionTree);
						sboUserPermissionTree = null;
					}
				}
			}
		}

		/// <summary>
		/// onlyUpdateHeader and baseDocumentIsClosing are not read by this method.
		/// </summary>
		public override void UpdateBO(SboUserPermissionTree bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			s_log.Debug("Updating user permission tree");

			Validate.IsNotNull(bo, "SboUserPermissionTree");

			if (!Connection.InTransaction) throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));

			try
			{
				if (s_log.IsDebugEnabled)
					s_log.DebugFormat("Updating user permission tree with permission ID '{0}'", bo.PermissionID);

				// Update writes whatever state the wrapper's COM object holds at this point.
				if (bo.SboObject.Update() != 0)
					throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(SboUserPermissionTree).ToString(), bo.PermissionID,
																	SboConnection.Company.GetLastErrorCode(),
																	SboConnection.Company.GetLastErrorDescription()));
			}
			catch (FensanixException)
			{ throw; }
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(SboUserPermissionTree).ToString(), bo.PermissionID, exc), exc);
			}
		}

		public override void DeleteBO(SboUserPermissionTree bo)
		{
			s_log.Debug("Deleting user permission tree");

			Validate.IsNotNull(bo, "SboUserPermissionTree");

			if (!Connection.InTransaction) throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));

			if (s_log.IsDebugEnabled)
				s_log.DebugFormat("Deleting user permission tree with permissionID '{0}'", bo.PermissionID);
			try
			{
				// Remove acts on the record the wrapper's COM object currently holds. A nonzero
				// result is turned into an error that carries the company's last code and
				// description.
				if (bo.SboObject.Remove() != 0)
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(SboUserPermissionTree).ToString(), bo.PermissionID,
																		SboConnection.Company.GetLastErrorCode(),
																		SboConnection.Company.GetLastErrorDescription()));
			}
			catch (FensanixException)
			{ throw; }
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(SboUserPermissionTree).ToString(), bo.PermissionID, exc), exc);
			}
		}

		protected override SboUserPermissionTree ConvertSboObjectToBO(object obj)
		{
			// Null input gives null output instead of a validation error.
			if (obj == null) return null;

			Validate.IsNotNull(obj, "SboObject");
			// The type check runs before the cast, so an object of the wrong type is rejected by
			// Validate.
			Validate.IsOfType(obj, "SboObject", typeof(IUserPermissionTree));

			return new SboUserPermissionTree((IUserPermissionTree)obj);
		}

		#region Methods for SboUserPermissionForm
		public virtual SboUserPermissionForm GetNewAddedUserPermissionForm(SboUserPermissionTree upt)
		{
			// The index is the list count taken before anything is added. For example, with two
			// forms already listed, the new wrapper gets index 2, and that index matches the COM
			// line appended just after it.
			SboUserPermissionForm userPermissionForm = new SboUserPermissionForm(upt.SboObject.UserPermissionForms, upt.UserPermissionForms.Count);
			upt.UserPermissionForms.Add(userPermissionForm);
			upt.SboObject.UserPermissionForms.Add();
			return userPermissionForm;
		}
		#endregion

		#region Fields

		/// <summary>
		/// One logger per declaring type, shared by all instances.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion
		#endregion
	}
}
