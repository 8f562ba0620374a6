/*
 * Names the SELNERIO Trans O Flex view and its twenty columns as constants, and each column NAME
 * equals its class name. SboSalesDeliveryInterfaceSELNERIO.ExportAll reads its recordset through
 * literal strings that match sixteen of these names, not through these constants. Renaming a
 * constant here is therefore not carried over there.
 */
namespace Fensanix.Sbo.Logex.SELNERIO.ViewObjects.Definitions
{
  public static class TordeniaTransOFlexViewDefinitionSELNERIO
  {
    #region Constants, Enums & Structs

    public const string NAME = "TORDENIA_SELNERIO_TRANS_O_FLEX";
    public const string DESCR = "The Trans O Flex view for SELNERIO";

    public static class Columns
    {
      
      /// <summary>
      /// CardCode, Country, DocDate and DocEntry are the four columns that ExportAll does not read.
      /// </summary>
      public static class CardCode
      {
        public const string NAME = "CardCode";
      }

      public static class City
      {
        public const string NAME = "City";
      }

      public static class Country
      {
        public const string NAME = "Country";
      }

      public static class CountryPrefix
      {
        public const string NAME = "CountryPrefix";
      }

      public static class DeliveryNumber
      {
        public const string NAME = "DeliveryNumber";
      }

      public static class DeliveryType
      {
        public const string NAME = "DeliveryType";
      }

      public static class DocDate
      {
        public const string NAME = "DocDate";
      }

      public static class DocEntry
      {
        public const string NAME = "DocEntry";
      }

      public static class ExtraComment
      {
        public const string NAME = "ExtraComment";
      }

      public static class Name1
      {
        public const string NAME = "Name1";
      }

      public static class Name2
      {
        public const string NAME = "Name2";
      }

      public static class NumAtCard
      {
        public const string NAME = "NumAtCard";
      }

      public static class NumberOfColli
      {
        public const string NAME = "NumberOfColli";
      }

      public static class NumberOfHalfPallets
      {
        public const string NAME = "NumberOfHalfPallets";
      }

      public static class NumberOfPallets
      {
        public const string NAME = "NumberOfPallets";
      }

      /// <summary>
      /// ExportAll reads this as a double, rounds it to an integer and writes it into a 7-character
      /// field, so 12345678 becomes 1234567.
      /// </summary>
      public static class RemboursInCent
      {
        public const string NAME = "RemboursInCent";
      }

      public static class Street
      {
        public const string NAME = "Street";
      }

      public static class StreetNo
      {
        public const string NAME = "StreetNo";
      }

      /// <summary>
      /// ExportAll rounds this to an integer for a 5-character field, so 123456 is cut to 12345.
      /// </summary>
      public static class TotalWeight
      {
        public const string NAME = "TotalWeight";
      }

      public static class ZipCode
      {
        public const string NAME = "ZipCode";
      }
    }

    #endregion
  }
}
