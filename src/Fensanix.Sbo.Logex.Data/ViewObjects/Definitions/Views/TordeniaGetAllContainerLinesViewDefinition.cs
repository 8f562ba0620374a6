
/*
 * Maps each column of the container-lines view to a const string, read as Columns.X.NAME, so query
 * builders and row readers use one spelling. Every class name here equals its column string; for
 * example, Columns.SapWhs.NAME is "SapWhs". Each value is a C# const, so it is copied into
 * referencing assemblies at compile time. A changed string reaches callers only after they are
 * rebuilt.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  /// <summary>
  /// Column names of the container-lines view, so readers and queries share one spelling. Each NAME
  /// must match the view column exactly; renaming a class is safe, changing a string is not.
  /// </summary>
  public static class TordeniaGetAllContainerLinesViewDefinition
  {    
    
    /// <summary>
    /// Each nested class holds a single NAME constant and nothing else. To add a column, add a
    /// class whose NAME is the exact view spelling.
    /// </summary>
    public static class Columns
    {   
      /// <summary>
      /// BaseDocNum, BaseEntry and BaseLine are three separate columns. Pass the one the query
      /// filters or joins on, because their strings are not interchangeable.
      /// </summary>
      public static class BaseDocNum
      {
        public const string NAME = "BaseDocNum";
      }
      public static class BaseEntry
      {
        public const string NAME = "BaseEntry";
      }
      public static class BaseLine
      {
        public const string NAME = "BaseLine";
      }
      public static class CardCode
      {
        public const string NAME = "CardCode";
      }
      public static class CardName
      {
        public const string NAME = "CardName";
      }
      /// <summary>
      /// DocumentType and DocumentTypeHidden are two distinct columns, so code that reads one of
      /// them must use that column's own constant.
      /// </summary>
      public static class DocumentType
      {
        public const string NAME = "DocumentType";
      }
      public static class DocumentTypeHidden
      {
        public const string NAME = "DocumentTypeHidden";
      }
      public static class DueDate
      {
        public const string NAME = "DueDate";
      }
      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }
      public static class ItemName
      {
        public const string NAME = "ItemName";
      }
      public static class LineNum
      {
        public const string NAME = "LineNum";
      }
      /// <summary>
      /// OpenPrice, PricePerUnit and TotalPrice are separate price columns. The quantity, volume
      /// and weight columns further down are likewise split into open, total and per-unit forms.
      /// </summary>
      public static class OpenPrice
      {
        public const string NAME = "OpenPrice";
      }
      public static class OpenVolume
      {
        /// <summary>
        /// Open and total volume and weight each come in two columns, one plain and one with an
        /// InMM or InMG suffix; read the one whose unit the caller expects.
        /// </summary>
        public const string NAME = "OpenVolume";
      }
      public static class OpenVolumeInMM
      {
        public const string NAME = "OpenVolumeInMM";
      }
      public static class OpenWeight
      {
        public const string NAME = "OpenWeight";
      }
      public static class OpenWeightInMG
      {
        public const string NAME = "OpenWeightInMG";
      }
      public static class PricePerUnit
      {
        public const string NAME = "PricePerUnit";
      }
      /// <summary>
      /// QuantityPerUom is its own column next to Uom. This class only names the columns and does
      /// no unit conversion.
      /// </summary>
      public static class QuantityPerUom
      {
        public const string NAME = "QuantityPerUom";
      }
      public static class SapWhs
      {
        public const string NAME = "SapWhs";
      }
      public static class TotalOpenQuantity
      {
        public const string NAME = "TotalOpenQuantity";
      }
      public static class TotalPrice
      {
        public const string NAME = "TotalPrice";
      }
      public static class TotalQuantity
      {
        public const string NAME = "TotalQuantity";
      }
      public static class TotalVolume
      {
        public const string NAME = "TotalVolume";
      }
      public static class TotalVolumeInMM
      {
        public const string NAME = "TotalVolumeInMM";
      }
      public static class TotalWeight
      {
        public const string NAME = "TotalWeight";
      }
      public static class TotalWeightInMG
      {
        public const string NAME = "TotalWeightInMG";
      }
      public static class Uom
      {
        public const string NAME = "Uom";
      }
      public static class VolumePerUnit
      {
        public const string NAME = "VolumePerUnit";
      }
      public static class WeightPerUnit
      {
        public const string NAME = "WeightPerUnit";
      }
    }
  }
}
