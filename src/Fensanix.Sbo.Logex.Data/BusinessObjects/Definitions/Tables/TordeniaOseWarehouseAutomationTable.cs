/*
 * Defines TORDENIA_OSWA, whose Code and location columns hold TORDENIA_OSSL storage location
 * codes. TableDefXml gives the full definition. Columns repeats the column names and descriptions,
 * while InheritedType and the Columns base class point at the inherited master data table.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
   [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
   public class TordeniaOseWarehouseAutomationTable
   {
      public const string NAME = "TORDENIA_OSWA";
      public const string DESCR = "OSE - List of warehouse automation locations";
      /// <summary>
      /// Only Code and the two input columns have foreign keys in this XML; OutputLocationCode has
      /// none, so its value is not checked against TORDENIA_OSSL.
      /// </summary>
      public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSWA\" objectName=\"TordeniaOseWarehouseAutomation\" descr=\"OSE - List of warehouse automation locations\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><columnDef name=\"InputLocationCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"InputLocationCode\" descr=\"The input location. Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"InputWithBoxLocationCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"InputWithBoxLocationCode\" descr=\"The input with box location. Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"OutputLocationCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"OutputLocationCode\" descr=\"The output location. Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"CanBeReplenished\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"N\" propertyName=\"CanBeReplenished\" descr=\"Indication if this warehouse automation can be replenished.\" /><foreignKey referencedTable=\"TORDENIA_OSSL\"><column from=\"Code\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSSL\"><column from=\"InputLocationCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSSL\"><column from=\"InputWithBoxLocationCode\" to=\"Code\" /></foreignKey></TableDefXml>";
      public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

      public class Columns : TordeniaUserTableMasterDataV1Table.Columns
      {
         /// <summary>
         /// Declares no LENGTH of its own, so it does not carry the 50 that the columnRedef in the
         /// XML sets.
         /// </summary>
         public class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
         {
         }

         /// <summary>
         /// The lengths are 50 so the values fit the widened TORDENIA_OSSL.Code.
         /// </summary>
         public class InputLocationCode
         {
            public const string NAME = "InputLocationCode";
            public const string DESCR = "The input location. Reference to TORDENIA_OSSL.Code";
         }

         public class InputWithBoxLocationCode
         {
            public const string NAME = "InputWithBoxLocationCode";
            public const string DESCR = "The input with box location. Reference to TORDENIA_OSSL.Code";
         }

         public class OutputLocationCode
         {
            public const string NAME = "OutputLocationCode";
            public const string DESCR = "The output location. Reference to TORDENIA_OSSL.Code";
         }

         /// <summary>
         /// The column is a nullable CHAR(1) with a default of N, so a row can hold null, Y or N.
         /// The class has no LENGTH or DEFAULT_VALUE constant for it; those values are only in the
         /// XML.
         /// </summary>
         public class CanBeReplenished
         {
            public const string NAME = "CanBeReplenished";
            public const string DESCR = "Indication if this warehouse automation can be replenished.";
         }
      }
   }
}
