/*
 * Presents a form's DBDataSources as an ICollection of SboDBDataSource wrappers. The underlying
 * SAP collection is fetched from the parent form on first use and cached. Get and Add build a new
 * wrapper on every call around the item they look up or create. Count and Contains query the
 * form's collection directly, so they see sources the form declares as well as those added here.
 */
using System;
using System.Collections.Generic;

namespace Fensanix.Foundation.SboGui.Data {
	public class SboDBDataSourceCollection : ICollection<SboDBDataSource> {
		private SboForm m_parent;
		private SAPbouiCOM.DBDataSources m_dBDataSources;

		public SboForm Parent {
			get { return m_parent; }
		}

		[CLSCompliant(false)]
		protected internal SAPbouiCOM.DBDataSources InternalSboDBDataSourcesObject {
			get {
				// Fetched lazily so the form object only has to exist at first use, not at
				// construction. It is cached afterwards, so later calls reuse the same collection
				// object.
				if (m_dBDataSources == null) {
					m_dBDataSources = m_parent.InternalSboFormObject.DataSources.DBDataSources;
				}
				return m_dBDataSources;
			}
		}

		public SboDBDataSourceCollection(SboForm parent) {
			m_parent = parent;
		}

		public SboDBDataSource Get(string tableName) {
			// Each call returns a new wrapper object, even when the same table name is asked for
			// twice.
			return new SboDBDataSource(this.Parent) { InternalSboDBDataSourceObject = InternalSboDBDataSourcesObject.Item(tableName) };
		}

		public SboDBDataSource Get(int index) {
			return new SboDBDataSource(this.Parent) { InternalSboDBDataSourceObject = InternalSboDBDataSourcesObject.Item(index) };
		}

		public SboDBDataSource Add(string tableName) {
			return new SboDBDataSource(this.Parent) {
				InternalSboDBDataSourceObject = InternalSboDBDataSourcesObject.Add(tableName)
			};
		}

		public void Add(SboDBDataSource item) {
			// item.TableName is read from the item's currently wrapped source, so the item must
			// already wrap one. Afterwards it is rebound to the source just added to this form.
			var newItem = InternalSboDBDataSourcesObject.Add(item.TableName);
			item.InternalSboDBDataSourceObject = newItem;
		}
		#region ICollection<SboDBDataSource> Members

		public void Clear() {
			throw new Exception("The method or operation is not implemented.");
		}

		public bool Contains(SboDBDataSource item) {
			// The match is made by table name, not by wrapper reference, so any wrapper for the
			// same table counts as contained.
			return this.InternalSboDBDataSourcesObject.Item(item.TableName) != null;
		}

		public void CopyTo(SboDBDataSource[] array, int arrayIndex) {
			throw new Exception("The method or operation is not implemented.");
		}

		public int Count {
			// The count comes from the form's collection, not from the wrappers handed out here.
			get { return this.InternalSboDBDataSourcesObject.Count; }
		}

		public bool IsReadOnly {
			get { return false; }
		}

		public bool Remove(SboDBDataSource item) {
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion

		#region IEnumerable<SboDBDataSource> Members

		public IEnumerator<SboDBDataSource> GetEnumerator() {
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}
}
