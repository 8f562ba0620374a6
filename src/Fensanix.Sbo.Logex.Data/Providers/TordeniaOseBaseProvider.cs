using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Base of the providers of the organizational structure elements. Every element is stored in
    /// its own table and, under the same code, as a general record that holds its place in the
    /// tree (parent, type, warehouse, zone); this provider reads and writes both together.
    /// </summary>
    public abstract class TordeniaOseBaseProvider<T> : TordeniaUserTableMasterDataProvider<T> where T : TordeniaOseBase, new()
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected TordeniaOseBaseProvider()
        {
        }

        /// <summary>
        /// Returns a new element with an empty general record whose type is the element type
        /// registered for T.
        /// </summary>
        public override T GetNewBO()
        {
            T bo = base.GetNewBO();
            TordeniaOseType oseType = new TordeniaOseTypeProvider(this.Connection).GetCodeForBOType(typeof(T));
            if (oseType == null)
            {
                throw new FensanixException(FensanixErrors.OseTypeCodeNotFound(s_log, typeof(T)));
            }

            bo.Ose = new TordeniaOseGeneralProvider(this.Connection).GetNewBO();
            bo.TypeCode = oseType.Code;
            return bo;
        }

        /// <summary>
        /// Returns the element with its general record, or null when the element does not exist.
        /// </summary>
        public override T GetBO(string key, bool updateLock)
        {
            T bo = base.GetBO(key, updateLock);
            if (bo == null)
            {
                return null;
            }

            bo.Ose = new TordeniaOseGeneralProvider(this.Connection).GetBO(key, updateLock);
            if (bo.Ose == null)
            {
                throw new FensanixException(FensanixErrors.OseNotFoundWithCode(s_log, key));
            }

            return bo;
        }

        /// <summary>
        /// Adds the general record and then the element, in one transaction. A warehouse is its own
        /// warehouse and a zone outside any zone its own zone; the general record can name them
        /// only once the element's row exists.
        /// </summary>
        public override string AddBO(T bo)
        {
            string boKey;
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                this.BeforeBaseAdding(bo);
                boKey = base.AddBO(bo);
                if (bo.IsWarehouse)
                {
                    bo.TordeniaWarehouseCode = bo.Code;
                    new TordeniaOseGeneralProvider(this.Connection).UpdateBO(bo.Ose, false, false);
                }
                else if (TordeniaAttributeHelper.IsZone(bo) && bo.TordeniaZoneCode == null)
                {
                    bo.TordeniaZoneCode = bo.Code;
                    new TordeniaOseGeneralProvider(this.Connection).UpdateBO(bo.Ose, false, false);
                }

                transactionScope.Complete();
            }

            return boKey;
        }

        /// <summary>
        /// Hook run before the element itself is added: adds its general record, refusing a code
        /// that another element already uses. The record takes its kind from the element's type and
        /// its warehouse and zone from its parent, as a move into that parent sets them.
        /// </summary>
        protected virtual void BeforeBaseAdding(T bo)
        {
            var generalProvider = new TordeniaOseGeneralProvider(this.Connection);
            using (TordeniaOseGeneral existing = generalProvider.GetBO(bo.Code, false))
            {
                if (existing != null)
                {
                    throw new FensanixException(FensanixErrors.OseAlreadyExistingWithCode(s_log, bo.Code));
                }
            }

            bo.IsWarehouse = TordeniaAttributeHelper.IsWarehouse(bo);
            bo.IsStorageLocation = TordeniaAttributeHelper.IsStorageLocation(bo);
            if (bo.ParentCode != null)
            {
                using (TordeniaOseGeneral parent = generalProvider.GetBO(bo.ParentCode, false))
                {
                    bo.TordeniaWarehouseCode = parent?.TordeniaWarehouseCode;
                    bo.TordeniaZoneCode = parent?.TordeniaZoneCode;
                }
            }

            generalProvider.AddBO(bo.Ose);
        }

        /// <summary>
        /// Updates the general record and the element in one transaction.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                new TordeniaOseGeneralProvider(this.Connection).UpdateBO(bo.Ose, onlyUpdateHeader, baseDocumentIsClosing);
                base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Deletes the element, then what AfterBaseDeleting deletes, and last its general record,
        /// which the rows of the element's kind reference, in one transaction.
        /// </summary>
        public override void DeleteBO(T bo)
        {
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                base.DeleteBO(bo);
                this.AfterBaseDeleting(bo);
                new TordeniaOseGeneralProvider(this.Connection).DeleteBO(bo.Ose);
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Hook run after the element itself is deleted, before its general record is deleted and
        /// the transaction commits.
        /// </summary>
        protected virtual void AfterBaseDeleting(T bo)
        {
        }

        /// <summary>
        /// Copies the values a user gives an element (code, name, parent, destination for picking)
        /// from source to destination; warehouse and zone follow from the place in the tree.
        /// </summary>
        public virtual void Copy(T source, T destination)
        {
            destination.Code = source.Code;
            destination.Name = source.Name;
            destination.ParentCode = source.ParentCode;
            destination.IsDestinationForPicking = source.IsDestinationForPicking;
        }
    }
}
