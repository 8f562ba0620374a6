/*
 * Translates a free-stock ordering code from the UI into the backend FreeStockOrderBy value,
 * aliased here as TordeniaOrderBy, and falls back to the caller's default for any code it does not
 * know. The single method tests the code against a fixed list of literals and returns on the first
 * match. Every literal is distinct, so the order of the tests does not change the result.
 */
using System.Linq;

using Fensanix.Foundation;
using TordeniaOrderBy = Fensanix.Sbo.Logex.Data.SearchParams.FreeStockOrderBy;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    /// <summary>
    /// Tordenia Free stock order by convertor from UI to Backend
    /// </summary>
    public static class TordeniaFreeStockOrderByConvertor
    {
        /// <summary>
        /// Gets the free stock order by parameter.
        /// </summary>
        /// <param name="freeStockOrderByCode">The free stock order by code.</param>
        /// <param name="defaultOrderBy">The default order by.</param>
        /// <returns>Free stock order by parameter</returns>
        public static TordeniaOrderBy GetFreeStockOrderByParam(string freeStockOrderByCode, TordeniaOrderBy defaultOrderBy)
        {
            // This check comes before any comparison. Without it, a null code would match nothing
            // and quietly return the default instead of reaching the validator.
            Validate.IsNotNull(freeStockOrderByCode, "freeStockOrderByCode");           

            // C# string equality is ordinal and case-sensitive, so "fefo" or " FEFO" match nothing
            // here and yield defaultOrderBy.
            if (freeStockOrderByCode == "FEFO")
            {
                return TordeniaOrderBy.FEFO;
            }

            if (freeStockOrderByCode == "FEFO_FullPallet_PickProduction")
            {
                return TordeniaOrderBy.FEFO_FullPallet_PickProduction;
            }

            if (freeStockOrderByCode == "FEFO_FullPalletBulkPickLocation")
            {
                return TordeniaOrderBy.FEFO_FullPalletBulkPickLocation;
            }

            if (freeStockOrderByCode == "FEFO_LUID_PickProduction")
            {
                return TordeniaOrderBy.FEFO_LUID_PickProduction;
            }

            if (freeStockOrderByCode == "FEFO_PickLocation")
            {
                return TordeniaOrderBy.FEFO_PickLocation;
            }

            if (freeStockOrderByCode == "FEFO_ITRI_PickLocation")
            {
                return TordeniaOrderBy.FEFO_ITRI_PickLocation;
            }

            if (freeStockOrderByCode == "FEFO_PickProduction")
            {
                return TordeniaOrderBy.FEFO_PickProduction;
            }

            if (freeStockOrderByCode == "FIFO")
            {
                return TordeniaOrderBy.FIFO;
            }

            if (freeStockOrderByCode == "LUID_PickProduction")
            {
                return TordeniaOrderBy.LUID_PickProduction;
            }

            if (freeStockOrderByCode == "LUID")
            {
                return TordeniaOrderBy.LUID;
            }

            // From here on, several codes differ from the enum names they map to. For example,
            // "BulkFullLuidBBDItri" gives BULK_FULL_LUID_BBD_ITRI and "QuantityLUID" gives
            // FIFO_Quantity_LUID, so keep each literal and its member paired when editing.
            if (freeStockOrderByCode == "BulkFullLuidBBDItri")
            {
                return TordeniaOrderBy.BULK_FULL_LUID_BBD_ITRI;
            }

            if (freeStockOrderByCode == "BulkFullLuidBBDItriLuid")
            {
                return TordeniaOrderBy.BULK_FULL_LUID_BBD_ITRI_LUID;
            }

            if (freeStockOrderByCode == "FIFO_SerialNumberAlpha")
            {
                return TordeniaOrderBy.FIFO_Serial_Alphanumeric;
            }

            if (freeStockOrderByCode == "QuantityLUID")
            {
                return TordeniaOrderBy.FIFO_Quantity_LUID;
            }

            if (freeStockOrderByCode == "CustomizedCode")
            {
                return TordeniaOrderBy.Customized_Code;
            }

            // Reached for an empty string or any unlisted code, and the caller's default is
            // returned unchanged.
            return defaultOrderBy;

        }

    }
}
