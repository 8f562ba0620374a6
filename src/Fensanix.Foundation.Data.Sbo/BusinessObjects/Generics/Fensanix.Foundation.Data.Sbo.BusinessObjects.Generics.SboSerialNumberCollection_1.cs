/*
 * Holds serial-number wrappers over an SAP Business One ISerialNumbers object, which must not be
 * null. Items can only be appended; replacing, removing or clearing throws NotSupportedException,
 * so the list only grows.
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	public class SboSerialNumberCollection<T> : CollectionWithDispose<T> where T : SboSerialNumber
	{
		private ISerialNumbers m_serialNumbers;

		[CLSCompliant(false)]
		public ISerialNumbers SboObjectSerialNumbers
		{
			get
			{
				return m_serialNumbers;
			}
		}

		[CLSCompliant(false)]
		protected internal SboSerialNumberCollection(ISerialNumbers serials)
		{
			Validate.IsNotNull(serials, "ISerialNumbers");
			m_serialNumbers = serials;
		}

		/// <summary>
		/// Adding at index Count passes and any index below Count throws; Add always uses Count.
		/// </summary>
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
			throw new NotSupportedException();
		}

		protected override void ClearItems()
		{
			throw new NotSupportedException();
		}
	}
}
