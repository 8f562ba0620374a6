/*
 * Pallet packing choices as powers of two; zero is not a member.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public enum TordeniaPalletPackingTypes
    {
        Pallet = 1,
        MultiplePallet = 2,
        PalletMultipleCarton = 4,
        AskUser = 8
    }
}
