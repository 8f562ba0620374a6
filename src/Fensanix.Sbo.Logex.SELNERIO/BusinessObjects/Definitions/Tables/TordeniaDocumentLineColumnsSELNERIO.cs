/*
 * Holds the definitions of six SELNERIO user fields on document lines, each as a nested class
 * giving the field's name, short and long description, type, size and subtype. All six are floats
 * of size 11. Five use the Percentage subtype, and PricePerThousand uses Price instead.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions.Tables
{
  /// <summary>
  /// Derives from the Data project's TordeniaDocumentLineColumns, so these nested definitions sit
  /// beside the inherited ones. A nested class with the same name as an inherited one would hide
  /// it.
  /// </summary>
  public class TordeniaDocumentLineColumnsSELNERIO : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaDocumentLineColumns
  {
    #region Constants, Enums & Structs

    public static class ExtraCosts
    {
      public const string NAME = "U_TORDENIA_SELNERIO_EXCO";
      public const string DESCR = "Extra cost %";
      public const string LONG_DESCR = "The extra costs %";
      public const SboFieldType TYPE = SboFieldType.Float;
      public const int SIZE = 11;
      public const SboFieldSubType SUB_TYPE = SboFieldSubType.Percentage;
    }

    public static class TransportCosts
    {
      public const string NAME = "U_TORDENIA_SELNERIO_TRCO";
      public const string DESCR = "Transport cost %";
      public const string LONG_DESCR = "The transport costs %";
      public const SboFieldType TYPE = SboFieldType.Float;
      public const int SIZE = 11;
      public const SboFieldSubType SUB_TYPE = SboFieldSubType.Percentage;
    }

    public static class Discount
    {
      public const string NAME = "U_TORDENIA_SELNERIO_DISC";
      public const string DESCR = "Discount";
      public const string LONG_DESCR = "The discount";
      public const SboFieldType TYPE = SboFieldType.Float;
      public const int SIZE = 11;
      public const SboFieldSubType SUB_TYPE = SboFieldSubType.Percentage;
    }

    public static class DiscountAdditionalCosts
    {
      public const string NAME = "U_TORDENIA_SELNERIO_ADDDISC";
      public const string DESCR = "Meerprijs %";
      public const string LONG_DESCR = "The discount";
      public const SboFieldType TYPE = SboFieldType.Float;
      public const int SIZE = 11;
      public const SboFieldSubType SUB_TYPE = SboFieldSubType.Percentage;
    }

    public static class Surcharge
    {
      public const string NAME = "U_TORDENIA_SELNERIO_SURC";
      public const string DESCR = "Surcharge";
      public const string LONG_DESCR = "The surcharge";
      public const SboFieldType TYPE = SboFieldType.Float;
      public const int SIZE = 11;
      public const SboFieldSubType SUB_TYPE = SboFieldSubType.Percentage;
    }

    /// <summary>
    /// This is the one field here with the Price subtype rather than Percentage.
    /// </summary>
    public static class PricePerThousand
    {
      public const string NAME = "U_TORDENIA_SELNERIO_PRTH";
      public const string DESCR = "Prijs per 1000";
      public const string LONG_DESCR = "Prijs per 1000";
      public const SboFieldType TYPE = SboFieldType.Float;
      public const int SIZE = 11;
      public const SboFieldSubType SUB_TYPE = SboFieldSubType.Price;
    }
    #endregion
  }
}
