using System;
using System.Linq;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Represents a generic collection of production order lines.
    /// </summary>
    /// <typeparam name="T">Production order line type <see cref="SboProductionOrderLine"/></typeparam>
    public class SboProductionOrderLineCollection<T> : CollectionWithDispose<T> where T : SboProductionOrderLine
    {
        #region Members
        private IProductionOrders_Lines m_lines;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs an instance of <see cref="SboProductionOrderLineCollection{T}"/> for the given production order lines.
        /// </summary>
        /// <param name="lines">The lines for which to create the <see cref="SboProductionOrderLineCollection{T}"/></param>
		internal SboProductionOrderLineCollection(IProductionOrders_Lines lines)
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
            // Entries are only appended, so position i in this collection stays aligned with line
            // i as it was loaded. Add passes index == Count and always gets through.
            if (index < Count)
            {
                throw new Exception("Can only add documentLines at the end of the collection");
            }

            base.InsertItem(index, item);
        }

        /// <summary>
        /// Removes the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            // Removal is refused because it would shift the positions of the later entries.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Removes all elements from the <see cref="Collection&lt;T&gt;"/>.
        /// </summary>
        protected override void ClearItems()
        {
            // Clearing is refused as well, so once a line is in the collection it stays there.
            throw new NotSupportedException();
        }

        #endregion
    }
}
