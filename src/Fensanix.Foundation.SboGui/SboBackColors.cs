/*
 * Ten named background colour schemes, stored as the int values 0 through 9.
 */
namespace Fensanix.Foundation.SboGui
{
    public enum SboBackColors : int
    {
        Combined = 0,
        Classic = 1,
        CoolGray = 2,
        Violet = 3,
        Turquoise = 4,
        Mint = 5,
        Lemon = 6,
        Cream = 7,
        Pink = 8,
        Coffee = 9
    }
}
