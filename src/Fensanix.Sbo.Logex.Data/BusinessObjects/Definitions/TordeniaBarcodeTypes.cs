/*
 * Enumerates the barcode kinds, numbered 1 to 3, as an integer-backed enum.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    [Flags]
    public enum TordeniaBarcodeTypes : int
    {
        GTIN = 1,
        Free = 2,
        VariableGTIN = 3,
    }
}
