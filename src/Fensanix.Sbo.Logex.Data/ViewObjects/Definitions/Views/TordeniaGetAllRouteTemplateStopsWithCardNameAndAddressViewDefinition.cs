
/*
 * Column names for the route template stops view. The card and ship-to strings match the pick list
 * proposal definition, and InternalKey matches the step list definitions.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetAllRouteTemplateStopsWithCardNameAndAddressViewDefinition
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
      
      public static class InternalKey
      {
        public const string NAME = "InternalKey";
      }

      public static class Sequence
      {
        /// <summary>
        /// The extra space before the literal has no effect; the value is "Sequence".
        /// </summary>
        public const string NAME =  "Sequence";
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
