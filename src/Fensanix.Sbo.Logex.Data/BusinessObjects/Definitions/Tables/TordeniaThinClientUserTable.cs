using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaUserTableMasterDataLineTable.Columns))]
  public class TordeniaThinClientUserTable
  {
    /// <summary>
    /// Lines of a thin-client definition. Each row ties one user to a parent row in TORDENIA_OSTC.
    /// </summary>
    public const string NAME = "TORDENIA_TCUS";
    public const string DESCR = "Defines the users available on a specific thin-client";

    public TordeniaThinClientUserTable()
    {
    }

    public static System.Type InheritedType = typeof (TordeniaUserTableMasterDataLineTable);

    public class Columns : TordeniaUserTableMasterDataLineTable.Columns
    {
      public Columns()
      {
      }

      /// <summary>
      /// Redefines the inherited ParentCode with length 50 so it matches TORDENIA_OSTC.Code, which the
      /// foreign key in TableDefXml references.
      /// </summary>
      public class ParentCode : TordeniaUserTableMasterDataLineTable.Columns.ParentCode
      {
        public const string DESCR = "Reference to TORDENIA_OSTC.Code";
        public const int LENGTH = 50;

        public ParentCode()
        {
        }
      }

      public class Canceled : TordeniaUserTableMasterDataLineTable.Columns.Canceled
      {
        public const string DESCR = "Canceled";
        public const int LENGTH = 1;

        public Canceled()
        {
        }
      }

      public class TordeniaUserCode
      {
        public const string NAME = "TordeniaUserCode";
        /// <summary>
        /// Holds a user code of up to 50 characters and is required, since the XML does not mark it
        /// nullable.
        /// </summary>
        public const string DESCR = "The TORDENIA user code. Reference to OUSR.USER_CODE";
        public const int LENGTH = 50;

        public TordeniaUserCode()
        {
        }
      }
    }

    /// <summary>
    /// The foreign key uses OnUpdateCascade, so renaming a TORDENIA_OSTC code rewrites ParentCode in
    /// these rows instead of failing.
    /// </summary>
    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_TCUS"" objectName=""TordeniaThinClientUser"" descr=""Defines the users available on a specific thin-client""><inherits>TordeniaUserTableMasterDataLine</inherits><columnRedef name=""ParentCode"" length=""50"" descr=""Reference to TORDENIA_OSTC.Code"" /><columnRedef name=""Canceled"" length=""1"" descr=""Canceled"" /><columnDef name=""TordeniaUserCode"" type=""NVARCHAR"" length=""50"" propertyName=""TordeniaUserCode"" descr=""The TORDENIA user code. Reference to OUSR.USER_CODE"" /><foreignKey referencedTable=""TORDENIA_OSTC"" flags=""OnUpdateCascade""><column from=""ParentCode"" to=""Code"" /></foreignKey></TableDefXml>"
      ;
  }
}
