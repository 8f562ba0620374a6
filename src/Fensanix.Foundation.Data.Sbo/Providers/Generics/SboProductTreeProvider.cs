/*
 * Wraps the SAP Business One DI API product tree COM object for a product tree business object T
 * whose lines are of type S. Reads get a fresh IProductTrees and pass it to the subclass's
 * two-argument ConvertSboObjectToBO, with a flag saying whether the tree is new. Writes call
 * Update, Add or Remove on the COM object the business object holds, and each one requires an open
 * transaction. A nonzero DI API result becomes a FensanixException carrying the company's last
 * error, and any other non-Fensanix exception is wrapped in one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Sbo;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	public abstract class SboProductTreeProvider<T, S> : SboBOProviderBase<T> where T : SboProductTree<S> where S : SboProductTreeLine, new()
	{
		public override T GetBO(string key)
		{
			SAPbobsCOM.IProductTrees sboProductTreeObject = null;
			// Starts true so the finally block releases the COM object on every path except a
			// found record.
			bool releaseComObject = true;
			try
			{
				sboProductTreeObject = GetSBOProductTreeObject();
				if (sboProductTreeObject.GetByKey(key))
				{
					s_log.DebugFormat("Product tree of type '{1}' found with key '{0}'", key, typeof(T));
					// Cleared before conversion because the returned business object keeps using
					// this COM object, and releasing it in finally would leave the business object
					// holding a released reference.
					releaseComObject = false;
					return ConvertSboObjectToBO(sboProductTreeObject, false);
				}
				else
				{
					s_log.InfoFormat("No product tree of type '{1}' found with key '{0}'", key, typeof(T));
					releaseComObject = true;
					return null;
				}
			}
			catch (FensanixException)
			{
				// Fensanix exceptions, including ones raised during conversion, pass through
				// unchanged; only other exceptions are wrapped below.
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(this.Connection.DbCultureInfo), ex), ex);
			}
			finally
			{
				if (releaseComObject && sboProductTreeObject != null)
				{
					Marshal.ReleaseComObject(sboProductTreeObject);
					sboProductTreeObject = null;
				}
			}
		}

		public override T GetNewBO()
		{
			try
			{
				s_log.DebugFormat("Getting new product tree of type '{0}'", typeof(T));
				SAPbobsCOM.IProductTrees sboProductTreeObject = GetSBOProductTreeObject();
				// Passes true so the subclass builds a new tree around the object. The business
				// object keeps the COM object, so it is not released here.
				return ConvertSboObjectToBO(sboProductTreeObject, true);
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
			}
		}

		public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			s_log.DebugFormat("Updating product tree of type '{0}'.", typeof(T));

			Validate.IsNotNull(bo, "SboProductTree");
			// Writes go straight to the DI API object, so an open transaction is a precondition;
			// without one the method throws before touching the object.
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Updating product tree of type '{0}' with code '{1}'", typeof(T), bo.TreeCode);
				}
				// The DI API returns 0 on success. Any other value is reported with the company's
				// last error code and description, read straight after the failed call.
				if (bo.SboObject.Update() != 0)
				{
					throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.TreeCode.ToString(this.Connection.DbCultureInfo), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.TreeCode.ToString(this.Connection.DbCultureInfo), ex), ex);
			}
		}



		public override string AddBO(T bo)
		{
			s_log.Debug("Adding product tree");

			Validate.IsNotNull(bo, "SboProductTree");
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Adding product tree of type '{0}' with code '{1}'", typeof(T), bo.TreeCode);
				}
				if (bo.SboObject.Add() != 0)
				{
					throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.TreeCode.ToString(this.Connection.DbCultureInfo), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
				}
				// The DI API key of the newly added tree, read from the company right after a
				// successful Add, is what callers receive.
				return this.SboConnection.Company.GetNewObjectKey();
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.TreeCode.ToString(this.Connection.DbCultureInfo), ex), ex);
			}
		}

		public override void DeleteBO(T bo)
		{
			s_log.Debug("Deleting product tree");

			Validate.IsNotNull(bo, "SboProductTree");
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Deleting product tree with code '{0}'", bo.TreeCode);
				}
				if (bo.SboObject.Remove() != 0)
				{
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.TreeCode.ToString(this.Connection.DbCultureInfo), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.TreeCode.ToString(this.Connection.DbCultureInfo), ex), ex);
			}
		}

		/// <summary>
		/// This method is not supported by this class.
		/// </summary>
		protected override T ConvertSboObjectToBO(object obj)
		{
			throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
		}

		/// <summary>
		/// Subclasses build the business object from the COM object here. GetBO passes false for an
		/// existing tree and GetNewBO passes true.
		/// </summary>
		[CLSCompliant(false)]
		protected abstract T ConvertSboObjectToBO(SAPbobsCOM.IProductTrees obj, bool isNewDocument);

		/// <summary>
		/// Create new product tree line object and add it to the collection
		/// </summary>
		/// <param name="productTree">Parent product tree</param>
		/// <returns>New added product tree line object added to the product tree collection</returns>
		public virtual S GetNewAddedProductTreeLine(T productTree)
		{ 
			S productTreeLine = new S();
			// While the wrapper collection is empty, the new line is bound to index 0 of the COM
			// items collection instead of being created, because a DI API line collection starts
			// with one line. Once that wrapper is added below, the count is no longer zero and
			// later lines go through CreateNewProductTreeLine.
			if (productTree.Items.Count == 0)
			{
				productTreeLine.SetObjectAndLineNum(productTree.SboObject.Items, 0, true);
			}
			else
			{
				productTreeLine.CreateNewProductTreeLine(productTree.SboObject.Items);
			}
			productTree.Items.Add(productTreeLine);

			return productTreeLine;
		}

		/// <summary>
		/// Get IProductTrees object
		/// </summary>
		/// <returns> IProductTrees object</returns>
		[CLSCompliant(false)]
		protected SAPbobsCOM.IProductTrees GetSBOProductTreeObject()
		{
			// Each call returns a new IProductTrees from the connection; the caller must release
			// it or hand it to a business object.
			return SboHelper.GetSBOBusinessObject<SAPbobsCOM.IProductTrees>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oProductTrees);
		}

		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
