/*
 * Defines TORDENIA_OSWH, the warehouse table. Each row links its Code to TORDENIA_OSEL, holds a
 * warehouse code of up to 8 characters, and can name three special storage locations in
 * TORDENIA_OSSL. TableDefXml carries the full definition, and Columns repeats the names,
 * descriptions, lengths and the one default as constants. Several database column names are short
 * forms that differ from the class and property names, so code should use the NAME constants.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
   [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
   public class TordeniaOseWarehouseTable
   {
      public const string NAME = "TORDENIA_OSWH";
      public const string DESCR = "OSE - List of warehouses";
      /// <summary>
      /// The three storage location columns are nullable but have foreign keys to TORDENIA_OSSL, so a
      /// value other than null has to be an existing location code.
      /// </summary>
      public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSWH\" objectName=\"TordeniaOseWarehouse\" descr=\"OSE - List of warehouses\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><columnDef name=\"SboWhsCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"SboWarehouseCode\" descr=\"The sbo warehouse code. Reference to OWHS.WhsCode\" /><columnDef name=\"StorLocLogCar\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"StorageLocationCodeLogisticCarriers\" descr=\"The storage location that will contain all the logistic carriers that don't store items anymore if the option on company level is set that all logistic carriers are stored on one location. Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"StorLocRetItem\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"StorageLocationCodeReturnableItem\" descr=\"The storage location that will contain all the returnable items if the option on sap level is set for perpetual inventory. Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"StorLocLostAndFound\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"StorageLocationCodeLostAndFound\" descr=\"The storage location that will contain all the lost and found products. Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"UseLocationSuggestions\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"UseLocationSuggestions\" descr=\"Specifies whether locations can be suggested for this warehouse. N - No suggestion, Y - Suggestions\" /><foreignKey referencedTable=\"TORDENIA_OSEL\" flags=\"Default\"><column from=\"Code\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"StorLocLogCar\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"StorLocRetItem\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"StorLocLostAndFound\" to=\"Code\" /></foreignKey></TableDefXml>";
      public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

      public class Columns:TordeniaUserTableMasterDataV1Table.Columns
      {
         public class Code:TordeniaUserTableMasterDataV1Table.Columns.Code
         {
            /// <summary>
            /// Matches the columnRedef length of 50, the same as the location code columns below,
            /// which refer to TORDENIA_OSSL codes.
            /// </summary>
            public const int LENGTH = 50;
         }

         /// <summary>
         /// The database column is SboWhsCode. It is not nullable and has no default, so every
         /// warehouse row needs a code of at most 8 characters.
         /// </summary>
         public class SboWarehouseCode
         {
            public const string NAME = "SboWhsCode";
            public const string DESCR = "The sbo warehouse code. Reference to OWHS.WhsCode";
            public const int LENGTH = 8;
         }

         /// <summary>
         /// The database column is StorLocLogCar, so queries must use NAME rather than the class
         /// name. The same holds for StorLocRetItem and StorLocLostAndFound below.
         /// </summary>
         public class StorageLocationCodeLogisticCarriers
         {
            public const string NAME = "StorLocLogCar";
            public const string DESCR = "The storage location that will contain all the logistic carriers that don't store items anymore if the option on company level is set that all logistic carriers are stored on one location. Reference to TORDENIA_OSSL.Code";
            public const int LENGTH = 50;
         }

         public class StorageLocationCodeReturnableItem
         {
            public const string NAME = "StorLocRetItem";
            public const string DESCR = "The storage location that will contain all the returnable items if the option on sap level is set for perpetual inventory. Reference to TORDENIA_OSSL.Code";
            public const int LENGTH = 50;
         }

         public class StorageLocationCodeLostAndFound
         {
            public const string NAME = "StorLocLostAndFound";
            public const string DESCR = "The storage location that will contain all the lost and found products. Reference to TORDENIA_OSSL.Code";
            public const int LENGTH = 50;
         }

         /// <summary>
         /// Defaults to N, so a new warehouse offers no location suggestions until the flag is set
         /// to Y.
         /// </summary>
         public class UseLocationSuggestions
         {
            public const string NAME = "UseLocationSuggestions";
            public const string DESCR = "Specifies whether locations can be suggested for this warehouse. N - No suggestion, Y - Suggestions";
            public const int LENGTH = 1;
            public const string DEFAULT_VALUE = "N";
         }
      }
   }
}
