
/*
 * Column names for the warehouse view: Code and Name use the same strings as several other
 * definitions here, and SboWarehouseCode is the only column specific to this view.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetAllOseWarehousesViewDefinition
  {
    
    public static class Columns
    {
      public static class Code
      {
        public const string NAME = "Code";
      }
      
      public static class Name
      {
        public const string NAME = "Name";
      }
      
      public static class SboWarehouseCode
      {
        public const string NAME = "SboWarehouseCode";
      }
    }
  }
}
