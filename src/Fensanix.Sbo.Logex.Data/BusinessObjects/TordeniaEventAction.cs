/*
 * Maps one row of the @TORDENIA_EVAC master-data table to a plain class with no base class. Its
 * attributes declare the table, its user-defined object and each column. Every user field is a
 * property over its own private field, and the class itself never touches the database. Code is
 * the only property with a second true flag in its object-field attribute. ActionType and ForEvent
 * are the only columns flagged false.
 */
#region Usings

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

#endregion

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboTableDefinition("@TORDENIA_EVAC", "List of actions for certain events.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_EVAC", "List of actions for certain events.", CanCreateDefaultForm = true)]
	public class TordeniaEventAction
	{
		/// <summary>
		/// These backing fields are read and written only through the properties below, which add
		/// no checks, so null values pass straight through.
		/// </summary>
		private string m_tableName;
		private string m_objectType;
		private string m_columnName;
		private string m_forEvent;
		private string m_actionType;
		
        #region System fields

        /// <summary>
        /// Code and Name are marked IsUserField = false and have no U_ prefix, unlike the user
        /// columns further down.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "The name of the event action", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        #endregion
        
        #region User fields

        [SboColumnDefinition("U_TORDENIA_TBLN", "Table name", SboFieldType.Alpha, 50)]
		[SboUserDefinedObjectField(true)]
		public string TableName
		{
			get { return m_tableName; }
			set { m_tableName = value; }
		}
		
		[SboColumnDefinition("U_TORDENIA_CLMN", "Colomn name", SboFieldType.Alpha, 50)]
		[SboUserDefinedObjectField(true)]
		public string ColumnName
		{
			get { return m_columnName; }
			set { m_columnName = value; }
		}
		
		[SboColumnDefinition("U_TORDENIA_ACTY", "Action Type", SboFieldType.Alpha, 50)]
        [SboUserDefinedObjectField(false)]
		public string ActionType
		{
			get { return m_actionType; }
			set { m_actionType = value; }
		}
		
		[SboColumnDefinition("U_TORDENIA_EVEN", "For event", SboFieldType.Alpha, 50)]
        [SboUserDefinedObjectField(false)]
        public string ForEvent
		{
			get { return m_forEvent; }
			set { m_forEvent = value; }
		}
		
		[SboColumnDefinition("U_TORDENIA_OBJT", "Object Type", SboFieldType.Alpha, 50)]
		[SboUserDefinedObjectField(true)]
		public string ObjectType
		{
			get { return m_objectType; }
			set { m_objectType = value; }
		}
		
		#endregion
		
	}
}
