/*
 * Static lookup that turns a free-stock serial number ordering code into a
 * FreeStockSerialNumberOrderBy value, with the caller supplying the fallback. It implements no
 * converter interface and works one way only, from code to enum.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    public static class TordeniaFreeStockSerialNumberOrderByConvertor
    {
        public static FreeStockSerialNumberOrderBy GetFreeStockOrderByParam(string freeStockSerialNumberOrderByCode, FreeStockSerialNumberOrderBy defaultOrderBy)
        {
            Validate.IsNotNull(freeStockSerialNumberOrderByCode, "freeStockSerialNumberOrderByCode");

            switch (freeStockSerialNumberOrderByCode)
            {
                case "DEFAULT":
                    return FreeStockSerialNumberOrderBy.Default;
                case "FIFO_SNAL":
                    return FreeStockSerialNumberOrderBy.FIFO_Serial_Alphanumeric;
            }

            // Matching is case-sensitive, so "fifo_snal" or an empty string returns
            // defaultOrderBy.
            return defaultOrderBy;
        }
    }
}
