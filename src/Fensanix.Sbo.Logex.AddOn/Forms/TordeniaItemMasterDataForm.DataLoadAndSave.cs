/*
 * Loads and saves the add-on grids and lists of the item master data form. Shelf life, quality
 * status and minimum customer stock rows are written back from their data tables through providers
 * inside transaction scopes. Each of these saves is guarded by its own changed flag and its own
 * list of keys deleted in the grid. Loading runs after the form's data-load event: it fills the
 * matrices and combo lists and records, per price list, the UOM2 price UDF and its current value
 * on the item. After an item is added, those recorded values are used to turn UOM2 prices into
 * per-unit price list prices on the item's DI business object.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using System.Data;
using System.Globalization;
using System.Linq;
using SAPbobsCOM;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.Globalization;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Text;
using System.Data.Common;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    public partial class TordeniaItemMasterDataForm : SboForm
    {
        /// <summary>
        /// Writes pending shelf-life edits for the current item. It first deletes the records whose
        /// keys were queued in m_deletedShelfLifes, then adds or updates one record per grid row,
        /// all in one transaction scope on the caller's connection. Any exception is logged and
        /// shown on the status bar instead of propagating, and m_shelfLifeChanged stays set, so a
        /// later save tries again.
        /// </summary>
        private void SaveShelfLifeData(TordeniaDbConnection dbConn)
        {
            if (!m_shelfLifeChanged)
            {
                return;
            }

            try
            {
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    var shelfLifeBOProvider = new TordeniaShelfLifeItemBusinessPartnerProvider(dbConn);
                    foreach (var i in m_deletedShelfLifes)
                    {
                        using (var shelfLife = shelfLifeBOProvider.GetBO(i))
                        {
                            if (shelfLife != null)
                                shelfLifeBOProvider.DeleteBO(shelfLife);
                        }
                    }
                    m_deletedShelfLifes.Clear();

                    var rowsCount = m_shelfLifeDataTable.Rows.Count;
                    foreach (var row in m_shelfLifeDataTable.Rows)
                    {
                        // The loop stops on reaching the table's last row, so that row is never
                        // saved.
                        if (row.RowNumber == rowsCount - 1)
                            break;

                        var internalKey = Convert.ToInt32(row["InternalKey"]);
                        var countryCode = row["CountryCode"].ToString();
                        var cardCode = row["CardCode"].ToString();
                        var itemCode = m_itemCodeEditText.Value;
                        var shelfLife = Convert.ToInt32(row["ShelfLife"]);

                        // Blank cells are turned into null, so they are stored and compared as
                        // null rather than as empty strings.
                        if (string.IsNullOrEmpty(countryCode))
                            countryCode = null;
                        if (string.IsNullOrEmpty(cardCode))
                            cardCode = null;
                        // A row needs a country or a business partner, and the form needs an item
                        // code; otherwise the row is skipped without error. For example, a row
                        // with country "" and card "" is passed over.
                        if ((string.IsNullOrEmpty(countryCode) && string.IsNullOrEmpty(cardCode)) || string.IsNullOrEmpty(itemCode))
                            continue;

                        // InternalKey decides the path: a key with no stored record creates a new
                        // one, while an existing record is written only when its country, partner
                        // or days differ. The item code of an existing record is neither compared
                        // nor changed.
                        using (var shelfLifeBO = shelfLifeBOProvider.GetBO(internalKey))
                        {
                            if (shelfLifeBO == null)
                            {
                                using (var newShelfLife = shelfLifeBOProvider.GetNewBO())
                                {
                                    newShelfLife.CountryCode = countryCode;
                                    newShelfLife.CardCode = cardCode;
                                    newShelfLife.ItemCode = itemCode;
                                    newShelfLife.ShelfLifeInDays = shelfLife;
                                    shelfLifeBOProvider.AddBO(newShelfLife);
                                }
                            }
                            else
                            {
                                if (shelfLifeBO.CountryCode != countryCode || shelfLifeBO.CardCode != cardCode || shelfLifeBO.ShelfLifeInDays != shelfLife)
                                {
                                    shelfLifeBO.CountryCode = countryCode;
                                    shelfLifeBO.CardCode = cardCode;
                                    shelfLifeBO.ShelfLifeInDays = shelfLife;
                                    shelfLifeBOProvider.UpdateBO(shelfLifeBO, false, false);
                                }
                            }
                        }
                    }

                    // Completing the scope commits the deletes and writes together; an exception
                    // before this point leaves the scope uncommitted when it is disposed.
                    ts.Complete();
                }
                // Cleared only after a successful commit.
                m_shelfLifeChanged = false;
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Follows the same pattern as the shelf-life save, for quality statuses: queued deletes
        /// first, then add-or-update per row on the caller's connection in one scope. Errors go to
        /// the log and status bar and leave m_qualityStatusChanged set.
        /// </summary>
        private void SaveQualityStatusData(TordeniaDbConnection dbConn)
        {
            if (!m_qualityStatusChanged)
            {
                return;
            }

            try
            {
                using (var ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    var qualityStatusProvider = new TordeniaItemBusinessPartnerQualityStatusProvider(dbConn);
                    foreach (var i in m_deletedQualityStatusses)
                    {
                      using (var item = qualityStatusProvider.GetBO(i))
                        {
                            if (item != null)
                                qualityStatusProvider.DeleteBO(item);
                        }
                    }

                    m_deletedQualityStatusses.Clear();

                    var rowsCount = m_qualityStatusDataTable.Rows.Count;

                    foreach (var row in m_qualityStatusDataTable.Rows)
                    {
                        // The table's last row is never saved.
                        if (row.RowNumber == rowsCount - 1)
                            break;

                        var internalKey = Convert.ToInt32(row["InternalKey"]);
                        var cardCode = row["CardCode"].ToString();
                        var itemCode = m_itemCodeEditText.Value;
                        var qualityStatusCode = Convert.ToString(row["QualityStatusCode"]);

                        // Here a business partner is optional and is stored as null when blank;
                        // the quality status code is what makes a row worth saving.
                        if (string.IsNullOrEmpty(cardCode))
                            cardCode = null;
                        if (string.IsNullOrEmpty(qualityStatusCode) || string.IsNullOrEmpty(itemCode))
                            continue;

                        // An existing record is written only when its partner or status code
                        // differs from the row.
                        using (var qualityStatus = qualityStatusProvider.GetBO(internalKey))
                            if (qualityStatus == null)
                            {
                                using (var newQualityStatus = qualityStatusProvider.GetNewBO())
                                {
                                    newQualityStatus.CardCode = cardCode;
                                    newQualityStatus.ItemCode = itemCode;
                                    newQualityStatus.QualityStatusCode = qualityStatusCode;
                                    qualityStatusProvider.AddBO(newQualityStatus);
                                }
                            }
                            else
                            {
                                if (qualityStatus.CardCode != cardCode || qualityStatus.QualityStatusCode != qualityStatusCode)
                                {
                                    qualityStatus.CardCode = cardCode;
                                    qualityStatus.QualityStatusCode = qualityStatusCode;
                                    qualityStatusProvider.UpdateBO(qualityStatus, false, false);
                                }
                            }
                    }

                    ts.Complete();
                }

                // Reset only after the scope has completed.
                m_qualityStatusChanged = false;
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Saves minimum customer stock rows with the same delete-then-upsert order. Unlike the
        /// other two saves, it opens its own SBO connection inside the scope instead of taking one
        /// from the caller.
        /// </summary>
        private void SaveMinimumStockData()
{
            if (!m_minimumStockChanged)
            {
                return;
            }

            try
            {
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                using (var sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                {
                    var minimumCustomerStockLevelProvider = new TordeniaMinimumCustomerStockLevelProvider(sboConn);
                    foreach (var i in m_deletedMinimumStocks)
                    {
                        using (var minimumStock = minimumCustomerStockLevelProvider.GetBO(i))
                        {
                            if (minimumStock != null) minimumCustomerStockLevelProvider.DeleteBO(minimumStock);
                        }
                    }
                    m_deletedMinimumStocks.Clear();

                    var rowsCount = m_minimumStockDataTable.Rows.Count;
                    foreach (var row in m_minimumStockDataTable.Rows)
                    {
                        if (row.RowNumber == rowsCount - 1)
                            break;

                        var internalKey = Convert.ToInt32(row["InternalKey"].ToString());
                        var cardCode = row["CardCode"].ToString();
                        var itemCode = m_itemCodeEditText.Value;
                        var whs = row["SboWhsCode"].ToString();
                        var quantity = Convert.ToDouble(row["Quantity"].ToString());

                        // A row is saved only with a partner, an item, a warehouse and a quantity
                        // above zero. The negated comparison also rejects NaN, and quantities such
                        // as 0 or -5 are skipped.
                        if (string.IsNullOrEmpty(cardCode) || string.IsNullOrEmpty(itemCode) || string.IsNullOrEmpty(whs) || !(quantity > 0))
                            continue;

                        using (var minimumCustomerStockLevelBO = minimumCustomerStockLevelProvider.GetBO(internalKey))
                        {
                            // After an add, the continue skips the update below. An existing
                            // record is always rewritten, without comparing its fields first,
                            // including its item code.
                            if (minimumCustomerStockLevelBO == null)
                            {
                                using (var newMinimumCustomerStockLevelBO = minimumCustomerStockLevelProvider.GetNewBO())
                                {
                                    newMinimumCustomerStockLevelBO.CardCode = cardCode;
                                    newMinimumCustomerStockLevelBO.ItemCode = itemCode;
                                    newMinimumCustomerStockLevelBO.SboWhsCode = whs;
                                    newMinimumCustomerStockLevelBO.Quantity = quantity;
                                    minimumCustomerStockLevelProvider.AddBO(newMinimumCustomerStockLevelBO);
                                    continue;
                                }
                            }

                            minimumCustomerStockLevelBO.CardCode = cardCode;
                            minimumCustomerStockLevelBO.ItemCode = itemCode;
                            minimumCustomerStockLevelBO.SboWhsCode = whs;
                            minimumCustomerStockLevelBO.Quantity = quantity;
                            minimumCustomerStockLevelProvider.UpdateBO(minimumCustomerStockLevelBO, false, false);
                        }
                    }

                    ts.Complete();
                }

                m_minimumStockChanged = false;
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Clears and reloads the shelf-life matrix inside a Freezer scope, first linking the card
        /// code column to business partners and setting its choose-from-list ID and alias.
        /// </summary>
        private void RefreshShelfLifeData()
        {
            using (new Freezer(this))
            {
                m_shelfLifeMatrix.Clear();

                m_shelfLifeMatrixCardCodeColumn.LinkedBusinessObject = SboBusinessObjectType.BusinessPartner;

                m_shelfLifeMatrixCardCodeColumn.ChooseFromListUID = "TORDENIA_00008";
                m_shelfLifeMatrixCardCodeColumn.ChooseFromListAlias = "CardCode";

                m_shelfLifeMatrix.LoadFromDataSource();
            }
        }
        /// <summary>
        /// Unlike the other refreshes, this one neither clears the matrix first nor sets a linked
        /// business object on the card code column.
        /// </summary>
        private void RefreshQualityStatusData()
        {
            using (new Freezer(this))
            {
                m_qualityStatusMatrixCardCodeColumn.ChooseFromListUID = "TORDENIA_Q_008";
                m_qualityStatusMatrixCardCodeColumn.ChooseFromListAlias = "CardCode";

                m_qualityStatusMatrix.LoadFromDataSource();

            }
        }

        /// <summary>
        /// Two columns get choose-from-lists here: partners are chosen by CardCode and warehouses
        /// by WhsCode.
        /// </summary>
        private void RefreshMinimumStockData()
        {
            using (new Freezer(this))
            {
                m_minimumStockMatrix.Clear();

                m_minimumStockMatrixCardCodeColumn.ChooseFromListUID = "TORDENIA_00293";
                m_minimumStockMatrixCardCodeColumn.ChooseFromListAlias = "CardCode";

                m_minimumStockMatrixWhsColumn.ChooseFromListUID = "TORDENIA_00296";
                m_minimumStockMatrixWhsColumn.ChooseFromListAlias = "WhsCode";

                m_minimumStockMatrix.LoadFromDataSource();
            }
        }

        /// <summary>
        /// load shelflife and Quality status data
        /// </summary>
        private void LoadData()
        {
            // Matrices and delete buttons are usable only when the form is in OK mode at load
            // time.
            EnableMatrixes(FormMode == SboFormMode.OK);
            LoadShelfLifeData();
            LoadQualityStatusData();
            LoadMinimumStockData();
            LoadZoneTypeData();
            LoadPackagingTypeData();
            LoadTordeniaWarehouseDefaultLocationData();
            LoadBatchAttributesData();
            LoadAllergensData();
            LoadUdfAvailabilities();
            // Both flags are raised right before the two inventory matrix refreshes run.
            m_refreshUom2 = true;
            m_refreshTordeniaFreeColumn = true;
            RefreshInventoryMatrixUom2();
            RefreshInventoryMatrixTordeniaFreeColumn();
            LoadUom2PriceUDFs();
            // The lowest sellable packaging type combo is refilled last, after packaging type data
            // has been loaded above.
            AddPackagingTypeCodes(m_lowestSellablePackagingTypeComboBox, true);
        }

        /// <summary>
        /// Rebuilds the expiry definition list: an empty entry first, so no choice is possible,
        /// then one entry per Code/Name row of a query built for the database culture. The
        /// connection and reader are disposed when done.
        /// </summary>
        private static void LoadExpiryDefinitions(SboXmlValidValueAction list)
        {
            list.ValidValues.Clear();
            list.ValidValues.Add(new SboXmlValidValue("", ""));

            using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
            using (var dbDataReader = dbConnection.CreateCommand(SboCommands.GetExpiryDefinitions(dbConnection.DbCultureInfo)).ExecuteReader())
            {
                while (dbDataReader.Read())
                    list.ValidValues.Add(new SboXmlValidValue(Convert.ToString(dbDataReader["Code"]), Convert.ToString(dbDataReader["Name"])));
            }
        }

        /// <summary>
        /// Offers a blank entry plus codes "O" and "I". Each label comes from a localized key
        /// formed by placing the code into the key pattern.
        /// </summary>
        private void LoadWeighStrategy(SboXmlValidValueAction list)
        {
            list.ValidValues.Clear();

            list.ValidValues.Add(new SboXmlValidValue("", ""));
            list.ValidValues.Add(new SboXmlValidValue("O", Parent.ScreenLocalizer.GetMessageWithParameterizedKey("Logex.AddOn.WeighStrategy.{0}", "O")));
            list.ValidValues.Add(new SboXmlValidValue("I", Parent.ScreenLocalizer.GetMessageWithParameterizedKey("Logex.AddOn.WeighStrategy.{0}", "I")));
        }

        private void LoadUom2PriceUDFs()
        {
            // Records the current UOM2-to-UOM factor as the baseline that
            // UpdatePriceListFromUom2Price compares against.
            m_uom2ToUomFactor = m_itemDBDataSource.GetValue("U_TORDENIA_DQU2", 0).Trim();

            m_uom2PriceUDFs.Clear();
            for (int i = 0, size = m_priceListDBDataSource.Size; i < size; i++)
            {
                string s = m_priceListDBDataSource.GetValue("U_TORDENIA_UOM2PRICEUDF", i).Trim();
                // Price lists without a UOM2 price UDF are left out.
                if (s == "")
                    continue;

                // The prefix check ignores case, so "u_Foo" is kept as it is and "Foo" becomes
                // "U_Foo".
                if (!s.StartsWith("U_", StringComparison.InvariantCultureIgnoreCase))
                    s = "U_" + s;

                // If converting the list number or adding the entry fails, that price list is left
                // out of the mapping.
                try
                {
                    int pl = Convert.ToInt32(m_priceListDBDataSource.GetValue("ListNum", i));
                    // The item's current value in this UDF becomes the old price used to detect a
                    // change later.
                    string oldPrice = m_itemDBDataSource.GetValue(s, 0);
                    string upUDF = m_priceListDBDataSource.GetValue("U_TORDENIA_UOM2PRUD_UDF", i).Trim();
                    
                    if (!upUDF.StartsWith("U_", StringComparison.InvariantCultureIgnoreCase))
                        upUDF = "U_" + upUDF;

                    m_uom2PriceUDFs.Add(s, new Uom2PriceUDF(pl, oldPrice, upUDF));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Turns UOM2 price UDFs into per-unit price list prices. Each new UOM2 price is snapped to
        /// the client's price precision and divided by the UOM2-to-UOM factor. The floor or ceiling
        /// candidate whose product reproduces the entered price becomes the list price. Errors for
        /// all UDFs are gathered and thrown as one exception after the business object is disposed;
        /// in that case no price list line is changed.
        /// </summary>
        private void UpdatePriceListFromUom2Price(SboConnection sboConn, bool updateAll)
        {
            if (m_uom2PriceUDFs.Count < 1)
                return;

            CultureInfo dbCulture = sboConn.DbCultureInfo;

            // This culture uses the client's separators and only formats numbers inside the error
            // message.
            CultureInfo clCulture = (CultureInfo)Parent.Language.Clone();
            clCulture.NumberFormat.NumberDecimalSeparator = StartUpValues.GetStartUpValuesForClient().DecimalsSeparator;
            clCulture.NumberFormat.NumberGroupSeparator = StartUpValues.GetStartUpValuesForClient().ThousandsSeparator;

            // The step is built from 1 and ten to the power of the client's price decimals.
            MulDiv step = new MulDiv(1, Math.Pow(10, StartUpValues.GetStartUpValuesForClient().PriceDecimals));

            // m_uom2ToUomFactor contains last processed U_TORDENIA_DQU2 value
            string newUom2ToUomFactor = m_itemDBDataSource.GetValue("U_TORDENIA_DQU2", 0).Trim();
            // A change of the factor since the last load or call forces every UDF to be
            // recalculated, because every per-unit price depends on it.
            if (!updateAll)
                updateAll = (m_uom2ToUomFactor != newUom2ToUomFactor);
            m_uom2ToUomFactor = newUom2ToUomFactor;

            double tmpUom2ToUomFactor = Convert.ToDouble(m_uom2ToUomFactor, dbCulture);
            if (Math.Abs(tmpUom2ToUomFactor) < 0.0)
                tmpUom2ToUomFactor = 1;

            // A zero factor returns before any division by it.
            if (tmpUom2ToUomFactor == 0)
                return;

            StringBuilder errStr = new StringBuilder();
            TordeniaItem itemBO = null;
            try
            {
                TordeniaItemProvider dbProvider = new TordeniaItemProvider(sboConn);

                // We store price list updates for the BO and DI update later
                TordeniaSortedDictionary<int, double> priceUpdates = new TordeniaSortedDictionary<int, double>();

                for (int i = 0; i < m_uom2PriceUDFs.Count; i++)
                {
                    string name = m_uom2PriceUDFs.Keys[i];
                    string newPrice = m_itemDBDataSource.GetValue(name, 0);

                    if (updateAll || newPrice != m_uom2PriceUDFs.Values[i].OldPrice)
                    {
                        // The date UDF is stamped only when the value really changed, not for a
                        // recalculation forced by updateAll.
                        bool dateUpdateNeeded = newPrice != m_uom2PriceUDFs.Values[i].OldPrice;

                        m_uom2PriceUDFs.Values[i].OldPrice = "xxx";
                        double f;
                        // The item business object is fetched once, for the first UDF that needs
                        // work.
                        if (itemBO == null)
                        {
                            string itemCode = m_itemDBDataSource.GetValue("ItemCode", 0).Trim();
                            itemBO = dbProvider.GetBO(itemCode);
                        }

                        if (!String.IsNullOrEmpty(m_uom2PriceUDFs.Values[i].UpdateDateUDF) && dateUpdateNeeded)
                        {
                            try
                            {
                                itemBO[m_uom2PriceUDFs.Values[i].UpdateDateUDF] = DateTime.Now;
                            }
                            catch
                            {
                            }
                        }

                        f = 0;
                        double newPricee = Convert.ToDouble(newPrice, dbCulture);
                        newPricee = FormattingHelper.RoundSAPDecimal(newPricee / step, 0) * step;

                        string newPriceStr = newPricee.ToString("F6");

                        // Floor candidate: the per-unit price is rounded down to a step, with
                        // 1e-07 absorbing floating-point error, then multiplied back and rounded
                        // up to a step. The ceiling candidate below works the same way but rounds
                        // up.
                        double newPriceFloor = FormattingHelper.RoundSAPDecimal(Math.Floor(newPricee / tmpUom2ToUomFactor / step + 1e-07) * step, 6);
                        double newPriceFloorMultipliedChanged = Math.Ceiling((newPriceFloor * tmpUom2ToUomFactor / step) - 1e-07) * step;

                        double newPriceCeiling = FormattingHelper.RoundSAPDecimal(Math.Ceiling(newPricee / tmpUom2ToUomFactor / step - 1e-07) * step, 6);
                        double newPriceCeilingMultipliedChanged = Math.Ceiling((newPriceCeiling * tmpUom2ToUomFactor / step) - 1e-07) * step;

                        // Example, if the step amounts to 0.01: with factor 4 and price 10.00,
                        // both candidates give 2.50 and a product of 10.00, so f is 2.50. With
                        // factor 3 and price 10.00, the floor 3.33 gives 9.99 and the ceiling 3.34
                        // gives 10.02; neither matches, so an error is recorded.
                        if (newPriceFloorMultipliedChanged.ToString("F6") == newPriceStr)
                        {
                            f = newPriceFloor;
                            newPricee = newPriceFloorMultipliedChanged;
                        }
                        else if (newPriceCeilingMultipliedChanged.ToString("F6") == newPriceStr)
                        {
                            f = newPriceCeiling;
                            newPricee = newPriceCeilingMultipliedChanged;
                        }
                        else
                        {
                            // The message is formatted with the entered price, the UDF name and
                            // both candidate products.
                            string errMsg = Parent.ScreenLocalizer.ResourceStore.GetValue<string>("Logex.AddOn.TordeniaItemMasterDataForm.Errors.BadUom2Price");
                            if (errStr.Length != 0)
                                errStr.Append("\r\n");

                            errStr.AppendFormat(errMsg, newPricee.ToString(clCulture), name, newPriceFloorMultipliedChanged.ToString(clCulture), newPriceCeilingMultipliedChanged.ToString(clCulture));
                        }

                        // On error, f stays 0. That entry is never applied, because the price list
                        // is touched only when there are no errors.
                        priceUpdates.Add(m_uom2PriceUDFs.Values[i].PriceListNum, f);
                        // The UDF receives the snapped price, written in the database culture.
                        itemBO[name] = newPricee.ToString(dbCulture);
                    }
                }

                // Walks the item's DI price list lines and changes only those whose list number
                // has a pending price that differs. The business object is then saved once.
                if (errStr.Length == 0 && itemBO != null)
                {
                    int numberOfLines = ((IItems_Prices)itemBO.InternalPriceList).Count;
                    bool updateBO = false;
                    for (int l = 0; l < numberOfLines; l++)
                    {
                        ((IItems_Prices)itemBO.InternalPriceList).SetCurrentLine(l);
                        double newPrice;
                        if (priceUpdates.TryGetValue(((IItems_Prices)itemBO.InternalPriceList).PriceList, out newPrice) && ((IItems_Prices)itemBO.InternalPriceList).Price != newPrice)
                        {
                            ((IItems_Prices)itemBO.InternalPriceList).Price = newPrice;
                            updateBO = true;
                        }
                    }

                    if (updateBO)
                        dbProvider.UpdateBO(itemBO, false, false);
                }
            }
            finally
            {
                itemBO?.Dispose();
            }

            if (errStr.Length != 0)
                throw new Exception(errStr.ToString());
        }

        /// <summary>
        /// Toggles matrices and delete buttons together. For shelf life, quality status and minimum
        /// stock, only the delete buttons are switched here.
        /// </summary>
        private void EnableMatrixes(bool enable)
        {
            m_zoneTypeMatrix.Enabled = enable;
            m_deleteButtonZoneType.Enabled = enable;

            m_deleteButtonShelfLife.Enabled = enable;
            m_deleteButtonQualityStatus.Enabled = enable;
            m_deleteButtonMinimumStock.Enabled = enable;

            m_deleteButtonPackagingType.Enabled = enable;
            m_packagingTypeMatrix.Enabled = enable;

            m_deleteButtonWarehouseDefaultLocation.Enabled = enable;
            m_warehouseDefaultLocationMatrix.Enabled = enable;

            m_udfAvailabilitiesMatrix.Enabled = enable;
            m_deleteButtonUfAvailabilities.Enabled = enable;
        }

        /// <summary>
        /// Data is loaded only after the event; the inventory button is enabled in both phases.
        /// </summary>
        protected override void OnDataLoad(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataLoad(sboForm, e);

            if (!e.BeforeAction)
                LoadData();

            m_btnShowTordeniaInventory.Enabled = true;
        }

        protected override void OnDataAdd(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataAdd(sboForm, e);

            // Before an add, the check for serial numbers plus catch weight cancels the add when
            // it returns true. The zone type check below still runs and can also cancel.
            if (e.BeforeAction && CheckItemHasSerialNumberAndCatchWeight())
                e.Cancel = true;

            if (e.BeforeAction)
            {
                // The zone type check runs inside a transaction scope, with an open connection
                // held for its duration.
                using (var ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                    {
                        if (!CheckZoneTypeData())
                            e.Cancel = true;
                    }

                    ts.Complete();
                }
            }

            // After a successful add, all UOM2 prices are recalculated for the new item and zone
            // types are saved, in one scope on one SBO connection. Any failure is logged, reported
            // in a localized message box with the exception text, and the event is cancelled.
            if (!e.BeforeAction && e.ActionSucces)
            {
                try
                {
                    using (var ts = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                        {
                            UpdatePriceListFromUom2Price(dbConn, true);
                            m_itemZoneTypeBOs.Clear();
                            SaveZoneTypeData(dbConn);
                        }

                        ts.Complete();
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error("Error when processing a form data event.", ex);
                    Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.UpdateError", MessageBoxButtons.OK, ex.Message);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Entering add mode disables the matrices and clears zone type rows; the null-conditional
        /// calls tolerate a table that does not exist yet.
        /// </summary>
        protected override void OnAddPressed(bool beforeAction)
        {
            base.OnAddPressed(beforeAction);
            EnableMatrixes(false);
            m_zoneTypeDataTable?.Rows?.Clear();
        }
    }
}
