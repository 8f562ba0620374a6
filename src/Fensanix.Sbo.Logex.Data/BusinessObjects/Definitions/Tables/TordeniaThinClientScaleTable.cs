/*
 * Describes the "@TORDENIA_TCSC" user table, which lists the weighing scales a thin client may
 * use, one row per pairing of a thin-client code with a scale definition code. The table is marked
 * with an attribute naming SboUserTableMasterDataColumns, the same base that Columns inherits.
 * Each nested column class gives the field's name, short and long description, type, size and
 * subtype.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
   [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
   public static class TordeniaThinClientScaleTable
   {
      public const string NAME = "@TORDENIA_TCSC";
      public const string DESCR = "Defines the weighing scales available to a specific thin-client";

      public class Columns : SboUserTableMasterDataColumns
      {
         public Columns()
         {
         }

         /// <summary>
         /// Holds the owning thin client's code, up to 50 alphanumeric characters.
         /// </summary>
         public static class ParentCode
         {
            public const string NAME = "U_ParentCode";
            public const string DESCR = "Thin Client code";
            public const string LONG_DESCR = "The Thin Client code. Reference to TORDENIA_OSTC.Code";
            public const Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha;
            public const int SIZE = 50;
            public const Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType SUB_TYPE = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None;
         }

         /// <summary>
         /// Holds the code of a scale definition, also alphanumeric and limited to 50 characters.
         /// </summary>
         public static class ScaleDefCode
         {
            public const string NAME = "U_ScaleDefCode";
            public const string DESCR = "Scale Def. code";
            public const string LONG_DESCR = "The Scale Definition code. Reference to @TORDENIA_SCLD.Code";
            public const Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha;
            public const int SIZE = 50;
            public const Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType SUB_TYPE = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None;
         }
      }
   }
}
