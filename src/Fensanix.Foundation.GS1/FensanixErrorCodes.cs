namespace Fensanix.Foundation.GS1
{
  /// <summary>
  /// These GS1 codes use the 51000 range, so they cannot collide with the general
  /// Fensanix.Foundation codes.
  /// </summary>
  public static class FensanixErrorCodes
  {
    public const int ApplicationIdentifierNotSupported = 51000;
    public const int UnexpectedStringFormat = 51001;
    public const int InvalidChecksum = 51002;
    public const int UnexpectedDateTimeStringFormat = 51003;
    public const int UnexpectedIntFormat = 51004;
    public const int UnexpectedDecimalFormat = 51005;
    public const int InvalidBarcode = 51006;
    public const int InvalidApplicationIdentifierValue = 51007;
    public const int BracketInBarcode = 51008;
  }
}
