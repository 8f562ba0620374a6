/*
 * Wraps one SAP Business One UI DBDataSource for a form and passes each call straight through to
 * it. The only change to the data on the way is that GetValue trims what it reads. The wrapped
 * object is assigned after construction through InternalSboDBDataSourceObject, usually by
 * SboDBDataSourceCollection, and it must be set before any member other than Parent is used.
 */
using System;

namespace Fensanix.Foundation.SboGui.Data {
	public class SboDBDataSource {
		private SboForm m_parent;
		private SAPbouiCOM.DBDataSource m_dbDataSource;

		public SboForm Parent {
			get { return m_parent; }
		}

		[CLSCompliant(false)]
		public SAPbouiCOM.Fields InternalFields {
			get { return m_dbDataSource.Fields; }
		}
		
		[CLSCompliant(false)]
		protected internal SAPbouiCOM.DBDataSource InternalSboDBDataSourceObject {
			get { return m_dbDataSource; }
			set { m_dbDataSource = value; }
		}

		public SboDBDataSource( SboForm parent) {
			this.m_parent = parent;
		}

		public void Clear() {
			m_dbDataSource.Clear();
		}

		public string GetValue(object index, int recordNumber) {
			// Leading and trailing spaces are removed on read. SetValue writes newVal unchanged,
			// so a padded value written and read back comes back shorter.
			return m_dbDataSource.GetValue(index, recordNumber).Trim();
		}

		public void SetValue(object index, int recordNumber, string newVal) {
			m_dbDataSource.SetValue(index, recordNumber, newVal);
		}

		public void InsertEmptyRow(int rowNumber) {
			m_dbDataSource.InsertRecord(rowNumber);
		}

		public void RemoveRow(int rowNumber) {
			m_dbDataSource.RemoveRecord(rowNumber);
		}

		public void Query() {
			// A fresh, empty Conditions object is passed, so no filter conditions are applied to
			// the query.
			m_dbDataSource.Query(new SAPbouiCOM.Conditions());
		}

		public string TableName {
			get { return m_dbDataSource.TableName; }
		}

		public int Size {
			get { return m_dbDataSource.Size; }
		}
	}
}
