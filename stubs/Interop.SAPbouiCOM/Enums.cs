// Stand-in for the ERP client's UI API: the enumerations of the UI API.
// Values follow the numbers the project's own enums mirror (SboItemEventType, SboFormMode,
// SboConditionOperation, SboControlType, AppEventTypes, SboStatusBarMessageTime/Type,
// SboPrintEventType, SboConditionReleationship, SboDataTableColumnType,
// SboUserDataSourceDataType, SboMatrixSelectionMode, SboBusinessObjectType), so casts between
// the two keep their meaning.

namespace SAPbouiCOM
{
    /// <summary>
    /// The stub lists only these event types. The UI API's BoEventTypes has more, such as
    /// et_GRID_SORT, so casting a number that is not named here gives an unnamed value.
    /// </summary>
    public enum BoEventTypes
    {
        et_ALL_EVENTS = -1,
        et_ITEM_PRESSED = 1,
        et_KEY_DOWN = 2,
        et_GOT_FOCUS = 3,
        et_LOST_FOCUS = 4,
        et_COMBO_SELECT = 5,
        et_CLICK = 6,
        et_DOUBLE_CLICK = 7,
        et_MATRIX_LINK_PRESSED = 8,
        et_MATRIX_COLLAPSE_PRESSED = 9,
        et_VALIDATE = 10,
        et_MATRIX_LOAD = 11,
        et_DATASOURCE_LOAD = 12,
        et_FORM_LOAD = 16,
        et_FORM_UNLOAD = 17,
        et_FORM_ACTIVATE = 18,
        et_FORM_DEACTIVATE = 19,
        et_FORM_CLOSE = 20,
        et_FORM_RESIZE = 21,
        et_FORM_KEY_DOWN = 22,
        et_FORM_MENU_HILIGHT = 23,
        et_PRINT = 24,
        et_PRINT_DATA = 26,
        et_CHOOSE_FROM_LIST = 27,
        et_RIGHT_CLICK = 28,
        et_MENU_CLICK = 32,
        et_FORM_DATA_ADD = 33,
        et_FORM_DATA_UPDATE = 34,
        et_FORM_DATA_DELETE = 35,
        et_FORM_DATA_LOAD = 36,
        et_FORM_VISIBLE = 97
    }

    public enum BoAppEventTypes
    {
        aet_ShutDown = 64,
        aet_CompanyChanged = 65,
        aet_LanguageChanged = 66,
        aet_ServerTerminition = 67
    }

    public enum BoPrintEventTypes
    {
        pet_Print = 90,
        pet_Preview = 91
    }

    public enum BoProgressBarEventTypes
    {
        pbet_ProgressBarCreate = 0,
        pbet_ProgressBarRelease = 1,
        pbet_ProgressBarStop = 2
    }

    public enum BoFormMode
    {
        fm_FIND_MODE = 0,
        fm_OK_MODE = 1,
        fm_UPDATE_MODE = 2,
        fm_ADD_MODE = 3,
        fm_VIEW_MODE = 4,
        fm_PRINT_MODE = 5
    }

    /// <summary>Bit mask of form modes used by auto-managed item attributes.</summary>
    public enum BoAutoFormMode
    {
        afm_All = -1,
        afm_Ok = 1,
        afm_Add = 2,
        afm_Find = 4,
        afm_View = 8,
        afm_Update = 16
    }

    public enum BoAutoManagedAttr
    {
        ama_Visible = 0,
        ama_Editable = 1,
        ama_Size = 2
    }

    public enum BoModeVisualBehavior
    {
        mvb_False = 0,
        mvb_True = 1,
        mvb_Default = 2
    }

    public enum BoFormModality
    {
        fm_None = 0,
        fm_Modal = 1
    }

    public enum BoFormItemTypes
    {
        it_BUTTON = 4,
        it_STATIC = 8,
        it_EDIT = 16,
        it_FOLDER = 99,
        it_RECTANGLE = 100,
        it_ACTIVE_X = 102,
        it_PANE_COMBO_BOX = 104,
        it_COMBO_BOX = 113,
        it_LINKED_BUTTON = 116,
        it_PICTURE = 117,
        it_EXTEDIT = 118,
        it_CHECK_BOX = 121,
        it_OPTION_BUTTON = 122,
        it_MATRIX = 127,
        it_GRID = 128,
        it_BUTTON_COMBO = 129
    }

    public enum BoButtonTypes
    {
        bt_Caption = 0,
        bt_Picture = 1
    }

    public enum BoCellClickType
    {
        ct_Regular = 1,
        ct_Double = 2
    }

    public enum BoConditionOperation
    {
        co_NONE = 0,
        co_EQUAL = 1,
        co_GRATER_THAN = 2,
        co_LESS_THAN = 3,
        co_GRATER_EQUAL = 4,
        co_LESS_EQUAL = 5,
        co_NOT_EQUAL = 6,
        co_CONTAIN = 7,
        co_NOT_CONTAIN = 8,
        co_START = 9,
        co_END = 10,
        co_BETWEEN = 11,
        co_NOT_BETWEEN = 12,
        co_IS_NULL = 13,
        co_NOT_NULL = 14
    }

    public enum BoConditionRelationship
    {
        cr_NONE = 0,
        cr_AND = 98,
        cr_OR = 99
    }

    public enum BoCreatableObjectType
    {
        cot_FormCreationParams = 0,
        cot_MenuCreationParams = 1,
        cot_ChooseFromListCreationParams = 2
    }

    public enum BoDataTableXmlSelect
    {
        dxs_All = 0,
        dxs_DataOnly = 1
    }

    public enum BoMatrixXmlSelect
    {
        mxs_All = 0
    }

    /// <summary>Data types of user data sources, in the order of SboUserDataSourceDataType.</summary>
    public enum BoDataType
    {
        dt_LONG_NUMBER = 0,
        dt_SHORT_NUMBER = 1,
        dt_QUANTITY = 2,
        dt_PRICE = 3,
        dt_RATE = 4,
        dt_MEASURE = 5,
        dt_SUM = 6,
        dt_PERCENT = 7,
        dt_LONG_TEXT = 8,
        dt_SHORT_TEXT = 9,
        dt_DATE = 10
    }

    /// <summary>Field types of data table columns, with the numbers of SboDataTableColumnType.</summary>
    public enum BoFieldsType
    {
        ft_NotDefined = 0,
        ft_AlphaNumeric = 1,
        ft_Integer = 2,
        ft_Text = 3,
        ft_Date = 4,
        ft_Float = 5,
        ft_ShortNumber = 6,
        ft_Quantity = 7,
        ft_Price = 8,
        ft_Rate = 9,
        ft_Measure = 10,
        ft_Sum = 11,
        ft_Percent = 12
    }

    public enum BoFontStyle
    {
        fs_Plain = 0,
        fs_Bold = 1
    }

    public enum BoGridColumnType
    {
        gct_EditText = 0,
        gct_ComboBox = 1,
        gct_CheckBox = 2
    }

    public enum BoGridSortType
    {
        gst_Ascending = 0,
        gst_Descending = 1
    }

    public enum BoLanguages
    {
        ln_Hebrew = 1,
        ln_Spanish_Ar = 2,
        ln_English = 3,
        ln_Polish = 5,
        ln_English_Sg = 6,
        ln_Spanish_Pa = 7,
        ln_English_Gb = 8,
        ln_German = 9,
        ln_Serbian = 10,
        ln_Danish = 11,
        ln_Norwegian = 12,
        ln_Italian = 13,
        ln_Hungarian = 14,
        ln_Chinese = 15,
        ln_Dutch = 16,
        ln_Finnish = 17,
        ln_Greek = 18,
        ln_Portuguese = 19,
        ln_Swedish = 20,
        ln_English_Cy = 21,
        ln_French = 22,
        ln_Spanish = 23,
        ln_Russian = 24,
        ln_Spanish_La = 25,
        ln_Czech_Cz = 26,
        ln_Slovak_Sk = 27,
        ln_Korean_Kr = 28,
        ln_Portuguese_Br = 29,
        ln_Japanese_Jp = 30,
        ln_Turkish_Tr = 31,
        ln_Arabic = 32,
        ln_Ukrainian_Ua = 33,
        ln_TrdtnlChinese_Hk = 35
    }

    /// <summary>Linked object types, with the numbers of SboBusinessObjectType.</summary>
    public enum BoLinkedObject
    {
        /// <summary>
        /// Only items are named here, whereas the UI API's BoLinkedObject names many linked object
        /// types, such as business partners.
        /// </summary>
        lf_Items = 4
    }

    /// <summary>Selection modes, in the order of SboMatrixSelectionMode and SboGridSelectionMode.</summary>
    public enum BoMatrixSelect
    {
        ms_None = 0,
        ms_Auto = 1,
        ms_Single = 2,
        ms_NotSupported = 3
    }

    public enum BoMatrixLayoutType
    {
        mlt_Normal = 0
    }

    public enum BoMenuType
    {
        mt_STRING = 1,
        mt_POPUP = 2
    }

    /// <summary>Status bar message times, with the numbers of SboStatusBarMessageTime.</summary>
    public enum BoMessageTime
    {
        bmt_Short = 5,
        bmt_Medium = 20,
        bmt_Long = 50
    }

    /// <summary>
    /// The UI API also has smt_None, with the number 0, which this stub leaves out, so 0 cast to
    /// this type matches no named member.
    /// </summary>
    public enum BoStatusBarMessageType
    {
        smt_Warning = 1,
        smt_Error = 2,
        smt_Success = 3
    }

    public enum BoOrderType
    {
        ot_RowOrder = 0,
        ot_SelectionOrder = 1
    }

    public enum BoSearchKey
    {
        psk_Index = 0,
        psk_ByValue = 1,
        psk_ByDescription = 2
    }
}
