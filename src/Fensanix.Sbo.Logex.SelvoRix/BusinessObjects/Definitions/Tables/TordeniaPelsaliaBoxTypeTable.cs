/*
 * Holds the names of the box type master data table, whose columns are only the standard ones from
 * SboUserTableMasterDataColumns.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.SelvoRix.BusinessObjects.Definitions.Tables
{  
  [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
  public class TordeniaPelsaliaBoxTypeTable
  {
    public const string NAME = "@TORDENIA_CYTATOR_BXTY";
    public const string DESCR = "Selvorix box types";
    /// <summary>
    /// A separate name used as the log table for the box types.
    /// </summary>
    public const string LOG_TABLE_NAME = "@APMX_CYTATOR_BXTY";
    
    public class Columns : SboUserTableMasterDataColumns
    {
    }
  }
}
