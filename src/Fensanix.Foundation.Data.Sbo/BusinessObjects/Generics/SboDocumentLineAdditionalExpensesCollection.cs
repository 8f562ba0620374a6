using System;
using System.Collections.ObjectModel;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Represents a generic collection of additional expense lines for sbodocument line.
    /// </summary>
    /// <typeparam name="T">Document line type <see cref="SboDocumentLineAdditionalExpenses"/></typeparam>
    public class SboDocumentLineAdditionalExpensesCollection<T> : CollectionWithDispose<T> where T : SboDocumentLineAdditionalExpenses
    {
        #region Members
        private IDocument_LinesAdditionalExpenses m_additionalExpenses;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs an instance of <see cref="SboDocumentLineAdditionalExpensesCollection{T}"/>
        /// </summary>
        protected internal SboDocumentLineAdditionalExpensesCollection()
            : base()
        {

        }

        /// <summary>
        /// Constructs an instance of <see cref="SboDocumentLineAdditionalExpensesCollection{T}"/>
        /// for the given additional expenses.
        /// </summary>
        /// <param name="additionalExpenses">The lines for which to create the <see cref="SboDocumentLineAdditionalExpensesCollection{T}"/></param>
        [CLSCompliant(false)]
        protected internal SboDocumentLineAdditionalExpensesCollection(IDocument_LinesAdditionalExpenses additionalExpenses)
            : base()
        {
            // A collection tied to expenses needs a real DI API object. Only the parameterless
            // constructor may leave the field null, and that also turns off the append-only rule.
            Validate.IsNotNull(additionalExpenses, "IDocumentLineAdditionalExpensess");

            m_additionalExpenses = additionalExpenses;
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
            // Collection<T>.Add passes Count as the index, so appending always passes this check.
            // Any index below Count would shift existing entries and is rejected. The check is
            // skipped when the collection was built with the parameterless constructor and so has
            // no expenses object behind it.
            if (m_additionalExpenses != null && index < Count)
            {
                throw new Exception("Can only add additional expenses at the end of the collection");
            }

            base.InsertItem(index, item);
        }

        #endregion
    }
}
