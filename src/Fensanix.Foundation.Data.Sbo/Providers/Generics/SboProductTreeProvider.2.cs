/*
 * Wraps the SBO DI API product tree object as a typed business object T whose lines are of type S,
 * and implements the generic get, add, update and delete operations on it. Each read starts from a
 * fresh IProductTrees obtained through GetSBOProductTreeObject and is turned into T by the
 * abstract two-parameter ConvertSboObjectToBO that subclasses supply. Add, update and delete
 * refuse to run outside a connection transaction. They act on the COM object held in bo.SboObject
 * and turn a nonzero DI API return code into a FensanixException carrying the company's last error
 * code and description. Other exceptions are wrapped, while FensanixExceptions pass through
 * unchanged.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    public abstract class SboProductTreeProvider<T, S> : SboBOProviderBase<T>
        where T : SboProductTree<S>
        where S : SboProductTreeLine, new()
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected SboProductTreeProvider()
        {
        }

        public override T GetNewBO()
        {
            try
            {
                s_log.DebugFormat("Getting new product tree of type '{0}'", typeof(T));
                // The object is created fresh and converted with isNewDocument set to true, so the
                // subclass can treat it as an unsaved tree.
                IProductTrees productTreeObj = this.GetSBOProductTreeObject();

                T sboProductTree = ConvertSboObjectToBO(productTreeObj, true);
                return sboProductTree;
            }
            catch (FensanixException)
            {
                // Rethrown as is so that errors already raised during the conversion are not
                // wrapped a second time by the generic handler below.
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
        }

        public override T GetBO(string key)
        {
            IProductTrees productTreeObj = null;
            // Starts true so the COM object is released on every exit except a successful lookup;
            // a failed GetByKey or any exception leaves it set.
            bool releaseObject = true;

            try
            {
                productTreeObj = GetSBOProductTreeObject();
                bool success = productTreeObj.GetByKey(key);

                if (success)
                {
                    s_log.DebugFormat("Product tree of type '{1}' found with key '{0}'", key, typeof(T));
                    // The found COM object is handed to ConvertSboObjectToBO, which may keep it
                    // inside the returned business object, so the finally block must not release
                    // it.
                    releaseObject = false;

                    T sboProductTree = ConvertSboObjectToBO(productTreeObj, false);
                    return sboProductTree;
                }
                else
                {
                    s_log.InfoFormat("No product tree of type '{1}' found with key '{0}'", key, typeof(T));
                    releaseObject = true;

                    return null;
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(this.Connection.DbCultureInfo), ex), ex);
            }
            finally
            {
                if (releaseObject && productTreeObj != null)
                {
                    // Releasing the runtime callable wrapper frees the DI API object at once
                    // instead of waiting for garbage collection.
                    Marshal.ReleaseComObject(productTreeObj);
                    productTreeObj = null;
                }
            }
        }

        /// <summary>
        /// Subclasses build T from the DI API object; isNewDocument is true when called from
        /// GetNewBO and false when called from GetBO.
        /// </summary>
        [CLSCompliant(false)]
        protected abstract T ConvertSboObjectToBO(IProductTrees obj, bool isNewDocument);

        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.DebugFormat("Updating product tree of type '{0}'.", typeof(T));
            Validate.IsNotNull(bo, "SboProductTree");

            // Writes must run inside a transaction already opened on the connection; the check
            // comes before any DI API call, so nothing is changed when it fails.
            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                    s_log.DebugFormat("Updating product tree of type '{0}' with code '{1}'", typeof(T), bo.TreeCode);

                // The DI API reports failure through a nonzero return code rather than an
                // exception, so the error code and description are read from the company right
                // after the call.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.TreeCode.ToString(this.Connection.DbCultureInfo), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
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
                    s_log.DebugFormat("Adding product tree of type '{0}' with code '{1}'", typeof(T), bo.TreeCode);

                if (bo.SboObject.Add() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.TreeCode.ToString(this.Connection.DbCultureInfo), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }

                // GetNewObjectKey gives the key of the object added last on this company
                // connection, which is why it is read immediately after Add.
                return SboConnection.Company.GetNewObjectKey();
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
                    s_log.DebugFormat("Deleting product tree with code '{0}'", bo.TreeCode);

                // Remove acts on the COM object held by bo; this method neither releases nor
                // disposes it.
                if (bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.TreeCode.ToString(this.Connection.DbCultureInfo), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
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

        protected override T ConvertSboObjectToBO(object obj)
        {
            // The one-argument conversion from the base contract is blocked because a product tree
            // needs to know whether it is new; callers must use the two-parameter overload.
            throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
        }

        [CLSCompliant(false)]
        protected IProductTrees GetSBOProductTreeObject()
        {
            return SboHelper.GetSBOBusinessObject<IProductTrees>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oProductTrees);
        }

        /// <summary>
        /// Adds one line to productTree and returns it, keeping productTree.Items and the DI API
        /// line collection in step.
        /// </summary>
        public virtual S GetNewAddedProductTreeLine(T productTree)
        {
            S addedProductTreeLine = new S();
            if (productTree.Items.Count == 0)
            {
                addedProductTreeLine.SetObjectAndLineNum(productTree.SboObject.Items, 0, true);
            }
            else
            {
                addedProductTreeLine.CreateNewProductTreeLine(productTree.SboObject.Items);
            }

            // Appending to Items is what sends the next call into the create branch.
            productTree.Items.Add(addedProductTreeLine);
            return addedProductTreeLine;
        }
    }
}
