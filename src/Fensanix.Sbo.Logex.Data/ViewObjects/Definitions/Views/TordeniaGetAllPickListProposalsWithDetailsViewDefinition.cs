
/*
 * Column-name constants for the pick list proposals view. It covers a document entry, card and
 * ship-to fields, a route key with a sequence, and two stock status columns. CardCode, CardName,
 * Sequence, ShipToAddress and ShipToCode have the same values as in the route template stops
 * definition, so a rename in one view does not carry over to the other.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetAllPickListProposalsWithDetailsViewDefinition
  {
    
    public static class Columns
    {
      public static class CardCode
      {
        public const string NAME = "CardCode";
      }

      public static class CardName
      {
        public const string NAME = "CardName";
      }

      public static class DocEntry
      {
        public const string NAME = "DocEntry";
      }
      
      /// <summary>
      /// Only the column name is fixed here; the constant says nothing about the column's type or
      /// values.
      /// </summary>
      public static class FullStockStatus
      {
        public const string NAME = "FullStockStatus";
      }
      
      public static class NotExpiredStockStatus
      {
        public const string NAME = "NotExpiredStockStatus";
      }
      
      public static class RouteKey
      {
        public const string NAME = "RouteKey";
      }
      
      public static class Sequence
      {
        public const string NAME = "Sequence";
      }
      
      public static class ShipToAddress
      {
        public const string NAME = "ShipToAddress";
      }
      
      public static class ShipToCode
      {
        public const string NAME = "ShipToCode";
      }
    }
  }
}
