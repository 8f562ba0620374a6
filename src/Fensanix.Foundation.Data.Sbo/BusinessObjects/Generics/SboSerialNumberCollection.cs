using System;
using System.Collections.ObjectModel;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Represents a generic collection of serial numbers.
    /// </summary>
    /// <typeparam name="T">Serial number type <see cref="SboSerialNumber"/></typeparam>
    public class SboSerialNumberCollection<T> : Fensanix.Foundation.Collections.CollectionWithDispose<T> where T : SboSerialNumber
    {
        #region Members
        private ISerialNumbers m_serialNumbers;
        #endregion

        #region Public propeties
        /// <summary>
        /// Gets the SboObject associated with the collection.
        /// </summary>
        [CLSCompliant(false)]
        public ISerialNumbers SboObjectSerialNumbers
        {
            get { return m_serialNumbers; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs an instance of <see cref="SboSerialNumberCollection{T}"/>
        /// for the given serials.
        /// </summary>
        /// <param name="serials">The serials for which to create the <see cref="SboSerialNumberCollection{T}"/></param>
        [CLSCompliant(false)]
        protected internal SboSerialNumberCollection(ISerialNumbers serials)
            : base()
        {
            // The collection can only be built with a non-null serial numbers object.
            Validate.IsNotNull(serials, "ISerialNumbers");

            m_serialNumbers = serials;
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
            // Unlike the batch collection, this check applies no matter what was passed to the
            // constructor. Add uses index == Count and always passes.
            if (index < Count)
            {
                throw new Exception("Can only add documentLines at the end of the collection");
            }

            base.InsertItem(index, item);
        }

        #endregion
    }
}
