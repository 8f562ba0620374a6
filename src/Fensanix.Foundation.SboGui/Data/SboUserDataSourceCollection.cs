/*
 * Fronts a form's UserDataSources and keeps a dictionary of wrappers keyed by unique ID. Add
 * creates the source on the form, records its wrapper and returns it. The indexer returns a
 * recorded wrapper, or fetches the form's source on first request and records it. Once a source is
 * recorded, later lookups return the same wrapper object. Count asks the form directly, so it also
 * counts sources the indexer has not yet fetched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SboGui.Data {
	public class SboUserDataSourceCollection : ICollection<SboUserDataSource> {
		private SboForm m_parent;
		private TordeniaDictionary<string, SboUserDataSource> m_userDataSources;

		public SboUserDataSourceCollection(SboForm parent) {
			m_parent = parent;
			m_userDataSources = new TordeniaDictionary<string, SboUserDataSource>();
		}

		public SboForm Parent {
			get { return m_parent; }
		}

		[CLSCompliant(false)]
		protected internal SAPbouiCOM.UserDataSources InternalSboUserDataSourcesObject {
			get { return m_parent.InternalSboFormObject.DataSources.UserDataSources; }
		}

		public SboUserDataSource Add(string uniqueID, int length) {
			// Lengths above 254 are capped: a request for 300 creates a 254-character field. Zero
			// and negative values pass through unchanged.
			if (length > 254) length = 254;
			var sboUserDataSource = new SboUserDataSource {
				InternalSboUserDataSourceObject = Parent.InternalSboFormObject.DataSources.UserDataSources.Add(uniqueID, SAPbouiCOM.BoDataType.dt_SHORT_TEXT, length)
			};
			// Recording the wrapper lets the indexer return this same object later instead of
			// fetching a new one.
			m_userDataSources.Add(uniqueID, sboUserDataSource);
			return sboUserDataSource;
		}

		/// <summary>
		/// The length is fixed at 254 here whatever type is chosen.
		/// </summary>
		public SboUserDataSource Add(string uniqueID, SboUserDataSourceDataType type) {
			var sboUserDataSource = new SboUserDataSource {
				InternalSboUserDataSourceObject =
					Parent.InternalSboFormObject.DataSources.UserDataSources.Add(uniqueID,
					                                                             (SAPbouiCOM.BoDataType)type, 254)
			};
			m_userDataSources.Add(uniqueID, sboUserDataSource);
			return sboUserDataSource;
		}

		#region ICollection<SboUserDataSource> Members

		public void Add(SboUserDataSource item) {
			// UniqueID, DataType and Length are read from the item's current wrapped source, so
			// the item must already be bound. It is then rebound to the newly created one.
			item.InternalSboUserDataSourceObject =
				Parent.InternalSboFormObject.DataSources.UserDataSources.Add(item.UniqueID, (SAPbouiCOM.BoDataType)item.DataType, item.Length);
			m_userDataSources.Add(item.UniqueID, item);
		}

		public void Clear() {
			throw new Exception("The method or operation is not implemented.");
		}

		public bool Contains(SboUserDataSource item) {
			throw new Exception("The method or operation is not implemented.");
		}

		public void CopyTo(SboUserDataSource[] array, int arrayIndex) {
			throw new Exception("The method or operation is not implemented.");
		}

		public int Count {
			// Reads the form's live count, which can exceed the number of wrappers recorded in the
			// dictionary.
			get { return this.InternalSboUserDataSourcesObject.Count; }
		}

		public bool IsReadOnly {
			get { return false; }
		}

		public bool Remove(SboUserDataSource item) {
			throw new Exception("The method or operation is not implemented.");
		}
		/// <summary>
		/// A source the form's XML declares is taken from the form the first time it is asked for.
		/// </summary>
		public SboUserDataSource this[string uniqueID] {
			get {
				// Sources created through Add are already recorded, so only form-declared sources
				// reach this fetch, and only once each.
				if (!m_userDataSources.ContainsKey(uniqueID)) {
					m_userDataSources.Add(uniqueID, new SboUserDataSource {
						InternalSboUserDataSourceObject = Parent.InternalSboFormObject.DataSources.UserDataSources.Item(uniqueID)
					});
				}
				return m_userDataSources[uniqueID];
			}
		}	
		public IEnumerator<SboUserDataSource> GetEnumerator() {
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator() {
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}
}
