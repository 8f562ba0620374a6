/*
 * Maps rows of the box type table. The attributes take the table name and description from
 * TordeniaPelsaliaBoxTypeTable and register the table as master data and as a user-defined object
 * with a default form and find support.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.SelvoRix.BusinessObjects
{
  [SboTableDefinition(SelvoRix.BusinessObjects.Definitions.Tables.TordeniaPelsaliaBoxTypeTable.NAME, SelvoRix.BusinessObjects.Definitions.Tables.TordeniaPelsaliaBoxTypeTable.DESCR, SboUserTableType.MasterData)]
  [SboUserDefinedObject(SelvoRix.BusinessObjects.Definitions.Tables.TordeniaPelsaliaBoxTypeTable.NAME, SelvoRix.BusinessObjects.Definitions.Tables.TordeniaPelsaliaBoxTypeTable.DESCR, CanCreateDefaultForm = true, CanFind = true)]
  public class PelsaliaBoxType
  {
    /// <summary>
    /// Code is the primary key that TordeniaLinkLuidBoxType.BoxCode refers to.
    /// </summary>
    [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
    [SboUserDefinedObjectField(true)]
    public string Code
    {
      get;
      set;
    }    

    /// <summary>
    /// Like Code, this maps to a standard column rather than a user field, because IsUserField is
    /// false.
    /// </summary>
    [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
    [SboUserDefinedObjectField(true)]
    public string Name
    {
      get;
      set;
    }
  }
}
