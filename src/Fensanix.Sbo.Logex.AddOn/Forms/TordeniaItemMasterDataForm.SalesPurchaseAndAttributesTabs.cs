/*
 * Builds the form XML for the Tordenia sub-tabs of the item form and, once the form exists,
 * connects the live sub-tab and inventory-matrix controls. Each Initialize_TordeniaSubTab_*
 * builder adds field rows and grids to one shared SboXmlFormItemAction. Vertical positions come
 * from per-tab counters that move down 15 pixels per request. Each builder then stores the row
 * below its fields in m_maxTopSales, m_maxTopPurchase or m_maxTopAttribute, which OnResize later
 * uses to place the grids and their delete buttons. Grid columns are bound to data table columns,
 * and combo choices are fixed code lists with localized texts or rows read from the database once,
 * at build time. SetSubTabControl(string) and Initialize_SetInventoryMatrixTordeniaColumns look
 * controls up by the UIDs used in this XML, so they only make sense after that XML has become a
 * form.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Shared;
using System;
using System.Collections.Generic;
using BoFormItemTypes = SAPbouiCOM.BoFormItemTypes;
using BoYesNoEnum = SAPbobsCOM.BoYesNoEnum;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    public partial class TordeniaItemMasterDataForm : SboForm
    {
        /// <summary>
        /// Every builder appends to the same item action, so all sub-tab items end up in one XML
        /// add action. Sales, Purchase and Attributes each keep their own top counter, so their
        /// order here does not shift each other's rows.
        /// </summary>
        private void Initialize_TordeniaSubTabs(SboXmlFormItemAction itemActionAdd)
        {
            // Sales is built first, but the visible tab order comes from
            // Initialize_CreateTordeniaXmlSubTabControls, not from this call order.
            Initialize_TordeniaSubTab_Sales(itemActionAdd);
            Initialize_TordeniaSubTab_Purchase(itemActionAdd);
            Initialize_TordeniaSubTab_Inventory(itemActionAdd);
            Initialize_TordeniaSubTab_Production(itemActionAdd);
            Initialize_TordeniaSubTab_CatchWeight(itemActionAdd);
            Initialize_TordeniaSubTab_Attributes(itemActionAdd);
            Initialize_TordeniaSubTab_3PL(itemActionAdd);
        }

        /// <summary>
        /// The Sales sub-tab (pane 102) holds the shelf-life grid and, to its right, the minimum
        /// stock grid, below the last field row of the tab. Their size and place are set on resize.
        /// </summary>
        private void Initialize_TordeniaSubTab_Sales(SboXmlFormItemAction itemActionAdd)
        {
            // The sales field rows the form's combo boxes are read from (Initialize_SetComboBoxValidValues).
            AddStaticTextAndEditField(itemActionAdd, SboControlType.ComboBox, "TORDENIA_0054", "TORDENIA_0055", "OITM", "U_TORDENIA_QSSR", GetLeftValueTab(0),
                GetNextTopValueSalesTab(0), "Quality status after sales return", "Logex.AddOn.ItemMasterDataForm.LblQualityStatusAfterSalesReturn", 102);
            // Each GetNextTopValueSalesTab(0) call returns a top 15 pixels below the previous one
            // in column 0, so these rows appear in the order written. All rows sit at the column 0
            // left of 5 on pane 102.
            AddStaticTextAndEditField(itemActionAdd, SboControlType.ComboBox, "TORDENIA_0177", "TORDENIA_0178", "OITM", "U_TORDENIA_LSPT", GetLeftValueTab(0),
                GetNextTopValueSalesTab(0), "Lowest sellable packaging type", "Logex.AddOn.ItemMasterDataForm.LblLowestSellablePackagingType", 102);
            // Inserting a row between existing ones pushes every later row, and the grids below
            // them, down by 15 pixels.
            AddStaticTextAndEditField(itemActionAdd, SboControlType.ComboBox, "TORDENIA_0207", "TORDENIA_0208", "OITM", "U_TORDENIA_PITY", GetLeftValueTab(0),
                GetNextTopValueSalesTab(0), "Pick type", "Logex.AddOn.ItemMasterDataForm.LblPickType", 102);
            AddStaticTextAndEditField(itemActionAdd, SboControlType.ComboBox, "TORDENIA_0209", "TORDENIA_0210", "OITM", "U_TORDENIA_PTY2", GetLeftValueTab(0),
                GetNextTopValueSalesTab(0), "Pick type 2", "Logex.AddOn.ItemMasterDataForm.LblPickType2", 102);
            // Both calls also move their counters, so the grids start one row below the next free
            // row of the lower column. With the four rows above and nothing in column 1, column 0
            // returns s_topDefault + 75 and column 1 returns s_topDefault + 15. The grids
            // therefore start at s_topDefault + 90.
            m_maxTopSales = Math.Max(GetNextTopValueSalesTab(0), GetNextTopValueSalesTab(1)) + 15;

            // The shelf-life grid is created at left 10 and m_maxTopSales. OnResize later sets its
            // final location and size from the same m_maxTopSales.
            var matrixShelfLife = AddSubTabMatrix(itemActionAdd, "TORDENIA_00003", 102, m_maxTopSales,
                "Logex.AddOn.ItemMasterDataForm.MatrixShelfLife");
            // Columns join a matrix through the column action passed to their constructor, so this
            // action ties the next six columns to the shelf-life grid.
            var columnActionAdd = new SboXmlMatrixColumnAction(matrixShelfLife, "add");
            // The editable argument is 0 or 1, so the line number column is read-only and the
            // country, customer and shelf-life columns are editable.
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_EDIT, "TORDENIA_00004", "#", 30, 0, "TORDENIA_00002", "LineNum");
            // A width of 0 keeps the internal key bound to its data table column without showing
            // it.
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_LINKED_BUTTON, "TORDENIA_00009", "Internal key", 0, 0, "TORDENIA_00002", "InternalKey");
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_LINKED_BUTTON, "TORDENIA_00008", "Country", 60, 1, "TORDENIA_00002", "CountryCode");
            // The extended object links the customer code to the business partner object, and the
            // returned column is used only to set it.
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_LINKED_BUTTON, "TORDENIA_00005", "Customer", 80, 1, "TORDENIA_00002", "CardCode")
                .ExtendedObject = new SboXmlFormExtendedObject(SboObjectType.BusinessPartner, SboObjectType.BusinessPartner);
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_EDIT, "TORDENIA_00006", "Customer name", 120, 0, "TORDENIA_00002", "CardName");
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_EDIT, "TORDENIA_00007", "Shelf life", 60, 1, "TORDENIA_00002", "ShelfLife");
            // Localizing runs after the columns are attached, so their titles are covered along
            // with the grid.
            Parent.ScreenLocalizer.LocalizeObject(matrixShelfLife);

            // The minimum-stock grid gets the same left and top as the shelf-life grid. Only
            // OnResize moves it beside the shelf-life grid, to the right.
            var matrixMinimumStock = AddSubTabMatrix(itemActionAdd, "TORDENIA_00287", 102, m_maxTopSales,
                "Logex.AddOn.ItemMasterDataForm.MatrixMinimumStock");
            // A fresh column action is needed here. Without it, the following columns would be
            // added to the shelf-life grid.
            columnActionAdd = new SboXmlMatrixColumnAction(matrixMinimumStock, "add");
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_EDIT, "TORDENIA_00295", "#", 30, 0, "TORDENIA_00286", "LineNum");
            // Unlike the shelf-life grid, this internal key column is a plain edit column. Its
            // width of 0 hides it just the same.
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_EDIT, "TORDENIA_00288", "Internal key", 0, 0, "TORDENIA_00286", "InternalKey");
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_LINKED_BUTTON, "TORDENIA_00289", "Customer", 80, 1, "TORDENIA_00286", "CardCode")
                .ExtendedObject = new SboXmlFormExtendedObject(SboObjectType.BusinessPartner, SboObjectType.BusinessPartner);
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_EDIT, "TORDENIA_00290", "Customer name", 120, 0, "TORDENIA_00286", "CardName");
            // The warehouse code links to the warehouse object in the same way the customer code
            // links to the business partner.
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_LINKED_BUTTON, "TORDENIA_00291", "Warehouse", 60, 1, "TORDENIA_00286", "SboWhsCode")
                .ExtendedObject = new SboXmlFormExtendedObject(SboObjectType.oWarehouses, SboObjectType.oWarehouses);
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_EDIT, "TORDENIA_00292", "Minimum stock", 80, 1, "TORDENIA_00286", "Quantity");
            // Runs after the last minimum-stock column, for the same reason as the shelf-life
            // call.
            Parent.ScreenLocalizer.LocalizeObject(matrixMinimumStock);
        }

        /// <summary>
        /// The Purchase sub-tab (pane 103) holds the quality status grid: the quality status a
        /// supplier's receptions of the item get. Its size and place are set on resize.
        /// </summary>
        private void Initialize_TordeniaSubTab_Purchase(SboXmlFormItemAction itemActionAdd)
        {
            // The reception field rows the form's combo boxes are read from (Initialize_SetComboBoxValidValues).
            AddStaticTextAndEditField(itemActionAdd, SboControlType.ComboBox, "TORDENIA_0052", "TORDENIA_0053", "OITM", "U_TORDENIA_QSCR", GetLeftValueTab(0),
                GetNextTopValuePurchaseTab(0), "Quarantined quality status reception", "Logex.AddOn.ItemMasterDataForm.LblQuarantinedQualityStatusReception", 103);
            // The second row of column 0 on pane 103 sits 15 pixels below the first.
            AddStaticTextAndEditField(itemActionAdd, SboControlType.ComboBox, "TORDENIA_0143", "TORDENIA_0144", "OITM", "U_TORDENIA_RQSR", GetLeftValueTab(0),
                GetNextTopValuePurchaseTab(0), "Released quality status reception", "Logex.AddOn.ItemMasterDataForm.LblReleasedQualityStatusReception", 103);
            // The third and last purchase row. The purchase grid starts below it.
            AddStaticTextAndEditField(itemActionAdd, SboControlType.ComboBox, "TORDENIA_301", "TORDENIA_0302", "OITM", "U_TORDENIA_RQBD", GetLeftValueTab(0),
                GetNextTopValuePurchaseTab(0), "Remaining quantity by default", "Logex.AddOn.ItemMasterDataForm.LblRemainingQuantityByDefault", 103);
            // Computed the same way as m_maxTopSales. With three rows in column 0 and none in
            // column 1, the grid starts at s_topDefault + 75. OnResize uses this value to place
            // the quality status grid and its delete button.
            m_maxTopPurchase = Math.Max(GetNextTopValuePurchaseTab(0), GetNextTopValuePurchaseTab(1)) + 15;

            // Only one grid is on the Purchase pane. It starts at left 10, and OnResize later
            // limits its width to 410.
            var matrixQualityStatus = AddSubTabMatrix(itemActionAdd, "TORDENIA_Q_003", 103, m_maxTopPurchase,
                "Logex.AddOn.ItemMasterDataForm.MatrixQualityStatus");
            // This column action ties the columns below to the quality status grid.
            var columnActionAdd = new SboXmlMatrixColumnAction(matrixQualityStatus, "add");
            // The line number column is bound to LineNum of data table TORDENIA_Q_002 and is
            // read-only.
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_EDIT, "TORDENIA_Q_004", "#", 30, 0, "TORDENIA_Q_002", "LineNum");
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_EDIT, "TORDENIA_Q_009", "Internal key", 0, 0, "TORDENIA_Q_002", "InternalKey");
            // Supplier codes link to the business partner object, so the supplier column behaves
            // like the customer columns on the Sales pane.
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_LINKED_BUTTON, "TORDENIA_Q_005", "Supplier", 80, 1, "TORDENIA_Q_002", "CardCode")
                .ExtendedObject = new SboXmlFormExtendedObject(SboObjectType.BusinessPartner, SboObjectType.BusinessPartner);
            AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_EDIT, "TORDENIA_Q_006", "Supplier name", 120, 0, "TORDENIA_Q_002", "CardName");
            // The returned column is kept so its display mode and choice list can be set after
            // creation.
            var qualityStatusColumn = AddSubTabMatrixColumn(columnActionAdd, BoFormItemTypes.it_COMBO_BOX, "TORDENIA_Q_007", "Quality status", 100, 1, "TORDENIA_Q_002", "QualityStatusCode");
            // With DisplayDesc set, the combo shows each status description while the bound column
            // keeps the code.
            qualityStatusColumn.DisplayDesc = (int)BoYesNoEnum.tYES;
            // The action starts with an empty list. AddQualityStatusCodes fills it before it is
            // attached to the column.
            var qualityStatusValidValueAction = new SboXmlValidValueAction { Type = "add", ValidValues = new List<SboXmlValidValue>() };
            AddQualityStatusCodes(qualityStatusValidValueAction.ValidValues, true);
            // The column receives a single add action that holds every quality status choice.
            qualityStatusColumn.ValidValues = new List<SboXmlValidValueAction> { qualityStatusValidValueAction };
            Parent.ScreenLocalizer.LocalizeObject(matrixQualityStatus);
        }

        /// <summary>
        /// Creates a six-row grid that is 400 wide and 90 high (15 × 6) on one pane, at left 10.
        /// These are only starting values, which the resize code replaces for the grids it handles.
        /// Visible is 1 and AffectsFormMode is yes, so edits in the grid count as form changes.
        /// </summary>
        private static SboXmlFormItem AddSubTabMatrix(SboXmlFormItemAction itemActionAdd, string uid, int pane, int top, string localizationKey)
        {
            // FromPane and ToPane are the same value, so the grid appears only on that one pane.
            var matrix = new SboXmlFormItem(itemActionAdd)
            {
                Type = (int)BoFormItemTypes.it_MATRIX,
                Uid = uid,
                FromPane = pane,
                ToPane = pane,
                Visible = 1,
                Left = 10,
                Top = top,
                Width = 400,
                Height = 15 * 6,
                LocalizationKey = localizationKey,
                Specific = new SboXmlFormMatrixSpecific
                {
                    SelectionMode = 2,
                }
            };
            matrix.Specific.AffectsFormMode = (int)BoYesNoEnum.tYES;
            return matrix;
        }

        /// <summary>
        /// Creates one bound column and returns it, so callers can add an extended object, a
        /// display mode or choices. The column joins its matrix through the column action passed to
        /// its constructor, so nothing else has to attach it.
        /// </summary>
        private static SboXmlMatrixColumn AddSubTabMatrixColumn(SboXmlMatrixColumnAction columnActionAdd, BoFormItemTypes type, string uid, string title,
            int width, int editable, string dataTableUid, string dataTableColumn)
        {
            // The first argument of SboXmlDataBind is true for every column made here, and the
            // column is bound to the given data table column.
            return new SboXmlMatrixColumn(columnActionAdd)
            {
                Type = (int)type,
                Uid = uid,
                Title = title,
                Width = width,
                Editable = editable,
                DataBind = new SboXmlDataBind(true, dataTableUid, dataTableColumn)
            };
        }

        /// <summary>
        /// Builds the three grids of pane 106: packaging types, batch attributes and allergens. All
        /// three start at the same top and left, and OnResize later stacks them with equal heights.
        /// Combo choices for the first column of each grid are read from the database on one
        /// connection while the XML is built.
        /// </summary>
        private void Initialize_TordeniaSubTab_Attributes(SboXmlFormItemAction itemActionAdd)
        {
            // Grids on the Attributes pane start one 15-pixel row below whichever of the two tab
            // columns reaches lower. For example, if the columns end at 200 and 230, the grids
            // start at 245.
            m_maxTopAttribute = Math.Max(GetNextTopValueAttributesTab(0), GetNextTopValueAttributesTab(1)) + 15*1;

            // This grid is written out in full rather than through AddSubTabMatrix, so it is 410
            // wide instead of 400. The batch attribute and allergen grids follow the same pattern.
            var matrixPackagingType = new SboXmlFormItem(itemActionAdd)
            {
                Type = (int)BoFormItemTypes.it_MATRIX,
                Uid = "TORDENIA_0154",
                FromPane = 106,
                ToPane = 106,
                Visible = 1,
                Left = 10,
                Top = m_maxTopAttribute,
                Width = 410,
                Height = 15 * 6,
                LocalizationKey = "Logex.AddOn.ItemMasterDataForm.MatrixPackagingType",
                Specific = new SboXmlFormMatrixSpecific
                {
                    SelectionMode = 2,
                }
            };
            matrixPackagingType.Specific.AffectsFormMode = (int)BoYesNoEnum.tYES;

            // This column action ties every column up to the batch attribute grid to the packaging
            // type grid.
            var columnActionAdd = new SboXmlMatrixColumnAction(matrixPackagingType, "add");

            // This one connection serves every lookup below, including the report provider, so all
            // of them must stay inside this using block.
            using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                // The line number column of data table TORDENIA_0153 is read-only and 30 wide.
                var matrix_ID = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_EDIT,
                    Uid = "TORDENIA_0155",
                    Title = "#",
                    Width = 30,
                    Editable = 0,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0153", "LineNum")
                };

                // The choice list starts empty and is filled from the packaging type query below.
                var matrix_PackagingTypeCode = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_COMBO_BOX,
                    Uid = "TORDENIA_0156",
                    Visible = 1,
                    Title = "Packaging Type Code",
                    Width = 110,
                    Editable = 1,
                    DisplayDesc = (int)BoYesNoEnum.tYES,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0153", "PackagingTypeCode"),
                    ValidValues = new List<SboXmlValidValueAction>()
                };

                // Choices go into an add action, which is then attached to the column's
                // ValidValues list.
                var comboPackagingTypeValidValueAction = new SboXmlValidValueAction
                {
                    Type = "add",
                    ValidValues = new List<SboXmlValidValue>()
                };

                // The combo choices are read once, when the form XML is built. Packaging types
                // added to the database later do not appear until the form is created again. An
                // empty result leaves the combo with no choices.
                string commandText = SboCommands.GetQueryGetAllPackagingTypes();
                // The query text comes from SboCommands, and RunQuery logs through s_log. The
                // record set is disposed when the block ends.
                using (var recordSet = SboRecordsetHelper.RunQuery(s_log, commandText, dbConnection))
                {
                    // Without MoveNext at the end of each pass, EoF never turns true and this loop
                    // never ends.
                    while (!recordSet.EoF)
                    {
                        // The UoM code is what is stored in the bound column. With DisplayDesc
                        // set, the user sees the UoM name instead.
                        comboPackagingTypeValidValueAction.ValidValues.Add(
                            new SboXmlValidValue
                            {
                                Value = recordSet.GetTypedValue<string>("UomCode"),
                                Descr = recordSet.GetTypedValue<string>("UomName")
                            });
                        recordSet.MoveNext();
                    }
                }

                // Attaching the filled action makes the packaging type rows the combo's only
                // choices.
                matrix_PackagingTypeCode.ValidValues.Add(comboPackagingTypeValidValueAction);

                // Quantity is an editable edit column bound to the Quantity field of each
                // packaging line.
                var matrix_Quantity = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_EDIT,
                    Uid = "TORDENIA_0157",
                    Title = "Quantity",
                    Width = 100,
                    Editable = 1,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0153", "Quantity"),
                    ExtendedObject = new SboXmlFormExtendedObject(SboObjectType.oItems, SboObjectType.oItems)
                };

                // Each column is registered with the matrix through the columnActionAdd passed to
                // its constructor. Reusing this variable for the next column leaves the earlier
                // one in the matrix.
                matrix_PackagingTypeCode = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_COMBO_BOX,
                    Uid = "TORDENIA_0159",
                    Title = "Barcode type",
                    Width = 0,
                    Editable = 0,
                    DisplayDesc = (int)BoYesNoEnum.tYES,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0153", "BarcodeType"),
                    ValidValues = new List<SboXmlValidValueAction>()
                };

                // A new action instance is created, so the packaging type list already attached
                // above stays unchanged.
                comboPackagingTypeValidValueAction = new SboXmlValidValueAction
                {
                    Type = "add",
                    ValidValues = new List<SboXmlValidValue>()
                };

                // The bound BarcodeType field holds only these codes: G or Y. The descriptions are
                // localized when the form is built.
                comboPackagingTypeValidValueAction.ValidValues.Add(
                    new SboXmlValidValue
                    {
                        Value = "G",
                        Descr = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.ItemMasterDataForm.BarcodeType.GTIN")
                    });
                // The second and last barcode type choice.
                comboPackagingTypeValidValueAction.ValidValues.Add(
                    new SboXmlValidValue
                    {
                        Value = "Y",
                        Descr = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.ItemMasterDataForm.BarcodeType.Free")
                    });

                // The barcode type column is hidden and read-only but still holds its choices for
                // display.
                matrix_PackagingTypeCode.ValidValues.Add(comboPackagingTypeValidValueAction);

                // With a width of 0, this column stays bound to the data source without taking
                // visible space.
                var matrix_Barcode = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_EDIT,
                    Uid = "TORDENIA_0158",
                    Title = "Barcode",
                    Width = 0,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0153", "Barcode"),
                    Editable = 0
                };

                // The variable now refers to the "Ask during quantity by pack" column, which is
                // editable and bound to AskDuringReception.
                matrix_PackagingTypeCode = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_COMBO_BOX,
                    Uid = "TORDENIA_0160",
                    Title = "Ask during quantity by pack",
                    Width = 140,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0153", "AskDuringReception"),
                    Editable = 1,
                    DisplayDesc = (int)BoYesNoEnum.tYES,
                    ValidValues = new List<SboXmlValidValueAction>()
                };

                matrix_PackagingTypeCode.ValidValues = new List<SboXmlValidValueAction>();

                // Each combo gets its own action object, so the No and Yes lists of the two flag
                // columns are separate.
                comboPackagingTypeValidValueAction = new SboXmlValidValueAction
                {
                    Type = "add",
                    ValidValues = new List<SboXmlValidValue>()
                };

                // The stored values are N and Y. Other code reading AskDuringReception or
                // HideDuringEnteringQuantity compares against these letters.
                comboPackagingTypeValidValueAction.ValidValues.Add(
                    new SboXmlValidValue
                    {
                        Value = "N",
                        Descr = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.Boolean.No")
                    });
                // No is added before Yes, so it is listed first in the combo.
                comboPackagingTypeValidValueAction.ValidValues.Add(
                    new SboXmlValidValue
                    {
                        Value = "Y",
                        Descr = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.Boolean.Yes")
                    });

                // This attaches the N and Y choices to the AskDuringReception column.
                matrix_PackagingTypeCode.ValidValues.Add(comboPackagingTypeValidValueAction);

                // This is the second flag column. It is bound to HideDuringEnteringQuantity and
                // offers the same two stored values.
                matrix_PackagingTypeCode = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_COMBO_BOX,
                    Uid = "TORDENIA_0179",
                    Title = "Hide during entering quantity",
                    Width = 140,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0153", "HideDuringEnteringQuantity"),
                    Editable = 1,
                    DisplayDesc = (int)BoYesNoEnum.tYES,
                    ValidValues = new List<SboXmlValidValueAction>()
                };

                // The list is rebuilt rather than shared with the previous column, so changes to
                // one list do not affect the other.
                comboPackagingTypeValidValueAction = new SboXmlValidValueAction
                {
                    Type = "add",
                    ValidValues = new List<SboXmlValidValue>()
                };

                // The texts come from the same localization keys as the previous column, so both
                // show the same words.
                comboPackagingTypeValidValueAction.ValidValues.Add(
                    new SboXmlValidValue
                    {
                        Value = "N",
                        Descr = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.Boolean.No")
                    });
                comboPackagingTypeValidValueAction.ValidValues.Add(
                    new SboXmlValidValue
                    {
                        Value = "Y",
                        Descr = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.Boolean.Yes")
                    });

                // This attaches the N and Y choices to the HideDuringEnteringQuantity column.
                matrix_PackagingTypeCode.ValidValues.Add(comboPackagingTypeValidValueAction);

                // The report key combo stores a report's internal key in ItemLabelReportKey.
                matrix_PackagingTypeCode = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_COMBO_BOX,
                    Uid = "TORDENIA_0254",
                    Title = "Report key",
                    Width = 140,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0153", "ItemLabelReportKey"),
                    Editable = 1,
                    DisplayDesc = (int)BoYesNoEnum.tYES,
                    ValidValues = new List<SboXmlValidValueAction>()
                };

                // Fresh action for the report list.
                comboPackagingTypeValidValueAction = new SboXmlValidValueAction
                {
                    Type = "add",
                    ValidValues = new List<SboXmlValidValue>()
                };

                // This entry is added before the reports, so it comes first. The "0" key with an
                // empty text lets a line have no label report selected.
                comboPackagingTypeValidValueAction.ValidValues.Add(
                    new SboXmlValidValue
                    {
                        Value = "0",
                        Descr = string.Empty
                    });

                // Only reports of the ITM-LBL kind are offered, with names in the database
                // culture. Their internal keys are turned into strings because combo values are
                // strings.
                using (var localized = new TordeniaReportProvider(dbConnection).GetLocalizedReports(dbConnection.DbCultureInfo, "ITM-LBL"))
                {
                    // The provider result is stepped through like a record set, one report per
                    // pass, until EoF.
                    while (!localized.EoF)
                    {
                        comboPackagingTypeValidValueAction.ValidValues.Add(
                            new SboXmlValidValue
                            {
                                Value = localized.InternalKey.ToString(),
                                Descr = localized.Name
                            });
                        // Moves to the next report; without this the loop does not end.
                        localized.MoveNext();
                    }
                }

                // The combo holds the "0" entry followed by every ITM-LBL report found, so an
                // empty report set still leaves the "0" entry.
                matrix_PackagingTypeCode.ValidValues.Add(comboPackagingTypeValidValueAction);

                // The number of label copies is an editable edit column next to the report key.
                var matrix_ReportNumberOfCopies = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_EDIT,
                    Uid = "TORDENIA_0255",
                    Title = "# copies",
                    Width = 100,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0153", "ItemLabelReportNumberOfCopies"),
                    Editable = 1
                };
                // This call runs only after all of this grid's columns are added, so it covers the
                // whole matrix item.
                Parent.ScreenLocalizer.LocalizeObject(matrixPackagingType);

                // All three grids sit on pane 106 and share the same top, left and size.
                matrixPackagingType = new SboXmlFormItem(itemActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_MATRIX,
                    Uid = "TORDENIA_0240",
                    FromPane = 106,
                    ToPane = 106,
                    Visible = 1,
                    Left = 10,
                    Top = m_maxTopAttribute,
                    Width = 410,
                    Height = 15 * 6,
                    LocalizationKey = "Logex.AddOn.ItemMasterDataForm.MatrixBatchAttribute",
                    Specific = new SboXmlFormMatrixSpecific
                    {
                        SelectionMode = 2,
                    }
                };
                // AffectsFormMode makes an edit in the grid move the form into update mode, so the
                // change gets saved with the item.
                matrixPackagingType.Specific.AffectsFormMode = (int)BoYesNoEnum.tYES;

                // A new column action is needed for each matrix. Every column created after this
                // point belongs to TORDENIA_0240, not the packaging grid.
                columnActionAdd = new SboXmlMatrixColumnAction(matrixPackagingType, "add");

                // The batch attribute grid has its own data table, TORDENIA_0239, and its own line
                // number field, LineNumBA. The column UID is also LineNumBA.
                var matrix_BA_ID = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_EDIT,
                    Uid = "LineNumBA",
                    Title = "#",
                    Width = 30,
                    Editable = 0,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0239", "LineNumBA")
                };

                // Batch attribute codes are chosen from a combo whose list comes from the query
                // below.
                var matrix_BA_BatchAttributeCode = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_COMBO_BOX,
                    Uid = "TORDENIA_0241",
                    Visible = 1,
                    Title = "Batch attribute code",
                    Width = 110,
                    Editable = 1,
                    DisplayDesc = (int)BoYesNoEnum.tYES,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0239", "BatchAttributeCode"),
                    ValidValues = new List<SboXmlValidValueAction>()
                };

                // Separate action so this list is independent of the packaging grid's lists.
                var comboBatchAttributeTypeValidValueAction = new SboXmlValidValueAction
                {
                    Type = "add",
                    ValidValues = new List<SboXmlValidValue>()
                };

                // This follows the same pattern as the packaging types. Code is stored, Name is
                // shown, and the list is fixed when the form is built.
                commandText = SboCommands.GetQueryGetAllBatchAttributeTypes();
                // This query runs on the same connection as the packaging type query, while it is
                // still open.
                using (var recordSet = SboRecordsetHelper.RunQuery(s_log, commandText, dbConnection))
                {
                    while (!recordSet.EoF)
                    {
                        comboBatchAttributeTypeValidValueAction.ValidValues.Add(
                            new SboXmlValidValue
                            {
                                Value = recordSet.GetTypedValue<string>("Code"),
                                Descr = recordSet.GetTypedValue<string>("Name")
                            });
                        recordSet.MoveNext();
                    }
                }

                // This attaches the batch attribute codes read above as the combo's only choices.
                matrix_BA_BatchAttributeCode.ValidValues.Add(comboBatchAttributeTypeValidValueAction);

                // The variable is reused for the entry option column. The code column stays in the
                // grid because its column action already holds it.
                matrix_BA_BatchAttributeCode = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_COMBO_BOX,
                    Uid = "TORDENIA_0242",
                    Title = "Value entry option at reception",
                    Width = 120,
                    Editable = 1,
                    DisplayDesc = (int)BoYesNoEnum.tYES,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0239", "ValueEntryOption"),
                    ExtendedObject = new SboXmlFormExtendedObject(SboObjectType.oItems, SboObjectType.oItems),
                    ValidValues = new List<SboXmlValidValueAction>()
                };

                // Fixed list for how a value is asked for at reception.
                var comboBatchAttributeValueEntryOptionValidValueAction = new SboXmlValidValueAction
                {
                    Type = "add",
                    ValidValues = new List<SboXmlValidValue>()
                };

                // The stored ValueEntryOption values are the literal strings REQUIRED, OPTIONAL
                // and HIDDEN.
                comboBatchAttributeValueEntryOptionValidValueAction.ValidValues.Add(
                    new SboXmlValidValue
                    {
                        Value = "REQUIRED",
                        Descr = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.ValueEntryOption.Required")
                    });
                // Second of the three options.
                comboBatchAttributeValueEntryOptionValidValueAction.ValidValues.Add(
                    new SboXmlValidValue
                    {
                        Value = "OPTIONAL",
                        Descr = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.ValueEntryOption.Optional")
                    });
                // Third of the three options.
                comboBatchAttributeValueEntryOptionValidValueAction.ValidValues.Add(
                    new SboXmlValidValue
                    {
                        Value = "HIDDEN",
                        Descr = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.ValueEntryOption.Hidden")
                    });

                // Attaching here makes REQUIRED, OPTIONAL and HIDDEN the only choices of the entry
                // option column.
                matrix_BA_BatchAttributeCode.ValidValues.Add(comboBatchAttributeValueEntryOptionValidValueAction);

                // A check box bound to IsLinkedToBatch. It is the last batch attribute column.
                var matrix_BA_IsLinkedToBatch = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_CHECK_BOX,
                    Uid = "TORDENIA_A_01",
                    Title = "Is linked to batch?",
                    Width = 110,
                    Editable = 1,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0239", "IsLinkedToBatch")
                };
                // Called once all batch attribute columns are attached.
                Parent.ScreenLocalizer.LocalizeObject(matrixPackagingType);

                //allergens table
                matrixPackagingType = new SboXmlFormItem(itemActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_MATRIX,
                    Uid = "TORDENIA_0259",
                    FromPane = 106,
                    ToPane = 106,
                    Visible = 1,
                    Left = 10,
                    Top = m_maxTopAttribute,
                    Width = 410,
                    Height = 15 * 6,
                    LocalizationKey = "Logex.AddOn.ItemMasterDataForm.MatrixAllergen",
                    Specific = new SboXmlFormMatrixSpecific
                    {
                        SelectionMode = 2,
                    }
                };
                matrixPackagingType.Specific.AffectsFormMode = (int)BoYesNoEnum.tYES;

                // Columns from here on belong to the allergen grid TORDENIA_0259.
                columnActionAdd = new SboXmlMatrixColumnAction(matrixPackagingType, "add");

                // The allergen grid uses data table TORDENIA_0258 and its own line number field,
                // LineNumAL.
                var matrix_A_ID = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_EDIT,
                    Uid = "LineNumAL",
                    Title = "#",
                    Width = 30,
                    Editable = 0,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0258", "LineNumAL")
                };

                // Allergen codes are chosen from a combo. DisplayDesc shows each name while the
                // code is stored.
                var matrix_A_AllergenCode = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_COMBO_BOX,
                    Uid = "TORDENIA_0260",
                    Visible = 1,
                    Title = "Allergen code",
                    Width = 110,
                    Editable = 1,
                    DisplayDesc = (int)BoYesNoEnum.tYES,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0258", "AllergenCode"),
                    ValidValues = new List<SboXmlValidValueAction>()
                };

                // This action is filled by the allergen query and belongs only to the allergen
                // code column.
                var comboAllergenTypeValidValueAction = new SboXmlValidValueAction
                {
                    Type = "add",
                    ValidValues = new List<SboXmlValidValue>()
                };

                // Allergen codes are read at build time in the same way. An empty table gives a
                // combo with no choices.
                commandText = SboCommands.GetQueryGetAllAllergenTypes();
                // Still inside the shared connection block, so this is the last query on that
                // connection.
                using (var recordSet = SboRecordsetHelper.RunQuery(s_log, commandText, dbConnection))
                {
                    while (!recordSet.EoF)
                    {
                        comboAllergenTypeValidValueAction.ValidValues.Add(
                            new SboXmlValidValue
                            {
                                Value = recordSet.GetTypedValue<string>("Code"),
                                Descr = recordSet.GetTypedValue<string>("Name")
                            });
                        recordSet.MoveNext();
                    }
                }

                // This attaches the allergen codes read above to the allergen code column.
                matrix_A_AllergenCode.ValidValues.Add(comboAllergenTypeValidValueAction);

                // The variable is reused for the check box. The code column stays in the grid
                // because its column action already holds it.
                matrix_A_AllergenCode = new SboXmlMatrixColumn(columnActionAdd)
                {
                    Type = (int)BoFormItemTypes.it_CHECK_BOX,
                    Uid = "TORDENIA_A_02",
                    Title = "Can contain allergen?",
                    Width = 110,
                    Editable = 1,
                    DataBind = new SboXmlDataBind(true, "TORDENIA_0258", "CanContainAllergen")
                };
                // Called once all allergen columns are attached.
                Parent.ScreenLocalizer.LocalizeObject(matrixPackagingType);
            }
        }

        /// <summary>
        /// Builds the seven Tordenia sub-tabs under the main tab item and returns each one to the
        /// caller.
        /// </summary>
        private void Initialize_CreateTordeniaXmlSubTabControls(SboXmlFormItemAction itemActionAdd, SboXmlFormItem fensanixTabControlItem,
            out SboXmlFormItem subTabInventoryControl, out SboXmlFormItem subTabSalesControl, out SboXmlFormItem subTabPurchaseControl,
            out SboXmlFormItem subTabProductionControl, out SboXmlFormItem subTabCatchWeightControl, out SboXmlFormItem subTabAttributesControl, out SboXmlFormItem subTabThreePLControl)
        {
            // SetSubTabControl takes this value by ref and moves it on after each tab. The order
            // of the calls below therefore sets the tabs' left-to-right order: Inventory first,
            // then Sales, and so on, whatever their UIDs.
            int subTabControlLeft = 10;

            // Sub-tabs sit one 20-pixel row below the main tab. Their size is taken from the
            // attachment tab control, so that control must be set up before this runs.
            int subTabControlTop = fensanixTabControlItem.Top + 20;
            // Every sub-tab has the same width. Each call adds that width to subTabControlLeft, so
            // tab n starts at 10 + n × width. For example, a width of 100 places the tabs at 10,
            // 110, 210 and onward.
            int subTabControlWidth = m_attachmentTabControl.Width;
            int subTabControlHeight = m_attachmentTabControl.Height;

            // The first tab placed gets left 10. UIDs, tab order values and left-to-right position
            // are set independently of each other.
            subTabInventoryControl = SetSubTabControl(itemActionAdd, "TORDENIA_TAB103",
                ref subTabControlLeft,
                1130,
                "Inventory",
                "Logex.AddOn.ItemMasterDataForm.SubTabInventoryFensanix",
                subTabControlTop, subTabControlWidth, subTabControlHeight);

            // Second position: Sales, with UID TORDENIA_TAB101.
            subTabSalesControl = SetSubTabControl(itemActionAdd, "TORDENIA_TAB101",
                ref subTabControlLeft,
                1110,
                "Sales",
                "Logex.AddOn.ItemMasterDataForm.SubTabSalesFensanix",
                subTabControlTop, subTabControlWidth, subTabControlHeight);

            // Third position: Purchase.
            subTabPurchaseControl = SetSubTabControl(itemActionAdd, "TORDENIA_TAB102",
                ref subTabControlLeft,
                1120,
                "Purchase",
                "Logex.AddOn.ItemMasterDataForm.SubTabPurchaseFensanix",
                subTabControlTop, subTabControlWidth, subTabControlHeight);

            // Fourth position: Production.
            subTabProductionControl = SetSubTabControl(itemActionAdd, "TORDENIA_TAB104",
                ref subTabControlLeft,
                1140,
                "Production",
                "Logex.AddOn.ItemMasterDataForm.SubTabProductionFensanix",
                subTabControlTop, subTabControlWidth, subTabControlHeight);

            // Catch weight, Attributes and 3PL are each given tab order 1160.
            subTabCatchWeightControl = SetSubTabControl(itemActionAdd, "TORDENIA_TAB105",
                ref subTabControlLeft,
                1160,
                "Catch weight",
                "Logex.AddOn.ItemMasterDataForm.SubTabCatchWeightFensanix",
                subTabControlTop, subTabControlWidth, subTabControlHeight);

            // Sixth position: Attributes. Its pane holds the three grids built in
            // Initialize_TordeniaSubTab_Attributes.
            subTabAttributesControl = SetSubTabControl(itemActionAdd, "TORDENIA_TAB106",
                ref subTabControlLeft,
                1160,
                "Attributes",
                "Logex.AddOn.ItemMasterDataForm.SubTabAttributesFensanix",
                subTabControlTop, subTabControlWidth, subTabControlHeight);

            // Last tab. After this call subTabControlLeft lies past the end of the row, and it is
            // not used again.
            subTabThreePLControl = SetSubTabControl(itemActionAdd, "TORDENIA_TAB107",
                ref subTabControlLeft,
                1160,
                "3PL",
                "Logex.AddOn.ItemMasterDataForm.SubTab3PLFensanix",
                subTabControlTop, subTabControlWidth, subTabControlHeight);
        }

        /// <summary>
        /// Adds one sub-tab of the Fensanix tab at the given left position, shown on the Fensanix
        /// panes 100 to 107, and moves left on by the tab's width for the next one.
        /// </summary>
        private SboXmlFormItem SetSubTabControl(SboXmlFormItemAction itemActionAdd, string uniqueID, ref int left, int tabOrder,
            string defaultCaption, string localizationKey, int top, int width, int height)
        {
            // The item is shown on every pane from 100 to 107, so the sub-tab row stays visible
            // whichever sub-tab pane is open.
            var subTab = new SboXmlFormItem(itemActionAdd)
            {
                Type = 99,
                Uid = uniqueID,
                Left = left,
                Top = top,
                Width = width,
                Height = height,
                TabOrder = tabOrder,
                FromPane = 100,
                ToPane = 107,
                Visible = (int)BoYesNoEnum.tYES,
                Specific = new SboXmlFormItemSpecific { Caption = defaultCaption },
                LocalizationKey = localizationKey,
            };
            // Localizing after creation replaces the default caption with the text for
            // localizationKey, when one exists.
            Parent.ScreenLocalizer.LocalizeObject(subTab);
            // Advancing the caller's left by ref lets the next call start where this tab ends.
            left += width;
            return subTab;
        }

        /// <summary>
        /// Takes the sub-tab added by the form XML and lets a click on it open its pane.
        /// </summary>
        private SboTabControl SetSubTabControl(string uniqueID)
        {
            // The UID must match an item from the form XML. This overload only looks the tab up
            // and adds the click handler, and does not create it.
            SboTabControl subTab = Controls.Get<SboTabControl>(uniqueID);
            // Each lookup adds a handler, so calling this twice for one UID makes folder_Click run
            // twice per click.
            subTab.Click += folder_Click;
            return subTab;
        }

        /// <summary>
        /// Looks up the second-UoM and free-stock columns of the inventory matrix by their UIDs. It
        /// makes them right-aligned like numbers and read-only, because these values are shown, not
        /// entered. m_inventoryMatrix must already be assigned.
        /// </summary>
        private void Initialize_SetInventoryMatrixTordeniaColumns()
        {
            // Each lookup is by the column UID in the inventory matrix, and the typed wrapper is
            // kept in a field for later use.
            m_inventoryMatrix_Uom2WarehouseQty =
                m_inventoryMatrix.Columns.Get<SboMatrixEditTextColumn>("U_TORDENIA_UOM2QTY_WH");
            m_inventoryMatrix_Uom2WarehouseQty.RightJustified = true;

            m_inventoryMatrix_Uom2ConfirmedQty =
                m_inventoryMatrix.Columns.Get<SboMatrixEditTextColumn>("U_TORDENIA_UOM2QTY_CF");
            m_inventoryMatrix_Uom2ConfirmedQty.RightJustified = true;

            m_inventoryMatrix_Uom2OrderedQty =
                m_inventoryMatrix.Columns.Get<SboMatrixEditTextColumn>("U_TORDENIA_UOM2QTY_OR");
            m_inventoryMatrix_Uom2OrderedQty.RightJustified = true;

            m_inventoryMatrix_Uom2AvailableQty =
                m_inventoryMatrix.Columns.Get<SboMatrixEditTextColumn>("U_TORDENIA_UOM2QTY_AV");
            m_inventoryMatrix_Uom2AvailableQty.RightJustified = true;

            // The free stock column is the one RefreshInventoryMatrixTordeniaFreeColumn writes
            // with SetCellWithoutValidation, so being read-only does not block those writes.
            m_inventoryMatrix_FreeStock = m_inventoryMatrix.Columns.Get<SboMatrixEditTextColumn>("U_TORDENIA_FREE");
            m_inventoryMatrix_FreeStock.RightJustified = true;

            // Editable is set only after all five lookups, so a missing column UID stops before
            // any column is changed.
            m_inventoryMatrix_Uom2WarehouseQty.Editable = false;
            m_inventoryMatrix_Uom2ConfirmedQty.Editable = false;
            m_inventoryMatrix_Uom2OrderedQty.Editable = false;
            m_inventoryMatrix_Uom2AvailableQty.Editable = false;
            m_inventoryMatrix_FreeStock.Editable = false;
        }
    }
}
