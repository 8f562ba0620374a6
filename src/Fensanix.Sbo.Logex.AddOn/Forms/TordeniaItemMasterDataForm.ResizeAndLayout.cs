/*
 * Lays out the item master data form's matrices, delete buttons, sub-tab headers and group
 * rectangle on every resize, fills the inventory matrix's free column from per-warehouse stock
 * queries, and hands out stacked top offsets for controls placed on each tab. OnResize treats the
 * m_maxTop* fields as the start rows of each tab's matrix area and sizes matrices from the form
 * height left below them. RefreshInventoryMatrixTordeniaFreeColumn runs only while
 * m_refreshTordeniaFreeColumn is set and clears it, so each request causes one query pass. The
 * GetNextTopValue* helpers share one rule: each call moves a per-column cursor down 15 pixels.
 */
using System;
using System.Linq;
using System.Drawing;
using SAPbouiCOM;
using SAPbobsCOM;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Data.Generators;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation;
using Fensanix.Foundation.Licensing;
using Fensanix.Sbo.Logex.Shared;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    public partial class TordeniaItemMasterDataForm : SboForm
    {
        /// <summary>
        /// Shared by instance and static code; the static quantity query passes it to RunQuery for
        /// logging.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected override void OnResize()
        {
            // All controls are moved while the freezer is held, and it is disposed at the end of
            // the block, so the new layout appears in one step.
            using (new SboForm.Freezer(this))
            {
                base.OnResize();
                int width = Width;
                int height = Height;

                if (m_shelfLifeMatrix == null)
                {
                    //Form was closed (not yet deconstructed), so we have nothing to do here.
                    return;
                }

                // Only the attributes tab uses this floor of 645, so its three matrices keep a
                // usable height on short forms; for example a height of 500 is treated as 645.
                int minFormHeight = height > 645 ? height : 645;

                int left = 15;
                int top = 19;
                // Height left below the purchase matrix start after a 90 px bottom margin, the 19
                // px top gap and 10 px; for example height 700 and m_maxTopPurchase 200 give
                // 700-200-90-19-10 = 381.
                int height2 = height - m_maxTopPurchase - 90 - top - 10;

                m_qualityStatusMatrix.Location = new Point(left, m_maxTopPurchase);
                // Width follows the form but is capped at 410 px; below the cap it leaves 65 px to
                // the right edge.
                m_qualityStatusMatrix.Size = new Size(Math.Min(width - left - 50, 410), height2);
                // Delete buttons on these tabs sit 5 px under the bottom of their matrix.
                m_deleteButtonQualityStatus.Location = new System.Drawing.Point(left, m_maxTopPurchase + height2 + 5);

                height2 = height - m_maxTopSales - 90 - top - 10;
                // Ten less than the 410 cap, so the shelf life matrix plus a 10 px gap leaves room
                // for a second matrix beside it; the same width is reused for the UDF
                // availabilities matrix.
                var width2 = Math.Min(width - left - 50, 410) - 10;

                m_shelfLifeMatrix.Location = new Point(left, m_maxTopSales);
                m_shelfLifeMatrix.Size = new Size(width2, height2);
                m_deleteButtonShelfLife.Location = new System.Drawing.Point(left, m_maxTopSales + height2 + 5);

                height2 = height - m_maxTopSales - 90 - top - 10;

                // Places the minimum stock matrix 10 px right of the shelf life matrix; at full
                // width that is 15+400+10 = 425.
                int left2 = left + width2 + 10;
                m_minimumStockMatrix.Location = new Point(left2, m_maxTopSales);
                m_minimumStockMatrix.Size = new Size(Math.Min(width - left + 410 - 50, 410), height2);
                m_deleteButtonMinimumStock.Location = new System.Drawing.Point(left2, m_maxTopSales + height2 + 5);

                left2 = left + width2 + 10;
                m_udfAvailabilitiesMatrix.Location = new Point(left2, m_maxTopInventory);
                // Only position and width change; the matrix keeps its current height, and its
                // delete button follows that actual bottom edge.
                m_udfAvailabilitiesMatrix.Size = new Size(width2, m_udfAvailabilitiesMatrix.Height);
                m_deleteButtonUfAvailabilities.Location = new System.Drawing.Point(left2, m_udfAvailabilitiesMatrix.Top + m_udfAvailabilitiesMatrix.Height + 5);

                // Splits the inventory area in two for the zone type and default location
                // matrices, after the 90 px margin and 20 px of gaps; height 700 and
                // m_maxTopInventory 150 give (700-150-110)/2 = 220.
                int height3 = (height - m_maxTopInventory - 90 - 20) / 2;
                left = 15;
                width2 = Math.Min(width - left - 50, 310);

                m_zoneTypeMatrix.Location = new Point(left, m_maxTopInventory);
                m_zoneTypeMatrix.Size = new Size(width2, height3);
                // On the inventory tab the delete buttons sit to the right of their matrix, 5 px
                // below its top, not underneath it.
                m_deleteButtonZoneType.Location = new System.Drawing.Point(left + width2 + 10, m_maxTopInventory + 5);

                // Stacks the default location matrix 10 px under the zone type matrix, using its
                // size as just set.
                int top3 = m_zoneTypeMatrix.Top + m_zoneTypeMatrix.Height + 10;

                width2 = Math.Min(width - left - 50, 310);
                m_warehouseDefaultLocationMatrix.Location = new Point(left, top3);
                m_warehouseDefaultLocationMatrix.Size = new Size(width2, height3);
                m_deleteButtonWarehouseDefaultLocation.Location = new System.Drawing.Point(left + width2 + 10, top3 + 5);

                //Attributes...
                top3 = m_maxTopAttribute;
                // The three attribute matrices share the remaining height equally after 90, three
                // 19 px gaps and 30; with minFormHeight 645 and m_maxTopAttribute 100 this is
                // 368/3 = 122 by integer division.
                height2 = (minFormHeight - m_maxTopAttribute - 90 - top - top - top - 30) / 3;
                m_packagingTypeMatrix.Location = new Point(left, m_maxTopAttribute);
                m_packagingTypeMatrix.Size = new Size(Math.Min(width - left - 50, 410), height2);
                m_deleteButtonPackagingType.Location = new System.Drawing.Point(left, top3 + height2 + 5);

                height2 = (minFormHeight - m_maxTopAttribute - 90 - top - top - top - 30) / 3;
                // Each following matrix starts height2 plus 29 px below the previous top, leaving
                // room for the previous delete button.
                top3 = top3 + height2 + top + 10;
                m_batchAttributeMatrix.Location = new Point(left, top3);
                // Left was set to left on the line above, so this width matches the other
                // attribute matrices.
                m_batchAttributeMatrix.Size = new Size(Math.Min(width - m_batchAttributeMatrix.Left - 50, 410), height2);
                m_deleteButtonbatchAttribute.Location = new System.Drawing.Point(left, top3 + height2 + 5);

                height2 = (minFormHeight - m_maxTopAttribute - 90 - top - top - top - 30) / 3;
                top3 = top3 + height2 + top + 10;
                m_allergenMatrix.Location = new Point(left, top3);
                m_allergenMatrix.Size = new Size(Math.Min(width - left - 50, 410), height2);
                m_deleteButtonAllergen.Location = new System.Drawing.Point(left, top3 + height2 + 5);

                //Tabs

                var topTab = 10;

                // Despite its name, topTab is a horizontal offset: the seven tab headers sit at
                // 10, 110, up to 610, 100 px apart.
                m_subTabInventoryControl.Left = topTab;
                topTab += 100;
                m_subTabSalesControl.Left = topTab;
                topTab += 100;
                m_subTabPurchaseControl.Left = topTab;
                topTab += 100;
                m_subTabProductionControl.Left = topTab;
                topTab += 100;
                m_subTabCatchWeightControl.Left = topTab;
                topTab += 100;
                m_subTabAttributesControl.Left = topTab;
                topTab += 100;
                m_subTabThreePLControl.Left = topTab;


                int posTop = m_subTabInventoryControl.Top;

                // The rectangle starts 20 px under the tab headers, spans the form width less 35
                // px and ends 35 px above the OK button.
                m_grpRectangle.Left = m_subTabInventoryControl.Left;
                m_grpRectangle.Top = posTop + 20;
                m_grpRectangle.Width = width - 35;
                m_grpRectangle.Height = m_okButton.Top - 35 - posTop;

                // The label follows 10 px after the supplier catalog number field, so it moves
                // when that field is widened.
                m_supplierItemDescriptionLabel.Left = m_supplierCatNumEditText.Left + m_supplierCatNumEditText.Width + 10;

                const int suppItemDescWidth = 100;
                // Treats the label as 100 px wide and adds a 10 px gap before the description
                // text.
                m_supplierItemDescriptionText.Left = m_supplierItemDescriptionLabel.Left + suppItemDescWidth + 10;

            }
        }

        private void RefreshInventoryMatrixTordeniaFreeColumn()
        {
            // When the matrix is hidden the flag stays set, so the refresh stays pending until it
            // is shown.
            if (!m_inventoryMatrix.Visible || !m_refreshTordeniaFreeColumn)
            {
                return;
            }
            //We will do an update to refresh the TORDENIA Free column.
            m_refreshTordeniaFreeColumn = false;

            var availableQuantityPerWhs = new TordeniaSortedDictionary<string, double>();
            var lockedQuantityPerWhs = new TordeniaSortedDictionary<string, double>();
            // Numbers written to the cells are formatted with the database connection's culture.
            IFormatProvider culture = ((TordeniaDbConnection)Parent.SboConnection).DbCultureInfo;
            GetTotalQtyTotalLockedQtyPerWarehouse(availableQuantityPerWhs, lockedQuantityPerWhs, m_itemCodeEditText.Value);
            using (new SboForm.Freezer(this))
            {
                var rowsCount = m_inventoryMatrix.RowCount;
                // Matrix rows are 1-based, so rows 1 to RowCount are updated.
                for (int i = 1; i <= rowsCount; i++)
                {
                    // Column "1" holds the warehouse code used as the key into both dictionaries.
                    var baseSboCode = m_inventoryMatrix.GetCell<SboMatrixEditTextCell>("1", i).Value;
                    double availableQuantity;
                    // A warehouse with no row in a result keeps 0, so 50 available and none locked
                    // gives 50, and a warehouse in neither result gives 0.
                    availableQuantityPerWhs.TryGetValue(baseSboCode, out availableQuantity);
                    double lockedQuantity;
                    lockedQuantityPerWhs.TryGetValue(baseSboCode, out lockedQuantity);
                    // Free quantity is available minus locked, written as a culture-formatted
                    // string straight into the U_TORDENIA_FREE cell.
                    m_inventoryMatrix.InternalSboMatrixObject.SetCellWithoutValidation(i, "U_TORDENIA_FREE",
                        (availableQuantity - lockedQuantity).ToString(culture));
                }
            }
        }

        /// <summary>
        /// Gets quantities per warehouse regarding what is expired and what is not available for picking (according to Prod_CanBeOnPickList)
        /// </summary>
        /// <param name="totalQtyPerSboWarehouse">Output dictionary with available (for picking) quantities per warehouse</param>
        /// <param name="totalLockedQtyPerSboWarehouse">Output dictionary with locked (not for picking) quantities per warehouse</param>
        /// <param name="itemCode">SBO item code</param>
        public static void GetTotalQtyTotalLockedQtyPerWarehouse(
            TordeniaSortedDictionary<string, double> totalQtyPerSboWarehouse,
            TordeniaSortedDictionary<string, double> totalLockedQtyPerSboWarehouse,
            string itemCode)
        {
            // Both queries share this one connection, which is disposed after the second result
            // set is read.
            using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
            {
                var pickProposalHelper = new PickListProposalHelper(dbConnection);
                // These quality status codes are passed to the first query only; the locked
                // quantity query receives null for that argument.
                var sboQualityStatusCodesThatAreConsideredToBeExpired = pickProposalHelper.GetQualityStatusesThatCanBeShipped(false, null, true, false);
                var query = SboCommands.GetQueryGetTotalQuantityByWarehouse(itemCode, null, dbConnection.DbCultureInfo, sboQualityStatusCodesThatAreConsideredToBeExpired, true, dbConnection.DbTool);
                using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                {
                    while (!recordSet.EoF)
                    {
                        // Assignment by indexer means a repeated warehouse code overwrites the
                        // earlier value, so the last row wins.
                        totalQtyPerSboWarehouse[recordSet.GetTypedValue<string>("SboWhsCode")] = recordSet.GetTypedValue<double>("Quantity");
                        recordSet.MoveNext();
                    }
                }
                query = SboCommands.GetQueryGetTotalLockedQuantityByWarehouse(itemCode, null, dbConnection.DbCultureInfo, null, true, dbConnection.DbTool);
                using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                {
                    while (!recordSet.EoF)
                    {
                        totalLockedQtyPerSboWarehouse[recordSet.GetTypedValue<string>("SboWhsCode")] = recordSet.GetTypedValue<double>("Quantity");
                        recordSet.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// OldPrice is the only field not readonly, so it can be replaced after construction while
        /// the price list number and update-date UDF name stay fixed.
        /// </summary>
        private class Uom2PriceUDF
        {
            public readonly int PriceListNum;
            public string OldPrice;
            public readonly string UpdateDateUDF;

            public Uom2PriceUDF(int priceListNum, string oldPrice, string updateDateUDF)
            {
                PriceListNum = priceListNum;
                OldPrice = oldPrice;
                UpdateDateUDF = updateDateUDF;
            }
        }

        /// <summary>
        /// Each tab wrapper passes its own dictionary, so each tab keeps separate vertical cursors
        /// per column.
        /// </summary>
        private int GetNextTopValueSalesTab(int column)
        {
            return GetNextTopValueTab(column, m_topSales);
        }

        private int GetNextTopValuePurchaseTab(int column)
        {
            return GetNextTopValueTab(column, m_topPur);
        }


        private int GetNextTopValueProductionTab(int column)
        {
            return GetNextTopValueTab(column, m_topProd);
        }

        private int GetNextTopValueCatchWeightTab(int column)
        {
            return GetNextTopValueTab(column, m_topCatchWeight);
        }

        private int GetNextTopValueAttributesTab(int column)
        {
            return GetNextTopValueTab(column, m_topAttributes);
        }

        private int GetNextTopValueThreePLTab(int column)
        {
            return GetNextTopValueTab(column, m_topThreePL);
        }

        private int GetNextTopValueInventoryTab()
        {
            // The parameterless overload always uses column 0.
            return GetNextTopValueInventoryTab(0);
        }

        private int GetNextTopValueInventoryTab(int column)
        {
            return GetNextTopValueTab(column, m_topInv);
        }

        /// <summary>
        /// A column's first call seeds s_topDefault and adds 15, returning s_topDefault+15; the
        /// next returns s_topDefault+30. The dictionary is changed in place, so calls must follow
        /// the order controls are placed.
        /// </summary>
        private static int GetNextTopValueTab(int column, TordeniaDictionary<int, int> topDictionary)
        {
            if (!topDictionary.ContainsKey(column))
            {
                topDictionary.Add(column, s_topDefault);
            }
            topDictionary[column] += 15;
            return topDictionary[column];
        }

        private static int GetLeftValueTab(int column)
        {
            // Columns are 410 px apart starting at 5: column 0 gives 5, column 1 gives 415, column
            // 2 gives 825.
            return 5 + column * 410;
        }
    }

}
