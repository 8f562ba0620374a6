using System;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// LinesCollection for SBO Document
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SboDocumentLineCollection<T> : CollectionWithDispose<T> where T : SboDocumentLine
    {
        /// <summary>
        /// The COM line object whose rows this collection mirrors one-to-one by index.
        /// </summary>
        private SAPbobsCOM.IDocument_Lines m_docLines;

        /// <summary>
        /// The SBO object_lines wrapped by this object
        /// </summary>
        /// <value></value>
        [CLSCompliant(false)]
        public SAPbobsCOM.IDocument_Lines SboObjectLines
        {
            get { return m_docLines; }
        }

        internal SboDocumentLineCollection(SAPbobsCOM.IDocument_Lines  docLines)
        {
            m_docLines = docLines;
        }

        /// <summary>
        /// Inserts an element into the <see cref="T:System.Collections.ObjectModel.Collection`1"/> at the specified index.
        /// Currently it is not supported to insert a new line in the middle of the line.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
        /// <param name="item">The object to insert. The value can be null for reference types.</param>
        /// <exception cref="T:System.Exception">The <paramref name="index"/> is not at the end of the collection.</exception>
        protected override void InsertItem(int index, T item)
        {
            // Only appending is allowed, so wrapper indexes stay equal to COM line indexes;
            // inserting in the middle would shift them apart.
            if (index < this.Count)
            {
                throw new Exception("Can only add documentLines at the end of the collection");
            }
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Replaces the element at the specified index.
        /// Replaceing a SBO document line is not supported
        /// </summary>
        /// <param name="index">The zero-based index of the element to replace.</param>
        /// <param name="item">The new value for the element at the specified index. The value can be null for reference types.</param>
        /// <exception cref="T:System.NotSupportedException">Always thrown.</exception>
        protected override void SetItem(int index, T item)
        {
            throw new System.NotSupportedException("Replacing a document line is not supported");
        }

        /// <summary>
        /// Removes the item at the specified index
        /// Note that this will also remove the item from the SBO document
        /// </summary>
        /// <param name="index">The index</param>
        protected override void RemoveItem(int index)
        {
            // The COM line at the same index is deleted first so both lists shrink together and
            // their indexes stay aligned.
            m_docLines.SetCurrentLine(index);
            m_docLines.Delete();
            
            // The item is fetched before base removal so it can still be disposed once it is out
            // of the list.
            SboBusinessObject item = this[index];
            base.RemoveItem(index);
            item.Dispose();
        }

        /// <summary>
        /// Clears the items.
        /// </summary>
        protected override void ClearItems()
        {
            // Calls Delete once per existing COM line, from the last index down to zero, after
            // calling SetCurrentLine for that index.
            for (int i = m_docLines.Count - 1; i >= 0; i--)
            {
                m_docLines.SetCurrentLine(i);
                m_docLines.Delete();
            }
            // Clears the wrapper list and disposes each item, matching the COM lines that were
            // just deleted.
            base.ClearItemsWithDispose();
        }
    }
}
