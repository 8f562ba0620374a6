namespace Fensanix.Foundation.WinGui
{
    /// <summary>
    /// Named text styles for labels; the order sets each member's underlying value.
    /// </summary>
    public enum LabelStyle
    {
        Big,

        BigBold,
     
        Normal,

        Small,

        SmallBold,

        SmallBoldOrange,

        SmallBoldRed,

        SmallDimmed,

        TinyDimmed,

        VerySmall,

        VerySmallBold,

        CondensedMainInfo,

        ListHeader, 

        MainInstructions,
    }
}
