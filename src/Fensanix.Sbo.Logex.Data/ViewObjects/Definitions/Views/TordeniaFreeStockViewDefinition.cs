/*
 * Names the "TORDENIA_FREE_STOCK" view and its columns, together with names for nested tables of
 * locked and inventory stock. Columns extends the inventory-total columns with free, inventory and
 * locked quantities, each at detail, LUID, batch and item level. The nested tables form two
 * chains, locked and inventory, running item, batch, LUID, detail. Each level's Columns inherits
 * the level above, so a detail table also exposes every key of the coarser levels. A separate
 * table pairs a LUID with a serial number.
 */
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
   public static class TordeniaFreeStockViewDefinition
    {
      public const string NAME = "TORDENIA_FREE_STOCK";
      public const string DESCR = "Free stock";

      /// <summary>
      /// Inheriting TordeniaInventoryTotalTable.Columns makes that table's nested column classes
      /// reachable through this Columns as well.
      /// </summary>
      public class Columns : TordeniaInventoryTotalTable.Columns
      {
         public Columns()
         {
         }

         /// <summary>
         /// The four free-quantity columns cover detail, LUID, batch and item level; the inventory
         /// and locked groups below follow the same four levels.
         /// </summary>
         public static class FreeQuantityDetail
         {
            public const string NAME = "FreeQuantityDetail";
         }

         public static class FreeQuantityLUID
         {
            public const string NAME = "FreeQuantityLUID";
         }

         public static class FreeQuantityBatch
         {
            public const string NAME = "FreeQuantityBatch";
         }

         public static class FreeQuantityItem
         {
            public const string NAME = "FreeQuantityItem";
         }

         /// <summary>
         /// ActualFreeQuantity has no level suffix, unlike the other twelve quantity columns.
         /// </summary>
         public static class ActualFreeQuantity
         {
            public const string NAME = "ActualFreeQuantity";
         }

         public static class InventoryQuantityDetail
         {
            public const string NAME = "InventoryQuantityDetail";
         }

         public static class InventoryQuantityLUID
         {
            public const string NAME = "InventoryQuantityLUID";
         }

         public static class InventoryQuantityBatch
         {
            public const string NAME = "InventoryQuantityBatch";
         }

         public static class InventoryQuantityItem
         {
            public const string NAME = "InventoryQuantityItem";
         }

         public static class LockedQuantityDetail
         {
            public const string NAME = "LockedQuantityDetail";
         }

         public static class LockedQuantityLUID
         {
            public const string NAME = "LockedQuantityLUID";
         }

         public static class LockedQuantityBatch
         {
            public const string NAME = "LockedQuantityBatch";
         }

         public static class LockedQuantityItem
         {
            public const string NAME = "LockedQuantityItem";
         }
      }


      public class Tables
      {
         public Tables()
         {
         }
         /// <summary>
         /// Item level of the locked chain: keyed by item, warehouse and quality status, with the
         /// locked quantity in both units.
         /// </summary>
         public static class LockedItemTable
         {
            public const string NAME = "LockedItem";

            public class Columns
            {
               public Columns()
               {
               }

               public static class ItemCode
               {
                  public const string NAME = "ItemCode";
               }

               public static class LockedQuantity
               {
                  public const string NAME = "LockedQuantity";
               }

               public static class LockedQuantityUom2
               {
                  public const string NAME = "LockedQuantityUom2";
               }

               /// <summary>
               /// The same "TordeniaWhsCode" name is used in the inventory item table below.
               /// </summary>
               public static class TordeniaWhsCode
               {
                  public const string NAME = "TordeniaWhsCode";
               }

               public static class QualityStatus
               {
                  public const string NAME = "QualityStatus";
               }

            }
         }

         /// <summary>
         /// Item level of the inventory chain, mirroring LockedItemTable but holding inventory
         /// quantities in both units.
         /// </summary>
         public static class InventoryItemTable
         {
            public const string NAME = "InventoryItem";

            public class Columns
            {
               public Columns()
               {
               }

               public static class InventoryQuantity
               {
                  public const string NAME = "InventoryQuantity";
               }

               public static class InventoryQuantityUom2
               {
                  public const string NAME = "InventoryQuantityUom2";
               }

               public static class ItemCode
               {
                  public const string NAME = "ItemCode";
               }

               public static class TordeniaWhsCode
               {
                  public const string NAME = "TordeniaWhsCode";
               }

               public static class QualityStatus
               {
                  public const string NAME = "QualityStatus";
               }

            }
         }

         public static class LockedBatchTable
         {
            public const string NAME = "LockedBatch";

            /// <summary>
            /// Inherits the item-level columns and adds the best-before date, both batch numbers
            /// and ItriKey.
            /// </summary>
            public class Columns : LockedItemTable.Columns
            {
               public Columns()
               {
               }

               public static class BBD
               {
                  public const string NAME = "BBD";
               }

               public static class BatchNumber
               {
                  public const string NAME = "BatchNumber";
               }

               public static class BatchNumber2
               {
                  public const string NAME = "BatchNumber2";
               }

               public static class ItriKey
               {
                  public const string NAME = "ItriKey";
               }

            }
         }

         public static class InventoryBatchTable
         {
            public const string NAME = "InventoryBatch";

            /// <summary>
            /// Adds only ItriKey to the item-level columns; unlike the locked batch level, it has
            /// no BBD or batch number columns.
            /// </summary>
            public class Columns : InventoryItemTable.Columns
            {
               public Columns()
               {
               }

               public static class ItriKey
               {
                  public const string NAME = "ItriKey";
               }

            }
         }

         public static class LockedLUIDTable
         {
            public const string NAME = "LockedLUID";

            /// <summary>
            /// Adds LUID on top of the batch level, and LockedLUIDTable.Columns.ItemCode.NAME still
            /// resolves to "ItemCode" through inheritance.
            /// </summary>
            public class Columns : LockedBatchTable.Columns
            {
               public Columns()
               {
               }

               public static class LUID
               {
                  public const string NAME = "LUID";
               }

            }
         }

         public static class InventoryLUIDTable
         {
            public const string NAME = "InventoryLUID";

            /// <summary>
            /// Adds LUID and MasterLUID on top of the inventory batch level.
            /// </summary>
            public class Columns : InventoryBatchTable.Columns
            {
               public Columns()
               {
               }

               public static class LUID
               {
                  public const string NAME = "LUID";
               }

               public static class MasterLUID
               {
                  public const string NAME = "MasterLUID";
               }
                  
            }
         }

         public static class LockedDetailTable
         {
            public const string NAME = "LockedDetail";

            /// <summary>
            /// Adds the location code, giving the finest level of the locked chain.
            /// </summary>
            public class Columns : LockedLUIDTable.Columns
            {
               public Columns()
               {
               }

               public static class LocationCode
               {
                  public const string NAME = "LocationCode";
               }

            }
         }

         public static class InventoryDetailTable
         {
            public const string NAME = "InventoryDetail";

            /// <summary>
            /// Adds InternalKey, the location code and the location type on top of the inventory
            /// LUID level.
            /// </summary>
            public class Columns : InventoryLUIDTable.Columns
            {
               public Columns()
               {
               }

               public static class InternalKey
               {
                  public const string NAME = "InternalKey";
               }

               public static class LocationCode
               {
                  public const string NAME = "LocationCode";
               }

               public static class LocationType
               {
                  public const string NAME = "LocationType";
               }

            }
         }

         /// <summary>
         /// Stands outside both chains, and its Columns inherits nothing.
         /// </summary>
         public static class OldestSerialNumberPerLuidTable
         {
            public const string NAME = "OldestSerialPerLuid";

            public class Columns
            {
               public Columns()
               {
               }

               /// <summary>
               /// The class is named Luid, but its NAME is "LUID", matching the LUID columns in the
               /// chains.
               /// </summary>
               public static class Luid
               {
                  public const string NAME = "LUID";
               }

               public static class SerialNumber
               {
                  public const string NAME = "SerialNumber";
               }
            }
         }
      }
   }
}
