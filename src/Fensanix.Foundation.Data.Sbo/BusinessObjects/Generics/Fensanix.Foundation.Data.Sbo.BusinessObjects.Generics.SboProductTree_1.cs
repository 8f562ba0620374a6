/*
 * Wraps an SAP Business One IProductTrees object. It exposes the tree code, type and quantity,
 * user-defined fields by name, and the component lines as a collection of typed wrappers. The
 * constructor builds that collection and, for an existing tree, fills it with one wrapper per SDK
 * row; Dispose releases the COM object.
 */
using System;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	[SboObjectType(SboObjectType.oProductTrees)]
	[SboTableDefinition("OITT")]
	public abstract class SboProductTree<T> : SboBusinessObject where T : SboProductTreeLine, new()
	{
		private IProductTrees m_productTree;

		private SboProductTreeLineCollection<T> m_items;

		private bool m_isNewProductTree;

		[SboColumnDefinition("Code", IsPrimaryKey = true)]
		public string TreeCode
		{
			get
			{
				return m_productTree.TreeCode;
			}
			set
			{
				m_productTree.TreeCode = value;
			}
		}

		/// <summary>
		/// Casts between SboProductTreeType and the SDK BoItemTreeTypes by number, so each
		/// SboProductTreeType value is taken to be the same number in BoItemTreeTypes.
		/// </summary>
		public SboProductTreeType TreeType
		{
			get
			{
				return (SboProductTreeType)m_productTree.TreeType;
			}
			set
			{
				m_productTree.TreeType = (BoItemTreeTypes)value;
			}
		}

		public double Quantity
		{
			get
			{
				return m_productTree.Quantity;
			}
			set
			{
				m_productTree.Quantity = value;
			}
		}

		public SboProductTreeLineCollection<T> Items => m_items;

		[CLSCompliant(false)]
		protected internal IProductTrees SboObject => m_productTree;

		public object this[string name]
		{
			get
			{
				return m_productTree.UserFields.Fields.Item(name).Value;
			}
			set
			{
				m_productTree.UserFields.Fields.Item(name).Value = value;
			}
		}

		[CLSCompliant(false)]
		protected internal SboProductTree(IProductTrees productTree, bool isNewProductTree)
		{
			m_productTree = productTree;
			m_isNewProductTree = isNewProductTree;
			m_items = new SboProductTreeLineCollection<T>(productTree.Items);
			if (!isNewProductTree)
			{
				AddAllItemsToCollection(productTree);
			}
		}

		private void AddAllItemsToCollection(IProductTrees pt)
		{
			ProductTrees_Lines items = pt.Items;
			// Count is read on each pass, and SetCurrentLine selects row i before the wrapper is
			// bound to line number i.
			for (int i = 0; i < items.Count; i++)
			{
				items.SetCurrentLine(i);
				T val = new T();
				val.SetObjectAndLineNum(items, i, false);
				m_items.Add(val);
			}
		}

		/// <summary>
		/// The finally block lets base disposal run even if releasing the COM object throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				ReleaseManagedResources();
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		private void ReleaseManagedResources()
		{
			if (m_productTree != null)
			{
				Marshal.ReleaseComObject(m_productTree);
				m_productTree = null;
			}
		}
	}
}
