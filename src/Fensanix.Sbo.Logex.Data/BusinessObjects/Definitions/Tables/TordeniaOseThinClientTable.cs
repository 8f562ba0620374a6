using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
   [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
   public class TordeniaOseThinClientTable
   {
      public const string NAME = "TORDENIA_OSTC";
      public const string DESCR = "OSE - List of thin clients";
      /// <summary>
      /// Code carries a foreign key to TORDENIA_OSEL, so each thin client also needs an entry there
      /// under the same code.
      /// </summary>
      public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSTC\" objectName=\"TordeniaOseThinClient\" descr=\"OSE - List of thin clients\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><columnDef name=\"WorkflowCode\" type=\"INTEGER\" propertyName=\"WorkflowCode\" descr=\"The workflow this thin client will execute. Reference to TORDENIA_WOFL.InternalKey\" /><foreignKey referencedTable=\"TORDENIA_OSEL\"><column from=\"Code\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_WOFL\"><column from=\"WorkflowCode\" to=\"InternalKey\" /></foreignKey></TableDefXml>";
      public static Type InheritedType = typeof (TordeniaUserTableMasterDataV1Table);

      public class Columns : TordeniaUserTableMasterDataV1Table.Columns
      {
         public class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
         {
         }

         /// <summary>
         /// INTEGER and not nullable; it has to match an existing TORDENIA_WOFL.InternalKey, which the
         /// foreign key enforces.
         /// </summary>
         public class WorkflowCode
         {
            public const string NAME = "WorkflowCode";
            public const string DESCR = "The workflow this thin client will execute. Reference to TORDENIA_WOFL.InternalKey";
         }
      }
   }
}
