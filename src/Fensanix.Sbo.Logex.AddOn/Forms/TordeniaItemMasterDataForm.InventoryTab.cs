/*
 * Builds the inventory sub-tab of the item master data form on pane 101 as XML form-item
 * definitions, all collected by one SboXmlFormItemAction. It moves two existing controls onto the
 * pane and adds label and field rows bound to OITM user fields. These rows are stacked in two
 * columns: the first while currentPanel is 0 and the second once it becomes 1. The larger of the
 * two columns' next Top values, plus a margin, becomes the shared Top of three grids. Their combo
 * box choices are read from the database through one open connection. Each grid is handed to the
 * screen localizer once its columns are built.
 */
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.SboXml;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.SboGui.Controls.Matrix;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    public partial class TordeniaItemMasterDataForm : SboForm
    {
        #region Inventory Tab
        /// <summary>
        /// Expects itemActionAdd to be the add action that receives every new item. Every field row
        /// passes pane 101 as its last argument and every grid uses 101 as both FromPane and
        /// ToPane, so the whole tab belongs to that pane. Rows take their Top from
        /// GetNextTopValueInventoryTab for the chosen column, so within a column the order of the
        /// calls below is also the top-to-bottom order of the rows.
        /// </summary>
        private void Initialize_TordeniaSubTab_Inventory(SboXmlFormItemAction itemActionAdd)
        {
            // Selects which of the two columns GetLeftValueTab and GetNextTopValueInventoryTab
            // work on. It is 0 for the rows up to the storage location type and 1 from the
            // logistic carrier row onward, and it is never set back to 0.
            int currentPanel = 0;

            // Reuses the existing controls 84 and 251 rather than adding new ones, moving them
            // onto pane 101 as the first row of column 0.
            m_uomStaticText = Controls.Get<SboStaticText>("84");
            m_uomStaticText.PaneLevel = 101;
            m_uomStaticText.Left = GetLeftValueTab(currentPanel) + 10;
            // Called without an argument, unlike the added rows, which pass currentPanel. The edit
            // field copies this Top, so the label and field share one line.
            m_uomStaticText.Top = GetNextTopValueInventoryTab();
            m_uomStaticText.Width = 215;
            m_uomEditText = Controls.Get<SboEditText>("251");
            m_uomEditText.PaneLevel = 101;
            m_uomEditText.Left = GetLeftValueTab(currentPanel) + 225;
            m_uomEditText.Top = m_uomStaticText.Top;
            m_uomEditText.Width = 175;

            // Arguments go as control type, the two new UIDs, table OITM and the user field to
            // bind, then Left, Top, the default caption, the localization key and the pane. The
            // returned item is not kept for this row, so it is the only added row that gets no
            // LinkTo.
            AddStaticTextAndEditField(itemActionAdd, SboControlType.EditText, "TORDENIA_0102", "TORDENIA_0103", "OITM", "U_TORDENIA_UOMD",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel), "Number of decimals",
                "Logex.AddOn.ItemMasterDataForm.LblUomDecimals", 101);

            // The returned SboXmlFormItem is kept from here on, so each later row can have its
            // LinkTo set right after it is added.
            SboXmlFormItem item = AddStaticTextAndEditField(itemActionAdd, SboControlType.EditText, "TORDENIA_0110", "TORDENIA_0111", "OITM", "U_TORDENIA_UOM2",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel), "Uom2",
                "Logex.AddOn.ItemMasterDataForm.LblUom2", 101);

            // Each added item is linked to TORDENIA_0102, the edit field of the decimals row added
            // just above. The same link target is repeated for every later item and all three
            // grids.
            item.LinkTo = "TORDENIA_0102";

            // Decimals row for the second unit. It pairs with U_TORDENIA_UM2 above, as
            // TORDENIA_0102 pairs with the first unit's edit field.
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.EditText, "TORDENIA_0112", "TORDENIA_0113", "OITM", "U_TORDENIA_UM2D",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel), "Number of decimals",
                "Logex.AddOn.ItemMasterDataForm.LblUom2Decimals", 101);

            item.LinkTo = "TORDENIA_0102";
            // Taken once and shared by the quantity row and the trailing "uom 1" text, so both
            // land on the same line. A separate call for the text could hand it a different Top
            // and split the row.
            var topUom2D = GetNextTopValueInventoryTab();

            // The row reads as "1 uom 2 = [field] uom 1", the amount of the first unit contained
            // in one of the second unit.
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.EditText, "TORDENIA_0118", "TORDENIA_0119", "OITM", "U_TORDENIA_DQU2",
                GetLeftValueTab(currentPanel), topUom2D, "1 uom 2 = ",
                "Logex.AddOn.ItemMasterDataForm.LblUom2DefaultQuantity", 101);

            // Narrowed to 85 to leave room on the same line for the "uom 1" text, which is placed
            // at Left 314.
            item.Width = 85;

            item.LinkTo = "TORDENIA_0102";
            // Placed at the fixed Left 314 instead of an offset from GetLeftValueTab, so a change
            // to the column's Left does not move this text along with its row. Its UID is the
            // quantity row's UID with an underscore appended.
            item = AddStaticText(itemActionAdd, "TORDENIA_0118_", 314,
                topUom2D, "uom 1", "Logex.AddOn.ItemMasterDataForm.LblUom2DefaultQuantityBase",
                101);
            item.LinkTo = "TORDENIA_0102";

            // The result is discarded. The call is made only for its effect on the Top of the next
            // row, which leaves a gap before the best before date and batch check boxes.
            GetNextTopValueInventoryTab();

            // Check box rows pass SboControlType.CheckBox but otherwise use the same argument
            // order as the edit rows.
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.CheckBox, "TORDENIA_0042", "TORDENIA_0043", "OITM",
                "U_TORDENIA_HBBD",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel), "Has Best Before Date",
                "Logex.AddOn.ItemMasterDataForm.LblHasBestBeforeDate", 101);
            item.LinkTo = "TORDENIA_0102";

            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.CheckBox, "TORDENIA_0126", "TORDENIA_0127", "OITM",
                "U_TORDENIA_HBN2",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel), "Has second batch number",
                "Logex.AddOn.ItemMasterDataForm.LblHasSecondBatchNumber", 101);
            item.LinkTo = "TORDENIA_0102";

            // Same discarded call as above, placed before the logistical unit quantity and storage
            // location type rows.
            GetNextTopValueInventoryTab();

            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.EditText, "TORDENIA_0215", "TORDENIA_0216", "OITM",
                "U_TORDENIA_DQLU",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel),
                "Default quantity on logistical unit",
                "Logex.AddOn.ItemMasterDataForm.LblDefQtyOnLogUnit", 101);
            item.LinkTo = "TORDENIA_0102";

            // A combo box row. This method adds no valid values for it.
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.ComboBox, "TORDENIA_0262", "TORDENIA_0263", "OITM",
                "U_TORDENIA_ISLT",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel),
                "Item storage location type",
                "Logex.AddOn.ItemMasterDataForm.LblItemStorageLocationType", 101);
            item.LinkTo = "TORDENIA_0102";

            // Switches to the second column. From here on, GetLeftValueTab and
            // GetNextTopValueInventoryTab receive 1, and the following rows start from that
            // column's own running Top instead of continuing below column 0.
            currentPanel = 1;

            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.CheckBox, "TORDENIA_0034", "TORDENIA_0035", "OITM", "U_TORDENIA_LOCA",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel), "Is Logistic Carrier?",
                "Logex.AddOn.ItemMasterDataForm.LblLogisticCarrier", 101);
            item.LinkTo = "TORDENIA_0102";
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.CheckBox, "TORDENIA_0036", "TORDENIA_0037", "OITM", "U_TORDENIA_LOUN",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel), "Is Logistic Unit?",
                "Logex.AddOn.ItemMasterDataForm.LblLogisticUnit", 101);

            item.LinkTo = "TORDENIA_0102";
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.CheckBox, "TORDENIA_0175", "TORDENIA_0176", "OITM", "U_TORDENIA_HNVA",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel), "Has no value",
                "Logex.AddOn.ItemMasterDataForm.LblHasNoValue", 101);

            item.LinkTo = "TORDENIA_0102";
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.EditText, "TORDENIA_0044", "TORDENIA_0045", "OITM", "U_TORDENIA_ILRP",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel),
                "Report label key",
                "Logex.AddOn.ItemMasterDataForm.LblReportLabelKey", 101);
            item.LinkTo = "TORDENIA_0102";
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.EditText, "TORDENIA_0046", "TORDENIA_0047", "OITM", "U_TORDENIA_ILRC",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel),
                "Report label number of copies",
                "Logex.AddOn.ItemMasterDataForm.LblReportLabelNumberOfCopies", 101);
            item.LinkTo = "TORDENIA_0102";
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.CheckBox, "TORDENIA_0225", "TORDENIA_0226", "OITM",
                "U_TORDENIA_AQIL",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel),
                "Ask for quantity on item label printing",
                "Logex.AddOn.ItemMasterDataForm.LblAskQtyOnItemLabelPrinting", 101);
            item.LinkTo = "TORDENIA_0102";
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.CheckBox, "TORDENIA_0252", "TORDENIA_0253", "OITM",
                "U_TORDENIA_PIBP",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel),
                "Item label printing by packaging type?",
                "Logex.AddOn.ItemMasterDataForm.LblPrintItemLabelsByPackagingType", 101);
            item.LinkTo = "TORDENIA_0102";
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.EditText, "TORDENIA_0141", "TORDENIA_0142", "OITM",
                "U_TORDENIA_SEVE",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel), "Seveso class",
                "Logex.AddOn.ItemMasterDataForm.LblSevesoClass", 101);
            item.LinkTo = "TORDENIA_0102";
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.CheckBox, "TORDENIA_0227", "TORDENIA_0228", "OITM",
                "U_TORDENIA_UWAF",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel),
                "Use in WA functionality",
                "Logex.AddOn.ItemMasterDataForm.LblUseInWarehouseAutomationFunctionality", 101);
            item.LinkTo = "TORDENIA_0102";
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.CheckBox, "TORDENIA_0032", "TORDENIA_0033",
                "OITM", "U_TORDENIA_RETR",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel), "Is Returnable Item",
                "Logex.AddOn.ItemMasterDataForm.LblReturnableItem", 101);
            item.LinkTo = "TORDENIA_0102";
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.EditText, "TORDENIA_0038", "TORDENIA_0039",
                "OITM", "U_TORDENIA_ICRI",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel),
                "Non Inv. Ret. Item Code",
                "Logex.AddOn.ItemMasterDataForm.LblItemCodeNonInventoryReturnableItem", 101);
            item.LinkTo = "TORDENIA_0102";
            item = AddStaticTextAndEditField(itemActionAdd, SboControlType.CheckBox, "TORDENIA_0059", "TORDENIA_0060", "OITM",
                "U_TORDENIA_FSNC",
                GetLeftValueTab(currentPanel), GetNextTopValueInventoryTab(currentPanel),
                "Non Inv. Ret. Item Code",
                "Logex.AddOn.ItemMasterDataForm.LblForceSerialNumberCycleCount", 101);
            item.LinkTo = "TORDENIA_0102";

            // The grids must start below whichever column reaches further down, so both columns'
            // next Top values are compared. For example, values of 200 for column 0 and 260 for
            // column 1 give 260 here.
            m_maxTopInventory = System.Math.Max(GetNextTopValueInventoryTab(0), GetNextTopValueInventoryTab(1));

            // Adds a 15 margin between the last row and the grids; with the example above, all
            // three grids get Top 275.
            m_maxTopInventory += 15;

            // One connection of type Sbo serves all three value lists. It is disposed when this
            // block ends, so every provider read that uses it has to stay inside the block.
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                // The zone type grid, bound to data source TORDENIA_00060. It uses the same Top as
                // the other two grids on pane 101.
                item = new SboXmlFormItem(itemActionAdd)
                {
                    Type = (int)SboControlType.Matrix,
                    Uid = "TORDENIA_00070",
                    FromPane = 101,
                    ToPane = 101,
                    Visible = 1,
                    Left = 10,
                    Top = m_maxTopInventory,
                    Width = 410,
                    Height = 90,
                    LocalizationKey = "Logex.AddOn.ItemMasterDataForm.MatrixZoneType",
                    LinkTo = "TORDENIA_0102"
                };

                // Selection mode Auto is set on a new matrix-specific object, which is then
                // assigned to the item. AffectsFormMode is set afterwards through item.Specific,
                // which refers to that same object.
                var itemSpecificMatrix = new SboXmlFormMatrixSpecific();
                itemSpecificMatrix.SelectionMode = (int)SboMatrixSelectionMode.Auto;
                item.Specific = itemSpecificMatrix;
                item.Specific.AffectsFormMode = 1;

                // All columns of the zone type grid are built with this action. The other two
                // grids each get their own action, so a column must be created with the action of
                // the grid it belongs to.
                var ActionAddMatrixColumn = new SboXmlMatrixColumnAction(item, "add");

                // The read-only "#" column shows LineNum from TORDENIA_00060. Each of the other
                // two grids begins with the same kind of column bound to its own data source.
                var matrixColumn = new SboXmlMatrixColumn(ActionAddMatrixColumn);
                matrixColumn.Type = (int)SboControlType.EditText;
                matrixColumn.Uid = "TORDENIA_00071";
                matrixColumn.Title = "#";
                matrixColumn.Width = 30;
                matrixColumn.Editable = 0;
                matrixColumn.Visible = 1;
                matrixColumn.DataBind = new SboXmlDataBind(true, "TORDENIA_00060", "LineNum");

                var matrixColumn1 = new SboXmlMatrixColumn(ActionAddMatrixColumn);
                {
                    matrixColumn1.Type = (int)SboControlType.ComboBox;
                    matrixColumn1.Uid = "TORDENIA_00072";
                    matrixColumn1.Visible = 1;
                    matrixColumn1.Title = "Zone Type Code";
                    matrixColumn1.Width = 100;
                    matrixColumn1.Editable = 1;
                    // DisplayDesc = 1 makes the combo show the chosen entry's description, here
                    // the zone type name, rather than its code.
                    matrixColumn1.DisplayDesc = 1;
                    matrixColumn1.DataBind = new SboXmlDataBind(true, "TORDENIA_00060", "ZoneTypeCode");
                    matrixColumn1.ValidValues = new List<SboXmlValidValueAction>();

                    var action1 = new SboXmlValidValueAction()
                    {
                        Type = "add",
                        ValidValues = new List<SboXmlValidValue>(),
                    };

                    // Zone types are read with names in the default culture of the parent's screen
                    // localizer, so the names are those of the culture in effect when the tab is
                    // built. The list is walked as a cursor: Code and Name are read, then MoveNext
                    // is called until EoF. If the list is empty, the column still gets an add
                    // action, but with no values in it.
                    using (var ZoneTypeList =
                           new TordeniaZoneTypeProvider(dbConnection).GetLocalizedZoneTypes(LocalizerHelper
                               .GetDefaultCulture(Parent.ScreenLocalizer)))
                    {
                        while (!ZoneTypeList.EoF)
                        {
                            action1.ValidValues.Add(new SboXmlValidValue()
                            {
                                Value = ZoneTypeList.Code, Descr = ZoneTypeList.Name
                            });
                            ZoneTypeList.MoveNext();
                        }
                    }

                    matrixColumn1.ValidValues.Add(action1);
                }

                // This column sets no Visible value, unlike the others in this grid.
                var matrixColumn2 = new SboXmlMatrixColumn(ActionAddMatrixColumn);
                matrixColumn2.Type = (int)SboControlType.EditText;
                matrixColumn2.Uid = "TORDENIA_00073";
                matrixColumn2.Title = "Zone Type Name";
                matrixColumn2.Width = 100;
                matrixColumn2.Editable = 0;
                // Bound to Name in the same data source and not editable, so the user can only
                // read it.
                matrixColumn2.DataBind = new SboXmlDataBind(true, "TORDENIA_00060", "Name");
                // Localizes the zone type grid through its LocalizationKey after all its columns
                // exist. The variable item is reassigned right after this, so the call has to come
                // before the next grid is created.
                Parent.ScreenLocalizer.LocalizeObject(item);

                #region UDF

                // The per-step user-defined field grid, bound to data source TORDENIA_00308. Its
                // Left uses the second column's offset, because currentPanel is still 1.
                item = new SboXmlFormItem(itemActionAdd)
                {
                    Type = (int)SboControlType.Matrix,
                    Uid = "TORDENIA_00303",
                    FromPane = 101,
                    ToPane = 101,
                    Visible = 1,
                    Left = GetLeftValueTab(currentPanel),
                    Top = m_maxTopInventory,
                    Width = 410,
                    Height = 90,
                    LocalizationKey = "Logex.AddOn.ItemMasterDataForm.UdfList",
                    LinkTo = "TORDENIA_0102"
                };

                var itemSpecificMatrix1 = new SboXmlFormMatrixSpecific();
                itemSpecificMatrix1.SelectionMode = (int)SboMatrixSelectionMode.Auto;
                item.Specific = itemSpecificMatrix1;
                item.Specific.AffectsFormMode = 1;

                // A separate column action for the UDF grid. Columns built with it belong to this
                // grid, not the zone type grid.
                var ActionAddMatrixColumn1 = new SboXmlMatrixColumnAction(item, "add");

                var matrixColumn2_1 = new SboXmlMatrixColumn(ActionAddMatrixColumn1);
                matrixColumn2_1.Type = (int)SboControlType.EditText;
                matrixColumn2_1.Uid = "TORDENIA_00304";
                matrixColumn2_1.Title = "#";
                matrixColumn2_1.Width = 30;
                matrixColumn2_1.Editable = 0;
                matrixColumn2_1.Visible = 1;
                matrixColumn2_1.DataBind = new SboXmlDataBind(true, "TORDENIA_00308", "LineNum");


                {
                    var matrixColumn2_11 = new SboXmlMatrixColumn(ActionAddMatrixColumn1);
                    matrixColumn2_11.Type = (int)SboControlType.ComboBox;
                    matrixColumn2_11.Uid = "TORDENIA_00305";
                    matrixColumn2_11.Visible = 1;
                    matrixColumn2_11.Title = "UDF Field Name";
                    matrixColumn2_11.Width = 100;
                    matrixColumn2_11.Editable = 1;
                    matrixColumn2_11.DisplayDesc = 1;
                    matrixColumn2_11.DataBind = new SboXmlDataBind(true, "TORDENIA_00308", "UDFName");
                    matrixColumn2_11.ValidValues = new List<SboXmlValidValueAction>();

                    var action2 = new SboXmlValidValueAction()
                    {
                        Type = "add",
                        ValidValues = new List<SboXmlValidValue>(),
                    };

                    // OITM user fields come back as key and value pairs. The key becomes the
                    // stored value and the value becomes the shown description. Unlike the
                    // warehouse list below, no blank entry is added first.
                    foreach (var userField in new SboUserFieldMDProvider(dbConnection).GetUserFields("OITM"))
                    {
                        action2.ValidValues.Add(new SboXmlValidValue()
                        {
                            Value = userField.Key, Descr = userField.Value
                        });
                    }


                    matrixColumn2_11.ValidValues.Add(action2);

                    // This column and the four after it (Reception, Put Away, Cycle Count, Ad Hoc
                    // Moves, Picking) each bind one flag of TORDENIA_00308 as an editable check
                    // box. Each gets an empty ValidValues list and no values.
                    var matrixColumn2_12 = new SboXmlMatrixColumn(ActionAddMatrixColumn1);
                    matrixColumn2_12.Type = (int)SboControlType.CheckBox;
                    matrixColumn2_12.Uid = "TORDENIA_00310";
                    matrixColumn2_12.Visible = 1;
                    matrixColumn2_12.Title = "Reception";
                    matrixColumn2_12.Width = 50;
                    matrixColumn2_12.Editable = 1;
                    matrixColumn2_12.DisplayDesc = 1;
                    matrixColumn2_12.DataBind = new SboXmlDataBind(true, "TORDENIA_00308", "Reception");
                    matrixColumn2_12.ValidValues = new List<SboXmlValidValueAction>();

                    var matrixColumn2_13 = new SboXmlMatrixColumn(ActionAddMatrixColumn1);
                    matrixColumn2_13.Type = (int)SboControlType.CheckBox;
                    matrixColumn2_13.Uid = "TORDENIA_00309";
                    matrixColumn2_13.Visible = 1;
                    matrixColumn2_13.Title = "Put Away";
                    matrixColumn2_13.Width = 50;
                    matrixColumn2_13.Editable = 1;
                    matrixColumn2_13.DisplayDesc = 1;
                    matrixColumn2_13.DataBind = new SboXmlDataBind(true, "TORDENIA_00308", "PutAway");
                    matrixColumn2_13.ValidValues = new List<SboXmlValidValueAction>();
                    
                    var matrixColumn2_14 = new SboXmlMatrixColumn(ActionAddMatrixColumn1);
                    matrixColumn2_14.Type = (int)SboControlType.CheckBox;
                    matrixColumn2_14.Uid = "TORDENIA_00307";
                    matrixColumn2_14.Visible = 1;
                    matrixColumn2_14.Title = "Cycle Count";
                    matrixColumn2_14.Width = 50;
                    matrixColumn2_14.Editable = 1;
                    matrixColumn2_14.DisplayDesc = 1;
                    matrixColumn2_14.DataBind = new SboXmlDataBind(true, "TORDENIA_00308", "CycleCount");
                    matrixColumn2_14.ValidValues = new List<SboXmlValidValueAction>();

                    var matrixColumn2_15 = new SboXmlMatrixColumn(ActionAddMatrixColumn1);
                    matrixColumn2_15.Type = (int)SboControlType.CheckBox;
                    matrixColumn2_15.Uid = "TORDENIA_00306";
                    matrixColumn2_15.Visible = 1;
                    matrixColumn2_15.Title = "Ad Hoc Moves";
                    matrixColumn2_15.Width = 50;
                    matrixColumn2_15.Editable = 1;
                    matrixColumn2_15.DisplayDesc = 1;
                    matrixColumn2_15.DataBind = new SboXmlDataBind(true, "TORDENIA_00308", "AdHocMoves");
                    matrixColumn2_15.ValidValues = new List<SboXmlValidValueAction>();

                    var matrixColumn2_16 = new SboXmlMatrixColumn(ActionAddMatrixColumn1);
                    matrixColumn2_16.Type = (int)SboControlType.CheckBox;
                    // This column UID is the same string as the grid's data source name,
                    // TORDENIA_00308. Renaming either one will not rename the other.
                    matrixColumn2_16.Uid = "TORDENIA_00308";
                    matrixColumn2_16.Visible = 1;
                    matrixColumn2_16.Title = "Picking";
                    matrixColumn2_16.Width = 50;
                    matrixColumn2_16.Editable = 1;
                    matrixColumn2_16.DisplayDesc = 1;
                    matrixColumn2_16.DataBind = new SboXmlDataBind(true, "TORDENIA_00308", "Picking");
                    matrixColumn2_16.ValidValues = new List<SboXmlValidValueAction>();
                }

                // Localizes the UDF grid before item is reused for the warehouse grid.
                Parent.ScreenLocalizer.LocalizeObject(item);
                #endregion

                // The default warehouse location or zone grid, bound to data source
                // TORDENIA_00285. It uses the same Left and Top as the zone type grid.
                item = new SboXmlFormItem(itemActionAdd)
                {
                    Type = (int)SboControlType.Matrix,
                    Uid = "TORDENIA_00280",
                    FromPane = 101,
                    ToPane = 101,
                    Visible = 1,
                    Left = 10,
                    Top = m_maxTopInventory,
                    Width = 410,
                    Height = 90,
                    LocalizationKey = "Logex.AddOn.ItemMasterDataForm.MatrixDefaultWarehouseLocationOrZone",
                    LinkTo = "TORDENIA_0102"
                };

                // Same matrix setup as the other two grids: Auto selection, and edits that affect
                // the form mode.
                var itemSpecificMatrix2 = new SboXmlFormMatrixSpecific();
                itemSpecificMatrix2.SelectionMode = (int)SboMatrixSelectionMode.Auto;
                item.Specific = itemSpecificMatrix2;
                item.Specific.AffectsFormMode = 1;

                var ActionAddMatrixColumn2 = new SboXmlMatrixColumnAction(item, "add");

                var matrixColumn3 = new SboXmlMatrixColumn(ActionAddMatrixColumn2);
                matrixColumn3.Type = (int)SboControlType.EditText;
                matrixColumn3.Uid = "TORDENIA_00281";
                matrixColumn3.Title = "#";
                matrixColumn3.Width = 30;
                matrixColumn3.Editable = 0;
                matrixColumn3.Visible = 1;
                matrixColumn3.DataBind = new SboXmlDataBind(true, "TORDENIA_00285", "LineNum");

                // The warehouse code combo is bound to TordeniaWhsCode and is wider than the other
                // combo columns, at 150.
                var matrixColumn4 = new SboXmlMatrixColumn(ActionAddMatrixColumn2);
                {
                    matrixColumn4.Type = (int)SboControlType.ComboBox;
                    matrixColumn4.Uid = "TORDENIA_00282";
                    matrixColumn4.Visible = 1;
                    matrixColumn4.Title = "Tordenia warehouse code";
                    matrixColumn4.Width = 150;
                    matrixColumn4.Editable = 1;
                    matrixColumn4.DisplayDesc = 1;
                    matrixColumn4.DataBind = new SboXmlDataBind(true, "TORDENIA_00285", "TordeniaWhsCode");
                    matrixColumn4.ValidValues = new List<SboXmlValidValueAction>();

                        // Choices for the warehouse code: an entry with an empty value and
                        // description, followed by one entry per warehouse read from the provider.
                        var action3 = new SboXmlValidValueAction()
                        {
                            Type = "add",
                            ValidValues = new List<SboXmlValidValue>(),
                        };

                        // Added before the loop, so it comes first in the list, ahead of every
                        // warehouse.
                        action3.ValidValues.Add(new SboXmlValidValue() { Value = "", Descr = "" });

                        // Walked the same way as the zone type list: Code as value, Name as
                        // description, and MoveNext until EoF. The list is disposed when its using
                        // block ends.
                        using (var warehouseList = new TordeniaOseWarehouseProvider(dbConnection).GetAllOseWarehouses())
                        {
                            while (!warehouseList.EoF)
                            {
                                action3.ValidValues.Add(new SboXmlValidValue()
                                {
                                    Value = warehouseList.Code, Descr = warehouseList.Name
                                });
                                warehouseList.MoveNext();
                            }
                        }

                        matrixColumn4.ValidValues.Add(action3);
                }

                // Location or zone is an editable free-text column bound to DefaultLocationZone,
                // with no list of choices.
                var matrixColumn5 = new SboXmlMatrixColumn(ActionAddMatrixColumn2);
                matrixColumn5.Type = (int)SboControlType.EditText;
                matrixColumn5.Uid = "TORDENIA_00283";
                matrixColumn5.Title = "Location or zone";
                matrixColumn5.Width = 100;
                matrixColumn5.Editable = 1;
                matrixColumn5.DataBind = new SboXmlDataBind(true, "TORDENIA_00285", "DefaultLocationZone");

                // Localizes the last grid while the connection is still open. The connection is
                // disposed right after, when the outer using block closes.
                Parent.ScreenLocalizer.LocalizeObject(item);
            }
        }
        #endregion
    }
}
