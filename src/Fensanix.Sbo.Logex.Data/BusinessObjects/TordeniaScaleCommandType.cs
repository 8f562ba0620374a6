using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [Flags]
    public enum TordeniaScaleCommandType : int
    {
        /// <summary>
        /// Sequential command codes: commands 0 to 2 correspond to replies 3 to 5 in the same
        /// order.
        /// </summary>
        GetWeight = 0,
        SetTare = 1,
        SetZero = 2,
        WeightReturn = 3,
        TareReturn = 4,
        ZeroReturn = 5,
        /// <summary>
        /// Formats that read the item code and the piece count shown on the scale's display.
        /// </summary>
        ItemCodeFromDisplay = 6,
        PiecesCountFromDisplay = 7
    }
}
