namespace Fensanix.Foundation.WinGui
{
    /// <summary>
    /// Named styles for transparent labels; Normal is 0 and so the default value.
    /// </summary>
    public enum TransparentLabelStyle
    {
        Normal = 0,

        Small,

        SmallDimmed,

        SmallBold,

        Big, 

        BigBold,

        CondensedMainInfo,
        
        SmallBoldRed, 

        VerySmallBold,

        VerySmall,

        SmallBoldGreen,

        TinyDimmed,

        /// <summary>Other name of SmallBold.</summary>
        BoldText = SmallBold
    }
}
