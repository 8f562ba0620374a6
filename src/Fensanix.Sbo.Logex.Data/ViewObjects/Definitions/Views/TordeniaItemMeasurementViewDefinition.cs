
/*
 * Names the item measurements view and its columns. This definition also carries a view name and a
 * description constant. The column classes use readable prefixes that map to short column strings.
 * Purchase classes map to values that begin with B, and Sales classes map to values that begin
 * with S. For example, Columns.PurchaseVolume.NAME is "BVolume" and Columns.SalesVolume.NAME is
 * "SVolume".
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaItemMeasurementViewDefinition
  {    
    /// <summary>
    /// This is the view's name; DESCR below is a separate text constant and is not a column.
    /// </summary>
    public const string NAME =
      "TORDENIA_OITM_MEASUREMENTS";

    public const string DESCR =
      "The item measurements";
    
    public static class Columns
    {
      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }
      
      /// <summary>
      /// The purchase columns cover volume and weight, each with its unit column. There are no
      /// purchase length or width columns here.
      /// </summary>
      public static class PurchaseVolUnit
      {
        public const string NAME = "BVolUnit";
      }
      
      public static class PurchaseVolume
      { 
        public const string NAME = "BVolume";
      }
      
      public static class PurchaseWeight1
      {
        public const string NAME = "BWeight1";
      }
      
      public static class PurchaseWght1Unit
      {
        public const string NAME = "BWght1Unit";
      }
      
      /// <summary>
      /// The sales columns cover length, width, volume and weight, each paired with its unit
      /// column. UomCode and UomEntry follow them.
      /// </summary>
      public static class SalesLen1Unit
      {
        public const string NAME = "SLen1Unit";
      }
      
      public static class SalesLength1
      {
        public const string NAME = "SLength1";
      }
      
      public static class SalesVolUnit
      { 
        public const string NAME = "SVolUnit";
      }
      
      public static class SalesVolume
      { 
        public const string NAME = "SVolume";
      }
      public static class SalesWdth1Unit
      {
        public const string NAME = "SWdth1Unit";
      }
      
      public static class SalesWeight1
      {
        public const string NAME = "SWeight1";
      }
      
      public static class SalesWght1Unit
      {
        public const string NAME = "SWght1Unit";
      }
      
      public static class SalesWidth1
      {
        public const string NAME = "SWidth1";
      }
      
      public static class UomCode
      {
        public const string NAME = "UomCode";
      }
      
      public static class UomEntry
      {
        public const string NAME = "UomEntry";
      }
    }
  }
}
