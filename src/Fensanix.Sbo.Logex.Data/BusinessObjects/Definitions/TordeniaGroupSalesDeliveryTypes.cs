/*
 * Delivery grouping choices as powers of two; zero is not a member.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public enum TordeniaGroupSalesDeliveryTypes
    {
        GroupDelivery = 1,
        DoNotGroupDelivery = 2,
        TakeSettingFromCompany = 4
    }
}
