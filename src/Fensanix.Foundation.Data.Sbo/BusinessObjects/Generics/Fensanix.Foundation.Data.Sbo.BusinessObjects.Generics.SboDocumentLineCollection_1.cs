/*
 * Keeps a list of line wrappers in step with an SAP Business One IDocument_Lines object. Lines can
 * only be appended, and replacing an item throws NotSupportedException. Removing or clearing also
 * deletes the matching SDK lines before the wrappers are disposed.
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	public class SboDocumentLineCollection<T> : CollectionWithDispose<T> where T : SboDocumentLine
	{
		private IDocument_Lines m_docLines;

		[CLSCompliant(false)]
		public IDocument_Lines SboObjectLines
		{
			get
			{
				return m_docLines;
			}
		}

		internal SboDocumentLineCollection(IDocument_Lines docLines)
		{
			m_docLines = docLines;
		}

		protected override void InsertItem(int index, T item)
		{
			if (index < base.Count)
			{
				throw new Exception("Can only add documentLines at the end of the collection");
			}

			base.InsertItem(index, item);
		}

		protected override void SetItem(int index, T item)
		{
			throw new NotSupportedException();
		}

		protected override void RemoveItem(int index)
		{
			// SetCurrentLine must select the row before Delete, so the SDK line at the wrapper's
			// index is the one removed.
			m_docLines.SetCurrentLine(index);
			m_docLines.Delete();
			SboBusinessObject sboBusinessObject = this[index];
			base.RemoveItem(index);
			sboBusinessObject.Dispose();
		}

		protected override void ClearItems()
		{
			for (int num = m_docLines.Count - 1; num >= 0; num--)
			{
				m_docLines.SetCurrentLine(num);
				m_docLines.Delete();
			}

			ClearItemsWithDispose();
		}
	}
}
