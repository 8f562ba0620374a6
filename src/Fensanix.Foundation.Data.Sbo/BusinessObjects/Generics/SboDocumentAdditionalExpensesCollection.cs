using System;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Represents a generic collection of additional expenses for sbodocuments.
	/// </summary>
	/// <typeparam name="T">Additional expenses type <see cref="SboDocumentAdditionalExpenses"/></typeparam>
	public class SboDocumentAdditionalExpensesCollection<T> : CollectionWithDispose<T> where T : SboDocumentAdditionalExpenses
	{
		#region Members
		private IDocumentsAdditionalExpenses m_docAdditionalExpenses;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructs an instance of <see cref="SboDocumentAdditionalExpensesCollection{T}"/> for the given document.
		/// </summary>
		/// <param name="docAdditionalExpenses">The additional expenses of the document</param>
		internal SboDocumentAdditionalExpensesCollection(IDocumentsAdditionalExpenses docAdditionalExpenses) 
			: base()
		{
			// This constructor does not null-check its argument, and the append-only rule applies
			// whether or not the argument is null.
			m_docAdditionalExpenses = docAdditionalExpenses;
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
			// Add always passes index == Count, so only true insertions before existing entries
			// are refused. An index above Count is still rejected by the base class.
			if (index < Count)
			{
				throw new Exception("Can only add documentLines at the end of the collection");
			}

			base.InsertItem(index, item);
		}
		#endregion
	}
}
