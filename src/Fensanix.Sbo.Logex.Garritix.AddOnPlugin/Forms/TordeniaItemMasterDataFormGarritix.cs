/*
 * Extends the open item master form (form type "150") at runtime instead of loading a layout of
 * its own. Initialize builds an XML "update" batch that adds a Characteristics tab, five sub-tabs
 * and a frame, and sends it through Parent.LoadBatchActions. It then looks up the created controls
 * to set pane ranges, grouping, data binding, localization keys and click handlers. The
 * Characteristics tab click opens the Motors sub-tab, and each sub-tab click moves the form to its
 * own pane level (211 to 215), while OnResize keeps the frame sized between the sub-tabs and the
 * OK button. The layout helpers stack labelled edit fields in columns from per-column tops seeded
 * by a static default that only Initialize sets, so they give sensible positions only after
 * Initialize has run.
 */
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.SboXml;

namespace Fensanix.Sbo.Logex.Garritix.AddOnPlugin.Forms
{
    /// <summary>
    /// Item master data form
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "150")]
    public class TordeniaItemMasterDataFormGarritix : SboForm
    {
        /// <summary>
        /// Class-wide logger, named from the declaring type found through reflection so every
        /// instance shares it.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Definitions

        /// <summary>
        /// UIDs, pixel offsets and pane levels shared by the XML build in Initialize and by the
        /// later Controls.Get lookups; a UID changed in one place must match the other, or the
        /// lookup will not find the item the batch created.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Name passed to SetDataBound for all five sub-tabs, so they bind to the same data
            /// source.
            /// </summary>
            public const string FOLDER_DATASET_NAME = "FolderDS";

            /// <summary>
            /// UIDs of controls that already exist on the form; Initialize reads their geometry to
            /// anchor the added items.
            /// </summary>
            public const string ITEM_CODE_EDIT_TEXT_ID = "5";
            public const string OK_BUTTON_ID = "1";
            public const string CANCEL_BUTTON_ID = "2";
            public const string ATTACHMENT_TAB_CONTROL_ID = "1320002069";

            /// <summary>
            /// Sub-tab spacing: the first sub-tab starts at left 10 and each later one is 100
            /// further right, giving 10, 110, 210, 310 and 410.
            /// </summary>
            public const int LEFT_SUB_TAB = 10;
            public const int LEFT_SUB_TAB_ADDITION = 100;
            /// <summary>
            /// Sub-tabs sit 20 pixels below the Characteristics tab top, and the frame sits another
            /// 20 below the sub-tabs.
            /// </summary>
            public const int SUB_TAB_TOP_ADDITION = 20;
            /// <summary>
            /// Frame width is the form width minus 35, so a 600-pixel form gives a 565-pixel frame.
            /// </summary>
            public const int SUB_TAB_WIDTH_SUBSTRACTION = 35;
            /// <summary>
            /// Frame height is the OK button top minus 35 minus the sub-tab top. With the button at
            /// 500 and the sub-tabs at 120, that gives 345.
            /// </summary>
            public const int SUB_TAB_HEIGHT_SUBSTRACTION = 35;
            public const int SUB_TAB_LEFT_CONTROL = 5;

            public const int MAX_ITEMS_IN_FIRST_COLUMN = 20;

            /// <summary>
            /// EXTRA_LEFT is the horizontal step between item columns used by GetLeftValueTab:
            /// column 0 starts at 5 and column 1 at 415.
            /// </summary>
            public const int BUTTON_SPACER = 7;
            public const int EXTRA_LEFT = 410;
            /// <summary>
            /// Each call to a GetNextTopValue helper moves its column down by this many pixels.
            /// </summary>
            public const int VERTICAL_SPACE_BETWEEN_ITEMS = 15;

            /// <summary>
            /// Height shared by each label and edit field that AddStaticTextAndEditField creates.
            /// </summary>
            public const int HEIGHT_EDIT_FIELD = 14;

            /// <summary>
            /// Labels start 10 pixels into their column, so a label's width is leftEdit minus 10
            /// and it ends where the edit field begins.
            /// </summary>
            public const int LEFT_STATIC_TEXT = 10;

            /// <summary>
            /// Default edit field offset and width used by the shorter AddStaticTextAndEditField
            /// overload: the field spans left+225 to left+400.
            /// </summary>
            public const int LEFT_EDIT_FIELD = 225;
            public const int WIDTH_EDIT_FIELD = 175;

            /// <summary>
            /// UIDs of the added tab controls. folder_Click compares the same literal strings in
            /// its switch, so a rename here must be repeated there.
            /// </summary>
            public const string GARRITIX_CHARACTERISTICS_TAB_CONTROL_ID = "TORDENIA_TAB10";
            public const string FENSANIX_GARRITIX_SUBTAB_MOTORS_CONTROL_ID = "TORDENIA_TAB11";
            public const string FENSANIX_GARRITIX_SUBTAB_AUTOMATION_CONTROL_ID = "TORDENIA_TAB12";
            public const string FENSANIX_GARRITIX_SUBTAB_ENERGY_CONTROL_ID = "TORDENIA_TAB13";
            public const string FENSANIX_GARRITIX_SUBTAB_PAINT_CONTROL_ID = "TORDENIA_TAB14";
            public const string FENSANIX_GARRITIX_SUBTAB_TRANSANDDISTR_CONTROL_ID = "TORDENIA_TAB15";

            /// <summary>
            /// Pane level shown by each sub-tab, from Motors (211) to the transport and
            /// distribution tab (215).
            /// </summary>
            public const int FENSANIX_PANE_MOTORS_SUB_LEVEL_VALUE = 211;
            public const int FENSANIX_PANE_AUTOMATION_SUB_LEVEL_VALUE = 212;
            public const int FENSANIX_PANE_ENERGY_SUB_LEVEL_VALUE = 213;
            public const int FENSANIX_PANE_PAINT_SUB_LEVEL_VALUE = 214;
            public const int FENSANIX_PANE_TRANSANDDISTR_SUB_LEVEL_VALUE = 215;

            /// <summary>
            /// Pane range given to every sub-tab and to the frame, so they stay visible on any pane
            /// from 210 to 215 and are hidden on all other panes.
            /// </summary>
            public const int FENSANIX_PANE_LEVEL_FROM_VALUE = 210;
            public const int FENSANIX_PANE_LEVEL_TO_VALUE = 215;

            /// <summary>
            /// UID of the frame drawn around the sub-tab content.
            /// </summary>
            public const string FENSANIX_GARRITIX_SUBTAB_RECTANGLE_ID = "TORDENIA_GRP10";

            #region Static Text And Edit Fields

            /// <summary>
            /// Label and edit field UID pair, in the shape AddStaticTextAndEditField takes.
            /// </summary>
            public const string GARRITIX_STATIC_TEXT_ID = "TORDENIA_0301";
            public const string GARRITIX_EDIT_TEXT_ID = "TORDENIA_0302";

            #endregion
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Item code edit text element of the form
        /// </summary>
        private SboEditText m_itemCodeEditText;

        /// <summary>
        /// Characteristics tab element of the form
        /// </summary>
        private SboTabControl m_characteristicsTabControl;

        /// <summary>
        /// Sub tab motor controls of the form
        /// </summary>
        private SboTabControl m_subTabMotorsControl;

        /// <summary>
        /// Sub tab automation controls element of the form
        /// </summary>
        private SboTabControl m_subTabAutomationControl;

        /// <summary>
        /// Sub-tab wrappers, assigned in Initialize after the batch load, then read by folder_Click
        /// and OnResize.
        /// </summary>
        private SboTabControl m_subTabEnergyControl;

        private SboTabControl m_subTabPaintControl;

        private SboTabControl m_subTabTransAndDistrControl;

        /// <summary>
        /// Row items top pixel value for the purchase tab.
        /// </summary>
        private Dictionary<int, int> m_topPur = new Dictionary<int, int>();

        /// <summary>
        /// Next top pixel per column for the Motors rows. It is seeded and advanced the same way as
        /// m_topPur, but kept separate, so each tab stacks its rows on its own.
        /// </summary>
        private Dictionary<int, int> m_topMotors = new Dictionary<int, int>();

        /// <summary>
        /// Top default pixel value for the first row item in a tab.
        /// </summary>
        private static int s_topDefault;

        /// <summary>
        /// Attachment tab control element of the form
        /// </summary>
        private SboTabControl m_attachmentTabControl;

        /// <summary>
        /// Frame placed around the sub-tab content, set with pane range 210 to 215 in Initialize
        /// and repositioned on every resize.
        /// </summary>
        private SboRectangle m_grpRectangle;

        /// <summary>
        /// The OK button's top sets the frame's bottom edge, both when it is built and in OnResize.
        /// </summary>
        private SboButton m_okButton;
        private SboButton m_cancelButton;

        /// <summary>
        /// The data source for the item table:
        /// </summary>
        private SboDBDataSource m_itemDBDataSource;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaItemMasterDataFormGarritix"/> class.
        /// </summary>
        /// <param name="parent">
        /// The parent.
        /// </param>
        /// <param name="formUID">
        /// The form unique identifier.
        /// </param>
        /// <param name="parentForm">
        /// The parent form.
        /// </param>
        public TordeniaItemMasterDataFormGarritix(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
        }

        #endregion
        /// <summary>
        /// Implements the initialization phase, and thus creates
        /// the element-to-class mapping.
        /// When overriding this method, do not forget to call the 
        /// base implementation first.
        /// </summary>
        public override void Initialize()
        {
            // Runs before the lookups below, which read the form's existing controls and data
            // sources through the base's mappings.
            base.Initialize();

            // Data source of the item table, fetched by its table name "OITM".
            m_itemDBDataSource = DBDataSources.Get("OITM");

            // Existing controls: the attachment tab supplies the size and top for the new tabs,
            // and the OK button supplies the frame's lower bound.
            m_itemCodeEditText = Controls.Get<SboEditText>(Definitions.ITEM_CODE_EDIT_TEXT_ID);
            m_attachmentTabControl = Controls.Get < SboTabControl > (Definitions.ATTACHMENT_TAB_CONTROL_ID);
            m_okButton = Controls.Get < SboButton >(Definitions.OK_BUTTON_ID);
            m_cancelButton = Controls.Get<SboButton>(Definitions.CANCEL_BUTTON_ID);
            // Root of the XML batch. The form element targets this open form by its UniqueID with
            // an "update" action, so the client changes the form in place rather than creating a
            // new one.
            SboXmlApplication sboXmlApplication = new SboXmlApplication();

            SboXmlForm sboXmlForm = new SboXmlForm(new SboXmlFormAction(sboXmlApplication))
            {
                Action = { Type = "update" },
                FormType = "150",
                Uid = UniqueID
            };

            //Create the Character tab for the form.
            SboXmlFormItemAction sboXmlFormItemAction1 = new SboXmlFormItemAction(sboXmlForm) { Type = "add" };
            // Local alias. Every new tab copies its width and height, and the Characteristics tab
            // also copies its top.
            var attachmentTabControl = m_attachmentTabControl;

            var characterTabFormItem = new SboXmlFormItem(sboXmlFormItemAction1)
            {
                Type = (int)SboControlType.TabControl,
                Uid = Definitions.GARRITIX_CHARACTERISTICS_TAB_CONTROL_ID,
                Left = attachmentTabControl.Left + attachmentTabControl.Width + 500, //Ugly as sin hack to place the control somewhere that we can be sure is empty
                Top = attachmentTabControl.Top,
                Width = attachmentTabControl.Width,
                Height = attachmentTabControl.Height,
                Visible = (int)SboXmlVisible.SboVisible,
                Specific = new SboXmlFormItemSpecific()
            };
            
            // The English caption is the fallback shown if the localizer resolves nothing for the
            // key. AffectsFormMode false means clicking the tab does not count as editing the
            // record.
            characterTabFormItem.Specific.Caption = "Characteristics";
            characterTabFormItem.Specific.AffectsFormMode = (int)SboXmlTrueFalse.SboFalse;
            characterTabFormItem.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.TabCharacteristics";
            Parent.ScreenLocalizer.LocalizeObject(characterTabFormItem);

            // Static and shared by all instances, so each Initialize overwrites it. Example: a tab
            // top of 100 gives 130, and because the GetNextTopValue helpers add 15 before
            // returning, the first row in a column lands at 145 and the next at 160.
            s_topDefault = characterTabFormItem.Top + 30;

            //define left value for first column of items
            int leftValue = Definitions.LEFT_SUB_TAB;

            //create the sub tabs of the characteristics tab:
            SboXmlFormItem subTabMotorsItem = new SboXmlFormItem(sboXmlFormItemAction1)
            {
                Type = (int)SboControlType.TabControl,
                Uid = Definitions.FENSANIX_GARRITIX_SUBTAB_MOTORS_CONTROL_ID,
                Left = leftValue,
                Top = characterTabFormItem.Top + Definitions.SUB_TAB_TOP_ADDITION,
                Width = attachmentTabControl.Width,
                Height = attachmentTabControl.Height,
                FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE,
                ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE,
                Visible = (int)SboXmlVisible.SboVisible,
                LinkTo = characterTabFormItem.Uid,
                Specific = new SboXmlFormItemSpecific()
            };

            // Same caption and localization pattern as the Characteristics tab: the default
            // English text is replaced when the key resolves.
            subTabMotorsItem.Specific.Caption = "Motors";
            subTabMotorsItem.Specific.AffectsFormMode = (int)SboXmlTrueFalse.SboFalse;
            subTabMotorsItem.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.SubTabMotors";
            Parent.ScreenLocalizer.LocalizeObject(subTabMotorsItem);

            // Moves to 110 for the Automation sub-tab.
            leftValue += Definitions.LEFT_SUB_TAB_ADDITION;

            // Automation sub-tab at left 110, linked to the Motors item.
            SboXmlFormItem subTabAutomationItem = new SboXmlFormItem(sboXmlFormItemAction1)
            {
                Type = (int)SboControlType.TabControl,
                Uid = Definitions.FENSANIX_GARRITIX_SUBTAB_AUTOMATION_CONTROL_ID,
                Left = leftValue,
                Top = characterTabFormItem.Top + Definitions.SUB_TAB_TOP_ADDITION,
                Width = attachmentTabControl.Width,
                Height = attachmentTabControl.Height,
                FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE,
                ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE,
                Visible = (int)SboXmlVisible.SboVisible,
                LinkTo = subTabMotorsItem.Uid,
                Specific = new SboXmlFormItemSpecific()
            };

            subTabAutomationItem.Specific.Caption = "Automation";
            subTabAutomationItem.Specific.AffectsFormMode = (int)SboXmlTrueFalse.SboFalse;
            subTabAutomationItem.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.SubTabAutomation";
            Parent.ScreenLocalizer.LocalizeObject(subTabAutomationItem);
            
            // Moves to 210 for the Energy sub-tab.
            leftValue += Definitions.LEFT_SUB_TAB_ADDITION;
            
            // Energy sub-tab at left 210. Its Left and Top are also the anchor for the frame
            // defined below.
            SboXmlFormItem subTabEnergyItem = new SboXmlFormItem(sboXmlFormItemAction1)
            {
                Type = (int)SboControlType.TabControl,
                Uid = Definitions.FENSANIX_GARRITIX_SUBTAB_ENERGY_CONTROL_ID,
                Left = leftValue,
                Top = characterTabFormItem.Top + Definitions.SUB_TAB_TOP_ADDITION,
                Width = attachmentTabControl.Width,
                Height = attachmentTabControl.Height,
                FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE,
                ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE,
                Visible = (int)SboXmlVisible.SboVisible,
                LinkTo = Definitions.FENSANIX_GARRITIX_SUBTAB_ENERGY_CONTROL_ID,
                Specific = new SboXmlFormItemSpecific()
            };

            subTabEnergyItem.Specific.Caption = "Energy";
            subTabEnergyItem.Specific.AffectsFormMode = (int)SboXmlTrueFalse.SboFalse;
            subTabEnergyItem.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.SubTabEnergy";
            Parent.ScreenLocalizer.LocalizeObject(subTabEnergyItem);
            
            // Moves to 310 for the Paint sub-tab.
            leftValue += Definitions.LEFT_SUB_TAB_ADDITION;

            // Paint sub-tab at left 310.
            SboXmlFormItem subTabPaintItem = new SboXmlFormItem(sboXmlFormItemAction1)
            {
                Type = (int) SboControlType.TabControl,
                Uid = Definitions.FENSANIX_GARRITIX_SUBTAB_PAINT_CONTROL_ID,
                Left = leftValue,
                Top = characterTabFormItem.Top + Definitions.SUB_TAB_TOP_ADDITION,
                Width = attachmentTabControl.Width,
                Height = attachmentTabControl.Height,
                FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE,
                ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE,
                Visible = (int)SboXmlVisible.SboVisible,
                LinkTo = Definitions.FENSANIX_GARRITIX_SUBTAB_PAINT_CONTROL_ID,
                Specific = new SboXmlFormItemSpecific()
            };
            
            subTabPaintItem.Specific.Caption = "Paint";
            subTabPaintItem.Specific.AffectsFormMode = (int)SboXmlTrueFalse.SboFalse;
            subTabPaintItem.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.SubTabPaint";
            Parent.ScreenLocalizer.LocalizeObject(subTabPaintItem);
            
            // Moves to 410 for the last sub-tab.
            leftValue += Definitions.LEFT_SUB_TAB_ADDITION;

            // Transport and distribution sub-tab at left 410, the fifth and last.
            SboXmlFormItem subTabTransAndDistrItem = new SboXmlFormItem(sboXmlFormItemAction1)
            {
                Type = (int)SboControlType.TabControl,
                Uid = Definitions.FENSANIX_GARRITIX_SUBTAB_TRANSANDDISTR_CONTROL_ID,
                Left = leftValue,
                Top = characterTabFormItem.Top + Definitions.SUB_TAB_TOP_ADDITION,
                Width = attachmentTabControl.Width,
                Height = attachmentTabControl.Height,
                FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE,
                ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE,
                Visible = (int)SboXmlVisible.SboVisible,
                LinkTo = Definitions.FENSANIX_GARRITIX_SUBTAB_TRANSANDDISTR_CONTROL_ID,
                Specific = new SboXmlFormItemSpecific()
            };

            subTabTransAndDistrItem.Specific.Caption = "Trans. and Distr.";
            subTabTransAndDistrItem.Specific.AffectsFormMode = (int)SboXmlTrueFalse.SboFalse;
            subTabTransAndDistrItem.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.SubTabTransAndDistr";
            Parent.ScreenLocalizer.LocalizeObject(subTabTransAndDistrItem);
            
            leftValue += Definitions.LEFT_SUB_TAB_ADDITION;

            //Create the frame
            SboXmlFormItem rectangleItem = new SboXmlFormItem(sboXmlFormItemAction1)
            {
                Type = (int)SboControlType.Rectagle,
                Uid = Definitions.FENSANIX_GARRITIX_SUBTAB_RECTANGLE_ID,
                Left = subTabEnergyItem.Left,
                Top = subTabEnergyItem.Top + Definitions.SUB_TAB_TOP_ADDITION,
                Width = Width - Definitions.SUB_TAB_WIDTH_SUBSTRACTION,
                Height = m_okButton.Top - Definitions.SUB_TAB_HEIGHT_SUBSTRACTION - subTabEnergyItem.Top,
                FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE,
                ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE,
                Visible = (int)SboXmlVisible.SboVisible,
                LinkTo = subTabEnergyItem.Uid,
                Specific = new SboXmlFormItemSpecific()
            };

            // The frame's initial geometry is computed from the form width, the OK button top and
            // the Energy sub-tab; OnResize recomputes it from the Motors sub-tab afterwards.
            rectangleItem.Specific.AffectsFormMode = (int)SboXmlTrueFalse.SboTrue;

            leftValue += Definitions.LEFT_SUB_TAB_ADDITION;

            // Starts a fresh dictionary, so purchase-tab rows restart from s_topDefault for this
            // form instance.
            m_topPur = new Dictionary<int, int>();

            // Second action of type "group", listing the attachment tab and the Characteristics
            // tab as one group.
            SboXmlFormItemAction sboXmlFormItemAction2 = new SboXmlFormItemAction(sboXmlForm);
            sboXmlFormItemAction2.Type = "group";
            new SboXmlFormItem(sboXmlFormItemAction2).Uid = attachmentTabControl.UniqueID;
            new SboXmlFormItem(sboXmlFormItemAction2).Uid = characterTabFormItem.Uid;


            // The five sub-tabs are listed under a third action. Their grouping is also set
            // explicitly through GroupWith after the batch loads.
            SboXmlFormItemAction sboXmlFormItemActions3 = new SboXmlFormItemAction(sboXmlForm);
            sboXmlFormItemAction2.Type = "group";
            new SboXmlFormItem(sboXmlFormItemActions3).Uid = subTabMotorsItem.Uid;
            new SboXmlFormItem(sboXmlFormItemActions3).Uid = subTabAutomationItem.Uid;
            new SboXmlFormItem(sboXmlFormItemActions3).Uid = subTabEnergyItem.Uid;
            new SboXmlFormItem(sboXmlFormItemActions3).Uid = subTabPaintItem.Uid;
            new SboXmlFormItem(sboXmlFormItemActions3).Uid = subTabTransAndDistrItem.Uid;
            new SboXmlFormItem(sboXmlFormItemActions3);

            // Serializes the whole batch (form update, added items and group lists) to a UTF-16
            // XML string.
            string xml = SboXmlApplication.WriteUTF16Xml(sboXmlApplication);

            // The new items exist on the client only after this call, so every Controls.Get below
            // for a new UID must come after it.
            Parent.LoadBatchActions(xml);

            // Wrapper for the new Characteristics tab. The click handler runs the Motors-first
            // selection in m_characteristicsTabControl_Click.
            m_characteristicsTabControl = Controls.Get<SboTabControl>(Definitions.GARRITIX_CHARACTERISTICS_TAB_CONTROL_ID);
            m_characteristicsTabControl.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.TabCharacteristics";
            m_characteristicsTabControl.Click += m_characteristicsTabControl_Click;

            // The pane range and link are set again on the wrapper, matching the XML. Motors is
            // the group anchor that the other four sub-tabs join through GroupWith.
            m_subTabMotorsControl = Controls.Get<SboTabControl>(Definitions.FENSANIX_GARRITIX_SUBTAB_MOTORS_CONTROL_ID);
            m_subTabMotorsControl.FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE;
            m_subTabMotorsControl.ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE;
            m_subTabMotorsControl.LinkTo = m_characteristicsTabControl.UniqueID;
            m_subTabMotorsControl.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.SubTabMotors";
            // All sub-tabs bind to the same data source name and share folder_Click as their
            // handler.
            m_subTabMotorsControl.SetDataBound(true, "", Definitions.FOLDER_DATASET_NAME);
            m_subTabMotorsControl.Click += folder_Click;

            // Same wiring as Motors, plus GroupWith on Motors, so that selecting one sub-tab
            // deselects the others.
            m_subTabAutomationControl = Controls.Get<SboTabControl>(Definitions.FENSANIX_GARRITIX_SUBTAB_AUTOMATION_CONTROL_ID);
            m_subTabAutomationControl.FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE;
            m_subTabAutomationControl.ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE;
            m_subTabAutomationControl.LinkTo = m_characteristicsTabControl.UniqueID;
            m_subTabAutomationControl.GroupWith(m_subTabMotorsControl.UniqueID);
            m_subTabAutomationControl.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.SubTabAutomation";
            m_subTabAutomationControl.SetDataBound(true, "", Definitions.FOLDER_DATASET_NAME);
            m_subTabAutomationControl.Click += folder_Click;

            // Energy sub-tab: same pattern, grouped with Motors.
            m_subTabEnergyControl = Controls.Get<SboTabControl>(Definitions.FENSANIX_GARRITIX_SUBTAB_ENERGY_CONTROL_ID);
            m_subTabEnergyControl.FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE;
            m_subTabEnergyControl.ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE;
            m_subTabEnergyControl.LinkTo = m_characteristicsTabControl.UniqueID;
            m_subTabEnergyControl.GroupWith(m_subTabMotorsControl.UniqueID);
            m_subTabEnergyControl.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.SubTabEnergy";
            m_subTabEnergyControl.SetDataBound(true, "", Definitions.FOLDER_DATASET_NAME);
            m_subTabEnergyControl.Click += folder_Click;
            
            // Paint sub-tab: same pattern, grouped with Motors.
            m_subTabPaintControl = Controls.Get<SboTabControl>(Definitions.FENSANIX_GARRITIX_SUBTAB_PAINT_CONTROL_ID);
            m_subTabPaintControl.FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE;
            m_subTabPaintControl.ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE;
            m_subTabPaintControl.LinkTo = m_characteristicsTabControl.UniqueID;
            m_subTabPaintControl.GroupWith(m_subTabMotorsControl.UniqueID);
            m_subTabPaintControl.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.SubTabPaint";
            m_subTabPaintControl.SetDataBound(true, "", Definitions.FOLDER_DATASET_NAME);
            m_subTabPaintControl.Click += folder_Click;
            
            // Transport and distribution sub-tab: same pattern, grouped with Motors.
            m_subTabTransAndDistrControl = Controls.Get<SboTabControl>(Definitions.FENSANIX_GARRITIX_SUBTAB_TRANSANDDISTR_CONTROL_ID);
            m_subTabTransAndDistrControl.FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE;
            m_subTabTransAndDistrControl.ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE;
            m_subTabTransAndDistrControl.LinkTo = m_characteristicsTabControl.UniqueID;
            m_subTabTransAndDistrControl.GroupWith(m_subTabMotorsControl.UniqueID);
            m_subTabTransAndDistrControl.LocalizationKey = "Logex.Garritix.AddOn.ItemMasterDataForm.SubTabTransAndDistr";
            m_subTabTransAndDistrControl.SetDataBound(true, "", Definitions.FOLDER_DATASET_NAME);
            m_subTabTransAndDistrControl.Click += folder_Click;

            // Frame wrapper, restricted to the 210 to 215 pane range so it appears only while a
            // sub-tab pane is shown.
            m_grpRectangle = Controls.Get<SboRectangle>(Definitions.FENSANIX_GARRITIX_SUBTAB_RECTANGLE_ID);
            m_grpRectangle.FromPane = Definitions.FENSANIX_PANE_LEVEL_FROM_VALUE;
            m_grpRectangle.ToPane = Definitions.FENSANIX_PANE_LEVEL_TO_VALUE;

            // Applies the OnResize geometry once, straight after creation, so the frame matches
            // the sub-tabs before any resize event arrives.
            OnResize();
        }

        /// <summary>
        /// Keeps the frame aligned under the sub-tabs and above the OK button whenever the form
        /// changes size.
        /// </summary>
        protected override void OnResize()
        {
            // Freezes form drawing while the frame is moved; drawing resumes when the Freezer is
            // disposed at the end of the using block.
            using (new SboForm.Freezer(this))
            {
                // The base resize runs first, so the positions read below are the ones it leaves
                // behind.
                base.OnResize();      
                
                // Example: a Motors top of 120, a form width of 600 and an OK top of 500 give a
                // frame at top 140, width 565 and height 345.
                m_grpRectangle.Left = m_subTabMotorsControl.Left;
                m_grpRectangle.Top = m_subTabMotorsControl.Top + Definitions.SUB_TAB_TOP_ADDITION;
                m_grpRectangle.Width = Width - Definitions.SUB_TAB_WIDTH_SUBSTRACTION;
                m_grpRectangle.Height = m_okButton.Top - Definitions.SUB_TAB_HEIGHT_SUBSTRACTION - m_subTabMotorsControl.Top;
            }
        }

        /// <summary>
        /// Runs when the Characteristics tab is clicked, so entering that tab opens the Motors
        /// sub-tab.
        /// </summary>
        private void m_characteristicsTabControl_Click(object sender, ItemEventArgs e)
        {
            // Acts only on the after-action event, once the client has finished its own handling
            // of the click.
            if (!e.BeforeAction)
            {
                using (new SboForm.Freezer(this))
                {
                    // Only when the tab is not already selected. It selects the tab, then Motors,
                    // and sets pane 211, so each entry lands on the Motors content.
                    if (!m_characteristicsTabControl.Selected)
                    {
                        m_characteristicsTabControl.Select();
                        m_subTabMotorsControl.Select();
                        PaneLevel = Definitions.FENSANIX_PANE_MOTORS_SUB_LEVEL_VALUE;
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for the sub tab click. Select the folder and change the pane level.
        /// </summary>
        private void folder_Click(object sender, ItemEventArgs e)
        {
            // Shared by all five sub-tabs. Acts only after the client has handled the click.
            if (!e.BeforeAction)
            {
                // Ignores any sender that is not a tab control.
                if (sender is SboTabControl)
                {
                    (sender as SboTabControl).Select();

                    // The literal cases equal the sub-tab UID constants. A UID that matches no
                    // case changes neither pane nor selection. Each case sets its pane level, then
                    // selects its sub-tab.
                    switch ((sender as SboTabControl).UniqueID)
                    {
                        case "TORDENIA_TAB11":
                            PaneLevel = Definitions.FENSANIX_PANE_MOTORS_SUB_LEVEL_VALUE;
                            m_subTabMotorsControl.Select();
                            break;
                        case "TORDENIA_TAB12":
                            PaneLevel = Definitions.FENSANIX_PANE_AUTOMATION_SUB_LEVEL_VALUE;
                            m_subTabAutomationControl.Select();
                            break;
                        case "TORDENIA_TAB13":
                            PaneLevel = Definitions.FENSANIX_PANE_ENERGY_SUB_LEVEL_VALUE;
                            m_subTabEnergyControl.Select();
                            break;
                        case "TORDENIA_TAB14":
                            PaneLevel = Definitions.FENSANIX_PANE_PAINT_SUB_LEVEL_VALUE;
                            m_subTabPaintControl.Select();
                            break;
                        case "TORDENIA_TAB15":
                            PaneLevel = Definitions.FENSANIX_PANE_TRANSANDDISTR_SUB_LEVEL_VALUE;
                            m_subTabTransAndDistrControl.Select();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Calculates the left value for a column of items
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns></returns>
        private int GetLeftValueTab(int column)
        {
            //return "edge" position of column + space between control and form / 2
            return Definitions.SUB_TAB_LEFT_CONTROL + (Definitions.EXTRA_LEFT * column); 
        }

        /// <summary>
        /// Gets the next top value purchase tab.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns></returns>
        private int GetNextTopValuePurchaseTab(int column)
        {
            // The first request for a column seeds it with s_topDefault.
            if (!m_topPur.ContainsKey(column))
            {
                m_topPur.Add(column, s_topDefault);
            }
            // The compound assignment stores and returns the advanced value. With a default of
            // 130, column 0 yields 145, then 160, then 175.
            return m_topPur[column] += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;
        }

        /// <summary>
        /// Gets the sbo XML form item.
        /// </summary>
        /// <param name="formItemAction">The form item action.</param>
        /// <param name="controlType">Type of the control.</param>
        /// <param name="uidStaticText">The uid static text.</param>
        /// <param name="uidEditField">The uid edit field.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columnAlias">The column alias.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="defaultCaption"></param>
        /// <param name="localizationKey"></param>
        /// <returns></returns>
        private SboXmlFormItem AddStaticTextAndEditField(SboXmlFormItemAction formItemAction, SboControlType controlType,
            string uidStaticText, string uidEditField, string tableName, string columnAlias, int left, int top, string defaultCaption,
            string localizationKey, int paneLevel)
        {
            // Shorter overload: forwards with the default edit offset 225 and width 175.
            return AddStaticTextAndEditField(formItemAction, controlType,
            uidStaticText, uidEditField, tableName, columnAlias, left, top, Definitions.LEFT_EDIT_FIELD, Definitions.WIDTH_EDIT_FIELD, defaultCaption,
            localizationKey, paneLevel);
        }

        /// <summary>
        /// Gets the sbo XML form item.
        /// </summary>
        /// <param name="formItemAction">The form item action.</param>
        /// <param name="controlType">Type of the control.</param>
        /// <param name="uidStaticText">The uid static text.</param>
        /// <param name="uidEditField">The uid edit field.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columnAlias">The column alias.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="leftEdit">The left edit.</param>
        /// <param name="widthEdit">The width edit.</param>
        /// <param name="defaultCaption"></param>
        /// <param name="localizationKey"></param>
        /// <returns></returns>
        private SboXmlFormItem AddStaticTextAndEditField(SboXmlFormItemAction formItemAction, SboControlType controlType,
            string uidStaticText, string uidEditField, string tableName, string columnAlias, int left, int top, int leftEdit, int widthEdit, string defaultCaption,
            string localizationKey, int paneLevel)
        {
            // The edit field sits at left + leftEdit, and its pane range is the single paneLevel,
            // so it shows only on that pane.
            SboXmlFormItem formItemEditField = new SboXmlFormItem(formItemAction)
            {
                Type = (int) controlType,
                Uid = uidEditField,
                FromPane = paneLevel,
                ToPane = paneLevel,
                Visible = (int) SboXmlVisible.SboVisible,
                Left = left + leftEdit,
                Top = top,
                Width = widthEdit,
                Height = Definitions.HEIGHT_EDIT_FIELD,
                Specific = new SboXmlFormItemSpecific()
            };

            // Editing the field counts as a change to the record. The data bind points it at the
            // given table and column alias.
            formItemEditField.Specific.AffectsFormMode = (int) SboXmlTrueFalse.SboTrue;
            formItemEditField.Specific.DataBind = new SboXmlDataBind();

            formItemEditField.Specific.DataBind.DataBound = (int) SboXmlTrueFalse.SboTrue;
            formItemEditField.Specific.DataBind.Table = tableName;
            formItemEditField.Specific.DataBind.Alias = columnAlias;

            // The label is linked to its edit field and spans from left+10 up to the edit field's
            // left edge. With the defaults, that is width 215 ending at left+225.
            SboXmlFormItem formItemStaticText = new SboXmlFormItem(formItemAction)
            {
                Type = (int) SboControlType.StaticText,
                Uid = uidStaticText,
                LinkTo = uidEditField,
                FromPane = paneLevel,
                ToPane = paneLevel,
                Visible = (int) SboXmlVisible.SboVisible,
                Left = left + Definitions.LEFT_STATIC_TEXT,
                Top = top,
                Height = Definitions.HEIGHT_EDIT_FIELD,
                Width = leftEdit - Definitions.LEFT_STATIC_TEXT,
                Specific = new SboXmlFormItemSpecific()
            };
            
            // Default caption first; the localizer may replace it using the key.
            formItemStaticText.Specific.Caption = defaultCaption;
            formItemStaticText.LocalizationKey = localizationKey;
            Parent.ScreenLocalizer.LocalizeObject(formItemStaticText);

            // Returns only the edit field item; the label is reachable through formItemAction.
            return formItemEditField;
        }

        /// <summary>
        /// Gets the next top value motors tab.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns></returns>
        private int GetNextTopValueMotorsTab(int column)
        {
            // The first request for a column seeds it with s_topDefault, independently of the
            // purchase-tab tops.
            if (!m_topMotors.ContainsKey(column))
            {
                m_topMotors.Add(column, s_topDefault);
            }
            // Returns the new value of the column's running top, 15 pixels further down than the
            // last call for that column.
            return m_topMotors[column] += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;
        }

        /// <summary>
        /// Called to handle the pressed event of a SboItem
        /// </summary>
        /// <param name="itemUID">Unique id of the item</param>
        /// <param name="beforeAction">True if the pressed event arrived before the default behavior</param>
        protected override void OnItemPressed(string itemUID, bool beforeAction)
        {
            // Only forwards to the base handler.
            base.OnItemPressed(itemUID, beforeAction);
        }

        private void LoadData()
        {
        }


        /// <summary>
        /// Called to handle the DataLoad event of a SboForm
        /// </summary>
        /// <param name="sboForm">Sbo Form which is the target of the event</param>
        /// <param name="e">SboFormEventArgs</param>
        protected override void OnDataLoad(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataLoad(sboForm, e);
            // Handled only on the after-action event, once the record has been loaded.
            if (e.BeforeAction == false)
            {
                LoadData();
            }
        }

        /// <summary>
        /// Called to handle the DataAdd event of a SboForm
        /// </summary>
        /// <param name="sboForm">Sbo Form which is the target of the event</param>
        /// <param name="e">SboFormEventArgs</param>
        protected override void OnDataAdd(SboForm sboForm, FormDataEventArgs e)
        {
            // Only forwards to the base handler.
            base.OnDataAdd(sboForm, e);
        }

        protected override void OnAddPressed(bool beforeAction)
        {
            base.OnAddPressed(beforeAction);
        }

        /// <summary>
        /// Called to handle the DataUpdate event of a SboForm
        /// </summary>
        /// <param name="sboForm">Sbo Form which is the target of the event</param>
        /// <param name="e">SboFormEventArgs</param>
        protected override void OnDataUpdate(SboForm sboForm, FormDataEventArgs e)
        {
            // Only forwards to the base handler.
            base.OnDataUpdate(sboForm, e);
        }

        protected override void OnDataDelete(SboForm sboForm, FormDataEventArgs e)
        {
            // Only forwards to the base handler.
            base.OnDataDelete(sboForm, e);
        }
    }
}
