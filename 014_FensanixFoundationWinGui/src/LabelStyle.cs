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

        /// <summary>Other name of SmallBold, used by the table views.</summary>
        BoldText = SmallBold,

        /// <summary>Other name of SmallDimmed, used by the table views.</summary>
        LightText = SmallDimmed,
    }
}
