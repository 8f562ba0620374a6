using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the Fensanix log entity.
  /// </summary>
  [SboObjectType("TORDENIA_HIST")]
  [SboTableDefinition("TORDENIA_HIST")]
  [SboBusinessObject(typeof(TordeniaHistoryProvider))]
  public class TordeniaHistory : TordeniaBusinessObject
  {
    /// <summary>
    /// Assigned by the database on insert, since the column is auto-increment.
    /// </summary>
    private int m_internalKey;
    private string m_tableName;
    private string m_columnName;
    private int m_userSign;
    /// <summary>
    /// One DateTime backs both CreateDate and CreateTime; each setter keeps the other part of the
    /// value.
    /// </summary>
    private DateTime m_createDateTime;
    private string m_oldValue;
    private string m_newValue;
    private string m_primaryKey;
    /// <summary>
    /// Stored through TordeniaOperationTypeConvertor, so the column holds the converted form, not the
    /// enum value.
    /// </summary>
    private TordeniaOperationType m_operationType;
    private string m_databaseUserName;
    private string m_hostName;

    public TordeniaHistory()
      : base()
    {
    }

    /// <summary>
    /// Gets or sets the Internal Key of the log from database (primary key autoincrement in the database).
    /// </summary>
    [SboColumnDefinition("InternalKey", IsPrimaryKey = true, IsAutoIncrement = true, CanBeNull = false)]
    public int InternalKey { get { return m_internalKey; } protected internal set { m_internalKey = value; } }

    /// <summary>
    /// Gets or sets the name of the database table that is logged.
    /// </summary>
    [SboColumnDefinition("TableName", CanBeNull = false)]
    public string TableName { get { return m_tableName; } set { m_tableName = value; } }

    /// <summary>
    /// Gets or sets the a property that identifies the object that was changed.
    /// </summary>
    [SboColumnDefinition("PrimaryKey", CanBeNull = false)]
    public string PrimaryKey { get { return m_primaryKey; } set { m_primaryKey = value; } }

    /// <summary>
    /// Gets or sets the new value for the property stored.
    /// Only applied for add and modify operations, for deletes this column is set to null.
    /// </summary>
    [SboColumnDefinition("NewValue")]
    public string NewValue { get { return m_newValue; } set { m_newValue = value; } }

    /// <summary>
    /// Gets or sets the old value for the property stored.
    /// Only applied for modify and delete operations, for add operations this column is set to null.
    /// </summary>
    [SboColumnDefinition("OldValue")]
    public string OldValue { get { return m_oldValue; } set { m_oldValue = value; } }

    /// <summary>
    /// Gets or sets the date when the update was performed.
    /// </summary>
    [SboColumnDefinition("CreateDate", CanBeUpdated = false, CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.CreateDate)]
    public DateTime CreateDate { get { return SboHelper.ConvertDateToSboDate(m_createDateTime); } set { m_createDateTime = SboHelper.GetDateTimeWithSboDate(m_createDateTime, value); } }

    /// <summary>
    /// Gets or sets the Sbo validated time when the Create action was performed.
    /// </summary>
    [SboColumnDefinition("CreateTime", CanBeUpdated = false, CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.CreateTime)]
    public int CreateTime { get { return SboHelper.ConvertTimeToSboTime(m_createDateTime); } protected internal set { m_createDateTime = SboHelper.GetDateTimeWithSboTime(m_createDateTime, value); } }

    /// <summary>
    /// Gets or sets the user number who made the change.
    /// </summary>
    [SboColumnDefinition("UserSign", CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.UserSign)]
    public int UserSign { get { return m_userSign; } set { m_userSign = value; } }

    /// <summary>
    /// Gets or sets the name of the table column that was changed.
    /// </summary>
    [SboColumnDefinition("ColumnName", CanBeNull = false)]
    public string ColumnName { get { return m_columnName; } set { m_columnName = value; } }

    /// <summary>
    /// Gets or sets the operation that was performed.
    /// </summary>
    [SboColumnDefinition("OperationType", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaOperationTypeConvertor))]
    public TordeniaOperationType OperationType { get { return m_operationType; } set { m_operationType = value; } }

    /// <summary>
    /// Gets or sets database user who did operation.
    /// </summary>
    [SboColumnDefinition("DatabaseUserName", CanBeNull = false)]
    public string DatabaseUserName { get { return m_databaseUserName; } set { m_databaseUserName = value; } }

    /// <summary>
    /// Gets or sets the hostname of the workstation.
    /// </summary>
    [SboColumnDefinition("HostName", CanBeNull = false)]
    public string HostName { get { return m_hostName; } set { m_hostName = value; } }
  }
}
