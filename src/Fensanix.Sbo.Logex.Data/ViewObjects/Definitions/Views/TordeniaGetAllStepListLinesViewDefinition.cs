
/*
 * Column names for the step list lines view: InternalKey, IsDisassembly, ItemCode and Sequence.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetAllStepListLinesViewDefinition
  {
    public static class Columns
    {
      public static class InternalKey
      {
        public const string NAME = "InternalKey";
      }
      
      public static class IsDisassembly
      {
        public const string NAME = "IsDisassembly";
      }
      
      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }

      public static class Sequence
      {
        public const string NAME = "Sequence";
      }

    }
  }
}
