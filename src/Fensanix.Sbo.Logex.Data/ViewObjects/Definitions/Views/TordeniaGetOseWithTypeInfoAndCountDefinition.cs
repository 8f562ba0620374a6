
/*
 * Besides its column constants, this definition also exposes the view's own name through NAME, so
 * callers can build a query against that view without a literal. Most columns keep their class
 * name as value. NumberOfLeaves is an exception, and it has a different casing style from the
 * rest.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetOseWithTypeInfoAndCountDefinition
  {
    /// <summary>
    /// This outer NAME names the view itself, while each Columns.X.NAME names a column. The two are
    /// distinct constants that share a member name.
    /// </summary>
    public const string NAME =
      "TORDENIA_OSE_WITH_TYPE_INFO_AND_COUNT";
    
    public static class Columns
    {      
      public static class BusinessObjectType
      {
        public const string NAME = "BusinessObjectType";
      }
      
      public static class Code
      {
        public const string NAME = "Code";
      }
      
      public static class DesignerType
      {
        public const string NAME = "DesignerType";
      }
      
      public static class IconType
      {
        public const string NAME = "IconType";
      }
      
      public static class IsActive
      {
        public const string NAME = "IsActive";
      }
      
      public static class IsStorageLocation
      {
        public const string NAME = "IsStorageLocation";
      }
      
      public static class Name
      {
        public const string NAME = "Name";
      }
      
      /// <summary>
      /// The value is the upper-case "NUMBER_OF_LEAVES", not "NumberOfLeaves", so code matching
      /// columns by exact text must use this constant.
      /// </summary>
      public static class NumberOfLeaves
      {
        public const string NAME = "NUMBER_OF_LEAVES";
      }
      
      public static class ParentCode
      {
        public const string NAME = "ParentCode";
      }
      
      public static class Quantity
      {
        public const string NAME = "Quantity";
      }
    }
  }
}
