/*
 * Defines TORDENIA_PGSZ with only the inherited master data columns. Its XML adds no columns, and
 * its Columns class declares nothing new, so every column reached through it comes from the base.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
   [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
   public class TordeniaPageSizeTable
   {
      public const string NAME = "TORDENIA_PGSZ";
      public const string DESCR = "List of known page sizes";
      public const string TableDefXml = "<TableDefXml name=\"TORDENIA_PGSZ\" objectName=\"TordeniaPageSize\" descr=\"List of known page sizes\"><inherits>TordeniaUserTableMasterDataV1</inherits></TableDefXml>";
      public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

      public class Columns:TordeniaUserTableMasterDataV1Table.Columns
      {
      }
   }
}
