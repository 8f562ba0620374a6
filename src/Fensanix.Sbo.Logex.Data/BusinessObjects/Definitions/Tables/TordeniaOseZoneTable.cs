/*
 * Defines TORDENIA_OSZO, the zone table. It widens the inherited Code to 50 and adds one CHAR(1)
 * flag with a default of N.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
   [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
   public class TordeniaOseZoneTable
   {
      public const string NAME = "TORDENIA_OSZO";
      public const string DESCR = "OSE - List of zones";
      /// <summary>
      /// Code carries a foreign key to TORDENIA_OSEL, the same as the other OSE tables.
      /// </summary>
      public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSZO\" objectName=\"TordeniaOseZone\" descr=\"OSE - List of zones\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><columnDef name=\"UseForZonePicking\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"UseForZonePicking\" descr=\"Is this zone used on the Zone picking flow?\" /><foreignKey referencedTable=\"TORDENIA_OSEL\"><column from=\"Code\" to=\"Code\" /></foreignKey></TableDefXml>";
      public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

      public class Columns:TordeniaUserTableMasterDataV1Table.Columns
      {
         /// <summary>
         /// Declares no LENGTH, although the XML widens Code to 50.
         /// </summary>
         public class Code:TordeniaUserTableMasterDataV1Table.Columns.Code
         {
         }

         /// <summary>
         /// Only NAME and DESCR are declared here; the CHAR(1) type and the default of N are found
         /// only in the XML.
         /// </summary>
         public class UseForZonePicking
         {
            public const string NAME = "UseForZonePicking";
            public const string DESCR = "Is this zone used on the Zone picking flow?";
         }
      }
   }
}
