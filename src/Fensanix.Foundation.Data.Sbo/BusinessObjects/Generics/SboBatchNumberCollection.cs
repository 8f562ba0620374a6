using System;
using System.Collections.ObjectModel;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Represents a generic collection of batch numbers.
    /// </summary>
    /// <typeparam name="T">Batch number type <see cref="SboBatchNumber"/></typeparam>
    public class SboBatchNumberCollection<T> : Collections.CollectionWithDispose<T> where T : SboBatchNumber
    {
        #region Members
        private IBatchNumbers m_batchNumbers;
        #endregion

        #region Public propeties
        /// <summary>
        /// Gets the SboObject associated with the collection.
        /// </summary>
        [CLSCompliant(false)]
        public IBatchNumbers SboObjectBatchNumbers
        {
            get { return m_batchNumbers; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs an instance of <see cref="SboBatchNumberCollection{T}"/>
        /// </summary>
        protected internal SboBatchNumberCollection()
            : base()
        {

        }

        /// <summary>
        /// Constructs an instance of <see cref="SboBatchNumberCollection{T}"/>
        /// for the given batches.
        /// </summary>
        /// <param name="batches">The batches for which to create the <see cref="SboBatchNumberCollection{T}"/></param>
        [CLSCompliant(false)]
        protected internal SboBatchNumberCollection(IBatchNumbers batches)
            : base()
        {
            // Through this constructor the field is never null. The parameterless constructor
            // leaves it null, which turns off the ordering check.
            Validate.IsNotNull(batches, "IBatchNumbers");

            m_batchNumbers = batches;
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Inserts an element into the <see cref="Collection&lt;T&gt;"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
        /// <param name="item">The object to insert. The value can be null for reference types.</param>
        protected override void InsertItem(int index, T item)
        {
            // The check runs only when a batch object is attached. Add passes index == Count, so
            // appending always works; inserting before existing batches does not.
            if (m_batchNumbers != null && index < Count)
            {
                throw new Exception("Can only add batchnumbers at the end of the collection");
            }

            base.InsertItem(index, item);
        }

        #endregion
    }
}
