/*
 * Defines the permission codes for the SELNERIO purchase order popup and for price agreement
 * generation.
 */
namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions
{
  public static class TordeniaUserPermissionCodes
  {
    public const string SELNERIO_PURCHASE_ORDER_POPUP = "TORDENIA_SELNERIO_POP";
    public const string SELNERIO_GENERATE_PRICE_AGREEMENT = "TORDENIA_SELNERIO_GPA";
  }
}
