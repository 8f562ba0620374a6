/*
 * Defines the object type code for SELNERIO purchase prices as one string constant.
 */
namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions
{
  public static class TordeniaObjectTypesSELNERIO
  {
    #region Constants, Enums & Structs

    public const string TordeniaPurchasePricesSELNERIO = "TORDENIA_SELNERIO_PUPR";

    #endregion
  }
}
