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

        /// <summary>Other names of Big, used by the SlimScreen screens.</summary>
        BasicBlack16 = Big,
        DataLarge = Big,
        LargeTextDefault = Big,
        ProductNumberDisplayer = Big,

        /// <summary>Other names of ListHeader, used by the SlimScreen screens.</summary>
        ColumnHeader = ListHeader,
        Header = ListHeader,
        HeaderColored = ListHeader,
        TableHeadLine = ListHeader,
        WindowHeader = ListHeader,

        /// <summary>Other names of Normal, used by the SlimScreen screens.</summary>
        Daily = Normal,
        Data = Normal,
        EditText = Normal,
        LabelC = Normal,
        MediumTextBlack = Normal,
        NormalBlackHalfMedium = Normal,
        RegularLeft = Normal,
        RegularRight = Normal,
        TransparentBackground = Normal,

        /// <summary>Other names of SmallBold, used by the SlimScreen screens.</summary>
        DefaultBold9 = SmallBold,
        Green = SmallBold,
        SubTitle = SmallBold,

        /// <summary>Other names of SmallBoldRed, used by the SlimScreen screens.</summary>
        ErrorMessage = SmallBoldRed,
        Red = SmallBoldRed,

        /// <summary>Other name of SmallBoldOrange, used by the SlimScreen screens.</summary>
        Gold = SmallBoldOrange,

        /// <summary>Other names of BigBold, used by the SlimScreen screens.</summary>
        H1TextBlock = BigBold,
        HeadingTitle = BigBold,
        Title = BigBold,
        TitleOne = BigBold,
        TitleTwo = BigBold,
        WarehouseTitle = BigBold,
    }
}
