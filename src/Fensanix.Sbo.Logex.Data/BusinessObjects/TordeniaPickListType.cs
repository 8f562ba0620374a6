namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

    /// <summary>
    /// Business object for Fensanix picklist types.
    /// </summary>
    [SboTableDefinition("@TORDENIA_PLTY", "Fensanix PickList types.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_PLTY", "Fensanix PickList types.", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaPickListType
    {
        #region fields

        /// <summary>
        /// These fields hold the stored "Y"/"N" text for the properties that map them to bool; any
        /// other value, including null, reads back as false.
        /// </summary>
        string m_useForPicking, m_useForAdHocPicking, m_useForZonePicking, m_useForMultiPicking, m_printAfterItemPicked;

        #endregion

        #region properties
        /// <summary>
        /// The code of the row.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        /// <summary>
        /// The name of the row.
        /// </summary>
        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// Identifies if this entry's picklist can be split into split picklist based on item pick type.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_ASUP", "Split PL on item pick type?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public bool
        AllowSplitUpBasedOnItemPickType { get; set;
        }

        /// <summary>
        /// Identifies if this entry's picklist can be split into split picklist based on item pick type.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_ASU2", "Split PL on item pick type 2?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public bool
        AllowSplitUpBasedOnItemPickType2 { get; set; }

        /// <summary>
        /// Picklist type used for full-pallet picklist split.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_FullPalletPLTY", "Full-pallet PickList Type (split picklist)", SboFieldType.Alpha, 50)]
        [SboUserDefinedObjectField(true, true)]
        public string SplitPickListFullPalletPickListType { get; set; }

        /// <summary>
        /// Picklist type used for item-pick picklist split.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_ItemPickPLTY", "Item-pick PickList Type (split picklist)", SboFieldType.Alpha, 50)]
        [SboUserDefinedObjectField(true, true)]
        public string SplitPickListItemPickPickListType { get; set; }

        /// <summary>
        /// Identifies if after this entry picking the picklist is in status picked right away
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_ASSP", "Always status picked?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public bool
        AlwaysSetToStatusPickedAfterPicking { get; set; }

        /// <summary>
        /// The dimension prompts have no DefaultValue and are not mandatory, unlike the Sub SSCC
        /// prompts further down, so existing rows may hold no value here.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_AWGT", "Ask weight?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof( SboBooleanConvertor ))]
        [SboUserDefinedObjectField( true, true )]
        public bool AskWeight { get; set; }

        [SboColumnDefinition("U_TORDENIA_ALEN", "Ask length?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField( true, true )]
        public bool AskLength { get; set; }

        [SboColumnDefinition("U_TORDENIA_AWID", "Ask width?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField( true, true )]
        public bool AskWidth { get; set; }

        [SboColumnDefinition("U_TORDENIA_AHEI", "Ask height?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField( true, true )]
        public bool AskHeight { get; set; }

        /// <summary>
        /// Identifies the picklist types that can be used for Production.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PROD", "Use for Production?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public bool UseForProduction { get; set; }

        /// <summary>
        /// Identifies the picklist types that can be used for Picking.
        /// </summary>
        [SboColumnDefinition( "U_UseForPicking", "Use for picking", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "Y", IsMandatory = true, SboBOColumnConverterType = typeof( SboBooleanConvertor ) )]
        [SboUserDefinedObjectField( true, true )]
        public bool UseForPicking
        {
            // A new instance has a null field, so UseForPicking reads false until it is set, even
            // though the column defaults to "Y" in the database.
            get
            {
                // Only an exact uppercase "Y" counts as true; "y" or "N" both give false.
                return "Y".Equals(m_useForPicking) ? true : false;
            }
            set
            {
                // Writing always normalises to "Y" or "N", so a value once set can never return to
                // null.
                m_useForPicking = value ? "Y" : "N";

            }
        }

        /// <summary>
        /// Identifies the picklist types that can be used for Ad Hoc Picking.
        /// </summary>
        [SboColumnDefinition("U_UseForAdHocPicking", "Use for Ad hoc Picking", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "Y", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public bool UseForAdhocPicking
        {
            // Same rule as UseForPicking: an unset instance reads false even though the column
            // default is "Y".
            get
            {
                // The comparison is case-sensitive, so only "Y" enables ad hoc picking.
                return "Y".Equals( m_useForAdHocPicking ) ? true : false;
            }
            set
            {
                m_useForAdHocPicking = value ? "Y" : "N";
            }
        }

        /// <summary>
        /// Identifies the picklist types that can be used for Zone Picking.
        /// </summary>
        [SboColumnDefinition("U_UseForZonePicking", "Use for Zone Picking", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "Y", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public bool UseForZonePicking
        {
            // An unset instance reads false here too, despite the column default of "Y".
            get
            {
                // Null or any text other than "Y" turns zone picking off.
                return "Y".Equals(m_useForZonePicking) ? true : false;
            }
            set
            {
                m_useForZonePicking = value ? "Y" : "N";
            }
        }

        /// <summary>
        /// Identifies the picklist types that can be used for Multi Picking.
        /// </summary>
        [SboColumnDefinition("U_UseForMultiPicking", "Use for Multi Picking", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "Y", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public bool UseForMultiPicking
        {
            // A new instance reads false until set, while the database default for the column is
            // "Y".
            get
            {
                // Null or any text other than "Y" turns multi picking off.
                return "Y".Equals(m_useForMultiPicking) ? true : false;
            }
            set
            {
                m_useForMultiPicking = value ? "Y" : "N";
            }
        }

        /// <summary>
        /// Identifies the number of pallets.
        /// </summary>
        [SboColumnDefinition("U_NumberOfPallets", "Number of pallets", SboFieldType.Numeric, 10, SboFieldSubType.None, DefaultValue="0", IsMandatory=true)]
        [SboUserDefinedObjectField(true, true)]
        public int NumberOfPallets { get; set; }

        /// <summary>
        /// Identifies if during picking after scanning the SSCC, the user can refine the weight of the SSCC's contents.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_AWGS", "Ask weight Sub SSCC?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true, DefaultValue = "N")]
        [SboUserDefinedObjectField(true, true)]
        public bool AskWeightSubSSCC { get; set; }

        /// <summary>
        /// Identifies if during picking after scanning the SSCC, the user can refine the height of the SSCC's contents.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_AHES", "Ask height Sub SSCC?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true, DefaultValue = "N")]
        [SboUserDefinedObjectField(true, true)]
        public bool AskHeightSubSSCC { get; set; }

        /// <summary>
        /// Identifies if during picking after scanning the SSCC, the user can refine the width of the SSCC's contents.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_AWIS", "Ask width Sub SSCC?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true, DefaultValue = "N")]
        [SboUserDefinedObjectField(true, true)]
        public bool AskWidthSubSSCC { get; set; }

        /// <summary>
        /// Identifies if during picking after scanning the SSCC, the user can refine the length of the SSCC's contents.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_ALES", "Ask length Sub SSCC?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true, DefaultValue = "N")]
        [SboUserDefinedObjectField(true, true)]
        public bool AskLengthSubSSCC { get; set; }

        /// <summary>
        /// Defines whether this picklist type is intended to be used for packing in the Fensanix Cash Register.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_UCRP", "Use for Cash register packing?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public bool UseForCashRegisterPacking { get; set; }

        /// <summary>
        /// Defines whether this picklist type will automatically print after an item is picked
        /// </summary>
        [SboColumnDefinition( "U_PrintAftItemPicked", "Print after item picked", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", IsMandatory = true, SboBOColumnConverterType = typeof( SboBooleanConvertor ) )]
        [SboUserDefinedObjectField( true, true )]
        public bool PrintAfterItemPicked
        {
            // The column default is "N", so here the false reading of an unset instance matches
            // the database default.
            get
            {
                // Only "Y" turns printing on; a null field reads false.
                return "Y".Equals(m_printAfterItemPicked) ? true : false;
            }
            set
            {
                m_printAfterItemPicked = value ? "Y" : "N";
            }
        }

        /// <summary>
        /// Defines the number of picking lists combined in one wave
        /// </summary>
        [SboColumnDefinition("U_NumOfPlPerWave", "Num of PL per Wave", SboFieldType.Numeric, 10, SboFieldSubType.None, DefaultValue="0", IsMandatory=true)]
        [SboUserDefinedObjectField(true, true)]
        public int NumOfPlPerWave { get; set; }
        #endregion
    }
}
