/*
 * Runs a detail dialog in SAP Business One for one line of a sales document matrix. In it the user
 * sets quantity and price in two units of measure, splits the quantity over pack types, picks a
 * price list or a variable pack type, and writes the result back to the line. Initialize takes the
 * item's field values from the caller or from the database, then loads the fixed pack types, the
 * variable pack types in stock and the price lists. It then fills five SBO data tables from XML,
 * builds and loads the form XML whose controls bind to those tables, wires the handlers and seeds
 * price and quantity from the line. Every quantity or price edit goes through SetQuantity or
 * SetPrice. These round to quanta and store both units in row 0 of the item data table. The OK
 * handler copies that row to the line cells, rescales the component lines that follow an assembly,
 * and closes the dialog.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Screen that is used to modify details of a sales document line
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0032")]
    public class TordeniaSalesDocLineDetailForm : SboForm
    {
        /// <summary>
        /// Shared logger for the class; it is passed to every query run and error factory here, and
        /// Initialize logs the full form XML with it when loading the form fails.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Delegate that is executed to build the name of the customer item
        /// </summary>
        /// <param name="value">descr</param>
        /// <returns>true if the custom item descr name should be shown</returns>
        public delegate bool BuildCustomItemDescrDelegate(TordeniaSalesDocLineDetailForm sboForm, ref string value);

        /// <summary>
        /// call this delegate to customize the descr of the customer item
        /// </summary>
        public static event BuildCustomItemDescrDelegate BuildCustomItemDescr;

        /// <summary>
        /// Configuration
        /// </summary>
        public struct Config
        {
            /// <summary>
            /// Custom Item Code UDF name
            /// </summary>
            public static string CustomItemCodeField;

            /// <summary>
            /// Custom Item Descr UDF name
            /// </summary>
            public static string CustomItemDescrField;

            /// <summary>
            /// UOM2 Price field (not default, choose one from NDFs)
            /// </summary>
            public static string Uom2PriceField;

            /// <summary>
            /// list of form types where this form is shown
            /// </summary>
            public static List<string> ShowForFormTypes;
        }

        /// <summary>
        /// One fixed pack type of the item. The list of these is sorted by Quantity and then by
        /// Code, and that ascending order lets SetQuantity fill from the last row as the largest
        /// pack.
        /// </summary>
        class ItemPackTypeInfo
        {
            /// <summary>
            /// Compared with m_quantumSalesPackType to find the pack where the quantity grid
            /// starts.
            /// </summary>
            public string Code;

            /// <summary>
            /// Shown in the quantity grid's unit column and used as the unit in the next row of the
            /// pack info text.
            /// </summary>
            public string Name;

            /// <summary>
            /// Pack size in uom1. The quantity grid multiplies a pack count by this value to get
            /// uom1.
            /// </summary>
            public double Quantity;
        }

        /// <summary>
        /// One variable pack type with stock, shown as one row of the variable pack grid in query
        /// order, so grid row n is list entry n - 1.
        /// </summary>
        class VariableItemPackTypeInfo
        {
            /// <summary>
            /// Pack type code; OK writes it to the line field U_TORDENIA_PATY when the row is
            /// selected.
            /// </summary>
            public string Code;

            /// <summary>
            /// Pack capacity; OK writes it to U_TORDENIA_PATQ, and
            /// SetVariablePackagingTypeFromParent compares it with that field to reselect the row.
            /// </summary>
            public double Quantity;

            /// <summary>
            /// Key passed to SetNewPackagingType to load the transactional pack types that replace
            /// the fixed ones.
            /// </summary>
            public int ItriKey;

            /// <summary>
            /// Free quantity in uom1; its uom2 column divides it by the uom2 factor.
            /// </summary>
            public double FreeQuantity;
        }

        /// <summary>
        /// One price list row built from each record of the item info query. Price is per uom1; the
        /// uom2 price is derived from it with the uom2 factor.
        /// </summary>
        class PriceListInfo
        {
            /// <summary>
            /// Price list number, stored in the ListNum column.
            /// </summary>
            public int ListNum;

            /// <summary>
            /// Price list name, shown in the price list grid.
            /// </summary>
            public string Name;

            /// <summary>
            /// Price per uom1 for this list. SetDataTable_PriceList derives the uom2 column from
            /// it, and Initialize seeds the dialog price with it.
            /// </summary>
            public double Price;

            /// <summary>
            /// Currency from the query; it is read here but not placed in any data table.
            /// </summary>
            public string Currency;

            /// <summary>
            /// True when U_TORDENIA_SALDOC_DEF is "Y"; Initialize selects the first such list.
            /// </summary>
            public bool Default;

            /// <summary>
            /// Key into m_itemFieldValues, with "U_" already prefixed, whose value fills the "from"
            /// date column; empty when no field is named.
            /// </summary>
            public string ValidFromUDF;

            /// <summary>
            /// Same as ValidFromUDF, for the "till" date column.
            /// </summary>
            public string ValidTillUDF;
        }

        /// <summary>
        /// Stores the values of the selected line from the item master data + the dialog
        /// <para>(the custom quantity synchronized when clicking OK)</para>
        /// <para>(the custom item code and the product description is changed in the sales doc line)</para>
        /// <para>(the custom item description is changed in the sales doc line)</para>
        /// <para>The dictionary key is the UDF code</para>
        /// </summary>
        IDictionary<string, string> m_itemFieldValues;

        /// <summary>
        /// Set once in the constructor and not changed afterwards; Initialize and
        /// SetDataTable_ItemInfo use it to decide where line values come from.
        /// </summary>
        bool m_useValuesFromItemMasterData;

        /// <summary>
        /// Holds the code read from line column "1" only until the field values load, and is then
        /// replaced by their "ItemCode". That value drives the pack, price and product tree
        /// queries.
        /// </summary>
        string m_itemCode;

        /// <summary>
        /// Item name taken from the field values' "ItemName" key, shown read-only in the header.
        /// </summary>
        string m_itemDescr;

        /// <summary>
        /// Custom item code from the line or the field values; it may be null when the key is
        /// absent, and OK writes it back to the configured line field.
        /// </summary>
        string m_customItemCode;

        /// <summary>
        /// Custom item description after any BuildCustomItemDescr handler has changed it; OK writes
        /// it back to the configured line field.
        /// </summary>
        string m_customItemDescr;

        /// <summary>
        /// Inventory unit from "InvntryUom", or a localized default when empty. It is used in
        /// captions, in the synthetic first pack row and as the base of the pack info text.
        /// </summary>
        string m_uom1;

        /// <summary>
        /// Decimals allowed for uom1 quantities, from U_TORDENIA_UOMD; it sets the initial uom1
        /// quantum.
        /// </summary>
        int m_uom1Decimals;

        /// <summary>
        /// Second unit from U_TORDENIA_UOM2; when that is empty it equals m_uom1, and OK writes it
        /// to the line field U_TORDENIA_UOM2.
        /// </summary>
        string m_uom2;

        /// <summary>
        /// Decimals allowed for uom2 quantities; it sets the uom2 quantum.
        /// </summary>
        int m_uom2Decimals;

        /// <summary>
        /// Number of uom1 units in one uom2, as the caption "1 uom2 = factor uom1" shows.
        /// Quantities in uom2 are multiplied by it to get uom1, and prices per uom1 are multiplied
        /// by it to get prices per uom2.
        /// </summary>
        double m_uom2ToUomFactor;

        /// <summary>
        /// Step that uom1 quantities are rounded to. It starts at 1/10^decimals, the assembly
        /// quantity replaces it, and the start pack's size replaces that in turn because
        /// SetDataTable_QtyPerPackType runs after the item info query.
        /// </summary>
        MulDiv m_uom1Quantum;

        /// <summary>
        /// Step that uom2 quantities are rounded to; it does not change after Initialize.
        /// </summary>
        MulDiv m_uom2Quantum;

        /// <summary>
        /// Weight per uom1 from SWeight1, or 0 when that field is empty. SetQuantity stores uom1
        /// quantity times this as the weight.
        /// </summary>
        double m_weightPerUom1;

        /// <summary>
        /// Pack type code from U_TORDENIA_LSPT. An empty code gives the quantity grid a synthetic
        /// uom1 row; otherwise the grid starts at that pack.
        /// </summary>
        string m_quantumSalesPackType;

        /// <summary>
        /// Step for both prices, 1/10^PriceDecimals; with 2 price decimals it is 0.01.
        /// </summary>
        MulDiv m_priceQuantum;

        /// <summary>
        /// Assembly quantity of the item, or null when the item info query gives none or returns no
        /// record. A value makes OK rescale the component lines below the parent line.
        /// </summary>
        double? m_assemblyQuantity;

        /// <summary>
        /// Item-level allow-multiple-batches flag, "Y" when empty. It is used only when values come
        /// from item master data; otherwise the line's combo value is used.
        /// </summary>
        string m_allowMultipleBatches;

        /// <summary>
        /// Fixed pack types, or the transactional ones after a variable pack type is chosen; the
        /// quantity grid and the pack info grid are built from this list.
        /// </summary>
        List<ItemPackTypeInfo> m_itemPackTypeInfos;

        /// <summary>
        /// Variable pack types with stock, loaded once in Initialize.
        /// </summary>
        List<VariableItemPackTypeInfo> m_variableItemPackTypeInfos;

        /// <summary>
        /// Price lists in query order, which is also the row order of the price list grid.
        /// </summary>
        List<PriceListInfo> m_priceListInfos;

        /// <summary>
        /// Row of the sales document matrix being edited; every parent cell read or write uses it.
        /// </summary>
        int m_parentItemMatrixRowNr;

        /// <summary>
        /// The sales document's item matrix "38"; cells are read from it and written back to it by
        /// row number.
        /// </summary>
        SboMatrix m_parentItemMatrix;

        /// <summary>
        /// Cell of the configured custom item code column; it stays null when no field is
        /// configured.
        /// </summary>
        SboMatrixEditTextCell m_parentCustItemCodeCell;

        /// <summary>
        /// Cell of the configured custom item description column; it stays null when no field is
        /// configured.
        /// </summary>
        SboMatrixEditTextCell m_parentCustItemDescrCell;

        /// <summary>
        /// Line quantity cell "11", read in the database culture and written on OK.
        /// </summary>
        SboMatrixEditTextCell m_parentQuantityCell;

        /// <summary>
        /// Line price cell "14"; its text is parsed in the GUI culture after trailing characters
        /// are stripped.
        /// </summary>
        SboMatrixEditTextCell m_parentPriceCell;

        /// <summary>
        /// Line combo for U_TORDENIA_AMBA; its selected value seeds the check box unless values
        /// come from item master data.
        /// </summary>
        SboMatrixComboBoxCell m_parentAllowMultiBatchesCell;

        /// <summary>
        /// Line cell for U_TORDENIA_U2TU; its stored factor is used when it is set and values do
        /// not come from item master data.
        /// </summary>
        SboMatrixEditTextCell m_parentUom2ToUomFactorCell;

        /// <summary>
        /// Single-row table TORDENIA_DT_01 that the header, price, quantity, check box and weight
        /// controls bind to. Every handler reads and writes row 0 of it.
        /// </summary>
        SboDataTable m_dtItemInfo;

        /// <summary>
        /// Table TORDENIA_DT_02 with one row per pack, holding the pack size and the count entered
        /// or computed for it.
        /// </summary>
        SboDataTable m_dtQtyPerPackType;

        /// <summary>
        /// Table TORDENIA_DT_04 with one row per price list, holding prices per uom2 and uom1 and
        /// the optional validity dates.
        /// </summary>
        SboDataTable m_dtPriceList;

        /// <summary>
        /// Table TORDENIA_DT_05 with one row per variable pack type, including the hidden key
        /// column read on selection.
        /// </summary>
        SboDataTable m_dtVariablePackagingType;

        /// <summary>
        /// Table TORDENIA_DT_03 with one text row per pack that describes the pack relative to the
        /// previous one.
        /// </summary>
        SboDataTable m_dtPackTypeInfo;

        /// <summary>
        /// Button that opens the available-to-promise view; its control and the ones below are
        /// looked up only after LoadBatchActions has created the form.
        /// </summary>
        SboButton m_btnAvailableToPromise;

        /// <summary>
        /// Edit bound to the uom2 price; validating it calls SetPrice with only a uom2 value.
        /// </summary>
        SboEditText m_salesPriceUom2Text;

        /// <summary>
        /// Edit bound to the uom1 price; validating it calls SetPrice with only a uom1 value.
        /// </summary>
        SboEditText m_salesPriceUom1Text;

        /// <summary>
        /// Edit bound to the uom2 quantity; validating it calls SetQuantity with only a uom2 value.
        /// </summary>
        SboEditText m_quantityUom2Text;

        /// <summary>
        /// Edit bound to the uom1 quantity; validating it calls SetQuantity with only a uom1 value.
        /// </summary>
        SboEditText m_quantityUom1Text;

        /// <summary>
        /// Grid whose count column the user edits; SetQuantity reloads it after the greedy split.
        /// </summary>
        SboMatrix m_qtyPerPackTypeMatrix;

        /// <summary>
        /// Read-only grid of pack conversion texts; it is reloaded when a variable pack type is
        /// chosen.
        /// </summary>
        SboMatrix m_packTypeMatrix;

        /// <summary>
        /// Price list grid; a click copies the selected row's prices into the item table.
        /// </summary>
        SboMatrix m_priceListMatrix;

        /// <summary>
        /// Variable pack type grid; the selected row drives SetNewPackagingType and the values OK
        /// writes.
        /// </summary>
        SboMatrix m_variablePackTypeInfoMatrix;

        /// <summary>
        /// OK button; its handler refuses the write when quantity or price is effectively zero.
        /// </summary>
        SboButton m_btnOk;

        /// <summary>
        /// GUI culture built in Initialize from the add-on language with the client's separators;
        /// null until then.
        /// </summary>
        CultureInfo m_fmtProvGui;

        /// <summary>
        /// Culture of the database connection, used for most parsing and for most values written to
        /// line cells.
        /// </summary>
        CultureInfo m_fmtProvDb;

        /// <summary>
        /// Format provider used for values shown in the GUI
        /// </summary>
        public IFormatProvider FormatProviderGui
        {
            // Returns null until Initialize has run.
            get { return m_fmtProvGui; }
        }

        /// <summary>
        /// Format provider used for values stored in the database
        /// </summary>
        public IFormatProvider FormatProviderDb
        {
            // Returns null until Initialize has run, because the culture is taken from the
            // connection opened there.
            get { return m_fmtProvDb; }
        }

        /// <summary>
        /// The field values of the selected item
        /// </summary>
        public IDictionary<string, string> ItemFieldValues
        {
            // Returns the caller's dictionary, or the one Initialize fills from the database;
            // before Initialize it is null when the caller passed none.
            get { return m_itemFieldValues; }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="parent">Our application addon attachment point</param>
        /// <param name="parentForm">the sales doc form</param>
        /// <param name="matrixRowNr">the selected line in SAP</param>
        /// <param name="itemFieldValues">override the read from database procedure and use these values (eg.: return by another plugin)</param>
        public TordeniaSalesDocLineDetailForm(SboAddOn parent, SboForm parentForm, int matrixRowNr, IDictionary<string, string> itemFieldValues)
            : base(parent, parentForm)
        {
            m_parentItemMatrixRowNr = matrixRowNr;
            // Only the reference is stored, so keys Initialize reads must already be in the
            // caller's dictionary, and its changes to values are made in that same dictionary.
            m_itemFieldValues = itemFieldValues;

            // True when the caller supplied the field values. In that mode, line cells for custom
            // code, description, uom2 data and price are cleared and refilled from those values
            // instead of from the current line.
            m_useValuesFromItemMasterData = m_itemFieldValues != null;
        }

        /// <summary>
        /// Perform the form initialization from the definition.
        /// </summary>
        public override void Initialize()
        {
            // The base form is initialized before anything here reads Parent, ParentForm or
            // DataTables.
            base.Initialize();

            // Reused below for the nullable parses of weight and line quantity.
            double? temp = null;
            // The price quantum divides one by 10^PriceDecimals; with 3 price decimals a price
            // moves in steps of 0.001.
            m_priceQuantum = new MulDiv(1, Math.Pow(10, StartUpValues.GetStartUpValuesForClient().PriceDecimals));

            // Cloning gives a writable copy, so setting the separators below leaves the add-on's
            // shared language culture unchanged.
            m_fmtProvGui = (CultureInfo)Parent.Language.Clone();
            m_fmtProvGui.NumberFormat.NumberDecimalSeparator = StartUpValues.GetStartUpValuesForClient().DecimalsSeparator;
            m_fmtProvGui.NumberFormat.NumberGroupSeparator = StartUpValues.GetStartUpValuesForClient().ThousandsSeparator;

            // define a new SboXmlApplication - that is a wrapper container for SboXmlForm that is used by SAP to show forms or create objects
            SboXmlApplication xmlApplication = new SboXmlApplication();

            // set the form
            SboXmlFormItemAction itemActionAdd = new SboXmlFormItemAction(new SboXmlForm(new SboXmlFormAction(xmlApplication)) { Action = { Type = "update" }, FormType = "TORDENIA_0032", Uid = UniqueID, Title = "Detail documentlijn" });
            // Every label, edit, grid and button created by the Initialize_ helpers is attached to
            // this "add" action of the form.
            itemActionAdd.Type = "add";

            // The form width also places the available-to-promise button: 950 - 110 puts its left
            // edge at 840.
            Size formSize = new Size(950, 370);

            base.ClientSize = formSize;

            base.Location = new System.Drawing.Point(200, 100);
            // Set before the item helpers and the uom1 default lookup, which all build their
            // resource keys from this prefix.
            base.LocalizationKey = "Logex.AddOn.SalesDocLineDetailForm";

            // -1 means no default price list has been found yet; after the form loads it falls
            // back to row 0.
            int itemIndx = -1;

            // Fallback weight unit for the weight caption; a non-empty UnitDisply from the item
            // info query replaces it.
            string weightUom = "kg";

            // One direct connection serves all the reads in Initialize and is disposed before the
            // data tables and form are built.
            using (TordeniaDbConnection cn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                // The connection's culture is kept for parsing and writing values for the rest of
                // the dialog's life.
                m_fmtProvDb = cn.DbCultureInfo;

                // Matrix "38" is the item grid of the parent sales document form; all line cells
                // below are taken from row m_parentItemMatrixRowNr.
                m_parentItemMatrix = ParentForm.Controls.Get<SboMatrix>("38");

                // Quantity, factor, price and batches cells are fetched here once, and the OK
                // handler writes through the same objects.
                m_parentQuantityCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("11", m_parentItemMatrixRowNr);
                m_parentUom2ToUomFactorCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_U2TU", m_parentItemMatrixRowNr);
                m_parentPriceCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("14", m_parentItemMatrixRowNr);
                m_parentAllowMultiBatchesCell = m_parentItemMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_AMBA", m_parentItemMatrixRowNr);

                // With no caller-supplied values, the item is read from the database, keyed by the
                // code on the line.
                if (m_itemFieldValues == null)
                {
                    // Column "1" holds the line's item code.
                    SboMatrixEditTextCell m_parentItemCodeCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("1", m_parentItemMatrixRowNr);
                    m_itemCode = m_parentItemCodeCell.Value;

                    // read out all field values
                    DbQueryBuilder sb = cn.DbTool.GetQueryBuilder(false);
                    // SELECT * makes every column of the item view a key in the dictionary, which
                    // is what lets configured UDF names and the validity date fields be looked up
                    // later.
                    sb.AppendFormat("SELECT * FROM {0} {1}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), sb.WITH_NOLOCK);
                    // The item code is formatted and escaped for the connection's culture before
                    // it is placed in the WHERE clause.
                    sb.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.FormatAndEscapeColumnValue(m_itemCode, cn.DbCultureInfo));

                    // Only the first record is read; the recordset is disposed at the end of this
                    // block.
                    using (ISboRecordset recItem = SboRecordsetHelper.RunQuery(s_log, sb.ToString(), cn))
                    {
                        // No matching item aborts Initialize with an error naming the item code,
                        // before any form XML is built.
                        if (recItem.EoF)
                            throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ItemNotFound(s_log, m_itemCode));

                        // The lookup ignores case so later reads by configured UDF names match
                        // regardless of how the database returns column names.
                        m_itemFieldValues = new TordeniaSortedDictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                        // Date columns are converted to the format bound edit texts expect, so the
                        // price list date cells can take them directly; other columns become
                        // strings in the database culture.
                        for (int z = 0; z < recItem.FieldCount; z++)
                        {
                            // format date values
                            if (recItem[z] is DateTime)
                                m_itemFieldValues[recItem.GetFieldName(z)] = SboHelper.ConvertDateToBoundEditTextValue((DateTime)recItem[z]);
                            else
                                m_itemFieldValues[recItem.GetFieldName(z)] = System.Convert.ToString(recItem[z], cn.DbCultureInfo);
                        }
                    }
                }

                // These keys and "U_TORDENIA_LSPT", "InvntryUom", "U_TORDENIA_UOMD", "U_TORDENIA_UOM2" and
                // "SWeight1" must exist, because the indexer throws on a missing key.
                m_itemCode = m_itemFieldValues["ItemCode"];
                // The header shows this name; it comes from whichever dictionary is in use.
                m_itemDescr = m_itemFieldValues["ItemName"];

                // Custom item code handling is skipped entirely when no UDF name is configured.
                if (!string.IsNullOrEmpty(Config.CustomItemCodeField))
                {
                    // This cell is also the target OK writes the final custom code to.
                    m_parentCustItemCodeCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>(Config.CustomItemCodeField, m_parentItemMatrixRowNr);
                    
                    // Caller-supplied values win: the line cell is cleared and the code comes from
                    // the dictionary, or is null when the key is absent.
                    if (m_useValuesFromItemMasterData)
                    {
                        ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, Config.CustomItemCodeField, null); // clear current input
                        // TryGetValue sets m_customItemCode to null when the key is missing.
                        m_itemFieldValues.TryGetValue(Config.CustomItemCodeField, out m_customItemCode);
                    }
                    else
                    {
                        // Otherwise the code already on the line is kept, with the dictionary as
                        // fallback when the line is empty.
                        m_customItemCode = m_parentCustItemCodeCell.Value;
                        if (string.IsNullOrEmpty(m_customItemCode))
                            m_itemFieldValues.TryGetValue(Config.CustomItemCodeField, out m_customItemCode);
                    }
                }

                // The description follows the same rules as the custom code, then passes through
                // BuildCustomItemDescr handlers.
                if (!string.IsNullOrEmpty(Config.CustomItemDescrField))
                {
                    // This cell is also the target OK writes the final description to.
                    m_parentCustItemDescrCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>(Config.CustomItemDescrField, m_parentItemMatrixRowNr);

                    // Caller-supplied values win: the line cell is cleared and the description
                    // comes from the dictionary.
                    if (m_useValuesFromItemMasterData)
                    {
                        ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, Config.CustomItemDescrField, null); // clear current input
                        // TryGetValue sets m_customItemDescr to null when the key is missing.
                        m_itemFieldValues.TryGetValue(Config.CustomItemDescrField, out m_customItemDescr);
                    }
                    else
                    {
                        // The line's description is used first; the dictionary fills it only when
                        // the line is empty.
                        m_customItemDescr = m_parentCustItemDescrCell.Value;
                        if (string.IsNullOrEmpty(m_customItemDescr))
                            m_itemFieldValues.TryGetValue(Config.CustomItemDescrField, out m_customItemDescr);
                    }

                    // Handlers may rewrite the description in place; with several subscribers only
                    // the last return value is observed.
                    if (BuildCustomItemDescr != null)
                    {
                        // Handlers receive this form, so they can read ItemFieldValues while
                        // changing the description.
                        BuildCustomItemDescr(this, ref m_customItemDescr);
                    }
                }
                
                // The indexer throws when the key is absent; an empty value gives the quantity
                // grid a synthetic uom1 first row.
                m_quantumSalesPackType = m_itemFieldValues["U_TORDENIA_LSPT"];

                // With caller-supplied values, the line's uom2 quantity, unit, factor and optional
                // uom2 price are cleared. OK writes all of them again, and they stay cleared if
                // the dialog is left without OK.
                if (m_useValuesFromItemMasterData)
                {
                    ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, "U_TORDENIA_U2TU", null); // clear current input
                    ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, "U_TORDENIA_QTY2", null); // clear current input
                    ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, "U_TORDENIA_UOM2", null); // clear current input
                    if (!string.IsNullOrEmpty(Config.Uom2PriceField))
                        ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, Config.Uom2PriceField, null); // clear current input
                }

                // The three lists are created before the queries fill them, so they are empty
                // rather than null when a query returns no rows.
                m_itemPackTypeInfos = new List<ItemPackTypeInfo>();
                m_variableItemPackTypeInfos = new List<VariableItemPackTypeInfo>();
                m_priceListInfos = new List<PriceListInfo>();

                // Inventory unit of the item; an empty value falls back to a localized default
                // text.
                m_uom1 = m_itemFieldValues["InvntryUom"];
                if (string.IsNullOrEmpty(m_uom1))
                    m_uom1 = Parent.ScreenLocalizer.ResourceStore.GetValue<string>(LocalizationKey + ".TextDefaultUom1");

                // Parsed as an integer, with 0 given to the converter for its fallback arguments.
                m_uom1Decimals = SystemInt32Convertor.ObjectToInt(m_itemFieldValues["U_TORDENIA_UOMD"], 0, 0);

                // A non-empty second unit reads its own decimals and factor; an empty one copies
                // uom1.
                m_uom2 = m_itemFieldValues["U_TORDENIA_UOM2"];
                if (!string.IsNullOrEmpty(m_uom2))
                {
                    // Decimals allowed for the uom2 quantity.
                    m_uom2Decimals = SystemInt32Convertor.ObjectToInt(m_itemFieldValues["U_TORDENIA_UM2D"], 0, 0);
                    // The line's stored factor is parsed in the database culture first.
                    m_uom2ToUomFactor = SystemDoubleConvertor.ObjectToDouble(m_parentUom2ToUomFactorCell.Value, 0.0, 0.0, m_fmtProvDb);
                    // A stored factor on the line wins unless values came from item master data or
                    // it is effectively zero. The item default is used next, and 1.0 is the final
                    // fallback so that later divisions by the factor never hit zero.
                    if (m_useValuesFromItemMasterData || m_uom2ToUomFactor < 0.000001)
                    {
                        // Default factor of the item, used when the line has none or
                        // caller-supplied values are in use.
                        m_uom2ToUomFactor = SystemDoubleConvertor.ObjectToDouble(m_itemFieldValues["U_TORDENIA_DQU2"], 0.0, 0.0, m_fmtProvDb);
                        if (m_uom2ToUomFactor < 0.000001)
                            m_uom2ToUomFactor = 1.0;
                    }
                }
                else
                {
                    // With no second unit, uom2 mirrors uom1 one-to-one, so every conversion below
                    // becomes an identity.
                    m_uom2 = m_uom1;
                    // Uom2 uses the same rounding step as uom1 when it mirrors it.
                    m_uom2Decimals = m_uom1Decimals;
                    m_uom2ToUomFactor = 1.0;
                }

                // Each quantum is one step of the unit's decimals, for example 2 decimals gives
                // 1/100. The uom1 quantum may later be replaced by the assembly quantity or by the
                // quantity of the sales pack type.
                m_uom1Quantum.Set(1, Math.Pow(10, m_uom1Decimals));
                // With 2 uom2 decimals the uom2 quantum is 0.01, which is the step SetQuantity
                // rounds uom2 entries to.
                m_uom2Quantum.Set(1, Math.Pow(10, m_uom2Decimals));

                // An empty or unparsable weight gives a null temp and so a weight of 0 per uom1.
                temp = m_itemFieldValues["SWeight1"].ConvertToDoubleNullable(m_fmtProvDb);
                m_weightPerUom1 = temp.HasValue ? temp.Value : 0.0;

                // fill the pack type info
                string cmd = SboCommands.GetQueryGetAllPackagingTypesOfItem(m_itemCode, cn);
                // Each record adds one fixed pack type; their order here does not matter because
                // the list is sorted after the connection closes.
                using (ISboRecordset rec = SboRecordsetHelper.RunQuery(s_log, cmd, cn))
                {
                    while (!rec.EoF)
                    {
                        // Code, unit name and pack size are read from the named columns of the
                        // query.
                        var info = new ItemPackTypeInfo();
                        info.Code = rec.GetTypedValue<string>("PackagingTypeCode");
                        info.Name = rec.GetTypedValue<string>("UomName");
                        info.Quantity = rec.GetTypedValue<double>("Quantity");
                        m_itemPackTypeInfos.Add(info);
                        
                        rec.MoveNext();
                    }
                }

                // fill the variable pack types
                cmd = SboCommands.GetAllVariablePackagingTypesInStock(m_itemCode, cn.DbTool);
                // Variable pack types in stock keep the query's order, which becomes the grid's
                // row order.
                using (ISboRecordset rec = SboRecordsetHelper.RunQuery(s_log, cmd, cn))
                {
                    while (!rec.EoF)
                    {
                        // Code, capacity, key and actual free quantity are read for each variable
                        // pack type.
                        var info = new VariableItemPackTypeInfo();
                        info.Code = rec.GetTypedValue<string>("PackagingTypeCode");
                        info.Quantity = rec.GetTypedValue<double>("Quantity");
                        info.ItriKey = rec.GetTypedValue<int>("ItriKey");
                        info.FreeQuantity = rec.GetTypedValue<double>("ActualFreeQuantity");
                        m_variableItemPackTypeInfos.Add(info);

                        rec.MoveNext();
                    }
                }

                // get weight, price list and allow multiple batches info
                cmd = SboCommands.GetItemInfoForSalesDocLineDetail(m_itemCode, cn.DbCultureInfo, cn.DbTool);
                // Only the first record feeds the item-level fields; all records feed the price
                // list.
                using (ISboRecordset rec = SboRecordsetHelper.RunQuery(s_log, cmd, cn))
                {
                    if (!rec.EoF)
                    {
                        // Weight unit display text; an empty value keeps the "kg" fallback.
                        var weight = rec.GetTypedValue<string>("UnitDisply");
                        if (!string.IsNullOrEmpty(weight))
                            weightUom = weight;

                        // The column name "Qauntity" is read as spelled; a non-null value makes
                        // uom1 quantities whole multiples of the assembly quantity.
                        m_assemblyQuantity = rec.GetTypedValue<double?>("Qauntity");
                        // An assembly quantity of 10 makes uom1 entries step by 10; a start pack
                        // set later in SetDataTable_QtyPerPackType replaces this step.
                        if (m_assemblyQuantity.HasValue)
                            m_uom1Quantum.Set(m_assemblyQuantity.Value, 1);

                        // Item-level setting for allowing several batches on one line.
                        m_allowMultipleBatches = rec.GetTypedValue<string>("U_TORDENIA_AMBS");
                        if (string.IsNullOrEmpty(m_allowMultipleBatches))
                            m_allowMultipleBatches = "Y";

                        // The first record already supplied the item-level fields above. Every
                        // record, including the first, becomes one price list row.
                        while (!rec.EoF)
                        {
                            // One PriceListInfo per record; a price list is added even when it has
                            // no validity UDFs.
                            var info = new PriceListInfo();
                            info.ListNum = rec.GetTypedValue<int>("PriceList");
                            info.Price = rec.GetTypedValue<double>("Price");
                            info.Currency = rec.GetTypedValue<string>("Currency");
                            info.Name = rec.GetTypedValue<string>("ListName");
                            // Only the exact text "Y" marks the default list.
                            info.Default = rec.GetTypedValue<string>("U_TORDENIA_SALDOC_DEF") == "Y";

                            info.ValidFromUDF = rec.GetTypedValue<string>("U_TORDENIA_VALIDFROM_UDF");
                            if (!string.IsNullOrEmpty(info.ValidFromUDF))
                                info.ValidFromUDF = "U_" + info.ValidFromUDF;

                            info.ValidTillUDF = rec.GetTypedValue<string>("U_TORDENIA_VALIDTILL_UDF");
                            if (!string.IsNullOrEmpty(info.ValidTillUDF))
                                info.ValidTillUDF = "U_" + info.ValidTillUDF;

                            // The index of this entry in the list equals its grid row minus one.
                            m_priceListInfos.Add(info);
                            // The first price list flagged as default is remembered; Initialize
                            // falls back to row 0 when none is flagged.
                            if (info.Default && itemIndx < 0)
                                itemIndx = m_priceListInfos.Count - 1;

                            // Advances to the next price list; the loop ends at the end of the
                            // recordset.
                            rec.MoveNext();
                        }
                    }
                }
            } // using

            // sort
            m_itemPackTypeInfos.Sort((a, b) => { return a.Quantity < b.Quantity ? -1 : (a.Quantity > b.Quantity ? 1 : string.CompareOrdinal(a.Code, b.Code)); });

            // set the data tables
            m_dtItemInfo = DataTables.Add("TORDENIA_DT_01");
            // Data tables are created and filled before the form XML is loaded, because the form's
            // controls bind to their columns by table uid.
            SetDataTable_ItemInfo();

            m_dtQtyPerPackType = DataTables.Add("TORDENIA_DT_02");
            // Filling this table can change m_uom1Quantum to the start pack's size, replacing the
            // assembly quantity set above.
            SetDataTable_QtyPerPackType();

            m_dtPackTypeInfo = DataTables.Add("TORDENIA_DT_03");
            // Built from the sorted pack list, so each row refers to the next smaller pack.
            SetDataTable_PackTypeInfo();

            m_dtVariablePackagingType = DataTables.Add("TORDENIA_DT_05");
            // Rows follow the variable pack query order.
            SetDataTable_VariablePackagingType();

            m_dtPriceList = DataTables.Add("TORDENIA_DT_04");
            // Prices per uom2 here use the factor that is already final.
            SetDataTable_PriceList();

            // define the form
            int[] lineTops = new int[] { 10, 35, 60, 90, 115, 140, 170, 200, 310, 340 };

            // Each helper adds its items under itemActionAdd using a row from lineTops; only the
            // side effect on the XML matters, since xmlFormItem is overwritten each time.
            SboXmlFormItem xmlFormItem = Initialize_ItemHeader(itemActionAdd, lineTops);
            xmlFormItem = Initialize_Uom2FactorLine(formSize, itemActionAdd, lineTops);
            xmlFormItem = Initialize_SalesPrice(itemActionAdd, lineTops);
            xmlFormItem = Initialize_RequestedQuantity(itemActionAdd, lineTops);
            
            // The out parameters are scratch variables for the grid helpers and are not used after
            // these calls.
            Initialize_RequestedQuantityPerPackType(itemActionAdd, lineTops, out xmlFormItem, out SboXmlFormMatrixSpecific matrixSpec, out SboXmlMatrixColumnAction matrixColAction, out SboXmlMatrixColumn matrixCol);
            Initialize_PackTypeInfo(itemActionAdd, lineTops, out xmlFormItem, out matrixSpec, out matrixColAction, out matrixCol);
            Initialize_TransactionalPackTypeInfo(itemActionAdd, lineTops, out xmlFormItem, out matrixSpec, out matrixColAction, out matrixCol);
            Initialize_Pricelist(itemActionAdd, lineTops, out xmlFormItem, out matrixSpec, out matrixColAction, out matrixCol);
            xmlFormItem = Initialize_Weight(weightUom, itemActionAdd, lineTops);
            xmlFormItem = Initialize_StandardFormButtons(itemActionAdd, lineTops);

            // The complete form definition is serialized as UTF-16 XML in one string.
            string strXml = SboXmlApplication.WriteUTF16Xml(xmlApplication);

            try
            {
                // LoadBatchActions creates the form from the XML; on failure the XML is logged in
                // full and the exception is rethrown unchanged.
                Parent.LoadBatchActions(strXml);
            }
            catch
            {
                s_log.Error(strXml);
                throw;
            }

            // after Initialize_ItemHeader - initialize labels
            if (itemIndx < 0)
                itemIndx = 0;

            // The guard keeps an item without price lists from indexing an empty list; its prices
            // then stay unset here.
            if (itemIndx < m_priceListInfos.Count)
            {
                // The Price column is the uom1 price, taken unrounded from the chosen list.
                m_dtItemInfo.SetValue("Price", 0, m_priceListInfos[itemIndx].Price);
                // Seeds the uom2 price unrounded; the following SelectRow or SetPrice overwrites
                // both prices.
                m_dtItemInfo.SetValue("TORDENIA_DT_0104", 0, m_priceListInfos[itemIndx].Price * m_uom2ToUomFactor);
            }

            // Get and Set standard controls
            m_btnAvailableToPromise = Controls.Get<SboButton>(Defs.AVAILABLE_TO_PROMISE_BTN_ID);
            // The handlers are attached only now, because the controls exist only after
            // LoadBatchActions.
            m_btnAvailableToPromise.Click += new EventHandler<SboButtonEventArgs>(m_btnAvailableToPromise_Click);
            m_salesPriceUom2Text = Controls.Get<SboEditText>(Defs.SALES_PRICE_UOM2_TXT_ID);
            m_salesPriceUom2Text.Validate += new EventHandler<ItemEventArgs>(m_salesPriceUom2Text_Validate);
            m_salesPriceUom1Text = Controls.Get<SboEditText>(Defs.SALES_PRICE_UOM1_TXT_ID);
            m_salesPriceUom1Text.Validate += new EventHandler<ItemEventArgs>(m_salesPriceUom1Text_Validate);
            m_quantityUom2Text = Controls.Get<SboEditText>(Defs.QUANTITY_UOM2_TXT_ID);
            m_quantityUom2Text.Validate += new EventHandler<ItemEventArgs>(m_quantityUom2Text_Validate);
            m_quantityUom1Text = Controls.Get<SboEditText>(Defs.QUANTITY_UOM1_TXT_ID);
            m_quantityUom1Text.Validate += new EventHandler<ItemEventArgs>(m_quantityUom1Text_Validate);

            m_qtyPerPackTypeMatrix = Controls.Get<SboMatrix>(Defs.QTY_PER_PACKTYPE_GRD_ID);
            // LoadFromDataSource copies the data table rows into the grid so it shows the rows
            // built above.
            m_qtyPerPackTypeMatrix.LoadFromDataSource();
            // Edits in the count column recompute the total uom1 quantity from all rows.
            m_qtyPerPackTypeMatrix.Validate += new EventHandler<SboMatrixEventArgs>(m_qtyPerPackTypeMatrix_Validate);
            m_packTypeMatrix = Controls.Get<SboMatrix>(Defs.PACKTYPE_INFO_GRD_ID);
            m_packTypeMatrix.LoadFromDataSource();
            m_variablePackTypeInfoMatrix = Controls.Get<SboMatrix>(Defs.VARIABLE_PACKTYPE_INFO_GRD_ID);
            m_variablePackTypeInfoMatrix.LoadFromDataSource();
            // Clicking a variable pack row swaps the pack grids to that row's transactional pack
            // types.
            m_variablePackTypeInfoMatrix.Click += new EventHandler<SboMatrixEventArgs>(m_variablePackTypeInfoMatrix_Click);
            m_priceListMatrix = Controls.Get<SboMatrix>(Defs.PRICELISTS_GRD_ID);
            m_priceListMatrix.LoadFromDataSource();
            // Clicking a price list row copies its two prices into the item table.
            m_priceListMatrix.Click += new EventHandler<SboMatrixEventArgs>(m_priceListMatrix_Click);

            m_btnOk = Controls.Get<SboButton>(Defs.OK_BTN_ID);
            // OK writes the dialog's values back to the parent line and closes the form.
            m_btnOk.Click += new EventHandler<SboButtonEventArgs>(m_btnOk_Click);

            // The line quantity is parsed in the database culture; an empty cell counts as 0.
            temp = m_parentQuantityCell.Value.ConvertToDoubleNullable(m_fmtProvDb);
            var quantityUom1 = temp.HasValue ? temp.Value : 0.0;
            // A new or empty line takes the default price list row (matrix rows are 1-based).
            // Otherwise the line's current price is kept.
            if (m_useValuesFromItemMasterData || quantityUom1 == 0.0)
            {
                // itemIndx + 1 converts the list index to the grid's row number.
                m_priceListMatrix.SelectRow(itemIndx + 1);
            }
            else
            {
                // copied from the sales doc line matrix
                var priceCellVal = m_parentPriceCell.Value;
                // Trailing non-numeric characters such as a currency code are stripped from the
                // right before parsing. A value with no digits ends up empty and parses as 0.
                while (priceCellVal.Length > 0)
                {
                    // Looks at the last character; digits, '.' and ',' end the strip. For example
                    // "12,50 EUR" loses "R", "U", "E" and the space and becomes "12,50".
                    var ch = priceCellVal[priceCellVal.Length - 1];
                    if (ch >= '0' && ch <= '9' || ch == '.' || ch == ',')
                        break;

                    priceCellVal = priceCellVal.Remove(priceCellVal.Length - 1);
                }

                // The line price text is in the GUI format, so it is parsed with the GUI culture
                // and then treated as a uom1 entry, which rounds it down to the price quantum.
                SetPrice(SystemDoubleConvertor.ObjectToDouble(priceCellVal, 0.0, 0.0, m_fmtProvGui), null);
            }

            // Runs before SetQuantity because selecting a variable pack type rebuilds the pack
            // tables and the uom1 quantum that SetQuantity relies on.
            SetVariablePackagingTypeFromParent();
            // The line's own quantity is applied last, rounded to the uom1 quantum now in force,
            // and the pack counts are split greedily.
            SetQuantity(m_parentQuantityCell.Value.ConvertToDoubleNullable(m_fmtProvDb), null, true);
        }

        /// <summary>
        /// create a data table that holds information about the price lists
        /// </summary>
        void SetDataTable_PriceList()
        {
            // Columns 0402 and 0403 hold the uom2 and uom1 prices that the click handler copies;
            // the date columns take the bound edit text format produced in Initialize.
            SboXmlDataTable xmlDataTable = new SboXmlDataTable();
            xmlDataTable.Uid = "TORDENIA_DT_04";
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("ListNum", (int)SAPbouiCOM.BoFieldsType.ft_Integer, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("ListName", (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0402", (int)SAPbouiCOM.BoFieldsType.ft_Price, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0403", (int)SAPbouiCOM.BoFieldsType.ft_Price, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0404", (int)SAPbouiCOM.BoFieldsType.ft_Date, 15));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0405", (int)SAPbouiCOM.BoFieldsType.ft_Date, 15));

            foreach (var info in m_priceListInfos)
            {
                // The per-uom2 price shown in the grid is rounded up to the price quantum the same
                // way SetPrice rounds a uom1 entry. As a result, clicking a row copies values
                // consistent with manual entry.
                var convUomPrice1 = Math.Ceiling(info.Price * m_uom2ToUomFactor / m_priceQuantum - Defs.QTY_EPSILON) * m_priceQuantum;

                var xmlDataTableRow = new SboXmlDataTableRow();
                // ListNum is written with the current culture's integer format.
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("ListNum", info.ListNum.ToString()));
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("ListName", info.Name));
                // Example with price 4.01, factor 2.5 and quantum 0.01: 10.025 / 0.01 = 1002.5,
                // rounded up to 1003, gives 10.03.
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0402", convUomPrice1.ToString(m_fmtProvDb)));
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0403", info.Price.ToString(m_fmtProvDb)));
                if (!string.IsNullOrEmpty(info.ValidFromUDF))
                {
                    // The indexer throws when the named validity UDF is not a key of the field
                    // values.
                    string dateFrom = m_itemFieldValues[info.ValidFromUDF];
                    if (!string.IsNullOrEmpty(dateFrom))
                        xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0404", dateFrom));
                }
                if (!string.IsNullOrEmpty(info.ValidTillUDF))
                {
                    string dateTill = m_itemFieldValues[info.ValidTillUDF];
                    if (!string.IsNullOrEmpty(dateTill))
                        xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0405", dateTill));
                }

                xmlDataTable.Rows.Add(xmlDataTableRow);
            }

            // The table XML is serialized and loaded with dxs_All, which sets both the columns and
            // the rows.
            string xmlDataTableString = SboXmlApplication.WriteUTF16Xml(xmlDataTable);
            m_dtPriceList.InternalSboDataTableObject.LoadSerializedXML(SAPbouiCOM.BoDataTableXmlSelect.dxs_All, xmlDataTableString);
        }

        /// <summary>
        /// create a data table that holds information about the available variable item packs
        /// </summary>
        void SetDataTable_VariablePackagingType()
        {
            // Columns 0503 to 0505 hold the key, code and capacity read back by the selection
            // logic and by OK.
            SboXmlDataTable xmlDataTable = new SboXmlDataTable();
            xmlDataTable.Uid = "TORDENIA_DT_05";
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0500", (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0501", (int)SAPbouiCOM.BoFieldsType.ft_Quantity, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0502", (int)SAPbouiCOM.BoFieldsType.ft_Quantity, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0503", (int)SAPbouiCOM.BoFieldsType.ft_Quantity, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0504", (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 20));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0505", (int)SAPbouiCOM.BoFieldsType.ft_Quantity, 10));

            foreach (var info in m_variableItemPackTypeInfos)
            {
                var xmlDataTableRow = new SboXmlDataTableRow();

                // The display string uses the current thread culture, unlike the numeric cells,
                // which use the database culture.
                var cnvVal = string.Format("{0}/{1}", info.Quantity, info.Code);

                // Example: capacity 12.5 and code "X" give "12.5/X".
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0500", cnvVal));
                // Free quantity in uom1, formatted in the database culture.
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0501", info.FreeQuantity.ToString(m_fmtProvDb)));
                // Free quantity is stored in uom1; dividing by the factor gives uom2, and a zero
                // factor is treated as 1.
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0502", (info.FreeQuantity / (m_uom2ToUomFactor == 0 ? 1 : m_uom2ToUomFactor)).ToString(m_fmtProvDb)));
                // The key column is hidden in the grid; the click handler converts it back to int.
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0503", info.ItriKey.ToString(m_fmtProvDb)));
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0504", info.Code.ToString(m_fmtProvDb)));
                // Capacity stored in the database culture so it can be compared with the line's
                // U_TORDENIA_PATQ text.
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0505", info.Quantity.ToString(m_fmtProvDb)));

                xmlDataTable.Rows.Add(xmlDataTableRow);
            }

            string xmlDataTableString = SboXmlApplication.WriteUTF16Xml(xmlDataTable);
            // Loaded with dxs_All, which sets both the columns and the rows.
            m_dtVariablePackagingType.InternalSboDataTableObject.LoadSerializedXML(SAPbouiCOM.BoDataTableXmlSelect.dxs_All, xmlDataTableString);
        }

        /// <summary>
        /// create a data table that holds information about the packs
        /// </summary>
        void SetDataTable_PackTypeInfo()
        {
            // One text column; each row is a sentence describing one pack.
            SboXmlDataTable xmlDataTable = new SboXmlDataTable();
            xmlDataTable.Uid = "TORDENIA_DT_03";
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0300", (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254));

            // display packtype info
            string uomFrom = m_uom1;
            // The first pack is described relative to uom1, whose size is 1.
            double packQty = 1;

            foreach (var info in m_itemPackTypeInfos)
            {
                var xmlDataTableRow = new SboXmlDataTableRow();

                // Each row states the pack relative to the previous pack, not to uom1. For
                // example, with packs of 6 and 24 uom1, the rows read "1 A = 6 uom1" and "1 B = 4
                // A".
                string cnvVal = string.Format("1 {0} = {1} {2}", info.Name, info.Quantity / packQty, uomFrom);

                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0300", cnvVal));

                xmlDataTable.Rows.Add(xmlDataTableRow);

                // The current pack becomes the reference unit and size for the next row.
                uomFrom = info.Name;
                packQty = info.Quantity;
            }

            string xmlDataTableString = SboXmlApplication.WriteUTF16Xml(xmlDataTable);
            m_dtPackTypeInfo.InternalSboDataTableObject.LoadSerializedXML(SAPbouiCOM.BoDataTableXmlSelect.dxs_All, xmlDataTableString);
        }

        /// <summary>
        /// create a data table that holds information about the packing grid and the quantity per pack type
        /// </summary>
        void SetDataTable_QtyPerPackType()
        {
            // The schema matches the one SetNewPackagingType uses for its data-only reload.
            SboXmlDataTable xmlDataTable = new SboXmlDataTable();
            xmlDataTable.Uid = "TORDENIA_DT_02";
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("PackagingTypeCode", (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 40));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("Quantity", (int)SAPbouiCOM.BoFieldsType.ft_Float, 10));
            // Count per pack; it starts at 0 and SetQuantity or the user fills it.
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0202", (int)SAPbouiCOM.BoFieldsType.ft_Integer, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("UomName", (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254));

            // With no sales pack type, a synthetic uom1 row of size 1 leads the grid. Otherwise
            // rows start at that pack type, and its quantity becomes the uom1 quantum. If the code
            // matches no pack, the grid stays empty.
            var hasStartPack = string.IsNullOrEmpty(m_quantumSalesPackType);
            if (hasStartPack)
            {
                var xmlDataTableRow = new SboXmlDataTableRow();
                // The synthetic row has pack code "0" and size 1, so it can take any uom1
                // remainder below the smallest pack.
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("PackagingTypeCode", "0"));
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("Quantity", "1"));
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0202", "0"));
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("UomName", m_uom1));

                xmlDataTable.Rows.Add(xmlDataTableRow);
            }

            foreach (var info in m_itemPackTypeInfos)
            {
                // The first pack whose code equals the sales pack type starts the grid, and
                // smaller packs before it are left out.
                if (!hasStartPack && info.Code == m_quantumSalesPackType)
                {
                    hasStartPack = true;
                    // Uom1 entries are then rounded up to whole start packs; with a start pack of
                    // 6, an entry of 13 becomes 18.
                    m_uom1Quantum.Set(info.Quantity, 1);
                }

                if (hasStartPack)
                {
                    var xmlDataTableRow = new SboXmlDataTableRow();
                    xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("PackagingTypeCode", info.Code));
                    xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("Quantity", info.Quantity.ToString(m_fmtProvDb)));
                    xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0202", "0"));
                    xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("UomName", info.Name));

                    xmlDataTable.Rows.Add(xmlDataTableRow);
                }
            }

            string xmlDataTableString = SboXmlApplication.WriteUTF16Xml(xmlDataTable);
            m_dtQtyPerPackType.InternalSboDataTableObject.LoadSerializedXML(SAPbouiCOM.BoDataTableXmlSelect.dxs_All, xmlDataTableString);
        }

        /// <summary>
        /// create the item info data table
        /// </summary>
        void SetDataTable_ItemInfo()
        {
            // The item table uid comes from Defs so the controls' data binds and this table agree.
            SboXmlDataTable xmlDataTable = new SboXmlDataTable();
            xmlDataTable.Uid = Defs.ITEM_DT_ID;

            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("ItemCode", (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn("ItemName", (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254));
            
            // The custom code column is named after the configured UDF itself and exists only when
            // one is configured.
            if (!string.IsNullOrEmpty(Config.CustomItemCodeField))
                xmlDataTable.Columns.Add(new SboXmlDataTableColumn(Config.CustomItemCodeField, (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254));

            xmlDataTable.Columns.Add(new SboXmlDataTableColumn(Defs.ITEM_DT_CUST_ITEM_DESCR_ID, (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254));
            // The quantity, price and weight columns get no cell here; SetQuantity and SetPrice
            // fill them later.
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn(Defs.ITEM_DT_QUANTITY_UOM1_ID, (int)SAPbouiCOM.BoFieldsType.ft_Quantity, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn(Defs.ITEM_DT_QUANTITY_UOM2_ID, (int)SAPbouiCOM.BoFieldsType.ft_Quantity, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn(Defs.ITEM_DT_SALES_PRICE_UOM1_ID, (int)SAPbouiCOM.BoFieldsType.ft_Price, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn(Defs.ITEM_DT_SALES_PRICE_UOM2_ID, (int)SAPbouiCOM.BoFieldsType.ft_Price, 10));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn(Defs.ITEM_DT_ALLOW_MULTI_BATCHES_ID, (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 1));
            xmlDataTable.Columns.Add(new SboXmlDataTableColumn(Defs.ITEM_DT_WEIGHT_ID, (int)SAPbouiCOM.BoFieldsType.ft_Float, 10));

            SboXmlDataTableRow xmlDataTableRow = new SboXmlDataTableRow();
            xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("ItemCode", m_itemCode));
            xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("ItemName", m_itemDescr));
            
            if (!string.IsNullOrEmpty(Config.CustomItemCodeField))
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell(Config.CustomItemCodeField, m_customItemCode));

            xmlDataTableRow.Cells.Add(new SboXmlDataTableCell(Defs.ITEM_DT_CUST_ITEM_DESCR_ID, m_customItemDescr));

            // Caller-supplied values take the item's flag; otherwise the line combo's current
            // selection is copied.
            if (m_useValuesFromItemMasterData)
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell(Defs.ITEM_DT_ALLOW_MULTI_BATCHES_ID, m_allowMultipleBatches));
            else
                xmlDataTableRow.Cells.Add(new SboXmlDataTableCell(Defs.ITEM_DT_ALLOW_MULTI_BATCHES_ID, m_parentAllowMultiBatchesCell.Selected.Value));

            xmlDataTable.Rows.Add(xmlDataTableRow);

            string xmlDataTableString = SboXmlApplication.WriteUTF16Xml(xmlDataTable);
            // Loaded with dxs_All, which sets both the columns and the row.
            m_dtItemInfo.InternalSboDataTableObject.LoadSerializedXML(SAPbouiCOM.BoDataTableXmlSelect.dxs_All, xmlDataTableString);
        }

        #region Form items definition
        /// <summary>
        /// Builds OK and Cancel on the bottom row. The Cancel button's uid "2" is the SAP Business
        /// One standard cancel id, so it closes the form without running the OK handler.
        /// </summary>
        SboXmlFormItem Initialize_StandardFormButtons(SboXmlFormItemAction itemActionAdd, int[] lineTops)
        {
            SboXmlFormItem xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_BUTTON;
            xmlFormItem.Uid = Defs.OK_BTN_ID;
            xmlFormItem.Left = 10;
            // lineTops[9] is the bottom row, below the weight row at lineTops[8].
            xmlFormItem.Top = lineTops[9];
            xmlFormItem.Width = 70;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "OK";
            xmlFormItem.LocalizationKey = LocalizationKey + ".BtnOk";
            // LocalizeObject replaces the caption with the localized text under this key.
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_BUTTON;
            xmlFormItem.Uid = Defs.CANCEL_BTN_ID;
            xmlFormItem.Left = 90;
            xmlFormItem.Top = lineTops[9];
            xmlFormItem.Width = 70;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "Annuleren";
            xmlFormItem.LocalizationKey = LocalizationKey + ".BtnCancel";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            return xmlFormItem;
        }

        /// <summary>
        /// Builds the weight row: label, a disabled edit bound to the weight column, and a unit
        /// caption.
        /// </summary>
        SboXmlFormItem Initialize_Weight(string weightUom, SboXmlFormItemAction itemActionAdd, int[] lineTops)
        {
            SboXmlFormItem xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.WEIGHT_LBL_ID;
            xmlFormItem.Left = 10;
            xmlFormItem.Top = lineTops[8];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "Gewicht";
            xmlFormItem.LinkTo = Defs.WEIGHT_UOM_TXT_ID;
            xmlFormItem.LocalizationKey = LocalizationKey + ".LblWeight";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            xmlFormItem.Uid = Defs.WEIGHT_UOM_TXT_ID;
            xmlFormItem.Left = 120;
            xmlFormItem.Top = lineTops[8];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.RightJustified = 1;
            // The weight is read-only and changes only through SetQuantity.
            xmlFormItem.Enabled = 0;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.DataBind = new SboXmlDataBind(true, Defs.ITEM_DT_ID, Defs.ITEM_DT_WEIGHT_ID);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.WEIGHT_UOM_UNIT_ID;
            xmlFormItem.Left = 230;
            xmlFormItem.Top = lineTops[8];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            // The unit caption is the weight unit text from the query, or "kg", and is not
            // localized.
            xmlFormItem.Specific.Caption = weightUom;
            xmlFormItem.LinkTo = Defs.WEIGHT_UOM_TXT_ID;

            return xmlFormItem;
        }

        /// <summary>
        /// Builds the price list grid. Auto selection mode lets GetNextSelectedMatrixRow report the
        /// clicked row, and all columns are read-only.
        /// </summary>
        void Initialize_Pricelist(SboXmlFormItemAction itemActionAdd, int[] lineTops, out SboXmlFormItem xmlFormItem, out SboXmlFormMatrixSpecific matrixSpec, out SboXmlMatrixColumnAction matrixColAction, out SboXmlMatrixColumn matrixCol)
        {
            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.PRICELISTS_LBL_ID;
            xmlFormItem.Left = 330;
            xmlFormItem.Top = lineTops[6];
            xmlFormItem.Width = 150;
            xmlFormItem.Height = 30;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "Prijzen";
            xmlFormItem.LocalizationKey = LocalizationKey + ".LblPricelists";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_MATRIX;
            xmlFormItem.Uid = Defs.PRICELISTS_GRD_ID;
            xmlFormItem.Left = 330;
            xmlFormItem.Top = lineTops[7];
            xmlFormItem.Width = 410;
            xmlFormItem.Height = 100;
            matrixSpec = new SboXmlFormMatrixSpecific();
            matrixSpec.SelectionMode = (int)SAPbouiCOM.BoMatrixSelect.ms_Auto;
            xmlFormItem.Specific = matrixSpec;

            matrixColAction = new SboXmlMatrixColumnAction(xmlFormItem, "add");
            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            // The "-1" column is the row-number column; clicks on it do not change the selection.
            matrixCol.Uid = Defs.PRICELISTS_GRD_ID + "-1";
            matrixCol.Width = 15;
            matrixCol.Title = "#";
            matrixCol.Editable = 0;

            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.PRICELISTS_GRD_ID + "00";
            matrixCol.Width = 110;
            matrixCol.Title = "Prijslijst";
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.PRICELIST_DT_ID, Defs.PRICELIST_DT_NAME_ID);
            matrixCol.Editable = 0;

            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.PRICELISTS_GRD_ID + "01";
            matrixCol.Width = 60;
            matrixCol.Title = "Per {uom2}";
            matrixCol.RightJustified = 1;
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.PRICELIST_DT_ID, Defs.PRICELIST_DT_UOM2_PRICE_ID);
            matrixCol.Editable = 0;

            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.PRICELISTS_GRD_ID + "02";
            matrixCol.Width = 60;
            matrixCol.Title = "Per {uom1}";
            matrixCol.RightJustified = 1;
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.PRICELIST_DT_ID, Defs.PRICELIST_DT_UOM1_PRICE_ID);
            matrixCol.Editable = 0;

            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.PRICELISTS_GRD_ID + "03";
            matrixCol.Width = 70;
            matrixCol.Title = "Van";
            matrixCol.RightJustified = 1;
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.PRICELIST_DT_ID, Defs.PRICELIST_DT_FROM_ID);
            matrixCol.Editable = 0;

            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.PRICELISTS_GRD_ID + "04";
            matrixCol.Width = 70;
            matrixCol.Title = "Tot";
            matrixCol.RightJustified = 1;
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.PRICELIST_DT_ID, Defs.PRICELIST_DT_TILL_ID);
            matrixCol.Editable = 0;

            // Localization runs before the placeholders are replaced, so localized titles can
            // carry {uom2} and {uom1} too.
            xmlFormItem.LocalizationKey = LocalizationKey + ".GrdPricelists";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);
            // Columns[2] is the per-uom2 price column and Columns[3] the per-uom1 column; the
            // order of the adds above fixes these indexes.
            matrixColAction.Columns[2].Title = matrixColAction.Columns[2].Title.Replace("{uom2}", m_uom2);
            matrixColAction.Columns[3].Title = matrixColAction.Columns[3].Title.Replace("{uom1}", m_uom1);
        }

        /// <summary>
        /// Builds the variable pack type grid at the top right. It has four read-only columns, the
        /// last one hidden, and auto selection.
        /// </summary>
        void Initialize_TransactionalPackTypeInfo(SboXmlFormItemAction itemActionAdd, int[] lineTops, out SboXmlFormItem xmlFormItem, out SboXmlFormMatrixSpecific matrixSpec, out SboXmlMatrixColumnAction matrixColAction, out SboXmlMatrixColumn matrixCol)
        {
            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.VARIABLE_PACKTYPE_INFO_LBL_ID;
            xmlFormItem.Left = 560;
            xmlFormItem.Top = lineTops[2];
            xmlFormItem.Width = 350;
            xmlFormItem.Height = 30;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "Variabele verpakkingsvormen";
            xmlFormItem.LocalizationKey = LocalizationKey + ".LblVariablePackTypeInfo";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_MATRIX;
            xmlFormItem.Uid = Defs.VARIABLE_PACKTYPE_INFO_GRD_ID;
            xmlFormItem.Left = 560;
            xmlFormItem.Top = lineTops[3];
            xmlFormItem.Width = 370;
            xmlFormItem.Height = 100;
            matrixSpec = new SboXmlFormMatrixSpecific();
            matrixSpec.SelectionMode = (int)SAPbouiCOM.BoMatrixSelect.ms_Auto;
            xmlFormItem.Specific = matrixSpec;

            matrixColAction = new SboXmlMatrixColumnAction(xmlFormItem, "add");
            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.VARIABLE_PACKTYPE_INFO_GRD_CALC_COL_ID;
            matrixCol.Width = 150;
            matrixCol.Title = "Omrekening";
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.VARIABLE_PACKTYPE_DT_ID, Defs.VARIABLE_PACKTYPE_DT_CALC_ID);
            matrixCol.Editable = 0;

            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.VARIABLE_PACKTYPE_INFO_GRD_FREE_QTY_COL_ID;
            matrixCol.Width = 100;
            matrixCol.Title = "# vrij per {uom1}";
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.VARIABLE_PACKTYPE_DT_ID, Defs.VARIABLE_PACKTYPE_DT_FREE_QTY_ID);
            matrixCol.Editable = 0;

            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.VARIABLE_PACKTYPE_INFO_GRD_FREE_QTY_UOM2_COL_ID;
            matrixCol.Width = 100;
            matrixCol.Title = "# vrij per {uom2}";
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.VARIABLE_PACKTYPE_DT_ID, Defs.VARIABLE_PACKTYPE_DT_FREE_QTY_UOM2_ID);
            matrixCol.Editable = 0;

            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.VARIABLE_PACKTYPE_INFO_GRD_ITRI_COL_ID;
            matrixCol.Width = 100;
            matrixCol.Title = "";
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.VARIABLE_PACKTYPE_DT_ID, Defs.VARIABLE_PACKTYPE_DT_ITRI_ID);
            // The key column is hidden but bound, so the handlers can still read it from the data
            // table.
            matrixCol.Visible = 0;
            matrixCol.Editable = 0;

            xmlFormItem.LocalizationKey = LocalizationKey + ".GrdVariablePackTypeInfo";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);
            // Columns[1] and Columns[2] are the free quantity columns per uom1 and per uom2.
            matrixColAction.Columns[1].Title = matrixColAction.Columns[1].Title.Replace("{uom1}", m_uom1);
            matrixColAction.Columns[2].Title = matrixColAction.Columns[2].Title.Replace("{uom2}", m_uom2);
        }

        /// <summary>
        /// Builds the read-only pack info grid with one conversion text column and no selection
        /// mode.
        /// </summary>
        void Initialize_PackTypeInfo(SboXmlFormItemAction itemActionAdd, int[] lineTops, out SboXmlFormItem xmlFormItem, out SboXmlFormMatrixSpecific matrixSpec, out SboXmlMatrixColumnAction matrixColAction, out SboXmlMatrixColumn matrixCol)
        {
            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.PACKTYPE_INFO_LBL_ID;
            xmlFormItem.Left = 170;
            xmlFormItem.Top = lineTops[6];
            xmlFormItem.Width = 150;
            xmlFormItem.Height = 30;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "Info verpakkingsvormen";
            xmlFormItem.LocalizationKey = LocalizationKey + ".LblPackTypeInfo";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_MATRIX;
            xmlFormItem.Uid = Defs.PACKTYPE_INFO_GRD_ID;
            xmlFormItem.Left = 170;
            xmlFormItem.Top = lineTops[7];
            xmlFormItem.Width = 150;
            xmlFormItem.Height = 100;
            matrixSpec = new SboXmlFormMatrixSpecific();
            xmlFormItem.Specific = matrixSpec;

            matrixColAction = new SboXmlMatrixColumnAction(xmlFormItem, "add");
            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.PACKTYPE_INFO_GRD_CALC_COL_ID;
            matrixCol.Width = 150;
            matrixCol.Title = "Omrekening";
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.PACKTYPE_DT_ID, Defs.PACKTYPE_DT_CALC_ID);
            matrixCol.Editable = 0;

            xmlFormItem.LocalizationKey = LocalizationKey + ".GrdPackTypeInfo";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);
        }

        /// <summary>
        /// Builds the quantity per pack grid: a hidden "-1" column, an editable count column and a
        /// read-only unit column.
        /// </summary>
        void Initialize_RequestedQuantityPerPackType(SboXmlFormItemAction itemActionAdd, int[] lineTops, out SboXmlFormItem xmlFormItem, out SboXmlFormMatrixSpecific matrixSpec, out SboXmlMatrixColumnAction matrixColAction, out SboXmlMatrixColumn matrixCol)
        {
            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.QTY_PER_PACKTYPE_LBL_ID;
            xmlFormItem.Left = 10;
            xmlFormItem.Top = lineTops[6] - 10;
            xmlFormItem.Width = 150;
            xmlFormItem.Height = 40;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "Gevraagd aantal per verpakkingsvorm";
            xmlFormItem.LocalizationKey = LocalizationKey + ".LblQuantityPerPackType";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_MATRIX;
            xmlFormItem.Uid = Defs.QTY_PER_PACKTYPE_GRD_ID;
            xmlFormItem.Left = 10;
            xmlFormItem.Top = lineTops[7];
            xmlFormItem.Width = 150;
            xmlFormItem.Height = 100;
            matrixSpec = new SboXmlFormMatrixSpecific();
            xmlFormItem.Specific = matrixSpec;

            matrixColAction = new SboXmlMatrixColumnAction(xmlFormItem, "add");
            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = "-1";
            matrixCol.Width = 5;
            matrixCol.Title = "";
            // The row-number column is hidden in this grid.
            matrixCol.Visible = 0;

            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.QTY_PER_PACKTYPE_GRD_QTY_COL_ID;
            matrixCol.Width = 65;
            matrixCol.Title = "Aantal";
            matrixCol.RightJustified = 1;
            // This is the only editable column in the grid; its Validate event recomputes the
            // total quantity.
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.QTY_PER_PACKTYPE_DT_ID, Defs.QTY_PER_PACKTYPE_DT_QUANTITY_ID);

            matrixCol = new SboXmlMatrixColumn(matrixColAction);
            matrixCol.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            matrixCol.Uid = Defs.QTY_PER_PACKTYPE_GRD_UOM1_COL_ID;
            matrixCol.Width = 65;
            matrixCol.Title = "Eenheid";
            matrixCol.DataBind = new SboXmlDataBind(true, Defs.QTY_PER_PACKTYPE_DT_ID, Defs.QTY_PER_PACKTYPE_DT_NAME_ID);
            matrixCol.Editable = 0;

            xmlFormItem.LocalizationKey = LocalizationKey + ".GrdQuantityPerPackType";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);
        }

        /// <summary>
        /// Builds the quantity row with uom2 and uom1 edits and their unit captions, plus the
        /// allow-multiple-batches check box on the next row.
        /// </summary>
        SboXmlFormItem Initialize_RequestedQuantity(SboXmlFormItemAction itemActionAdd, int[] lineTops)
        {
            SboXmlFormItem xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.QUANTITY_LBL_ID;
            xmlFormItem.Left = 10;
            xmlFormItem.Top = lineTops[4];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "Gevraagde aantal";
            xmlFormItem.LinkTo = Defs.QUANTITY_UOM2_TXT_ID;
            xmlFormItem.LocalizationKey = LocalizationKey + ".LblQuantity";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            xmlFormItem.Uid = Defs.QUANTITY_UOM2_TXT_ID;
            xmlFormItem.Left = 120;
            xmlFormItem.Top = lineTops[4];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.RightJustified = 1;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.DataBind = new SboXmlDataBind(true, Defs.ITEM_DT_ID, Defs.ITEM_DT_QUANTITY_UOM2_ID);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.QUANTITY_UOM2_UNIT_ID;
            xmlFormItem.Left = 230;
            xmlFormItem.Top = lineTops[4];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            // The unit caption is set from m_uom2 and is not localized.
            xmlFormItem.Specific.Caption = m_uom2; // auto set label
            xmlFormItem.LinkTo = Defs.QUANTITY_UOM2_TXT_ID;

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            xmlFormItem.Uid = Defs.QUANTITY_UOM1_TXT_ID;
            xmlFormItem.Left = 340;
            xmlFormItem.Top = lineTops[4];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.RightJustified = 1;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.DataBind = new SboXmlDataBind(true, Defs.ITEM_DT_ID, Defs.ITEM_DT_QUANTITY_UOM1_ID);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.QUANTITY_UOM1_UNIT_ID;
            xmlFormItem.Left = 450;
            xmlFormItem.Top = lineTops[4];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = m_uom1; // auto set label
            xmlFormItem.LinkTo = Defs.QUANTITY_UOM1_TXT_ID;

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            // The check box is bound to a one-character column; the values in the data table come
            // from the item flag or the line combo.
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_CHECK_BOX;
            xmlFormItem.Uid = Defs.ALLOW_MULTIPLE_BATCHES_CBO_ID;
            xmlFormItem.Left = 120;
            xmlFormItem.Top = lineTops[5];
            xmlFormItem.Width = 200;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "Meerdere batches toelaten";
            xmlFormItem.Specific.DataBind = new SboXmlDataBind(true, Defs.ITEM_DT_ID, Defs.ITEM_DT_ALLOW_MULTI_BATCHES_ID);
            xmlFormItem.LocalizationKey = LocalizationKey + ".CboAllowMultipleBatches";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            return xmlFormItem;
        }

        /// <summary>
        /// Builds the price row: uom2 and uom1 price edits with captions where the unit replaces
        /// the placeholder.
        /// </summary>
        SboXmlFormItem Initialize_SalesPrice(SboXmlFormItemAction itemActionAdd, int[] lineTops)
        {
            SboXmlFormItem xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.SALES_PRICE_LBL_ID;
            xmlFormItem.Left = 10;
            xmlFormItem.Top = lineTops[3];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "Verkoopsprijs";
            xmlFormItem.LinkTo = Defs.SALES_PRICE_UOM2_TXT_ID;
            xmlFormItem.LocalizationKey = LocalizationKey + ".LblSalesPrice";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            xmlFormItem.Uid = Defs.SALES_PRICE_UOM2_TXT_ID;
            xmlFormItem.Left = 120;
            xmlFormItem.Top = lineTops[3];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.RightJustified = 1;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.DataBind = new SboXmlDataBind(true, Defs.ITEM_DT_ID, Defs.ITEM_DT_SALES_PRICE_UOM2_ID);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.SALES_PRICE_UOM2_UNIT_ID;
            xmlFormItem.Left = 230;
            xmlFormItem.Top = lineTops[3];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "EUR/{uom2} excl. BTW";
            xmlFormItem.LinkTo = Defs.SALES_PRICE_UOM2_TXT_ID;
            // auto set uom2
            xmlFormItem.Specific.Caption = xmlFormItem.Specific.Caption.Replace("{uom2}", m_uom2);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            xmlFormItem.Uid = Defs.SALES_PRICE_UOM1_TXT_ID;
            xmlFormItem.Left = 340;
            xmlFormItem.Top = lineTops[3];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.RightJustified = 1;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.DataBind = new SboXmlDataBind(true, Defs.ITEM_DT_ID, Defs.ITEM_DT_SALES_PRICE_UOM1_ID);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.SALES_PRICE_UOM1_UNIT_ID;
            xmlFormItem.Left = 450;
            xmlFormItem.Top = lineTops[3];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "EUR/{uom1} excl. BTW";
            xmlFormItem.LinkTo = Defs.SALES_PRICE_UOM1_TXT_ID;
            // auto set uom1
            xmlFormItem.Specific.Caption = xmlFormItem.Specific.Caption.Replace("{uom1}", m_uom1);

            return xmlFormItem;
        }

        /// <summary>
        /// Builds the factor row and places the available-to-promise button at the top right of the
        /// form.
        /// </summary>
        SboXmlFormItem Initialize_Uom2FactorLine(Size formSize, SboXmlFormItemAction itemActionAdd, int[] lineTops)
        {
            SboXmlFormItem xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.UOM2_TO_UOM1_FACTOR_LBL_ID;
            xmlFormItem.Left = 10;
            xmlFormItem.Top = lineTops[2];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "Sleutel";
            xmlFormItem.LinkTo = Defs.UOM2_TO_UOM1_FACTOR_TXT_LBL_ID;
            xmlFormItem.LocalizationKey = LocalizationKey + ".LblUom2ToUomFactor";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.UOM2_TO_UOM1_FACTOR_TXT_LBL_ID;
            xmlFormItem.Left = 120;
            xmlFormItem.Top = lineTops[2];
            xmlFormItem.Width = 200;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            // The factor is formatted with the GUI culture once; with factor 2.5 and units "BOX"
            // and "KG" it reads "1 BOX = 2.5 KG".
            xmlFormItem.Specific.Caption = "1 " + m_uom2 + " = " + m_uom2ToUomFactor.ToString(m_fmtProvGui) + " " + m_uom1;

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_BUTTON;
            xmlFormItem.Uid = Defs.AVAILABLE_TO_PROMISE_BTN_ID;
            xmlFormItem.Left = formSize.Width - 110;
            xmlFormItem.Top = lineTops[0];
            xmlFormItem.Width = 100;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "Available to promise";
            xmlFormItem.LocalizationKey = LocalizationKey + ".BtnAvailableToPromise";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            return xmlFormItem;
        }

        /// <summary>
        /// Builds the header: item label, a linked button to the item master, read-only item code
        /// and name, and read-only custom code and description.
        /// </summary>
        SboXmlFormItem Initialize_ItemHeader(SboXmlFormItemAction itemActionAdd, int[] lineTops)
        {
            SboXmlFormItem xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_STATIC;
            xmlFormItem.Uid = Defs.ITEM_LBL_ID;
            xmlFormItem.Left = 10;
            xmlFormItem.Top = lineTops[0];
            xmlFormItem.Width = 95;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.Caption = "SAP artikelnummer";
            xmlFormItem.LinkTo = Defs.ITEM_CODE_TXT_ID;
            xmlFormItem.LocalizationKey = LocalizationKey + ".LblItem";
            Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_LINKED_BUTTON;
            xmlFormItem.Uid = Defs.ITEM_CODE_LNK_ID;
            xmlFormItem.Left = 105;
            xmlFormItem.Top = lineTops[0];
            xmlFormItem.Width = 15;
            xmlFormItem.Height = 20;
            xmlFormItem.LinkTo = Defs.ITEM_CODE_TXT_ID;
            SboXmlFormLinkedButtonSpecific itemBtnSpec = new SboXmlFormLinkedButtonSpecific();
            xmlFormItem.Specific = itemBtnSpec;
            // The linked button opens the item master record for the code in the linked edit.
            itemBtnSpec.LinkedObject = (int)SAPbouiCOM.BoLinkedObject.lf_Items;
            itemBtnSpec.LinkedObjectType = itemBtnSpec.LinkedObject;

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            xmlFormItem.Uid = Defs.ITEM_CODE_TXT_ID;
            xmlFormItem.Left = 120;
            xmlFormItem.Top = lineTops[0];
            xmlFormItem.Width = 150;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.DataBind = new SboXmlDataBind(true, Defs.ITEM_DT_ID, "ItemCode");
            xmlFormItem.Enabled = 0;

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            xmlFormItem.Uid = Defs.ITEM_DESCR_TXT_ID;
            xmlFormItem.Left = 275;
            xmlFormItem.Top = lineTops[0];
            xmlFormItem.Width = 415;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.DataBind = new SboXmlDataBind(true, Defs.ITEM_DT_ID, "ItemName");
            xmlFormItem.Enabled = 0;

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            xmlFormItem.Uid = Defs.CUST_ITEM_CODE_TXT_ID;
            xmlFormItem.Left = 120;
            xmlFormItem.Top = lineTops[1];
            xmlFormItem.Width = 150;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.DataBind = new SboXmlDataBind(true, Defs.ITEM_DT_ID, Config.CustomItemCodeField);
            xmlFormItem.Enabled = 0;
            // The custom code edit stays hidden when no custom code field is configured.
            xmlFormItem.Visible = !string.IsNullOrEmpty(Config.CustomItemCodeField) ? 1 : 0;

            xmlFormItem = new SboXmlFormItem(itemActionAdd);
            xmlFormItem.Type = (int)SAPbouiCOM.BoFormItemTypes.it_EDIT;
            xmlFormItem.Uid = Defs.CUST_ITEM_DESCR_TXT_ID;
            xmlFormItem.Left = 275;
            xmlFormItem.Top = lineTops[1];
            xmlFormItem.Width = 415;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific();
            xmlFormItem.Specific.DataBind = new SboXmlDataBind(true, Defs.ITEM_DT_ID, Defs.ITEM_DT_CUST_ITEM_DESCR_ID);
            xmlFormItem.Enabled = 0;

            return xmlFormItem;
        }
        #endregion Form items definition

        #region Events of standard Controls
        /// <summary>
        /// Acts after the click: the clicked row is selected, and the selected row's key loads its
        /// transactional pack types.
        /// </summary>
        void m_variablePackTypeInfoMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction)
            {
                m_variablePackTypeInfoMatrix.SelectRow(e.Row);

                // Row numbers are 1-based, so the data table index below is row - 1.
                int row = m_variablePackTypeInfoMatrix.GetNextSelectedMatrixRow(0);
                if (row > 0)
                {
                    // This list is replaced again inside SetNewPackagingType.
                    m_itemPackTypeInfos = new List<ItemPackTypeInfo>();

                    // The hidden key column of the selected row identifies the variable pack type
                    // in stock.
                    int itriKey = Convert.ToInt32(m_dtVariablePackagingType.GetValue(Defs.VARIABLE_PACKTYPE_DT_ITRI_ID, row - 1));
                    SetNewPackagingType(itriKey);
                }
            }
        }

        /// <summary>
        /// Replaces the fixed pack types with the transactional ones of the chosen stock key,
        /// rebuilds both pack grids as data only, and re-rounds the current uom1 quantity to the
        /// possibly new quantum.
        /// </summary>
        void SetNewPackagingType(int itriKey)
        {
            // A connection is opened just for loading the transactional pack types and is disposed
            // after the grids reload.
            using (TordeniaDbConnection cn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                m_itemPackTypeInfos = new List<ItemPackTypeInfo>();

                System.Collections.ObjectModel.Collection<Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaItemTransactionalPackagingType> packTypes = new TordeniaItemTransactionalPackagingTypeProvider(cn).GetTransactionalPackagingTypes(itriKey, false);
                // A null result leaves the pack list empty, so both grids keep at most the
                // synthetic uom1 row.
                if (packTypes != null)
                {
                    foreach (var packType in packTypes)
                    {
                        var info = new ItemPackTypeInfo();
                        // Each transactional pack type becomes one ItemPackTypeInfo.
                        info.Code = packType.PackagingTypeCode;
                        // Transactional types have no separate name, so the code is shown as the
                        // name.
                        info.Name = packType.PackagingTypeCode;
                        info.Quantity = packType.Quantity;
                        m_itemPackTypeInfos.Add(info);
                    }
                }

                // sort
                m_itemPackTypeInfos.Sort((a, b) => { return a.Quantity < b.Quantity ? -1 : (a.Quantity > b.Quantity ? 1 : string.CompareOrdinal(a.Code, b.Code)); });

                // refill the quantity per pack type data table (data only)
                SboXmlDataTable qtyDataTable = new SboXmlDataTable();
                // Same uid and columns as in SetDataTable_QtyPerPackType, so loading with
                // dxs_DataOnly replaces the rows while the grid's binds stay valid.
                qtyDataTable.Uid = "TORDENIA_DT_02";
                qtyDataTable.Columns.Add(new SboXmlDataTableColumn("PackagingTypeCode", (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 40));
                qtyDataTable.Columns.Add(new SboXmlDataTableColumn("Quantity", (int)SAPbouiCOM.BoFieldsType.ft_Float, 10));
                qtyDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0202", (int)SAPbouiCOM.BoFieldsType.ft_Integer, 10));
                qtyDataTable.Columns.Add(new SboXmlDataTableColumn("UomName", (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254));

                // If the sales pack type is not among the transactional types, no row is added and
                // m_uom1Quantum keeps its earlier value.
                var hasStartPack = string.IsNullOrEmpty(m_quantumSalesPackType);
                if (hasStartPack)
                {
                    var xmlDataTableRow = new SboXmlDataTableRow();
                    xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("PackagingTypeCode", "0"));
                    xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("Quantity", "1"));
                    xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0202", "0"));
                    xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("UomName", m_uom1));

                    qtyDataTable.Rows.Add(xmlDataTableRow);
                }

                foreach (var info in m_itemPackTypeInfos)
                {
                    if (!hasStartPack && info.Code == m_quantumSalesPackType)
                    {
                        hasStartPack = true;
                        m_uom1Quantum.Set(info.Quantity, 1);
                    }

                    if (hasStartPack)
                    {
                        var xmlDataTableRow = new SboXmlDataTableRow();
                        xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("PackagingTypeCode", info.Code));
                        xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("Quantity", info.Quantity.ToString(m_fmtProvDb)));
                        xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0202", "0"));
                        xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("UomName", info.Name));

                        qtyDataTable.Rows.Add(xmlDataTableRow);
                    }
                }

                // dxs_DataOnly reloads only the rows of the existing table.
                m_dtQtyPerPackType.InternalSboDataTableObject.LoadSerializedXML(SAPbouiCOM.BoDataTableXmlSelect.dxs_DataOnly, SboXmlApplication.WriteUTF16Xml(qtyDataTable));

                // refill the pack type info data table (data only)
                SboXmlDataTable packDataTable = new SboXmlDataTable();
                packDataTable.Uid = "TORDENIA_DT_03";
                packDataTable.Columns.Add(new SboXmlDataTableColumn("TORDENIA_DT_0300", (int)SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254));

                // As in SetDataTable_PackTypeInfo, each text refers to the previous pack, starting
                // from uom1 with size 1.
                string uomFrom = m_uom1;
                double packQty = 1;

                foreach (var info in m_itemPackTypeInfos)
                {
                    var xmlDataTableRow = new SboXmlDataTableRow();

                    string cnvVal = string.Format("1 {0} = {1} {2}", info.Name, info.Quantity / packQty, uomFrom);

                    xmlDataTableRow.Cells.Add(new SboXmlDataTableCell("TORDENIA_DT_0300", cnvVal));

                    packDataTable.Rows.Add(xmlDataTableRow);

                    uomFrom = info.Name;
                    packQty = info.Quantity;
                }

                // dxs_DataOnly reloads only the rows of the existing table.
                m_dtPackTypeInfo.InternalSboDataTableObject.LoadSerializedXML(SAPbouiCOM.BoDataTableXmlSelect.dxs_DataOnly, SboXmlApplication.WriteUTF16Xml(packDataTable));

                // The grids show the new rows only after they reload from their tables.
                m_qtyPerPackTypeMatrix.LoadFromDataSource();
                m_packTypeMatrix.LoadFromDataSource();

                // Reads back the quantity currently shown, so a re-selection re-applies rounding
                // against the new quantum.
                SetQuantity(m_dtItemInfo.GetValue(Defs.ITEM_DT_QUANTITY_UOM1_ID, 0).ConvertToDoubleNullable(), null, true);
            }
        }

        /// <summary>
        /// Hands the parent sales form and this dialog to the add-on's available-to-promise view.
        /// </summary>
        void m_btnAvailableToPromise_Click(object sender, SboButtonEventArgs e)
        {
            Parent.ShowAvailableToPromise(ParentForm, this);
        }

        /// <summary>
        /// After validation, the uom1 value read back from the table is rounded and the uom2 value
        /// is derived from it.
        /// </summary>
        void m_quantityUom1Text_Validate(object sender, ItemEventArgs e)
        {
            if (!e.BeforeAction)
            {
                // Passing null for uom2 selects the uom1 branch of SetQuantity.
                SetQuantity(m_dtItemInfo.GetValue(Defs.ITEM_DT_QUANTITY_UOM1_ID, 0).ConvertToDoubleNullable(), null, true);
            }
        }

        /// <summary>
        /// After validation, the uom2 value is converted to uom1 and both are rounded.
        /// </summary>
        void m_quantityUom2Text_Validate(object sender, ItemEventArgs e)
        {
            if (!e.BeforeAction)
            {
                // Passing null for uom1 selects the uom2 branch of SetQuantity.
                SetQuantity(null, m_dtItemInfo.GetValue(Defs.ITEM_DT_QUANTITY_UOM2_ID, 0).ConvertToDoubleNullable(), true);
            }
        }

        /// <summary>
        /// After validation, the uom1 price is rounded down and the uom2 price is derived from it.
        /// </summary>
        void m_salesPriceUom1Text_Validate(object sender, ItemEventArgs e)
        {
            if (!e.BeforeAction)
            {
                // Passing null for uom2 selects the uom1 branch of SetPrice.
                SetPrice(m_dtItemInfo.GetValue(Defs.ITEM_DT_SALES_PRICE_UOM1_ID, 0).ConvertToDoubleNullable(), null);
            }
        }

        /// <summary>
        /// After validation, the uom2 price is converted to uom1 and both are rounded.
        /// </summary>
        void m_salesPriceUom2Text_Validate(object sender, ItemEventArgs e)
        {
            if (!e.BeforeAction)
            {
                // Passing null for uom1 selects the uom2 branch of SetPrice.
                SetPrice(null, m_dtItemInfo.GetValue(Defs.ITEM_DT_SALES_PRICE_UOM2_ID, 0).ConvertToDoubleNullable());
            }
        }

        /// <summary>
        /// After a count edit, the grid's cell text is stored in the table and the total uom1
        /// quantity is rebuilt from every row.
        /// </summary>
        void m_qtyPerPackTypeMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction)
            {
                // Pack counts are whole numbers; a non-integer entry throws on conversion.
                var qtyVal = Convert.ToInt32(m_qtyPerPackTypeMatrix.GetCell<SboMatrixEditTextCell>(Defs.QTY_PER_PACKTYPE_GRD_QTY_COL_ID, e.Row).Value, m_fmtProvDb);
                // Grid row e.Row is data table row e.Row - 1.
                m_dtQtyPerPackType.SetValue(Defs.QTY_PER_PACKTYPE_DT_QUANTITY_ID, e.Row - 1, qtyVal);

                // Example with packs of 24 and 6: counts 2 and 1 give 2 × 24 + 1 × 6 = 54 uom1.
                double quantityUom1 = 0;

                for (int i = 0; i < m_dtQtyPerPackType.Rows.Count; i++)
                {
                    // Sums count × pack size in uom1 and passes false so the user's own split is
                    // not redistributed by the greedy fill.
                    quantityUom1 += Convert.ToInt32(m_dtQtyPerPackType.GetValue(Defs.QTY_PER_PACKTYPE_DT_QUANTITY_ID, i)) * Convert.ToDouble(m_dtQtyPerPackType.GetValue(Defs.QTY_PER_PACKTYPE_DT_PACK_QTY_ID, i));
                }

                // The total still passes through the uom1 rounding, so it can rise to the next
                // quantum when the counts do not add up to a multiple of it.
                SetQuantity(quantityUom1, null, false);
            }
        }

        /// <summary>
        /// Acts after the click on the price list grid.
        /// </summary>
        void m_priceListMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction)
            {
                // Clicks on the row-number column keep the current selection instead of
                // reselecting.
                if (e.ColumnID != Defs.PRICELISTS_GRD_ID + "-1")
                {
                    m_priceListMatrix.SelectRow(e.Row);
                }

                // The first selected row is used; 0 or less means none is selected and nothing
                // changes.
                int row = m_priceListMatrix.GetNextSelectedMatrixRow(0);
                if (row > 0)
                {
                    // Both prices are copied as stored, without SetPrice, because the table's uom2
                    // price was already rounded up the way SetPrice rounds.
                    m_dtItemInfo.SetValue(Defs.ITEM_DT_SALES_PRICE_UOM2_ID, 0, m_dtPriceList.GetValue(Defs.PRICELIST_DT_UOM2_PRICE_ID, row - 1));
                    m_dtItemInfo.SetValue(Defs.ITEM_DT_SALES_PRICE_UOM1_ID, 0, m_dtPriceList.GetValue(Defs.PRICELIST_DT_UOM1_PRICE_ID, row - 1));
                }
            }
        }

        /// <summary>
        /// Writes everything back to the parent line in one frozen update and then closes the
        /// dialog.
        /// </summary>
        void m_btnOk_Click(object sender, SboButtonEventArgs e)
        {
            // Both values are read as stored in the item table after the last SetQuantity or
            // SetPrice.
            var qty = Convert.ToDouble(m_dtItemInfo.GetValue(Defs.ITEM_DT_QUANTITY_UOM1_ID, 0));
            var price = Convert.ToDouble(m_dtItemInfo.GetValue(Defs.ITEM_DT_SALES_PRICE_UOM1_ID, 0));

            // OK is refused while quantity or uom1 price is effectively zero, and the dialog stays
            // open.
            if (Math.Abs(qty) < 0.000001 || Math.Abs(price) < 0.000001)
            {
                // The error is shown in the status bar and the dialog stays open.
                Parent.SetStatusBarErrorMessageLocalized(Fensanix.Sbo.Logex.Data.FensanixErrors.InvalidQuantityOrPrice(s_log, qty, price));
                return;
            }

            // The uom2 price is read only after the zero check passes.
            var priceUom2 = Convert.ToDouble(m_dtItemInfo.GetValue(Defs.ITEM_DT_SALES_PRICE_UOM2_ID, 0));

            // update the imported data
            using (new SboForm.Freezer(ParentForm))
            {
                // always update the uom2 quantity
                ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, "U_TORDENIA_QTY2", Convert.ToDouble(m_dtItemInfo.GetValue(Defs.ITEM_DT_QUANTITY_UOM2_ID, 0)).ToString(m_fmtProvDb));
                ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, "U_TORDENIA_UOM2", m_uom2);

                // always update Price uom2
                if (!string.IsNullOrEmpty(Config.Uom2PriceField))
                {
                    ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, Config.Uom2PriceField, priceUom2.ToString(m_fmtProvDb));
                }

                // always update the conversion factors
                ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, "U_TORDENIA_U2TU", m_uom2ToUomFactor.ToString(m_fmtProvDb));

                // cust item code/descr have been changed only if configured
                if (!string.IsNullOrEmpty(Config.CustomItemCodeField))
                {
                    ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, Config.CustomItemCodeField, m_customItemCode);
                }

                // Writes the final, possibly handler-changed, description.
                if (!string.IsNullOrEmpty(Config.CustomItemDescrField))
                {
                    ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, Config.CustomItemDescrField, m_customItemDescr);
                }

                // The price cell is set through the cell object in the GUI format, unlike the
                // fields written without validation.
                m_parentPriceCell.Value = price.ToString(m_fmtProvGui);

                // The check box value, such as "Y", selects the matching entry of the line's
                // combo.
                m_parentAllowMultiBatchesCell.SelectByValue(Convert.ToString(m_dtItemInfo.GetValue(Defs.ITEM_DT_ALLOW_MULTI_BATCHES_ID, 0)).ToString());

                // With a variable pack type selected, its capacity and code go to U_TORDENIA_PATQ
                // and U_TORDENIA_PATY, where SetVariablePackagingTypeFromParent reads them on the
                // next opening.
                int row = m_variablePackTypeInfoMatrix.GetNextSelectedMatrixRow(0);

                if (row > 0)
                {
                    ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, "U_TORDENIA_PATQ", Convert.ToDouble(m_dtVariablePackagingType.GetValue(Defs.VARIABLE_PACKTYPE_DT_QUANTITY_ID, row - 1)).ToString(m_fmtProvDb));
                    ((SAPbouiCOM.Matrix)m_parentItemMatrix.InternalSboMatrixObject).SetCellWithoutValidation(m_parentItemMatrixRowNr, "U_TORDENIA_PATY", Convert.ToString(m_dtVariablePackagingType.GetValue(Defs.VARIABLE_PACKTYPE_DT_PACK_TYPE_ID, row - 1)));
                }

                // The quantity is written last among line fields; the assembly components below
                // are scaled from the same value.
                m_parentQuantityCell.Value = qty.ToString(m_fmtProvDb);

                // using assembly we need to also update all subcomponents
                if (m_assemblyQuantity.HasValue)
                {
                    // Column "1" holds item codes and "11" quantities, as for the parent line
                    // itself.
                    SboMatrixLinkedButtonColumn itemCodeColumn = m_parentItemMatrix.Columns.Get<SboMatrixLinkedButtonColumn>("1");
                    SboMatrixEditTextColumn quantityColumn = m_parentItemMatrix.Columns.Get<SboMatrixEditTextColumn>("11");

                    DataSet tbl;
                    using (TordeniaDbConnection cn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        // Reads the product tree of the item with each component's quantity and
                        // its U_TORDENIA_UOMD decimals.
                        var cmd = SboCommands.GetProductTreeQuantities(m_itemCode, cn.DbCultureInfo, cn.DbTool);
                        using (ISboRecordset rec = SboRecordsetHelper.RunQuery(s_log, cmd, cn))
                        {
                            // The recordset is copied into a DataSet so rows can be filtered and
                            // removed after the connection closes.
                            tbl = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rec);
                        }
                    }

                    // No product tree rows means no component line is touched.
                    if (tbl.Tables.Count > 0 && tbl.Tables[0].Rows.Count > 0)
                    {
                        // Component lines are expected directly below the parent line. The scan
                        // stops at the first line whose item is not in the product tree. Each
                        // matched tree row is removed, so a duplicate component consumes its next
                        // tree entry.
                        for (int i = m_parentItemMatrixRowNr + 1; i <= m_parentItemMatrix.RowCount; i++)
                        {
                            // Item code of the line being checked against the tree.
                            string itemCode = itemCodeColumn.GetCell(i).Value;
                            // Filters the tree rows on Code equal to this line's item code.
                            var rows = tbl.Tables[0].Select(string.Format("{0} = {1}", DataSetCommandHelper.EscapeColumnName("Code"), DataSetCommandHelper.FormatAndEscapeColumnValue(itemCode, m_fmtProvDb)));

                            if (rows.Length == 0)
                                break;
                            // The component's own decimals from U_TORDENIA_UOMD set the rounding
                            // of its quantity.
                            int decimals = Convert.ToInt32(rows[0]["U_TORDENIA_UOMD"]);
                            // Example: with a tree quantity of 2, an assembly quantity of 10 and a
                            // line quantity of 30, the component gets 2×30/10 = 6, rounded to its
                            // own decimals.
                            double itemQty = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(rows[0]["Quantity"]) * qty / m_assemblyQuantity.Value, decimals);
                            // The component quantity is written through the cell, in the database
                            // format.
                            quantityColumn.GetCell(i).Value = itemQty.ToString(m_fmtProvDb);

                            // Components get the same allow-multiple-batches choice as the parent
                            // line.
                            m_parentItemMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_AMBA", i).SelectByValue(Convert.ToString(m_dtItemInfo.GetValue(Defs.ITEM_DT_ALLOW_MULTI_BATCHES_ID, 0)).ToString());
                            // Removing the matched tree row makes a repeated component code match
                            // the next tree row.
                            tbl.Tables[0].Rows.Remove(rows[0]);
                        }
                    }
                }
            }

            // Close runs only after all line writes; the early return above skips it.
            Close();
        }
        #endregion Events of standard Controls

        /// <summary>
        /// Mirror of SetQuantity for prices, using m_priceQuantum (10^-PriceDecimals) for both
        /// units. A null priceUom1 means the uom2 price was entered; when both are null, .Value
        /// throws. Example with factor 2.5 and 2 price decimals: a uom2 price of 10.01 gives 4.00
        /// or 4.01 per uom1. 4.00 converts back to 10.00, not 10.01, so the result is 4.01 uom1 and
        /// 10.03 uom2.
        /// </summary>
        void SetPrice(double? priceUom1, double? priceUom2)
        {
            // if we enter pack price, we want to convert it to item price and recalculate pack price anyway
            if (!priceUom1.HasValue)
            {
                // priceUom2 is always custom distinct and does not round to 10^-<decimals>, lets do a first round according to m_priceQuantum :
                priceUom2 = FormattingHelper.RoundSAPDecimal(priceUom2.Value / m_priceQuantum, 0) * m_priceQuantum;

                // The F6 text is the key the floor candidate must reproduce, as in SetQuantity.
                string str = priceUom2.Value.ToString("F6"); // should be enough for all decimals

                // Here the uom2 price divides by the factor, whereas the quantity is multiplied by
                // it, because a price per uom2 covers factor uom1 units.
                double priceFloor = Math.Floor(priceUom2.Value / m_uom2ToUomFactor / m_priceQuantum + Defs.QTY_EPSILON) * m_priceQuantum;
                // Candidates for the uom1 price one quantum apart around the exact quotient; with
                // 10.01 and factor 2.5 they are 4.00 and 4.01.
                double priceCeil = Math.Ceiling(priceUom2.Value / m_uom2ToUomFactor / m_priceQuantum - Defs.QTY_EPSILON) * m_priceQuantum;

                // Each candidate goes back to uom2 rounded up: 4.00 gives 10.00 and 4.01 gives
                // 10.03.
                double convUomPriceFloor = Math.Ceiling(priceFloor * m_uom2ToUomFactor / m_priceQuantum - Defs.QTY_EPSILON) * m_priceQuantum;
                double convUomPriceCeil = Math.Ceiling(priceCeil * m_uom2ToUomFactor / m_priceQuantum - Defs.QTY_EPSILON) * m_priceQuantum;

                // The floor is taken only when its uom2 price equals the entered one.
                if (convUomPriceFloor.ToString("F6") == str)
                {
                    priceUom1 = priceFloor;
                    priceUom2 = convUomPriceFloor;
                }
                else
                {
                    priceUom1 = priceCeil;
                    priceUom2 = convUomPriceCeil;
                }
            }
            else if (!priceUom2.HasValue)
            {
                // A uom1 price entry is rounded down to the price quantum, but the uom2 price
                // derived from it is rounded up.
                priceUom1 = Math.Floor(priceUom1.Value / m_priceQuantum + Defs.QTY_EPSILON) * m_priceQuantum;
                // Example with factor 2.5 and quantum 0.01: an entry of 4.017 becomes 4.01, and
                // the uom2 price is 10.025 rounded up to 10.03.
                priceUom2 = Math.Ceiling(priceUom1.Value * m_uom2ToUomFactor / m_priceQuantum - Defs.QTY_EPSILON) * m_priceQuantum;
            }

            // Both prices are written to row 0; when both arguments were given they are stored as
            // passed.
            m_dtItemInfo.SetValue(Defs.ITEM_DT_SALES_PRICE_UOM1_ID, 0, priceUom1);
            m_dtItemInfo.SetValue(Defs.ITEM_DT_SALES_PRICE_UOM2_ID, 0, priceUom2);
        }

        /// <summary>
        /// Reselects the variable pack type recorded on the line, if any, so its transactional pack
        /// types apply before the line quantity is set.
        /// </summary>
        void SetVariablePackagingTypeFromParent()
        {
            // Pack type code and capacity stored on the line by an earlier OK.
            var packTypeCode = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_PATY", m_parentItemMatrixRowNr).Value;
            var packCapacity = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_PATQ", m_parentItemMatrixRowNr).Value;

            // Both fields must be filled; otherwise the fixed pack types stay in use.
            if (!string.IsNullOrEmpty(packTypeCode) && !string.IsNullOrEmpty(packCapacity))
            {
                for (int i = 0; i < m_dtVariablePackagingType.Rows.Count; i++)
                {
                    // An exact floating-point match on capacity is required. If several rows
                    // match, each one selects and reloads, and the last one wins.
                    if (Convert.ToString(m_dtVariablePackagingType.GetValue(Defs.VARIABLE_PACKTYPE_DT_PACK_TYPE_ID, i)) == packTypeCode &&
                        Convert.ToDouble(m_dtVariablePackagingType.GetValue(Defs.VARIABLE_PACKTYPE_DT_QUANTITY_ID, i), m_fmtProvDb) == Convert.ToDouble(packCapacity, m_fmtProvDb))
                    {
                        // Data table row i is grid row i + 1.
                        m_variablePackTypeInfoMatrix.SelectRow(i + 1);
                        
                        int itriKey = Convert.ToInt32(m_dtVariablePackagingType.GetValue(Defs.VARIABLE_PACKTYPE_DT_ITRI_ID, i));
                        // Loads this row's transactional pack types and re-applies the quantity
                        // currently in the item table.
                        SetNewPackagingType(itriKey);
                    }
                }
            }
        }

        /// <summary>
        /// Rounds the entered quantity to whole quanta in both units, then stores both quantities
        /// and the weight. A null qtyUom1 means the uom2 value was entered; otherwise uom1 leads
        /// and uom2 is derived. When both are null, qtyUom2.Value throws. Example with factor 2.5,
        /// uom1 quantum 1 and uom2 quantum 0.01: an entry of 3.00 uom2 gives a floor of 7 and a
        /// ceiling of 8 uom1. 7 converts back to 2.80, which does not match "3.000000", so the
        /// ceiling wins and the result is 8 uom1 and 3.20 uom2.
        /// </summary>
        void SetQuantity(double? qtyUom1, double? qtyUom2, bool updateQtyPerPackType)
        {
            // if we enter pack quantity, we want to convert it to item quantity and recalculate pack quantity anyway
            if (!qtyUom1.HasValue)
            {
                // qtyUom2 is always custom precise and does not round to 10^-<decimals>, lets do a first round according to m_uom2Quantum :
                qtyUom2 = FormattingHelper.RoundSAPDecimal(qtyUom2.Value / m_uom2Quantum, 0) * m_uom2Quantum;

                // The fixed six-decimal text is used as the comparison key so that binary rounding
                // noise cannot make equal values differ.
                string str = qtyUom2.Value.ToString("F6"); // should be enough for all decimals

                // QTY_EPSILON is added before Floor and subtracted before Ceiling so that a
                // product landing just off an exact multiple does not jump a whole quantum.
                double qtyFloor = Math.Floor(qtyUom2.Value * m_uom2ToUomFactor / m_uom1Quantum + Defs.QTY_EPSILON) * m_uom1Quantum;
                // Example with factor 2.5, a uom1 quantum of 1 and 3.00 uom2: 7.5 gives a floor of
                // 7 and a ceiling of 8.
                double qtyCeil = Math.Ceiling(qtyUom2.Value * m_uom2ToUomFactor / m_uom1Quantum - Defs.QTY_EPSILON) * m_uom1Quantum;

                // Converts both uom1 candidates back into uom2. The floor candidate is kept only
                // if it reproduces the entered uom2 value exactly; otherwise the ceiling is used,
                // so the stored quantity is never below the request.
                double convUomQtyFloor = Math.Ceiling(qtyFloor / m_uom2ToUomFactor / m_uom2Quantum - Defs.QTY_EPSILON) * m_uom2Quantum;
                // Both candidates are turned back into uom2 rounded up to the uom2 quantum.
                double convUomQtyCeil = Math.Ceiling(qtyCeil / m_uom2ToUomFactor / m_uom2Quantum - Defs.QTY_EPSILON) * m_uom2Quantum;

                // The floor wins only when it gives exactly the entered uom2 text.
                if (convUomQtyFloor.ToString("F6") == str)
                {
                    qtyUom1 = qtyFloor;
                    qtyUom2 = convUomQtyFloor;
                }
                else
                {
                    qtyUom1 = qtyCeil;
                    qtyUom2 = convUomQtyCeil;
                }
            }
            else if (!qtyUom2.HasValue)
            {
                // A uom1 entry is always rounded up to the uom1 quantum. That quantum can be an
                // assembly quantity or a minimum sales pack size, so 5 entered with a pack of 6
                // becomes 6.
                qtyUom1 = Math.Ceiling(qtyUom1.Value / m_uom1Quantum - Defs.QTY_EPSILON) * m_uom1Quantum;
                // Example with factor 2.5, a pack of 6 and a uom2 quantum of 0.01: 13 becomes 18
                // uom1 and 18 / 2.5 = 7.20 uom2.
                qtyUom2 = Math.Ceiling(qtyUom1.Value / m_uom2ToUomFactor / m_uom2Quantum - Defs.QTY_EPSILON) * m_uom2Quantum;
            }

            // Both quantities go to row 0 of the item table, where the bound edits show them.
            m_dtItemInfo.SetValue(Defs.ITEM_DT_QUANTITY_UOM1_ID, 0, qtyUom1);
            m_dtItemInfo.SetValue(Defs.ITEM_DT_QUANTITY_UOM2_ID, 0, qtyUom2);
            // Weight is uom1 times the weight per uom1; with 0.5 per uom1 and 18 uom1 it is 9.
            m_dtItemInfo.SetValue(Defs.ITEM_DT_WEIGHT_ID, 0, qtyUom1 * m_weightPerUom1);

            if (updateQtyPerPackType)
            {
                // Greedy split from the last row, which is the largest pack because the list is
                // sorted ascending. Example with packs 1, 6 and 24 and a quantity of 31: this
                // gives 1×24, 1×6 and 1×1. Any remainder below the smallest pack is left
                // unassigned.
                for (int i = m_dtQtyPerPackType.Rows.Count - 1; i >= 0; i--) // larger packs first
                {
                    // Pack size in uom1 from the "Quantity" column of the pack table.
                    var packSz = Convert.ToDouble(m_dtQtyPerPackType.GetValue(Defs.QTY_PER_PACKTYPE_DT_PACK_QTY_ID, i));
                    // A pack size of 0 would divide to infinity and overflow the int cast.
                    int packNr = (int)Math.Floor(qtyUom1.Value / packSz);

                    // The count replaces whatever the user had entered in that row.
                    m_dtQtyPerPackType.SetValue(Defs.QTY_PER_PACKTYPE_DT_QUANTITY_ID, i, packNr);
                    // The remainder passes to the next smaller pack; with 31 and a pack of 24 it
                    // becomes 7.
                    qtyUom1 -= packNr * packSz;
                }

                // The grid reloads so the new counts are visible.
                m_qtyPerPackTypeMatrix.LoadFromDataSource();
            }
        }

        #region Definitions
        /// <summary>
        /// Data-table columns named "Quantity", "Price", "U_TORDENIA_QTY2" and "U_TORDENIA_AMBA" reuse line
        /// field names. Note that "Quantity" means the line quantity in the item table but the pack
        /// size in the pack table.
        /// </summary>
        struct Defs
        {
            /// <summary>
            /// Tolerance against binary rounding when dividing by a quantum before Floor or
            /// Ceiling; it must stay well below the smallest quantum.
            /// </summary>
            public const double QTY_EPSILON = 0.0000001;

            /// <summary>
            /// Uid of the single-row item table that the header and edit controls bind to.
            /// </summary>
            public const string ITEM_DT_ID = "TORDENIA_DT_01";
            public const string ITEM_DT_CUST_ITEM_DESCR_ID = "TORDENIA_DT_0100";
            /// <summary>
            /// In the item table "Quantity" is the uom1 line quantity.
            /// </summary>
            public const string ITEM_DT_QUANTITY_UOM1_ID = "Quantity";
            /// <summary>
            /// The uom2 quantity column reuses the name of the line field it is written to.
            /// </summary>
            public const string ITEM_DT_QUANTITY_UOM2_ID = "U_TORDENIA_QTY2";
            /// <summary>
            /// The uom1 price column is named "Price".
            /// </summary>
            public const string ITEM_DT_SALES_PRICE_UOM1_ID = "Price";
            public const string ITEM_DT_SALES_PRICE_UOM2_ID = "TORDENIA_DT_0104";
            /// <summary>
            /// The check box column reuses the name of the line's batch combo field.
            /// </summary>
            public const string ITEM_DT_ALLOW_MULTI_BATCHES_ID = "U_TORDENIA_AMBA";
            public const string ITEM_DT_WEIGHT_ID = "TORDENIA_DT_0106";

            public const string QTY_PER_PACKTYPE_DT_ID = "TORDENIA_DT_02";
            public const string QTY_PER_PACKTYPE_DT_CODE_ID = "PackagingTypeCode";
            /// <summary>
            /// In the pack table "Quantity" is the pack size, not a count.
            /// </summary>
            public const string QTY_PER_PACKTYPE_DT_PACK_QTY_ID = "Quantity";
            /// <summary>
            /// Count of packs per row, edited by the user or set by the greedy split.
            /// </summary>
            public const string QTY_PER_PACKTYPE_DT_QUANTITY_ID = "TORDENIA_DT_0202";
            public const string QTY_PER_PACKTYPE_DT_NAME_ID = "UomName";

            public const string PACKTYPE_DT_ID = "TORDENIA_DT_03";
            public const string PACKTYPE_DT_CALC_ID = "TORDENIA_DT_0300";

            public const string PRICELIST_DT_ID = "TORDENIA_DT_04";
            public const string PRICELIST_DT_LISTNUM_ID = "ListNum";
            public const string PRICELIST_DT_NAME_ID = "ListName";
            /// <summary>
            /// Per-uom2 price, already rounded up to the price quantum.
            /// </summary>
            public const string PRICELIST_DT_UOM2_PRICE_ID = "TORDENIA_DT_0402";
            /// <summary>
            /// Per-uom1 price as read from the price list.
            /// </summary>
            public const string PRICELIST_DT_UOM1_PRICE_ID = "TORDENIA_DT_0403";
            public const string PRICELIST_DT_FROM_ID = "TORDENIA_DT_0404";
            public const string PRICELIST_DT_TILL_ID = "TORDENIA_DT_0405";

            public const string VARIABLE_PACKTYPE_DT_ID = "TORDENIA_DT_05";
            public const string VARIABLE_PACKTYPE_DT_CALC_ID = "TORDENIA_DT_0500";
            public const string VARIABLE_PACKTYPE_DT_FREE_QTY_ID = "TORDENIA_DT_0501";
            /// <summary>
            /// Free quantity divided by the uom2 factor.
            /// </summary>
            public const string VARIABLE_PACKTYPE_DT_FREE_QTY_UOM2_ID = "TORDENIA_DT_0502";
            /// <summary>
            /// Hidden key passed to SetNewPackagingType.
            /// </summary>
            public const string VARIABLE_PACKTYPE_DT_ITRI_ID = "TORDENIA_DT_0503";
            /// <summary>
            /// Pack type code written to U_TORDENIA_PATY on OK.
            /// </summary>
            public const string VARIABLE_PACKTYPE_DT_PACK_TYPE_ID = "TORDENIA_DT_0504";
            /// <summary>
            /// Pack capacity written to U_TORDENIA_PATQ on OK and matched on reopening.
            /// </summary>
            public const string VARIABLE_PACKTYPE_DT_QUANTITY_ID = "TORDENIA_DT_0505";

            public const string ITEM_LBL_ID = "TORDENIA_0001";
            public const string ITEM_CODE_LNK_ID = "TORDENIA_0002L";
            public const string ITEM_CODE_TXT_ID = "TORDENIA_0002";
            public const string ITEM_DESCR_TXT_ID = "TORDENIA_0003";
            public const string CUST_ITEM_CODE_TXT_ID = "TORDENIA_0004";
            public const string CUST_ITEM_DESCR_TXT_ID = "TORDENIA_0005";
            public const string UOM2_TO_UOM1_FACTOR_LBL_ID = "TORDENIA_0006";
            public const string UOM2_TO_UOM1_FACTOR_TXT_LBL_ID = "TORDENIA_0007";
            public const string AVAILABLE_TO_PROMISE_BTN_ID = "TORDENIA_0008";
            public const string SALES_PRICE_LBL_ID = "TORDENIA_0009";
            public const string SALES_PRICE_UOM2_TXT_ID = "TORDENIA_0010";
            public const string SALES_PRICE_UOM2_UNIT_ID = "TORDENIA_0011";
            public const string SALES_PRICE_UOM1_TXT_ID = "TORDENIA_0012";
            public const string SALES_PRICE_UOM1_UNIT_ID = "TORDENIA_0013";
            public const string QUANTITY_LBL_ID = "TORDENIA_0014";
            public const string QUANTITY_UOM2_TXT_ID = "TORDENIA_0015";
            public const string QUANTITY_UOM2_UNIT_ID = "TORDENIA_0016";
            public const string QUANTITY_UOM1_TXT_ID = "TORDENIA_0017";
            public const string QUANTITY_UOM1_UNIT_ID = "TORDENIA_0018";
            public const string ALLOW_MULTIPLE_BATCHES_CBO_ID = "TORDENIA_0019";
            public const string QTY_PER_PACKTYPE_LBL_ID = "TORDENIA_0020";
            /// <summary>
            /// Quantity per pack grid; its count column uid follows below.
            /// </summary>
            public const string QTY_PER_PACKTYPE_GRD_ID = "TORDENIA_0021";
            public const string QTY_PER_PACKTYPE_GRD_QTY_COL_ID = "TORDENIA_002100";
            public const string QTY_PER_PACKTYPE_GRD_UOM1_COL_ID = "TORDENIA_002101";
            public const string PACKTYPE_INFO_LBL_ID = "TORDENIA_0022";
            public const string PACKTYPE_INFO_GRD_ID = "TORDENIA_0023";
            public const string PACKTYPE_INFO_GRD_CALC_COL_ID = "TORDENIA_002300";
            public const string PRICELISTS_LBL_ID = "TORDENIA_0024";
            /// <summary>
            /// Price list grid; its column uids append "-1" and "00" to "04" to this id.
            /// </summary>
            public const string PRICELISTS_GRD_ID = "TORDENIA_0025";
            public const string WEIGHT_LBL_ID = "TORDENIA_0026";
            public const string WEIGHT_UOM_TXT_ID = "TORDENIA_0027";
            public const string WEIGHT_UOM_UNIT_ID = "TORDENIA_0028";
            public const string OK_BTN_ID = "TORDENIA_0029";
            /// <summary>
            /// "2" is the SAP Business One standard cancel button uid.
            /// </summary>
            public const string CANCEL_BTN_ID = "2";
            public const string VARIABLE_PACKTYPE_INFO_LBL_ID = "TORDENIA_0030";
            /// <summary>
            /// Variable pack type grid; the column uids below append "00" to "03" to this id.
            /// </summary>
            public const string VARIABLE_PACKTYPE_INFO_GRD_ID = "TORDENIA_0031";
            public const string VARIABLE_PACKTYPE_INFO_GRD_CALC_COL_ID = "TORDENIA_003100";
            public const string VARIABLE_PACKTYPE_INFO_GRD_FREE_QTY_COL_ID = "TORDENIA_003101";
            public const string VARIABLE_PACKTYPE_INFO_GRD_FREE_QTY_UOM2_COL_ID = "TORDENIA_003102";
            public const string VARIABLE_PACKTYPE_INFO_GRD_ITRI_COL_ID = "TORDENIA_003103";
        }
        #endregion Definitions
    }
}
