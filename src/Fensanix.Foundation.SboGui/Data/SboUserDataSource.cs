/*
 * Wraps one SAP UserDataSource, reading UID, DataType, Length and the value from the wrapped
 * object. The UniqueID and DataType setters store into private fields that the getters do not
 * read. The wrapper must therefore be bound to a UserDataSource before any getter is used.
 */
using System;

namespace Fensanix.Foundation.SboGui.Data {
	public class SboUserDataSource {
		private SboUserDataSourceDataType m_dataType;
		private string m_uniqueID;
		private SAPbouiCOM.UserDataSource m_userDataSource;

		public SboUserDataSource() {
		}

		[CLSCompliant(false)]
		protected internal SAPbouiCOM.UserDataSource InternalSboUserDataSourceObject {
			get { return m_userDataSource; }
			set { m_userDataSource = value; }
		}

		public String UniqueID {
			get { return this.InternalSboUserDataSourceObject.UID; }
			protected internal set { this.m_uniqueID = value; }
		}

		public SboUserDataSourceDataType DataType {
			// The cast keeps the numeric value, so SboUserDataSourceDataType members must match
			// BoDataType values one for one.
			get { return (SboUserDataSourceDataType)this.InternalSboUserDataSourceObject.DataType; }
			protected internal set { this.m_dataType = value; }
		}

		public int Length {
			get { return this.InternalSboUserDataSourceObject.Length; }
		}
		public String Value {
			// ValueEx reads and writes the value as a string, whatever the source's data type.
			get { return this.InternalSboUserDataSourceObject.ValueEx; }
			set { this.InternalSboUserDataSourceObject.ValueEx = value; }
		}	
	}
}
