/*
 * Enumerates whether a catch-weight item is priced per piece or by weight.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    [Flags]
    public enum TordeniaCatchWeightPriceCalculation : int
    {
        PriceByPiece = 1,
        PriceByWeight = 2,
    }
}
