using System;
using System.Diagnostics.CodeAnalysis;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Collections;
using SAP_SBO = SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Base implementation of the document line special line collection class.
	/// </summary>
	public class SboDocumentSpecialLineCollection<T> : CollectionWithDispose<T> where T : SboDocumentSpecialLine
	{
		private SAP_SBO.IDocument_SpecialLines m_docSpecialLines;

		internal SboDocumentSpecialLineCollection(SAP_SBO.IDocument_SpecialLines docLines)
		{
			m_docSpecialLines = docLines;
		}

		protected override void InsertItem(int index, T item)
		{
			if (index < Count)
			{
				throw new Exception("Can only add documentSpecialLines at the end of the collection");
			}

			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			// The DI line is deleted first, then the wrapper is taken out and disposed, so the
			// indexes of both lists move in step.
			m_docSpecialLines.SetCurrentLine(index);
			m_docSpecialLines.Delete();
			// The wrapper is read before base removal, because afterwards this[index] would refer
			// to the next item.
			SboBusinessObject businessObject = this[index];
			base.RemoveItem(index);
			businessObject.Dispose();
		}

		protected override void ClearItems()
		{
			// Each line is selected before Delete is called, from the last line down to the
			// first, until Count DI lines have been removed.
			for (int i = m_docSpecialLines.Count - 1; i >= 0; --i)
			{
				m_docSpecialLines.SetCurrentLine(i);
				m_docSpecialLines.Delete();
			}

			// Clears the wrapper list and disposes each wrapper.
			base.ClearItemsWithDispose();
		}
	}

	/// <summary>
	/// Base implementation of the Sales Credit Note class.
	/// </summary>
	[SboObjectType(SboObjectType.SalesCreditNote)]
	[SboTableDefinition("ORIN")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
	public abstract class SboSalesCreditNote<T> : SboDocument<T> where T : SboSalesCreditNoteLine, new()
	{
	}
}
