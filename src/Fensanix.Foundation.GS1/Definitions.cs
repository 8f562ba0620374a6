/*
 * Names the appSettings key behind BarcodeHelper's Code 128 switch.
 */
namespace Fensanix.Foundation.GS1
{
  public static class Definitions
  {
    public const string PARSE_CODE128_AS_GS1_BARCODE = "Fensanix.Barcode.ParseCode128AsGS1";
  }
}
