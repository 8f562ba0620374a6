/*
 * Holds disposable items in a list and disposes them when they are cleared, removed, or when the
 * collection itself is disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Fensanix.Foundation.Collections
{
    public class CollectionWithDispose<T> : System.Collections.ObjectModel.Collection<T>, IDisposable where T : IDisposable
    {
        public CollectionWithDispose()
            : base()
        {
        }

        public CollectionWithDispose(IList<T> list)
            :base(list)
        {
        }

        public void ClearItemsWithDispose()
        {
            foreach (T item in this)
            {
                item.Dispose();
            }
            this.ClearItems();
        }

        public void RemoveItemWithDispose(int index)
        {
            // Disposes before removing, so an out-of-range index throws here and nothing is
            // removed.
            this[index].Dispose();
            this.RemoveItem(index);
        }

        public void Dispose()
        {
            this.ClearItemsWithDispose();
        }
    }
}
