using System;
using System.Linq;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Represents a generic collection of product tree lines.
    /// </summary>
    /// <typeparam name="T">Product tree line type <see cref="SboProductTreeLine"/></typeparam>
    public class SboProductTreeLineCollection<T> : CollectionWithDispose<T> where T : SboProductTreeLine
    {
        #region Members
        private IProductTrees_Lines m_lines;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs an instance of <see cref="SboProductTreeLineCollection{T}"/> for the given product tree lines.
        /// </summary>
        /// <param name="lines">The lines for which to create the <see cref="SboProductTreeLineCollection{T}"/></param>
		internal SboProductTreeLineCollection(IProductTrees_Lines lines)
            : base()
        {
            m_lines = lines;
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
            // Only appending is allowed, so entry i keeps matching item i from the product tree.
            // Add passes index == Count and always gets through.
            if (index < Count)
            {
                throw new Exception("Can only add ProductTreeLines at the end of the collection");
            }

            base.InsertItem(index, item);
        }

        /// <summary>
        /// Removes the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            // Removing an entry would shift the ones after it, so removal is refused.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Removes all elements from the <see cref="Collection&lt;T&gt;"/>.
        /// </summary>
        protected override void ClearItems()
        {
            // Clearing is refused too, so items loaded from the tree stay for the life of the
            // collection.
            throw new NotSupportedException();
        }

        #endregion
    }
}
