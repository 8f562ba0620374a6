/*
 * Enumerates yes, no, or take-the-company-setting for checking returnable items.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public enum TordeniaCheckToAddReturnableItemsTypes
    {
        Yes = 1,
        No = 2,
        TakeSettingFromCompany = 4,
    }
}
